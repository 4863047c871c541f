// Stand-in for the QQ login and messaging service, which can't be reached from here. It is not
// the real service: it holds a few accounts, answers the login handshake the program's packet
// classes imply (touch, password login, captcha, session key, status) and its keep-alives, and
// logs every packet a client sends, decoded, messages with their text. Commands push friend,
// temp, group and discussion messages to the accounts online. It speaks the program's own layouts
// and constants (ByteBuffer, PacketCipher, ConstantPool, FontStyle). It takes Udp on the port it is
// given and Tcp on 127.0.0.1 port 80, the ports the login window uses for each (binding port 80
// needs root); over Tcp each packet comes after its two-byte length and each answer goes out as 68
// bytes and the packet, in one write, as the program's SocketConnection reads it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Packets;
using ValdaRio.Framework.Utils;

namespace Stubs
{
    public sealed class QQServer : IDisposable
    {
        /// <summary>
        /// An account: number, password, nickname, and the captcha code its first login asks
        /// for (none when null); once answered, later logins are not asked again.
        /// </summary>
        public sealed class Account
        {
            public uint QQ;
            public string Password;
            public string Nick;
            public string Captcha;
            internal bool CaptchaPassed;

            /// <summary>
            /// qq:password[:nickname[:captcha code]]
            /// </summary>
            public static Account Parse(string text)
            {
                var parts = text.Split(':');
                return new Account
                {
                    QQ = uint.Parse(parts[0]),
                    Password = parts[1],
                    Nick = parts.Length > 2 ? parts[2] : parts[0],
                    Captcha = parts.Length > 3 ? parts[3] : null
                };
            }
        }

        sealed class Session
        {
            public IPEndPoint Client;
            public Action<byte[]> Send;
            public byte[] TgtgtKey, Key3, Key4, SessionKey, Token2, Token6, VerifySession;
            public uint AliveCount;
            public int Pushes;
        }

        readonly UdpClient udp;
        readonly TcpListener tcp = new TcpListener(IPAddress.Loopback, 80);
        readonly List<TcpClient> tcpClients = new List<TcpClient>();
        readonly Dictionary<uint, Account> accounts;
        readonly Dictionary<uint, Session> sessions = new Dictionary<uint, Session>();
        readonly List<string> log = new List<string>();
        readonly DateTime started = DateTime.Now;
        bool muted;

        public QQServer(int port, IEnumerable<Account> accounts)
        {
            this.accounts = accounts.ToDictionary(a => a.QQ);
            udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
            new Thread(Serve) { IsBackground = true }.Start();
            tcp.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            tcp.Start();
            new Thread(ServeTcp) { IsBackground = true }.Start();
        }

        /// <summary>
        /// What the server has logged so far.
        /// </summary>
        public string[] Log
        {
            get { lock (log) return log.ToArray(); }
        }

        /// <summary>
        /// Accounts that have finished logging in.
        /// </summary>
        public IEnumerable<uint> Online
        {
            get { lock (sessions) return sessions.Where(s => s.Value.SessionKey != null).Select(s => s.Key).ToArray(); }
        }

        void Write(string format, params object[] args)
        {
            var line = string.Format(format, args);
            lock (log) log.Add(line);
            Console.WriteLine(line);
        }

        void Serve()
        {
            while (true)
            {
                IPEndPoint from = null;
                byte[] data;
                try { data = udp.Receive(ref from); }
                catch (SocketException) { continue; }
                catch (ObjectDisposedException) { return; }
                // Mono's UdpClient throws this when Dispose closes it during the wait.
                catch (NullReferenceException) { return; }
                HandleSafely(data, from, packet => udp.Send(packet, packet.Length, from));
            }
        }

        void ServeTcp()
        {
            while (true)
            {
                TcpClient client;
                try { client = tcp.AcceptTcpClient(); }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                client.NoDelay = true;
                lock (tcpClients) tcpClients.Add(client);
                new Thread(() => Converse(client)) { IsBackground = true }.Start();
            }
        }

