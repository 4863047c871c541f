using System;

namespace ValdaRio.Framework.SDK
{
    /// <summary>
    /// Robot - Alive
    /// </summary>
    public class KeepAliveQQEventArgs : QQEventArgs
    {
        /// <summary>
        /// Unsigned, so the count cannot go negative; it reads 0 until set.
        /// </summary>
        private uint _aliveCount = default(uint);		//100:存活计数
        private QQStatus _qqStatus = default(QQStatus);			//101:Robot状态
        /// <summary>
        /// Reads DateTime.MinValue until set, and its Kind is whatever the setter passed.
        /// </summary>
        private DateTime _serverTime = default(DateTime);			//102:服务器时间

		/// <summary>
		/// 100:存活计数
		/// </summary>
		public uint AliveCount
		{
            get { return _aliveCount; }
            set { _aliveCount = value; }
		}

		/// <summary>
		/// 101:Robot状态
		/// </summary>
		public QQStatus QQStatus
		{
            get { return _qqStatus; }
            set { _qqStatus = value; }
		}

		/// <summary>
		/// 102:服务器时间
		/// </summary>
		public DateTime ServerTime
		{
            get { return _serverTime; }
            set { _serverTime = value; }
		}
	}
}
