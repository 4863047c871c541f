/*
 * Builds a cluster message payload whose layout depends on x08SubCommand. After the sub-command
 * byte, cluster id and x08SubCommand byte, it writes one of three things: a token, text and font
 * block; a user number with a pooled byte and a token; or a user number with length-prefixed text
 * and a token. A value that matches neither pooled base adds nothing after the x08SubCommand byte.
 */
using System.Text;

namespace Packets
{
	internal sealed class SendMessageCommand : ClusterCommand
	{
		public SendMessageCommand(ValdaRio.Framework.QQClient client) : base(client, (MessageKind)(byte)ConstantPool.GetInt32(13310))
		{
		}

		public LinkKind x08SubCommand
		{
			get
			{
				return this.linkKind;
			}
			set
			{
				this.linkKind = value;
			}
		}

		public byte[] token
		{
			get
			{
				return this.tokenData;
			}
			set
			{
				this.tokenData = value;
			}
		}

		public uint QQ
		{
			get
			{
				return this.qq;
			}
			set
			{
				this.qq = value;
			}
		}

		public string Message
		{
			get
			{
				return this.message;
			}
			set
			{
				this.message = value;
			}
		}

		public override byte[] BuildPayload()
		{
			// A null Message is replaced by an empty string so the UTF-8 encoding below always has
			// text to encode.
			if (this.Message == null)
			{
				this.Message = string.Empty;
			}
			ByteBuffer writer = new ByteBuffer();
			writer.Write((byte)base.SubCommand);
			writer.Write(base.ClusterId);
			writer.Write((byte)this.x08SubCommand);
			bool writeMemberQuery = false;
			bool writeMemberMessage = false;
			// The offset from the first pooled base picks the form. Offset 0 writes the full text
			// section, 1 selects the query form and 2 selects the message form. Any other value is
			// measured against a second base, where offsets 0 and 1 select those same two forms.
			// For example, a value two above the first base sets writeMemberMessage.
			switch ((byte)this.x08SubCommand - ConstantPool.GetInt32(13280))
			{
			case 0:
			{
				writer.WriteBlob(this.token);
				writer.Write(ByteArrayFactory.CreateArray(ConstantPool.GetInt32(13288)));
				byte[] text = Encoding.UTF8.GetBytes(this.Message);
				writer.WriteBlob(text);
				byte[] font = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(13292));
				// The font block is filled from the constant pool before it is written after the
				// text.
				ConstantPool.FillArray(font, 13296);
				writer.Write(font);
				break;
			}
			case 1:
				writeMemberQuery = true;
				break;
			case 2:
				writeMemberMessage = true;
				break;
			default:
				switch ((byte)this.x08SubCommand - ConstantPool.GetInt32(13284))
				{
				case 0:
					writeMemberQuery = true;
					break;
				case 1:
					writeMemberMessage = true;
					break;
				}
				break;
			}
			if (writeMemberQuery)
			{
				writer.Write(this.QQ);
				writer.Write((byte)ConstantPool.GetInt32(13306));
				writer.WriteBlob(this.token);
			}
			else if (writeMemberMessage)
			{
				writer.Write(this.QQ);
				byte[] text = Encoding.UTF8.GetBytes(this.Message);
				// The text's length is written as a single byte just ahead of the raw text bytes,
				// and the token follows them.
				writer.Write((byte)(int)ByteArrayLength.GetLength(text));
				writer.Write(text);
				writer.WriteBlob(this.token);
			}
			return writer.ToByteArray();
		}

		private LinkKind linkKind;

		private byte[] tokenData;

		private uint qq;

		private string message;
	}
}
