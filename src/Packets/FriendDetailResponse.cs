/*
 * Parses the reply to a friend-detail request. OnReset reads a byte it discards, then a reply
 * code, then a 32-bit length. If the length is nonzero, it creates a new Friend and lets that
 * object read the full profile from the rest of the buffer. Token is not filled here.
 */
namespace Packets
{

    /// <summary>
    /// 根据QQ号取得用户详细资料
    /// </summary>
    internal sealed class FriendDetailResponse : InboundPacket
    {
        private ValdaRio.Framework.Entities.Friend _friend;
        private byte _replyCode;
        private byte[] _token;

        #region InitialFunc + public FriendDetailResponse(...
        public FriendDetailResponse(ValdaRio.Framework.QQClient client, PacketBase request, byte[] data)
            : base(client, request, data)
        {
        }
        #endregion

        #region public ValdaRio.Framework.Entities.Friend Friend + ...
        public ValdaRio.Framework.Entities.Friend Friend
        {
            get
            {
                return _friend;
            }
            set
            {
                _friend = value;
            }
        }
        #endregion

        #region public byte ReplyCode + byte
        public byte ReplyCode
        {
            get
            {
                return _replyCode;
            }
            set
            {
                _replyCode = value;
            }
        }
        #endregion

        #region public byte[] Token + byte[]
        public byte[] Token
        {
            get
            {
                return _token;
            }
            set
            {
                _token = value;
            }
        }
        #endregion

        public override void OnReset()
        {
            ByteBuffer buffer = new ByteBuffer(Data);
            // The first byte is read only to move past it, and its value is not kept.
            buffer.ReadByte();
            ReplyCode = buffer.ReadByte();
            uint length = buffer.ReadUInt32();
            // A zero length means no profile follows, so only ReplyCode changes and Friend keeps
            // whatever it held before, which is null if it was never set.
            if (length == 0) return;
            Friend = new ValdaRio.Framework.Entities.Friend();
            Friend.ReadFullProfile(buffer);
        }

    }

}
