using System;
using System.Security.Cryptography;

using ValdaRio.Framework;
using ValdaRio.Framework.Utils;

namespace Packets
{
    internal sealed class MessageSendRequest : PacketBase
    {
        /// <summary>
        /// Static, so the counter is shared by every instance and keeps counting for the life of
        /// the process.
        /// </summary>
        private static uint messageCounter;

        private byte[] tokenAE;

        private byte[] token;

        private uint receive;

        private uint externalId;

        private Layer msgType;

        private bool getIP;

        private ValdaRio.Framework.Entities.FontStyle fontStyle;

        private ChatMessage message;

        public MessageSendRequest(ValdaRio.Framework.QQClient c) : base(c, (StatusCode)(ushort)ConstantPool.GetInt32(15793))
        {
        }

        static MessageSendRequest()
        {
        }

        public byte[] TokenAE
        {
            get
            {
                return tokenAE;
            }
            set
            {
                tokenAE = value;
            }
        }

        public byte[] Token
        {
            get
            {
                return token;
            }
            set
            {
                token = value;
            }
        }

        public uint Receive
        {
            get
            {
                return receive;
            }
            set
            {
                receive = value;
            }
        }

        public uint ExternalId
        {
            get
            {
                return externalId;
            }
            set
            {
                externalId = value;
            }
        }

        public Layer MsgType
        {
            get
            {
                return msgType;
            }
            set
            {
                msgType = value;
            }
        }

        public bool GetIP
        {
            get
            {
                return getIP;
            }
            set
            {
                getIP = value;
            }
        }

        public ValdaRio.Framework.Entities.FontStyle FontStyle
        {
            get
            {
                return fontStyle;
            }
            set
            {
                fontStyle = value;
            }
        }

        public ChatMessage Message
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
            }
        }

        public override byte[] BuildPayload()
        {
            var c = new ByteBuffer();
            c.Write(CurrentUser.QQ);
            c.Write(Receive);
            // For one message type a prefix follows the two ids, and which of two prefixes is used
            // depends on whether ExternalId is above a threshold.
            if ((ushort)MsgType == ConstantPool.GetInt32(15712))
            {
                if (ExternalId > (uint)ConstantPool.GetInt32(15716))
                {
                    byte[] longIdPrefix = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(15720));
                    ConstantPool.FillArray(longIdPrefix, 15724);
                    c.Write(longIdPrefix);
                }
                else
                {
                    byte[] shortIdPrefix = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(15738));
                    ConstantPool.FillArray(shortIdPrefix, 15742);
                    c.Write(shortIdPrefix);
                }
            }
            // TokenAE and Token must be set before building and are written as blobs in this
            // order.
            c.WriteBlob(TokenAE);
            c.WriteBlob(Token);
            c.Write(TransferConstants.PacketType);
            c.Write(CurrentUser.QQ);
            c.Write(Receive);
            // The digest is MD5 over Receive followed by the session key; changing that order
            // changes the hash.
            var buffer2 = new ByteBuffer();
            buffer2.Write(Receive);
            buffer2.Write(CurrentUser.SessionKey);
            var digest = MD5.Create().ComputeHash(buffer2.ToByteArray());
            c.Write(digest);
            c.Write((ushort)MsgType);
            // A new sequence number is taken on every build, so building the same request twice
            // uses two numbers.
            c.Write(PacketBase.NextSequence());
            c.Write(DateTime.Now);
            // Content is appended only for one message type; other types end after the timestamp
            // and carry no text.
            if ((ushort)MsgType == ConstantPool.GetInt32(15756))
            {
                byte[] contentPrefix = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(15760));
                ConstantPool.FillArray(contentPrefix, 15764);
                c.Write(contentPrefix);
                buffer2 = new ByteBuffer();
                byte[] bodyPrefix = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(15776));
                ConstantPool.FillArray(bodyPrefix, 15780);
                buffer2.Write(bodyPrefix);
                // This takes its own DateTime.Now reading, so it can differ slightly from the
                // outer timestamp.
                buffer2.Write(DateTime.Now);
                // Going through int and back to uint wraps on overflow in an unchecked context
                // instead of throwing.
                int num = (int)messageCounter + ConstantPool.GetInt32(15789);
                messageCounter = (uint)num;
                buffer2.Write((uint)num);
                // A missing font style is replaced by a default and stored on the request, so
                // later builds reuse it.
                if (FontStyle == null)
                {
                    FontStyle = new ValdaRio.Framework.Entities.FontStyle();
                }
                FontStyle.WriteTo(buffer2);
                // Message must not be null for this type; its bytes follow the font style
                // directly.
                buffer2.Write(Message.MessageBytes);
                c.Write(buffer2.ToByteArray());
            }
            return c.ToByteArray();
        }
    }
}
