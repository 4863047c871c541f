using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Packets;
using ValdaRio.Framework.Entities;

namespace ValdaRio.Framework
{
    /// <summary>
    /// The account that signs in: its number, password hashes, login state, the keys and tokens
    /// the login handshake hands over, and its friends, groups and sessions.
    /// </summary>
    public class QQUser
    {
        public QQUser(uint qq, string password)
            : this(qq, MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(password)))
        {
        }

        /// <summary>
        /// md5_1 is the password's md5; md5_2 is the md5 of md5_1, four zero bytes and the
        /// account, the key the login request is encrypted with.
        /// </summary>
        public QQUser(uint qq, byte[] md5Password)
        {
            QQ = qq;
            Md5Password = md5Password;
            md5_1 = md5Password;
            md5_2 = MD5.Create().ComputeHash(new ByteBuffer().Write(md5Password).Write(0u).Write(qq).ToByteArray());
            LoginStatus = LoginStatus.Logout;
            IsUdp = true;
        }

        public uint QQ { get; private set; }
        public string NickName { get; set; }
        public byte[] Md5Password { get; private set; }
        public byte[] md5_1 { get; private set; }
        public byte[] md5_2 { get; private set; }

        public LoginStatus LoginStatus { get; set; }
        public LoginMode LoginMode { get; set; }
        public QQStatus Status { get; set; }
        public bool IsUdp { get; set; }
        public string VerifyMessage { get; set; }
        public string LoginMessage { get; set; }

        public DateTime LoginTime { get; set; }
        public DateTime ServerTime { get; set; }
        public DateTime KeepAliveTime { get; set; }
        /// <summary>
        /// When the program's licence ends. Nothing sets it.
        /// </summary>
        public DateTime EndTime { get; private set; }

        public IPAddress ipAddress { get; set; }
        public ushort Port { get; set; }
        public byte[] ClientIP { get; set; }

        public List<Friend> Friends { get; } = new List<Friend>();
        public List<Cluster> Clusters { get; } = new List<Cluster>();
        public List<Group> FriendGroups { get; set; } = new List<Group>();
        internal List<TempSession> TempSessions { get; } = new List<TempSession>();
        internal List<CacheRecord> ClusterTokens { get; } = new List<CacheRecord>();

        /// <summary>
        /// The key pair of the password login: the public key goes out in clear, the shared key
        /// encrypts.
        /// </summary>
        internal DiffieHellmanKeyPair ecdh { get; set; }

        public byte[] SessionKey { get; set; }
        public byte[] ClientKey { get; set; }
        public byte[] VerifySession { get; set; }
        public byte[] bufTGTGTKey { get; set; } = new byte[16];
        public byte[] bufTGTGT { get; set; }
        public byte[] bufTGT { get; set; }
        public byte[] bufSigPic { get; set; }
        public byte[] bufSigClientAddr { get; set; }
        public byte[] bufPacketMD5 { get; set; }
        public byte[] x001dkey1 { get; set; }
        public byte[] x001dtoken1 { get; set; }
        public byte[] x00bakey1 { get; set; }
        public byte[] x00d1key1 { get; set; }
        public byte[] x00d1token1 { get; set; }
        public byte[] x00dex38 { get; set; }
        public byte[] x0104key1 { get; set; }
        public byte[] x0825key1 { get; set; }
        public byte[] x0836key3 { get; set; }
        public byte[] x0836key4 { get; set; }
        public byte[] x0836key5 { get; set; }
        public byte[] x0836token2 { get; set; }
        public byte[] x0836token5 { get; set; }
        public byte[] x0836token6 { get; set; }
        public byte[] x0836token8 { get; set; }
        public byte[] x0836x20 { get; set; }
        public byte[] x0836x20_1 { get; set; }
        public byte[] x0836x30 { get; set; }
        public byte[] x88 { get; set; }

        public byte[] x0836x20Bytes2 { get; set; }
        public byte[] x0836x20Bytes12 { get; set; }
    }
}
