using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Dapper;
using Packets;
using ValdaRio.Framework.Entities;
using ValdaRio.Framework.Protocol;
using ValdaRio.Framework.SDK;
using ValdaRio.Framework.Utils;

namespace ValdaRio.Framework
{
    /// <summary>
    /// The QQ client: the signed-in user, its settings and the connection to the server. The
    /// login is a chain of requests, each sent when the reply to the one before arrives:
    /// touch, password login (with captcha rounds), session key, status; then a keep-alive
    /// runs until logout or until the server stops answering it.
    /// </summary>
    public partial class QQClient
    {
        /// <summary>
        /// The client version that the login signature is computed with.
        /// </summary>
        public const ushort OicqVersion = 0x3625;

        /// <summary>
        /// Seconds between keep-alives.
        /// </summary>
        const int KeepAliveSeconds = 20;

        /// <summary>
        /// The logout command, which the server does not answer.
        /// </summary>
        const ushort LogoutCommand = 0x0062;

        SocketConnection connection;
        Timer keepAlive;
        readonly Dictionary<PacketBase, ManualResetEventSlim> waiters = new Dictionary<PacketBase, ManualResetEventSlim>();
        EventHandler<LoginSuccessedQQEventArgs> loginSuccessed;

        internal QQClient(ValdaRioConfig config)
        {
            Config = config;
        }

        public QQUser User { get; set; }

        internal ValdaRioConfig Config { get; private set; }

        public event EventHandler<LoginStatusChangedQQEventArgs> LoginStatusChanged;

        /// <summary>
        /// Declared for the login window; nothing in the program raises it.
        /// </summary>
        public event EventHandler<LicenceQQEventArgs> Licence;

        public event EventHandler<SystemMessageQQEventArgs> SystemMessage;

        public event EventHandler<KeepAliveQQEventArgs> KeepAlive;

        public event EventHandler<LostConnectionQQEventArgs> LostConnection;

        public event EventHandler<QQPayEventArgs> QQPayEvent;

        /// <summary>
        /// Raised once the account is online; a handler added later, while it is online, hears it
        /// at once, since the main window subscribes only after the login window has closed.
        /// </summary>
        public event EventHandler<LoginSuccessedQQEventArgs> LoginSuccessed
        {
            add
            {
                loginSuccessed += value;
                if (User != null && User.LoginStatus == LoginStatus.Login)
                {
                    value(this, new LoginSuccessedQQEventArgs());
                }
            }
            remove { loginSuccessed -= value; }
        }

        /// <summary>
        /// The group whose number people see is externalId, or null.
        /// </summary>
        public Cluster GetCluster(uint externalId)
        {
            lock (User.Clusters)
            {
                return User.Clusters.FirstOrDefault(c => c.ExternalId == externalId);
            }
        }

