using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using ValdaRio.Framework;
using ValdaRio.Framework.Entities;
using ValdaRio.Framework.SDK;
using ValdaRio.Framework.Utils;

namespace Packets
{
	/// <summary>
	/// The trades and cards lists, built like the users list of MainForm.CardSearchAndUsers.cs: a page of rows
	/// from the database, a combo box of page numbers, sorting by the clicked column (a second
	/// click reverses it) and a search; plus the log switch and the closures the handlers run on
	/// the UI thread.
	/// </summary>
	internal sealed partial class MainForm
	{
		const int PageSize = 10;

		/// <summary>
		/// The trades list's columns, in the order of the row's sub-items.
		/// </summary>
		static readonly string[] TradeColumns = { "Id", "Type", "TradeTime", "Info", "TradeNo", "ExternalId", "QQ", "UserName", "UserId", "Amount", "Status" };

		/// <summary>
		/// The columns the trades search looks in, by the search field chosen; the first searches
		/// nothing and lists every trade, the last is a day.
		/// </summary>
		static readonly string[] TradeSearchColumns = { null, "TradeNo", "QQ", "Type", "Status", "Info", "UserName", "UserId", "TradeTime" };

		static readonly string[] CardColumns = { "Id", "Public", "Private", "QQ", "Amount", "Time" };

		static Func<Dapper.Account, DateTime> accountDateSelector;

		static Predicate<Dapper.Trade> isTradeMatch;

		static Action<object> logAction;

		/// <summary>
		/// The values of the trades search condition.
		/// </summary>
		object tradeSearch;

		private void ReloadTrades(int page)
		{
			var trades = Database.QueryPage<Dapper.Trade>(ref tradeCount, tradeFilter, page, PageSize, tradeSort, tradeOrder, tradeSearch);
			if (targetCombo.Items.Count == 0)
			{
				targetLabel.Text = ShowPages(targetCombo, tradeCount, page);
			}
			messageList.Items.Clear();
			trades.ForEach(t => messageList.Items.Add(Row(t, t.Id, t.Type, t.TradeTime, t.Info, t.TradeNo, t.ExternalId, t.QQ, t.UserName, t.UserId, t.Amount, t.Status)));
		}

		private void ReloadCards(int page)
		{
			var cards = Database.QueryPage<Dapper.Card>(ref cardCount, cardFilter, page, PageSize, cardSort, cardOrder);
			if (groupTargetCombo.Items.Count == 0)
			{
				groupTargetLabel.Text = ShowPages(groupTargetCombo, cardCount, page);
			}
			cardListView.Items.Clear();
			cards.ForEach(c => cardListView.Items.Add(Row(c, c.Id, c.Public, c.Private, c.QQ, c.Amount, c.Time)));
		}

		/// <summary>
		/// The users list's row builder.
		/// </summary>
		private void AddUserRow(Dapper.User user)
		{
			adminList.Items.Add(Row(user, user.Id, user.QQ, user.Money));
		}

		/// <summary>
		/// Fills the page combo box, selects the page and answers the text of the count.
		/// </summary>
		static string ShowPages(ComboBox pages, long count, int page)
		{
			long pageCount = Database.CalculatePageCount(count, PageSize);
			for (int i = 0; i < pageCount; i++)
			{
				pages.Items.Add(i + 1);
			}
			if (page <= pageCount)
			{
				pages.SelectedIndex = page - 1;
			}
			return string.Format("共{0}条，{1}页", count, pageCount);
		}

		static ListViewItem Row(object tag, params object[] cells)
		{
			return new ListViewItem(cells.Select(c => Convert.ToString(c)).ToArray()) { Tag = tag };
		}

		private void OnTradePageChanged(object sender, EventArgs e)
		{
			ReloadTrades(targetCombo.SelectedIndex + 1);
		}

