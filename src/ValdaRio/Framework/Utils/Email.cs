using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Mail;
using System.Threading.Tasks;

namespace ValdaRio.Framework.Utils
{
    public class Email
    {
        /// <summary>
        /// 异步发送Email
        /// </summary>
        /// <param name="to">收件人</param>
        /// <param name="subject">标题</param>
        /// <param name="body">文本主体</param>
        /// <param name="smtp">SMTP1|端口|是否SSL|用户名|密码;SMTP2|端口|是否SSL|用户名|密码;</param>
        /// <returns>发送结果</returns>
        public static Task<string> Send(string smtp, string to, string subject, string body, IList<string> files = null)
        {
            // Returns at once; the task's result tells whether the mail went out, as the other
            // overloads' result does, and a failure is logged.
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    // The servers are separated by ';'. Empty entries are dropped, so a trailing
                    // ';' is harmless.
                    var strs = smtp.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    if (strs != null && strs.Length > 0)
                    {
                        // One server is picked at random per call. If it fails, no other entry is
                        // tried.
                        smtp = strs[new Random().Next(strs.Length)];

                        // The fields are positional: host|port|ssl|user|password. A missing field,
                        // a non-numeric port or an ssl value other than true/false throws, and the
                        // send fails.
                        var ss = smtp.Split("|".ToCharArray());
                        using var client = new SmtpClient(ss[0]);
                        client.Port = int.Parse(ss[1]);
                        client.EnableSsl = bool.Parse(ss[2]);
                        client.Credentials = new System.Net.NetworkCredential(ss[3], ss[4]);

                        using var message = new MailMessage();
                        // The user name doubles as the sender address, so it must be a full e-mail
                        // address.
                        message.From = new MailAddress(ss[3]);
                        message.To.Add(to);
                        message.Subject = subject;
                        message.Body = body;
                        message.IsBodyHtml = true;
                        // Encoding.Default is the machine's ANSI code page, not UTF-8.
                        message.BodyEncoding = System.Text.Encoding.Default;
                        files?.ToList().ForEach(c => message.Attachments.Add(new Attachment(c)));

                        client.Send(message);
                        return "发送成功";
                    }
                }
                catch (Exception ex)
                {
                    QQLog.Error("发送邮件失败", ex);
                }
                return "发送失败";
            });
        }

        /// <summary>
        /// 发送电子邮件
        /// </summary>
        /// <param name="username">电子邮箱</param>
        /// <param name="password">密码</param>
        /// <param name="nick">昵称</param>
        /// <param name="to">收件人</param>
        /// <param name="subject">标题</param>
        /// <param name="body">文本主体</param>
        /// <returns>发送结果</returns>
        public static string Send(string username, string password, string nick, string to, string subject, string body, IList<string> files = null)
        {
            // This overload always enables SSL.
            return Send(username, password, true, nick, to, subject, body, files);
        }

        /// <summary>
        /// 发送电子邮件
        /// </summary>
        /// <param name="username">电子邮箱</param>
        /// <param name="password">密码</param>
        /// <param name="ssl">启用SSL</param>
        /// <param name="nick">昵称</param>
        /// <param name="to">收件人</param>
        /// <param name="subject">标题</param>
        /// <param name="body">文本主体</param>
        /// <returns>发送结果</returns>
        public static string Send(string username, string password, bool ssl, string nick, string to, string subject, string body, IList<string> files = null)
        {
            try
            {
                // Blank credentials or a blank recipient skip straight to the failure result
                // without logging.
                if (!string.IsNullOrWhiteSpace(username) && !string.IsNullOrWhiteSpace(password) && !string.IsNullOrWhiteSpace(to))
                {
                    var strs = username.Split("@".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    using var client = new SmtpClient("smtp." + strs[1]);
                    client.Credentials = new System.Net.NetworkCredential(username, password);
                    client.EnableSsl = ssl;

                    using var message = new MailMessage();
                    message.From = new MailAddress(string.Format("{0}<{1}>", nick, username));
                    message.To.Add(to);
                    // Only the text before the first ';' becomes the subject. A subject made only
                    // of ';' throws and yields the failure result.
                    message.Subject = subject.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0];
                    message.Body = body;
                    message.IsBodyHtml = true;
                    message.BodyEncoding = System.Text.Encoding.Default;
                    files?.ToList().ForEach(c => message.Attachments.Add(new Attachment(c)));

                    // Sent before returning: a caller that exits next (the lost-connection mail)
                    // would otherwise drop it, and a failure reaches the catch below.
                    client.Send(message);

                    return "发送成功";
                }
            }
            catch (Exception ex)
            {
                QQLog.Error("发送邮件失败", ex);
            }

            return "发送失败";
        }
    }
}
