/*
 * Builds the outgoing payload for a cluster command aimed at one user number. It writes the
 * inherited sub-command byte and cluster id, then this command's own sub-command byte and the user
 * number, and adds a flag section for one particular sub-command only.
 */
namespace Packets
{
	internal sealed class BlackListCommand : ClusterCommand
	{
		public BlackListCommand(ValdaRio.Framework.QQClient client) : base(client, (MessageKind)(byte)ConstantPool.GetInt32(13248))
		{
		}

		public bool Black
		{
			get
			{
				return this.black;
			}
			set
			{
				this.black = value;
			}
		}

		public ChannelMode ClusterSubCmd
		{
			get
			{
				return this.clusterSubCmd;
			}
			set
			{
				this.clusterSubCmd = value;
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

		public override byte[] BuildPayload()
		{
			ByteBuffer writer = new ByteBuffer();
			writer.Write((byte)base.SubCommand);
			writer.Write(base.ClusterId);
			writer.Write((byte)this.ClusterSubCmd);
			writer.Write(this.QQ);
			// Padding, the Black flag and a trailer are appended only when the sub-command byte
			// equals the pooled value; for any other sub-command the payload ends after the user
			// number.
			if ((byte)this.ClusterSubCmd == ConstantPool.GetInt32(13236))
			{
				byte[] padding = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(13240));
				writer.Write(padding);
				writer.Write(this.Black);
				byte[] trailer = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(13244));
				writer.Write(trailer);
			}
			return writer.ToByteArray();
		}

		private bool black;

		private ChannelMode clusterSubCmd;

		private uint qq;
	}
}
