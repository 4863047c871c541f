using System;
using System.Linq;
using ValdaRio.Framework;
using ValdaRio.Framework.Entities;

namespace Packets
{
    /// <summary>
    /// Parses one page of the friend list and merges its entries into the current user's friends by
    /// QQ number.
    /// </summary>
    internal sealed class FriendListReply : InboundPacket
    {
        private bool finished;
        private uint position;
        public FriendListReply(QQClient c, PacketBase d, byte[] e) : base(c, d, e)
        {
        }

        public bool Finished
        {
            get
            {
                return finished;
            }
            set
            {
                finished = value;
            }
        }

        public uint Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
            }
        }

        public override void OnReset()
        {
            var reader = new ByteBuffer(Data);

            // Finished is true only when the first byte equals the pooled end marker.
            Finished = reader.ReadByte() == ConstantPool.GetInt32(14485);
            // Entries are read while more than a pooled threshold of bytes remains. A shorter tail
            // is left unread.
            while (reader.Remaining > (uint)ConstantPool.GetInt32(14489))
            {
                var item = new
                {
                    QQ = reader.ReadUInt32()
                };

                // Existing friends are updated in place, so repeated pages add no duplicates.
                var friend = CurrentUser.Friends.FirstOrDefault((c) => { return c.QQ == item.QQ; });
                if (friend == null)
                {
                    friend = new Friend { QQ = item.QQ };
                    CurrentUser.Friends.Add(friend);
                }

                friend.ReadStatus(reader);
                if (!Finished)
                {
                    // While more pages follow, Position keeps the highest QQ seen.
                    Position = Math.Max(Position, friend.QQ);
                }
            }

            // The pooled step is added after every page, including the final page and an empty
            // one.
            Position = Position + (uint)ConstantPool.GetInt32(14493);
        }
    }
}
