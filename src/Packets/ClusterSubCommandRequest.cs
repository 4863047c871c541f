/*
 * Builds the smallest cluster request, a payload holding only the sub-command cast to one byte.
 */
namespace Packets
{
	internal sealed class ClusterSubCommandRequest : ClusterCommand
	{
		public ClusterSubCommandRequest(ValdaRio.Framework.QQClient c) : base(c, (MessageKind)ConstantPool.GetInt32(13354))
		{
		}

		public override byte[] BuildPayload()
		{
			ByteBuffer c = new ByteBuffer();
			c.Write((byte)this.SubCommand);
			return c.ToByteArray();
		}
	}
}
