using ValdaRio.Framework;

namespace Packets
{
    /// <summary>
    /// Sends SendData as the payload. Whatever it holds, including null, is returned as is.
    /// </summary>
    internal sealed class RawDataRequest : PacketBase
    {
        private byte[] sendData;
        public RawDataRequest(QQClient c) : base(c, (StatusCode)(ushort)ConstantPool.GetInt32(14481))
        {
        }

        public byte[] SendData
        {
            get
            {
                return sendData;
            }
            set
            {
                sendData = value;
            }
        }

        public override byte[] BuildPayload()
        {
            return SendData;
        }
    }
}
