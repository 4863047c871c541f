/*
 * Parses a cluster invitation reply from sub-command packet data, reading a reply code and, only
 * when it is zero, an external id followed by the cluster id.
 */
namespace Packets
{
	internal sealed class ClusterInviteResponse : SubCommandPacket
	{
		private byte replyCode;

		private uint clusterId;

		private uint externalId;

		public ClusterInviteResponse(SubCommandPacket packet) : base((MessageKind)ConstantPool.GetInt32(13441), packet)
		{
			ByteBuffer d = new ByteBuffer(packet.Data);
			d.ReadByte();
			this.ReplyCode = d.ReadByte();
			// On a nonzero code both ids keep their default of 0.
			if (this.ReplyCode != 0)
			{
				return;
			}
			// One more byte before the ids is skipped.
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
