using System;
using ValdaRio.Framework;

namespace Packets
{
    /// <summary>
    /// Header layout and the two commands SocketConnection acknowledges.
    /// </summary>
    internal static class Command
    {
        /// <summary>
        /// First byte of a login-server packet, and of a file-transfer packet.
        /// </summary>
        public const byte PACKET_HEADER_1 = 0x02;
        public const byte PACKET_HEADER_2 = 0x05;
        public const byte PACKET_TAIL = 0x03;
        public const int PACKET_HEADER_OFFSET = 0;
        /// <summary>
        /// Where a login-server packet holds its sequence: after the header, version and command.
        /// </summary>
        public const int PACKET_SEQUENCE_1 = 5;
        public const int PACKET_SEQUENCE_2 = 6;
        public const int CTCNET_COMMAND_LEN = 2;
        /// <summary>
        /// The shortest packet taken, and how much of a push's body its acknowledgement echoes.
        /// </summary>
        public const int MIN_PACKET_LEN = 16;
        /// <summary>
        /// The group push and the friend-message push, which are acknowledged.
        /// </summary>
        public const ushort LOGIN_BUDDY = 0x0017;
        public const ushort SEND_MESSAGE = 0x0084;
        public const int RESEND_COUNT = 3;
    }

    internal static class Constant
    {
        /// <summary>
        /// Milliseconds a connect may take.
        /// </summary>
        public const int CONNECT_TIMEOUT = 5000;
    }

    /// <summary>
    /// A packet that arrived and the request it answers, either of which may be null.
    /// </summary>
    internal sealed class PacketEventArgs<TIn, TOut> : EventArgs
    {
        public readonly QQUser user;
        public readonly TIn inPacket;
        public readonly TOut outPacket;

        public PacketEventArgs(QQUser user, TIn inPacket, TOut outPacket)
        {
            this.user = user;
            this.inPacket = inPacket;
            this.outPacket = outPacket;
        }
    }

    internal delegate void ExceptionHandler(Exception e);

    internal delegate void ErrorCallback(Exception e);

    /// <summary>
    /// A QQ command.
    /// </summary>
    internal enum StatusCode : ushort
    {
    }

    /// <summary>
    /// A group command's sub-command, the first byte of its payload.
    /// </summary>
    internal enum MessageKind : byte
    {
    }

    /// <summary>
    /// The result byte of a reply.
    /// </summary>
    internal enum RecordKind : byte
    {
        Ok = 0
    }

    /// <summary>
    /// The kind of a pushed friend message.
    /// </summary>
    internal enum ReplyCode : ushort
    {
        TempSession = 0x001F
    }

    /// <summary>
    /// The kind of a pushed group or system message; each name ends in its value in hex.
    /// </summary>
    internal enum ErrorCode : ushort
    {
        mew3 = 0x03,
        mewA = 0x0A,
        mewC = 0x0C,
        mewE = 0x0E,
        mew12 = 0x12,
        mew13 = 0x13,
        mew17 = 0x17,
        mew1e = 0x1E,
        mew24 = 0x24,
        ClusterToken = 0x25,
        mew2e = 0x2E,
        mew2f = 0x2F,
        mew30 = 0x30,
        mew3c = 0x3C,
        mew50 = 0x50,
        mew57 = 0x57,
        mew5F = 0x5F,
        mew6b = 0x6B,
        mew6D = 0x6D,
        mew82 = 0x82,
        mew83 = 0x83,
        mewD0 = 0xD0,
        smewD2 = 0xD2,
        mewDE = 0xDE,
        mew22001 = 0x2201
    }

    /// <summary>
    /// The kind of a message body: where it goes or came from.
    /// </summary>
    internal enum Layer : ushort
    {
        _3 = 3,
        _9 = 9,
        Friend = 0x0B,
        _18 = 18,
        TempSession = 0x1F,
        _32 = 32,
        _33 = 33,
        _48 = 48,
        Group = 0x52,
        Discussion = 0x53,
        Mobile = 0x54
    }

    internal enum Phase : byte
    {
    }

    internal enum LinkKind : byte
    {
    }

    internal enum Direction : byte
    {
        Upload = 1
    }

    internal enum ChannelMode : byte
    {
    }
}
