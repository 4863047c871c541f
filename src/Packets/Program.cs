using System;
using System.Windows.Forms;
using Dapper;
using ValdaRio.Framework;
using ValdaRio.Framework.Utils;

namespace Packets
{
    static class Program
    {
        /// <summary>
        /// The key the settings row is saved under.
        /// </summary>
        internal const string ConfigKey = "config";

        /// <summary>
        /// Restart arguments, as the main window writes them when it restarts the program:
        /// the account and its password's md5 in hex. With them the login window signs in at once.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            var client = new QQClient(Database.GetSetting<ValdaRioConfig>(ConfigKey));
            if (args.Length >= 2)
            {
                client.User = new QQUser(uint.Parse(args[0]), Util.ToBytes(args[1]));
            }
            using (var login = new LoginForm(client))
            {
                if (login.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }
            Application.Run(new MainForm(client));
        }
    }
}
