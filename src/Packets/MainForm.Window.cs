/*
 * Runs the main window of a client bot. On load it subscribes handlers to the client's events and
 * fills the title, tray text and status bar from the logged-in user. It then loads trades, cards
 * and users, and starts a timer that queries pending trades through an Aop client and drops those
 * IsTradeFinished accepts. AppendLog is the shared log path: it marshals to the UI thread, trims
 * the log box and hands each line to a background writer. OnRestartClick sets closeFlags before
 * calling Close, and OnFormClosing reads them to confirm, relaunch, log out and exit.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ValdaRio.Framework;
using ValdaRio.Framework.Entities;

namespace Packets
{
	internal sealed partial class MainForm : Form
	{
		private void OnFormLoad(object sender, EventArgs e)
		{
			// Event wiring has its own try block, so a failure here is logged and the UI setup
			// below still runs.
			try
			{
				this.qqClient.LoginStatusChanged += this.OnLoginStatusChanged;
				this.qqClient.LoginSuccessed += this.OnLoginSucceeded;
				this.qqClient.ReceiveNormalIM += this.OnNormalMessageReceived;
				this.qqClient.AddedToClusterInvite += this.OnAddedToClusterInvite;
				this.qqClient.AddMeFriend += this.OnAddMeFriend;
				this.qqClient.AddMeFriendNeedAuth += this.OnAddMeFriendNeedAuth;
				this.qqClient.KeepAlive += this.OnKeepAlive;
				this.qqClient.LostConnection += this.OnConnectionLost;
				this.qqClient.ReceiveClusterIM += this.OnReceiveClusterIM;
				this.qqClient.ReceiveSubjectIM += this.OnReceiveSubjectIM;
				this.qqClient.ReceiveTempIM += this.OnReceiveTempIM;
				this.qqClient.VerifyImage += this.OnVerifyImageRequested;
				this.qqClient.QQClientStatusChanged += this.OnClientStatusChanged;
				this.qqClient.QQPayEvent += this.OnPaymentReceived;
			}
			catch (Exception ex)
			{
				this.AppendLog(StringResolver.GetString(47121), new object[]
				{
					ex.Message,
					ex.StackTrace
				});
			}
			try
			{
				this.AppendLog(StringResolver.GetString(50781), ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5914)));
				// Title and tray text share one format string, filled with the QQ number, the
				// nickname and the product name.
				this.Text = string.Format(StringResolver.GetString(50804), this.qqClient.User.QQ, this.qqClient.User.NickName, ValdaRio.Framework.SDK.SoftOEM.Instance.SoftName);
				this.trayIcon.Text = string.Format(StringResolver.GetString(50804), this.qqClient.User.QQ, this.qqClient.User.NickName, ValdaRio.Framework.SDK.SoftOEM.Instance.SoftName);
				// If the end time's year exceeds a stored threshold, a fixed string is shown
				// instead of the date.
				this.statusLabel.Text = string.Format(StringResolver.GetString(50835), Assembly.GetExecutingAssembly().GetName().Version, this.qqClient.User.LoginTime, (this.qqClient.User.EndTime.Year > ConstantPool.GetInt32(5918)) ? StringResolver.GetString(50886) : this.qqClient.User.EndTime.ToString());
				this.browser.Navigate(ValdaRio.Framework.SDK.SoftOEM.Instance.HomeUrl);
				this.accountCombo.SelectedIndex = ConstantPool.GetInt32(5922);
				this.fieldComboBox.SelectedIndex = ConstantPool.GetInt32(5926);
				this.ReloadTrades(ConstantPool.GetInt32(5930));
				this.ReloadCards(ConstantPool.GetInt32(5934));
				this.LoadUsers(ConstantPool.GetInt32(5938));
				// The interval is QuerySleep times a stored factor. System.Timers.Timer raises
				// Elapsed on a thread-pool thread, not the UI thread.
				this.queryTimer = new System.Timers.Timer(this.qqClient.Config.QuerySleep * ConstantPool.GetInt32(5942));
				this.queryTimer.Elapsed += this.OnQueryTimerElapsed;
				this.queryTimer.Enabled = (ConstantPool.GetInt32(5946) != 0);
				this.queryTimer.Start();
			}
			catch (Exception ex)
			{
				this.AppendLog(StringResolver.GetString(50891), new object[]
				{
					ex.Message,
					ex.StackTrace
				});
			}
		}

		private void OnQueryTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// With AlipayStatus off the handler returns without stopping the timer, so the check
			// repeats every interval.
			if (!this.qqClient.Config.AlipayStatus)
			{
				return;
			}
			// Stopping the timer for the whole pass keeps a slow query from overlapping the next
			// tick. The finally block restarts it even when a query throws.
			this.queryTimer.Stop();
			try
			{
				// A new client is built on every pass from the current Config, so changes to
				// serverUrl, appId or privateKeyPem take effect at the next tick.
				MainForm.TradeContext context = new MainForm.TradeContext();
				context.owner = this;
				context.aopClient = new Aop.Api.DefaultAopClient(this.qqClient.Config.serverUrl, this.qqClient.Config.appId, this.qqClient.Config.privateKeyPem);
				// Removal is done after ForEach, because List.ForEach throws if the list is
				// changed while it runs.
				this.trades.ForEach(new Action<Dapper.Trade>(context.QueryTrade));
				List<Dapper.Trade> list = this.trades;
				if (MainForm.isTradeMatch == null)
				{
					MainForm.isTradeMatch = new Predicate<Dapper.Trade>(MainForm.IsTradeFinished);
				}
				// RemoveAll drops each trade IsTradeFinished accepts. The rest stay and are
				// queried again next pass. The predicate is created once and cached in a static
				// field.
				list.RemoveAll(MainForm.isTradeMatch);
			}
			finally
			{
				this.queryTimer.Start();
			}
		}

		private void OnRestoreRequested(object sender, EventArgs e)
		{
			try
			{
				// Same steps as OnTrayIconMouseClick: show the hidden form, then set its window
				// state and its tray and taskbar visibility from stored values.
				base.Show();
				base.WindowState = (FormWindowState)ConstantPool.GetInt32(5962);
				this.trayIcon.Visible = (ConstantPool.GetInt32(5966) != 0);
				this.ShowInTaskbar = (ConstantPool.GetInt32(5970) != 0);
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Format(StringResolver.GetString(47121), ex.Message, ex.StackTrace));
			}
		}

		private void OnTrayIconMouseClick(object sender, MouseEventArgs e)
		{
			try
			{
				base.Show();
				base.WindowState = (FormWindowState)ConstantPool.GetInt32(5974);
				this.trayIcon.Visible = (ConstantPool.GetInt32(5978) != 0);
				this.ShowInTaskbar = (ConstantPool.GetInt32(5982) != 0);
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Format(StringResolver.GetString(47121), ex.Message, ex.StackTrace));
			}
		}

		private void OnResizeMinimize(object sender, EventArgs e)
		{
			try
			{
				// When the window state matches the stored value, the form hides itself and
				// switches tray and taskbar visibility. The restore handlers undo this.
				if ((int)base.WindowState == ConstantPool.GetInt32(5986))
				{
					this.trayIcon.Visible = (ConstantPool.GetInt32(5990) != 0);
					this.ShowInTaskbar = (ConstantPool.GetInt32(5994) != 0);
					base.Hide();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Format(StringResolver.GetString(47121), ex.Message, ex.StackTrace));
			}
		}

		private void OnCloseClick(object sender, EventArgs e)
		{
			try
			{
				// Close raises FormClosing, so OnFormClosing decides whether the window actually
				// closes.
				base.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Format(StringResolver.GetString(47121), ex.Message, ex.StackTrace));
			}
		}

		public void AppendLog(string format, params object[] args)
		{
			string text;
			string line;
			// A delegate from the holder is used if one is present. Otherwise one bound to this
			// call's context is made.
			ThreadStart invoker = ThreadStartHolder.ThreadStart;
			MainForm.LogContext context = new MainForm.LogContext();
			context.message = format;
			context.args = args;
			context.owner = this;
			// Null or blank messages are dropped before any thread or UI work.
			if (string.IsNullOrWhiteSpace(context.message))
			{
				return;
			}
			// InvokeRequired and BeginInvoke need a window handle, so the call pumps messages
			// until one exists.
			while (!base.IsHandleCreated)
			{
				Application.DoEvents();
			}
			// Off the UI thread the work is queued with BeginInvoke and the method returns at
			// once, without waiting for the write.
			if (base.InvokeRequired)
			{
				if (invoker == null)
				{
					invoker = new ThreadStart(context.AppendOnUiThread);
				}
				base.BeginInvoke(invoker);
				return;
			}
			try
			{
				// Past a length limit the box keeps only its tail. For example, a 120-character
				// text with a tail length of 50 keeps indices 70 to 119.
				if (this.logBox.Text.Length > ConstantPool.GetInt32(5998))
				{
					text = this.logBox.Text.Substring(this.logBox.Text.Length - ConstantPool.GetInt32(6002));
					this.logBox.Clear();
					this.logBox.AppendText(text);
				}
				// string.Format runs only when args has more elements than a threshold. Otherwise
				// the message is used as written, and its braces are not parsed.
				if (context.args != null && (int)ObjectArrayLength.GetLength(context.args) > ConstantPool.GetInt32(6006))
				{
					context.message = string.Format(context.message.Trim(), context.args);
				}
				line = string.Format(StringResolver.GetString(50920), DateTime.Now, context.message, Environment.NewLine);
				// Until logShown is set, lines collect in logBuffer instead of the box.
				if (this.logShown)
				{
					this.logBox.AppendText(line);
				}
				else
				{
					this.logBuffer.Append(line);
				}
				if (MainForm.logAction == null)
				{
					MainForm.logAction = new Action<object>(MainForm.WriteLogEntry);
				}
				// The file write runs as a Task with the finished line as its state, keeping disk
				// I/O off the UI thread.
				Task.Factory.StartNew(MainForm.logAction, line);
			}
			catch (Exception)
			{
				// If the UI path throws, the message and its joined args are appended
				// synchronously to a mapped file instead.
				File.AppendAllText(ValdaRio.Framework.Utils.Util.MapFile(StringResolver.GetString(50941)), string.Format(StringResolver.GetString(50956), context.message, string.Join(StringResolver.GetString(33205), context.args)));
			}
		}

		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				try
				{
					// With this flag set the user must confirm. A second flag picks the prompt
					// text. Any other answer cancels the close and returns.
					if (this.closeFlags.HasFlag((AccessFlags)ConstantPool.GetInt32(6010)))
					{
						if ((int)MessageBox.Show(this.closeFlags.HasFlag((AccessFlags)ConstantPool.GetInt32(6014)) ? StringResolver.GetString(50998) : StringResolver.GetString(50985), StringResolver.GetString(47982), (MessageBoxButtons)ConstantPool.GetInt32(6018), (MessageBoxIcon)ConstantPool.GetInt32(6022)) != ConstantPool.GetInt32(6026))
						{
							e.Cancel = (ConstantPool.GetInt32(6030) != 0);
							return;
						}
					}
					if (this.closeFlags.HasFlag((AccessFlags)ConstantPool.GetInt32(6034)))
					{
						// With the restart flag set, this executable is started again before
						// logout, with arguments built from the QQ number and md5_1 in hex.
						Process.Start(Assembly.GetExecutingAssembly().Location, string.Format(StringResolver.GetString(51011), this.qqClient.User.QQ, ValdaRio.Framework.Utils.Util.ToHex(this.qqClient.User.md5_1, "", StringResolver.GetString(47360))));
					}
					if (this.qqClient != null && this.qqClient.User.LoginStatus == LoginStatus.Login)
					{
						this.qqClient.Logout();
					}
					// Environment.Exit does not return, and the finally block below does not run
					// on this path.
					Environment.Exit(ConstantPool.GetInt32(6038));
				}
				catch (Exception ex)
				{
					MessageBox.Show(string.Format(StringResolver.GetString(47121), ex.Message, ex.StackTrace));
				}
			}
			finally
			{
				// Flags set by OnRestartClick apply to one close attempt only. They are reset
				// even when the close was cancelled.
				this.closeFlags = (AccessFlags)ConstantPool.GetInt32(6042);
			}
		}

		private void OnExitClick(object sender, EventArgs e)
		{
			try
			{
				// Same path as OnCloseClick: the real shutdown work happens in OnFormClosing.
				base.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Format(StringResolver.GetString(47121), ex.Message, ex.StackTrace));
			}
		}

		private void OnAutoLoginClick(object sender, EventArgs e)
		{
			List<Dapper.Account> list2;
			Dapper.Account account;
			Func<Dapper.Account, bool> filter = AccountFilterHolder.AccountFilter;
			try
			{
				List<Dapper.Account> list = Database.GetAccounts();
				if (MainForm.accountDateSelector == null)
				{
					MainForm.accountDateSelector = new Func<Dapper.Account, DateTime>(MainForm.GetLastLoginTime);
				}
				// Sorting by last login, newest first, makes FirstOrDefault pick the most recently
				// used account that matches.
				list2 = list.OrderByDescending(MainForm.accountDateSelector).ToList<Dapper.Account>();
				if (filter == null)
				{
					filter = new Func<Dapper.Account, bool>(this.IsCurrentAccount);
				}
				account = list2.FirstOrDefault(filter);
				// Only the first match gets AutoLogin set, and the list is saved only when a match
				// exists. The message box shows either way.
				if (account != null)
				{
					account.AutoLogin = (ConstantPool.GetInt32(6046) != 0);
					Database.SaveAccounts(list2);
				}
				MessageBox.Show(StringResolver.GetString(51054));
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Format(StringResolver.GetString(47121), ex.Message, ex.StackTrace));
			}
		}

		private void OnStatusChanged(object sender, EventArgs e)
		{
			try
			{
				// The menu item's text is parsed as a QQStatus name. Enum.Parse is case-sensitive,
				// so text that names no member throws, and the message is shown.
				QQStatus qqstatus = ObjectToQQStatus.UnboxTo(Enum.Parse(Type.GetTypeFromHandle(QQStatusTypeHandle.GetTypeHandle()), ToolStripMenuItemCaster.SafeCast(sender).Text));
				this.qqClient.ChangeQQStatus(qqstatus, "");
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void OnExportFriendsClick(object sender, EventArgs e)
		{
			string text;
			MainForm.FriendExportContext context = new MainForm.FriendExportContext();
			// Output is built in order: header, one entry per friend, a formatted separator, then
			// one entry per cluster.
			context.builder = new StringBuilder(StringResolver.GetString(51081));
			this.qqClient.User.Friends.ForEach(new Action<ValdaRio.Framework.Entities.Friend>(context.AppendFriend));
			context.builder.AppendFormat(StringResolver.GetString(51110), ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(6050)));
			this.qqClient.User.Clusters.ForEach(new Action<ValdaRio.Framework.Entities.Cluster>(context.AppendCluster));
			DateTime now = DateTime.Now;
			// The file name comes from the current time, formatted, plus a suffix, mapped through
			// MapFile.
			text = ValdaRio.Framework.Utils.Util.MapFile(now.ToString(StringResolver.GetString(51121)) + StringResolver.GetString(51150));
			// Encoding.Default is the system's ANSI code page on .NET Framework.
			File.WriteAllText(text, context.builder.ToString(), Encoding.Default);
			Process.Start(StringResolver.GetString(51159), StringResolver.GetString(51176) + text);
		}

		private void OnRestartClick(object sender, EventArgs e)
		{
			// The flags must be set before Close, because OnFormClosing reads them during that
			// call.
			this.closeFlags = (AccessFlags)ConstantPool.GetInt32(6054);
			base.Close();
		}

		private void OnCreateShortcutClick(object sender, EventArgs e)
		{
			// The shell object is created from its CLSID. CreateShortcut returns a dynamic value,
			// converted to IWshShortcut through a call site that is built once and cached.
			IWshRuntimeLibrary.WshShell wshShell = ObjectToWshShell.Cast(Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid(StringResolver.GetString(51193)))));
			if (MainForm.CallSiteCache.ShortcutConverter == null)
			{
				MainForm.CallSiteCache.ShortcutConverter = CallSite<Func<CallSite, object, IWshRuntimeLibrary.IWshShortcut>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.Convert((Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags)ConstantPool.GetInt32(6058), Type.GetTypeFromHandle(WshShortcutTypeHandleProvider.GetTypeHandle()), Type.GetTypeFromHandle(MainFormTypeHandleProvider.GetTypeHandle())));
			}
			IWshRuntimeLibrary.IWshShortcut wshShortcut = MainForm.CallSiteCache.ShortcutConverter.Target(MainForm.CallSiteCache.ShortcutConverter, wshShell.CreateShortcut(Environment.GetFolderPath((Environment.SpecialFolder)ConstantPool.GetInt32(6062)) + StringResolver.GetString(51266) + ValdaRio.Framework.SDK.SoftOEM.Instance.SoftName + StringResolver.GetString(51269)));
			wshShortcut.TargetPath = Assembly.GetExecutingAssembly().Location;
			// The working directory is the current directory at click time, which can differ from
			// the executable's folder.
			wshShortcut.WorkingDirectory = Environment.CurrentDirectory;
			wshShortcut.WindowStyle = ConstantPool.GetInt32(6066);
			wshShortcut.Description = ValdaRio.Framework.SDK.SoftOEM.Instance.SoftName;
			wshShortcut.Save();
		}

		private void OnFaqClick(object sender, EventArgs e)
		{
			string faq = this.qqClient.Config.faq;
			new SettingsForm(this.qqClient.Config).ShowDialog();
			// When the settings dialog changed faq, faqCache is replaced with the holder's map.
			if (StringComparer.NotEqual(this.qqClient.Config.faq, faq))
			{
				this.faqCache = StringMapHolder.StringMap;
			}
		}

		private void OnRsaClick(object sender, EventArgs e)
		{
			// The RSA dialog is modal, and its result is not read.
			new ValdaRio.Forms.FormRSA().ShowDialog();
		}
	}
}
