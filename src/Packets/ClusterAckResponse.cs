/*
 * Wraps a received sub-command packet as a cluster acknowledgement whose reply code is not parsed
 * from the data and stays 0 until set.
 */
namespace Packets
{
	internal sealed class ClusterAckResponse : SubCommandPacket
	{
		private byte replyCode;

		public ClusterAckResponse(SubCommandPacket packet) : base((MessageKind)ConstantPool.GetInt32(13413), packet)
		{
			new ByteBuffer(packet.Data);
		}

		public byte ReplyCode
		{
			get
			{
				return this.replyCode;
			}
			set
			{
				this.replyCode = value;
			}
		}
	}
}
