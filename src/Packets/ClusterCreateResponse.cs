/*
 * Parses a cluster creation reply from sub-command packet data: a skipped leading byte, a reply
 * code, then a 32-bit cluster id only when that code is zero.
 */
namespace Packets
{
	internal sealed class ClusterCreateResponse : SubCommandPacket
	{
		private byte replyCode;

		private uint clusterId;

		private uint externalId;

		public ClusterCreateResponse(SubCommandPacket packet) : base((MessageKind)ConstantPool.GetInt32(13358), packet)
		{
			ByteBuffer d = new ByteBuffer(packet.Data);
			d.ReadByte();
			this.ReplyCode = d.ReadByte();
			// Any nonzero code ends parsing here, leaving ClusterId at 0.
			if (this.ReplyCode != 0)
			{
				return;
			}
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
