/*
 * Reports a login status change, pairing a LoginStatus value with a free-form text field, both
 * readable and writable without validation.
 */
using ValdaRio.Framework.Entities;

namespace ValdaRio.Framework.SDK
{
    /// <summary>
    /// Robot - 在线状态
    /// </summary>
    public class LoginStatusChangedQQEventArgs : QQEventArgs
    {
        private LoginStatus _loginStatus = default(LoginStatus); //100:登录状态
        /// <summary>
        /// Null unless set; its content is neither parsed nor constrained here.
        /// </summary>
        private string _other = default(string);		//101:其它信息

		/// <summary>
        /// 100:登录状态
		/// </summary>
        public LoginStatus LoginStatus
		{
            get { return _loginStatus; }
            set { _loginStatus = value; }
		}

        /// <summary>
        /// 101:其它信息
        /// </summary>
        public string Other
        {
            get { return _other; }
            set { _other = value; }
        }
    }
}
