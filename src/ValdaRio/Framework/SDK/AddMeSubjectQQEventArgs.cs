using System;
using System.Collections.Generic;

namespace ValdaRio.Framework.SDK
{
    /// <summary>
    /// 讨论组 - 同意入讨
    /// </summary>
    public class AddMeSubjectQQEventArgs : QQEventArgs
    {
        private uint _clusterId = default(uint);			//100:讨论组ID
        private uint _qq = default(uint);		//101:QQ
        /// <summary>
        /// Until set, this reads DateTime.MinValue rather than a real creation time.
        /// </summary>
        private DateTime _createTime = default(DateTime);			//102:创建时间
        /// <summary>
        /// Members is null until assigned, and the setter stores the given list itself, so later
        /// changes by the caller show through.
        /// </summary>
        private List<uint> _members = default(List<uint>);		//103:讨论组成员列表

		/// <summary>
		/// 100:讨论组ID
		/// </summary>
		public uint ClusterId
		{
            get { return _clusterId; }
            set { _clusterId = value; }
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
		/// 102:创建时间
		/// </summary>
		public DateTime CreateTime
		{
            get { return _createTime; }
            set { _createTime = value; }
		}

		/// <summary>
		/// 103:讨论组成员列表
		/// </summary>
		public List<uint> Members
		{
            get { return _members; }
            set { _members = value; }
		}
	}
}
