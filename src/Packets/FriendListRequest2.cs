/*
 * Builds a request that names specific friends by QQ number. Set the friends property before
 * BuildPayload runs, because the payload writes its count and then reads each entry's QQ. A
 * fixed-size prefix comes first, with one position set from ConstantPool.
 */
namespace Packets
{
    /// <summary>
    /// Member Information Request
    /// </summary>
    internal sealed class FriendListRequest2 : PacketBase
    {
        private System.Collections.Generic.List<ValdaRio.Framework.Entities.Friend> _friends;

        public FriendListRequest2(ValdaRio.Framework.QQClient client)
            : base(client, (StatusCode)(ushort)ConstantPool.GetInt32(15992))
        {
        }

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

        public override byte[] BuildPayload()
        {
            ByteBuffer writer = new ByteBuffer();
            byte[] prefix = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(15980));
            prefix[ConstantPool.GetInt32(15984)] = (byte)ConstantPool.GetInt32(15988);
            writer.Write(prefix);
            // The count comes before the QQ numbers, which keep the list's own order and are not
            // sorted.
            writer.Write((ushort)System.Linq.Enumerable.Count(friends));
            friends.ForEach(friend => writer.Write(friend.QQ));
            return writer.ToByteArray();
        }
    }
}
