using System;
using System.Security.Cryptography;
using System.Text;
using ValdaRio.Framework.Entities;

namespace ValdaRio.Framework
{
    /// <summary>
    /// The account that signs in: its number, password hash and login state.
    /// </summary>
    public class QQUser
    {
        public QQUser(uint qq, string password)
            : this(qq, MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(password)))
        {
        }

        public QQUser(uint qq, byte[] md5Password)
        {
            QQ = qq;
            Md5Password = md5Password;
            LoginStatus = LoginStatus.Logout;
        }

        public uint QQ { get; private set; }

        public byte[] Md5Password { get; private set; }

        public LoginStatus LoginStatus { get; set; }

        public LoginMode LoginMode { get; set; }

        public bool IsUdp { get; set; }

        public string VerifyMessage { get; set; }

        public DateTime LoginTime { get; set; }
    }
}
