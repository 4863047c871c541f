/*
 * Builds a user search request from Key. SearchType is stored but not used when the payload is
 * built. If Key parses as an unsigned 32-bit integer, the payload is one type byte and that
 * number. Otherwise it is a different type byte, a one-byte length and the UTF-8 bytes of Key.
 */
namespace Packets
{
    internal sealed class FriendSearchRequest : PacketBase
    {
        private byte _searchType;
        private string _key;

        #region InitialFunc + public FriendSearchRequest(...
        public FriendSearchRequest(ValdaRio.Framework.QQClient client)
            : base(client, (StatusCode)(ushort)ConstantPool.GetInt32(15951))
        {
        }
        #endregion

        #region public byte SearchType + byte
        public byte SearchType
        {
            get
            {
                return _searchType;
            }
            set
            {
                _searchType = value;
            }
        }
        #endregion

        #region public string Key + string
        public string Key
        {
            get
            {
                return _key;
            }
            set
            {
                _key = value;
            }
        }
        #endregion

        public override byte[] BuildPayload()
        {
            uint qq;
            // For example, "12345" takes the numeric branch, while "-5" or "alice" fail
            // uint.TryParse and take the text branch.
            if (uint.TryParse(Key, out qq))
            {
                return new ByteBuffer()
                    .Write((byte)ConstantPool.GetInt32(15943)).Write(qq)
                    .ToByteArray();
            }
            byte[] name = System.Text.Encoding.UTF8.GetBytes(Key);
            return new ByteBuffer()
                .Write((byte)ConstantPool.GetInt32(15947)).Write((byte)ByteArrayLength.GetLength(name)).Write(name)
                .ToByteArray();
        }
    }
}
