using System;
using System.Security.Cryptography;
using ValdaRio.Framework;
using ValdaRio.Framework.Entities;
using System.IO;
using System.Net.Sockets;
using ValdaRio.Framework.Utils;
using System.Drawing;
using Ionic.Zlib;
using Ionic.Zip;
using ValdaRio.Framework.Json;

namespace Packets
{
    /// <summary>
    /// Builds the outgoing message payload. Friend, temporary-session and group messages each get
    /// their own layout, chosen by MsgType.
    /// </summary>
    sealed class SendMessagePacket : PacketBase
    {
        /// <summary>
        /// This counter is static, so every instance draws from and advances the same sequence.
        /// </summary>
        static ushort sequence;
        uint messageId;
        uint receive;
        Layer msgType;
        bool getIP;
        ValdaRio.Framework.Entities.FontStyle fontStyle;
        ChatMessage message;

        public SendMessagePacket(QQClient client)
            : base(client, (StatusCode)(ushort)ConstantPool.GetInt32(15558))
        {
        }

        public uint MessageId
        {
            get { return messageId; }
            set { messageId = value; }
        }

        /// <summary>
        /// Adds a step, then masks the result. A zero result gets one more pool step before it is
        /// returned. The ushort casts wrap on overflow.
        /// </summary>
        static ushort NextSequence()
        {
            sequence = (ushort)(sequence + ConstantPool.GetInt32(15342));
            sequence = (ushort)(sequence & ConstantPool.GetInt32(15346));
            if (sequence == 0)
            {
                sequence = (ushort)(sequence + ConstantPool.GetInt32(15350));
            }
            return sequence; 
        }

        public uint Receive
        {
            get { return receive; }
            set { receive = value; }
        }

        public Layer MsgType
        {
            get { return msgType; }
            set { msgType = value; }
        }

        public bool GetIP
        {
            get { return getIP; }
            set { getIP = value; }
        }

        public ValdaRio.Framework.Entities.FontStyle FontStyle
        {
            get { return fontStyle; }
            set { fontStyle = value; }
        }

        public ChatMessage Message
        {
            get { return message; }
            set { message = value; }
        }

        /// <summary>
        /// Message must be set for Friend and Group, and CurrentUser.SessionKey must be set for
        /// every type. Field order is fixed, because each write moves the offset of every later
        /// field.
        /// </summary>
        public override byte[] BuildPayload()
        {
            //构造消息内容（该数据包将被压缩发送）
            ByteBuffer package = new ByteBuffer();
            //添加数据包固定
            package.Write(CurrentUser.QQ);
            //接收者QQ
            package.Write(Receive);
            // Only Friend, Discussion and Mobile write a prefix here. Other types go straight on
            // to the packet type.
            switch (MsgType)
            {
                case Layer.Friend:
                    byte[] head = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(15366));
                    ConstantPool.FillArray(head, 15370);
                    package.Write(head);
                    break;
                case Layer.Discussion:
                case Layer.Mobile:
                    package.Write((uint)ConstantPool.GetInt32(15388));
                    break;
            }
            // Sender and receiver are written a second time after the packet type.
            package.Write(TransferConstants.PacketType);
            package.Write(CurrentUser.QQ);
            package.Write(Receive);

            //构建加密密钥
            ByteBuffer keySource = new ByteBuffer();
            //接受信息的QQ
            keySource.Write(Receive);
            //使用SessionKey
            keySource.Write(CurrentUser.SessionKey);
            //使用MD5生成密钥
            byte[] key = System.Security.Cryptography.MD5.Create().ComputeHash(keySource.ToByteArray());
            //添加消息加密密钥
            package.Write(key);
            //添加消息类型
            package.Write((ushort)MsgType);
            //添加包体版本
            package.Write(PacketBase.GetBodyVersion());
            //添加当前时间
            package.Write(DateTime.Now);
            //添加固定值
            package.Write((ushort)ConstantPool.GetInt32(15392));

            // Discussion and Mobile have no case here, so their payload ends with the fixed ushort
            // above.
            switch (MsgType)
            {
                //普通消息
                case Layer.Friend:
                    //添加未知内容
                    byte[] friendHead = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(15408));
                    // Only these two positions are changed. The rest of the header keeps what
                    // CreateArray returned.
                    friendHead[ConstantPool.GetInt32(15412)] = (byte)ConstantPool.GetInt32(15416);
                    friendHead[ConstantPool.GetInt32(15420)] = (byte)ConstantPool.GetInt32(15424);
                    package.Write(friendHead);
                    //添加消息内容
                    package.WriteBlob(Message.MessageBytes);
                    // A fixed trailing block follows the friend message blob.
                    package.Write(ByteArrayFactory.CreateArray(ConstantPool.GetInt32(15428)));
                    break;
                //临时会话消息
                case Layer.TempSession:
                    // The temporary-session body holds no message text, only a block, the receiver
                    // again and a fixed uint.
                    package.Write(ByteArrayFactory.CreateArray(ConstantPool.GetInt32(15432)));
                    package.Write(Receive);
                    package.Write((uint)ConstantPool.GetInt32(15436));
                    break;
                //群消息
                case Layer.Group:
                    //添加未知字段
                    package.Write(ByteArrayFactory.CreateArray(ConstantPool.GetInt32(15440)));

                    //添加分包数量
                    package.Write(Message.TotalFragments);
                    //添加当前分包索引
                    package.Write(Message.FragmentSequence);

                    //添加序号
                    package.Write(NextSequence());
                    //添加未知字段
                    package.Write((byte)ConstantPool.GetInt32(15444));
                    //添加未知内容
                    byte[] fontHead = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(15448));
                    // The pool fills this block before it is written, so it is never sent as bare
                    // CreateArray output.
                    ConstantPool.FillArray(fontHead, 15452);
                    package.Write(fontHead);

                    //添加当前时间
                    package.Write(DateTime.Now);
                    //添加消息ID
                    package.Write(MessageId);

                    // The default is stored in the property, so later builds on this instance
                    // reuse it.
                    if (FontStyle == null)
                        FontStyle = new ValdaRio.Framework.Entities.FontStyle();
                    //添加字体组件
                    FontStyle.WriteTo(package);
                    // The extra flag block is written only when GetIP is set.
                    if (GetIP)
                    {
                        byte[] ipFlag = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(15461));
                        ConstantPool.FillArray(ipFlag, 15465);
                        package.Write(ipFlag);
                    }
                    // Group text is written with Write, not WriteBlob as in the friend case.
                    package.Write(Message.MessageBytes);
                    break;
            }

            return package.ToByteArray();
        }
    }
}