        void Converse(TcpClient client)
        {
            var from = (IPEndPoint)client.Client.RemoteEndPoint;
            var stream = client.GetStream();
            Action<byte[]> send = packet =>
            {
                var framed = new byte[68 + packet.Length];
                packet.CopyTo(framed, 68);
                // Like a datagram to a client that is gone, an answer to a closed connection is lost.
                try { lock (client) stream.Write(framed, 0, framed.Length); }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            };
            try
            {
                byte[] length;
                while ((length = ReadFully(stream, 2)) != null)
                {
                    var data = ReadFully(stream, (length[0] << 8 | length[1]) - 2);
                    if (data == null) break;
                    HandleSafely(data, from, send);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            client.Close();
        }

        /// <summary>
        /// Reads count bytes; null when the connection ends first.
        /// </summary>
        static byte[] ReadFully(Stream stream, int count)
        {
            var data = new byte[count];
            for (int read = 0, n; read < count; read += n)
            {
                if ((n = stream.Read(data, read, count - read)) == 0) return null;
            }
            return data;
        }

        void HandleSafely(byte[] data, IPEndPoint from, Action<byte[]> send)
        {
            try { Handle(data, from, send); }
            catch (Exception e) { Write("bad packet from {0}: {1}", from, e.Message); }
        }

        void Handle(byte[] data, IPEndPoint from, Action<byte[]> send)
        {
            var reader = new ByteBuffer(data);
            reader.ReadByte();
            reader.ReadUInt16();
            int command = reader.ReadUInt16();
            ushort sequence = reader.ReadUInt16();
            uint qq = reader.ReadUInt32();
            reader.ReadBytesOrEmpty(3);
            if (command == ConstantPool.GetInt32(12538))
            {
                // The session-key request's header: three numbers, then the login's token.
                reader.ReadBytesOrEmpty(12);
                reader.ReadBlob();
            }
            var payload = new ByteBuffer(reader.ReadBytesOrEmpty(reader.Remaining - 1));

            Account account;
            if (!accounts.TryGetValue(qq, out account))
            {
                Write("<- 0x{0:X4} from unknown account {1}", command, qq);
                return;
            }
            Session session;
            lock (sessions)
            {
                if (!sessions.TryGetValue(qq, out session)) sessions[qq] = session = new Session();
            }
            session.Client = from;
            session.Send = send;

            if (command == ConstantPool.GetInt32(12534))
            {
                var key = payload.ReadBlob();
                Write("<- 0x{0:X4} touch {1}", command, qq);
                var time = Field(ConstantPool.GetInt32(12566), new ByteBuffer().Write(new byte[ConstantPool.GetInt32(12598)]).Write(DateTime.Now)
                    .Write(new byte[] { 127, 0, 0, 1 }).Write((ushort)from.Port).Write(new byte[ConstantPool.GetInt32(12606)]));
                Reply(command, sequence, qq, key, new ByteBuffer().Write((byte)0).Write(time).ToByteArray());
            }
            else if (command == ConstantPool.GetInt32(12542))
            {
                var publicKey = payload.ReadBlob();
                var share = MD5.Create().ComputeHash(publicKey);
                var fields = Fields(PacketCipher.Decrypt(payload.ReadRemainingBytes(), share));
                PasswordLogin(account, session, command, sequence, share, fields);
            }
            else if (command == ConstantPool.GetInt32(12522))
            {
                var key = payload.ReadBlob();
                var body = new ByteBuffer(PacketCipher.Decrypt(payload.ReadRemainingBytes(), key));
                body.ReadByte();
                body.ReadBlob();
                var code = Encoding.UTF8.GetString(body.ReadBlob());
                account.CaptchaPassed = string.Equals(code, account.Captcha, StringComparison.OrdinalIgnoreCase);
                Write("<- 0x{0:X4} captcha {1} code {2}: {3}", command, qq, code, account.CaptchaPassed ? "right" : "wrong");
                var reply = new ByteBuffer().Write((byte)(account.CaptchaPassed ? 0 : 1));
                if (!account.CaptchaPassed) reply.Write(CaptchaField(account, session));
                Reply(command, sequence, qq, key, reply.ToByteArray());
            }
            else if (command == ConstantPool.GetInt32(12538))
            {
                if (session.Key3 == null || PacketCipher.Decrypt(payload.ToByteArray(), session.Key3) == null)
                {
                    Write("<- 0x{0:X4} session key {1}: not logged in", command, qq);
                    return;
                }
                session.SessionKey = Util.GenerateRandomBytes(16);
                Write("<- 0x{0:X4} session key {1}", command, qq);
                var field = Field(ConstantPool.GetInt32(12586) + 12, new ByteBuffer().Write((ushort)1).Write(session.SessionKey).Write(0u)
                    .Write(new byte[] { 127, 0, 0, 1 }).Write((ushort)from.Port).Write(DateTime.Now));
                Reply(command, sequence, qq, session.Key4, new ByteBuffer().Write((byte)0).Write(field).ToByteArray());
            }
            else if (session.SessionKey == null)
            {
                Write("<- 0x{0:X4} from {1}, not logged in", command, qq);
            }
            else
            {
                Service(account, session, command, sequence, PacketCipher.Decrypt(payload.ToByteArray(), session.SessionKey));
            }
        }

        /// <summary>
        /// The password is checked through the TGTGT field: md5_1 and the client's TGTGT key,
        /// encrypted with md5_2.
        /// </summary>
        void PasswordLogin(Account account, Session session, int command, ushort sequence, byte[] share, Dictionary<int, byte[]> fields)
        {
            var md5 = MD5.Create();
            var md5_1 = md5.ComputeHash(Encoding.UTF8.GetBytes(account.Password));
            var md5_2 = md5.ComputeHash(new ByteBuffer().Write(md5_1).Write(0u).Write(account.QQ).ToByteArray());
            byte[] tgtgt;
            var proof = fields.TryGetValue(ConstantPool.GetInt32(12554), out tgtgt) ? PacketCipher.Decrypt(tgtgt, md5_2) : null;
            if (proof == null || !proof.Take(16).SequenceEqual(md5_1))
            {
                Write("<- 0x{0:X4} login {1}: wrong password", command, account.QQ);
                var text = new ByteBuffer().Write((ushort)0).Write((ushort)0).Write(new byte[ConstantPool.GetInt32(12682)]).WriteBlob(Encoding.UTF8.GetBytes("密码错误，请重新输入"));
                Reply(command, sequence, account.QQ, share, new ByteBuffer().Write((byte)0x34).Write(Field(ConstantPool.GetInt32(12586), text)).ToByteArray());
                return;
            }
            session.TgtgtKey = proof.Skip(16).ToArray();
            if (account.Captcha != null && !account.CaptchaPassed)
            {
                Write("<- 0x{0:X4} login {1}: captcha {2} asked", command, account.QQ, account.Captcha);
                Reply(command, sequence, account.QQ, share, new ByteBuffer().Write((byte)0xFB).Write(CaptchaField(account, session)).ToByteArray());
                return;
            }
            Write("<- 0x{0:X4} login {1}: password right", command, account.QQ);
            session.Key3 = Util.GenerateRandomBytes(16);
            session.Key4 = Util.GenerateRandomBytes(16);
            session.Token2 = Util.GenerateRandomBytes(16);
            var keys = new ByteBuffer().Write(new byte[ConstantPool.GetInt32(12630)]).Write(session.Key3).WriteBlob(session.Token2)
                .WriteBlob(new byte[16]).Write((ushort)0);
            var x88 = new ByteBuffer().Write(new byte[ConstantPool.GetInt32(12654)]).Write(started).Write(new byte[] { 127, 0, 0, 1 })
                .Write(new byte[ConstantPool.GetInt32(12662)]).WriteBlob(Util.GenerateRandomBytes(16));
            var tickets = new ByteBuffer().Write(new byte[ConstantPool.GetInt32(12646)]).WriteBlob(new byte[0]).Write(session.Key4)
                .WriteBlob(x88.ToByteArray()).Write(Util.GenerateRandomBytes(16)).WriteBlob(Util.GenerateRandomBytes(16)).WriteBlob(new byte[0])
                .Write(new byte[ConstantPool.GetInt32(12670)]);
            var nick = Encoding.UTF8.GetBytes(account.Nick);
            var name = new ByteBuffer().Write(new byte[ConstantPool.GetInt32(12674)]).Write((byte)nick.Length).Write(nick);
            var body = new ByteBuffer().Write((byte)0).Write(Field(ConstantPool.GetInt32(12586) + 9, keys))
                .Write(Field(ConstantPool.GetInt32(12586) + 7, tickets)).Write(Field(ConstantPool.GetInt32(12586) + 8, name)).ToByteArray();
            Reply(command, sequence, account.QQ, share, PacketCipher.Encrypt(body, session.TgtgtKey), true);
        }

        /// <summary>
        /// The captcha: a token, a JPEG showing the code, and the session the answer goes with.
        /// </summary>
        byte[] CaptchaField(Account account, Session session)
        {
            session.Token6 = Util.GenerateRandomBytes(16);
            session.VerifySession = Util.GenerateRandomBytes(16);
            byte[] jpeg;
            using (var image = new Bitmap(80, 30))
            using (var graphics = Graphics.FromImage(image))
            using (var stream = new MemoryStream())
            {
                graphics.Clear(Color.White);
                graphics.DrawString(account.Captcha, SystemFonts.DefaultFont, Brushes.Black, 8, 8);
                image.Save(stream, ImageFormat.Jpeg);
                jpeg = stream.ToArray();
            }
            return Field(ConstantPool.GetInt32(12586) + 4, new ByteBuffer().Write((ushort)0).Write((ushort)0).Write(new byte[ConstantPool.GetInt32(12678)])
                .WriteBlob(session.Token6).WriteBlob(jpeg).Write((ushort)0).WriteBlob(session.VerifySession));
        }

        /// <summary>
        /// Requests made after the login, encrypted with the session key.
        /// </summary>
        void Service(Account account, Session session, int command, ushort sequence, byte[] body)
        {
            if (command == 0x0062)
            {
                Write("<- 0x{0:X4} logout {1}", command, account.QQ);
                lock (sessions) sessions.Remove(account.QQ);
            }
            else if (command == ConstantPool.GetInt32(13733))
            {
                Write("<- 0x{0:X4} status {1}: {2}", command, account.QQ, body[0]);
                Reply(command, sequence, account.QQ, session.SessionKey,
                    new ByteBuffer().Write((byte)0).Write(new byte[ConstantPool.GetInt32(15797)]).Write(body[0]).ToByteArray());
            }
            else if (command == ConstantPool.GetInt32(13673))
            {
                if (muted)
                {
                    Write("<- 0x{0:X4} keep-alive {1}, not answered", command, account.QQ);
                    return;
                }
                Write("<- 0x{0:X4} keep-alive {1}", command, account.QQ);
                Reply(command, sequence, account.QQ, session.SessionKey, new ByteBuffer().Write((byte)0).Write(++session.AliveCount)
                    .Write(0x7F000001u).Write((ushort)session.Client.Port).Write((ushort)10).Write(DateTime.Now)
                    .Write(new byte[ConstantPool.GetInt32(14650)]).ToByteArray());
            }
            else if (command == ConstantPool.GetInt32(14501))
            {
                // The friends are the server's other accounts, in one page.
                var page = new ByteBuffer().Write((byte)ConstantPool.GetInt32(14485));
                foreach (var friend in accounts.Values.Where(a => a.QQ != account.QQ))
                {
                    page.Write(friend.QQ).Write((byte)10).WriteBlob(Encoding.UTF8.GetBytes(friend.Nick));
                }
                Write("<- 0x{0:X4} friend list {1}", command, account.QQ);
                Reply(command, sequence, account.QQ, session.SessionKey, page.ToByteArray());
            }
            else if (command == ConstantPool.GetInt32(15558))
            {
                var message = new ByteBuffer(body);
                message.ReadUInt32();
                uint to = message.ReadUInt32();
                Write("<- 0x{0:X4} message {1} -> {2}: {3}", command, account.QQ, to, FriendText(body));
                Reply(command, sequence, account.QQ, session.SessionKey, new byte[] { 0 });
            }
            else if (command == ConstantPool.GetInt32(13228))
            {
                var request = new ByteBuffer(body);
                byte sub = request.ReadByte();
                if (sub == ConstantPool.GetInt32(13393))
                {
                    uint group = request.ReadUInt32();
                    Write("<- 0x{0:X4} group message {1} -> {2}: {3}", command, account.QQ, group, GroupText(new ByteBuffer(request.ReadBlob())));
                }
                else if (sub == ConstantPool.GetInt32(13310))
                {
                    uint group = request.ReadUInt32();
                    byte answer = request.ReadByte();
                    Write("<- 0x{0:X4} group invite {1} {2}: {3}", command, group, account.QQ, answer == ConstantPool.GetInt32(13280) + 1 ? "agreed" : "refused");
                }
                else if (sub == ConstantPool.GetInt32(13484))
                {
                    request.ReadByte();
                    request.ReadUInt32();
                    uint discussion = request.ReadUInt32();
                    Write("<- 0x{0:X4} discussion message {1} -> {2}: {3}", command, account.QQ, discussion, GroupText(new ByteBuffer(request.ReadBytesOrEmpty(request.ReadUInt16()))));
                }
                else
                {
                    Write("<- 0x{0:X4} group command 0x{1:X2} from {2}", command, sub, account.QQ);
                }
                Reply(command, sequence, account.QQ, session.SessionKey, new byte[] { sub, 0 });
            }
            else if (command == ConstantPool.GetInt32(13697))
            {
                var request = new ByteBuffer(body);
                byte answer = request.ReadByte();
                Write("<- 0x{0:X4} friend request {1} <- {2}: answer {3}", command, account.QQ, request.ReadUInt32(), answer);
                Reply(command, sequence, account.QQ, session.SessionKey, new byte[] { 0 });
            }
            else if (command == ConstantPool.GetInt32(15696))
            {
                var request = new ByteBuffer(body);
                request.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(15688));
                Write("<- 0x{0:X4} signature {1}: {2}", command, account.QQ, Encoding.UTF8.GetString(request.ReadBlob()));
                Reply(command, sequence, account.QQ, session.SessionKey, new byte[] { 0 });
            }
            else if (sequence >= 0x8000 && (command == Packets.Command.PUSH_MESSAGE || command == Packets.Command.PUSH_NOTICE))
            {
                Write("<- 0x{0:X4} ack {1} of push 0x{2:X4}", command, account.QQ, sequence);
            }
            else
            {
                Write("<- 0x{0:X4} from {1}, {2} bytes", command, account.QQ, body == null ? 0 : body.Length);
            }
        }

        /// <summary>
        /// The text of a friend message (its body after the header and the digest) or of a temp
        /// message (after its tokens, header, font).
        /// </summary>
        static string FriendText(byte[] body)
        {
            var message = new ByteBuffer(body);
            message.ReadBytesOrEmpty(8 + (uint)ConstantPool.GetInt32(15366) + 10 + 16);
            if (message.ReadUInt16() == (ushort)Layer.Friend)
            {
                message.ReadBytesOrEmpty(2 + 4 + 2 + (uint)ConstantPool.GetInt32(15408));
                return Elements(new ByteBuffer(message.ReadBlob()));
            }
            message = new ByteBuffer(body);
            message.ReadBytesOrEmpty(8 + (uint)ConstantPool.GetInt32(15720));
            message.ReadBlob();
            message.ReadBlob();
            message.ReadBytesOrEmpty(10 + 16 + 2 + 2 + 4 + (uint)ConstantPool.GetInt32(15760) + (uint)ConstantPool.GetInt32(15776) + 8);
            new ValdaRio.Framework.Entities.FontStyle().ReadFrom(message);
            return Elements(message);
        }

        /// <summary>
        /// The text of a group or discussion message body: header, fragments, time, id, font.
        /// </summary>
        static string GroupText(ByteBuffer body)
        {
            body.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(13362) + 2 + (uint)ConstantPool.GetInt32(13374) + 8);
            new ValdaRio.Framework.Entities.FontStyle().ReadFrom(body);
            return Elements(body);
        }

