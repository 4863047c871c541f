namespace ValdaRio.Framework.Protocol
{
    static class AppConstInfo
    {
        /// <summary>
        /// The login server offered first in the server list and used when the chosen one does
        /// not resolve.
        /// </summary>
        internal const string DEFAULTSERVER = "tcpconn.tencent.com";
    }
}

namespace ValdaRio.Framework.Json
{
}
