using ValdaRio.Framework;
using ValdaRio.Framework.Entities;
using ValdaRio.Framework.Utils;

namespace Packets
{
    /// <summary>
    /// Requests details for a single QQ number.
    /// </summary>
    internal sealed class FriendInfoRequest : PacketBase
    {
        private uint qq;
        public FriendInfoRequest(QQClient c) : base(c, (StatusCode)(ushort)ConstantPool.GetInt32(14618))
        {
        }
        public uint QQ
        {
            get
            {
                return qq;
            }
            set
            {
                qq = value;
            }
        }

        public override byte[] BuildPayload()
        {
            var writer = new ByteBuffer();
            // The layout is a pooled-length prefix with one pooled byte set, then the four-byte
            // QQ, then a pooled-length block filled from pool entry 14521.
            var ext = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(14505));
            ext[ConstantPool.GetInt32(14509)] = (byte)ConstantPool.GetInt32(14513);
            writer.Write(ext);
            writer.Write(QQ);
            var key = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(14517));
            ConstantPool.FillArray(key, 14521);
            writer.Write(key);
            return writer.ToByteArray();
        }
    }
}