		private void OnCardPageChanged(object sender, EventArgs e)
		{
			ReloadCards(groupTargetCombo.SelectedIndex + 1);
		}

		private void OnTradeColumnClick(object sender, ColumnClickEventArgs e)
		{
			SortBy(TradeColumns[e.Column], ref tradeSort, ref tradeOrder);
			targetCombo.Items.Clear();
			tradeCount = 0;
			ReloadTrades(1);
		}

		private void OnCardColumnClick(object sender, ColumnClickEventArgs e)
		{
			SortBy(CardColumns[e.Column], ref cardSort, ref cardOrder);
			groupTargetCombo.Items.Clear();
			cardCount = 0;
			ReloadCards(1);
		}

		/// <summary>
		/// A click on the sorted column reverses the order (no order yet is descending); another
		/// column is sorted in the order kept.
		/// </summary>
		static void SortBy(string column, ref string sorted, ref string order)
		{
			if (sorted == column)
			{
				order = order == "ASC" ? "DESC" : "ASC";
			}
			else
			{
				sorted = column;
			}
		}

		/// <summary>
		/// Searches the trades by the chosen field; an empty box is answered with a message unless
		/// the field lists every trade.
		/// </summary>
		private void OnTradeSearchClick(object sender, EventArgs e)
		{
			string column = TradeSearchColumns[Math.Max(accountCombo.SelectedIndex, 0)];
			string text = messageBox.Text.Trim();
			DateTime day;
			if (column == null)
			{
				tradeFilter = string.Empty;
				tradeSearch = null;
			}
			else if (text.Length == 0)
			{
				MessageBox.Show("请输入要查找的内容");
				return;
			}
			else if (column == "TradeTime")
			{
				if (!DateTime.TryParse(text, out day))
				{
					MessageBox.Show("日期格式不正确");
					return;
				}
				tradeFilter = "[TradeTime]>=@from AND [TradeTime]<@to";
				tradeSearch = new { from = day.Date, to = day.Date.AddDays(1) };
			}
			else
			{
				tradeFilter = "[" + column + "] LIKE @text";
				tradeSearch = new { text = "%" + text + "%" };
			}
			tradeCount = 0;
			targetCombo.Items.Clear();
			ReloadTrades(1);
		}

		private void OnTradeMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = messageList.SelectedItems.Count == 0;
		}

