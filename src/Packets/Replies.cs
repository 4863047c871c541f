using System.Collections.Generic;
using System.Net;
using System.Text;
using ValdaRio.Framework;

namespace Packets
{
    /// <summary>
    /// A login step's reply: a result byte, then fields (tag, length, value) that ParseFields
    /// stores on the user. The touch reply is ExtendedReplyPacket, the password login's
    /// GroupNoticeReply, the captcha's VerifyCodeReplyPacket and the session key's SessionRecord.
    /// </summary>
    internal abstract class LoginReply : InboundPacket
    {
        protected LoginReply(QQClient c, PacketBase d, byte[] e) : base(c, d, e) { }

        public byte Result { get; private set; }

        public override void OnReset()
        {
            var reader = new ByteBuffer(Data);
            Result = reader.ReadByte();
            ParseFields(reader);
        }
    }

    // Replies PacketFactory names that carry nothing the program reads: the packet is decrypted
    // and handed on as it is.

    internal sealed class FriendListPacket : InboundPacket
    {
        public FriendListPacket(QQClient c, PacketBase d, byte[] e) : base(c, d, e) { }
    }

    internal sealed class FriendStatusPacket : InboundPacket
    {
        public FriendStatusPacket(QQClient c, PacketBase d, byte[] e) : base(c, d, e) { }
    }

    internal sealed class FriendRequestReplyPacket : InboundPacket
    {
        public FriendRequestReplyPacket(QQClient c, PacketBase d, byte[] e) : base(c, d, e) { }
    }

    internal sealed class VerifyCodeReplyPacket : LoginReply
    {
        public VerifyCodeReplyPacket(QQClient c, PacketBase d, byte[] e) : base(c, d, e) { }
    }

    internal sealed class KeyExchangeResponse : InboundPacket
    {
        public KeyExchangeResponse(QQClient c, PacketBase d, byte[] e) : base(c, d, e) { }
    }

    internal sealed class StatusResponse2 : InboundPacket
    {
        public StatusResponse2(QQClient c, PacketBase d, byte[] e) : base(c, d, e) { }
    }

    internal sealed class ContactRecord : InboundPacket
    {
        public ContactRecord(QQClient c, PacketBase d, byte[] e) : base(c, d, e) { }
    }

    internal sealed class RequestRecord : InboundPacket
    {
        public RequestRecord(QQClient c, PacketBase d, byte[] e) : base(c, d, e) { }
    }

    internal sealed class ExtendedReplyPacket : LoginReply
    {
        public ExtendedReplyPacket(QQClient c, PacketBase d, byte[] e) : base(c, d, e) { }
    }

    internal sealed class SessionRecord : LoginReply
    {
        public SessionRecord(QQClient c, PacketBase d, byte[] e) : base(c, d, e) { }
    }

    internal sealed class HttpServerListReply : InboundPacket
    {
        public HttpServerListReply(QQClient c, PacketBase d, byte[] e) : base(c, d, e) { }
    }

    internal sealed class GroupNoticeReply : LoginReply
    {
        public GroupNoticeReply(QQClient c, PacketBase d, byte[] e) : base(c, d, e) { }
    }

    internal sealed class StatusReplyPacket : InboundPacket
    {
        public StatusReplyPacket(QQClient c, PacketBase d, byte[] e) : base(c, d, e) { }
    }

    internal sealed class ResultReplyPacket : InboundPacket
    {
        public ResultReplyPacket(QQClient c, PacketBase d, byte[] e) : base(c, d, e) { }
    }

    internal sealed class GenericReplyPacket : InboundPacket
    {
        public GenericReplyPacket(QQClient c, PacketBase d, byte[] e) : base(c, d, e) { }
    }

    /// <summary>
    /// The reply to an image upload or download: the uploaded image's code, or the addresses the
    /// image can be fetched from.
    /// </summary>
    internal sealed class CaptchaUploadPacket : InboundPacket
    {
        public CaptchaUploadPacket(QQClient c, PacketBase d, byte[] e) : base(c, d, e) { }

        public byte[] ImageCode { get; private set; }
        public List<string> Urls { get; private set; }

