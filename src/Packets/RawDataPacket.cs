using Ionic.Zlib;
using ValdaRio.Framework;

namespace Packets
{
    /// <summary>
    /// 直接发送已有数据的数据包
    /// </summary>
    sealed class RawDataPacket : PacketBase
    {
        byte[] rawData;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="client">客户端实例</param>
        public RawDataPacket(QQClient client)
            : base(client, (StatusCode)(ushort)ConstantPool.GetInt32(15598))
        {
        }

        public byte[] data
        {
            get { return rawData; }
            set { rawData = value; }

        }
        /// <summary>
        /// Returns the stored array itself, or null if data was never set. Callers must supply
        /// bytes that are already encrypted.
        /// </summary>
        public override byte[] BuildPayload()
        {
            return data; //不需要处理 已经加密了
        }
    }
}
