namespace ValdaRio.Framework.Utils
{
    /// <summary>
    /// Texts for error messages.
    /// </summary>
    internal static class 例外信息
    {
        internal static string pro_alert_title
        {
            get { return "错误："; }
        }
    }
}
