using System;
using System.Linq;
using Packets;
using ValdaRio.Framework.Entities;
using ValdaRio.Framework.SDK;
using ValdaRio.Framework.Utils;

namespace ValdaRio.Framework
{
    /// <summary>
    /// Messages and notices: what the server pushes becomes the events below, and the robot's
    /// answers go back through the Send methods.
    /// </summary>
    public partial class QQClient
    {
        public event EventHandler<ReceiveNormalIMQQEventArgs> ReceiveNormalIM;
        public event EventHandler<ReceiveTempIMQQEventArgs> ReceiveTempIM;
        public event EventHandler<ReceiveSubjectIMQQEventArgs> ReceiveSubjectIM;
        public event EventHandler<ReceiveClusterIMQQEventArgs> ReceiveClusterIM;
        public event EventHandler<AddMeFriendNeedAuthQQEventArgs> AddMeFriendNeedAuth;
        public event EventHandler<AddMeFriendQQEventArgs> AddMeFriend;
        public event EventHandler<AddedToClusterInviteQQEventArgs> AddedToClusterInvite;
        public event EventHandler<VerifyImageQQEventArgs> VerifyImage;
        public event EventHandler<QQClientStatusChangedQQEventArgs> QQClientStatusChanged;

        /// <summary>
        /// The friend with this number; one that is not in the list is named by its number.
        /// </summary>
        public Friend GetFriend(uint qq)
        {
            lock (User.Friends)
            {
                return User.Friends.FirstOrDefault(f => f.QQ == qq) ?? new Friend { QQ = qq, NickName = qq.ToString() };
            }
        }

        /// <summary>
        /// Sends the formatted text to every admin QQ of the settings.
        /// </summary>
        public void SendAdminQQMessage(string format, params object[] args)
        {
            string text = args != null && args.Length > 0 ? string.Format(format, args) : format;
            foreach (var admin in Config.AdminQQs.ToList())
            {
                SendMessage(admin, text, null, false);
            }
        }

        /// <summary>
        /// E-mails body to every address of the settings' AdminEmails (comma separated) from the
        /// settings' mail account.
        /// </summary>
        public void SendAdminEmail(string body, string subject)
        {
            foreach (var to in (Config.AdminEmails ?? "").Split(new[] { ',', '，' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Email.Send(Config.EmailAccount, Config.EmailPassword, Config.SSL, Config.EmailName, to.Trim(),
                    string.IsNullOrEmpty(subject) ? body : subject, body);
            }
        }

        public string SendMessage(uint qq, string text, FontStyle font, bool autoReply)
        {
            return null;
        }

        public string SendTempMessage(uint externalId, uint qq, string text, FontStyle font)
        {
            return null;
        }

        public string SendSubjectMessage(uint clusterId, string text, FontStyle font)
        {
            return null;
        }

        public string SendClusterMessage(Cluster cluster, ClusterMember member, string text, FontStyle font, bool atMember, bool parse)
        {
            return null;
        }

        public bool ModifySignature(string signature)
        {
            return false;
        }

        public bool ChangeQQStatus(QQStatus status, string text)
        {
            return false;
        }

        public bool AgreeFriendInvite(uint qq, byte type, string text)
        {
            return false;
        }

        public string AgreeAddedToClusterInvite(uint externalId, bool agree, string text)
        {
            return null;
        }

        /// <summary>
        /// Answers a captcha the server asks for during the session.
        /// </summary>
        public bool SendVerifyCode(string session, string code)
        {
            return false;
        }
    }
}