        /// <summary>
        /// Text elements as the program writes them: a tag, a length, a byte, the text's length,
        /// the text.
        /// </summary>
        static string Elements(ByteBuffer elements)
        {
            var text = new StringBuilder();
            while (elements.Remaining >= 6)
            {
                elements.ReadByte();
                elements.ReadUInt16();
                elements.ReadByte();
                text.Append(Encoding.UTF8.GetString(elements.ReadBytesOrEmpty(elements.ReadUInt16())));
            }
            return text.ToString();
        }

        /// <summary>
        /// Reads a command line: friend &lt;from&gt; &lt;text&gt;, temp &lt;from&gt; &lt;group&gt;
        /// &lt;text&gt;, group &lt;group&gt; &lt;from&gt; &lt;text&gt;, discussion
        /// &lt;discussion&gt; &lt;from&gt; &lt;text&gt;, addreq &lt;from&gt; &lt;nickname&gt;
        /// [text], added &lt;qq&gt; [text], invite &lt;group&gt; &lt;admin&gt; [text], pay
        /// &lt;payer&gt; &lt;fee&gt; &lt;order&gt; [intro], kick [text]; each goes to every
        /// account online. mute and unmute stop and restart answering keep-alives.
        /// </summary>
        public void Command(string line)
        {
            var words = line.Trim().Split(new[] { ' ' }, 4);
            try
            {
                switch (words[0])
                {
                    case "friend":
                        PushMessage(uint.Parse(words[1]), 0, string.Join(" ", words.Skip(2)));
                        return;
                    case "temp":
                        PushMessage(uint.Parse(words[1]), uint.Parse(words[2]), words[3]);
                        return;
                    case "group":
                        PushGroupMessage(uint.Parse(words[1]), uint.Parse(words[2]), words[3], false);
                        return;
                    case "discussion":
                        PushGroupMessage(uint.Parse(words[1]), uint.Parse(words[2]), words[3], true);
                        return;
                    case "addreq":
                        PushNotice(uint.Parse(words[1]), ErrorCode.AddMeFriendNeedAuth, FriendRequest(words[2], words.Length > 3 ? words[3] : ""));
                        Write("-> friend request from {0} ({1})", words[1], words[2]);
                        return;
                    case "added":
                        PushNotice(uint.Parse(words[1]), ErrorCode.AddMeFriend, new ByteBuffer().Write(new byte[ConstantPool.GetInt32(14369)]).WriteBlob(new byte[0])
                            .Write((byte)0).Write(uint.Parse(words[1])).WriteBlob(Encoding.UTF8.GetBytes(string.Join(" ", words.Skip(2)))).WriteBlob(new byte[16]));
                        Write("-> friend added: {0}", words[1]);
                        return;
                    case "invite":
                        PushNotice(uint.Parse(words[1]), ErrorCode.AddedToClusterInvite, new ByteBuffer().Write(new byte[ConstantPool.GetInt32(14333)]).WriteBlob(new byte[0])
                            .Write(uint.Parse(words[1])).Write((byte)0).Write(uint.Parse(words[2])).Write(Short(words.Length > 3 ? words[3] : "")).WriteBlob(new byte[16]));
                        Write("-> group invite to {0} from {1}", words[1], words[2]);
                        return;
                    case "pay":
                        var pay = words[3].Split(new[] { ' ' }, 2);
                        PushPayment(uint.Parse(words[1]), words[2], pay[0], pay.Length > 1 ? pay[1] : "");
                        return;
                    case "kick":
                        PushNotice(0, ErrorCode.LostConnection, new ByteBuffer().Write((ushort)0).WriteBlob(new byte[0]).Write((byte)0)
                            .Write(Short(string.Join(" ", words.Skip(1)))).Write(0x7F000001u).Write(0x7F000001u));
                        Write("-> kick: {0}", string.Join(" ", words.Skip(1)));
                        return;
                    case "mute":
                        muted = true;
                        Write("keep-alives are not answered");
                        return;
                    case "unmute":
                        muted = false;
                        Write("keep-alives are answered");
                        return;
                }
            }
            catch (Exception e)
            {
                Write("bad command {0}: {1}", line, e.Message);
                return;
            }
            Write("unknown command: {0}", line);
        }

