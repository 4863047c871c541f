/*
 * Parses a cluster-member reply. OnReset reads the body and matches its cluster id against the
 * current user's clusters. Only a zero reply code with a known cluster goes on to fill Next and
 * ClusterMembers from the rest of the buffer.
 */
namespace Packets {
	internal sealed class ClusterMembersResponse : SubCommandPacket {
		private byte replyCode;
		private ValdaRio.Framework.Entities.Cluster cluster;
		private uint clusterId;
		private uint offset;
		private uint next;
		private System.Collections.Generic.List<ValdaRio.Framework.Entities.ClusterMember> clusterMembers;
		public ClusterMembersResponse(SubCommandPacket packet) : base ((MessageKind)(byte)ConstantPool.GetInt32(13613), packet) {
		}

		public byte ReplyCode {
			get {
				return replyCode;
			}

			set {
				replyCode = value;
			}
		}

		public ValdaRio.Framework.Entities.Cluster Cluster {
			get {
				return cluster;
			}

			set {
				cluster = value;
			}
		}

		public uint ClusterId {
			get {
				return clusterId;
			}

			set {
				clusterId = value;
			}
		}

		public uint Offset {
			get {
				return offset;
			}

			set {
				offset = value;
			}
		}

		public uint Next {
			get {
				return next;
			}

			set {
				next = value;
			}
		}

		public System.Collections.Generic.List<ValdaRio.Framework.Entities.ClusterMember> ClusterMembers {
			get {
				return clusterMembers;
			}

			set {
				clusterMembers = value;
			}
		}

		public override void OnReset() {
			ByteBuffer buffer = new ByteBuffer(Data);
			// Skips the leading byte; it is read only to move the cursor on to the reply code.
			buffer.ReadByte();
			ReplyCode = buffer.ReadByte();
			// Any non-zero reply code stops parsing, so ClusterId, Cluster, Next and
			// ClusterMembers keep their earlier values.
			if (ReplyCode != 0) {
				return;
			}

			ClusterId = buffer.ReadUInt32();
			Cluster = System.Linq.Enumerable.FirstOrDefault<ValdaRio.Framework.Entities.Cluster>(CurrentUser.Clusters, new System.Func<ValdaRio.Framework.Entities.Cluster, bool>(MatchesClusterId));
			// An id not found in CurrentUser.Clusters stops parsing here, so nothing after the id
			// is read.
			if (Cluster == null) {
				return;
			}

			// This value is stored on the matched cluster's Offset, not on this packet's Offset
			// property.
			Cluster.Offset = buffer.ReadUInt32();
			Next = buffer.ReadUInt32();
			ClusterMembers = Cluster.ReadMembers(buffer);
		}

		private bool MatchesClusterId(ValdaRio.Framework.Entities.Cluster candidate) {
			return candidate.ClusterId == ClusterId;
		}
	}
}
