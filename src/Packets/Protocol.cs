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
        public const ushort PUSH_NOTICE = 0x0017;
        public const ushort PUSH_MESSAGE = 0x0084;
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
    /// The kind of a pushed group or system message; a kind known only by its value is named x and
    /// the value in hex.
    /// </summary>
    internal enum ErrorCode : ushort
    {
        x03 = 0x03,
        x0A = 0x0A,
        x0C = 0x0C,
        x0E = 0x0E,
        AddedToCluster = 0x12,
        MemberExitCluster = 0x13,
        x17 = 0x17,
        SubjectIM = 0x1E,
        x24 = 0x24,
        ClusterToken = 0x25,
        x2E = 0x2E,
        x2F = 0x2F,
        LostConnection = 0x30,
        AddedToClusterInvite = 0x3C,
        x50 = 0x50,
        ClusterAdminChanged = 0x57,
        ClusterEvent = 0x5F,
        x6B = 0x6B,
        x6D = 0x6D,
        SignatureChanged = 0x82,
        ClusterIM = 0x83,
        AddMeFriend = 0xD0,
        xD2 = 0xD2,
        AddMeFriendNeedAuth = 0xDE,
        x2201 = 0x2201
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