        /// <summary>
        /// A friend message, or with a group a temp message through that group; sent is when the
        /// sender sent it (now when not given).
        /// </summary>
        public void PushMessage(uint from, uint group, string text, DateTime? sent = null)
        {
            DateTime time = sent ?? DateTime.Now;
            foreach (var session in OnlineSessions())
            {
                var body = MessageHeader(from, group, session, time).Write(TextElement(text));
                Push(session.Key, session.Value, Packets.Command.PUSH_MESSAGE, body.ToByteArray());
                Write("-> {0} {1} {2}{3}: {4}", group == 0 ? "friend message" : "temp message", from, session.Key, group == 0 ? "" : " through " + group, text);
            }
        }

        /// <summary>
        /// A group message, or a discussion message; the group's number and id are the same.
        /// </summary>
        public void PushGroupMessage(uint group, uint from, string text, bool discussion)
        {
            foreach (var session in OnlineSessions())
            {
                var body = Header(group, session.Key, discussion ? (ushort)ErrorCode.SubjectIM : (ushort)ErrorCode.ClusterIM).Write((ushort)0).WriteBlob(new byte[0]);
                if (discussion)
                {
                    body.Write(group).Write((byte)0).Write(group).Write(from).Write(new byte[2]).Write(DateTime.Now).Write(0x7F000001u).Write((ushort)0).Write((ushort)0);
                }
                else
                {
                    body.Write(group).Write((byte)0).Write(from).Write((ushort)0).Write((ushort)0).Write(DateTime.Now).Write(0u).Write((ushort)0).Write((ushort)0);
                }
                body.Write((byte)1).Write((byte)0).Write((ushort)1).Write(new byte[20]).Write(DateTime.Now).Write(0x7F000001u);
                new ValdaRio.Framework.Entities.FontStyle().WriteTo(body);
                body.Write(TextElement(text));
                Push(session.Key, session.Value, Packets.Command.PUSH_NOTICE, body.ToByteArray());
                Write("-> {0} {1} from {2} to {3}: {4}", discussion ? "discussion message" : "group message", group, from, session.Key, text);
            }
        }

