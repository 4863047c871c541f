using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Net;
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
    /// The robot signed in to the stand-in QQ server, its main window open: the server pushes
    /// messages, MainForm's handlers answer them through QQClient, and the server logs the answers.
    /// </summary>
    public class RobotTests : IDisposable
    {
        const uint Robot = 40001, Admin = 40009;

        readonly QQServer server = new QQServer(8000, new[] { Robot + ":secret:Robot", "40013:secret:好友" }.Select(QQServer.Account.Parse));

        public void Dispose()
        {
            server.Dispose();
        }

        static ValdaRioConfig Settings()
        {
            var config = Database.GetSetting<ValdaRioConfig>("robot-defaults");
            config.AdminQQs = new List<uint> { Admin };
            config.faq = "价格=十元";
            config.CmdQueryMoney = "余额";
            config.QueryMoneyReply = "余额#余额#";
            config.CmdQueryCard = "^查号(?<cardno>.+)$";
            config.ExistsReply = "有货#卡内金额#";
            config.NotExistsReply = "无此卡";
            config.CmdPayCard = "^提号(?<cardno>.+)$";
            config.QQTradeSuccessReply = "卡密#卡密#";
            config.NoMoneyReply = "余额不足差#差额#";
            config.DefaultReply = "默认回复";
            config.IsBlack = true;
            config.Black = new List<uint>();
            config.WarnLimit = 30;
            config.BlackLimit = 40;
            config.WarnMsg = "请勿刷屏";
            config.BlackMsg = "已加入黑名单";
            return config;
        }

        void WithRobot(ValdaRioConfig config, Action<MainForm, QQClient> test)
        {
            Database.SaveSetting(config, Program.ConfigKey, true);
            Ui.Run(() =>
            {
                var client = new QQClient(config) { User = new QQUser(Robot, "secret") };
                client.Login(new IPEndPoint(IPAddress.Loopback, 8000));
                Assert.True(Ui.WaitFor(() => client.User.LoginStatus == LoginStatus.Login));
                var form = new MainForm(client);
                try
                {
                    form.Show();
                    test(form, client);
                }
                finally
                {
                    client.Logout();
                    form.Dispose();
                }
            });
        }

        /// <summary>
        /// Waits for the server to log the robot's answer.
        /// </summary>
        void Answered(string line)
        {
            Assert.True(Ui.WaitFor(() => server.Log.Contains(line), 5), "not answered: " + line);
        }

        void Unanswered(uint to)
        {
            Ui.WaitFor(() => false, 1);
            Assert.DoesNotContain(server.Log, l => l.StartsWith("<- 0x0083 message " + Robot + " -> " + to + ":"));
        }

        [Fact]
        public void FriendMessagesGetTheirAnswers()
        {
            using (var db = new Database()) db.Conn.Execute("delete from [Card]");
            Database.ImportCards("K1----3\r\nK2----50", 0, 1);
            var user = Database.GetOrCreateUser(40002);
            user.Money = 12.5m;
            Database.SaveUser(user);
            var config = Settings();
            config.faq += "\nok=OK\n网址=http://x/?id=5";
            WithRobot(config, (form, client) =>
            {
                server.PushMessage(40002, 0, "价格");
                Answered("<- 0x0083 message 40001 -> 40002: 十元");
                server.PushMessage(40002, 0, "ok");
                Answered("<- 0x0083 message 40001 -> 40002: OK");
                server.PushMessage(40002, 0, "网址");
                Answered("<- 0x0083 message 40001 -> 40002: http://x/?id=5");
                server.PushMessage(40002, 0, "余额");
                Answered("<- 0x0083 message 40001 -> 40002: 余额12.5");
                server.PushMessage(40002, 0, "查号K1----3");
                Answered("<- 0x0083 message 40001 -> 40002: 有货3");
                server.PushMessage(40002, 0, "查号K9");
                Answered("<- 0x0083 message 40001 -> 40002: 无此卡");
                server.PushMessage(40002, 0, "提号K2----50");
                Answered("<- 0x0083 message 40001 -> 40002: 余额不足差37.5");
                server.PushMessage(40002, 0, "提号K1----3");
                Answered("<- 0x0083 message 40001 -> 40002: 卡密K1----3");
                server.PushMessage(40002, 0, "提号K1----3");
                Assert.True(Ui.WaitFor(() => server.Log.Count(l => l == "<- 0x0083 message 40001 -> 40002: 无此卡") == 2, 5));
                server.PushMessage(40002, 0, "你好");
                Answered("<- 0x0083 message 40001 -> 40002: 默认回复");
            });
            Assert.Equal(9.5m, Database.GetOrCreateUser(40002).Money);
            Assert.Equal(40002, Database.GetCard("K1----3").QQ);
            Assert.Null(Database.GetCard("K2----50").QQ);
        }

        [Fact]
        public void AdminCommandsComeOnlyFromAdmins()
        {
            using (var db = new Database()) db.Conn.Execute("delete from [User]");
            WithRobot(Settings(), (form, client) =>
            {
                server.PushMessage(Admin, 0, "/m 40004=20");
                Answered("<- 0x0083 message 40001 -> 40009: 已给账户充值，当前余额20RMB");
                server.PushMessage(Admin, 0, "/m 40004");
                Answered("<- 0x0083 message 40001 -> 40009: QQ号40004的账户余额为20RMB");
                server.PushMessage(Admin, 0, "/signature=机器人在线");
                Answered("<- 0x0067 signature 40001: 机器人在线");
                Answered("<- 0x0083 message 40001 -> 40009: 修改签名成功");
                server.PushMessage(Admin, 0, "/xyz");
                Answered("<- 0x0083 message 40001 -> 40009: 对不起，没有指令：xyz");
                server.PushMessage(Admin, 0, "/");
                Assert.True(Ui.WaitFor(() => server.Log.Any(l => l.StartsWith("<- 0x0083 message 40001 -> 40009: 指令列表"))));
                server.PushMessage(40005, 0, "/m 40005=20");
                Answered("<- 0x0083 message 40001 -> 40005: 默认回复");
            });
            Assert.Equal(0m, Database.GetOrCreateUser(40005).Money);
        }

        [Fact]
        public void TempDiscussionAndGroupMessagesAreAnsweredWhereTheyCameFrom()
        {
            WithRobot(Settings(), (form, client) =>
            {
                server.PushMessage(40006, 50001, "价格");
                Answered("<- 0x0083 message 40001 -> 40006: 十元");
                server.PushGroupMessage(60001, 40007, "价格", true);
                Answered("<- 0x0002 discussion message 40001 -> 60001: 十元");
                server.PushGroupMessage(70001, 40007, "价格", false);
                Answered("<- 0x0002 group message 40001 -> 70001: 十元");
                server.PushGroupMessage(70001, Robot, "价格", false);
                server.PushGroupMessage(70001, 40007, "没有答案的话", false);
                server.PushMessage(40012, 50001, "价格", DateTime.Now.AddHours(-1));
                Unanswered(40012);
                Ui.WaitFor(() => false, 1);
                Assert.Single(server.Log, l => l.StartsWith("<- 0x0002 group message"));
            });
        }

        [Fact]
        public void FloodControlWarnsThenBlacklistsAndAWhiteListAnswersOnlyItsMembers()
        {
            var config = Settings();
            config.WarnLimit = 2;
            config.BlackLimit = 3;
            WithRobot(config, (form, client) =>
            {
                for (int i = 0; i < 3; i++) server.PushMessage(40008, 0, "价格");
                Answered("<- 0x0083 message 40001 -> 40008: 请勿刷屏");
                server.PushMessage(40008, 0, "价格");
                Answered("<- 0x0083 message 40001 -> 40008: 已加入黑名单");
                server.PushMessage(40008, 0, "价格");
                Ui.WaitFor(() => false, 1);
                Assert.Equal(5, server.Log.Count(l => l.StartsWith("<- 0x0083 message 40001 -> 40008:")) + 1);
            });
            Assert.Contains(40008u, Database.GetSetting<ValdaRioConfig>(Program.ConfigKey).Black);

            config = Settings();
            config.IsBlack = false;
            config.Black = new List<uint> { 40010 };
            WithRobot(config, (form, client) =>
            {
                server.PushMessage(40010, 0, "价格");
                Answered("<- 0x0083 message 40001 -> 40010: 十元");
                server.PushMessage(40011, 0, "价格");
                Unanswered(40011);
            });
        }

        [Fact]
        public void TheFriendListFillsAndTheStatusChosenInTheMainWindowReachesTheServer()
        {
            WithRobot(Settings(), (form, client) =>
            {
                Assert.True(Ui.WaitFor(() => client.User.Friends.Any(f => f.QQ == 40013 && f.NickName == "好友")));
                var item = Ui.Get<ContextMenuStrip>(form, "trayMenu").Items.Cast<ToolStripItem>().First(i => i.Text == QQStatus.离开.ToString());
                item.PerformClick();
                Answered("<- 0x00EC status 40001: " + (byte)QQStatus.离开);
            });
        }

        [Fact]
        public void FriendRequestsAreAcceptedAndOnlyAdminsInvitesToGroups()
        {
            WithRobot(Settings(), (form, client) =>
            {
                server.Command("addreq 40020 路人 加个好友");
                Answered("<- 0x00A8 friend request 40001 <- 40020: answer 1");
                server.Command("invite 80001 " + Admin + " 进群");
                Answered("<- 0x0002 group invite 80001 40001: agreed");
                Assert.Contains(client.User.Clusters, c => c.ExternalId == 80001);
                server.Command("invite 80002 40021 进群");
                Ui.WaitFor(() => false, 1);
                Assert.DoesNotContain(server.Log, l => l.Contains("group invite 80002 40001"));
            });
        }

        [Fact]
        public void AQQPaymentCreditsThePayerAndIsStored()
        {
            using (var db = new Database()) { db.Conn.Execute("delete from [User]"); db.Conn.Execute("delete from [Trade]"); }
            var config = Settings();
            config.QQPaySuccessReply = "到账#充值金额#元，余额#余额#元";
            WithRobot(config, (form, client) =>
            {
                server.Command("pay 40022 12.50 ORD-1 转账");
                Answered("<- 0x0083 message 40001 -> 40022: 到账12.50元，余额12.50元");
                Assert.True(Ui.WaitFor(() => Ui.Get<ListView>(form, "messageList").Items.Cast<ListViewItem>().Any(i => i.SubItems[4].Text == "ORD-1")));
            });
            Assert.Equal(12.5m, Database.GetOrCreateUser(40022).Money);
            Assert.Equal(12.5m, Database.GetTrade("ORD-1").Amount);
        }

        [Fact]
        public void AnAlipayRechargeIsPolledUntilPaidAndLimited()
        {
            using (var db = new Database()) { db.Conn.Execute("delete from [User]"); db.Conn.Execute("delete from [Trade]"); }
            var config = Settings();
            config.AlipayStatus = true;
            config.CmdPay = "^充值(?<amount>\\d+)$";
            config.PayReply = "请扫码#二维码URL#";
            config.AlipayCreatedReply = "订单已创建";
            config.AlipaySuccessReply = "支付成功，余额#余额#";
            config.PayLimitReply = "未付款订单过多";
            config.TradeLimit = 2;
            config.QuerySleep = 1;
            config.QueryTimeout = 5;
            WithRobot(config, (form, client) =>
            {
                server.PushMessage(40023, 0, "充值30");
                Assert.True(Ui.WaitFor(() => Database.GetTrades().Any(t => t.QQ == 40023)));
                var order = Database.GetTrades().Single(t => t.QQ == 40023).TradeNo;
                Answered("<- 0x0083 message 40001 -> 40023: 请扫码https://qr.alipay.com/" + order);
                Answered("<- 0x0083 message 40001 -> 40023: 订单已创建");
                Assert.Equal(0m, Database.GetOrCreateUser(40023).Money);
                Assert.Equal("", Database.GetTrade(order).Status);

                Aop.Api.DefaultAopClient.MarkPaid(order);
                Answered("<- 0x0083 message 40001 -> 40023: 支付成功，余额30");
                Ui.WaitFor(() => false, 2);
                Assert.Equal(30m, Database.GetOrCreateUser(40023).Money);
                Assert.Single(server.Log, l => l.StartsWith("<- 0x0083 message 40001 -> 40023: 支付成功"));

                server.PushMessage(40023, 0, "充值10");
                Assert.True(Ui.WaitFor(() => Database.GetTrades().Count(t => t.QQ == 40023) == 2));
                server.PushMessage(40023, 0, "充值10");
                Answered("<- 0x0083 message 40001 -> 40023: 未付款订单过多");
            });
        }

        [Fact]
        public void TheFirstKeepAliveFindsTheLicenceEndedAndClosesTheMainWindow()
        {
            WithRobot(Settings(), (form, client) =>
            {
                // Closing asks first; the test answers no, so the process goes on.
                var asked = new List<string>();
                using (Ui.Answering(box =>
                {
                    if (box.GetType().Name != "MessageBoxForm") return;
                    asked.Add(Ui.Get<string>(box, "msgbox_text"));
                    box.DialogResult = DialogResult.Cancel;
                }))
                {
                    Assert.True(Ui.WaitFor(() => asked.Count > 0, 30));
                }
                Assert.Contains(server.Log, l => l.StartsWith("<- 0x0058 keep-alive 40001"));
                Assert.True(form.Visible);
            });
        }

        [Fact]
        public void UnansweredKeepAlivesLoseTheConnection()
        {
            var client = new QQClient(Settings()) { User = new QQUser(Robot, "secret") };
            LostConnectionQQEventArgs lost = null;
            client.LostConnection += (s, e) => lost = e;
            client.Login(new IPEndPoint(IPAddress.Loopback, 8000));
            Assert.True(Ui.WaitFor(() => client.User.LoginStatus == LoginStatus.Login));
            server.Command("mute");
            Assert.True(Ui.WaitFor(() => lost != null, 35));
            Assert.Contains(server.Log, l => l.StartsWith("<- 0x0058 keep-alive 40001, not answered"));
            Assert.False(client.Logout());
        }

        [Fact]
        public void TheAdminsAreMailedAtLoginAndWhenTheConnectionIsLostAndTheProgramEnds()
        {
            var config = Settings();
            config.Protocol = "Udp";
            config.Servers = "127.0.0.1";
            config.EmailAccount = "robot@localhost";
            config.EmailPassword = "secret";
            config.SSL = false;
            config.AdminEmails = "admin@localhost";
            Database.SaveSetting(config, Program.ConfigKey, true);
            Database.SaveAccounts(new List<Dapper.Account>());
            using (var mail = new SmtpSink(25))
            {
                var md5 = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("secret")).ToHex("");
                var start = new ProcessStartInfo("mono", typeof(Program).Assembly.Location + " " + Robot + " " + md5) { UseShellExecute = false };
                start.EnvironmentVariables["MONO_IOMAP"] = "all";
                using (var program = Process.Start(start))
                {
                    try
                    {
                        Assert.True(Ui.WaitFor(() => server.Online.Contains(Robot), 20));
                        Assert.True(Ui.WaitFor(() => mail.Mails.Length == 1, 10));
                        server.Command("kick 在别处登录");
                        Assert.True(program.WaitForExit(10000));
                        Assert.Equal(0, program.ExitCode);
                    }
                    finally
                    {
                        if (!program.HasExited) program.Kill();
                    }
                }
                Ui.WaitFor(() => mail.Mails.Length == 2, 5);
                Assert.Equal(new[] { "admin@localhost", "admin@localhost" }, mail.Mails.Select(m => m.To.Single()));
                Assert.Equal("发送成功", Email.Send("smtp.localhost|25|false|robot@localhost|secret", "admin@localhost", "s", "b").Result);
                Assert.Equal(3, mail.Mails.Length);
            }
            // With no mail server there, each way of sending says it failed.
            Assert.Equal("发送失败", Email.Send(config.EmailAccount, config.EmailPassword, false, "", "admin@localhost", "s", "b"));
            Assert.Equal("发送失败", Email.Send("smtp.localhost|25|false|robot@localhost|secret", "admin@localhost", "s", "b").Result);
        }
    }
}
