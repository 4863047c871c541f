using System.Net.Sockets;
using System.Windows.Forms;


using Ionic.Zlib;
using ValdaRio.Framework;
using ValdaRio.Framework.Entities;

using ValdaRio.Framework.Json;
using Ionic.Zip;

namespace Packets
{
    sealed class LoginKeyPacket : InboundPacket
    {
        RecordKind replyCode;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="client">客户端实例</param>
        /// <param name="outPacket">指令</param>
        /// <param name="rawData">原始数据</param>
        public LoginKeyPacket(QQClient client, PacketBase outPacket, byte[] rawData)
            : base(client, outPacket, rawData)
        {
        }

        public RecordKind ReplyCode
        {
            get { return replyCode; }
            set { replyCode = value; }
        }


        /// <summary>
        /// Keys are stored only when the status matches. Otherwise x00d1key1 and x00d1token1 keep
        /// their earlier values.
        /// </summary>
        public override void OnReset()
        {
            ByteBuffer reader = new ByteBuffer(Data);
            //获取返回状态
            if (reader.ReadUInt16() == ConstantPool.GetInt32(15582))
            {
                // These fixed-length reads must stay in this order, since each one sets where the
                // next begins.
                byte[] un1 = reader.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(15586));
                CurrentUser.x00d1key1 = reader.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(15590));
                byte[] key2bf = reader.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(15594));
                // A single byte gives the token length, so the token is at most 255 bytes.
                byte len = reader.ReadByte();
                CurrentUser.x00d1token1 = reader.ReadBytesOrEmpty(len);
            }
           
        }

    }
}
