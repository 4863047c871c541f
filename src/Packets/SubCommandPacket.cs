/*
 * Inbound packet that also carries a MessageKind sub-command; one constructor relabels an already
 * parsed packet, the other parses raw bytes through the base.
 */
using ValdaRio.Framework;
using ValdaRio.Framework.Utils;

namespace Packets
{
	internal class SubCommandPacket : InboundPacket
	{
		private MessageKind subCommand;

		public SubCommandPacket(MessageKind c, InboundPacket d) : base(d)
		{
			this.SubCommand = c;
		}

		public SubCommandPacket(QQClient c, PacketBase d, byte[] e) : base(c, d, e)
		{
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
	}
}
