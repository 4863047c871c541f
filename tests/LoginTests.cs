using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Dapper;
using Packets;
using Stubs;
using ValdaRio.Framework;
using ValdaRio.Framework.Entities;
using ValdaRio.Framework.SDK;
using ValdaRio.Framework.Utils;
using Xunit;

namespace Back.Tests
{
    /// <summary>
    /// Logging in through the login window against the stand-in QQ server on 127.0.0.1:8000,
    /// the port the window uses for Udp.
    /// </summary>
    public class LoginTests : IDisposable
    {
        readonly QQServer server = new QQServer(8000, new[] { "10001:secret:Robot", "10002:secret:Robot:ABCD", "10003:secret:Robot:WXYZ", "10004:secret:Robot" }.Select(QQServer.Account.Parse));

        public LoginTests()
        {
            Database.SaveAccounts(new List<Account>());
            var config = Database.GetSetting<ValdaRioConfig>(Program.ConfigKey);
            config.Protocol = "Udp";
            config.Servers = "127.0.0.1";
            Database.SaveSetting(config, Program.ConfigKey, true);
        }

        public void Dispose()
        {
            server.Dispose();
        }

        static void WithLoginForm(Action<LoginForm, QQClient> test)
        {
            Ui.Run(() =>
            {
                var client = new QQClient(Database.GetSetting<ValdaRioConfig>(Program.ConfigKey));
                using (var form = new LoginForm(client))
                {
                    form.Show();
                    test(form, client);
                }
            });
        }

        static void TypeAndLogin(LoginForm form, string qq, string password)
        {
            Ui.Get<ComboBox>(form, "selectTabComboBox").Text = "Udp";
            Ui.Get<ComboBox>(form, "selectServerComboBox").Text = "127.0.0.1";
            Ui.Get<ComboBox>(form, "accountComboBox").Text = qq;
            Ui.Get<TextBox>(form, "passwordTextBox").Text = password;
            Ui.Get<Button>(form, "_loginButton").PerformClick();
        }

        /// <summary>
        /// Answers the captcha window with code (Cancel when null); shown gets whether each one
        /// showed an image.
        /// </summary>
        static Action<Form> AnswerCaptcha(string code, List<bool> shown)
        {
            return form =>
            {
                var captcha = form as VerifyCodeForm;
                if (captcha == null) return;
                shown.Add(captcha.Controls.OfType<PictureBox>().Single().Image != null);
                if (code == null)
                {
                    captcha.DialogResult = DialogResult.Cancel;
                    return;
                }
                Ui.Get<TextBox>(captcha, "codeTextBox").Text = code;
                captcha.Controls.OfType<Button>().First(b => b.DialogResult == DialogResult.OK).PerformClick();
            };
        }

        [Fact]
        public void AWrongPasswordIsSaidAndTheButtonComesBack()
        {
            WithLoginForm((form, client) =>
            {
                TypeAndLogin(form, "10001", "wrong");
                var button = Ui.Get<Button>(form, "_loginButton");
                Assert.True(Ui.WaitFor(() => Ui.Get<ToolStripStatusLabel>(form, "statusLabel").Text == "密码错误" && button.Enabled));
                Assert.Same(LoginStatus.WrongPassword, client.User.LoginStatus);
            });
            Assert.Contains(server.Log, l => l.Contains("login 10001: wrong password"));
        }

        [Fact]
        public void TheTypedCaptchaCodeLogsInAndTheAccountAndConfigAreSaved()
        {
            var shown = new List<bool>();
            WithLoginForm((form, client) =>
            {
                using (Ui.Answering(AnswerCaptcha("ABCD", shown)))
                {
                    // The password is remembered as it was used: without the spaces around it.
                    Ui.Get<CheckBox>(form, "savepass_checkBox").Checked = true;
                    TypeAndLogin(form, "10002", " secret ");
                    Assert.True(Ui.WaitFor(() => form.DialogResult == DialogResult.OK));
                }
                Assert.Same(LoginStatus.Login, client.User.LoginStatus);
                Assert.Equal("Robot", client.User.NickName);
            });
            Assert.True(shown.Single());
            Assert.Contains(10002u, server.Online);
            Assert.Equal(10002, Database.GetAccounts().Single().QQ);
            Assert.Equal(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("secret")).ToHex(""), Database.GetAccounts().Single().Password, true);
            Assert.Equal("127.0.0.1", Database.GetSetting<ValdaRioConfig>(Program.ConfigKey).Servers);
        }

