// Starts a stand-in server: "licence [port]" (default port 8089), or
// "qq [port] qq:password[:nickname[:captcha code]] ..." (default port 8000), which then reads
// commands from standard input, one a line: friend <from> <text>, temp <from> <group> <text>,
// group <group> <from> <text>, discussion <discussion> <from> <text>, addreq, added, invite, pay,
// kick, mute, unmute (see QQServer.Command; "quit" ends it); or "smtp [port]" (default port 25).
using System;
using System.Linq;
using System.Threading;

namespace Stubs
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "licence")
            {
                int port = args.Length > 1 ? int.Parse(args[1]) : 8089;
                using (new LicenceServer(port))
                {
                    Console.WriteLine("licence stand-in on http://127.0.0.1:{0}/licence.ashx", port);
                    Thread.Sleep(Timeout.Infinite);
                }
            }
            if (args.Length > 0 && args[0] == "qq")
            {
                int port = args.Length > 1 && !args[1].Contains(":") ? int.Parse(args[1]) : 8000;
                var accounts = args.Skip(1).Where(a => a.Contains(":")).Select(QQServer.Account.Parse).ToList();
                using (var server = new QQServer(port, accounts))
                {
                    Console.WriteLine("QQ stand-in on 127.0.0.1:{0} (udp) and 127.0.0.1:80 (tcp)", port);
                    string line;
                    while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                    {
                        if (line.Trim().Length > 0) server.Command(line);
                    }
                }
                return 0;
            }
            if (args.Length > 0 && args[0] == "smtp")
            {
                int port = args.Length > 1 ? int.Parse(args[1]) : 25;
                using (new SmtpSink(port))
                {
                    Console.WriteLine("mail stand-in on 127.0.0.1:{0}", port);
                    Thread.Sleep(Timeout.Infinite);
                }
            }
            Console.Error.WriteLine("usage: Stubs.exe licence [port] | qq [port] qq:password[:nickname[:captcha]] ... | smtp [port]");
            return 2;
        }
    }
}
