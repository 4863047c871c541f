/*
 * Keeps the bot's editable settings: admin contacts, SMTP mail account, black/white list limits,
 * Alipay options, reply templates, command texts and a question-and-answer list. The constructor
 * fills most properties with defaults read by number from StringResolver and ConstantPool; the
 * rest keep the language defaults. Every property is a plain auto-property with no checks, so
 * values reach callers exactly as set. The System.ComponentModel attributes only shape how a
 * PropertyGrid shows each value: its group, label and help text, whether it is shown, and which
 * editor opens it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Drawing.Design;
using ValdaRio.Framework.Utils;
using Packets;
namespace Dapper
{
    internal sealed class ValdaRioConfig
    {
        /// <summary>
        /// Sets defaults in one pass; LastProtocol, LastServer, Agreen, AlipayStatus and appId are
        /// not assigned here, so they start as null, false, false and null.
        /// </summary>
        public ValdaRioConfig()
        {
            Protocol = StringResolver.GetString(37891);
            Servers = StringResolver.GetString(37898);
            // The array length comes from one constant, so the admin list starts with that many
            // entries, each 0 until set.
            uint[] adminQQs = new uint[ConstantPool.GetInt32(2626)];
            // Only one slot gets a real number; the index constant must be below the array length
            // or this line throws IndexOutOfRangeException. The int is cast to uint unchecked, so
            // a negative constant would wrap to a large number.
            adminQQs[ConstantPool.GetInt32(2630)] = (uint)ConstantPool.GetInt32(2634);
            // Copying into a List lets the admin list grow or shrink later without being tied to
            // the fixed-size array.
            AdminQQs = new List<uint>(adminQQs);
            AdminEmails = StringResolver.GetString(37907);
            EmailAccount = StringResolver.GetString(37946);
            EmailPassword = StringResolver.GetString(37969);
            EmailName = StringResolver.GetString(37976);
            // Any nonzero constant turns SSL on; only 0 leaves it off. IsBlack below follows the
            // same rule.
            SSL = ConstantPool.GetInt32(2638) != 0;
            IsBlack = ConstantPool.GetInt32(2642) != 0;
            // Starts empty; the constructor puts no numbers into the black/white list.
            Black = new List<uint>();
            WarnLimit = ConstantPool.GetInt32(2646);
            WarnMsg = StringResolver.GetString(37999);
            BlackLimit = ConstantPool.GetInt32(2650);
            BlackMsg = StringResolver.GetString(38068);
            // The gateway and the private key get defaults here, while appId stays null until the
            // user fills it in.
            serverUrl = StringResolver.GetString(38129);
            privateKeyPem = StringResolver.GetString(38204);
            // These three numbers are stored as read and are not checked against zero or negative
            // values here.
            TradeLimit = ConstantPool.GetInt32(2654);
            QuerySleep = ConstantPool.GetInt32(2658);
            QueryTimeout = ConstantPool.GetInt32(2662);
            AddFriendReply = StringResolver.GetString(38233);
            // Reads the same string number as AddFriendReply, so both replies start with identical
            // text until one is edited.
            DefaultReply = StringResolver.GetString(38233);
            QQPaySuccessReply = StringResolver.GetString(38727);
            PayReply = StringResolver.GetString(39285);
            PayLimitReply = StringResolver.GetString(40699);
            AlipayCreatedReply = StringResolver.GetString(40742);
            AlipaySuccessReply = StringResolver.GetString(41294);
            TimeoutReply = StringResolver.GetString(41860);
            QueryMoneyReply = StringResolver.GetString(41925);
            ExistsReply = StringResolver.GetString(42475);
            NotExistsReply = StringResolver.GetString(42787);
            QunTradeSuccessReply = StringResolver.GetString(43029);
            QQTradeSuccessReply = StringResolver.GetString(43114);
            NoMoneyReply = StringResolver.GetString(43442);
            // The command texts are kept as plain strings; if CmdPay is used as a regular
            // expression, nothing here compiles or validates it.
            CmdPay = StringResolver.GetString(43612);
            CmdQueryMoney = StringResolver.GetString(43657);
            CmdQueryCard = StringResolver.GetString(43662);
            CmdPayCard = StringResolver.GetString(43687);
            faq = StringResolver.GetString(43712);
        }
        /// <summary>
        /// Browsable(false) only hides the property from the PropertyGrid; code can still read and
        /// set it.
        /// </summary>
        [Browsable(false)]
        public String Protocol
        {
            get;
            set;
        }
        [Browsable(false)]
        public String Servers
        {
            get;
            set;
        }
        /// <summary>
        /// Never assigned by the constructor, so this stays null until some caller sets it.
        /// </summary>
        [Browsable(false)]
        public String LastProtocol
        {
            get;
            set;
        }
        [Browsable(false)]
        public String LastServer
        {
            get;
            set;
        }
        /// <summary>
        /// Hidden like the connection settings above and false by default.
        /// </summary>
        [Browsable(false)]
        public Boolean Agreen
        {
            get;
            set;
        }

        /// <summary>
        /// The setter swaps in a whole list, and the getter hands out the same list object, so
        /// changes made through it show up in this config.
        /// </summary>
        [Category("设置")]
        [DisplayName("管理员QQ")]
        [Description("管理员可以发送“#”查看可用指令")]
        public List<uint> AdminQQs
        {
            get;
            set;
        }
        /// <summary>
        /// Kept as one string; splitting it on commas is not done in this class.
        /// </summary>
        [Category("设置")]
        [Description("多个使用,分割")]
        [DisplayName("管理员邮箱")]
        public String AdminEmails
        {
            get;
            set;
        }
        [Category("SMTP设置")]
        [DisplayName("邮件账号")]
        [Description("用来发送邮件")]
        public String EmailAccount
        {
            get;
            set;
        }
        /// <summary>
        /// The password is held as a plain string, and the property is browsable, so the grid lists
        /// it with the other SMTP fields.
        /// </summary>
        [DisplayName("邮件密码")]
        [Category("SMTP设置")]
        [Description("用来发送邮件")]
        public String EmailPassword
        {
            get;
            set;
        }
        [Category("SMTP设置")]
        [DisplayName("邮件显示名称")]
        [Description("用来发送邮件")]
        public String EmailName
        {
            get;
            set;
        }
        [Category("SMTP设置")]
        [Description("使用SSL")]
        [DisplayName("使用SSL")]
        public Boolean SSL
        {
            get;
            set;
        }
        /// <summary>
        /// The flag and the Black list are independent fields; this class never changes one when
        /// the other changes.
        /// </summary>
        [Category("黑名单设置")]
        [Description("true：黑名单模式 false白名单模式，推荐使用黑名单模式，如果是白名单模式，则机器人只响应白名单里的QQ号码发言")]
        [DisplayName("黑名单模式")]
        public Boolean IsBlack
        {
            get;
            set;
        }
        [Category("黑名单设置")]
        [DisplayName("黑名单/白名单号码")]
        [Description("")]
        public List<uint> Black
        {
            get;
            set;
        }
        /// <summary>
        /// Nothing here keeps WarnLimit below BlackLimit; the two are stored separately, so any
        /// pair of numbers is accepted.
        /// </summary>
        [DisplayName("每分钟发送指令超过n次警告")]
        [Category("黑名单设置")]
        [Description("达到次数后发送警告提示语")]
        public Int32 WarnLimit
        {
            get;
            set;
        }
        /// <summary>
        /// The Editor attribute makes the grid open this text with the PropertyGridRichText editor
        /// instead of a single-line box.
        /// </summary>
        [Description("")]
        [Category("黑名单设置")]
        [DisplayName("警告提示语")]
        [Editor(typeof(PropertyGridRichText), typeof(UITypeEditor))]
        public String WarnMsg
        {
            get;
            set;
        }
        [DisplayName("每分钟发送指令超过n次加黑")]
        [Category("黑名单设置")]
        [Description("达到次数后发送加黑提示语，同时以后不再回复该用户")]
        public Int32 BlackLimit
        {
            get;
            set;
        }
        [Category("黑名单设置")]
        [DisplayName("加入黑名单提示语")]
        [Editor(typeof(PropertyGridRichText), typeof(UITypeEditor))]
        [Description("")]
        public String BlackMsg
        {
            get;
            set;
        }
        /// <summary>
        /// Not set by the constructor, so Alipay scanning starts off (false) until changed.
        /// </summary>
        [Category("支付宝设置")]
        [DisplayName("开启支付宝扫码")]
        [Description("true开启 false关闭")]
        public Boolean AlipayStatus
        {
            get;
            set;
        }

        /// <summary>
        /// The property name is lowercase, but DisplayName sets the label the grid shows, so
        /// renaming it would not change the UI text.
        /// </summary>
        [DisplayName("支付宝网关")]
        [Description("一般不要修改")]
        [Editor(typeof(PropertyGridRichText), typeof(UITypeEditor))]
        [Category("支付宝设置")]
        public String serverUrl
        {
            get;
            set;
        }
        [DisplayName("APPID")]
        [Description("登录支付宝查看，需要签约当面付，不会的看教程")]
        [Editor(typeof(PropertyGridRichText), typeof(UITypeEditor))]
        [Category("支付宝设置")]
        public String appId
        {
            get;
            set;
        }
        /// <summary>
        /// The key has no display attributes besides Browsable(false), so the grid never shows it,
        /// yet it stays publicly settable.
        /// </summary>
        [Browsable(false)]
        public String privateKeyPem
        {
            get;
            set;
        }
        /// <summary>
        /// Stored as a count; the one-hour window is not represented in this class.
        /// </summary>
        [Category("支付宝设置")]
        [DisplayName("未付款订单上限")]
        [Description("防止刷单，限制1小时内未付款订单数量")]
        public Int32 TradeLimit
        {
            get;
            set;
        }
        /// <summary>
        /// The interval is in seconds while QueryTimeout is in minutes; at the suggested 5 seconds
        /// and 5 minutes, the timeout covers 300 seconds, which is 60 intervals.
        /// </summary>
        [DisplayName("查询订单间隔（秒）")]
        [Description("建议5秒，付款完成最多N秒提示付款成功，充值到账")]
        [Category("支付宝设置")]
        public Int32 QuerySleep
        {
            get;
            set;
        }
        /// <summary>
        /// Units are minutes, so a caller comparing it with QuerySleep must multiply by 60 first.
        /// </summary>
        [Category("支付宝设置")]
        [Description("建议5分钟，支付宝要求")]
        [DisplayName("查询订单超时（分钟）")]
        public Int32 QueryTimeout
        {
            get;
            set;
        }
        [DisplayName("加好友自动发消息")]
        [Editor(typeof(PropertyGridRichText), typeof(UITypeEditor))]
        [Description("用户加好友自动发送消息")]
        [Category("自定义回复")]
        public String AddFriendReply
        {
            get;
            set;
        }
        [DisplayName("默认回复语句")]
        [Category("自定义回复")]
        [Editor(typeof(PropertyGridRichText), typeof(UITypeEditor))]
        [Description("当用户发送错误指令时回复内")]
        public String DefaultReply
        {
            get;
            set;
        }
        /// <summary>
        /// Placeholders such as [充值] stay in the stored text as written; this class does not
        /// replace them.
        /// </summary>
        [DisplayName("QQ转账回复")]
        [Category("自定义回复")]
        [Description("QQ转账回复，支持变量[充值][余额][时间]")]
        [Editor(typeof(PropertyGridRichText), typeof(UITypeEditor))]
        public String QQPaySuccessReply
        {
            get;
            set;
        }
        /// <summary>
        /// The help text holds two sample QR-code addresses; the stored template itself is whatever
        /// the constructor read or the user typed.
        /// </summary>
        [DisplayName("充值回复")]
        [Editor(typeof(PropertyGridRichText), typeof(UITypeEditor))]
        [Category("自定义回复")]
        [Description("用户发送“充值+金额”时回复，支持变量[二维码网址][二维码网址编码][充值]\r\n二维码接口二选一\r\nhttp://b.bshare.cn/barCode?site=weixin&url=http://shop.example\r\nhttp://s.jiathis.com/qrcode.php?url=http://shop.example")]
        public String PayReply
        {
            get;
            set;
        }
        [DisplayName("未付款订单过多回复")]
        [Editor(typeof(PropertyGridRichText), typeof(UITypeEditor))]
        [Description("防止刷单")]
        [Category("自定义回复")]
        public String PayLimitReply
        {
            get;
            set;
        }
        [Category("自定义回复")]
        [Editor(typeof(PropertyGridRichText), typeof(UITypeEditor))]
        [DisplayName("订单创建成功回复")]
        [Description("用户扫码后，提示用户，支持变量：[QQ][买家][充值]")]
        public String AlipayCreatedReply
        {
            get;
            set;
        }
        [Category("自定义回复")]
        [Description("支持变量[QQ][买家][充值][余额][时间]")]
        [Editor(typeof(PropertyGridRichText), typeof(UITypeEditor))]
        [DisplayName("支付宝付款完成回复")]
        public String AlipaySuccessReply
        {
            get;
            set;
        }
        [Description("用户下订单后，超时未付款，提醒用户超时")]
        [Category("自定义回复")]
        [DisplayName("付款超时回复")]
        [Editor(typeof(PropertyGridRichText), typeof(UITypeEditor))]
        public String TimeoutReply
        {
            get;
            set;
        }
        [Category("自定义回复")]
        [DisplayName("查余额回复")]
        [Description("用户发送“余额”时回复，支持变量[余额][时间]")]
        [Editor(typeof(PropertyGridRichText), typeof(UITypeEditor))]
        public String QueryMoneyReply
        {
            get;
            set;
        }

        /// <summary>
        /// ExistsReply and NotExistsReply are separate templates, so changing one leaves the other
        /// as it was.
        /// </summary>
        [Category("自定义回复")]
        [DisplayName("有货回复")]
        [Editor(typeof(PropertyGridRichText), typeof(UITypeEditor))]
        [Description("当用户发送查询商品指令时，有货回复语句")]
        public String ExistsReply
        {
            get;
            set;
        }
        [DisplayName("无货回复")]
        [Category("自定义回复")]
        [Description("当用户发送查询商品指令时，无货回复语句")]
        [Editor(typeof(PropertyGridRichText), typeof(UITypeEditor))]
        public String NotExistsReply
        {
            get;
            set;
        }
        [Category("自定义回复")]
        [Editor(typeof(PropertyGridRichText), typeof(UITypeEditor))]
        [DisplayName("群购物成功回复")]
        [Description("用户发送购买xxxx时回复")]
        public String QunTradeSuccessReply
        {
            get;
            set;
        }
        [DisplayName("购物成功QQ私聊")]
        [Description("用户发送购买xxxx成功时私聊用户")]
        [Editor(typeof(PropertyGridRichText), typeof(UITypeEditor))]
        [Category("自定义回复")]
        public String QQTradeSuccessReply
        {
            get;
            set;
        }
        [Category("自定义回复")]
        [DisplayName("余额不足回复")]
        [Editor(typeof(PropertyGridRichText), typeof(UITypeEditor))]
        [Description("用户发送购买指令，余额不足时回复")]
        public String NoMoneyReply
        {
            get;
            set;
        }
        /// <summary>
        /// Each command has its own property, so a user can set two commands to the same text and
        /// nothing here will reject it.
        /// </summary>
        [Category("自定义指令")]
        [DisplayName("充值")]
        [Description("充值指令，不懂请勿修改，默认：^充值(\\d+)$")]
        public String CmdPay
        {
            get;
            set;
        }
        [Category("自定义指令")]
        [DisplayName("余额")]
        [Description("查询余额指令，不懂请勿修改，默认：余额")]
        public String CmdQueryMoney
        {
            get;
            set;
        }
        [DisplayName("查号")]
        [Category("自定义指令")]
        [Description("查询商品指令，不懂请勿修改，默认：查号")]
        public String CmdQueryCard
        {
            get;
            set;
        }
        [Category("自定义指令")]
        [DisplayName("提号")]
        [Description("购买商品指令，不懂请勿修改，默认：提号")]
        public String CmdPayCard
        {
            get;
            set;
        }
        /// <summary>
        /// The whole word list is one multi-line string; splitting it into question and answer
        /// pairs is left to whoever reads it.
        /// </summary>
        [Description("一行问题一行回答，精确匹配，多个问答之间使用空行分隔")]
        [Category("问答")]
        [Editor(typeof(PropertyGridRichText), typeof(UITypeEditor))]
        [DisplayName("问答词库")]
        public String faq
        {
            get;
            set;
        }
    }
}
