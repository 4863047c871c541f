/*
 * Parses a friend-list reply into the friends property and keeps CurrentUser.Friends in step.
 * After it skips a header whose length comes from ConstantPool, each pass of the loop reads one QQ
 * number, finds or adds the matching Friend, and fills it through ReadBasicInfo.
 */
namespace Packets
{

    internal sealed class FriendListResponse : InboundPacket
    {
        private System.Collections.Generic.List<ValdaRio.Framework.Entities.Friend> _friends;

        #region InitialFunc + public FriendListResponse(...

        public FriendListResponse(ValdaRio.Framework.QQClient client, PacketBase request, byte[] data)
            : base(client, request, data)
        {
        }
        #endregion

        #region public System.Collections.Generic.List<ValdaRio.Framework.Entities.Friend> friends + ...
        public System.Collections.Generic.List<ValdaRio.Framework.Entities.Friend> friends
        {
            get
            {
                return _friends;
            }
            set
            {
                _friends = value;
            }
        }
        #endregion

        public override void OnReset()
        {
            ByteBuffer buffer = new ByteBuffer(Data);
            buffer.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(15972));
            friends = new System.Collections.Generic.List<ValdaRio.Framework.Entities.Friend>();
            // The loop stops once no more than a ConstantPool-given number of bytes remain, and
            // those trailing bytes are left unread.
            while (buffer.Remaining > (uint)ConstantPool.GetInt32(15976))
            {
                uint qq = buffer.ReadUInt32();
                // Reusing the existing object means one Friend instance is updated in both lists.
                // A QQ number that appears twice in a reply is added to friends twice but to
                // CurrentUser.Friends only once.
                ValdaRio.Framework.Entities.Friend friend = System.Linq.Enumerable.FirstOrDefault(CurrentUser.Friends, existing => existing.QQ == qq);
                if (friend == null)
                {
                    friend = new ValdaRio.Framework.Entities.Friend();
                    friend.QQ = qq;
                    CurrentUser.Friends.Add(friend);
                }
                friend.ReadBasicInfo(buffer);
                friends.Add(friend);
            }
        }
    }
}
