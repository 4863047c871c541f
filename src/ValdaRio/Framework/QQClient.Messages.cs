using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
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
        /// <summary>
        /// Declared for the main window; no packet asks for a captcha during the session.
        /// </summary>
        public event EventHandler<VerifyImageQQEventArgs> VerifyImage;
        public event EventHandler<QQClientStatusChangedQQEventArgs> QQClientStatusChanged;

        const string NoAnswer = "服务器没有应答";

        /// <summary>
        /// Group invites waiting for an answer, by the group's number.
        /// </summary>
        readonly Dictionary<uint, ClusterPacket> invites = new Dictionary<uint, ClusterPacket>();

        /// <summary>
        /// What the server pushes: friend and temp messages, friend requests, new friends, group
        /// invites, being put off, group and discussion messages.
        /// </summary>
        void OnPush(InboundPacket packet)
        {
            var incoming = packet as IncomingMessagePacket;
            // A message with no text (a payment notice, say) has nothing to answer.
            if (incoming != null && incoming.Message != null && !string.IsNullOrEmpty(incoming.Message.Message))
            {
                var chat = incoming.Message;
                if (incoming.Type == ReplyCode.TempSession)
                {
                    ReceiveTempIM?.Invoke(this, new ReceiveTempIMQQEventArgs { QQ = incoming.Sender, ExternalId = incoming.Session == null ? 0 : incoming.Session.ClusterId, Message = chat.Message, SendTime = chat.SendTime, Style = chat.FontStyle });
                }
                else
                {
                    ReceiveNormalIM?.Invoke(this, new ReceiveNormalIMQQEventArgs { QQ = incoming.Sender, Message = chat.Message, SendTime = chat.SendTime, Style = chat.FontStyle });
                }
                return;
            }
            var push = packet as ClusterPacket;
            if (push == null) return;
            var im = push.ClusterMessage;
            switch (push.Type)
            {
                case ErrorCode.AddMeFriendNeedAuth:
                    AddMeFriendNeedAuth?.Invoke(this, push.AddMeFriendNeedAuth);
                    return;
                case ErrorCode.AddMeFriend:
                    AddMeFriend?.Invoke(this, new AddMeFriendQQEventArgs { QQ = push.Qq });
                    return;
                case ErrorCode.AddedToClusterInvite:
                    lock (invites) invites[push.Cluster.ExternalId] = push;
                    AddedToClusterInvite?.Invoke(this, new AddedToClusterInviteQQEventArgs { Cluster = push.Cluster, ClusterMember = push.ClusterMember, ClusterMemberAdmin = push.ClusterMemberAdmin });
                    return;
                case ErrorCode.LostConnection:
                    // Signed in elsewhere, or put off by the server.
                    Disconnect();
                    User.LoginStatus = LoginStatus.Logout;
                    LostConnection?.Invoke(this, new LostConnectionQQEventArgs { Message = push.x30Message });
                    return;
            }
            if (im == null) return;
            if (push.Type == ErrorCode.ClusterIM)
            {
                // A group first heard of here has no number yet; the robot answers through it.
                if (push.Cluster.ExternalId == 0) push.Cluster.ExternalId = im.ExternalId;
                ReceiveClusterIM?.Invoke(this, new ReceiveClusterIMQQEventArgs { Cluster = push.Cluster, ClusterMember = push.ClusterMember, Message = im.Message, SendTime = im.SendTime, Style = im.FontStyle });
            }
            else if (push.Type == ErrorCode.SubjectIM)
            {
                ReceiveSubjectIM?.Invoke(this, new ReceiveSubjectIMQQEventArgs { ClusterId = im.ClusterId, QQ = im.Sender, Message = im.Message, SendTime = im.SendTime, Style = im.FontStyle });
            }
        }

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
                    string.IsNullOrEmpty(subject) ? "机器人通知" : subject, body);
            }
        }

        /// <summary>
        /// A friend message, in as many packets as its text needs; null when the server took
        /// them all, else why not.
        /// </summary>
        public string SendMessage(uint qq, string text, FontStyle font, bool autoReply)
        {
            var fragments = ChatMessage.BuildFragments(this, new[] { text }, qq);
            for (int i = 0; i < fragments.Count; i++)
            {
                var packet = new SendMessagePacket(this)
                {
                    MsgType = Layer.Friend,
                    Receive = qq,
                    FontStyle = font,
                    Message = new ChatMessage(this) { MessageBytes = fragments[i], TotalFragments = (byte)fragments.Count, FragmentSequence = (byte)i }
                };
                if (SendAndWait(packet) == null) return NoAnswer;
            }
            return null;
        }

        /// <summary>
        /// A message to someone who is not a friend, through the temp session their message
        /// opened.
        /// </summary>
        public string SendTempMessage(uint externalId, uint qq, string text, FontStyle font)
        {
            TempSession session;
            lock (User.TempSessions)
            {
                session = User.TempSessions.FirstOrDefault(s => s.Receive == qq);
            }
            if (session == null) return "没有与该QQ的临时会话";
            foreach (var fragment in ChatMessage.BuildFragments(this, new[] { text }, qq))
            {
                var packet = new MessageSendRequest(this)
                {
                    MsgType = Layer.TempSession,
                    Receive = qq,
                    ExternalId = externalId,
                    Token = session.Token,
                    FontStyle = font,
                    Message = new ChatMessage(this) { MessageBytes = fragment }
                };
                if (SendAndWait(packet) == null) return NoAnswer;
            }
            return null;
        }

        /// <summary>
        /// A discussion message. Its text is sent as plain text: the patterns that find faces and
        /// links in it are among the program's hidden strings.
        /// </summary>
        public string SendSubjectMessage(uint clusterId, string text, FontStyle font)
        {
            return SendGroupFragments(ClusterIM.BuildPackets(this, new[] { text }, clusterId, false),
                message => new ClusterMessageExRequest(this) { ClusterId = clusterId, FontStyle = font, ClusterMessage = message });
        }

        /// <summary>
        /// A group message; with parse the text's faces, links and mentions are looked for first.
        /// </summary>
        public string SendClusterMessage(Cluster cluster, ClusterMember member, string text, FontStyle font, bool atMember, bool parse)
        {
            return SendGroupFragments(ClusterIM.BuildPackets(this, new[] { text }, cluster.ExternalId, parse),
                message => new ClusterMessageRequest(this) { ClusterId = cluster.ClusterId, FontStyle = font, ClusterMessage = message });
        }

        /// <summary>
        /// Sends each fragment in the packet that request builds; the reply's second byte is its result.
        /// </summary>
        string SendGroupFragments(List<byte[]> fragments, Func<ClusterIM, PacketBase> request)
        {
            for (int i = 0; i < fragments.Count; i++)
            {
                var reply = SendAndWait(request(new ClusterIM(this) { MessageBytes = fragments[i], TotalFragments = (byte)fragments.Count, FragmentSequence = (byte)i }));
                if (reply == null) return NoAnswer;
                if (reply.Data.Length > 1 && reply.Data[1] != 0) return "发送失败";
            }
            return null;
        }

        /// <summary>
        /// The signature goes as hex, which SignatureRequest turns back into the text's bytes.
        /// </summary>
        public bool ModifySignature(string signature)
        {
            var reply = SendAndWait(new SignatureRequest(this) { Signature = Util.ToHex(Encoding.UTF8.GetBytes(signature), "") }) as ReplyCodeResponse;
            return reply != null && reply.ReplyCode == 0;
        }

        public bool ChangeQQStatus(QQStatus status, string text)
        {
            return SendAndWait(new StatusRequest(this) { QQStatus = status, StatusInfo = text }) is StatusResponse;
        }

        /// <summary>
        /// Answers a friend request: the answer, the requester, a text.
        /// </summary>
        public bool AgreeFriendInvite(uint qq, byte type, string text)
        {
            int command = ConstantPool.GetInt32(13697);
            var packet = new OutgoingCommandPacket(this, (StatusCode)command)
            {
                Cmd = (ushort)command,
                Body = new ByteBuffer().Write(type).Write(qq).WriteBlob(Encoding.UTF8.GetBytes(text ?? "")).ToByteArray()
            };
            var reply = SendAndWait(packet);
            return reply != null && reply.Data.Length > 0 && reply.Data[0] == 0;
        }

        /// <summary>
        /// Answers the invite to the group whose number is externalId, with the token the invite
        /// brought; null when the server took it, else why not.
        /// </summary>
        public string AgreeAddedToClusterInvite(uint externalId, bool agree, string text)
        {
            ClusterPacket invite;
            lock (invites)
            {
                if (!invites.TryGetValue(externalId, out invite)) return "没有该群的邀请";
                invites.Remove(externalId);
            }
            var packet = new SendMessageCommand(this)
            {
                ClusterId = invite.Cluster.ClusterId,
                x08SubCommand = (LinkKind)(ConstantPool.GetInt32(13280) + (agree ? 1 : 2)),
                QQ = invite.ClusterMemberAdmin.QQ,
                Message = text,
                token = invite.x56token
            };
            var reply = SendAndWait(packet);
            if (reply == null) return NoAnswer;
            if (reply.Data.Length > 1 && reply.Data[1] != 0) return "加入失败";
            if (agree)
            {
                lock (User.Clusters)
                {
                    if (!User.Clusters.Any(c => c.ClusterId == invite.Cluster.ClusterId)) User.Clusters.Add(invite.Cluster);
                }
            }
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
