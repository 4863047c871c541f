/*
 * Parses a join reply with the same layout: one skipped byte, a reply code byte, then a four-byte
 * cluster id.
 */
namespace Packets
{
	internal sealed class ClusterJoinReply : SubCommandPacket
	{
		public ClusterJoinReply(SubCommandPacket packet) : base((MessageKind)(byte)ConstantPool.GetInt32(13314), packet)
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

		public override void OnReset()
		{
			ByteBuffer reader = new ByteBuffer(base.Data);
			// The leading byte is discarded. The reply code and cluster id are always read,
			// whatever the code's value.
			reader.ReadByte();
			this.ReplyCode = (RecordKind)reader.ReadByte();
			this.ClusterId = reader.ReadUInt32();
		}

		private uint clusterId;

		private RecordKind replyCode;
	}
}
