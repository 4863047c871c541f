using ValdaRio.Framework;

namespace Packets
{
    /// <summary>
    /// The payload is a pooled-length array with two pooled bytes set. No other fields are written.
    /// </summary>
    internal sealed class ClientInfoRequest : PacketBase
    {
        public ClientInfoRequest(QQClient c) : base(c, (StatusCode)(ushort)ConstantPool.GetInt32(14674))
        {
        }

        public override byte[] BuildPayload()
        {
            byte[] payload = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(14654));
            payload[ConstantPool.GetInt32(14658)] = (byte)ConstantPool.GetInt32(14662);
            payload[ConstantPool.GetInt32(14666)] = (byte)ConstantPool.GetInt32(14670);

            return payload;
        }
    }
}
