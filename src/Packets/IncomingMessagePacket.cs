using System;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;


using Ionic.Zlib;
using ValdaRio.Framework;
using ValdaRio.Framework.Entities;

using ValdaRio.Framework.Json;
using Ionic.Zip;

namespace Packets
{
    /// <summary>
    /// 获取消息包
    /// </summary>
    sealed class IncomingMessagePacket : InboundPacket
    {
        uint sender;
        uint receiver;
        uint seq;
        byte[] senderIP;
        ushort senderPort;
        ReplyCode type;
        ChatMessage message;
        TempSession session;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="client">客户端实例</param>
        /// <param name="outPacket">指令</param>
        /// <param name="rawData">原始数据</param>
        public IncomingMessagePacket(QQClient client, PacketBase outPacket, byte[] rawData)
            : base(client, outPacket, rawData)
        {
        }


        /// <summary>
        /// 发送人
        /// </summary>
        public uint Sender
        {
            get { return sender; }
            set { sender = value; }
        }

        /// <summary>
        /// 接收人/群
        /// </summary>
        public uint Receiver
        {
            get { return receiver; }
            set { receiver = value; }
        }

        /// <summary>
        /// 消息序列
        /// </summary>
        public uint Seq
        {
            get { return seq; }
            set { seq = value; }
        }

        /// <summary>
        /// 发送人IP
        /// </summary>
        public byte[] SenderIP
        {
            get { return senderIP; }
            set { senderIP = value; }
        }

        /// <summary>
        /// 发送人端口
        /// </summary>
        public ushort SenderPort
        {
            get { return senderPort; }
            set { senderPort = value; }
        }

        /// <summary>
        /// 数据类型
        /// </summary>
        public ReplyCode Type
        {
            get { return type; }
            set { type = value; }
        }


        /// <summary>
        /// 消息体
        /// </summary>
        public ChatMessage Message
        {
            get { return message; }
            set { message = value; }
        }


        /// <summary>
        /// 消息所属的会话
        /// </summary>
        public TempSession Session
        {
            get { return session; }
            set { session = value; }
        }


        /// <summary>
        /// Header fields are read in a fixed order. Moving or resizing any read shifts every field
        /// after it, including what ParseFrom sees.
        /// </summary>
        public override void OnReset()
        {
            ByteBuffer reader = new ByteBuffer(Data);
            //获取发送人
            Sender = reader.ReadUInt32();
            //接收人／群
            Receiver = reader.ReadUInt32();
            //获取序列
            Seq = reader.ReadUInt32();
            //获取发送人IP
            SenderIP = reader.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(15562));
            //获取发送人端口
            SenderPort = reader.ReadUInt16();
            //获取数据类型
            Type = (ReplyCode)reader.ReadUInt16();
            //创建消息实例
            Message = new ChatMessage(client);
            //初始值
            Message.Sender = Sender;
            // The header values go onto the message before ParseFrom runs.
            Message.Receiver = Receiver;
            Message.Sequence = Seq;
            //获取消息类型
            byte[] b2 = reader.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(15566));
            // Only temporary-session data carries extra content before the message body. Every
            // other type goes straight to ParseFrom.
            switch (Type)
            {
                case ReplyCode.TempSession: //临时会话消息
                    // A length-prefixed block is read past, with a ushort giving the length.
                    uint len = reader.ReadUInt16();
                    byte[] skipped = reader.ReadBytesOrEmpty(len);
                    // The session data sits in its own blob, so reading it moves the main reader
                    // past the whole block.
                    ByteBuffer temp = new ByteBuffer(reader.ReadBlob());
                    //获取未知元素
                    byte[] un = temp.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(15578));
                    // Sessions are matched by sender, and the first match is reused. TempSessions
                    // must not be null.
                    Session = CurrentUser.TempSessions.FirstOrDefault(delegate(TempSession s) { return s.Receive == Sender; });
                    if (Session == null)
                    {
                        // A new session is added to CurrentUser so that later messages from this
                        // sender find it.
                        Session = new TempSession();
                        Session.Receive = Sender;
                        CurrentUser.TempSessions.Add(Session);
                    }
                    // ReadFrom runs on new and reused sessions alike, so fresh data overwrites the
                    // earlier values.
                    Session.ReadFrom(temp);
                    break;
            }
            //调用消息
            Message.ParseFrom(client, reader, Command);
        }
    }
}
