namespace ValdaRio.Framework.SDK
{
    /// <summary>
    /// 好友 - 申请加入
    /// </summary>
    public class AddMeFriendNeedAuthQQEventArgs : QQEventArgs
    {
        /// <summary>
        /// Nick and Message are free text that stay null until set, and QQ reads 0; setters accept
        /// any value.
        /// </summary>
        private uint _qq = default(uint);		//100:QQ
        private string _nick = default(string);		//101:昵称
        private string _message = default(string);		//102:验证消息

		/// <summary>
		/// 100:QQ
		/// </summary>
		public uint QQ
		{
            get { return _qq; }
            set { _qq = value; }
		}

		/// <summary>
		/// 101:昵称
		/// </summary>
		public string Nick
		{
            get { return _nick; }
            set { _nick = value; }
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
