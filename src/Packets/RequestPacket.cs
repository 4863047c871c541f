/*
 * Serializes an outgoing request: header fields with the command, sequence and user number, then
 * the base payload encrypted with the current user's x00d1key1, then the tail. Afterwards it fills
 * in the total length.
 */
namespace Packets
{
	internal abstract class RequestPacket : PacketBase
	{
		private ushort sequence;

		public ushort Seq
		{
			get
			{
				return this.sequence;
			}
			set
			{
				this.sequence = value;
			}
		}

		public RequestPacket(ValdaRio.Framework.QQClient qqClient, StatusCode command, bool flag) : base(qqClient, command)
		{
			base.Header = (byte)ConstantPool.GetInt32(13897);
		}

		public override byte[] BuildPacket()
		{
			ByteBuffer buffer = new ByteBuffer();
			buffer.Write((byte)ConstantPool.GetInt32(13873));
			buffer.Write(TransferConstants.PacketType);
			buffer.Write((ushort)ConstantPool.GetInt32(13877));
			buffer.Write((ushort)this.Command);
			buffer.Write(this.Sequence);
			buffer.Write(base.CurrentUser.QQ);
			byte[] array = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(13881));
			array[ConstantPool.GetInt32(13885)] = (byte)ConstantPool.GetInt32(13889);
			buffer.Write(array);
			buffer.Write(this.BuildHeader());
			byte[] payload = base.BuildPayload();
			// Only the payload is encrypted; the header fields written before it stay plain.
			byte[] encrypted = this.Encrypt(payload);
			buffer.Write(encrypted);
			buffer.Write(base.Tail);
			// The total counts every byte, tail included, so it is known only now. The cursor then
			// moves back to a fixed offset and overwrites two bytes there; a 120-byte buffer gets
			// 120 written at that offset.
			ushort totalLength = (ushort)buffer.Length;
			buffer.Position = (uint)ConstantPool.GetInt32(13893);
			buffer.Write(totalLength);
			return buffer.ToByteArray();
		}

		public override byte[] Encrypt(byte[] payload)
		{
			return PacketCipher.Encrypt(payload, base.CurrentUser.x00d1key1);
		}
	}
}
