using System.Collections.Generic;
using ValdaRio.Framework;
using ValdaRio.Framework.Entities;

namespace Packets
{
	/// <summary>
	/// 查询分组好友返回
	/// </summary>
   internal sealed class FriendGroupListResponse : InboundPacket
    {
		public FriendGroupListResponse(QQClient c, PacketBase d, byte[] e) : base(c, d, e) {}		
		public override void OnReset()
		{
            ByteBuffer reader=new ByteBuffer(Data);
            // A fixed-length prefix and one byte come before the groups.
            reader.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(14101));
            reader.ReadByte();
            // The list is replaced, not appended to, on each reply.
            CurrentUser.FriendGroups = new List<Group>();
            // Stops at the threshold, so a tail of that size is never parsed as a group.
            while (reader.Remaining > (uint)ConstantPool.GetInt32(14105))
            {
                CurrentUser.FriendGroups.Add(new Group().ReadFriendGroup(reader.ReadBlob()));
            }
		}
	}
}
