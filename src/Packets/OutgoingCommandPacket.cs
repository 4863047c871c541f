using ValdaRio.Framework;

namespace Packets
{
    internal sealed class OutgoingCommandPacket : PacketBase
    {
        private ushort cmd;
        private byte[] body;
        public OutgoingCommandPacket(QQClient c, StatusCode d) : base(c, d) { }

        public ushort Cmd
        {
            get { return cmd; }
            set { cmd = value; }
        }
        public byte[] Body
        {
            get { return body; }
            set { body = value; }
        }

        /// <summary>
        /// The first build is cached in outData. Later changes to Cmd or Body are not sent.
        /// </summary>
        public override byte[] BuildPacket()
        {
            if (outData!=null) {return outData;}
            ByteBuffer buffer=new ByteBuffer();
            // Over TCP, a two-byte field is written first. It is overwritten with the total length
            // once every field is in.
            if (!CurrentUser.IsUdp)
            {
                buffer.Write((ushort)ConstantPool.GetInt32(14093));
            }
            buffer.Write(Header);
            buffer.Write(Source);
            buffer.Write(Cmd);
            buffer.Write(Sequence);
            buffer.Write(CurrentUser.QQ);
            buffer.Write(BuildHeader());
            byte[] crypted = Encrypt(Body);
            buffer.Write(crypted);
            buffer.Write(Tail);
            if (!CurrentUser.IsUdp)
            {
                // Seeks back and writes the final buffer length, which counts that two-byte field
                // too.
                buffer.Position = (uint)ConstantPool.GetInt32(14097);
                buffer.Write((ushort)buffer.Length);
            }
            outData = buffer.ToByteArray();
            return outData;
        }
    }
}