		/// <summary>
		/// Import is always offered; copy, amount and delete need selected cards.
		/// </summary>
		private void OnCardMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			bool selected = cardListView.SelectedItems.Count > 0;
			listDeleteItem.Enabled = selected;
			listRefreshItem.Enabled = selected;
			listDetailItem.Enabled = selected;
		}

		private void OnCopyTradeClick(object sender, EventArgs e)
		{
			CopyRows(messageList);
		}

		private void OnCopyCardClick(object sender, EventArgs e)
		{
			CopyRows(cardListView);
		}

		/// <summary>
		/// The selected rows to the clipboard, a line each, cells separated by tabs.
		/// </summary>
		static void CopyRows(ListView list)
		{
			var lines = list.SelectedItems.Cast<ListViewItem>()
				.Select(item => string.Join("\t", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)));
			Clipboard.SetText(string.Join(Environment.NewLine, lines));
		}

		/// <summary>
		/// Imports the card lines on the clipboard, their columns chosen in PickerForm.
		/// </summary>
		private void OnImportCardsClick(object sender, EventArgs e)
		{
			string text = Clipboard.GetText();
			if (string.IsNullOrWhiteSpace(text))
			{
				MessageBox.Show("请先复制要导入的卡密，每行一张");
				return;
			}
			using (var picker = new PickerForm(text))
			{
				if (picker.ShowDialog() == DialogResult.OK)
				{
					cardCount = 0;
					groupTargetCombo.Items.Clear();
					ReloadCards(1);
				}
			}
		}

		private void OnRemoveSelectedClick(object sender, EventArgs e)
		{
			var ids = cardListView.SelectedItems.Cast<ListViewItem>().Select(item => ObjectAsCard.TryCast(item.Tag).Id).ToList();
			if (ids.Count == 0 || MessageBox.Show(string.Format("确定删除选中的{0}张卡？", ids.Count), "删除", MessageBoxButtons.OKCancel) != DialogResult.OK)
			{
				return;
			}
			Database.DeleteCards(ids);
			cardCount = 0;
			groupTargetCombo.Items.Clear();
			ReloadCards(1);
		}

		/// <summary>
		/// Double-clicking the log switches between showing lines as they come and keeping them
		/// back; switching on shows what was kept back.
		/// </summary>
		private void OnLogToggled(object sender, EventArgs e)
		{
			logShown = !logShown;
			if (logShown)
			{
				logBox.AppendText(logBuffer.ToString());
				logBuffer.Clear();
			}
		}

		/// <summary>
		/// A line of the log window, to the day's log file.
		/// </summary>
		private static void WriteLogEntry(object line)
		{
			QQLog.Write(Convert.ToString(line).TrimEnd());
		}

		/// <summary>
		/// Flood control counts a sender's messages over the last minute.
		/// </summary>
		private static bool IsExpired(FloodRecord record)
		{
			return record.Time < DateTime.Now.AddMinutes(-1);
		}

		/// <summary>
		/// A trade is pending while it has no status; paid, timed-out and QQ-pay trades have one.
		/// </summary>
		private static bool IsTradeFinished(Dapper.Trade trade)
		{
			return !string.IsNullOrEmpty(trade.Status);
		}

		private static DateTime GetLastLoginTime(Dapper.Account account)
		{
			return account.LastTime;
		}

		private bool IsCurrentAccount(Dapper.Account account)
		{
			return account.QQ == qqClient.User.QQ;
		}

		/// <summary>
		/// The online statuses in the tray menu, each changing the status through OnStatusChanged.
		/// </summary>
		private void AddStatusItems()
		{
			int index = 0;
			foreach (var status in Enum.GetNames(typeof(QQStatus)))
			{
				trayMenu.Items.Insert(index++, new ToolStripMenuItem(status, null, OnStatusChanged));
			}
			trayMenu.Items.Insert(index, new ToolStripSeparator());
		}

		internal sealed class FloodRecord
		{
			public uint QQ { get; set; }
			public DateTime Time { get; set; }
		}

		/// <summary>
		/// A handler's call, kept to be run again on the UI thread.
		/// </summary>
		internal abstract class UiCall<T>
		{
			public object sender;
			public T eventArgs;
			public MainForm owner;
		}

		internal sealed class KeepAliveState : UiCall<KeepAliveQQEventArgs>
		{
			public void RunOnUiThread() { owner.OnKeepAlive(sender, eventArgs); }
		}

		internal sealed class AddMeFriendNeedAuthState : UiCall<AddMeFriendNeedAuthQQEventArgs>
		{
			public void RunOnUiThread() { owner.OnAddMeFriendNeedAuth(sender, eventArgs); }
		}

		internal sealed class AddMeFriendState : UiCall<AddMeFriendQQEventArgs>
		{
			public void RunOnUiThread() { owner.OnAddMeFriend(sender, eventArgs); }
		}

		internal sealed class AddedToClusterInviteState : UiCall<AddedToClusterInviteQQEventArgs>
		{
			public void RunOnUiThread() { owner.OnAddedToClusterInvite(sender, eventArgs); }
		}

		internal sealed class ReceiveTempIMState : UiCall<ReceiveTempIMQQEventArgs>
		{
			public void RunOnUiThread() { owner.OnReceiveTempIM(sender, eventArgs); }
		}

		internal sealed class ReceiveSubjectIMState : UiCall<ReceiveSubjectIMQQEventArgs>
		{
			public void RunOnUiThread() { owner.OnReceiveSubjectIM(sender, eventArgs); }
		}

		internal sealed class ReceiveClusterIMState : UiCall<ReceiveClusterIMQQEventArgs>
		{
			public void RunOnUiThread() { owner.OnReceiveClusterIM(sender, eventArgs); }
		}

		internal sealed class ReceiveScope : UiCall<ReceiveNormalIMQQEventArgs>
		{
			public void HandleMessageOnUiThread() { owner.OnNormalMessageReceived(sender, eventArgs); }
		}

		internal sealed class LogContext
		{
			public string message;
			public object[] args;
			public MainForm owner;

			public void AppendOnUiThread() { owner.AppendLog(message, args); }
		}

		/// <summary>
		/// Polls the payment gateway for the trades still pending.
		/// </summary>
		internal sealed class TradeContext
		{
			public MainForm owner;
			public Aop.Api.IAopClient aopClient;

			/// <summary>
			/// A pending recharge: once the buyer has scanned the code they are told the order is
			/// made; once paid, the amount is credited and they are told the balance; past the
			/// query time-out they are told it timed out. Paid and timed-out trades get their
			/// status, which ends the polling.
			/// </summary>
			public void QueryTrade(Dapper.Trade trade)
			{
				if (IsTradeFinished(trade)) return;
				var config = owner.qqClient.Config;
				var request = new Aop.Api.Request.AlipayTradeQueryRequest { BizContent = JSON.Serialize(new { out_trade_no = trade.TradeNo }) };
				var response = aopClient.Execute(request);
				string reply = null;
				if (response.TradeStatus == "TRADE_SUCCESS" || response.TradeStatus == "TRADE_FINISHED")
				{
					var user = Database.GetOrCreateUser(trade.QQ);
					user.Money += trade.Amount;
					Database.SaveUser(user);
					trade.Status = response.TradeStatus;
					reply = Fill(config.AlipaySuccessReply, trade).Replace("#余额#", user.Money.ToString());
				}
				else if (trade.TradeTime.AddMinutes(config.QueryTimeout) < DateTime.Now)
				{
					trade.Status = "TRADE_CLOSED";
					reply = Fill(config.TimeoutReply, trade);
				}
				else if (response.TradeStatus == "WAIT_BUYER_PAY" && string.IsNullOrEmpty(trade.UserName))
				{
					trade.UserName = response.BuyerLogonId;
					reply = Fill(config.AlipayCreatedReply, trade);
				}
				else
				{
					return;
				}
				Database.SaveTrade(trade);
				if (!string.IsNullOrWhiteSpace(reply))
				{
					owner.qqClient.SendMessage((uint)trade.QQ, reply, null, false);
				}
			}

			static string Fill(string reply, Dapper.Trade trade)
			{
				return (reply ?? "").Replace("#QQ#", trade.QQ.ToString()).Replace("#买家#", trade.UserName)
					.Replace("#充值金额#", trade.Amount.ToString("0.00")).Replace("#时间#", DateTime.Now.ToString());
			}
		}

		/// <summary>
		/// The export's lines: a friend's number and nickname, a group's number and name.
		/// </summary>
		internal sealed class FriendExportContext
		{
			public StringBuilder builder;

			public void AppendFriend(Friend friend)
			{
				builder.AppendLine(friend.QQ + "\t" + friend.NickName);
			}

			public void AppendCluster(Cluster cluster)
			{
				builder.AppendLine(cluster.ExternalId + "\t" + cluster.Name);
			}
		}

		internal static class CallSiteCache
		{
			public static CallSite<Func<CallSite, object, IWshRuntimeLibrary.IWshShortcut>> ShortcutConverter;
		}
	}

	/// <summary>
	/// What closing the main window does: ask first, and start the program again afterwards.
	/// </summary>
	[Flags]
	internal enum AccessFlags
	{
		Confirm = 1,
		Restart = 2
	}
}
