/*
 * Parses a cluster info reply into a new Cluster holding its ids, creator, name and description,
 * then reads the member count. Fixed-size gaps between these fields are skipped, with their sizes
 * taken from the constant pool.
 */
using ValdaRio.Framework.Entities;

namespace Packets
{
	internal sealed class GetClusterInfoReply : SubCommandPacket
	{
		public GetClusterInfoReply(SubCommandPacket packet) : base((MessageKind)(byte)ConstantPool.GetInt32(13264), packet)
		{
		}

		public Cluster Cluster
		{
			get
			{
				return this.cluster;
			}
			set
			{
				this.cluster = value;
			}
		}

		public RecordKind ReplyCode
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

		public ushort MemberCount
		{
			get
			{
				return this.memberCount;
			}
			set
			{
				this.memberCount = value;
			}
		}

		public override void OnReset()
		{
			ByteBuffer reader = new ByteBuffer(base.Data);
			reader.ReadByte();
			this.ReplyCode = (RecordKind)reader.ReadByte();
			// The byte after the reply code is skipped. All cluster fields are read whatever
			// ReplyCode holds, so a failure reply still produces a Cluster built from the bytes
			// that follow.
			reader.ReadByte();
			this.Cluster = new Cluster();
			this.Cluster.ClusterId = reader.ReadUInt32();
			this.Cluster.ExternalId = reader.ReadUInt32();
			reader.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(13252));
			this.Cluster.Creator = reader.ReadUInt32();
			reader.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(13256));
			// Name and description each carry a one-byte length prefix, which caps each length at
			// 255.
			byte length = reader.ReadByte();
			this.Cluster.Name = reader.ReadStringOfLength(length);
			reader.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(13260));
			length = reader.ReadByte();
			this.Cluster.Description = reader.ReadStringOfLength(length);
			// A blob is read and discarded so that the member count comes from the two bytes after
			// it.
			reader.ReadBlob();
			this.MemberCount = reader.ReadUInt16();
		}

		private Cluster cluster;

		private RecordKind replyCode;

		private ushort memberCount;
	}
}
