using ValdaRio.Framework;
using ValdaRio.Framework.Utils;

namespace Packets
{
    internal sealed class ReplyCodeResponse2 : InboundPacket
    {
        private byte replyCode;

        public ReplyCodeResponse2(ValdaRio.Framework.QQClient c, PacketBase d, byte[] e) : base(c, d, e)
        {
        }

        public byte ReplyCode
        {
            get
            {
                return replyCode;
            }
            set
            {
                replyCode = value;
            }
        }

        /// <summary>
        /// Only the first byte is read as the reply code; any further bytes in the payload are
        /// ignored.
        /// </summary>
        public override void OnReset()
        {
            var c = new ByteBuffer(Data);
            ReplyCode = c.ReadByte();
        }
    }
}
