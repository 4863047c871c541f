using ValdaRio.Framework.Entities;

namespace ValdaRio.Framework.SDK
{
    /// <summary>
    /// 群 - 申请加入
    /// </summary>
    public class AddToClusterNeedAuthQQEventArgs : QQEventArgs
    {
        /// <summary>
        /// Setters store any value unchecked; an unset QQ reads 0 and an unset Message reads null,
        /// so readers must handle both.
        /// </summary>
        private Cluster _cluster = default(Cluster);		//100:群号
        private uint _qq = default(uint);		//101:QQ
        private string _message = default(string);		//102:验证消息

		/// <summary>
		/// 100:群号
		/// </summary>
		public Cluster Cluster
		{
            get { return _cluster; }
            set { _cluster = value; }
		}

		/// <summary>
		/// 101:QQ
		/// </summary>
		public uint QQ
		{
            get { return _qq; }
            set { _qq = value; }
		}

		/// <summary>
		/// 102:验证消息
		/// </summary>
		public string Message
		{
            get { return _message; }
            set { _message = value; }
		}
	}
}
