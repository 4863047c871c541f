using ValdaRio.Framework;
using ValdaRio.Framework.Utils;

namespace Packets
{
	internal sealed class SignatureRequest : PacketBase
	{
		private string signature;

		public SignatureRequest(ValdaRio.Framework.QQClient c) : base(c, (StatusCode)(ushort)ConstantPool.GetInt32(15696))
		{
		}

		public string Signature
		{
			get
			{
				return signature;
			}
			set
			{
				signature = value;
			}
		}

		/// <summary>
		/// A fixed prefix followed by the signature as a blob; Signature is not checked, so set it
		/// before building.
		/// </summary>
		public override byte[] BuildPayload()
		{
			ByteBuffer c = new ByteBuffer();
			byte[] prefix = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(15688));
			ConstantPool.FillArray(prefix, 15692);
			c.Write(prefix);
			c.WriteBlob(Util.ToBytes(Signature));
			return c.ToByteArray();
		}
	}
}
