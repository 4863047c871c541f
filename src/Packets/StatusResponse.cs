using ValdaRio.Framework;
using ValdaRio.Framework.Utils;

namespace Packets
{
	internal sealed class StatusResponse : InboundPacket
	{
		private byte replyCode;

		public StatusResponse(ValdaRio.Framework.QQClient c, PacketBase d, byte[] e) : base(c, d, e)
		{
		}

		public byte ReplyCode
		{
			get
			{
				return replyCode;
			}
			set
			{
				replyCode = value;
			}
		}

		/// <summary>
		/// Reply code, a fixed-length run of skipped bytes, then the status byte; the status is
		/// stored whatever the reply code is.
		/// </summary>
		public override void OnReset()
		{
			ByteBuffer c = new ByteBuffer(Data);
			ReplyCode = c.ReadByte();
			c.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(15797));
			CurrentUser.Status=(ValdaRio.Framework.QQStatus)c.ReadByte();
		}
	}
}
