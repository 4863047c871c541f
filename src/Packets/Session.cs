using System.IO;
using ValdaRio.Framework.Utils;

namespace Packets
{
    /// <summary>
    /// A temporary session with someone who is not a friend, opened through a group; its token
    /// goes with every temp message sent to them.
    /// </summary>
    internal sealed class TempSession
    {
        public uint Receive { get; set; }
        public uint ClusterId { get; private set; }
        public byte TokenType { get; private set; }
        public byte[] Token { get; private set; }

        /// <summary>
        /// The session block of a pushed temp message: token type, group, token.
        /// </summary>
        public void ReadFrom(ByteBuffer buffer)
        {
            TokenType = buffer.ReadByte();
            ClusterId = buffer.ReadUInt32();
            Token = buffer.ReadBlob();
        }

        /// <summary>
        /// The session a group reply hands over: group, member, token type, token.
        /// </summary>
        public void Read(ByteBuffer buffer)
        {
            ClusterId = buffer.ReadUInt32();
            Receive = buffer.ReadUInt32();
            TokenType = buffer.ReadByte();
            Token = buffer.ReadBlob();
        }
    }

    /// <summary>
    /// A group token the server handed over.
    /// </summary>
    internal sealed class CacheRecord
    {
        public ushort Type { get; set; }
        public uint ClusterId { get; set; }
        public uint ExternalId { get; set; }
        public uint QQ { get; set; }
        public byte[] TokenData { get; set; }
    }

    /// <summary>
    /// Login tokens kept per account between runs, in cache/&lt;QQ&gt;.dat.
    /// </summary>
    internal sealed class QQDat
    {
        public byte[] _0103 { get; set; }
        public byte[] _0105_1 { get; set; }
        public byte[] _0105_2 { get; set; }
        public uint QQ { get; set; }

        static string FileOf(uint qq)
        {
            return Path.Combine(Util.MapPath("cache"), qq + ".dat");
        }

        public static QQDat Get(uint qq)
        {
            var file = FileOf(qq);
            var dat = File.Exists(file) ? JSON.Deserialize<QQDat>(File.ReadAllText(file)) : null;
            return dat ?? new QQDat { QQ = qq };
        }

        public void Save()
        {
            File.WriteAllText(FileOf(QQ), JSON.Serialize(this));
        }
    }
}
