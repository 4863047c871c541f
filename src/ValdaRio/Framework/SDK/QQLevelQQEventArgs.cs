namespace ValdaRio.Framework.SDK
{
    /// <summary>
    /// QQ等级信息
    /// </summary>
    public class QQLevelQQEventArgs : QQEventArgs
    {
        /// <summary>
        /// All four values are kept as strings, not numbers, so a reader must parse day counts
        /// itself; each reads null until set.
        /// </summary>
        private string _level = default(string);			//100:等级
        private string _activeDays = default(string);			//101:活跃天数
        private string _upgradeDays = default(string);			//102:升级天数
        /// <summary>
        /// Also free text, with no fixed format enforced.
        /// </summary>
        private string _vip = default(string);		//103:会员信息

		/// <summary>
		/// 100:等级
		/// </summary>
		public string Level
		{
            get { return _level; }
            set { _level = value; }
		}

		/// <summary>
		/// 101:活跃天数
		/// </summary>
		public string ActiveDays
		{
            get { return _activeDays; }
            set { _activeDays = value; }
		}

		/// <summary>
		/// 102:升级天数
		/// </summary>
		public string UpgradeDays
		{
            get { return _upgradeDays; }
            set { _upgradeDays = value; }
		}

		/// <summary>
		/// 103:会员信息
		/// </summary>
        public string VIP
		{
            get { return _vip; }
            set { _vip = value; }
		}
	}
}