        /// <summary>
        /// A notice (friend request, friend added, group invite, kick) from sender to every
        /// account online.
        /// </summary>
        void PushNotice(uint sender, ErrorCode type, ByteBuffer notice)
        {
            foreach (var session in OnlineSessions())
            {
                Push(session.Key, session.Value, Packets.Command.PUSH_NOTICE, Header(sender, session.Key, (ushort)type).Write(notice.ToByteArray()).ToByteArray());
            }
        }

        static ByteBuffer FriendRequest(string nick, string message)
        {
            return new ByteBuffer().Write(new byte[ConstantPool.GetInt32(14381)]).WriteBlob(new byte[0]).Write((byte)0).Write(Short(message))
                .Write(new byte[ConstantPool.GetInt32(14385)]).Write(Short(nick));
        }

        /// <summary>
        /// A text with a one-byte length.
        /// </summary>
        static byte[] Short(string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            return new ByteBuffer().Write((byte)bytes.Length).Write(bytes).ToByteArray();
        }

        /// <summary>
        /// A QQ-pay notice: a friend message from the payer whose only element is the payment
        /// (protobuf: 24 { 1 { 1 payer, 2 { 3 fee, 4 caption, 5 intro, 6 address||order } } }).
        /// </summary>
        public void PushPayment(uint payer, string fee, string order, string intro)
        {
            var detail = new ByteBuffer().Write(Field(3, fee + "元")).Write(Field(4, "QQ转账")).Write(Field(5, intro)).Write(Field(6, "https://pay.qq.com/||" + order));
            var info = new ByteBuffer().Write((byte)0x08).Write(Varint(payer)).Write(Field(2, detail.ToByteArray()));
            var container = Field(1, info.ToByteArray());
            var envelope = new ByteBuffer().Write(new byte[] { 0xC2, 0x01 }).Write(Varint((uint)container.Length)).Write(container).ToByteArray();
            var element = new ByteBuffer().Write((byte)42).WriteBlob(new ByteBuffer().Write((byte)10).WriteBlob(envelope).ToByteArray()).ToByteArray();
            foreach (var session in OnlineSessions())
            {
                var body = MessageHeader(payer, 0, session, DateTime.Now);
                Push(session.Key, session.Value, Packets.Command.PUSH_MESSAGE, body.Write(element).ToByteArray());
                Write("-> payment {0} from {1} to {2}, order {3}", fee, payer, session.Key, order);
            }
        }

