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
            ByteBuffer reader=new ByteBuffer(Data);
             ReplyCode = reader.ReadByte();
        }
    }
}
