namespace ValdaRio.Framework.SDK
{
    /// <summary>
    /// QQ充值
    /// </summary>
    public class QQPayEventArgs : QQEventArgs
    {
        private uint _qq = default(uint);			//100:QQ
        /// <summary>
        /// Decimal keeps the amount exact, with no float rounding; it reads 0 until set, and no
        /// setter rejects negatives.
        /// </summary>
        private decimal _fee = default(decimal);			//101:金额
        private string _intro = default(string);			//102:摘要
        /// <summary>
        /// Held as a string, so it may be null.
        /// </summary>
        private string _id = default(string);		//103:ID

		/// <summary>
		/// 100:QQ
		/// </summary>
		public uint QQ
		{
            get { return _qq; }
            set { _qq = value; }
		}

		/// <summary>
		/// 101:金额
		/// </summary>
		public decimal Fee
		{
            get { return _fee; }
            set { _fee = value; }
		}

		/// <summary>
		/// 102:摘要
		/// </summary>
		public string Intro
		{
            get { return _intro; }
            set { _intro = value; }
		}

		/// <summary>
		/// 103:ID
		/// </summary>
        public string Id
		{
            get { return _id; }
            set { _id = value; }
		}
	}
}
