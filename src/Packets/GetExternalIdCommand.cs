/*
 * Builds a lookup request by external id: a two-byte pooled value followed by ExternalId. Unlike
 * the other cluster commands here, it writes neither the sub-command byte nor ClusterId.
 */
namespace Packets
{
	internal sealed class GetExternalIdCommand : ClusterCommand
	{
		public GetExternalIdCommand(ValdaRio.Framework.QQClient client) : base(client, (MessageKind)(byte)ConstantPool.GetInt32(13272))
		{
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

		public override byte[] BuildPayload()
		{
			return new ByteBuffer().Write((ushort)ConstantPool.GetInt32(13268)).Write(this.ExternalId).ToByteArray();
		}

		private uint externalId;
	}
}