        static byte[] Field(int number, string text)
        {
            return Field(number, Encoding.UTF8.GetBytes(text));
        }

        static byte[] Field(int number, byte[] value)
        {
            return new ByteBuffer().Write((byte)(number << 3 | 2)).Write(Varint((uint)value.Length)).Write(value).ToByteArray();
        }

        static byte[] Varint(uint value)
        {
            var bytes = new List<byte>();
            do
            {
                byte b = (byte)(value & 0x7F);
                value >>= 7;
                bytes.Add(value != 0 ? (byte)(b | 0x80) : b);
            }
            while (value != 0);
            return bytes.ToArray();
        }

        /// <summary>
        /// A friend message up to its elements; with a group, a temp message through it.
        /// </summary>
        static ByteBuffer MessageHeader(uint from, uint group, KeyValuePair<uint, Session> session, DateTime time)
        {
            var body = Header(from, session.Key, group == 0 ? (ushort)9 : (ushort)ReplyCode.TempSession).Write(new byte[ConstantPool.GetInt32(15566)]);
            if (group != 0)
            {
                var temp = new ByteBuffer().Write(new byte[ConstantPool.GetInt32(15578)]).Write((byte)1).Write(group).WriteBlob(Util.GenerateRandomBytes(16));
                body.Write((ushort)0).WriteBlob(temp.ToByteArray());
            }
            body.Write((ushort)0).Write((ushort)0).Write(from).Write(session.Key).Write(new byte[5]).Write((ushort)Layer._9)
                .Write((ushort)0).Write(time).Write((ushort)0)
                .Write(new byte[5]).Write((byte)1).Write((byte)0).Write((ushort)0).Write((byte)0).Write(new byte[14]).Write(time).Write(++session.Value.AliveCount);
            new ValdaRio.Framework.Entities.FontStyle().WriteTo(body);
            return body;
        }

