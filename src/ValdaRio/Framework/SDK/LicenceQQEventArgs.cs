/*
 * Holds a licence change as a single expiry time that any caller may set.
 */
using System;

namespace ValdaRio.Framework.SDK
{
    /// <summary>
    /// License授权信息变更
    /// </summary>
    public class LicenceQQEventArgs : QQEventArgs
    {
        /// <summary>
        /// Starts as default(DateTime), which is DateTime.MinValue, until assigned.
        /// </summary>
        private DateTime _expTime = default(DateTime);

        /// <summary>
        /// 过期时间
        /// </summary>
        public DateTime ExpTime
        {
            get { return _expTime; }
            set { _expTime = value; }
        }
    }
}
