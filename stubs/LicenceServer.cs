// Stand-in for the licence server that the login window's licence tab asks. It is not the real
// service: it listens on loopback only and refuses every key it is sent.
using System;
using System.Net;
using System.Text;
using System.Threading;

namespace Stubs
{
    public sealed class LicenceServer : IDisposable
    {
        /// <summary>
        /// The text every check is answered with.
        /// </summary>
        public const string Refusal = "卡密无效，验证失败";

        readonly HttpListener listener = new HttpListener();

        public LicenceServer(int port)
        {
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                Console.WriteLine("licence check: qq={0} licence={1} -> refused",
                    context.Request.QueryString["qq"], context.Request.QueryString["licence"]);
                var body = Encoding.UTF8.GetBytes(Refusal);
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
