using Packets;

namespace ValdaRio.Framework.Entities
{
    /// <summary>
    /// A friend of the signed-in account. The Read methods take the entry after its QQ number,
    /// or with it where the reply does not read it first.
    /// </summary>
    public class Friend
    {
        public uint QQ { get; set; }
        public string NickName { get; set; }
        public string Remark { get; set; }
        public ushort Level { get; set; }
        public Signature Signature { get; } = new Signature();

        /// <summary>
        /// An entry of the friend list: the online status, then the nickname.
        /// </summary>
        internal void ReadStatus(ByteBuffer buffer)
        {
            buffer.ReadByte();
            NickName = buffer.ReadString();
        }

        internal void ReadBasicInfo(ByteBuffer buffer)
        {
            NickName = buffer.ReadString();
        }

        internal void ReadExtendedFields(ByteBuffer buffer)
        {
            ReadBasicInfo(buffer);
        }

        internal void ReadFullProfile(ByteBuffer buffer)
        {
            QQ = buffer.ReadUInt32();
            NickName = buffer.ReadString();
        }

        internal void ReadShortProfile(ByteBuffer buffer)
        {
            ReadFullProfile(buffer);
        }
    }
}