        static ByteBuffer Header(uint sender, uint receiver, ushort type)
        {
            return new ByteBuffer().Write(sender).Write(receiver).Write(0u).Write(new byte[] { 127, 0, 0, 1 }).Write((ushort)8000).Write(type);
        }

        static byte[] TextElement(string text)
        {
            var element = new ByteBuffer().Write((byte)1).WriteBlob(Encoding.UTF8.GetBytes(text)).ToByteArray();
            return new ByteBuffer().Write((byte)0).WriteBlob(element).ToByteArray();
        }

        List<KeyValuePair<uint, Session>> OnlineSessions()
        {
            lock (sessions) return sessions.Where(s => s.Value.SessionKey != null).ToList();
        }

        /// <summary>
        /// A push carries the server's own sequence, from 0x8000 on.
        /// </summary>
        void Push(uint qq, Session session, int command, byte[] body)
        {
            var packet = new ByteBuffer().Write((byte)0x02).Write((ushort)0x3625).Write((ushort)command).Write((ushort)(0x8000 + session.Pushes++)).Write(qq)
                .Write(new byte[3]).Write(PacketCipher.Encrypt(body, session.SessionKey)).Write((byte)0x03).ToByteArray();
            session.Send(packet);
        }

        static byte[] Field(int tag, ByteBuffer value)
        {
            return new ByteBuffer().Write((ushort)tag).WriteBlob(value.ToByteArray()).ToByteArray();
        }

        static Dictionary<int, byte[]> Fields(byte[] data)
        {
            var fields = new Dictionary<int, byte[]>();
            var reader = new ByteBuffer(data);
            while (reader.Remaining >= 4)
            {
                fields[reader.ReadUInt16()] = reader.ReadBlob();
            }
            return fields;
        }

        /// <summary>
        /// A reply: the request's command and sequence, three zero bytes, the body encrypted with
        /// key (the login's success body with one more key first, when encrypted is true).
        /// </summary>
        void Reply(int command, ushort sequence, uint qq, byte[] key, byte[] body, bool encrypted = false)
        {
            Session session;
            lock (sessions) session = sessions[qq];
            var packet = new ByteBuffer().Write((byte)0x02).Write((ushort)0x3625).Write((ushort)command).Write(sequence).Write(qq)
                .Write(new byte[3]).Write(PacketCipher.Encrypt(body, key)).Write((byte)0x03).ToByteArray();
            session.Send(packet);
        }

        public void Dispose()
        {
            udp.Close();
            tcp.Stop();
            lock (tcpClients) tcpClients.ForEach(c => c.Close());
        }
    }
}
