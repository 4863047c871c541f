/*
 * Builds the payload that asks for a cluster's information: the sub-command byte, a pooled byte
 * and a pooled 32-bit value, then the cluster id.
 */
namespace Packets
{
	internal sealed class ClusterInfoRequest : ClusterCommand
	{
		private uint clusterId;

		public ClusterInfoRequest(ValdaRio.Framework.QQClient c) : base(c, (MessageKind)ConstantPool.GetInt32(13409))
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

		public override byte[] BuildPayload()
		{
			ByteBuffer c = new ByteBuffer();
			c.Write((byte)this.SubCommand);
			c.Write((byte)ConstantPool.GetInt32(13401));
			c.Write((uint)ConstantPool.GetInt32(13405));
			c.Write(this.ClusterId);
			return c.ToByteArray();
		}
	}
}
