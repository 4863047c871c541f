/*
 * Parses a server-route reply. OnReset reads a sub-command byte, skips a fixed run of bytes, reads
 * a 32-bit server address and skips a second fixed run. It then reads two blobs through ReadBlob,
 * and which properties they fill depends on the sub-command. ReplyCode is never set here.
 */
namespace Packets
{
    internal sealed class ServerRouteResponse : InboundPacket
    {
        private byte _replyCode;
        private Direction _subCommand;
        private System.Net.IPAddress _serverIP;
        private byte[] _len25Token;
        private byte[] _len0130Token;
        private byte[] _md5;
        private byte[] _len40Token;

        public ServerRouteResponse(ValdaRio.Framework.QQClient client, PacketBase request, byte[] data)
            : base(client, request, data)
        {
        }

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

        public Direction SubCommand
        {
            get
            {
                return _subCommand;
            }
            set
            {
                _subCommand = value;
            }
        }

        public System.Net.IPAddress ServerIP
        {
            get
            {
                return _serverIP;
            }
            set
            {
                _serverIP = value;
            }
        }

        public byte[] len25Token
        {
            get
            {
                return _len25Token;
            }
            set
            {
                _len25Token = value;
            }
        }

        public byte[] len0130Token
        {
            get
            {
                return _len0130Token;
            }
            set
            {
                _len0130Token = value;
            }
        }

        public byte[] MD5
        {
            get
            {
                return _md5;
            }
            set
            {
                _md5 = value;
            }
        }

        public byte[] len40Token
        {
            get
            {
                return _len40Token;
            }
            set
            {
                _len40Token = value;
            }
        }

        public override void OnReset()
        {
            ByteBuffer buffer = new ByteBuffer(Data);
            // The raw byte is cast to Direction, so a value that matches none of the enum's names
            // is still kept.
            SubCommand = (Direction)buffer.ReadByte();
            buffer.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(15996));
            // The IPAddress(long) constructor takes the least significant byte as the first octet,
            // so the dotted address depends on the byte order ReadUInt32 uses.
            ServerIP = new System.Net.IPAddress((long)buffer.ReadUInt32());
            buffer.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(16000));
            // Subtracting a ConstantPool base maps two consecutive sub-command values to cases 0
            // and 1. Each case fills only its own pair of tokens. Any other value leaves all four
            // token properties unset and the rest of the buffer unread.
            switch ((byte)SubCommand - ConstantPool.GetInt32(16004))
            {
                case 0:
                    len25Token = buffer.ReadBlob();
                    len0130Token = buffer.ReadBlob();
                    return;
                case 1:
                    len40Token = buffer.ReadBlob();
                    MD5 = buffer.ReadBlob();
                    return;
            }
        }
    }
}
