/*
 * Parses a cluster creation reply. After a skipped leading byte and the reply code, a success
 * reply carries a cluster id. Any other code carries a UTF-8 message that fills all the remaining
 * bytes.
 */
using System.Text;

namespace Packets
{
	internal sealed class CreateClusterReply : SubCommandPacket
	{
		public CreateClusterReply(SubCommandPacket packet) : base((MessageKind)(byte)ConstantPool.GetInt32(13232), packet)
		{
		}

		public uint ClusterId
		{
			get
			{
				return this.clusterId;
			}
			set
			{
				this.clusterId = value;
			}
		}

		public RecordKind ReplyCode
		{
			get
			{
				return this.replyCode;
			}
			set
			{
				this.replyCode = value;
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

		public override void OnReset()
		{
			ByteBuffer reader = new ByteBuffer(base.Data);
			reader.ReadByte();
			this.ReplyCode = (RecordKind)reader.ReadByte();
			// On success Message is not assigned. On failure ClusterId is not assigned and the
			// message is decoded instead.
			if (this.ReplyCode == RecordKind.Ok)
			{
				this.ClusterId = reader.ReadUInt32();
				return;
			}
			this.Message = Encoding.UTF8.GetString(reader.ReadRemainingBytes());
		}

		private uint clusterId;

		private RecordKind replyCode;

		private string message;
	}
}
