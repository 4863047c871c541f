/*
 * Base for the cluster commands. It fixes the packet's command code from the constant pool and
 * holds the sub-command and cluster id that derived payload builders write first.
 */
namespace Packets
{
	internal class ClusterCommand : PacketBase
	{
		public ClusterCommand(ValdaRio.Framework.QQClient client, MessageKind subCommand) : base(client, (StatusCode)(ushort)ConstantPool.GetInt32(13228))
		{
			this.SubCommand = subCommand;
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

		public MessageKind SubCommand
		{
			get
			{
				return this.subCommand;
			}
			set
			{
				this.subCommand = value;
			}
		}

		private uint clusterId;

		private MessageKind subCommand;
	}
}
