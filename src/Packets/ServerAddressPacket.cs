using System.Net;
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
    /// 回复登录
    /// </summary>
    sealed class ServerAddressPacket : InboundPacket
    {
        byte replyCode;
        IPAddress address;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="client">客户端实例</param>
        /// <param name="outPacket">指令</param>
        /// <param name="rawData">原始数据</param>
        public ServerAddressPacket(QQClient client, PacketBase outPacket, byte[] rawData)
            : base(client, outPacket, rawData)
        {
        }

        /// <summary>
        /// 响应码
        /// </summary>
        public byte ReplyCode
        {
            get { return replyCode; }
            set { replyCode = value; }
        }

        /// <summary>
        /// 客户端IP
        /// </summary>
        public IPAddress ipAddress
        {
            get { return address; }
            set { address = value; }
        }



        /// <summary>
        /// A fixed-length prefix is read first, then the blob after it replaces any earlier
        /// x00dex38 on CurrentUser.
        /// </summary>
        public override void OnReset()
        {
            ByteBuffer reader = new ByteBuffer(Data);
            // This length must match the prefix exactly, or ReadBlob starts at the wrong offset.
            byte[] un1 = reader.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(15602));

            CurrentUser.x00dex38 = reader.ReadBlob();
        }
    }
}
