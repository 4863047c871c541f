/*
 * Main window for a QQ client. The constructor loads trades from the database and sets row counts,
 * sort, order and filter state for the trade, card and user lists from constant and string
 * lookups. It then builds the controls and status items, and stores the client last. Each client
 * event handler re-posts itself to the UI thread when raised elsewhere, then logs through
 * AppendLog and may notify admins by QQ message or e-mail. Handler failures are caught and logged
 * with message and stack trace rather than rethrown. A lost connection ends with closeFlags reset
 * and the form closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Dapper;
using ValdaRio.Framework;
using ValdaRio.Framework.SDK;

namespace Packets
{
	internal sealed partial class MainForm : Form
	{
		/// <summary>
		/// Field state is built before InitializeComponent and AddStatusItems run, and qqClient is
		/// assigned only after them, so it is still null while those two calls execute.
		/// </summary>
		public MainForm(QQClient client)
		{
			// Trades are read once here; the list is not refreshed by anything in the constructor
			// or handlers.
			this.trades = Database.GetTrades();
			this.closeFlags = (AccessFlags)ConstantPool.GetInt32(8250);
			this.floodRecords = new List<FloodRecord>();
			this.logBuffer = new StringBuilder();
			// Any nonzero configured value shows the log lines as they come.
			this.logShown = (ConstantPool.GetInt32(8254) != 0);
			this.tradeCount = ConstantPool.GetInt32(8258);
			// Trade, card and user lists all start with the same sort and order strings from
			// identical lookups, and every filter starts empty.
			this.tradeSort = StringResolver.GetString(51629);
			this.tradeOrder = StringResolver.GetString(51763);
			this.tradeFilter = string.Empty;
			this.cardCount = ConstantPool.GetInt32(8262);
			this.cardSort = StringResolver.GetString(51629);
			this.cardOrder = StringResolver.GetString(51763);
			this.cardFilter = string.Empty;
			this.userCount = ConstantPool.GetInt32(8266);
			this.userFilter = string.Empty;
			this.userSort = StringResolver.GetString(51629);
			this.userOrder = StringResolver.GetString(51763);
			this.InitializeComponent();
			this.AddStatusItems();
			this.qqClient = client;
		}

		/// <summary>
		/// Static, so one lock object is shared by every MainForm instance.
		/// </summary>
		private static object syncRoot = new object();

		/// <summary>
		/// When raised off the UI thread, the handler queues itself with the same sender and
		/// arguments and returns, so the body below only runs on the UI thread. BeginInvoke does
		/// not wait, so the raising thread continues before the body runs.
		/// </summary>
		private void OnClientStatusChanged(object sender, QQClientStatusChangedQQEventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new ThreadStart(() => OnClientStatusChanged(sender, e)));
				return;
			}
			try
			{
				// The same format key goes to the local log and to the admin QQ message; the
				// argument arrays are created with a configured size but no slots are filled here.
				AppendLog(StringResolver.GetString(49026), ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5286)));
				qqClient.SendAdminQQMessage(StringResolver.GetString(49026), ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5290)));
			}
			catch (Exception ex)
			{
				// Two slots receive the exception message and stack trace, at indices taken from
				// the constant pool.
				object[] args = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5294));
				args[ConstantPool.GetInt32(5298)] = ex.Message;
				args[ConstantPool.GetInt32(5302)] = ex.StackTrace;
				AppendLog(StringResolver.GetString(49045), args);
			}
		}

		/// <summary>
		/// The request is logged first, then a modal VerifyCodeForm shows the message and image.
		/// The typed code is sent back with e.Session only when the dialog result equals the
		/// configured value. The inner catch logs dialog or send failures under a different key
		/// from the outer catch.
		/// </summary>
		private void OnVerifyImageRequested(object sender, VerifyImageQQEventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new ThreadStart(() => OnVerifyImageRequested(sender, e)));
				return;
			}
			try
			{
				object[] args = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5306));
				args[ConstantPool.GetInt32(5310)] = e.Message;
				args[ConstantPool.GetInt32(5314)] = e.ImageFile;
				AppendLog(StringResolver.GetString(49084), args);
				try
				{
					using VerifyCodeForm verifyCodeForm = new VerifyCodeForm(e.Message, e.ImageFile);
					if (verifyCodeForm.ShowDialog() == (DialogResult)ConstantPool.GetInt32(5318))
					{
						qqClient.SendVerifyCode(e.Session, verifyCodeForm.code);
					}
				}
				catch (Exception ex)
				{
					object[] errorArgs = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5322));
					errorArgs[ConstantPool.GetInt32(5326)] = ex.Message;
					errorArgs[ConstantPool.GetInt32(5330)] = ex.StackTrace;
					AppendLog(StringResolver.GetString(49101), errorArgs);
				}
			}
			catch (Exception ex2)
			{
				object[] errorArgs = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5334));
				errorArgs[ConstantPool.GetInt32(5338)] = ex2.Message;
				errorArgs[ConstantPool.GetInt32(5342)] = ex2.StackTrace;
				AppendLog(StringResolver.GetString(49134), errorArgs);
			}
		}

		/// <summary>
		/// Logs the logged-in QQ number with the executing assembly's version.
		/// </summary>
		private void OnLoginSucceeded(object sender, LoginSuccessedQQEventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new ThreadStart(() => OnLoginSucceeded(sender, e)));
				return;
			}
			try
			{
				object[] args = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5346));
				args[ConstantPool.GetInt32(5350)] = qqClient.User.QQ;
				args[ConstantPool.GetInt32(5354)] = Assembly.GetExecutingAssembly().GetName().Version;
				AppendLog(StringResolver.GetString(49169), args);
				// Mail goes out only when both EmailAccount and AdminEmails are non-blank;
				// otherwise only the log entry is written.
				if (!string.IsNullOrWhiteSpace(qqClient.Config.EmailAccount) && !string.IsNullOrWhiteSpace(qqClient.Config.AdminEmails))
				{
					// Placeholder {0} receives the QQ number and {1} the login time.
					string arg = string.Format(StringResolver.GetString(49208), qqClient.User.QQ, qqClient.User.LoginTime);
					qqClient.SendAdminEmail(arg, string.Empty);
				}
			}
			catch (Exception ex)
			{
				object[] errorArgs = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5358));
				// Three slots: a fixed label string first, then message and stack trace. The
				// format key is shared with the connection-lost error path, which supplies its own
				// label.
				errorArgs[ConstantPool.GetInt32(5362)] = StringResolver.GetString(49262);
				errorArgs[ConstantPool.GetInt32(5366)] = ex.Message;
				errorArgs[ConstantPool.GetInt32(5370)] = ex.StackTrace;
				AppendLog(StringResolver.GetString(49231), errorArgs);
			}
		}

		/// <summary>
		/// Only marshals to the UI thread; once there it does nothing.
		/// </summary>
		private void OnLoginStatusChanged(object sender, LoginStatusChangedQQEventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new ThreadStart(() => OnLoginStatusChanged(sender, e)));
				return;
			}
		}

		private void OnConnectionLost(object sender, LostConnectionQQEventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new ThreadStart(() => OnConnectionLost(sender, e)));
				return;
			}
			try
			{
				try
				{
					object[] args = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5374));
					args[ConstantPool.GetInt32(5378)] = e.Message;
					AppendLog(StringResolver.GetString(49271), args);
					if (!string.IsNullOrWhiteSpace(qqClient.Config.EmailAccount) && !string.IsNullOrWhiteSpace(qqClient.Config.AdminEmails))
					{
						// The mail text is built once and used both for the log entry, together
						// with the recipient list, and for the send.
						string text = string.Format(StringResolver.GetString(49286), qqClient.User.QQ, e.Message);
						object[] mailArgs = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5382));
						mailArgs[ConstantPool.GetInt32(5386)] = qqClient.Config.AdminEmails;
						mailArgs[ConstantPool.GetInt32(5390)] = text;
						AppendLog(StringResolver.GetString(49305), mailArgs);
						qqClient.SendAdminEmail(text, string.Empty);
					}
				}
				catch (Exception ex)
				{
					object[] errorArgs = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5394));
					errorArgs[ConstantPool.GetInt32(5398)] = StringResolver.GetString(49332);
					errorArgs[ConstantPool.GetInt32(5402)] = ex.Message;
					errorArgs[ConstantPool.GetInt32(5406)] = ex.StackTrace;
					AppendLog(StringResolver.GetString(49231), errorArgs);
				}
			}
			finally
			{
				// This block runs whether or not the log or e-mail step threw, so a lost
				// connection always resets closeFlags and closes the form.
				closeFlags = (AccessFlags)ConstantPool.GetInt32(5410);
				Close();
			}
		}

		/// <summary>
		/// Written with its full namespace because System.Threading and System.Windows.Forms, both
		/// imported, also define a Timer type.
		/// </summary>
		private System.Timers.Timer queryTimer;

		private List<Trade> trades;

		private QQClient qqClient;

		/// <summary>
		/// Set from a configured value in the constructor and overwritten in OnConnectionLost just
		/// before the form closes.
		/// </summary>
		private AccessFlags closeFlags;

		private List<MainForm.FloodRecord> floodRecords;

		/// <summary>
		/// Not set by the constructor, so it stays null until something assigns it.
		/// </summary>
		private Dictionary<string, string> faqCache;

		/// <summary>
		/// Created empty in the constructor; logShown is set from a configured value there.
		/// </summary>
		private StringBuilder logBuffer;

		private bool logShown;

		/// <summary>
		/// Declared long but filled from a 32-bit pool value, which widens without loss; cardCount
		/// and userCount are set the same way.
		/// </summary>
		private long tradeCount;

		private string tradeSort;

		private string tradeOrder;

		private string tradeFilter;

		private long cardCount;

		private string cardSort;

		private string cardOrder;

		private string cardFilter;

		private long userCount;

		private string userFilter;

		private string userSort;

		private string userOrder;

		private IContainer components;

		private TabControl mainTabs;

		private TabPage loginTab;

		private TabPage contactTab;

		private MenuStrip mainMenu;

		private TabPage messageTab;

		private TextBox logBox;

		private ColumnHeader messageIdHeader;

		private ColumnHeader messageTimeHeader;

		private ColumnHeader messageSenderHeader;

		private ColumnHeader messageTextHeader;

		private ColumnHeader messageStatusHeader;

		private StatusStrip statusBar;

		private ToolStripStatusLabel statusLabel;

		/// <summary>
		/// A NotifyIcon stays in the system tray until it is hidden or disposed.
		/// </summary>
		private NotifyIcon trayIcon;

		private ContextMenuStrip trayMenu;

		private ToolStripMenuItem trayShowItem;

		private ToolStripMenuItem trayHideItem;

		private ToolStripMenuItem trayLoginItem;

		private ToolStripMenuItem trayLogoutItem;

		private ToolStripMenuItem trayExitItem;

		private ToolTip toolTip;

		private ToolStripMenuItem settingsMenuItem;

		private ToolStripMenuItem aboutMenuItem;

		private ToolStripMenuItem helpMenuItem;

		private ColumnHeader logTimeHeader;

		private ToolStripMenuItem startMenuItem;

		private ToolStripMenuItem stopMenuItem;

		private ToolStripMenuItem restartMenuItem;

		private ToolStripMenuItem exportMenuItem;

		private ToolStripMenuItem importMenuItem;

		private ToolStripMenuItem copyMenuItem;

		private ToolStripMenuItem pasteMenuItem;

		private WebBrowser browser;

		private Button sendButton;

		private TextBox messageBox;

		private ComboBox accountCombo;

		private ComboBox targetCombo;

		private Label accountLabel;

		private Label targetLabel;

		private ListView messageList;

		private ColumnHeader friendNameHeader;

		private ColumnHeader friendQQHeader;

		private ColumnHeader friendStatusHeader;

		private ColumnHeader friendRemarkHeader;

		private ColumnHeader friendGroupHeader;

		private ColumnHeader friendLevelHeader;

		private ColumnHeader friendLastSeenHeader;

		private ColumnHeader friendNoteHeader;

		private ColumnHeader friendSequenceHeader;

		private TabPage groupTab;

		private ContextMenuStrip groupMenu;

		private ToolStripMenuItem groupRefreshItem;

		private Button groupSendButton;

		private TextBox groupMessageBox;

		private ComboBox fieldComboBox;

		private ComboBox groupTargetCombo;

		private Label groupLabel;

		private Label groupTargetLabel;

		private ListView cardListView;

		private ColumnHeader groupNameHeader;

		private ColumnHeader groupQQHeader;

		private ColumnHeader groupCountHeader;

		private ColumnHeader groupOwnerHeader;

		private ColumnHeader groupNoteHeader;

		private ContextMenuStrip listMenu;

		private ToolStripMenuItem listCopyItem;

		private ToolStripMenuItem listDeleteItem;

		private ToolStripMenuItem listRefreshItem;

		private ToolStripMenuItem listDetailItem;

		private ColumnHeader groupActiveHeader;

		private TabPage adminTab;

		private ComboBox adminCombo;

		private Label adminLabel;

		private ToolStripMenuItem adminMenuItem;

		private Button adminSendButton;

		private TextBox adminTextBox;

		private Label adminTargetLabel;

		private ListView adminList;

		private ColumnHeader adminNameHeader;

		private ColumnHeader adminQQHeader;

		private ColumnHeader adminStatusHeader;

		private ToolStripMenuItem adminRefreshItem;

		private ColumnHeader adminLevelHeader;

		private ColumnHeader adminNoteHeader;
	}
}
