/*
 * Parses a cluster list reply. On a zero reply code it merges the member data into the current
 * user's matching cluster and creates that cluster first if none matches.
 */
using System;
using System.Linq;
using ValdaRio.Framework.Entities;

namespace Packets
{
	internal sealed class ClusterListReply : SubCommandPacket
	{
		public ClusterListReply(SubCommandPacket packet) : base((MessageKind)(byte)ConstantPool.GetInt32(13338), packet)
		{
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

		public uint Next
		{
			get
			{
				return this.next;
			}
			set
			{
				this.next = value;
			}
		}

		public override void OnReset()
		{
			ByteBuffer reader = new ByteBuffer(base.Data);
			reader.ReadByte();
			this.ReplyCode = reader.ReadByte();
			// A non-zero reply code leaves ClusterId unassigned and the user's cluster list
			// untouched.
			if (this.ReplyCode == 0)
			{
				this.ClusterId = reader.ReadUInt32();
				// An id not above the pooled threshold is read but never applied to any cluster.
				if (this.ClusterId > (uint)ConstantPool.GetInt32(13322))
				{
					// The static lock serialises the find-or-create step for all replies of this
					// type, so two concurrent replies for one id cannot both add a cluster. The
					// list's own lock covers only the lookup.
					lock (ClusterListReply.SyncRoot)
					{
						Cluster cluster;
						lock (base.CurrentUser.Clusters)
						{
							cluster = Enumerable.FirstOrDefault<Cluster>(base.CurrentUser.Clusters, new Func<Cluster, bool>(this.IsRequestedCluster));
						}
						if (cluster == null)
						{
							Cluster newCluster = new Cluster();
							newCluster.ClusterId = this.ClusterId;
							newCluster.ExternalId = (uint)ConstantPool.GetInt32(13334);
							cluster = newCluster;
							base.CurrentUser.Clusters.Add(cluster);
						}
						// Members are read from the bytes after the cluster id into either the
						// found cluster or the new one.
						cluster.ReadMembers(reader);
					}
				}
			}
		}

		/// <summary>
		/// Predicate for FirstOrDefault that matches the id read from this reply.
		/// </summary>
		private bool IsRequestedCluster(Cluster cluster)
		{
			return cluster.ClusterId == this.ClusterId;
		}

		private static readonly object SyncRoot = new object();

		private byte replyCode;

		private uint clusterId;

		private uint next;
	}
}
