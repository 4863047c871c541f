/*
 * Defines a set of login states, each exposed as a shared static instance that carries two display
 * strings fetched from StringResolver by numeric key. ToString picks one of the two strings based
 * on the language of the current culture. Both string properties have private setters, so only
 * this class can assign them.
 */
using Packets;
using System.Globalization;

namespace ValdaRio.Framework.Entities
{

    public class LoginStatus
    {
        private string name;
        private string cName;

        /// <summary>
        /// The constructor is public, so states beyond the predefined ones can be created. Its
        /// arguments are stored through the private setters, and this class never changes them
        /// afterward.
        /// </summary>
        public LoginStatus(string name, string cName)
        {
            this.Name = name;
            this.CName = cName;
        }

        public static LoginStatus WrongPassword
        {
            get
            {
                return wrongPassword;
            }
        }

        private string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        private string CName
        {
            get
            {
                return this.cName;
            }
            set
            {
                this.cName = value;
            }
        }

        /// <summary>
        /// Returns CName when the two-letter ISO language code of CultureInfo.CurrentCulture
        /// matches the string resolved for key 325198, and Name otherwise. The check runs on every
        /// call, so changing the thread's culture changes the result without rebuilding any
        /// instance.
        /// </summary>
        public override string ToString()
        {
            if (StringEqualityComparer.AreEqual(CultureInfo.CurrentCulture.TwoLetterISOLanguageName, StringResolver.GetString(325198)))
            {
                return this.CName;
            }
            return this.Name;
        }

        public static LoginStatus Logout
        {
            get
            {
                return logout;
            }
        }

        public static LoginStatus Activate
        {
            get
            {
                return activate;
            }
        }

        public static LoginStatus Logining
        {
            get
            {
                return logining;
            }
        }

        public static LoginStatus NeedVerifyCode
        {
            get
            {
                return needVerifyCode;
            }
        }

        public static LoginStatus SendVerifyCode
        {
            get
            {
                return sendVerifyCode;
            }
        }

        public static LoginStatus Login
        {
            get
            {
                return login;
            }
        }

        public static LoginStatus Failed
        {
            get
            {
                return failed;
            }
        }

        /// <summary>
        /// Static initializers run in the order written and before any static member is first used.
        /// Every property above therefore returns a built instance even though these fields are
        /// declared after them, and each StringResolver lookup here happens once when the type is
        /// initialized.
        /// </summary>
        private static LoginStatus activate = new LoginStatus(StringResolver.GetString(325203), StringResolver.GetString(325214));
        private static LoginStatus logout = new LoginStatus(StringResolver.GetString(325331), StringResolver.GetString(325344));
        private static LoginStatus needVerifyCode = new LoginStatus(StringResolver.GetString(325351), StringResolver.GetString(325380));
        private static LoginStatus sendVerifyCode = new LoginStatus(StringResolver.GetString(325391), StringResolver.GetString(325420));
        private static LoginStatus login = new LoginStatus(StringResolver.GetString(325431), StringResolver.GetString(325442));
        private static LoginStatus logining = new LoginStatus(StringResolver.GetString(325453), StringResolver.GetString(47331));
        private static LoginStatus failed = new LoginStatus(StringResolver.GetString(325470), StringResolver.GetString(325483));
        private static LoginStatus wrongPassword = new LoginStatus(StringResolver.GetString(325492), StringResolver.GetString(47281));
    }
}
