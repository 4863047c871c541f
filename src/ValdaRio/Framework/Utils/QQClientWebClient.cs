/*
 * Extends WebClient so that each HTTP request sends a fixed user agent, a byte range starting at
 * Range and a 60-second timeout, with no Expect: 100-continue.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace ValdaRio.Framework.Utils
{
    public class QQClientWebClient : WebClient
    {
        private int _range;

        public QQClientWebClient()
        {
            ServicePointManager.DefaultConnectionLimit = 6;
        }

        public int Range
        {
            get { return _range; }
            set { _range = value; }
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest request = base.GetWebRequest(address);
            if (request is HttpWebRequest)
            {
                var httpRequest = request as HttpWebRequest;
                httpRequest.ServicePoint.Expect100Continue = false;
                httpRequest.UserAgent = "User-Agent: V1_ANDROID_4.7.1_645_HDBM_Q";
                // With the default 0 the range starts at the first byte; a negative Range asks for
                // that many bytes from the end.
                httpRequest.AddRange(Range);
                httpRequest.Timeout = 60000;
            }

            return request;
        }
    }
}
