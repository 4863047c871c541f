using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dapper;
using Packets;
using ValdaRio.Framework;
using Xunit;

namespace Back.Tests
{
    /// <summary>
    /// The main window over the database, as Program opens it after a login (here with no
    /// connection behind the client).
    /// </summary>
    public class MainFormTests
    {
        static void Clear(string table)
        {
            using (var db = new Database()) db.Conn.Execute("delete from [" + table + "]");
        }

        static void WithMainForm(Action<MainForm, QQClient> test)
        {
            Ui.Run(() =>
            {
                var client = new QQClient(Database.GetSetting<ValdaRioConfig>(Program.ConfigKey)) { User = new QQUser(30001, "secret") };
                var form = new MainForm(client);
                try
                {
                    form.Show();
                    test(form, client);
                }
                finally
                {
                    // Closing the main window ends the process, so the tests put it away.
                    form.Dispose();
                }
            });
        }

        static string[] Column(ListView list, int column)
        {
            return list.Items.Cast<ListViewItem>().Select(i => i.SubItems[column].Text).ToArray();
        }

        static void Click(object form, string handler, int column)
        {
            form.GetType().GetMethod(handler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(form, new object[] { null, new ColumnClickEventArgs(column) });
        }

        [Fact]
        public void TheMainWindowOpensWithItsListsLoadedFromTheDatabase()
        {
            Clear("Trade"); Clear("Card"); Clear("User");
            Database.SaveTrade(new Trade { TradeNo = "T-9", QQ = 30002, Amount = 5, TradeTime = DateTime.Now, Status = "自动支付" });
            Database.ImportCards("C9----1", 0, 1);
            Database.GetOrCreateUser(30003);
            WithMainForm((form, client) =>
            {
                Assert.Equal(new[] { "T-9" }, Column(Ui.Get<ListView>(form, "messageList"), 4));
                Assert.Equal(new[] { "C9" }, Column(Ui.Get<ListView>(form, "cardListView"), 1));
                Assert.Equal(new[] { "30003" }, Column(Ui.Get<ListView>(form, "adminList"), 1));
                Assert.NotNull(Ui.Get<NotifyIcon>(form, "trayIcon").Icon);
                Assert.Contains(Enum.GetNames(typeof(QQStatus)).First(), Ui.Get<ContextMenuStrip>(form, "trayMenu").Items.Cast<ToolStripItem>().Select(i => i.Text));
            });
        }

        [Fact]
        public void ListsPageSortAndSearch()
        {
            Clear("Trade"); Clear("Card"); Clear("User");
            for (int i = 1; i <= 12; i++)
            {
                Database.SaveTrade(new Trade { TradeNo = "T-" + i, QQ = 30000 + i, Amount = i, TradeTime = DateTime.Now, Status = "自动支付" });
                Database.GetOrCreateUser(30000 + i);
            }
            Database.ImportCards("A----3\r\nB----1\r\nC----2", 0, 1);
            WithMainForm((form, client) =>
            {
                Ui.Get<TabControl>(form, "mainTabs").SelectedTab = Ui.Get<TabPage>(form, "contactTab");
                var trades = Ui.Get<ListView>(form, "messageList");
                var tradePages = Ui.Get<ComboBox>(form, "targetCombo");
                Assert.Equal(2, tradePages.Items.Count);
                Assert.Equal(10, trades.Items.Count);
                tradePages.SelectedIndex = 1;
                Assert.Equal(2, trades.Items.Count);
                var users = Ui.Get<ComboBox>(form, "adminCombo");
                Assert.Equal(2, users.Items.Count);
                users.SelectedIndex = 1;
                Assert.Equal(2, Ui.Get<ListView>(form, "adminList").Items.Count);

                Click(form, "OnTradeColumnClick", 9);
                Assert.Equal("12", Column(trades, 9).First());
                Click(form, "OnTradeColumnClick", 9);
                Assert.Equal("1", Column(trades, 9).First());
                var cards = Ui.Get<ListView>(form, "cardListView");
                Click(form, "OnCardColumnClick", 1);
                Click(form, "OnCardColumnClick", 1);
                Assert.Equal(new[] { "A", "B", "C" }, Column(cards, 1));

                Ui.Get<ComboBox>(form, "accountCombo").SelectedIndex = 1;
                var search = Ui.Get<TextBox>(form, "messageBox");
                search.Text = "T-1";
                Ui.Get<Button>(form, "sendButton").PerformClick();
                Assert.Equal(new[] { "T-1", "T-10", "T-11", "T-12" }, Column(trades, 4).OrderBy(t => t));
                search.Text = "";
                var said = Ui.AnswerMessageBoxes(DialogResult.OK, () => Ui.Get<Button>(form, "sendButton").PerformClick());
                Assert.Single(said);
                Ui.Get<TabControl>(form, "mainTabs").SelectedTab = Ui.Get<TabPage>(form, "groupTab");
                Ui.Get<TextBox>(form, "groupMessageBox").Text = "";
                Assert.NotEmpty(Ui.AnswerMessageBoxes(DialogResult.OK, () => Ui.Get<Button>(form, "groupSendButton").PerformClick()));
            });
        }

        [Fact]
        public void CardsAreImportedRepricedCopiedAndDeleted()
        {
            Clear("Card");
            WithMainForm((form, client) =>
            {
                Ui.Get<TabControl>(form, "mainTabs").SelectedTab = Ui.Get<TabPage>(form, "groupTab");
                var cards = Ui.Get<ListView>(form, "cardListView");
                Clipboard.SetText("K1----5\r\nK2----8");
                using (Ui.Answering(f =>
                {
                    if (!(f is PickerForm)) return;
                    Ui.Get<ComboBox>(f, "userColumnComboBox").SelectedIndex = 0;
                    Ui.Get<ComboBox>(f, "passwordColumnComboBox").SelectedIndex = 1;
                    Ui.Get<Button>(f, "importButton").PerformClick();
                }))
                {
                    Ui.Get<ToolStripMenuItem>(form, "listCopyItem").PerformClick();
                }
                Assert.Equal(new[] { "K1", "K2" }, Column(cards, 1).OrderBy(c => c));

                foreach (ListViewItem item in cards.Items) item.Selected = true;
                using (Ui.Answering(f =>
                {
                    if (!(f is AmountDialog)) return;
                    ((AmountDialog)f).AmountUpDown.Value = 9.5m;
                    f.DialogResult = DialogResult.OK;
                }))
                {
                    Ui.Get<ToolStripMenuItem>(form, "listRefreshItem").PerformClick();
                }
                Assert.Equal(9.5m, Database.GetCard("K1----5").Amount);
                Assert.Equal(new[] { "9.5", "9.5" }, Column(cards, 4).Select(a => decimal.Parse(a).ToString()));

                Ui.Get<ToolStripMenuItem>(form, "listDeleteItem").PerformClick();
                Assert.Contains("K2----8", Clipboard.GetText());

                var asked = Ui.AnswerMessageBoxes(DialogResult.OK, () => Ui.Get<ToolStripMenuItem>(form, "listDetailItem").PerformClick());
                Assert.Single(asked);
                Assert.Empty(cards.Items);
                Assert.Null(Database.GetCard("K1----5"));
            });
        }

        [Fact]
        public void TheSettingsDialogSavesTheFaqAndRepliesAndTheRobotUsesThem()
        {
            WithMainForm((form, client) =>
            {
                var buildReply = typeof(MainForm).GetMethod("BuildReply", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                buildReply.Invoke(form, new object[] { 0u, 30009u, "hello" });
                using (Ui.Answering(f =>
                {
                    if (!(f is SettingsForm)) return;
                    var config = (ValdaRioConfig)f.Controls.OfType<PropertyGrid>().Single().SelectedObject;
                    config.faq = "价格=十元\nhello=你好";
                    config.CmdQueryCard = "^查号(?<cardno>.+)$";
                    config.CmdPayCard = "^提号(?<cardno>.+)$";
                    config.DefaultReply = "请发送“价格”";
                    f.Close();
                }))
                {
                    Ui.Get<ToolStripMenuItem>(form, "adminMenuItem").PerformClick();
                }
                Assert.Equal("你好", buildReply.Invoke(form, new object[] { 0u, 30009u, "hello" }));
                Assert.Equal("请发送“价格”", buildReply.Invoke(form, new object[] { 0u, 30009u, "在吗" }));
            });
            var saved = Database.GetSetting<ValdaRioConfig>(Program.ConfigKey);
            Assert.Equal("价格=十元\nhello=你好", saved.faq);
            Assert.Equal("请发送“价格”", saved.DefaultReply);
        }

        [Fact]
        public void TheCurrentAccountIsMarkedForAutoLogin()
        {
            Database.SaveAccounts(new List<Account> { new Account { QQ = 30001, LastTime = DateTime.Now }, new Account { QQ = 30005, LastTime = DateTime.Now } });
            WithMainForm((form, client) =>
            {
                Assert.NotEmpty(Ui.AnswerMessageBoxes(DialogResult.OK, () => Ui.Get<ToolStripMenuItem>(form, "trayLogoutItem").PerformClick()));
            });
            Assert.Equal(new long[] { 30001 }, Database.GetAccounts().Where(a => a.AutoLogin).Select(a => a.QQ));
        }

        [Fact]
        public void TheTrayRestoresTheHiddenWindow()
        {
            WithMainForm((form, client) =>
            {
                // Minimising needs a window manager to tell the window it is minimised; the
                // state it leaves is the window hidden and the tray icon shown.
                var tray = Ui.Get<NotifyIcon>(form, "trayIcon");
                form.Hide();
                tray.Visible = true;
                Ui.Get<ToolStripMenuItem>(form, "trayShowItem").PerformClick();
                Assert.True(form.Visible);
                Assert.Equal(FormWindowState.Normal, form.WindowState);
                Assert.False(tray.Visible);
                Assert.True(form.ShowInTaskbar);
            });
        }
    }
}
