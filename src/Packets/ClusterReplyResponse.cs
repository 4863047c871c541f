/*
 * Represents a cluster reply whose reply code is parsed in OnReset rather than the constructor, by
 * skipping the first byte of the packet data and reading the second.
 */
namespace Packets
{
	internal sealed class ClusterReplyResponse : SubCommandPacket
	{
		private byte replyCode;

		public ClusterReplyResponse(SubCommandPacket packet) : base((MessageKind)ConstantPool.GetInt32(13350), packet)
		{
		}

		private static readonly object syncRoot = new object();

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

		public override void OnReset()
		{
			ByteBuffer c = new ByteBuffer(base.Data);
			c.ReadByte();
			this.ReplyCode = c.ReadByte();
		}
	}
}
