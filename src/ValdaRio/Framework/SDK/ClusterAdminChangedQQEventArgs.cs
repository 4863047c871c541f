/*
 * Carries a group administrator change as the group and the member concerned, kept in fields
 * behind unchecked get/set properties.
 */
using ValdaRio.Framework.Entities;

namespace ValdaRio.Framework.SDK
{
    /// <summary>
    /// 群 - 管理员变更
    /// </summary>
    public class ClusterAdminChangedQQEventArgs : QQEventArgs
    {
        private Cluster _cluster = default(Cluster); //100:群
        /// <summary>
        /// Stays null until assigned; nothing here says whether rights were granted or removed.
        /// </summary>
        private ClusterMember _clusterMember = default(ClusterMember);  //101:群成员

		/// <summary>
        /// 100:群
		/// </summary>
        public Cluster Cluster
		{
            get { return _cluster; }
            set { _cluster = value; }
		}

		/// <summary>
        /// 101:群成员
		/// </summary>
        public ClusterMember ClusterMember
		{
            get { return _clusterMember; }
            set { _clusterMember = value; }
		}
    }
}
