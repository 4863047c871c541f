using System;
using System.Linq;
using System.Net;
using Dapper;
using Packets;
using ValdaRio.Framework.Entities;
using ValdaRio.Framework.SDK;

namespace ValdaRio.Framework
{
    /// <summary>
    /// The QQ client: the signed-in user, its settings and the connection to the server.
    /// </summary>
    public class QQClient
    {
        /// <summary>
        /// The client version that the login signature is computed with.
        /// </summary>
        public const ushort OicqVersion = 0x3625;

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

        public event EventHandler<QQPayEventArgs> QQPayEvent;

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
            return null;
        }

        internal InboundPacket SendAndReceive(PacketBase packet, int timeout)
        {
            return SendAndWait(packet, timeout);
        }

        /// <summary>
        /// Sends a voice message to a friend.
        /// </summary>
        public bool SendAudio(uint qq, string audioId)
        {
            return false;
        }

        public void Login(IPEndPoint server)
        {
        }

        public void Login()
        {
        }

        public bool SendVerifyCode(string code)
        {
            return false;
        }

        public bool Logout()
        {
            return false;
        }
    }
}
