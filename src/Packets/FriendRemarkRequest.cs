using System.Text;
using ValdaRio.Framework;

namespace Packets
{
    /// <summary>
    /// Builds a remark request. The bytes after the sub-command depend on its phase relative to a
    /// pooled base.
    /// </summary>
    internal sealed class FriendRemarkRequest : PacketBase
    {
        private Phase subCommand;

        private uint nextQQ;

        private uint qq;

        private string remark;

        public FriendRemarkRequest(QQClient c)
            : base(c, (StatusCode)(ushort)ConstantPool.GetInt32(14646))
        {
        }

        public Phase SubCommand
        {
            get
            {
                return subCommand;
            }
            set
            {
                subCommand = value;
            }
        }

        public uint NextQQ
        {
            get
            {
                return nextQQ;
            }
            set
            {
                nextQQ = value;
            }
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

        public string Remark
        {
            get
            {
                return remark;
            }
            set
            {
                remark = value;
            }
        }

        public override byte[] BuildPayload()
        {
            var writer = new ByteBuffer();

            writer.Write((byte)SubCommand);
            // Phase base+1 writes NextQQ between two pooled bytes and a pooled four-byte value.
            // Phase base+2 sets the remark for QQ. Any other phase sends the sub-command byte
            // alone.
            switch ((byte)SubCommand - ConstantPool.GetInt32(14630))
            {
                case 1:
                    writer.Write((byte)ConstantPool.GetInt32(14634));
                    writer.Write(NextQQ);
                    writer.Write((byte)ConstantPool.GetInt32(14638));
                    writer.Write((uint)ConstantPool.GetInt32(14642));
                    break;
                case 2:
                    writer.Write(QQ);
                    // Remark is sent as UTF-8 in a length-prefixed blob. It must not be null,
                    // because Encoding.GetBytes throws on null.
                    byte[] remarkArray = System.Text.Encoding.UTF8.GetBytes(Remark);
                    writer.WriteBlob(remarkArray);
                    break;
            }
            return writer.ToByteArray();
        }
    }
}
