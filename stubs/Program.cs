// Starts a stand-in server: "licence [port]" (default port 8089).
using System;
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
            Console.Error.WriteLine("usage: Stubs.exe licence [port]");
            return 2;
        }
    }
}
