/*
 * Extends WebClient so that every HTTP request it makes shares one cookie container, skips the
 * Expect: 100-continue handshake and carries a timeout. Reusing one instance, or passing one
 * container to several instances, keeps cookies across calls.
 */
using System;
using System.Net;

namespace ValdaRio.Framework.Utils
{
    public class HttpWebClient : WebClient
    {
        private CookieContainer _cookies;
        private int _timeout;

        public HttpWebClient()
        {
            // DefaultConnectionLimit is process-wide, so the last constructor run sets it for
            // later connections: 6 here, 25 with a shared container.
            ServicePointManager.DefaultConnectionLimit = 6;
            _cookies = new CookieContainer();
        }

        public HttpWebClient(CookieContainer cookies)
        {
            ServicePointManager.DefaultConnectionLimit = 25;
            _cookies = cookies;
        }

        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        public CookieContainer Cookies
        {
            get { return _cookies; }
            set { _cookies = value; }
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest request = base.GetWebRequest(address);
            if (request is HttpWebRequest)
            {
                HttpWebRequest httpRequest = request as HttpWebRequest;
                httpRequest.ServicePoint.Expect100Continue = false;
                httpRequest.CookieContainer = _cookies;
                // Zero means unset: the first request stores 60000 ms into Timeout, and later
                // requests reuse it.
                if (Timeout == 0)
                {
                    Timeout = 1000 * 60;
                }
                httpRequest.Timeout = Timeout;
            }

            return request;
        }
    }
}
