namespace Packets
{
	internal sealed class LoginRequest2 : PacketBase
	{
		public LoginRequest2(ValdaRio.Framework.QQClient c) : base(c, (StatusCode)(ushort)ConstantPool.GetInt32(15672))
		{
		}

		/// <summary>
		/// Fields are written in a fixed order and the whole buffer is encrypted with
		/// CurrentUser.x0836key3, so that key and the blobs read from CurrentUser must already be
		/// set.
		/// </summary>
		public override byte[] BuildPayload()
		{
			ByteBuffer c = new ByteBuffer();
			byte[] prefix = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(15606));
			ConstantPool.FillArray(prefix, 15610);
			c.Write(prefix);
			c.Write(TransferConstants.MinChunkSize);
			c.Write(TransferConstants.SessionId);
			c.Write(TransferConstants.TimeoutMs);
			c.WriteBlob(CurrentUser.bufSigPic);
			c.WriteUInt8((byte)ConstantPool.GetInt32(15621));
			c.WriteBlob(CurrentUser.x0836x20Bytes2);
			c.WriteUInt8((byte)ConstantPool.GetInt32(15625));
			c.WriteBlob(CurrentUser.x0836x20Bytes12);
			byte[] suffix = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(15629));
			ConstantPool.FillArray(suffix, 15633);
			c.Write(suffix);
			return PacketCipher.Encrypt(c.ToByteArray(), CurrentUser.x0836key3);
		}

		/// <summary>
		/// The header is not encrypted; it is a zeroed array with one byte set, then fixed values
		/// and x0836token2 as a blob.
		/// </summary>
		public override byte[] BuildHeader()
		{
			ByteBuffer d = new ByteBuffer();
			byte[] c = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(15656));
			c[ConstantPool.GetInt32(15660)] = (byte)ConstantPool.GetInt32(15664);
			return d.Write(c).Write(TransferConstants.ResultMask).Write(TransferConstants.MaxChunkSize).Write((uint)ConstantPool.GetInt32(15668)).WriteBlob(CurrentUser.x0836token2).ToByteArray();
		}
	}
}
