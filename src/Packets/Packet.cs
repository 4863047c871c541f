using System;
using ValdaRio.Framework;

namespace Packets
{
    /// <summary>
    /// What every packet carries: the header byte, the client version (Source), the command, the
    /// sequence number and the tail byte, as SocketConnection and the parsers read them.
    /// </summary>
    internal abstract class Packet
    {
        internal QQClient client;

        public QQUser CurrentUser { get; set; }
        public byte Header { get; set; }
        public ushort Source { get; set; }
        public StatusCode Command { get; set; }
        public ushort Sequence { get; set; }
        public byte Tail { get; set; }
        public DateTime DateTime { get; set; }
    }

    /// <summary>
    /// An outgoing packet. The default layout is
    /// header | version | command | sequence | QQ | BuildHeader() | Encrypt(BuildPayload()) | tail,
    /// the one OutgoingCommandPacket writes and InboundPacket reads.
    /// </summary>
    internal abstract class PacketBase : Packet
    {
        static ushort sequence = (ushort)ValdaRio.Framework.Utils.Util.Random.Next(0x1000, 0x7000);
        static readonly object sequenceLock = new object();

        /// <summary>
        /// The cipher for builders that encrypt part of their payload themselves.
        /// </summary>
        protected static readonly PayloadCipher payloadCipher = new PayloadCipher();

        /// <summary>
        /// The built packet, for builders that cache it.
        /// </summary>
        protected byte[] outData;

        protected PacketBase(QQClient client, StatusCode command)
        {
            this.client = client;
            CurrentUser = client.User;
            Command = command;
            Header = Packets.Command.PACKET_HEADER_1;
            Source = TransferConstants.PacketType;
            Sequence = NextSequence();
            Tail = Packets.Command.PACKET_TAIL;
            DateTime = DateTime.Now;
            ResendCount = Packets.Command.RESEND_COUNT;
        }

        /// <summary>
        /// The reply, once SocketConnection has matched one.
        /// </summary>
        public InboundPacket InPacket { get; set; }

        /// <summary>
        /// Sends left before the request is reported as timed out.
        /// </summary>
        public int ResendCount { get; set; }

        public DateTime TimeOut { get; set; }

        public static ushort NextSequence()
        {
            lock (sequenceLock)
            {
                return ++sequence;
            }
        }

        /// <summary>
        /// The version written at the start of a message body.
        /// </summary>
        public static ushort GetBodyVersion()
        {
            return QQClient.OicqVersion;
        }

        public virtual byte[] BuildPayload()
        {
            return new byte[0];
        }

        /// <summary>
        /// The three bytes between the QQ number and the encrypted payload, which InboundPacket
        /// skips.
        /// </summary>
        public virtual byte[] BuildHeader()
        {
            return new byte[] { 0x02, 0x00, 0x00 };
        }

        /// <summary>
        /// Encrypts with the session key; before there is one the payload goes as it is, which is
        /// how the login requests that encrypt their own payload are sent.
        /// </summary>
        public virtual byte[] Encrypt(byte[] payload)
        {
            return CurrentUser.SessionKey == null ? payload : PacketCipher.Encrypt(payload, CurrentUser.SessionKey);
        }

        public virtual byte[] BuildPacket()
        {
            ByteBuffer buffer = new ByteBuffer();
            if (!CurrentUser.IsUdp)
            {
                buffer.Write((ushort)0);
            }
            buffer.Write(Header).Write(Source).Write((ushort)Command).Write(Sequence).Write(CurrentUser.QQ)
                .Write(BuildHeader()).Write(Encrypt(BuildPayload())).Write(Tail);
            if (!CurrentUser.IsUdp)
            {
                buffer.Position = 0;
                buffer.Write((ushort)buffer.Length);
            }
            return buffer.ToByteArray();
        }
    }
}
