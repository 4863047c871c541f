using ValdaRio.Framework;

namespace Packets
{
	internal sealed class RawResponse : PacketBase
	{
		byte[] reply;
		public RawResponse(QQClient c,StatusCode d):base(c,d)
		{
		}
		public byte[] Reply
		{
			get { return reply; }
			set { reply = value; }
		}

		/// <summary>
		/// Sends Reply unchanged as the payload, so it must be set before building.
		/// </summary>
		public override byte[] BuildPayload()
		{
			return Reply;
		}
	}	
}
