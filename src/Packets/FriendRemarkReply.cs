using System.Linq;
using System.Text;
using ValdaRio.Framework;
using ValdaRio.Framework.Entities;

namespace Packets
{
    /// <summary>
    /// Parses a remark reply and applies the remarks to the current user's friends.
    /// </summary>
    internal sealed class FriendRemarkReply : InboundPacket
    {
        private Phase subCommand;
        private RecordKind replyCode;
        private uint nextQQ;
        public FriendRemarkReply(QQClient c, PacketBase d, byte[] e) : base(c, d, e)
        {
        }
        public Phase SubCommand
        {
            get
            {
                return subCommand;
            }
            set
            {
                subCommand = value;
            }
        }

        public RecordKind ReplyCode
        {
            get
            {
                return replyCode;
            }
            set
            {
                replyCode = value;
            }
        }

        public uint NextQQ
        {
            get
            {
                return nextQQ;
            }
            set
            {
                nextQQ = value;
            }
        }

        public override void OnReset()
        {
            var reader = new ByteBuffer(Data);

            SubCommand = (Phase)reader.ReadByte();
            ReplyCode = (RecordKind)reader.ReadByte();

            // Only the phase one above the pooled base carries remark entries. Other phases read
            // just the two header bytes.
            if ((byte)SubCommand - ConstantPool.GetInt32(14622) == 1)
            {
                // These header fields are read to keep the reader aligned. The declared length is
                // not checked against the data.
                var updateTime = reader.ReadDateTime();
                NextQQ = reader.ReadUInt32();
                var RemarkType = reader.ReadByte();
                var len = reader.ReadUInt16();
                // Entries continue until the buffer is used up.
                while (reader.HasMore)
                {
                    var remark = new
                    {
                        QQ = reader.ReadUInt32()
                    };
                    var friend = CurrentUser.Friends.FirstOrDefault((c) => { return c.QQ == remark.QQ; });
                    if (friend == null)
                    {
                        friend = new Friend { QQ = remark.QQ };
                        // A QQ at or below the pooled limit gets its remark set on a new Friend
                        // that is not added, so that remark is dropped.
                        if (remark.QQ > (uint)ConstantPool.GetInt32(14626))
                            CurrentUser.Friends.Add(friend);
                    }
                    // Remark bytes are decoded as UTF-8.
                    friend.Remark = Encoding.UTF8.GetString(reader.ReadBlob());
                }
            }
        }
    }
}
