/*
 * Describes a member leaving a group: the group, the departing member and the administrator who
 * acted, all as settable properties with no checks between them.
 */
using ValdaRio.Framework.Entities;

namespace ValdaRio.Framework.SDK
{
    /// <summary>
    /// 群员 - 退群
    /// </summary>
    public class MemberExitClusterQQEventArgs : QQEventArgs
    {
        private Cluster _cluster = default(Cluster); //群
        private ClusterMember _clusterMember = default(ClusterMember);  //群成员
        /// <summary>
        /// Null by default, and nothing ties it to the departing member or the same group, so
        /// readers should allow for null.
        /// </summary>
        private ClusterMember _clusterMemberAdmin = default(ClusterMember);  //操作人（管理员）

		/// <summary>
        /// 群
		/// </summary>
        public Cluster Cluster
		{
            get { return _cluster; }
            set { _cluster = value; }
		}

		/// <summary>
        /// 群成员
		/// </summary>
        public ClusterMember ClusterMember
		{
            get { return _clusterMember; }
            set { _clusterMember = value; }
		}

        /// <summary>
        /// 操作人（管理员）
        /// </summary>
        public ClusterMember ClusterMemberAdmin
        {
            get { return _clusterMemberAdmin; }
            set { _clusterMemberAdmin = value; }
        }
    }
}