        [Fact]
        public void ACancelledCaptchaClosesTheLoginWindow()
        {
            var shown = new List<bool>();
            WithLoginForm((form, client) =>
            {
                using (Ui.Answering(AnswerCaptcha(null, shown)))
                {
                    TypeAndLogin(form, "10003", "secret");
                    Assert.True(Ui.WaitFor(() => form.DialogResult == DialogResult.Cancel));
                }
            });
            Assert.Single(shown);
            Assert.DoesNotContain(10003u, server.Online);
        }

        /// <summary>
        /// Over Tcp the stand-in listens on port 80, the login window's port for Tcp.
        /// </summary>
        [Theory]
        [InlineData("Udp")]
        [InlineData("Tcp")]
        public void RestartArgumentsLogInAtOnceAndTheRobotAnswers(string protocol)
        {
            var config = Database.GetSetting<ValdaRioConfig>(Program.ConfigKey);
            config.Protocol = protocol;
            config.faq = "价格=十元";
            Database.SaveSetting(config, Program.ConfigKey, true);
            var md5 = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("secret")).ToHex("");
            bool mainWindow = false, answered = false;
            Ui.Run(() =>
            {
                // The main window follows the login; it is put away without closing, since
                // closing it ends the process.
                EventHandler idle = null;
                idle = delegate
                {
                    var main = Application.OpenForms.OfType<MainForm>().FirstOrDefault(f => f.Visible);
                    if (main == null) return;
                    Application.Idle -= idle;
                    mainWindow = true;
                    server.PushMessage(40002, 0, "价格");
                    answered = Ui.WaitFor(() => server.Log.Contains("<- 0x0083 message 10004 -> 40002: 十元"), 5);
                    main.Dispose();
                };
                Application.Idle += idle;
                typeof(Program).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "10004", md5 } });
            });
            Assert.True(mainWindow);
            Assert.True(answered);
            Assert.Contains(10004u, server.Online);
            Assert.Equal(10004, Database.GetAccounts().Single().QQ);
        }

        [Fact]
        public void ExitInTheLoginWindowLogsOut()
        {
            WithLoginForm((form, client) =>
            {
                // The stand-in does not answer an account it does not hold, so the login waits.
                TypeAndLogin(form, "10009", "secret");
                Assert.True(Ui.WaitFor(() => server.Log.Any(l => l.Contains("10009"))));
                Ui.Get<Button>(form, "exitButton").PerformClick();
                Assert.True(Ui.Get<Button>(form, "_loginButton").Enabled);
                Assert.Same(LoginStatus.Logout, client.User.LoginStatus);
            });
            Assert.True(Ui.WaitFor(() => server.Log.Any(l => l.StartsWith("<- 0x0062 from unknown account 10009"))));
        }

        /// <summary>
        /// The stand-in takes the packets of an account it does not hold and never answers; on
        /// port 1 nothing listens, so the connection is refused.
        /// </summary>
        [Theory]
        [InlineData(true, 8000)]
        [InlineData(true, 1)]
        [InlineData(false, 1)]
        public void ALoginTheServerDoesNotAnswerOrRefusesFails(bool udp, int port)
        {
            var client = new QQClient(new ValdaRioConfig()) { User = new QQUser(10009, "secret") { IsUdp = udp } };
            var statuses = new List<LoginStatusChangedQQEventArgs>();
            client.LoginStatusChanged += (s, e) => { lock (statuses) statuses.Add(e); };
            client.Login(new IPEndPoint(IPAddress.Loopback, port));
            Assert.True(Ui.WaitFor(() => client.User.LoginStatus == LoginStatus.Failed));
            Assert.Equal(new[] { LoginStatus.Logining, LoginStatus.Failed }, statuses.Select(e => e.LoginStatus));
            Assert.False(string.IsNullOrEmpty(statuses.Last().Other));
        }
    }
}
