using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Dapper;
using Packets;
using Stubs;
using ValdaRio.Framework;
using ValdaRio.Framework.Entities;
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
            Database.SaveSetting(config, Program.SpecifyProtocol, true);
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
            WithRobot(Settings(), (form, client) =>
            {
                server.PushMessage(40002, 0, "价格");
                Answered("<- 0x0083 message 40001 -> 40002: 十元");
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
            Assert.Contains(40008u, Database.GetSetting<ValdaRioConfig>(Program.SpecifyProtocol).Black);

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
    }
}
