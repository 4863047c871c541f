/*
 * Carries a group member's card-change notice: the group, the member concerned and a robot flag,
 * each kept in a plain field behind a get/set property with no checks.
 */
using ValdaRio.Framework.Entities;

namespace ValdaRio.Framework.SDK
{
    /// <summary>
    /// 群成员 - 名片变更
    /// </summary>
    public class CardChangedQQEventArgs : QQEventArgs
    {
        private Cluster _cluster = default(Cluster); //100:群
        private ClusterMember _clusterMember = default(ClusterMember);  //101:群成员
        /// <summary>
        /// Defaults to false, so a sender that never sets it reports the member as not a robot.
        /// </summary>
        private bool _isRobot = default(bool);  //102:是否机器人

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

        /// <summary>
        /// 102:是否机器人
        /// </summary>
        public bool IsRobot
        {
            get { return _isRobot; }
            set { _isRobot = value; }
        }
    }
}
