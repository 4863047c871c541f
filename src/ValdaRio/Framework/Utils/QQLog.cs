using System;
using System.IO;
using System.Web;

namespace ValdaRio.Framework.Utils
{
    public static class QQLog
    {
        /// <summary>
        /// The source named in errors of the network connection.
        /// </summary>
        public const string SocketIO = "SocketIO";
        private static readonly object syncRoot = new object();
        private static int currentDay = DateTime.Now.Day;
        private static string logFile = System.IO.Path.Combine(Util.MapPath("log"), DateTime.Now.ToString("yyyyMMdd") + ".log");
        #region Write
        public static void Write(string format, params object[] p)
        {
            try
            {
                lock (syncRoot)
                {
                    DateTime now = DateTime.Now;
                    if (now.Day != currentDay)
                    {
                        currentDay = now.Day;
                        logFile = System.IO.Path.Combine(Util.MapPath("log"), now.ToString("yyyyMMdd") + ".log");
                        System.IO.File.AppendAllText(logFile, now.ToString() + "\r\n");
                    }

                    if (p.Length > 0)
                        System.IO.File.AppendAllText(logFile, now.ToString() + "：" + string.Format(format, p) + "\r\n");
                    else
                        System.IO.File.AppendAllText(logFile, now.ToString() + "：" + format + "\r\n");
                }
            }
            catch (Exception ex)
            {
                Error("写日志出错", ex);
            }
        }
        #endregion
        #region Error
        public static void Error(Exception ex, string format, params object[] args)
        {
            if (args.Length > 0)
                Error(string.Format(format, args), ex);
            else
                Error(format, ex);
        }

        public static void Error(object source, Exception ex)
        {
            lock (syncRoot)
            {
                DateTime now = DateTime.Now;
                if (now.Day != currentDay)
                {
                    currentDay = now.Day;
                    logFile = System.IO.Path.Combine(Util.MapPath("log"), now.ToString("yyyyMMdd") + ".log");
                    System.IO.File.AppendAllText(logFile, now.ToString() + "\r\n");
                }

                System.IO.File.AppendAllText(logFile, string.Format("{0}********************\r\nSource:{1}\r\nMessage:{2}\r\nStackTrace:{3}\r\n********************\r\n", now, source, ex.Message, ex.StackTrace));
            }
        }
        #endregion
    }
}
