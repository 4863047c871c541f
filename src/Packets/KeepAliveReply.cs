using System;
using System.Net;
using ValdaRio.Framework;
using ValdaRio.Framework.Utils;

namespace Packets
{
    /// <summary>
    /// Parses a keep-alive reply and records the server time and the local receipt time on the
    /// current user.
    /// </summary>
    internal sealed class KeepAliveReply : InboundPacket
    {
        private byte replyCode;
        private uint aliveCount;
        private IPAddress clientIP;
        private ushort port;
        private QQStatus qqStatus;
        private DateTime serverTime;
        public KeepAliveReply(QQClient c, PacketBase d, byte[] e) : base(c, d, e)
        {
        }
        public byte ReplyCode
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

        public uint AliveCount
        {
            get
            {
                return aliveCount;
            }
            set
            {
                aliveCount = value;
            }
        }

        public IPAddress ClientIP
        {
            get
            {
                return clientIP;
            }
            set
            {
                clientIP = value;
            }
        }

        public ushort Port
        {
            get
            {
                return port;
            }
            set
            {
                port = value;
            }
        }

        public QQStatus QQStatus
        {
            get
            {
                return qqStatus;
            }
            set
            {
                qqStatus = value;
            }
        }

        public DateTime ServerTime
        {
            get
            {
                return serverTime;
            }
            set
            {
                serverTime = value;
            }
        }

        public override void OnReset()
        {
            var reader = new ByteBuffer(Data);

            ReplyCode = reader.ReadByte();
            AliveCount = reader.ReadUInt32();
            // IPAddress(Int64) takes the lowest byte as the first octet, so the address depends on
            // the byte order ReadUInt32 uses.
            ClientIP = new IPAddress(reader.ReadUInt32());
            Port = reader.ReadUInt16();
            // The status arrives as two bytes, but only the low byte survives the cast. For
            // example, 0x010A becomes 0x0A.
            QQStatus = (QQStatus)(byte)reader.ReadUInt16();
            ServerTime = reader.ReadDateTime();
            CurrentUser.ServerTime = ServerTime;
            // KeepAliveTime is the local time of parsing, not the server's time, so the two values
            // can differ.
            CurrentUser.KeepAliveTime = DateTime.Now;

            // Trailing bytes are read and discarded.
            var unknown = reader.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(14650));
        }
    }
}
