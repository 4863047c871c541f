/*
 * Builds a cluster member update request whose payload lists QQ numbers after the sub-command byte
 * and cluster id: each member's QQ, then each entry of QQs, then QQ itself when it exceeds a
 * pooled threshold. A private helper holds the shared buffer so the List.ForEach callbacks can
 * append to it.
 */
namespace Packets
{
	using ValdaRio.Framework.Entities;
	using System;
	using System.Collections.Generic;

	internal sealed class ClusterMemberUpdateRequest : ClusterCommand
	{
		private uint qq;

		private List<uint> qqs;

		private List<ClusterMember> members;

		public ClusterMemberUpdateRequest(ValdaRio.Framework.QQClient c) : base(c, (MessageKind)ConstantPool.GetInt32(13346))
		{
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

		public List<uint> QQs
		{
			get
			{
				return this.qqs;
			}
			set
			{
				this.qqs = value;
			}
		}

		public List<ClusterMember> Members
		{
			get
			{
				return this.members;
			}
			set
			{
				this.members = value;
			}
		}

		public override byte[] BuildPayload()
		{
			ClusterWriteContext c = new ClusterWriteContext();
			c.writer = new ByteBuffer();
			c.writer.Write((byte)this.SubCommand);
			c.writer.Write(this.ClusterId);
			// A null list is skipped, so either source may be left unset; if both are filled,
			// entries from each are written with no check for duplicates.
			if (this.Members != null)
			{
				this.Members.ForEach(new Action<ClusterMember>(c.WriteMember));
			}
			if (this.QQs != null)
			{
				this.QQs.ForEach(new Action<uint>(c.WriteQQ));
			}
			if (this.QQ > (uint)ConstantPool.GetInt32(13342))
			{
				c.writer.Write(this.QQ);
			}
			return c.writer.ToByteArray();
		}

		/// <summary>
		/// Holds the writer for the ForEach delegates; WriteMember writes only the member's QQ
		/// number, nothing else from the member.
		/// </summary>
		private sealed class ClusterWriteContext
		{
			public ByteBuffer writer;

			public ClusterWriteContext()
			{
			}

			public void WriteMember(ClusterMember c)
			{
				this.writer.Write(c.QQ);
			}

			public void WriteQQ(uint c)
			{
				this.writer.Write(c);
			}
		}
	}
}
