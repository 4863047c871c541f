using ValdaRio.Framework;

namespace Packets
{
	internal sealed class KeyExchangeRequest2 : PacketBase
	{
		public KeyExchangeRequest2(QQClient c) : base(c, (StatusCode)ConstantPool.GetInt32(14123))
		{
		}
		/// <summary>
		/// The payload is a fixed array filled from the constant pool and never varies.
		/// </summary>
		public override byte[] BuildPayload()
		{
			byte[] data = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(14109));
			ConstantPool.FillArray(data, 14113);
			return data;
		}
	}	
}
