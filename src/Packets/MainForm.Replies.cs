/*
 * Turns incoming QQ messages and payment notices into bot replies and account changes. Message
 * handling runs on the form's UI thread: it builds a reply from admin commands, the FAQ table,
 * balance and card commands or an Alipay pay command. It then passes that reply through flood
 * control and sends it if anything is left. Payment notices are also moved onto the UI thread,
 * where they credit the user, record the trade and refresh the trade and user lists. User
 * balances, cards and trades are read and written through Database, while flood records and the
 * FAQ cache live on the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using Aop.Api;
using Aop.Api.Request;
using Aop.Api.Response;
using ValdaRio.Framework;
using ValdaRio.Framework.SDK;
using ValdaRio.Framework.Utils;

namespace Packets
{
    internal sealed partial class MainForm : Form
    {
        private void OnNormalMessageReceived(object sender, ReceiveNormalIMQQEventArgs e)
        {
            string reply = null;
            // The scope carries the sender, the arguments and the form across the thread hop. When
            // called off the UI thread, state.HandleMessageOnUiThread is posted with BeginInvoke,
            // so the event thread does not wait for the reply to be built.
            MainForm.ReceiveScope state = new MainForm.ReceiveScope();
            state.sender = sender;
            state.eventArgs = e;
            state.owner = this;
            if (this.InvokeRequired)
            {
                ThreadStart callback = new ThreadStart(state.HandleMessageOnUiThread);
                IAsyncResult result = this.BeginInvoke(callback);
            }
            else
            {
                try
                {
                    this.AppendLog("QQ‘{0}’向本机器人发送信息“{1}”", new object[] { state.eventArgs.QQ, state.eventArgs.Message });
                    // An externalId of 0 marks a private message, so BuildReply may fall back to
                    // DefaultReply for it.
                    reply = this.BuildReply(0u, state.eventArgs.QQ, state.eventArgs.Message.Trim());
                    this.ApplyFloodControl(state.eventArgs.QQ, ref reply);
                    if (!string.IsNullOrWhiteSpace(reply))
                    {
                        this.qqClient.SendMessage(state.eventArgs.QQ, reply, null, false);
                        this.AppendLog("机器人回复QQ‘{0}’信息“{1}”", new object[] { state.eventArgs.QQ, reply });
                        // Cancel is set only when a reply was actually sent; a null or blank reply
                        // leaves the event untouched.
                        state.eventArgs.Cancel = true;
                    }
                }
                catch (Exception ex)
                {
                    // Errors from reply building, such as an OverflowException from long.Parse on
                    // a very long QQ number, stop here and are only logged.
                    this.AppendLog("{0}{1}{2}", new object[] { "收到QQ信息发生异常：", ex.Message, ex.StackTrace });
                }
            }
        }

        private void OnPaymentReceived(object sender, QQPayEventArgs e)
        {
            // The notice comes on the connection's thread; the lists are the UI thread's.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ThreadStart(() => OnPaymentReceived(sender, e)));
                return;
            }
            Dapper.Trade trade = new Dapper.Trade
            {
                Amount = e.Fee,
                Info = e.Intro,
                Status = "自动支付",
                TradeNo = e.Id,
                TradeTime = DateTime.Now,
                Type = "消费",
                UserId = e.QQ.ToString(),
                UserName = e.QQ.ToString()
            };
            // The balance is credited before the trade row is written, and both happen before the
            // confirmation message is sent.
            Dapper.User user = Database.GetOrCreateUser(e.QQ);
            user.Money += trade.Amount;
            Database.SaveUser(user);
            Database.SaveTrade(trade);
            string text = this.qqClient.Config.QQPaySuccessReply
                .Replace("#充值金额#", e.Fee.ToString()).Replace("#余额#", user.Money.ToString());
            this.qqClient.SendMessage(e.QQ, text, null, false);
            // Both lists are reloaded because the new trade and the changed balance are otherwise
            // not visible in the form.
            this.ReloadTrades(1);
            this.LoadUsers(1);
        }

        private void ApplyFloodControl(uint qq, ref string reply)
        {
            if (string.IsNullOrWhiteSpace(reply))
            {
                return;
            }
            // Admins skip every check and always keep their reply.
            if (this.qqClient.Config.AdminQQs.Contains(qq))
            {
                return;
            }
            if (this.qqClient.Config.IsBlack)
            {
                if (this.qqClient.Config.Black.Contains(qq))
                {
                    reply = null;
                }
                else
                {
                    // Expired records are pruned first, and the new message is recorded before
                    // counting, so num includes the current message. With WarnLimit 3 and
                    // BlackLimit 5, the fourth message inside the window gets WarnMsg and the
                    // sixth gets the QQ blacklisted with BlackMsg.
                    this.floodRecords.RemoveAll(IsExpired);
                    this.floodRecords.Add(new MainForm.FloodRecord
                    {
                        QQ = qq,
                        Time = DateTime.Now
                    });
                    int num = (from o in this.floodRecords
                               where o.QQ == qq
                               select o).Count<MainForm.FloodRecord>();
                    if (num > this.qqClient.Config.BlackLimit)
                    {
                        this.qqClient.Config.Black.Add(qq);
                        // The new blacklist entry is saved with the whole config at once, so it
                        // outlasts a restart.
                        Database.SaveSetting(this.qqClient.Config, "config", true);
                        reply = this.qqClient.Config.BlackMsg;
                    }
                    else if (num > this.qqClient.Config.WarnLimit)
                    {
                        reply = this.qqClient.Config.WarnMsg;
                    }
                }
            }
            else if (!this.qqClient.Config.Black.Contains(qq))
            {
                reply = null;
            }
            // This logs every suppressed reply, including ones suppressed by the inverted list
            // when IsBlack is off.
            if (reply == null)
            {
                this.AppendLog("QQ‘{0}’触发了黑名单", new object[] { qq });
            }
        }

        private string BuildReply(uint externalId, uint qq, string message)
        {
            // Messages containing this text get no reply at all, before any admin or FAQ handling.
            if (message.Contains("buy 消费"))
            {
                return null;
            }
            string text = string.Empty;
            Match match = null;
            if (this.qqClient.Config.AdminQQs.Contains(qq))
            {
                if (message.StartsWith("/"))
                {
                    if (message == "/")
                    {
                        return "指令列表：\r\n";
                    }
                    // For example, "/m 12345=10.5" adds 10.5 to user 12345, creating the user if
                    // needed, and reports the new balance.
                    match = Regex.Match(message, "^/m (?<qq>\\d+)=(?<money>\\d+(\\.\\d+)?)$");
                    if (match.Success)
                    {
                        decimal d2 = 100m;
                        if (!decimal.TryParse(match.Groups["money"].Value, out d2))
                        {
                            return "资金格式错误";
                        }
                        Dapper.User user = Database.GetOrCreateUser(long.Parse(match.Groups["qq"].Value));
                        user.Money += d2;
                        Database.SaveUser(user);
                        return $"已给账户充值，当前余额{user.Money}RMB";
                    }
                    else
                    {
                        match = Regex.Match(message, "^/m (?<qq>\\d+)$");
                        if (match.Success)
                        {
                            Dapper.User user2 = Database.GetOrCreateUser(long.Parse(match.Groups["qq"].Value));
                            return $"QQ号{user2.QQ}的账户余额为{user2.Money}RMB";
                        }
                        match = Regex.Match(message, "^/signature=(?<signature>.+)$");
                        if (match.Success)
                        {
                            bool flag = this.qqClient.ModifySignature(match.Groups["signature"].Value.Trim());
                            return flag ? "修改签名成功" : "修改签名失败";
                        }
                        // Any other admin message starting with "/" ends here, so unknown admin
                        // commands never fall through to the FAQ or shop commands.
                        match = Regex.Match(message, "^\\/(?<other>.+)$");
                        if (match.Success)
                        {
                            return "对不起，没有指令：" + match.Groups["other"].Value.Trim();
                        }
                    }
                }
            }
            // The FAQ table is parsed only once per form. Later edits to Config.faq are not seen
            // while faqCache is set.
            if (this.faqCache == null)
            {
                this.faqCache = new Dictionary<string, string>();
                string faq = this.qqClient.Config.faq;
                char[] separator = new char[]
                {
                    '\n'
                };
                (from o in faq.Split(separator, StringSplitOptions.RemoveEmptyEntries)
                 select o.Split(new char[]
                 {
                         '='
                 }, 2, StringSplitOptions.RemoveEmptyEntries) into o
                 where o.Length > 1
                 select o).ToList<string[]>().ForEach(delegate (string[] o)
                 {
                     // Each line is split at its first '=' only, so "a=b=c" maps "a" to "b=c".
                     // Lines without '=' are dropped, and a repeated key keeps its last value.
                     this.faqCache[o[0]] = o[1];
                 });
            }
            // FAQ entries need an exact, whole-message match and take priority over the balance,
            // card and pay commands.
            if (this.faqCache.ContainsKey(message))
            {
                return this.faqCache[message];
            }
            if (message == this.qqClient.Config.CmdQueryMoney)
            {
                Dapper.User user3 = Database.GetOrCreateUser(qq);
                return this.qqClient.Config.QueryMoneyReply.Replace("#余额#", user3.Money.ToString());
            }
            // The CmdQueryCard pattern comes from the config and is expected to capture a group
            // named cardno.
            match = Regex.Match(message, this.qqClient.Config.CmdQueryCard);
            if (match.Success)
            {
                Dapper.Card card = Database.GetCard(match.Groups["cardno"].Value.Trim());
                if (card != null)
                {
                    Dapper.User user4 = Database.GetOrCreateUser(qq);
                    // The difference placeholder is the card amount minus the balance, so it goes
                    // negative when the user can already afford the card.
                    return this.qqClient.Config.ExistsReply.Replace("#卡内金额#", card.Amount.ToString()).Replace("#余额#", user4.Money.ToString())
                            .Replace("#差额#", (card.Amount - user4.Money).ToString())
                            .Replace("#QQ#", qq.ToString());
                }
                return this.qqClient.Config.NotExistsReply;
            }
            else
            {
                match = Regex.Match(message, this.qqClient.Config.CmdPayCard);
                if (match.Success)
                {
                    Dapper.Card card2 = Database.GetCard(match.Groups["cardno"].Value.Trim());
                    // A card that has its buyer is sold, and is not sold again.
                    if (card2 == null || card2.QQ != null)
                    {
                        return this.qqClient.Config.NotExistsReply;
                    }
                    Dapper.User user5 = Database.GetOrCreateUser(qq);
                    if (user5.Money < card2.Amount)
                    {
                        return this.qqClient.Config.NoMoneyReply
                            .Replace("#卡内金额#", card2.Amount.ToString()).Replace("#余额#", user5.Money.ToString())
                            .Replace("#差额#", (card2.Amount - user5.Money).ToString());
                    }
                    // The balance is debited and saved before the card is marked sold, and the
                    // buyer's QQ on the card stops a second sale.
                    user5.Money -= card2.Amount;
                    Database.SaveUser(user5);
                    card2.QQ = qq;
                    card2.Time = DateTime.Now;
                    Database.UpdateCard(card2);
                    string text2 = this.qqClient.Config.QQTradeSuccessReply
                        .Replace("#卡内金额#", card2.Amount.ToString()).Replace("#余额#", user5.Money.ToString())
                        .Replace("#卡密#", card2.Private);
                    // The card text is mailed to the buyer's QQ mailbox whether or not a temp
                    // message is also sent.
                    ValdaRio.Framework.Utils.Email.Send(this.qqClient.Config.EmailAccount,
                        this.qqClient.Config.EmailPassword, this.qqClient.Config.SSL, this.qqClient.Config.EmailName, qq + "@qq.com", text2, text2, null);
                    this.AppendLog("已向QQ‘{0}’发送购买成功邮件“{1}”", new object[] { qq, text2 });
                    // Above 10000 the externalId is used as the target of a temp message carrying
                    // the card text. The caller then gets QunTradeSuccessReply instead of the text
                    // with the card secret.
                    if (externalId > 10000u)
                    {
                        this.AppendLog("已向QQ‘{1}’的私聊‘{0}’发送购买成功邮件“{2}”", new object[]
                        {
                                externalId,
                                qq,
                                text2
                        });
                        this.qqClient.SendTempMessage(externalId, qq, text2, null);
                        return this.qqClient.Config.QunTradeSuccessReply;
                    }
                    return text2;
                }
                else
                {
                    if (this.qqClient.Config.AlipayStatus)
                    {
                        match = Regex.Match(message, this.qqClient.Config.CmdPay);
                        if (match.Success)
                        {
                            // Pay requests stop once the user's recent trade count reaches
                            // TradeLimit.
                            if (Database.CountRecentTrades(qq) >= this.qqClient.Config.TradeLimit)
                            {
                                return this.qqClient.Config.PayLimitReply;
                            }
                            string uRL = "";
                            Dapper.Trade trade = new Dapper.Trade
                            {
                                Type = "充值",
                                TradeTime = DateTime.Now,
                                Amount = decimal.Parse(match.Groups["amount"].Value),
                                Info = "用户向其账户充值了RMB￥",
                                Status = ""
                            };
                            // Random.Next(1000, 9999) yields 1000 through 9998, so four digits are
                            // appended to the timestamp.
                            trade.TradeNo = DateTime.Now.ToString("yyyyMMddHHmmsss") + new Random().Next(1000, 9999);
                            trade.ExternalId = externalId;
                            trade.QQ = qq;
                            Dapper.Trade trade2 = trade;
                            IAopClient aopClient = new DefaultAopClient(this.qqClient.Config.serverUrl, this.qqClient.Config.appId, this.qqClient.Config.privateKeyPem);
                            AlipayTradePrecreateRequest alipayTradePrecreateRequest = new AlipayTradePrecreateRequest();
                            alipayTradePrecreateRequest.BizContent = ValdaRio.Framework.Utils.JSON.Serialize(new
                            {
                                out_trade_no = trade2.TradeNo,
                                total_amount = trade2.Amount,
                                body = "用户向其账户充值了RMB￥" + trade2.Amount.ToString("0.00"),
                                timeout_express = this.qqClient.Config.QueryTimeout.ToString() + "m"
                            });
                            AlipayTradePrecreateResponse alipayTradePrecreateResponse = aopClient.Execute<AlipayTradePrecreateResponse>(alipayTradePrecreateRequest);
                            // Only response code "10000" counts as success. The trade is saved and
                            // tracked only then, so a failed precreate leaves no record.
                            if (alipayTradePrecreateResponse.Code == "10000")
                            {
                                uRL = alipayTradePrecreateResponse.QrCode;
                                Database.SaveTrade(trade2);
                                this.trades.Add(trade2);
                                return this.qqClient.Config.PayReply.Replace("#二维码URL#", uRL).Replace("#二维码UrlEncode#", HttpUtility.UrlEncode(uRL))
                                    .Replace("#充值金额#", trade2.Amount.ToString("0.00"));
                            }
                            return "服务器通讯失败";
                        }
                    }
                    // text is still empty here, so private messages get DefaultReply and other
                    // messages get an empty reply, which the sender skips.
                    if (externalId == 0u)
                    {
                        if (string.IsNullOrEmpty(text))
                        {
                            text = this.qqClient.Config.DefaultReply;
                        }
                    }
                    return text;
                }
            }
        }
    }
}
