using ValdaRio.Framework;
using ValdaRio.Framework.Entities;
using ValdaRio.Framework.Utils;

namespace Packets
{
    internal sealed class SessionKeyReply : InboundPacket
    {
        private byte subCommand;
        public SessionKeyReply(QQClient c, PacketBase d, byte[] e) : base(c, d, e)
        {
        }

        public byte SubCommand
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

        public override void OnReset()
        {
            var reader = new ByteBuffer(Data);

            SubCommand = reader.ReadByte();
            // This byte is read only to move past it. Its value is not used.
            var tag = reader.ReadByte();
            // Sub-commands are matched as offsets from a pooled base value, so the base and the
            // case numbers must change together.
            switch (SubCommand - ConstantPool.GetInt32(14457))
            {
                case 0:
                    {
                        // The client key takes every byte left in the reply.
                        CurrentUser.ClientKey = reader.ReadBytesOrEmpty(reader.Remaining);
                        break;
                    }
                case 1:
                    {
                        CurrentUser.x001dkey1 = reader.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(14465));
                        CurrentUser.x001dtoken1 = reader.ReadBlob();
                        break;
                    }
                default:
                    {
                        // Sub-commands not matched above are tried against a second pooled base. A
                        // value that matches neither reads nothing more.
                        switch (SubCommand - ConstantPool.GetInt32(14461))
                        {
                            case 0:
                            case 1:
                            case 2:
                                {
                                    // These keys are read only to keep the reader aligned and are
                                    // not stored.
                                    var key1 = reader.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(14469));
                                    var keyST = reader.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(14473));
                                    // A single length byte comes before this key, so the key is at
                                    // most 255 bytes.
                                    var len = reader.ReadByte();
                                    var keyTgtgt = reader.ReadBytesOrEmpty(len);
                                    var key2 = reader.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(14477));
                                    break;
                                }
                            case 5:
                                {
                                    var dummy = reader.ReadBlob();
                                    break;
                                }
                        }
                        break;
                    }
            }
        }
    }
}
