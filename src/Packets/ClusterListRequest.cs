/*
 * Builds the body of a cluster-list request. It writes a fixed prefix from ConstantPool, then a
 * 16-bit count of the current user's clusters, then each cluster id in ascending order.
 */
namespace Packets
{
    /// <summary>
    /// Request Cluster List
    /// </summary>
    internal sealed class ClusterListRequest : PacketBase
    {
        public ClusterListRequest(ValdaRio.Framework.QQClient client)
            : base(client, (StatusCode)(ushort)ConstantPool.GetInt32(15968))
        {
        }

        public override byte[] BuildPayload()
        {
            ByteBuffer writer = new ByteBuffer();
            byte[] prefix = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(15955));
            ConstantPool.FillArray(prefix, 15959);
            writer.Write(prefix);
            // The count comes before the ids so the receiver knows how many follow, and it is
            // taken from the same list that is sorted below.
            writer.Write((ushort)System.Linq.Enumerable.Count(CurrentUser.Clusters));
            System.Collections.Generic.List<ValdaRio.Framework.Entities.Cluster> clusters = CurrentUser.Clusters;
            // OrderBy sorts a copy, so CurrentUser.Clusters keeps its own order and only the
            // written ids are ascending.
            System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(clusters, cluster => cluster.ClusterId))
                .ForEach(cluster => writer.Write(cluster.ClusterId));
            return writer.ToByteArray();
        }
    }
}
