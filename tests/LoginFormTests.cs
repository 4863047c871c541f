using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dapper;
using Packets;
using Stubs;
using ValdaRio.Framework;
using Xunit;

namespace Back.Tests
{
    public class LoginFormTests
    {
        /// <summary>
        /// No saved account signs in by itself when a window opens.
        /// </summary>
        public LoginFormTests()
        {
            Database.SaveAccounts(new List<Account>());
        }

        static Account Saved(long qq, string password, string status, bool autoLogin, int hoursAgo)
        {
            return new Account { QQ = qq, Password = password, LoginStatus = status, AutoLogin = autoLogin, LastTime = DateTime.Now.AddHours(-hoursAgo) };
        }

        static void WithLoginForm(Action<LoginForm> test)
        {
            Ui.Run(() =>
            {
                var config = Database.GetSetting<ValdaRioConfig>(Program.ConfigKey);
                config.Servers = "127.0.0.1";
                using (var form = new LoginForm(new QQClient(config)))
                {
                    form.Show();
                    test(form);
                }
            });
        }

        [Fact]
        public void TheProgramStartsWithTheLoginWindowListingSavedAccountsNewestFirst()
        {
            Database.SaveAccounts(new List<Account> { Saved(10001, "a", "在线", false, 5), Saved(10002, "b", "离开", false, 1) });
            object[] listed = null;
            string shown = null;
            Ui.Run(() =>
            {
                EventHandler idle = null;
                idle = delegate
                {
                    var form = Application.OpenForms.OfType<LoginForm>().FirstOrDefault();
                    if (form == null || !form.Visible) return;
                    Application.Idle -= idle;
                    var accounts = Ui.Get<ComboBox>(form, "accountComboBox");
                    listed = accounts.Items.Cast<object>().ToArray();
                    shown = accounts.Text;
                    form.Close();
                };
                Application.Idle += idle;
                typeof(Program).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            });
            Assert.Equal(new object[] { 10002L, 10001L }, listed);
            Assert.Equal("10002", shown);
        }

        [Fact]
        public void ASavedAccountFillsItsFieldsAndCanBeDeleted()
        {
            Database.SaveAccounts(new List<Account> { Saved(20001, "pw1", "离开", false, 1), Saved(20002, "pw2", "忙碌", true, 2) });
            WithLoginForm(form =>
            {
                var account = Ui.Get<ComboBox>(form, "accountComboBox");
                var password = Ui.Get<TextBox>(form, "passwordTextBox");
                var status = Ui.Get<ComboBox>(form, "statusComboBox");
                var autoLogin = Ui.Get<CheckBox>(form, "autoIploginCheckBox");

                account.Text = "20001";
                Ui.Call(form, "accountComboBox_TextUpdate");
                Assert.Equal(new object[] { "pw1", "离开", false }, new object[] { password.Text, status.Text, autoLogin.Checked });

                account.Text = "29999";
                Ui.Call(form, "accountComboBox_TextUpdate");
                Assert.Equal("", password.Text);

                account.SelectedIndex = 1;
                Assert.Equal(new object[] { "pw2", "忙碌", true }, new object[] { password.Text, status.Text, autoLogin.Checked });

                Assert.Empty(Ui.AnswerMessageBoxes(DialogResult.OK, () => Ui.Call(form, "clearAccountPictureBox_Click")));
                Assert.Equal(new object[] { 20001L }, account.Items.Cast<object>());
            });
            Assert.Equal(new long[] { 20001 }, Database.GetAccounts().Select(a => a.QQ));
        }

        [Fact]
        public void SwitchingTheProtocolSwitchesTheServerList()
        {
            WithLoginForm(form =>
            {
                var protocol = Ui.Get<ComboBox>(form, "selectTabComboBox");
                var servers = Ui.Get<ComboBox>(form, "selectServerComboBox");

                protocol.Text = "Tcp";
                Assert.Contains("qqtest.tencent.com", servers.Items.Cast<string>());
                Assert.DoesNotContain("sz.tencent.com", servers.Items.Cast<string>());

                protocol.Text = "Udp";
                Assert.Contains("sz.tencent.com", servers.Items.Cast<string>());
                Assert.DoesNotContain("qqtest.tencent.com", servers.Items.Cast<string>());
            });
        }

        [Fact]
        public void TheLicenceCheckRefusesAMalformedKeyAndShowsTheServersRefusal()
        {
            using (new LicenceServer(18089))
            {
                WithLoginForm(form =>
                {
                    Ui.Get<TextBox>(form, "_accountTextBox").Text = "12345";
                    Ui.Get<TextBox>(form, "_licenceTextBox").Text = "not-a-key";
                    var shown = Ui.AnswerMessageBoxes(DialogResult.OK, () => Ui.Call(form, "_authLicenceButton_Click"));
                    Assert.Equal(new[] { "无效卡密！" }, shown);

                    Ui.Get<TextBox>(form, "_licenceTextBox").Text = Guid.NewGuid().ToString();
                    shown = Ui.AnswerMessageBoxes(DialogResult.OK, () => Ui.Call(form, "_authLicenceButton_Click"));
                    Assert.Equal(2, shown.Count);
                    Assert.Equal(LicenceServer.Refusal, shown[1]);
                });
            }
        }
    }
}
