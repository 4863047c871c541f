// Stand-in for the mail server the program sends its admin e-mails through. It is not a real mail
// server: it listens on loopback, takes every message (no authentication, no relaying) and keeps
// its recipients and text, logging each one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs
{
    public sealed class SmtpSink : IDisposable
    {
        /// <summary>
        /// A message taken: its recipients and its text as sent.
        /// </summary>
        public sealed class Mail
        {
            public List<string> To = new List<string>();
            public string Text;
        }

        readonly TcpListener listener;
        readonly List<Mail> mails = new List<Mail>();

        public SmtpSink(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public Mail[] Mails
        {
            get { lock (mails) return mails.ToArray(); }
        }

        void Serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                new Thread(() => Converse(client)) { IsBackground = true }.Start();
            }
        }

        void Converse(TcpClient client)
        {
            try
            {
                Talk(client);
            }
            catch (IOException)
            {
                // The sender went away.
            }
        }

        void Talk(TcpClient client)
        {
            using (client)
            using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
            using (var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
            {
                var mail = new Mail();
                writer.WriteLine("220 smtp stand-in");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string verb = line.Split(' ')[0].ToUpperInvariant();
                    if (verb == "EHLO") { writer.WriteLine("250 smtp stand-in"); }
                    else if (verb == "RCPT") { mail.To.Add(line.Substring(line.IndexOf(':') + 1).Trim(' ', '<', '>')); writer.WriteLine("250 OK"); }
                    else if (verb == "DATA")
                    {
                        writer.WriteLine("354 end with a line holding a dot");
                        var text = new StringBuilder();
                        while ((line = reader.ReadLine()) != null && line != ".") text.AppendLine(line);
                        mail.Text = text.ToString();
                        lock (mails) mails.Add(mail);
                        Console.WriteLine("mail to {0}", string.Join(", ", mail.To));
                        mail = new Mail();
                        writer.WriteLine("250 OK");
                    }
                    else if (verb == "QUIT") { writer.WriteLine("221 bye"); return; }
                    else { writer.WriteLine("250 OK"); }
                }
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