        /// <summary>
        /// Result byte, image code (blob), then the number of addresses and each as a UTF-8 blob.
        /// </summary>
        public override void OnReset()
        {
            var buffer = new ByteBuffer(Data);
            if (buffer.ReadByte() != 0) return;
            ImageCode = buffer.ReadBlob();
            Urls = new List<string>();
            for (int n = buffer.ReadByte(); n > 0; n--)
            {
                Urls.Add(buffer.ReadString());
            }
        }
    }

    /// <summary>
    /// The file server's answer to a FileInfoRequest: the addresses to fetch the file from.
    /// </summary>
    internal sealed class MenuRecord : ResponsePacket
    {
        public MenuRecord(QQClient c, byte[] d) : base(c, d) { }

        public List<IPAddress> IPs { get; private set; }

        public override void OnReset()
        {
            var buffer = new ByteBuffer(Data);
            IPs = new List<IPAddress>();
            for (int n = buffer.ReadByte(); n > 0; n--)
            {
                IPs.Add(new IPAddress(buffer.ReadBytesOrEmpty(4)));
            }
        }
    }

    /// <summary>
    /// The answer to a FileOfferRequest: the file's index and the block size to ask for.
    /// </summary>
    internal sealed class TransferStatusResponse : ResponsePacket
    {
        public TransferStatusResponse(QQClient c, byte[] d) : base(c, d) { }

        public uint FileIndex { get; private set; }
        public uint BlockSize { get; private set; }

        public override void OnReset()
        {
            var buffer = new ByteBuffer(Data);
            FileIndex = buffer.ReadUInt32();
            BlockSize = buffer.ReadUInt32();
        }
    }

    /// <summary>
    /// Asks the file server where a group file is.
    /// </summary>
    internal class FileInfoRequest : RequestPacket
    {
        public FileInfoRequest(QQClient c) : this(c, 0) { }

        protected FileInfoRequest(QQClient c, int step)
            : base(c, (StatusCode)(ushort)(ConstantPool.GetInt32(11156) + step), true)
        {
        }

        public uint ClusterId { get; set; }
        public byte[] SessionKey { get; set; }
        public byte[] Md5 { get; set; }
        public uint FileSize { get; set; }
        public string FileName { get; set; }

        public override byte[] BuildPayload()
        {
            return new ByteBuffer().Write(ClusterId).WriteBlob(SessionKey).WriteBlob(Md5).Write(FileSize)
                .WriteBlob(Encoding.UTF8.GetBytes(FileName ?? "")).ToByteArray();
        }
    }

    /// <summary>
    /// Offers the file's details to the server FileInfoRequest named.
    /// </summary>
    internal sealed class FileOfferRequest : FileInfoRequest
    {
        public FileOfferRequest(QQClient c, ByteBuffer file) : base(c, 1) { }
    }

    /// <summary>
    /// Asks where to upload a file; ServerRouteResponse answers.
    /// </summary>
    internal sealed class UploadRequest : PacketBase
    {
        public UploadRequest(QQClient c) : base(c, (StatusCode)(ushort)(ConstantPool.GetInt32(13749) + 4)) { }

        public Direction SubCommand { get; set; }
        public string FileName { get; set; }
        public uint FileSize { get; set; }
        public byte[] md5 { get; set; }
        public uint QQ { get; set; }

        public override byte[] BuildPayload()
        {
            return new ByteBuffer().Write((byte)SubCommand).Write(QQ).Write(FileSize).WriteBlob(md5)
                .WriteBlob(Encoding.UTF8.GetBytes(FileName ?? "")).ToByteArray();
        }
    }

    /// <summary>
    /// Builds the file server's replies (header 2), by their offset from the first file command.
    /// </summary>
    internal sealed class PacketBuilder
    {
        readonly QQClient client;

        public PacketBuilder(QQClient client)
        {
            this.client = client;
        }

        public InboundPacket CreatePacket(StatusCode command, byte[] data)
        {
            switch ((ushort)command - ConstantPool.GetInt32(11156))
            {
                case 0: return new MenuRecord(client, data);
                case 1: return new TransferStatusResponse(client, data);
                case 2: return new FileProgressReply(client, data);
                case 3: return new FileUploadResult(client, data);
                default: return null;
            }
        }
    }
}