        /// <summary>
        /// Raises QQPayEvent for a QQ-pay notice found in a message.
        /// </summary>
        internal void OnQQPay(QQClient sender, QQPayEventArgs e)
        {
            QQPayEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// Sends a request and waits up to timeout seconds for its reply; null when none came.
        /// </summary>
        internal InboundPacket SendAndWait(PacketBase packet, int timeout = 5)
        {
            var conn = connection;
            if (conn == null) return null;
            using (var answered = new ManualResetEventSlim())
            {
                lock (waiters) waiters[packet] = answered;
                conn.SendPacket(packet);
                answered.Wait(TimeSpan.FromSeconds(timeout));
                lock (waiters) waiters.Remove(packet);
            }
            return packet.InPacket;
        }

        internal InboundPacket SendAndReceive(PacketBase packet, int timeout)
        {
            return SendAndWait(packet, timeout);
        }

        /// <summary>
        /// Sends a voice message to a friend; there is no voice upload, so this always answers
        /// false and the caller sends text.
        /// </summary>
        public bool SendAudio(uint qq, string audioId)
        {
            return false;
        }

        /// <summary>
        /// Logs in at the default server.
        /// </summary>
        public void Login()
        {
            IPEndPoint server;
            try
            {
                server = new IPEndPoint(Dns.GetHostAddresses(AppConstInfo.DEFAULTSERVER)[0], User.IsUdp ? 8000 : 80);
            }
            catch (Exception e)
            {
                ChangeStatus(LoginStatus.Failed, e.Message);
                return;
            }
            Login(server);
        }

        public void Login(IPEndPoint server)
        {
            Disconnect();
            User.SessionKey = null;
            // The public key goes to the server in clear; both ends take its md5 as the shared key.
            byte[] publicKey = Util.GenerateRandomBytes(25);
            User.ecdh = new DiffieHellmanKeyPair(publicKey, MD5.Create().ComputeHash(publicKey));
            Array.Copy(Util.GenerateRandomBytes(16), User.bufTGTGTKey, 16);
            ChangeStatus(LoginStatus.Logining, null);

            var conn = new SocketConnection(this, AddressFamily.InterNetwork,
                User.IsUdp ? SocketType.Dgram : SocketType.Stream, User.IsUdp ? ProtocolType.Udp : ProtocolType.Tcp);
            conn.Callback += OnPacket;
            conn.Resend += OnTimeout;
            connection = conn;
            if (!conn.Connect(server))
            {
                Disconnect();
                ChangeStatus(LoginStatus.Failed, "无法连接服务器");
                return;
            }
            User.x0825key1 = Util.GenerateRandomBytes(16);
            SendSealed(ConstantPool.GetInt32(12534), User.x0825key1, User.x0825key1, new ByteBuffer().Write(User.QQ).ToByteArray());
        }

        /// <summary>
        /// Sends the typed captcha code and goes on with the login.
        /// </summary>
        public bool SendVerifyCode(string code)
        {
            if (connection == null || User.VerifySession == null) return false;
            ChangeStatus(LoginStatus.SendVerifyCode, null);
            User.x00bakey1 = Util.GenerateRandomBytes(16);
            var body = new ByteBuffer().Write((byte)2).WriteBlob(User.VerifySession)
                .WriteBlob(Encoding.UTF8.GetBytes(code ?? "")).WriteBlob(User.x0836token6).ToByteArray();
            SendSealed(ConstantPool.GetInt32(12522), User.x00bakey1, User.x00bakey1, body);
            return true;
        }

        /// <summary>
        /// Tells the server and closes the connection; false when there was none.
        /// </summary>
        public bool Logout()
        {
            var conn = connection;
            if (conn == null || !conn.Connected)
            {
                Disconnect();
                return false;
            }
            var packet = new OutgoingCommandPacket(this, (StatusCode)LogoutCommand)
            {
                Cmd = LogoutCommand,
                Body = User.SessionKey ?? new byte[16],
                ResendCount = 1
            };
            conn.SendPacket(packet);
            // The send is done when it has used up its one send.
            SpinWait.SpinUntil(() => packet.ResendCount == 0, 1000);
            Disconnect();
            ChangeStatus(LoginStatus.Logout, null);
            return true;
        }

        /// <summary>
        /// A login request: the key (or public key) in clear, then the body encrypted with key.
        /// </summary>
        void SendSealed(int command, byte[] clearKey, byte[] key, byte[] body)
        {
            var packet = new OutgoingCommandPacket(this, (StatusCode)command)
            {
                Cmd = (ushort)command,
                Body = new ByteBuffer().WriteBlob(clearKey).Write(PacketCipher.Encrypt(body, key)).ToByteArray()
            };
            connection?.SendPacket(packet);
        }

        /// <summary>
        /// The password login: the TGTGT field carries md5_1 and the TGTGT key, encrypted with md5_2.
        /// </summary>
        void SendPasswordLogin()
        {
            var tgtgt = PacketCipher.Encrypt(new ByteBuffer().Write(User.md5_1).Write(User.bufTGTGTKey).ToByteArray(), User.md5_2);
            var body = new ByteBuffer().Write((ushort)ConstantPool.GetInt32(12554)).WriteBlob(tgtgt).ToByteArray();
            SendSealed(ConstantPool.GetInt32(12542), User.ecdh.DHPublicKey, User.ecdh.DHPrivateKey, body);
        }

        void OnPacket(object sender, PacketEventArgs<InboundPacket, PacketBase> e)
        {
            Wake(e.outPacket);
            var packet = e.inPacket;
            if (sender != connection || packet == null || packet.Data == null) return;
            if (packet is LoginReply)
            {
                OnLoginReply((LoginReply)packet);
            }
            else if (packet is StatusResponse && e.outPacket is LoginModeRequest)
            {
                GoOnline();
            }
            else if (packet is KeepAliveReply)
            {
                var reply = (KeepAliveReply)packet;
                KeepAlive?.Invoke(this, new KeepAliveQQEventArgs { AliveCount = reply.AliveCount, QQStatus = reply.QQStatus, ServerTime = reply.ServerTime });
                // The server reports the account in another status than the one it had.
                if (reply.QQStatus != User.Status)
                {
                    User.Status = reply.QQStatus;
                    QQClientStatusChanged?.Invoke(this, new QQClientStatusChangedQQEventArgs { Count = (int)reply.AliveCount });
                }
            }
            else if (packet is FriendListReply)
            {
                // The friends come a page at a time; the next page starts after the last friend.
                var page = (FriendListReply)packet;
                if (!page.Finished) connection?.SendPacket(new FriendListRequest(this) { StartPosition = page.Position });
            }
            else if (e.outPacket == null)
            {
                OnPush(packet);
            }
        }

        void OnLoginReply(LoginReply reply)
        {
            ushort command = (ushort)reply.Command;
            if (command == ConstantPool.GetInt32(12534))
            {
                if (reply.Result == 0) SendPasswordLogin();
                else Fail(User.LoginMessage);
            }
            else if (command == ConstantPool.GetInt32(12542))
            {
                switch (reply.Result)
                {
                    case 0x00:
                        connection?.SendPacket(new LoginRequest2(this));
                        break;
                    case 0xFB:
                        AskForVerifyCode();
                        break;
                    case 0x34:
                        Disconnect();
                        ChangeStatus(LoginStatus.WrongPassword, User.LoginMessage);
                        break;
                    default:
                        Fail(User.LoginMessage);
                        break;
                }
            }
            else if (command == ConstantPool.GetInt32(12522))
            {
                if (reply.Result == 0) SendPasswordLogin();
                else AskForVerifyCode();
            }
            else if (command == ConstantPool.GetInt32(12538))
            {
                if (reply.Result == 0 && User.SessionKey != null) connection?.SendPacket(new LoginModeRequest(this));
                else Fail(User.LoginMessage);
            }
        }

        /// <summary>
        /// The login reply saved the captcha image where the protocol keeps it; the login window
        /// shows it from cache/VerifyCode.
        /// </summary>
        void AskForVerifyCode()
        {
            string image = Path.Combine(Util.MapPath("Cquery0x211"), User.QQ + "_vkey.jpg");
            if (File.Exists(image))
            {
                File.Copy(image, Path.Combine(Util.MapPath("cache/VerifyCode"), User.QQ + ".jpg"), true);
            }
            User.VerifyMessage = string.IsNullOrEmpty(User.LoginMessage) ? "请输入图片中的验证码" : User.LoginMessage;
            ChangeStatus(LoginStatus.NeedVerifyCode, User.VerifyMessage);
        }

        void GoOnline()
        {
            ChangeStatus(LoginStatus.Login, null);
            keepAlive = new Timer(delegate { connection?.SendPacket(new ClientInfoRequest(this)); }, null, KeepAliveSeconds * 1000, KeepAliveSeconds * 1000);
            connection?.SendPacket(new FriendListRequest(this));
            loginSuccessed?.Invoke(this, new LoginSuccessedQQEventArgs());
        }

        /// <summary>
        /// A request used up its resends with no reply: a login step fails the login, a keep-alive
        /// loses the connection.
        /// </summary>
        void OnTimeout(object sender, PacketEventArgs<InboundPacket, PacketBase> e)
        {
            Wake(e.outPacket);
            if (sender != connection) return;
            if (e.outPacket is ClientInfoRequest)
            {
                Disconnect();
                User.LoginStatus = LoginStatus.Logout;
                LostConnection?.Invoke(this, new LostConnectionQQEventArgs { Message = NoAnswer });
            }
            else if (User.LoginStatus != LoginStatus.Login && IsLoginStep(e.outPacket))
            {
                Fail(NoAnswer);
            }
        }

        bool IsLoginStep(PacketBase packet)
        {
            var sealedRequest = packet as OutgoingCommandPacket;
            return packet is LoginRequest2 || packet is LoginModeRequest
                || sealedRequest != null && sealedRequest.Cmd != LogoutCommand;
        }

        void Fail(string message)
        {
            Disconnect();
            ChangeStatus(LoginStatus.Failed, string.IsNullOrEmpty(message) ? "登录失败" : message);
        }

        void ChangeStatus(LoginStatus status, string other)
        {
            User.LoginStatus = status;
            LoginStatusChanged?.Invoke(this, new LoginStatusChangedQQEventArgs { LoginStatus = status, Other = other });
        }

        void Wake(PacketBase request)
        {
            if (request == null) return;
            lock (waiters)
            {
                ManualResetEventSlim answered;
                if (waiters.TryGetValue(request, out answered)) answered.Set();
            }
        }

        void Disconnect()
        {
            keepAlive?.Dispose();
            keepAlive = null;
            var conn = connection;
            connection = null;
            if (conn != null)
            {
                conn.Callback -= OnPacket;
                conn.Resend -= OnTimeout;
                conn.Disconnect();
            }
        }
    }
}
