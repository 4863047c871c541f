/*
 * Parses a raw inbound packet inside the constructor. It reads the plain header fields in order,
 * skips a fixed-size block and holds back trailing bytes, decrypts the body with the current
 * user's x00d1key1, and passes it to OnReset for command-specific parsing. Errors are logged
 * rather than rethrown, so a malformed packet yields a partly filled object.
 */
namespace Packets
{
	internal abstract class ResponsePacket : InboundPacket
	{
		private ushort length;

		public ushort Len
		{
			get
			{
				return this.length;
			}
			set
			{
				this.length = value;
			}
		}

		public ResponsePacket(ValdaRio.Framework.QQClient qqClient, byte[] rawData)
		{
			base.client = qqClient;
			base.CurrentUser = qqClient.User;
			ByteBuffer buffer = new ByteBuffer(rawData);
			try
			{
				base.Header = buffer.ReadByte();
				base.Source = buffer.ReadUInt16();
				this.Len = buffer.ReadUInt16();
				base.Command = (StatusCode)buffer.ReadUInt16();
				base.Sequence = buffer.ReadUInt16();
				// These reads are discarded; they only advance the cursor to the encrypted body.
				buffer.ReadUInt32();
				buffer.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(13849));
				// The body ends a fixed count of bytes before the end of the data, leaving the
				// trailing bytes out of decryption.
				base.Data = buffer.ReadBytesOrEmpty(buffer.Length - buffer.Position - (uint)ConstantPool.GetInt32(13853));
				base.Data = DecryptPayload(base.Data);
				// A null result means decryption failed, so OnReset and the tail are skipped.
				if (base.Data == null)
				{
					ValdaRio.Framework.Utils.QQLog.Write(StringResolver.GetString(327643), ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(13857)));
				}
				else
				{
					try
					{
						this.OnReset();
					}
					catch (System.Exception ex)
					{
						ValdaRio.Framework.Utils.QQLog.Error(string.Format(StringResolver.GetString(327750), ValdaRio.Framework.Utils.Util.ToHex(base.Data, StringResolver.GetString(33418), StringResolver.GetString(58728))), ex);
					}
					// The tail is one byte read from a fixed distance before the end of the raw
					// data.
					base.Tail = rawData[(int)ByteArrayLength.GetLength(rawData) - ConstantPool.GetInt32(13861)];
				}
			}
			catch (System.Exception ex2)
			{
				object[] args = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(13865));
				args[ConstantPool.GetInt32(13869)] = buffer;
				ValdaRio.Framework.Utils.QQLog.Error(ex2, StringResolver.GetString(327779), args);
			}
		}

		public override byte[] DecryptPayload(byte[] payload)
		{
			return PacketCipher.Decrypt(payload, base.CurrentUser.x00d1key1);
		}
	}
}
