using ValdaRio.Framework;
using ValdaRio.Framework.Entities;
using ValdaRio.Framework.Utils;

namespace Packets
{
    /// <summary>
    /// Parses a friend lookup into a new Friend. That Friend is never added to the current user's
    /// friend list.
    /// </summary>
    internal sealed class FriendLookupReply : InboundPacket
    {
        private uint qq;
        private Friend friend;
        public FriendLookupReply(QQClient c, PacketBase d, byte[] e) : base(c, d, e)
        {
        }
        public uint QQ
        {
            get
            {
                return qq;
            }
            set
            {
                qq = value;
            }
        }

        public Friend Friend
        {
            get
            {
                return friend;
            }
            set
            {
                friend = value;
            }
        }

        public override void OnReset()
        {
            var reader = new ByteBuffer(Data);
            // The sub-command, reserved and tag fields are read only to reach the QQ number and
            // the extended fields.
            var subCommand = reader.ReadByte();
            var reserved = reader.ReadUInt16();
            QQ = reader.ReadUInt32();
            var tag = reader.ReadUInt32();


            // Friend is replaced on every parse.
            Friend = new Friend() { QQ = QQ };
            Friend.ReadExtendedFields(reader);
        }
    }
}
