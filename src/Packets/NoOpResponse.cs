using ValdaRio.Framework;

namespace Packets
{
   internal sealed class NoOpResponse : InboundPacket
	{
		public NoOpResponse(QQClient c, PacketBase d, byte[] e) : base(c, d, e) { }
		/// <summary>
		/// There is nothing to parse, because the reply serves only as an acknowledgement.
		/// </summary>
		public override void OnReset()
		{
		}
     }	
}
