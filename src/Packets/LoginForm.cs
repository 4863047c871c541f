/*
 * Runs the login window for a shared QQClient. The window takes an account number, password,
 * presence status, transport and server, builds a QQUser on the client and starts a login, then
 * reacts to the client's LoginStatusChanged, Licence and SystemMessage events. Those events, like
 * the five-second timer, may arrive off the UI thread, so each handler re-posts itself through
 * BeginInvoke before touching controls. A Login status saves the config and the account list
 * through Database and closes the window with DialogResult.OK. A verify-code prompt opens a modal
 * VerifyCodeForm and sends back what the user types.
 */
namespace Packets
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.ComponentModel;
	using global::System.Diagnostics;
	using global::System.Drawing;
	using global::System.IO;
	using global::System.Linq;
	using global::System.Net;
	using global::System.Text;
	using global::System.Web.Security;
	using global::System.Text.RegularExpressions;
	using global::System.Threading;
	using global::System.Timers;
	using global::System.Windows.Forms;
	using global::Dapper;
	using global::ValdaRio.Framework;
	using global::ValdaRio.Framework.Entities;
	using global::ValdaRio.Framework.Protocol;
	using global::ValdaRio.Framework.SDK;
	using global::ValdaRio.Framework.Utils;
	internal sealed class LoginForm : Form
	{
		/// <summary>
		/// Supplied by the caller and used after the window closes; its three handlers are attached
		/// in the constructor and detached in Dispose.
		/// </summary>
		private QQClient qqclient;

		/// <summary>
		/// Saved accounts; the whole list is written back by Database.SaveAccounts after a
		/// successful login and after a delete.
		/// </summary>
		private List<Account> accounts;

		/// <summary>
		/// A System.Timers timer raises Elapsed on a pool thread, which is why its handler marshals
		/// to the UI thread.
		/// </summary>
		private System.Timers.Timer _loginTimer;
		/// <summary>
		/// Non-null only while the verify dialog is open, so a second request for a code cannot
		/// stack another dialog on top.
		/// </summary>
		private VerifyCodeForm _verifyform;

		private IContainer components;
		private TabControl tabControl;
		private TabPage loginTabPage;
		private ComboBox statusComboBox;
		private CheckBox savepass_checkBox;
		private TextBox passwordTextBox;
		private Button exitButton;
		private Button _loginButton;
		private Button clearAccountButton;
		private ComboBox accountComboBox;
		private Label statusTextLabel;
		private Label passwordLabel;
		private Label accountLabel;
		private TabPage serverTabPage;
		private ComboBox selectTabComboBox;
		private Label protocolLabel;
		private Label serverLabel;
		private ComboBox selectServerComboBox;
		private CheckBox autoIploginCheckBox;
		private ToolTip toolTip;
		private Label serverNoteLabel;
		private StatusStrip statusStrip;
		private ToolStripStatusLabel statusLabel;
		private TabPage licenceTabPage;
		private Button _authLicenceButton;
		private TextBox _licenceTextBox;
		private Label licenceHintLabel;
		private Label licenceAccountLabel;
		private Label licenceLabel;
		private TextBox _accountTextBox;

		/// <summary>
		/// Sorting by LastTime descending makes FirstOrDefault in LoginForm_Load pick the most
		/// recently used account. The timer is created stopped and is started only by
		/// loginButton_Click.
		/// </summary>
		public LoginForm(QQClient qqClient)
		{
			this.InitializeComponent();

			this.qqclient = qqClient;
			this.accounts = Database.GetAccounts();
			this.accounts = (from d in accounts
							 orderby d.LastTime descending
							 select d).ToList();
			qqClient.LoginStatusChanged += new EventHandler<LoginStatusChangedQQEventArgs>(qqClient_LoginStatusChanged);
			qqClient.Licence += new EventHandler<LicenceQQEventArgs>(qqClient_Licence);
			qqClient.SystemMessage += new EventHandler<SystemMessageQQEventArgs>(qqClient_SystemMessage);

			this._loginTimer = new System.Timers.Timer(5 * 1000);
			_loginTimer.Elapsed += new ElapsedEventHandler(_loginTimer_Elapsed);
		}

		void qqClient_SystemMessage(object sender, SystemMessageQQEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new ThreadStart(delegate
				{
					qqClient_SystemMessage(sender, e);
				}));
				return;
			}

			// Only this one system message matters here, and only while the user still owes a
			// verify code.
			if (e.Message != ValdaRio.Framework.SystemMessage.Msg0x210_Sub0x7E_CmpltTwice)
			{
				return;
			}

			if (this.qqclient.User.LoginStatus == LoginStatus.NeedVerifyCode)
			{
				_ShowVerifyCodeForm();
			}
		}

		/// <summary>
		/// Timeout fallback for a login click. Five seconds after the click, if the status is not
		/// Login, the button is restored and failure is shown; a successful login is left alone.
		/// </summary>
		void _loginTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new ThreadStart(delegate
				{
					_loginTimer_Elapsed(sender, e);
				}));
				return;
			}

			// Stopped first because a System.Timers timer repeats by default and would fire again
			// every five seconds.
			this._loginTimer.Stop();
			if (this.qqclient.User.LoginStatus != LoginStatus.Login)
			{
				this._loginButton.Text = "登陆";
				this._loginButton.Enabled = !this.DesignMode;
				this.statusLabel.Text = "登陆失败";
			}
		}

		/// <summary>
		/// DateTime.MinValue is taken as no expiry. Otherwise a message with the date is shown only
		/// when ExpTime is earlier than the user's LoginTime, and any other date changes nothing.
		/// Both branches give the login button back and stop the timeout timer.
		/// </summary>
		void qqClient_Licence(object sender, LicenceQQEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new ThreadStart(delegate
				{
					qqClient_Licence(sender, e);
				}));
				return;
			}

			try
			{
				if (e.ExpTime == DateTime.MinValue)
				{
					DialogResult dr = MessageBox.Show("恭喜！此框架将会永久生效！！\r\n如果您再有自定义插件插入此框架，我们将能打包成为一个可执行的EXE程序，并可配置QQ号，以方便快速的客户定制！！\r\n请及时投诉涉嫌盗版的用户，谢谢配合！");
					this._loginButton.Enabled = !this.DesignMode;
					this._loginButton.Text = "登陆";
					this._loginTimer.Stop();
				}
				else if (e.ExpTime < this.qqclient.User.LoginTime)
				{
					DialogResult dr = MessageBox.Show(string.Format("恭喜！此框架将会于{0}之前有效！！\r\n我们将能打包成为一个可执行的EXE程序，并可配置QQ号，以方便快速的客户定制！！\r\n剩余天数可在设置界面查询到！", e.ExpTime));
					this._loginButton.Enabled = !this.DesignMode;
					this._loginButton.Text = "登陆";
					this._loginTimer.Stop();
				}
			}
			catch (Exception ex)
			{
				DialogResult dr = MessageBox.Show(string.Format("无权操作！\r\n\r\nMsg:{0}\r\nSource:{1}", ex.Message, ex.StackTrace));
			}
		}

		void qqClient_LoginStatusChanged(object sender, LoginStatusChangedQQEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new ThreadStart(delegate
				{
					qqClient_LoginStatusChanged(sender, e);
				}));
				return;
			}
			try
			{
				this.statusLabel.Text = string.Format("登陆状态：{0} {1}", e.LoginStatus, e.Other);

				// Any status report counts as an answer, so the timeout no longer applies.
				this._loginTimer.Stop();

				if (e.LoginStatus == LoginStatus.Activate)
				{
					this._loginButton.Enabled = !this.DesignMode;
					this._loginButton.Text = "登陆";

					MessageBox.Show(string.Format("账户{0}登陆状态发生变更\r\n聚火账户，建议使用手机QQ登陆", qqclient.User.QQ));
					Process.Start("chrome.exe" + qqclient.User.QQ.ToString());
				}
				else if (e.LoginStatus == LoginStatus.WrongPassword)
				{
					this.statusLabel.Text = "密码错误";
					this._loginButton.Enabled = !this.DesignMode;
					this._loginButton.Text = "登陆";
				}
				else if (e.LoginStatus == LoginStatus.NeedVerifyCode)
				{
					// With no VerifyMessage yet, the dialog waits for the SystemMessage handler to
					// open it.
					if (qqclient.User.VerifyMessage != null)
					{
						_ShowVerifyCodeForm();
					}

				}
				else if (e.LoginStatus == LoginStatus.Failed)
				{
					MessageBox.Show(e.Other);
					this._loginButton.Enabled = !this.DesignMode;
					this._loginButton.Text = "登陆";
				}
				else if (e.LoginStatus == LoginStatus.Login)
				{
					// The chosen protocol and server are copied into the config so the next
					// LoginForm_Load restores them.
					qqclient.Config.Protocol = this.selectTabComboBox.Text;
					qqclient.Config.Servers = this.selectServerComboBox.Text;

					// 登陆成功，保存设置
					Database.SaveSetting(qqclient.Config, Program.ConfigKey, true);

					// 保存密码和账号：登陆所用的密码，去掉首尾空格，截取8个字符
					string password = this.passwordTextBox.Text.Trim();
					// Input of exactly 32 characters is taken as an MD5 hex string and stored as
					// is. Anything else is cut to 8 characters and hashed, so "abcdefghij" is
					// stored as the MD5 hex of "abcdefgh", which is 32 characters. The next login
					// therefore takes the hash path in loginButton_Click.
					if (password.Length != 32)
					{
						password = FormsAuthentication.HashPasswordForStoringInConfigFile(password.Length > 8 ? password.Substring(0, 8) : password, "MD5");
					}
					// long.Parse throws on non-numeric text; the catch below shows the message.
					var account = this.accounts.FirstOrDefault(d => d.QQ == long.Parse(this.accountComboBox.Text));
					if (account == null)
					{
						account = new Dapper.Account();
						account.QQ = long.Parse(this.accountComboBox.Text);
						account.ErrorCount = 0;
						account.AutoLogin = this.autoIploginCheckBox.Checked;
						account.LoginStatus = this.statusComboBox.Text;
						account.LastTime = DateTime.Now;
						this.accounts.Add(account);
					}
					else// 帐号已经存在
					{
						account.LoginStatus = this.statusComboBox.Text;
						account.AutoLogin = this.autoIploginCheckBox.Checked;
						account.ErrorCount = 0;
						account.LastTime = DateTime.Now;
					}
					// When unchecked, a password saved earlier stays in the record untouched.
					if (this.savepass_checkBox.Checked)
					{
						account.Password = password;
					}
					// 保存帐号信息
					Database.SaveAccounts(accounts);
					this.DialogResult = System.Windows.Forms.DialogResult.OK;
					this.Close();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// The image is expected at cache/VerifyCode/&lt;QQ&gt;.jpg. ShowDialog blocks until the
		/// user answers; cancelling closes this window as well, with DialogResult.Cancel.
		/// </summary>
		private void _ShowVerifyCodeForm()
		{
			string codePath = ValdaRio.Framework.Utils.Util.MapPath("cache/VerifyCode", true);
			string jpgfile = Path.Combine(codePath, this.qqclient.User.QQ.ToString() + ".jpg");

			if (this._verifyform == null)
			{
				_verifyform = new VerifyCodeForm(this.qqclient.User.VerifyMessage, jpgfile);
				if (this._verifyform.ShowDialog(this) == DialogResult.OK)
				{
					this.qqclient.SendVerifyCode(this._verifyform.code);
				}
				else
				{
					this.DialogResult = DialogResult.Cancel;
					this.Close();
				}
				this._verifyform.Dispose();
				// Cleared so a later request can open a fresh dialog.
				this._verifyform = null;
			}
		}

		/// <summary>
		/// The regex needs a first digit 1-9 followed by 4 to 11 digits, so 5 to 12 digits in all,
		/// which fits the combo box MaxLength of 12. Bad input returns quietly, before the button
		/// is disabled or the timer started.
		/// </summary>
		private void loginButton_Click(object sender, EventArgs e)
		{
			try
			{
				// 登陆确认
				if (!Regex.IsMatch(this.accountComboBox.Text.Trim(), "^[1-9][0-9]{4,11}$"))
				{
					return;
				}
				if (this.passwordTextBox.TextLength < 1)
				{
					return;
				}

				// 开始登陆
				this._loginButton.Text = "登陆中";
				this._loginButton.Enabled = false;
				this._loginTimer.Start();

				string password = this.passwordTextBox.Text.Trim();

				// A 12-digit number such as 999999999999 passes the regex but exceeds
				// uint.MaxValue (4294967295), so uint.Parse throws OverflowException, which is
				// shown by the catch.
				if (password.Length != 32)
				{
					// 截取8个字符
					if (password.Length > 8)
					{
						password = password.Substring(0, 8);
					}
					// 创建用户
					this.qqclient.User = new QQUser(uint.Parse(this.accountComboBox.Text.Trim()), password)
					{
						// Enum.Parse throws if the status text names no LoginMode member; IsUdp is
						// true for every protocol text except "Tcp".
						LoginMode = (LoginMode)Enum.Parse(typeof(LoginMode), this.statusComboBox.Text),
						IsUdp = this.selectTabComboBox.Text != "Tcp"
					};
				}
				else
				{
					this.qqclient.User = new QQUser(
								uint.Parse(this.accountComboBox.Text),
								Util.ToBytes(password))
								{
									LoginMode = (LoginMode)Enum.Parse(typeof(LoginMode), this.statusComboBox.Text),
									IsUdp = this.selectTabComboBox.Text != "Tcp"
								};
				}

				// 发起登陆
				IPEndPoint server = null;
				// Uses the first resolved address with port 8000 for Udp and 80 otherwise. Any
				// failure, whether an unresolvable name or an empty address list, leaves server
				// null, and the client's parameterless Login is used instead.
				try
				{
					server = new IPEndPoint(Dns.GetHostAddresses(this.selectServerComboBox.Text)[0],
						this.selectTabComboBox.Text == "Udp" ? 8000 : 80);
				}
				catch
				{ }
				if (server != null)
				{
					this.qqclient.Login(server);
				}
				else
				{
					this.qqclient.Login();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Order matters here: setting the protocol and refilling the server list resets the server
		/// text to the default, so the saved server is restored only afterwards. A client user with
		/// QQ &gt; 0 is logged in at once with the 32-character hex of its Md5Password, which takes
		/// the hash path.
		/// </summary>
		private void LoginForm_Load(object sender, EventArgs e)
		{
			try
			{
				this.Text = string.Format("{0}_登陆", SoftOEM.Instance.SoftName);
				this.selectTabComboBox.Text = this.qqclient.Config.Protocol;
				// 刷新Servers
				this.selectTabComboBox_TextUpdate(null, EventArgs.Empty);
				this.selectServerComboBox.Text = this.qqclient.Config.Servers;
				if (this.qqclient.User != null)
				{
					if (this.qqclient.User.QQ > 0)
					{
						this.accountComboBox.Text = this.qqclient.User.QQ.ToString();
						this.passwordTextBox.Text = this.qqclient.User.Md5Password.ToHex("");
						this.statusComboBox.Text = "在线";
						this._loginButton.PerformClick();
					}
				}

				// 加载账号
				if (this.accounts != null)
				{
					this.accounts.ForEach(d =>
					{
						this.accountComboBox.Items.Add(d.QQ);
					});
				}

				this.statusLabel.Text = "请输入您的帐户和密码";
				this.accountComboBox.Focus();
				// Falls back to 在线 when nothing set a status.
				if (string.IsNullOrWhiteSpace(this.statusComboBox.Text))
				{
					this.statusComboBox.Text = "在线";
				}
				// The first AutoLogin account in most-recent order wins. Save-password is forced
				// on so the stored hash survives the save after login.
				var findau = this.accounts.FirstOrDefault(d => d.AutoLogin);
				// 存在自动登陆设置
				if (findau != null)
				{
					this.accountComboBox.Text = findau.QQ.ToString();
					this.passwordTextBox.Text = findau.Password;
					this.statusComboBox.Text = findau.LoginStatus;
					this.autoIploginCheckBox.Checked = findau.AutoLogin;
					this.savepass_checkBox.Checked = true;
					this._loginButton.PerformClick();
				}
				else
				{
					// Without auto-login, the fields are filled from the most recent account but
					// no login is started.
					var find = this.accounts.FirstOrDefault();
					if (find != null)
					{
						this.accountComboBox.Text = find.QQ.ToString();
						this.passwordTextBox.Text = find.Password;
						this.statusComboBox.Text = find.LoginStatus;
						this.autoIploginCheckBox.Checked = find.AutoLogin;
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Format("初始化失败！\r\n\r\nMsg:{0}\r\nSource:{1}", ex.Message,ex.StackTrace));
			}
		}

		/// <summary>
		/// After a removal, selecting index 0 raises SelectedIndexChanged, which refills the fields
		/// from the next account. The last removal empties the fields instead.
		/// </summary>
		private void clearAccountPictureBox_Click(object sender, EventArgs e)
		{
			try
			{
				if (!string.IsNullOrWhiteSpace(this.accountComboBox.Text))
				{
					long qq = long.Parse(this.accountComboBox.Text);
					var account = this.accounts.FirstOrDefault(d => d.QQ == qq);
					if (account != null)
					{
						this.accounts.Remove(account);
						Database.SaveAccounts(accounts);
						this.accountComboBox.Items.Remove(account.QQ);
						if (this.accountComboBox.Items.Count > 0)
						{
							this.accountComboBox.SelectedIndex = 0;
						}
						else
						{
							this.accountComboBox.Text = "";
							this.passwordTextBox.Clear();
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void accountComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Mono raises this with nothing selected when the selected account is removed.
			if (this.accountComboBox.SelectedIndex < 0)
			{
				return;
			}
			try
			{
				// Refills the password, status and auto-login box from the saved record of the
				// selected number.
				var account = this.accounts.FirstOrDefault(d => d.QQ == long.Parse(this.accountComboBox.Text));
				if (account != null)
				{
					this.accountComboBox.Text = account.QQ.ToString();
					this.passwordTextBox.Text = account.Password;
					this.statusComboBox.Text = account.LoginStatus;
					this.autoIploginCheckBox.Checked = account.AutoLogin;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Format("无权操作！\r\n\r\nMsg:{0}\r\nSource:{1}", ex.Message, ex.StackTrace));
			}
		}

		/// <summary>
		/// TextUpdate fires only on user typing. The regex admits 0 or digits without a leading
		/// zero. A known number fills in its saved details; an unknown one clears the password so
		/// another account's password is not kept.
		/// </summary>
		private void accountComboBox_TextUpdate(object sender, EventArgs e)
		{
			try
			{
				if (System.Text.RegularExpressions.Regex.IsMatch(this.accountComboBox.Text, @"^(0|[1-9]\d*)$"))
				{
					var account = this.accounts.FirstOrDefault(d => d.QQ == long.Parse(this.accountComboBox.Text));
					// 如果查找到了，则自动填充
					if (account != null)
					{
						this.accountComboBox.Text = account.QQ.ToString();
						this.passwordTextBox.Text = account.Password;
						this.statusComboBox.Text = account.LoginStatus;
						this.autoIploginCheckBox.Checked = account.AutoLogin;
					}
					else
					{
						this.passwordTextBox.Clear();
					}
				}
			}
			catch (Exception)
			{
				// 输入过程中会存在异常，此处忽略
			}
		}

		/// <summary>
		/// Rebuilds the server list with AppConstInfo.DEFAULTSERVER first and selected, followed by
		/// the list for Udp or for anything else. Any user-typed server is lost.
		/// </summary>
		private void selectTabComboBox_TextUpdate(object sender, EventArgs e)
		{
			try
			{
				this.selectServerComboBox.Items.Clear();
				this.selectServerComboBox.Items.Add(AppConstInfo.DEFAULTSERVER);
				this.selectServerComboBox.Text = AppConstInfo.DEFAULTSERVER;
				if (this.selectTabComboBox.Text == "Udp")
				{
					this.selectServerComboBox.Items.AddRange(new string[] {
                "sz.tencent.com",
                "cgi.connect.qq.com",
                "configsvr.msg.qq.com",
                "bvts.tencent.com    ",
                "im.qq.com",
                "z.sz.tencent.com",
                "cunet.sz.tencent.com",
                "updspeedup.sh.tencent.com",
                "chat.sz.tencent.com"});
				}
				else
				{
					this.selectServerComboBox.Items.AddRange(new string[] {
                "qqtest.tencent.com",
                "wj.qq.com",
                "cgi1.web.qq.com",
                "cgi2.web.qq.com",
                "web.tencent.com"});
				}
			}
			catch (Exception)
			{
			}
		}

		private void selectTabComboBox_TextChanged(object sender, EventArgs e)
		{
			// 切换协议，刷新Servers
			selectTabComboBox_TextUpdate(null, EventArgs.Empty);
		}

		/// <summary>
		/// Logout is always called. An enabled login button means no login is pending, so the
		/// window closes; otherwise the click only ends the wait by restoring the button.
		/// </summary>
		private void _exitButton_Click(object sender, EventArgs e)
		{
			this.qqclient.Logout();
			if (this._loginButton.Enabled)
			{
				this.Close();
			}
			else
			{
				this._loginButton.Enabled = !this.DesignMode;
				this._loginButton.Text = "登陆";
			}
		}

		/// <summary>
		/// Both boxes are trimmed and written back. The licence must parse as a Guid and the
		/// account as a uint above 0. After confirmation, a query to the LicenceServer app setting
		/// is sent and its UTF-8 response is shown as is.
		/// </summary>
		private void _authLicenceButton_Click(object sender, EventArgs e)
		{

			this._accountTextBox.Text = this._accountTextBox.Text.Trim();
			this._licenceTextBox.Text = this._licenceTextBox.Text.Trim();
			uint qq = 0;
			Guid licence = default(Guid);
			if (Guid.TryParse(this._licenceTextBox.Text, out licence)
				&& uint.TryParse(this._accountTextBox.Text, out qq) && qq > 0)
			{
				if (MessageBox.Show(string.Format("帐户:{0}\r\n\r\n验证卡密，确定？", qq), "系统提示", MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
				{
					string url = string.Format(System.Configuration.ConfigurationManager.AppSettings["LicenceServer"] + "?qq={0}&licence={1}", qq, this._licenceTextBox.Text);
					string html = Encoding.UTF8.GetString(new WebClient().DownloadData(url));
					DialogResult dr = MessageBox.Show(html);
				}
			}
			else
			{
				DialogResult dr = MessageBox.Show("无效卡密！");
			}
		}

		/// <summary>
		/// components owns the ToolTip; the timer is not part of it, so it is disposed separately.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			// The client lives on after the window, so its events are let go of here.
			if (disposing)
			{
				this.qqclient.LoginStatusChanged -= qqClient_LoginStatusChanged;
				this.qqclient.Licence -= qqClient_Licence;
				this.qqclient.SystemMessage -= qqClient_SystemMessage;
				this._loginTimer.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the three tab pages and the status strip and wires every control event handler
		/// used above. AcceptButton makes Enter act as a login click.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(LoginForm));
			this.tabControl = new TabControl();
			this.loginTabPage = new TabPage();
			this.autoIploginCheckBox = new CheckBox();
			this.statusComboBox = new ComboBox();
			this.savepass_checkBox = new CheckBox();
			this.passwordTextBox = new TextBox();
			this.exitButton = new Button();
			this._loginButton = new Button();
			this.clearAccountButton = new Button();
			this.accountComboBox = new ComboBox();
			this.statusTextLabel = new Label();
			this.passwordLabel = new Label();
			this.accountLabel = new Label();
			this.serverTabPage = new TabPage();
			this.serverNoteLabel = new Label();
			this.selectServerComboBox = new ComboBox();
			this.selectTabComboBox = new ComboBox();
			this.protocolLabel = new Label();
			this.serverLabel = new Label();
			this.licenceTabPage = new TabPage();
			this._authLicenceButton = new Button();
			this._accountTextBox = new TextBox();
			this._licenceTextBox = new TextBox();
			this.licenceHintLabel = new Label();
			this.licenceAccountLabel = new Label();
			this.licenceLabel = new Label();
			this.toolTip = new ToolTip(this.components);
			this.statusStrip = new StatusStrip();
			this.statusLabel = new ToolStripStatusLabel();
			this.tabControl.SuspendLayout();
			this.loginTabPage.SuspendLayout();
			this.serverTabPage.SuspendLayout();
			this.licenceTabPage.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.SuspendLayout();
			// tabControl
			this.tabControl.Controls.Add(this.loginTabPage);
			this.tabControl.Controls.Add(this.serverTabPage);
			this.tabControl.Controls.Add(this.licenceTabPage);
			this.tabControl.Dock = DockStyle.Fill;
			this.tabControl.Location = new Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new Size(300, 200);
			this.tabControl.TabIndex = 0;
			// loginTabPage
			this.loginTabPage.Controls.Add(this.autoIploginCheckBox);
			this.loginTabPage.Controls.Add(this.statusComboBox);
			this.loginTabPage.Controls.Add(this.savepass_checkBox);
			this.loginTabPage.Controls.Add(this.passwordTextBox);
			this.loginTabPage.Controls.Add(this.exitButton);
			this.loginTabPage.Controls.Add(this._loginButton);
			this.loginTabPage.Controls.Add(this.clearAccountButton);
			this.loginTabPage.Controls.Add(this.accountComboBox);
			this.loginTabPage.Controls.Add(this.statusTextLabel);
			this.loginTabPage.Controls.Add(this.passwordLabel);
			this.loginTabPage.Controls.Add(this.accountLabel);
			this.loginTabPage.Location = new Point(4, 22);
			this.loginTabPage.Name = "loginTabPage";
			this.loginTabPage.Padding = new Padding(3);
			this.loginTabPage.Size = new Size(292, 174);
			this.loginTabPage.TabIndex = 0;
			this.loginTabPage.Text = "登陆";
			this.loginTabPage.UseVisualStyleBackColor = true;
			// autoIploginCheckBox
			this.autoIploginCheckBox.AutoSize = true;
			this.autoIploginCheckBox.Location = new Point(140, 105);
			this.autoIploginCheckBox.Name = "autoIploginCheckBox";
			this.autoIploginCheckBox.Size = new Size(72, 16);
			this.autoIploginCheckBox.TabIndex = 8;
			this.autoIploginCheckBox.Text = "自动登陆";
			this.autoIploginCheckBox.UseVisualStyleBackColor = true;
			// statusComboBox
			this.statusComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.statusComboBox.FormattingEnabled = true;
			this.statusComboBox.Items.AddRange(new object[] {
				"离线",
				"在线",
				"离开",
				"忙碌",
				"请勿打扰",
				"隐身"});
			this.statusComboBox.Location = new Point(62, 75);
			this.statusComboBox.Name = "statusComboBox";
			this.statusComboBox.Size = new Size(150, 20);
			this.statusComboBox.TabIndex = 6;
			// savepass_checkBox
			this.savepass_checkBox.AutoSize = true;
			this.savepass_checkBox.Checked = true;
			this.savepass_checkBox.CheckState = CheckState.Checked;
			this.savepass_checkBox.Location = new Point(62, 105);
			this.savepass_checkBox.Name = "savepass_checkBox";
			this.savepass_checkBox.Size = new Size(72, 16);
			this.savepass_checkBox.TabIndex = 7;
			this.savepass_checkBox.Text = "记住密码";
			this.savepass_checkBox.UseVisualStyleBackColor = true;
			// passwordTextBox
			this.passwordTextBox.Location = new Point(62, 45);
			this.passwordTextBox.Name = "passwordTextBox";
			this.passwordTextBox.PasswordChar = '*';
			this.passwordTextBox.Size = new Size(150, 21);
			this.passwordTextBox.TabIndex = 4;
			this.toolTip.SetToolTip(this.passwordTextBox, "可输入明文密码或32位MD5密码");
			// exitButton
			this.exitButton.Location = new Point(150, 135);
			this.exitButton.Name = "exitButton";
			this.exitButton.Size = new Size(75, 23);
			this.exitButton.TabIndex = 10;
			this.exitButton.Text = "退出";
			this.exitButton.UseVisualStyleBackColor = true;
			this.exitButton.Click += new EventHandler(this._exitButton_Click);
			// _loginButton
			this._loginButton.Location = new Point(62, 135);
			this._loginButton.Name = "_loginButton";
			this._loginButton.Size = new Size(75, 23);
			this._loginButton.TabIndex = 9;
			this._loginButton.Text = "登陆";
			this._loginButton.UseVisualStyleBackColor = true;
			this._loginButton.Click += new EventHandler(this.loginButton_Click);
			// clearAccountButton
			this.clearAccountButton.Location = new Point(218, 13);
			this.clearAccountButton.Name = "clearAccountButton";
			this.clearAccountButton.Size = new Size(60, 23);
			this.clearAccountButton.TabIndex = 2;
			this.clearAccountButton.Text = "删除";
			this.clearAccountButton.UseVisualStyleBackColor = true;
			this.clearAccountButton.Click += new EventHandler(this.clearAccountPictureBox_Click);
			// accountComboBox
			this.accountComboBox.FormattingEnabled = true;
			this.accountComboBox.Location = new Point(62, 15);
			this.accountComboBox.MaxLength = 12;
			this.accountComboBox.Name = "accountComboBox";
			this.accountComboBox.Size = new Size(150, 20);
			this.accountComboBox.TabIndex = 1;
			this.accountComboBox.SelectedIndexChanged += new EventHandler(this.accountComboBox_SelectedIndexChanged);
			this.accountComboBox.TextUpdate += new EventHandler(this.accountComboBox_TextUpdate);
			// statusTextLabel
			this.statusTextLabel.AutoSize = true;
			this.statusTextLabel.Location = new Point(15, 78);
			this.statusTextLabel.Name = "statusTextLabel";
			this.statusTextLabel.Size = new Size(41, 12);
			this.statusTextLabel.TabIndex = 5;
			this.statusTextLabel.Text = "状态：";
			// passwordLabel
			this.passwordLabel.AutoSize = true;
			this.passwordLabel.Location = new Point(15, 48);
			this.passwordLabel.Name = "passwordLabel";
			this.passwordLabel.Size = new Size(41, 12);
			this.passwordLabel.TabIndex = 3;
			this.passwordLabel.Text = "密码：";
			// accountLabel
			this.accountLabel.AutoSize = true;
			this.accountLabel.Location = new Point(15, 18);
			this.accountLabel.Name = "accountLabel";
			this.accountLabel.Size = new Size(41, 12);
			this.accountLabel.TabIndex = 0;
			this.accountLabel.Text = "帐号：";
			// serverTabPage
			this.serverTabPage.Controls.Add(this.serverNoteLabel);
			this.serverTabPage.Controls.Add(this.selectServerComboBox);
			this.serverTabPage.Controls.Add(this.selectTabComboBox);
			this.serverTabPage.Controls.Add(this.protocolLabel);
			this.serverTabPage.Controls.Add(this.serverLabel);
			this.serverTabPage.Location = new Point(4, 22);
			this.serverTabPage.Name = "serverTabPage";
			this.serverTabPage.Padding = new Padding(3);
			this.serverTabPage.Size = new Size(292, 174);
			this.serverTabPage.TabIndex = 1;
			this.serverTabPage.Text = "网络设置";
			this.serverTabPage.UseVisualStyleBackColor = true;
			// serverNoteLabel
			this.serverNoteLabel.AutoSize = true;
			this.serverNoteLabel.Location = new Point(15, 85);
			this.serverNoteLabel.Name = "serverNoteLabel";
			this.serverNoteLabel.Size = new Size(221, 12);
			this.serverNoteLabel.TabIndex = 4;
			this.serverNoteLabel.Text = "登陆失败时可尝试更换协议或服务器";
			// selectServerComboBox
			this.selectServerComboBox.FormattingEnabled = true;
			this.selectServerComboBox.Location = new Point(70, 45);
			this.selectServerComboBox.Name = "selectServerComboBox";
			this.selectServerComboBox.Size = new Size(200, 20);
			this.selectServerComboBox.TabIndex = 3;
			this.toolTip.SetToolTip(this.selectServerComboBox, "可输入服务器域名或IP");
			// selectTabComboBox
			this.selectTabComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.selectTabComboBox.FormattingEnabled = true;
			this.selectTabComboBox.Items.AddRange(new object[] {
				"Udp",
				"Tcp"});
			this.selectTabComboBox.Location = new Point(70, 15);
			this.selectTabComboBox.Name = "selectTabComboBox";
			this.selectTabComboBox.Size = new Size(200, 20);
			this.selectTabComboBox.TabIndex = 1;
			this.selectTabComboBox.TextUpdate += new EventHandler(this.selectTabComboBox_TextUpdate);
			this.selectTabComboBox.TextChanged += new EventHandler(this.selectTabComboBox_TextChanged);
			// Mono raises no TextChanged when a drop-down list's selection changes.
			this.selectTabComboBox.SelectedIndexChanged += new EventHandler(this.selectTabComboBox_TextChanged);
			// protocolLabel
			this.protocolLabel.AutoSize = true;
			this.protocolLabel.Location = new Point(15, 18);
			this.protocolLabel.Name = "protocolLabel";
			this.protocolLabel.Size = new Size(41, 12);
			this.protocolLabel.TabIndex = 0;
			this.protocolLabel.Text = "协议：";
			// serverLabel
			this.serverLabel.AutoSize = true;
			this.serverLabel.Location = new Point(15, 48);
			this.serverLabel.Name = "serverLabel";
			this.serverLabel.Size = new Size(53, 12);
			this.serverLabel.TabIndex = 2;
			this.serverLabel.Text = "服务器：";
			// licenceTabPage
			this.licenceTabPage.Controls.Add(this._authLicenceButton);
			this.licenceTabPage.Controls.Add(this._accountTextBox);
			this.licenceTabPage.Controls.Add(this._licenceTextBox);
			this.licenceTabPage.Controls.Add(this.licenceHintLabel);
			this.licenceTabPage.Controls.Add(this.licenceAccountLabel);
			this.licenceTabPage.Controls.Add(this.licenceLabel);
			this.licenceTabPage.Location = new Point(4, 22);
			this.licenceTabPage.Name = "licenceTabPage";
			this.licenceTabPage.Padding = new Padding(3);
			this.licenceTabPage.Size = new Size(292, 174);
			this.licenceTabPage.TabIndex = 2;
			this.licenceTabPage.Text = "卡密验证";
			this.licenceTabPage.UseVisualStyleBackColor = true;
			// _authLicenceButton
			this._authLicenceButton.Location = new Point(62, 105);
			this._authLicenceButton.Name = "_authLicenceButton";
			this._authLicenceButton.Size = new Size(75, 23);
			this._authLicenceButton.TabIndex = 5;
			this._authLicenceButton.Text = "验证";
			this._authLicenceButton.UseVisualStyleBackColor = true;
			this._authLicenceButton.Click += new EventHandler(this._authLicenceButton_Click);
			// _accountTextBox
			this._accountTextBox.Location = new Point(62, 45);
			this._accountTextBox.Name = "_accountTextBox";
			this._accountTextBox.Size = new Size(210, 21);
			this._accountTextBox.TabIndex = 2;
			// _licenceTextBox
			this._licenceTextBox.Location = new Point(62, 75);
			this._licenceTextBox.Name = "_licenceTextBox";
			this._licenceTextBox.Size = new Size(210, 21);
			this._licenceTextBox.TabIndex = 4;
			// licenceHintLabel
			this.licenceHintLabel.AutoSize = true;
			this.licenceHintLabel.Location = new Point(15, 18);
			this.licenceHintLabel.Name = "licenceHintLabel";
			this.licenceHintLabel.Size = new Size(197, 12);
			this.licenceHintLabel.TabIndex = 0;
			this.licenceHintLabel.Text = "请输入需要授权的帐号及卡密";
			this.toolTip.SetToolTip(this.licenceHintLabel, "卡密");
			// licenceAccountLabel
			this.licenceAccountLabel.AutoSize = true;
			this.licenceAccountLabel.Location = new Point(15, 48);
			this.licenceAccountLabel.Name = "licenceAccountLabel";
			this.licenceAccountLabel.Size = new Size(41, 12);
			this.licenceAccountLabel.TabIndex = 1;
			this.licenceAccountLabel.Text = "帐号：";
			// licenceLabel
			this.licenceLabel.AutoSize = true;
			this.licenceLabel.Location = new Point(15, 78);
			this.licenceLabel.Name = "licenceLabel";
			this.licenceLabel.Size = new Size(41, 12);
			this.licenceLabel.TabIndex = 3;
			this.licenceLabel.Text = "卡密：";
			// statusStrip
			this.statusStrip.Items.AddRange(new ToolStripItem[] {
				this.statusLabel});
			this.statusStrip.Location = new Point(0, 200);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new Size(300, 22);
			this.statusStrip.TabIndex = 1;
			this.statusStrip.Text = "statusStrip";
			// statusLabel
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new Size(131, 17);
			// LoginForm
			this.AcceptButton = this._loginButton;
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(300, 222);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.statusStrip);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Icon = (Icon)resources.GetObject("$this.Icon");
			this.MaximizeBox = false;
			this.Name = "LoginForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "登陆";
			this.Load += new EventHandler(this.LoginForm_Load);
			this.tabControl.ResumeLayout(false);
			this.loginTabPage.ResumeLayout(false);
			this.loginTabPage.PerformLayout();
			this.serverTabPage.ResumeLayout(false);
			this.serverTabPage.PerformLayout();
			this.licenceTabPage.ResumeLayout(false);
			this.licenceTabPage.PerformLayout();
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
