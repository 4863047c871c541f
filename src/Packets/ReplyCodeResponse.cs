using ValdaRio.Framework;


namespace Packets
{
    internal sealed class ReplyCodeResponse : InboundPacket
    {
        public ReplyCodeResponse(QQClient c, PacketBase d, byte[] e) : base(c, d, e) { }

        public byte ReplyCode
        {
            get;
            set;
        }

        /// <summary>
        /// Only the first byte is read, and any further bytes are ignored.
        /// </summary>
        public override void OnReset()
        {
            ByteBuffer jce=new ByteBuffer(Data);
             ReplyCode = jce.ReadByte();
        }
    }
}
