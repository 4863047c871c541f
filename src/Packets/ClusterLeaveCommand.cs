/*
 * Builds a leave payload that holds only the base sub-command byte and the cluster id, with no
 * fields of its own.
 */
namespace Packets
{
	internal sealed class ClusterLeaveCommand : ClusterCommand
	{
		public ClusterLeaveCommand(ValdaRio.Framework.QQClient client) : base(client, (MessageKind)(byte)ConstantPool.GetInt32(13318))
		{
		}

		public override byte[] BuildPayload()
		{
			ByteBuffer writer = new ByteBuffer();
			writer.Write((byte)base.SubCommand);
			writer.Write(base.ClusterId);
			return writer.ToByteArray();
		}
	}
}
