using System.Windows.Forms;
namespace Packets
{
    partial class MainForm {
        private void InitializeComponent() {
            components=new System.ComponentModel.Container();
			 System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.mainTabs = new System.Windows.Forms.TabControl();
			this.loginTab = new System.Windows.Forms.TabPage();
			this.browser = new System.Windows.Forms.WebBrowser();
			this.contactTab = new System.Windows.Forms.TabPage();
			this.sendButton = new System.Windows.Forms.Button();
			this.messageBox = new System.Windows.Forms.TextBox();
			this.accountCombo = new System.Windows.Forms.ComboBox();
			this.targetCombo = new System.Windows.Forms.ComboBox();
			this.accountLabel = new System.Windows.Forms.Label();
			this.targetLabel = new System.Windows.Forms.Label();
			this.messageList = new System.Windows.Forms.ListView();
			this.friendNameHeader = new System.Windows.Forms.ColumnHeader();
			this.friendQQHeader = new System.Windows.Forms.ColumnHeader();
			this.friendStatusHeader = new System.Windows.Forms.ColumnHeader();
			this.friendRemarkHeader = new System.Windows.Forms.ColumnHeader();
			this.friendGroupHeader = new System.Windows.Forms.ColumnHeader();
			this.friendLevelHeader = new System.Windows.Forms.ColumnHeader();
			this.friendLastSeenHeader = new System.Windows.Forms.ColumnHeader();
			this.friendNoteHeader = new System.Windows.Forms.ColumnHeader();
			this.friendSequenceHeader = new System.Windows.Forms.ColumnHeader();
			this.adminLevelHeader = new System.Windows.Forms.ColumnHeader();
			this.adminNoteHeader = new System.Windows.Forms.ColumnHeader();
			this.groupMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.groupRefreshItem = new System.Windows.Forms.ToolStripMenuItem();
			this.groupTab = new System.Windows.Forms.TabPage();
			this.groupSendButton = new System.Windows.Forms.Button();
			this.groupMessageBox = new System.Windows.Forms.TextBox();
			this.fieldComboBox = new System.Windows.Forms.ComboBox();
			this.groupTargetCombo = new System.Windows.Forms.ComboBox();
			this.groupLabel = new System.Windows.Forms.Label();
			this.groupTargetLabel = new System.Windows.Forms.Label();
			this.cardListView = new System.Windows.Forms.ListView();
			this.groupNameHeader = new System.Windows.Forms.ColumnHeader();
			this.groupQQHeader = new System.Windows.Forms.ColumnHeader();
			this.groupActiveHeader = new System.Windows.Forms.ColumnHeader();
			this.groupCountHeader = new System.Windows.Forms.ColumnHeader();
			this.groupOwnerHeader = new System.Windows.Forms.ColumnHeader();
			this.groupNoteHeader = new System.Windows.Forms.ColumnHeader();
			this.listMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.listCopyItem = new System.Windows.Forms.ToolStripMenuItem();
			this.listDeleteItem = new System.Windows.Forms.ToolStripMenuItem();
			this.listRefreshItem = new System.Windows.Forms.ToolStripMenuItem();
			this.listDetailItem = new System.Windows.Forms.ToolStripMenuItem();
			this.adminTab = new System.Windows.Forms.TabPage();
			this.adminList = new System.Windows.Forms.ListView();
			this.adminNameHeader = new System.Windows.Forms.ColumnHeader();
			this.adminQQHeader = new System.Windows.Forms.ColumnHeader();
			this.adminStatusHeader = new System.Windows.Forms.ColumnHeader();
			this.adminSendButton = new System.Windows.Forms.Button();
			this.adminTextBox = new System.Windows.Forms.TextBox();
			this.adminTargetLabel = new System.Windows.Forms.Label();
			this.adminCombo = new System.Windows.Forms.ComboBox();
			this.adminLabel = new System.Windows.Forms.Label();
			this.messageTab = new System.Windows.Forms.TabPage();
			this.logBox = new System.Windows.Forms.TextBox();
			this.messageIdHeader = new System.Windows.Forms.ColumnHeader();
			this.messageTimeHeader = new System.Windows.Forms.ColumnHeader();
			this.messageSenderHeader = new System.Windows.Forms.ColumnHeader();
			this.messageTextHeader = new System.Windows.Forms.ColumnHeader();
			this.messageStatusHeader = new System.Windows.Forms.ColumnHeader();
			this.logTimeHeader = new System.Windows.Forms.ColumnHeader();
			this.mainMenu = new System.Windows.Forms.MenuStrip();
			this.trayLoginItem = new System.Windows.Forms.ToolStripMenuItem();
			this.startMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.stopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.restartMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.importMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.settingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.trayLogoutItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.trayExitItem = new System.Windows.Forms.ToolStripMenuItem();
			this.adminMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.adminRefreshItem = new System.Windows.Forms.ToolStripMenuItem();
			this.statusBar = new System.Windows.Forms.StatusStrip();
			this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.trayIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.trayMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.trayShowItem = new System.Windows.Forms.ToolStripMenuItem();
			this.trayHideItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.mainTabs.SuspendLayout();
			this.loginTab.SuspendLayout();
			this.contactTab.SuspendLayout();
			this.groupMenu.SuspendLayout();
			this.groupTab.SuspendLayout();
			this.listMenu.SuspendLayout();
			this.adminTab.SuspendLayout();
			this.messageTab.SuspendLayout();
			this.mainMenu.SuspendLayout();
			this.statusBar.SuspendLayout();
			this.trayMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainTabs
			// 
			this.mainTabs.Controls.Add(this.loginTab);
			this.mainTabs.Controls.Add(this.contactTab);
			this.mainTabs.Controls.Add(this.groupTab);
			this.mainTabs.Controls.Add(this.adminTab);
			this.mainTabs.Controls.Add(this.messageTab);
			this.mainTabs.Dock = System.Windows.Forms.DockStyle.Top;
			this.mainTabs.Location = new System.Drawing.Point(0,0);
			this.mainTabs.Name = "tabControl1";
			this.mainTabs.SelectedIndex = 0;
			this.mainTabs.Size = new System.Drawing.Size(600,388);
			this.mainTabs.TabIndex = 0;
			// 
			// loginTab
			// 
			this.loginTab.Controls.Add(this.browser);
			this.loginTab.Location = new System.Drawing.Point(0,23);
			this.loginTab.Name = "tabPage1";
			this.loginTab.Padding = new System.Windows.Forms.Padding(3);
			this.loginTab.Size = new System.Drawing.Size(600,365);
			this.loginTab.TabIndex = 0;
			this.loginTab.Text = "用户界面";
			this.loginTab.UseVisualStyleBackColor = true;
			// 
			// browser
			// 
			this.browser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.browser.Location = new System.Drawing.Point(3,3);
			this.browser.MinimumSize = new System.Drawing.Size(20,20);
			this.browser.Name = "webBrowser1";
			this.browser.ScriptErrorsSuppressed = true;
			this.browser.Size = new System.Drawing.Size(594,359);
			this.browser.TabIndex = 0;
			this.browser.Url = new System.Uri("", System.UriKind.Relative);
			// 
			// contactTab
			// 
			this.contactTab.Controls.Add(this.sendButton);
			this.contactTab.Controls.Add(this.messageBox);
			this.contactTab.Controls.Add(this.accountCombo);
			this.contactTab.Controls.Add(this.targetCombo);
			this.contactTab.Controls.Add(this.accountLabel);
			this.contactTab.Controls.Add(this.targetLabel);
			this.contactTab.Controls.Add(this.messageList);
			this.contactTab.Location = new System.Drawing.Point(0,23);
			this.contactTab.Name = "tabPage2";
			this.contactTab.Size = new System.Drawing.Size(600,365);
			this.contactTab.TabIndex = 1;
			this.contactTab.Text = "子菜单设置";
			this.contactTab.UseVisualStyleBackColor = true;
			// 
			// sendButton
			// 
			this.sendButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.sendButton.Location = new System.Drawing.Point(528,345);
			this.sendButton.Name = "button1";
			this.sendButton.Size = new System.Drawing.Size(66,23);
			this.sendButton.TabIndex = 9;
			this.sendButton.Text = "添加";
			this.sendButton.UseVisualStyleBackColor = true;
			this.sendButton.Click += new System.EventHandler(this.OnTradeSearchClick);
			// 
			// messageBox
			// 
			this.messageBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right);
			this.messageBox.Location = new System.Drawing.Point(301,347);
			this.messageBox.Name = "comboBox1_子菜单额外参数";
			this.messageBox.Size = new System.Drawing.Size(221,21);
			this.messageBox.TabIndex = 7;
			// 
			// accountCombo
			// 
			this.accountCombo.Anchor = ((System.Windows.Forms.AnchorStyles.Top 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right);
			this.accountCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.accountCombo.FormattingEnabled = true;
			this.accountCombo.Items.AddRange(new object[] {
						"查询本机余额",
						"扣除本机余额",
						"查询上分网站余额",
						"扣除上分网站余额",
						"查询彩虹易支付余额",
						"扣除彩虹易支付余额",
						"查询上级代理余额",
						"扣除上级代理余额",
						"提现余额"});
			this.accountCombo.Location = new System.Drawing.Point(57,347);
			this.accountCombo.Name = "comboBox2_父菜单";
			this.accountCombo.Size = new System.Drawing.Size(131,20);
			this.accountCombo.TabIndex = 6;
			// 
			// targetCombo
			// 
			this.targetCombo.Anchor = ((System.Windows.Forms.AnchorStyles.Top 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right);
			this.targetCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.targetCombo.FormattingEnabled = true;
			this.targetCombo.Location = new System.Drawing.Point(229,347);
			this.targetCombo.Name = "comboBox3_命令类型";
			this.targetCombo.Size = new System.Drawing.Size(66,20);
			this.targetCombo.TabIndex = 5;
			this.targetCombo.SelectedIndexChanged += new System.EventHandler(this.OnTradePageChanged);
			// 
			// accountLabel
			// 
			this.accountLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right);
			this.accountLabel.AutoSize = true;
			this.accountLabel.Location = new System.Drawing.Point(39,347);
			this.accountLabel.Name = "label1";
			this.accountLabel.Size = new System.Drawing.Size(17,12);
			this.accountLabel.TabIndex = 4;
			this.accountLabel.Text = "-->";
			// 
			// targetLabel
			// 
			this.targetLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right);
			this.targetLabel.AutoSize = true;
			this.targetLabel.Location = new System.Drawing.Point(2,347);
			this.targetLabel.Name = "label2";
			this.targetLabel.Size = new System.Drawing.Size(35,12);
			this.targetLabel.TabIndex = 3;
			this.targetLabel.Text = "父菜单";
			// 
			// messageList
			// 
			this.messageList.Anchor = (((System.Windows.Forms.AnchorStyles.Top 
						| System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right);
			this.messageList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
						this.friendNameHeader,
						this.friendQQHeader,
						this.friendStatusHeader,
						this.friendRemarkHeader,
						this.friendGroupHeader,
						this.friendLevelHeader,
						this.friendLastSeenHeader,
						this.friendNoteHeader,
						this.friendSequenceHeader,
						this.adminLevelHeader,
						this.adminNoteHeader});
			this.messageList.ContextMenuStrip = this.groupMenu;
			this.messageList.FullRowSelect = true;
			this.messageList.GridLines = true;
			this.messageList.Location = new System.Drawing.Point(2,2);
			this.messageList.Name = "listView1_子菜单";
			this.messageList.Size = new System.Drawing.Size(592,340);
			this.messageList.TabIndex = 2;
			this.messageList.UseCompatibleStateImageBehavior = false;
			this.messageList.View = System.Windows.Forms.View.Details;
			this.messageList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnTradeColumnClick);
			// 
			// friendNameHeader
			// 
			this.friendNameHeader.Text = "父菜单";
			this.friendNameHeader.Width = 49;
			// 
			// friendQQHeader
			// 
			this.friendQQHeader.Text = "菜单名";
			this.friendQQHeader.Width = 80;
			// 
			// friendStatusHeader
			// 
			this.friendStatusHeader.Text = "菜单ID";
			this.friendStatusHeader.Width = 50;
			// 
			// friendRemarkHeader
			// 
			this.friendRemarkHeader.Text = "命令类型";
			this.friendRemarkHeader.Width = 71;
			// 
			// friendGroupHeader
			// 
			this.friendGroupHeader.Text = "pos";
			this.friendGroupHeader.Width = 70;
			// 
			// friendLevelHeader
			// 
			this.friendLevelHeader.Text = "osize";
			this.friendLevelHeader.Width = 50;
			// 
			// friendLastSeenHeader
			// 
			this.friendLastSeenHeader.Text = "nsize";
			this.friendLastSeenHeader.Width = 120;
			// 
			// friendNoteHeader
			// 
			this.friendNoteHeader.Text = "title";
			this.friendNoteHeader.Width = 100;
			// 
			// friendSequenceHeader
			// 
			this.friendSequenceHeader.Text = "额外参数";
			this.friendSequenceHeader.Width = 50;
			// 
			// adminLevelHeader
			// 
			this.adminLevelHeader.Text = "compile";
			this.adminLevelHeader.Width = 50;
			// 
			// adminNoteHeader
			// 
			this.adminNoteHeader.Text = "时间";
			this.adminNoteHeader.Width = 100;
			// 
			// groupMenu
			// 
			this.groupMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.groupRefreshItem});
			this.groupMenu.Name = "contextMenuStrip2";
			this.groupMenu.Size = new System.Drawing.Size(61,26);
			this.groupMenu.Opening += new System.ComponentModel.CancelEventHandler(this.OnTradeMenuOpening);
			// 
			// groupRefreshItem
			// 
			this.groupRefreshItem.Name = "menuItem8_子菜单右键_编辑";
			this.groupRefreshItem.Size = new System.Drawing.Size(60,22);
			this.groupRefreshItem.Text = "编辑";
			this.groupRefreshItem.Click += new System.EventHandler(this.OnCopyTradeClick);
			// 
			// groupTab
			// 
			this.groupTab.Controls.Add(this.groupSendButton);
			this.groupTab.Controls.Add(this.groupMessageBox);
			this.groupTab.Controls.Add(this.fieldComboBox);
			this.groupTab.Controls.Add(this.groupTargetCombo);
			this.groupTab.Controls.Add(this.groupLabel);
			this.groupTab.Controls.Add(this.groupTargetLabel);
			this.groupTab.Controls.Add(this.cardListView);
			this.groupTab.Location = new System.Drawing.Point(0,23);
			this.groupTab.Name = "tabPage3";
			this.groupTab.Size = new System.Drawing.Size(600,365);
			this.groupTab.TabIndex = 2;
			this.groupTab.Text = "父菜单设置";
			this.groupTab.UseVisualStyleBackColor = true;
			// 
			// groupSendButton
			// 
			this.groupSendButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.groupSendButton.Location = new System.Drawing.Point(528,344);
			this.groupSendButton.Name = "button3";
			this.groupSendButton.Size = new System.Drawing.Size(66,22);
			this.groupSendButton.TabIndex = 8;
			this.groupSendButton.Text = "添加";
			this.groupSendButton.UseVisualStyleBackColor = true;
			this.groupSendButton.Click += new System.EventHandler(this.OnCardSearchClick);
			// 
			// groupMessageBox
			// 
			this.groupMessageBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right);
			this.groupMessageBox.Location = new System.Drawing.Point(260,346);
			this.groupMessageBox.Name = "textBox5";
			this.groupMessageBox.Size = new System.Drawing.Size(262,21);
			this.groupMessageBox.TabIndex = 7;
			this.groupMessageBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnCardSearchKeyUp);
			// 
			// fieldComboBox
			// 
			this.fieldComboBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right);
			this.fieldComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.fieldComboBox.FormattingEnabled = true;
			this.fieldComboBox.Items.AddRange(new object[] {
						"查询本机余额",
						"扣除本机余额",
						"查询上分网站余额",
						"扣除上分网站余额",
						"查询彩虹易支付余额",
						"扣除彩虹易支付余额",
						"查询上级代理余额"});
			this.fieldComboBox.Location = new System.Drawing.Point(54,347);
			this.fieldComboBox.Name = "comboBox8";
			this.fieldComboBox.Size = new System.Drawing.Size(200,20);
			this.fieldComboBox.TabIndex = 5;
			// 
			// groupTargetCombo
			// 
			this.groupTargetCombo.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right);
			this.groupTargetCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.groupTargetCombo.FormattingEnabled = true;
			this.groupTargetCombo.Location = new System.Drawing.Point(54,347);
			this.groupTargetCombo.Name = "comboBox9";
			this.groupTargetCombo.Size = new System.Drawing.Size(200,20);
			this.groupTargetCombo.TabIndex = 6;
			this.groupTargetCombo.SelectedIndexChanged += new System.EventHandler(this.OnCardPageChanged);
			// 
			// groupLabel
			// 
			this.groupLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right);
			this.groupLabel.AutoSize = true;
			this.groupLabel.Location = new System.Drawing.Point(39,347);
			this.groupLabel.Name = "label12";
			this.groupLabel.Size = new System.Drawing.Size(17,12);
			this.groupLabel.TabIndex = 3;
			this.groupLabel.Text = "-->";
			// 
			// groupTargetLabel
			// 
			this.groupTargetLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right);
			this.groupTargetLabel.AutoSize = true;
			this.groupTargetLabel.Location = new System.Drawing.Point(2,347);
			this.groupTargetLabel.Name = "label13";
			this.groupTargetLabel.Size = new System.Drawing.Size(47,12);
			this.groupTargetLabel.TabIndex = 2;
			this.groupTargetLabel.Text = "命令类型";
			// 
			// cardListView
			// 
			this.cardListView.Anchor = (((System.Windows.Forms.AnchorStyles.Top 
						| System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right);
			this.cardListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
						this.groupNameHeader,
						this.groupQQHeader,
						this.groupActiveHeader,
						this.groupCountHeader,
						this.groupOwnerHeader,
						this.groupNoteHeader});
			this.cardListView.ContextMenuStrip = this.listMenu;
			this.cardListView.FullRowSelect = true;
			this.cardListView.GridLines = true;
			this.cardListView.Location = new System.Drawing.Point(2,2);
			this.cardListView.Name = "listView2_父菜单";
			this.cardListView.Size = new System.Drawing.Size(592,339);
			this.cardListView.TabIndex = 0;
			this.cardListView.UseCompatibleStateImageBehavior = false;
			this.cardListView.View = System.Windows.Forms.View.Details;
			this.cardListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnCardColumnClick);
			// 
			// groupNameHeader
			// 
			this.groupNameHeader.Text = "菜单名";
			this.groupNameHeader.Width = 49;
			// 
			// groupQQHeader
			// 
			this.groupQQHeader.Text = "菜单ID";
			// 
			// groupActiveHeader
			// 
			this.groupActiveHeader.Text = "命令类型";
			this.groupActiveHeader.Width = 71;
			// 
			// groupCountHeader
			// 
			this.groupCountHeader.Text = "Size";
			this.groupCountHeader.Width = 50;
			// 
			// groupOwnerHeader
			// 
			this.groupOwnerHeader.Text = "额外参数";
			this.groupOwnerHeader.Width = 80;
			// 
			// groupNoteHeader
			// 
			this.groupNoteHeader.Text = "时间";
			this.groupNoteHeader.Width = 120;
			// 
			// listMenu
			// 
			this.listMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.listCopyItem,
						this.listDeleteItem,
						this.listRefreshItem,
						this.listDetailItem});
			this.listMenu.Name = "contextMenuStrip2";
			this.listMenu.Size = new System.Drawing.Size(99,92);
			this.listMenu.Opening += new System.ComponentModel.CancelEventHandler(this.OnCardMenuOpening);
			// 
			// listCopyItem
			// 
			this.listCopyItem.Name = "menuItem5_父菜单右键_编辑";
			this.listCopyItem.Size = new System.Drawing.Size(98,22);
			this.listCopyItem.Text = "编辑";
			this.listCopyItem.Click += new System.EventHandler(this.OnImportCardsClick);
			// 
			// listDeleteItem
			// 
			this.listDeleteItem.Name = "menuItem7_父菜单右键_上移";
			this.listDeleteItem.Size = new System.Drawing.Size(98,22);
			this.listDeleteItem.Text = "上移";
			this.listDeleteItem.Click += new System.EventHandler(this.OnCopyCardClick);
			// 
			// listRefreshItem
			// 
			this.listRefreshItem.Name = "menuItem6_父菜单右键_下移";
			this.listRefreshItem.Size = new System.Drawing.Size(98,22);
			this.listRefreshItem.Text = "下移";
			this.listRefreshItem.Click += new System.EventHandler(this.OnEditAmountClick);
			// 
			// listDetailItem
			// 
			this.listDetailItem.Name = "menuItem9_父菜单右键_删除";
			this.listDetailItem.Size = new System.Drawing.Size(98,22);
			this.listDetailItem.Text = "删除";
			this.listDetailItem.Click += new System.EventHandler(this.OnRemoveSelectedClick);
			// 
			// adminTab
			// 
			this.adminTab.Controls.Add(this.adminList);
			this.adminTab.Controls.Add(this.adminSendButton);
			this.adminTab.Controls.Add(this.adminTextBox);
			this.adminTab.Controls.Add(this.adminTargetLabel);
			this.adminTab.Controls.Add(this.adminCombo);
			this.adminTab.Controls.Add(this.adminLabel);
			this.adminTab.Location = new System.Drawing.Point(0,23);
			this.adminTab.Name = "tabPage4";
			this.adminTab.Size = new System.Drawing.Size(600,365);
			this.adminTab.TabIndex = 3;
			this.adminTab.Text = "配置";
			this.adminTab.UseVisualStyleBackColor = true;
			// 
			// adminList
			// 
			this.adminList.Anchor = (((System.Windows.Forms.AnchorStyles.Top 
						| System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right);
			this.adminList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
						this.adminNameHeader,
						this.adminQQHeader,
						this.adminStatusHeader});
			this.adminList.FullRowSelect = true;
			this.adminList.GridLines = true;
			this.adminList.Location = new System.Drawing.Point(2,2);
			this.adminList.Name = "listView3_常规菜单";
			this.adminList.Size = new System.Drawing.Size(592,335);
			this.adminList.TabIndex = 0;
			this.adminList.UseCompatibleStateImageBehavior = false;
			this.adminList.View = System.Windows.Forms.View.Details;
			this.adminList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnUserColumnClick);
			// 
			// adminNameHeader
			// 
			this.adminNameHeader.Text = "菜单名";
			this.adminNameHeader.Width = 49;
			// 
			// adminQQHeader
			// 
			this.adminQQHeader.Text = "菜单ID";
			this.adminQQHeader.Width = 80;
			// 
			// adminStatusHeader
			// 
			this.adminStatusHeader.Text = "额外参数";
			this.adminStatusHeader.Width = 120;
			// 
			// adminSendButton
			// 
			this.adminSendButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.adminSendButton.Location = new System.Drawing.Point(523,341);
			this.adminSendButton.Name = "button4";
			this.adminSendButton.Size = new System.Drawing.Size(71,20);
			this.adminSendButton.TabIndex = 8;
			this.adminSendButton.Text = "添加常规菜单";
			this.adminSendButton.UseVisualStyleBackColor = true;
			this.adminSendButton.Click += new System.EventHandler(this.OnUserSearchClick);
			// 
			// adminTextBox
			// 
			this.adminTextBox.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right);
			this.adminTextBox.Location = new System.Drawing.Point(263,342);
			this.adminTextBox.Name = "comboBox4";
			this.adminTextBox.Size = new System.Drawing.Size(252,21);
			this.adminTextBox.TabIndex = 7;
			this.adminTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnUserSearchKeyUp);
			// 
			// adminTargetLabel
			// 
			this.adminTargetLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right);
			this.adminTargetLabel.AutoSize = true;
			this.adminTargetLabel.Location = new System.Drawing.Point(39,342);
			this.adminTargetLabel.Name = "label9";
			this.adminTargetLabel.Size = new System.Drawing.Size(17,12);
			this.adminTargetLabel.TabIndex = 6;
			this.adminTargetLabel.Text = "-->";
			// 
			// adminCombo
			// 
			this.adminCombo.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right);
			this.adminCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.adminCombo.FormattingEnabled = true;
			this.adminCombo.Location = new System.Drawing.Point(57,341);
			this.adminCombo.Name = "comboBox5";
			this.adminCombo.Size = new System.Drawing.Size(131,20);
			this.adminCombo.TabIndex = 5;
			this.adminCombo.SelectedIndexChanged += new System.EventHandler(this.OnUserPageChanged);
			// 
			// adminLabel
			// 
			this.adminLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right);
			this.adminLabel.AutoSize = true;
			this.adminLabel.Location = new System.Drawing.Point(2,342);
			this.adminLabel.Name = "label10";
			this.adminLabel.Size = new System.Drawing.Size(53,12);
			this.adminLabel.TabIndex = 4;
			this.adminLabel.Text = "优先级：";
			// 
			// messageTab
			// 
			this.messageTab.Controls.Add(this.logBox);
			this.messageTab.Location = new System.Drawing.Point(0,23);
			this.messageTab.Name = "tabPage5";
			this.messageTab.Size = new System.Drawing.Size(600,365);
			this.messageTab.TabIndex = 4;
			this.messageTab.Text = "日志";
			this.messageTab.UseVisualStyleBackColor = true;
			// 
			// logBox
			// 
			this.logBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.logBox.Location = new System.Drawing.Point(2,363);
			this.logBox.Multiline = true;
			this.logBox.Name = "richTextBox1";
			this.logBox.ReadOnly = true;
			this.logBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.logBox.Size = new System.Drawing.Size(592,0);
			this.logBox.TabIndex = 1;
			this.logBox.DoubleClick += new System.EventHandler(this.OnLogToggled);
			// 
			// messageIdHeader
			// 
			this.messageIdHeader.Text = "菜单名";
			this.messageIdHeader.Width = 49;
			// 
			// messageTimeHeader
			// 
			this.messageTimeHeader.Text = "菜单ID";
			this.messageTimeHeader.Width = 120;
			// 
			// messageSenderHeader
			// 
			this.messageSenderHeader.Text = "命令类型";
			this.messageSenderHeader.Width = 71;
			// 
			// messageTextHeader
			// 
			this.messageTextHeader.Text = "Size";
			this.messageTextHeader.Width = 200;
			// 
			// messageStatusHeader
			// 
			this.messageStatusHeader.Text = "额外参数";
			this.messageStatusHeader.Width = 60;
			// 
			// logTimeHeader
			// 
			this.logTimeHeader.Text = "时间";
			// 
			// mainMenu
			// 
			this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.trayLoginItem,
						this.adminMenuItem,
						this.adminRefreshItem});
			this.mainMenu.Location = new System.Drawing.Point(0,388);
			this.mainMenu.Name = "menuStrip1";
			this.mainMenu.Size = new System.Drawing.Size(600,20);
			this.mainMenu.TabIndex = 1;
			this.mainMenu.Text = "主菜单";
			// 
			// trayLoginItem
			// 
			this.trayLoginItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.startMenuItem,
						this.helpMenuItem,
						this.settingsMenuItem,
						this.trayLogoutItem,
						this.aboutMenuItem,
						this.trayExitItem});
			this.trayLoginItem.Name = "toolStripMenuItem3";
			this.trayLoginItem.Size = new System.Drawing.Size(119,20);
			this.trayLoginItem.Text = "开启/关闭网页-->";
			// 
			// startMenuItem
			// 
			this.startMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.stopMenuItem,
						this.restartMenuItem,
						this.exportMenuItem,
						this.importMenuItem,
						this.copyMenuItem,
						this.pasteMenuItem});
			this.startMenuItem.Name = "toolStripMenuItem7";
			this.startMenuItem.Size = new System.Drawing.Size(172,22);
			this.startMenuItem.Text = "关闭/开启用户界面";
			// 
			// stopMenuItem
			// 
			this.stopMenuItem.Name = "toolStripMenuItem8";
			this.stopMenuItem.Size = new System.Drawing.Size(172,22);
			this.stopMenuItem.Text = "列表(列表类型)网页";
			// 
			// restartMenuItem
			// 
			this.restartMenuItem.Name = "toolStripMenuItem15";
			this.restartMenuItem.Size = new System.Drawing.Size(172,22);
			this.restartMenuItem.Text = "关闭/开启所有消息";
			// 
			// exportMenuItem
			// 
			this.exportMenuItem.Name = "toolStripMenuItem16";
			this.exportMenuItem.Size = new System.Drawing.Size(172,22);
			this.exportMenuItem.Text = "关闭/开启商品通知";
			// 
			// importMenuItem
			// 
			this.importMenuItem.Name = "toolStripMenuItem17";
			this.importMenuItem.Size = new System.Drawing.Size(172,22);
			this.importMenuItem.Text = "关闭/开启入库消息通知";
			// 
			// copyMenuItem
			// 
			this.copyMenuItem.Name = "toolStripMenuItem18";
			this.copyMenuItem.Size = new System.Drawing.Size(172,22);
			this.copyMenuItem.Text = "关闭/开启收款通知";
			// 
			// pasteMenuItem
			// 
			this.pasteMenuItem.Name = "toolStripMenuItem22";
			this.pasteMenuItem.Size = new System.Drawing.Size(172,22);
			this.pasteMenuItem.Text = "关闭/开启支付回调通知";
			// 
			// helpMenuItem
			// 
			this.helpMenuItem.Name = "toolStripMenuItem23";
			this.helpMenuItem.Size = new System.Drawing.Size(172,22);
			this.helpMenuItem.Text = "关闭/开启异地登录通知";
			this.helpMenuItem.Click += new System.EventHandler(this.OnCreateShortcutClick);
			// 
			// settingsMenuItem
			// 
			this.settingsMenuItem.Name = "toolStripMenuItem24";
			this.settingsMenuItem.Size = new System.Drawing.Size(172,22);
			this.settingsMenuItem.Text = "关闭/开启退款通知";
			this.settingsMenuItem.Click += new System.EventHandler(this.OnExportFriendsClick);
			// 
			// trayLogoutItem
			// 
			this.trayLogoutItem.Name = "toolStripMenuItem25";
			this.trayLogoutItem.Size = new System.Drawing.Size(172,22);
			this.trayLogoutItem.Text = "关闭/开启验证通知";
			this.trayLogoutItem.Click += new System.EventHandler(this.OnAutoLoginClick);
			// 
			// aboutMenuItem
			// 
			this.aboutMenuItem.Name = "toolStripMenuItem6";
			this.aboutMenuItem.Size = new System.Drawing.Size(90,20);
			this.aboutMenuItem.Text = "其它功能-->";
			this.aboutMenuItem.Click += new System.EventHandler(this.OnRestartClick);
			// 
			// trayExitItem
			// 
			this.trayExitItem.Name = "toolStripMenuItem4";
			this.trayExitItem.Size = new System.Drawing.Size(136,22);
			this.trayExitItem.Text = "关闭/开启帮助";
			this.trayExitItem.Click += new System.EventHandler(this.OnExitClick);
			// 
			// adminMenuItem
			// 
			this.adminMenuItem.Name = "toolStripMenuItem30";
			this.adminMenuItem.Size = new System.Drawing.Size(61,20);
			this.adminMenuItem.Text = "关于-->";
			this.adminMenuItem.Click += new System.EventHandler(this.OnFaqClick);
			// 
			// adminRefreshItem
			// 
			this.adminRefreshItem.Name = "toolStripMenuItem31";
			this.adminRefreshItem.Size = new System.Drawing.Size(154,22);
			this.adminRefreshItem.Text = "查看更新提示(日志)";
			this.adminRefreshItem.Click += new System.EventHandler(this.OnRsaClick);
			// 
			// statusBar
			// 
			this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.statusLabel});
			this.statusBar.Location = new System.Drawing.Point(0,408);
			this.statusBar.Name = "staseBar";
			this.statusBar.Size = new System.Drawing.Size(600,22);
			this.statusBar.TabIndex = 2;
			this.statusBar.Text = "statusStrip1";
			// 
			// statusLabel
			// 
			this.statusLabel.ForeColor = System.Drawing.Color.Red;
			this.statusLabel.Name = "toolStripStatusLabel1";
			this.statusLabel.Size = new System.Drawing.Size(17,17);
			this.statusLabel.Text = "就绪";
			// 
			// trayIcon
			// 
			this.trayIcon.ContextMenuStrip = this.trayMenu;
			this.trayIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
			this.trayIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnTrayIconMouseClick);
			// 
			// trayMenu
			// 
			this.trayMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.trayShowItem,
						this.trayHideItem});
			this.trayMenu.Name = "contextMenuStrip1";
			this.trayMenu.Size = new System.Drawing.Size(61,48);
			// 
			// trayShowItem
			// 
			this.trayShowItem.Name = "menuItem1_托盘右键_设置";
			this.trayShowItem.Size = new System.Drawing.Size(60,22);
			this.trayShowItem.Text = "设置";
			this.trayShowItem.Click += new System.EventHandler(this.OnRestoreRequested);
			// 
			// trayHideItem
			// 
			this.trayHideItem.Name = "menuItem2_托盘右键_退出";
			this.trayHideItem.Size = new System.Drawing.Size(60,22);
			this.trayHideItem.Text = "退出";
			this.trayHideItem.Click += new System.EventHandler(this.OnCloseClick);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F,12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(600,430);
			this.Controls.Add(this.mainTabs);
			this.Controls.Add(this.mainMenu);
			this.Controls.Add(this.statusBar);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.mainMenu;
			this.Name = "Main";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
			this.Load += new System.EventHandler(this.OnFormLoad);
			this.Resize += new System.EventHandler(this.OnResizeMinimize);
			this.mainTabs.ResumeLayout(false);
			this.loginTab.ResumeLayout(false);
			this.contactTab.ResumeLayout(false);
			this.contactTab.PerformLayout();
			this.groupMenu.ResumeLayout(false);
			this.groupTab.ResumeLayout(false);
			this.groupTab.PerformLayout();
			this.listMenu.ResumeLayout(false);
			this.adminTab.ResumeLayout(false);
			this.adminTab.PerformLayout();
			this.messageTab.ResumeLayout(false);
			this.messageTab.PerformLayout();
			this.mainMenu.ResumeLayout(false);
			this.mainMenu.PerformLayout();
			this.statusBar.ResumeLayout(false);
			this.statusBar.PerformLayout();
			this.trayMenu.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

        }
    }
}
