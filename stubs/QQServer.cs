// Stand-in for the QQ login and messaging service, which can't be reached from here. It is not
// the real service: it holds a few accounts, answers the login handshake the program's packet
// classes imply (touch, password login, captcha, session key, status) and its keep-alives, and
// logs every packet a client sends, decoded. It speaks the program's own layouts and constants
// (ByteBuffer, PacketCipher, ConstantPool).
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
            public byte[] TgtgtKey, Key3, Key4, SessionKey, Token2, Token6, VerifySession;
            public uint AliveCount;
        }

        readonly UdpClient udp;
        readonly Dictionary<uint, Account> accounts;
        readonly Dictionary<uint, Session> sessions = new Dictionary<uint, Session>();
        readonly List<string> log = new List<string>();
        readonly DateTime started = DateTime.Now;

        public QQServer(int port, IEnumerable<Account> accounts)
        {
            this.accounts = accounts.ToDictionary(a => a.QQ);
            udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
            new Thread(Serve) { IsBackground = true }.Start();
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
                try { Handle(data, from); }
                catch (Exception e) { Write("bad packet from {0}: {1}", from, e.Message); }
            }
        }

        void Handle(byte[] data, IPEndPoint from)
        {
            var reader = new ByteBuffer(data);
            reader.ReadByte();
            reader.ReadUInt16();
            int command = reader.ReadUInt16();
            ushort sequence = reader.ReadUInt16();
            uint qq = reader.ReadUInt32();
            reader.ReadBytesOrEmpty(3);
            if (command == ConstantPool.Get(12538))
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

            if (command == ConstantPool.Get(12534))
            {
                var key = payload.ReadBlob();
                Write("<- 0x{0:X4} touch {1}", command, qq);
                var time = Field(ConstantPool.Get(12566), new ByteBuffer().Write(new byte[ConstantPool.Get(12598)]).Write(DateTime.Now)
                    .Write(new byte[] { 127, 0, 0, 1 }).Write((ushort)from.Port).Write(new byte[ConstantPool.Get(12606)]));
                Reply(command, sequence, qq, key, new ByteBuffer().Write((byte)0).Write(time).ToByteArray());
            }
            else if (command == ConstantPool.Get(12542))
            {
                var publicKey = payload.ReadBlob();
                var share = MD5.Create().ComputeHash(publicKey);
                var fields = Fields(PacketCipher.Decrypt(payload.ReadRemainingBytes(), share));
                PasswordLogin(account, session, command, sequence, share, fields);
            }
            else if (command == ConstantPool.Get(12522))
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
            else if (command == ConstantPool.Get(12538))
            {
                if (session.Key3 == null || PacketCipher.Decrypt(payload.ToByteArray(), session.Key3) == null)
                {
                    Write("<- 0x{0:X4} session key {1}: not logged in", command, qq);
                    return;
                }
                session.SessionKey = Util.GenerateRandomBytes(16);
                Write("<- 0x{0:X4} session key {1}", command, qq);
                var field = Field(ConstantPool.Get(12586) + 12, new ByteBuffer().Write((ushort)1).Write(session.SessionKey).Write(0u)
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
            var proof = fields.TryGetValue(ConstantPool.Get(12554), out tgtgt) ? PacketCipher.Decrypt(tgtgt, md5_2) : null;
            if (proof == null || !proof.Take(16).SequenceEqual(md5_1))
            {
                Write("<- 0x{0:X4} login {1}: wrong password", command, account.QQ);
                var text = new ByteBuffer().Write((ushort)0).Write((ushort)0).Write(new byte[ConstantPool.Get(12682)]).WriteBlob(Encoding.UTF8.GetBytes("密码错误，请重新输入"));
                Reply(command, sequence, account.QQ, share, new ByteBuffer().Write((byte)0x34).Write(Field(ConstantPool.Get(12586), text)).ToByteArray());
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
            var keys = new ByteBuffer().Write(new byte[ConstantPool.Get(12630)]).Write(session.Key3).WriteBlob(session.Token2)
                .WriteBlob(new byte[16]).Write((ushort)0);
            var x88 = new ByteBuffer().Write(new byte[ConstantPool.Get(12654)]).Write(started).Write(new byte[] { 127, 0, 0, 1 })
                .Write(new byte[ConstantPool.Get(12662)]).WriteBlob(Util.GenerateRandomBytes(16));
            var tickets = new ByteBuffer().Write(new byte[ConstantPool.Get(12646)]).WriteBlob(new byte[0]).Write(session.Key4)
                .WriteBlob(x88.ToByteArray()).Write(Util.GenerateRandomBytes(16)).WriteBlob(Util.GenerateRandomBytes(16)).WriteBlob(new byte[0])
                .Write(new byte[ConstantPool.Get(12670)]);
            var nick = Encoding.UTF8.GetBytes(account.Nick);
            var name = new ByteBuffer().Write(new byte[ConstantPool.Get(12674)]).Write((byte)nick.Length).Write(nick);
            var body = new ByteBuffer().Write((byte)0).Write(Field(ConstantPool.Get(12586) + 9, keys))
                .Write(Field(ConstantPool.Get(12586) + 7, tickets)).Write(Field(ConstantPool.Get(12586) + 8, name)).ToByteArray();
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
            return Field(ConstantPool.Get(12586) + 4, new ByteBuffer().Write((ushort)0).Write((ushort)0).Write(new byte[ConstantPool.Get(12678)])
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
            else if (command == ConstantPool.Get(13733))
            {
                Write("<- 0x{0:X4} status {1}: {2}", command, account.QQ, body[0]);
                Reply(command, sequence, account.QQ, session.SessionKey,
                    new ByteBuffer().Write((byte)0).Write(new byte[ConstantPool.GetInt(15797)]).Write(body[0]).ToByteArray());
            }
            else if (command == ConstantPool.Get(13673))
            {
                Write("<- 0x{0:X4} keep-alive {1}", command, account.QQ);
                Reply(command, sequence, account.QQ, session.SessionKey, new ByteBuffer().Write((byte)0).Write(++session.AliveCount)
                    .Write(0x7F000001u).Write((ushort)session.Client.Port).Write((ushort)10).Write(DateTime.Now)
                    .Write(new byte[ConstantPool.GetInt32(14650)]).ToByteArray());
            }
            else
            {
                Write("<- 0x{0:X4} from {1}, {2} bytes", command, account.QQ, body == null ? 0 : body.Length);
            }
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
            udp.Send(packet, packet.Length, session.Client);
        }

        public void Dispose()
        {
            udp.Close();
        }
    }
}
