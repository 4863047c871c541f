namespace ValdaRio.Framework.SDK
{
    /// <summary>
    /// 好友 - 新增
    /// </summary>
    public class AddMeFriendQQEventArgs : QQEventArgs
    {
        /// <summary>
        /// Reads 0 until set; the setter accepts any value.
        /// </summary>
        private uint _qq = default(uint);		//100:QQ

		/// <summary>
		/// 100:QQ
		/// </summary>
		public uint QQ
		{
            get { return _qq; }
            set { _qq = value; }
		}
    }
}
