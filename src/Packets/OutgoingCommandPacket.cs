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
            ByteBuffer jstruct=new ByteBuffer();
            // Over TCP, a two-byte field is written first. It is overwritten with the total length
            // once every field is in.
            if (!CurrentUser.IsUdp)
            {
                ByteBuffer tt= jstruct.Write((ushort)ConstantPool.GetInt32(14093));
            }
            ByteBuffer t1= jstruct.Write(Header);
            ByteBuffer t2= jstruct.Write(Source);
            ByteBuffer t3= jstruct.Write(Cmd);
            ByteBuffer t4= jstruct.Write(Sequence);
            ByteBuffer t5= jstruct.Write(CurrentUser.QQ);
            ByteBuffer t6= jstruct.Write(BuildHeader());
            byte[] crypted = Encrypt(Body);
            ByteBuffer t7= jstruct.Write(crypted);
            ByteBuffer t8= jstruct.Write(Tail);
            if (!CurrentUser.IsUdp)
            {
                // Seeks back and writes the final buffer length, which counts that two-byte field
                // too.
                jstruct.Position = (uint)ConstantPool.GetInt32(14097);
                ByteBuffer t = jstruct.Write((ushort)jstruct.Length);
            }
            outData = jstruct.ToByteArray();
            return outData;
        }
    }
}
