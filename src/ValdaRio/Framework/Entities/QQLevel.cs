using ValdaRio.Framework.Utils;

namespace ValdaRio.Framework.Entities
{
    /// <summary>
    /// QQ等级
    /// </summary>
    public class QQLevel
    {
        public QQLevel() { }
        public int ResultCode { get; set; }
        public string UserNumber { get; set; }
        /// <summary>
        /// uname
        /// </summary>
        public string nick_name { get; set; }
        /// <summary>
        /// qq等级
        /// </summary>
        public string qq_level { get; set; }
        /// <summary>
        /// 基础QQ会员
        /// </summary>
        public int is_club { get; set; }
        /// <summary>
        /// 超级QQ会员
        /// </summary>
        public int is_superclub { get; set; }
        /// <summary>
        /// 年费会员
        /// </summary>
        public int is_year_club { get; set; }
        /// <summary>
        /// Numeric level, separate from the text qq_level. The membership flags are int, not bool,
        /// so any received value is kept as is.
        /// </summary>
        public int level { get; set; }
    }
}
