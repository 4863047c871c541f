/*
 * Parses a cluster join reply from sub-command packet data as skipped byte, reply code, skipped
 * byte, external id and cluster id.
 */
namespace Packets
{
	internal sealed class ClusterJoinResponse : SubCommandPacket
	{
		private byte replyCode;

		private uint clusterId;

		private uint externalId;

		public ClusterJoinResponse(SubCommandPacket packet) : base((MessageKind)ConstantPool.GetInt32(13397), packet)
		{
			ByteBuffer d = new ByteBuffer(packet.Data);
			d.ReadByte();
			this.ReplyCode = d.ReadByte();
			// Unlike the create and invite replies, the ids are read whatever the reply code is,
			// with no early return.
			d.ReadByte();
			this.ExternalId = d.ReadUInt32();
			this.ClusterId = d.ReadUInt32();
		}

		public byte ReplyCode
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

		public uint ExternalId
		{
			get
			{
				return this.externalId;
			}
			set
			{
				this.externalId = value;
			}
		}
	}
}
