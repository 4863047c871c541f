using System;
using System.Net;
using Dapper;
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
