using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using Packets;
using Xunit;

namespace Back.Tests
{
    public class DatabaseTests
    {
        static void Clear(string table)
        {
            using (var db = new Database()) db.Conn.Execute("delete from [" + table + "]");
        }

        [Fact]
        public void SettingIsSavedUnderItsKeyAndReadBack()
        {
            var config = Database.GetSetting<ValdaRioConfig>("test-config");
            config.faq = "问\r\n答";
            Database.SaveSetting(config, "test-config", true);
            config.WarnLimit = 7;
            Database.SaveSetting(config, "test-config", true);

            var read = Database.GetSetting<ValdaRioConfig>("test-config");
            Assert.Equal("问\r\n答", read.faq);
            Assert.Equal(7, read.WarnLimit);
            Assert.NotNull(Database.GetSetting<List<Account>>("no-such-key"));
        }

        [Fact]
        public void AccountsAreSavedAndRead()
        {
            var time = new DateTime(2026, 1, 2, 3, 4, 5);
            Database.SaveAccounts(new List<Account> { new Account { QQ = 123456, Password = "pw", LoginStatus = "在线", AutoLogin = true, LastTime = time } });

            var account = Database.GetAccounts().Single();
            Assert.Equal(123456, account.QQ);
            Assert.Equal("pw", account.Password);
            Assert.True(account.AutoLogin);
            Assert.Equal(time, account.LastTime);
        }

        [Fact]
        public void UserIsCreatedOnFirstUseAndItsBalanceSaved()
        {
            Clear("User");
            var user = Database.GetOrCreateUser(700001);
            Assert.True(user.Id > 0);
            user.Money = 12.5m;
            Database.SaveUser(user);

            var again = Database.GetOrCreateUser(700001);
            Assert.Equal(user.Id, again.Id);
            Assert.Equal(12.5m, again.Money);
            Assert.NotEqual(user.Id, Database.GetOrCreateUser(700002).Id);
        }

        [Fact]
        public void CardsAreImportedLookedUpUpdatedAndDeleted()
        {
            Clear("Card");
            var cards = Database.ImportCards("A1----pass1----￥10\r\n\r\nA2----pass2----2.5\n", 0, 2);

            Assert.Equal(new[] { "A1", "A2" }, cards.Select(c => c.Public));
            Assert.Equal(2, cards.Select(c => c.Id).Distinct().Count());
            var card = Database.GetCard("A1----pass1----￥10");
            Assert.Equal(10m, card.Amount);
            Assert.Null(card.QQ);

            card.QQ = 700003;
            card.Time = DateTime.Now;
            Database.UpdateCard(card);
            Assert.Equal(700003, Database.GetCard("A1----pass1----￥10").QQ);

            Assert.Equal(2, Database.DeleteCards(cards.Select(c => c.Id).ToList()));
            Assert.Null(Database.GetCard("A2----pass2----2.5"));
        }

        [Fact]
        public void ACardLineWithoutItsAmountFieldIsRefused()
        {
            Assert.ThrowsAny<Exception>(() => Database.ImportCards("only-one-field", 0, 1));
        }

        [Fact]
        public void TradeIsSavedThenUpdatedAndRecentOnesCounted()
        {
            Clear("Trade");
            var trade = new Trade { Type = "支付宝", TradeNo = "T-1", QQ = 700004, Amount = 30m, TradeTime = DateTime.Now, Status = "WAIT_BUYER_PAY" };
            Database.SaveTrade(trade);
            Assert.True(trade.Id > 0);
            trade.Status = "TRADE_SUCCESS";
            Database.SaveTrade(trade);
            Database.SaveTrade(new Trade { TradeNo = "T-0", QQ = 700004, TradeTime = DateTime.Now.AddDays(-2) });

            Assert.Equal("TRADE_SUCCESS", Database.GetTrade("T-1").Status);
            Assert.Equal(2, Database.GetTrades().Count);
            Assert.Equal(1, Database.CountRecentTrades(700004));
        }

        [Fact]
        public void APageOfRowsComesWithItsPageCount()
        {
            Clear("User");
            for (int qq = 800001; qq <= 800005; qq++) Database.GetOrCreateUser(qq);
            Database.GetOrCreateUser(900001);

            long count = 0;
            var page = Database.QueryPage<User>(ref count, "[QQ]<900000", 2, 2, "QQ", "ASC");
            Assert.Equal(5, count);
            Assert.Equal(new long[] { 800003, 800004 }, page.Select(u => u.QQ));
            Assert.Equal(3, Database.CalculatePageCount(count, 2));
            Assert.Equal(0, Database.CalculatePageCount(0, 2));

            count = 0;
            Database.QueryPage<User>(ref count, null, 1, 10, "Id", "DESC");
            Assert.Equal(6, count);
        }
    }
}
