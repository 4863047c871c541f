/*
 * Parses a group sync reply and merges it into CurrentUser.Clusters. A nonzero reply code stops
 * parsing early and leaves cluster null. On success the group is found or created by id, then a
 * tag picks how Next and Finished are read, and the member data that follows is handed to the
 * cluster.
 */
using System.Linq;
using ValdaRio.Framework.Entities;

namespace Packets
{
    internal sealed class ClusterSyncReply : SubCommandPacket
    {
        public byte ReplyCode { get; set; }

        public Cluster cluster { get; set; }
        public uint tag { get; set; }

        public uint Next { get; set; }

        public bool Finished { get; set; }

        /// <summary>
        /// The message kind is a ConstantPool value truncated to a byte.
        /// </summary>
        public ClusterSyncReply(SubCommandPacket c)
            : base((MessageKind)(byte)ConstantPool.GetInt32(13520), c)
        {
        }

        public override void OnReset()
        {
            var data = new ByteBuffer(Data);
            data.ReadByte();
            ReplyCode = data.ReadByte();
            if (ReplyCode != 0)
            {
                return;
            }
            var clusterid = data.ReadUInt32();
            var externalid = data.ReadUInt32();
            // The lookup and the add happen under one lock, so code that locks the same list
            // cannot add a second entry with the same id in between.
            lock (CurrentUser.Clusters)
            {
                cluster = CurrentUser.Clusters.FirstOrDefault(c => c.ClusterId == clusterid);
                if (cluster == null)
                {
                    cluster = new Cluster();
                    cluster.ClusterId = clusterid;
                    cluster.ExternalId = externalid;
                    CurrentUser.Clusters.Add(cluster);
                }
                else
                {
                    // An existing entry keeps its other data, and only ExternalId is refreshed.
                    cluster.ExternalId = externalid;
                }
            }
            tag = data.ReadUInt32();
            if (tag == 21)
            {
                cluster.ReadNameAndDescription(data);
                // Next is taken from the uint starting two bytes before End, and the position is
                // then restored so the scan starts right after the name and description.
                var position = data.Position;
                data.Position = data.End - 2;
                Next = data.ReadUInt32();
                data.Position = position;

                // Each miss steps back three of the four bytes read, so every offset is tried.
                while (data.Length > 2 && data.ReadUInt32() != Next)
                {
                    data.Position -= 3;
                }

                // The byte after the matched Next decides Finished, with 249 meaning done for tag
                // 21.
                Finished = data.ReadByte() == 249;
            }
            else if (tag == 20)
            {
                // For tag 20, Next sits directly after the tag, and a following 255 byte marks the
                // sync finished.
                Next = data.ReadUInt32();
                Finished = data.ReadByte() == 255;
            }
            // Every tag, including unknown ones, ends with ReadTrailingMembers on the remaining bytes.
            cluster.ReadTrailingMembers(data);
        }
    }
}
