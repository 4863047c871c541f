/*
 * Keeps branding settings (agent id, software name, home page, skin, icon) on one shared Instance
 * whose constructor fills in defaults, and any code may overwrite them later.
 */
namespace ValdaRio.Framework.SDK
{
    /// <summary>
    /// soft oem
    /// </summary>
    public sealed class SoftOEM
    {
        /// <summary>
        /// Built when the type initialises; because the constructor is public, other instances can
        /// exist, and a setter called on Instance changes what every reader of it sees.
        /// </summary>
        public static readonly SoftOEM Instance = new SoftOEM();

        private string _agentId = default(string);  //代理机器人主站ID
        private string _softName = default(string);    //软件名称
        private string _homeUrl = default(string);	//官方主页网址
        /// <summary>
        /// These empty starting values are replaced at once, since the constructor runs after field
        /// initialisers.
        /// </summary>
        private string _skin = "";
        private string _icon = "";

        /// <summary>
        /// 代理ID
        /// </summary>
        public string AgentId
        {
            get { return _agentId; }
            set { _agentId = value; }
        }

        /// <summary>
        /// 软件名称
        /// </summary>
        public string SoftName
        {
            get { return _softName; }
            set { _softName = value; }
        }

        /// <summary>
        /// 软件首页
        /// </summary>
        public string HomeUrl
        {
            get { return _homeUrl; }
            set { _homeUrl = value; }
        }

        public string Skin
        {
            get { return _skin; }
            set { _skin = value; }
        }

        public string ICON
        {
            get { return _icon; }
            set { _icon = value; }
        }

        public SoftOEM()
        {
            AgentId = "YOUR_AGENT_ID";  //代理机器人主站ID
            SoftName = "CardRobot";    //软件名称
            HomeUrl = "http://www.softhome.example";		//官网地址
            Skin = "pengui.tiao3_.@ico.png";
            ICON = "404.ico";
        }
    }
}
