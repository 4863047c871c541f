/*
 * Defines the argument objects for events, all derived from QQEventArgs, which extends EventArgs
 * and adds a writable Cancel flag that starts false. Each subclass is a property bag: every
 * property reads and writes its own private field with no checks, conversion or side effects, so a
 * value stays whatever the last setter stored, including null strings and zero numbers. Three
 * message types (normal, temp and subject) extend ReceiveQQEventArgs and share its number, text,
 * time and style fields, while the cluster message args stand alone. Because these are classes
 * passed by reference, a change one handler makes, such as setting Cancel, is seen by anyone else
 * holding the same object.
 */
using System;

using ValdaRio.Framework;
using ValdaRio.Framework.Entities;

namespace ValdaRio.Framework.SDK
{
    /// <summary>
    /// Base for every argument type below. The only state it adds is the cancel flag, and nothing
    /// in this class reads that flag or acts on it.
    /// </summary>
    public class QQEventArgs : EventArgs
    {
        /// <summary>
        /// Backing field for Cancel. A bool field is already false by default, even without the
        /// constructor's assignment.
        /// </summary>
        private bool _cancel;

        /// <summary>
        /// Each derived constructor here either has no initializer or calls base() explicitly, so
        /// this constructor runs for every subclass and each new instance begins with Cancel false.
        /// </summary>
        public QQEventArgs()
        {
            this.Cancel = false;
        }

        /// <summary>
        /// Plain read/write flag: a handler may set it to true or back to false, and the last value
        /// written wins because the setter only stores it.
        /// </summary>
        public bool Cancel
        {
            get
            {
                return this._cancel;
            }
            set
            {
                this._cancel = value;
            }
        }
    }

    /// <summary>
    /// Carries a type byte, an external id, a QQ number and a message text. All four hold their
    /// defaults (0, 0, 0 and null) until a setter runs.
    /// </summary>
    public class OutputReplaceEventArgs : QQEventArgs
    {
        /// <summary>
        /// Stored as a single byte, so only values 0 to 255 fit. VerifyImageQQEventArgs keeps its
        /// Type as a ushort, so the two cannot be assigned to each other without a cast.
        /// </summary>
        private byte _type;
        private uint _id;
        private uint _qq;
        private string _msg;
        public OutputReplaceEventArgs() { }

        public byte Type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }
        /// <summary>
        /// The public name differs from its field _id; the property reads and writes only that
        /// field.
        /// </summary>
        public uint ExternalId
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }
        public uint QQ
        {
            get
            {
                return this._qq;
            }
            set
            {
                this._qq = value;
            }
        }
        /// <summary>
        /// Message may be null or empty; the setter stores it unchanged.
        /// </summary>
        public string Message
        {
            get
            {
                return this._msg;
            }
            set
            {
                this._msg = value;
            }
        }
    }

    /// <summary>
    /// Holds a QQ number plus three strings. Here the id is a string, unlike the uint ids of the
    /// other args. Only this class chains its constructor to base() explicitly, which behaves the
    /// same as the implicit call used elsewhere.
    /// </summary>
    public class ReceiveShuoShuoArgs : QQEventArgs
    {
        private uint _qq;
        private string _id;
        private string _url;
        private string _msg;

        public ReceiveShuoShuoArgs()
            : base()
        {
        }

        public uint QQ
        {
            get
            {
                return this._qq;
            }

            set
            {
                this._qq = value;
            }
        }

        public string Id
        {
            get
            {
                return this._id;
            }

            set
            {
                this._id = value;
            }
        }

        public string Url
        {
            get
            {
                return this._url;
            }

            set
            {
                this._url = value;
            }
        }

        public string Message
        {
            get
            {
                return this._msg;
            }

            set
            {
                this._msg = value;
            }
        }
    }

    /// <summary>
    /// Groups a ushort type, a QQ number and three strings: message, session and image file. The
    /// setters accept any string, including null or empty.
    /// </summary>
    public class VerifyImageQQEventArgs : QQEventArgs
    {
        private ushort _type;
        private uint _qq;
        private string _message;
        private string _session;
        private string _img;
        public VerifyImageQQEventArgs() { }

        public ushort Type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }
        public uint QQ
        {
            get
            {
                return this._qq;
            }
            set
            {
                this._qq = value;
            }
        }
        public string Message
        {
            get
            {
                return this._message;
            }
            set
            {
                this._message = value;
            }
        }
        /// <summary>
        /// Stored as text beside the message and image file. Nothing here ties the three together
        /// or checks that they match.
        /// </summary>
        public string Session
        {
            get
            {
                return this._session;
            }
            set
            {
                this._session = value;
            }
        }
        /// <summary>
        /// The public name ImageFile is backed by _img. The value is only text, and nothing here
        /// opens it or checks that it exists.
        /// </summary>
        public string ImageFile
        {
            get
            {
                return this._img;
            }
            set
            {
                this._img = value;
            }
        }
    }

    /// <summary>
    /// Pairs a SystemMessage value with a numeric id and an info string. The three are set
    /// independently, and none is derived from another.
    /// </summary>
    public class SystemMessageQQEventArgs : QQEventArgs
    {
        private SystemMessage _msg;
        private uint _id;
        private string _info;
        public SystemMessageQQEventArgs() { }

        /// <summary>
        /// Here Message holds a SystemMessage object, not a string as Message does in most other
        /// classes in this file.
        /// </summary>
        public SystemMessage Message
        {
            get
            {
                return this._msg;
            }
            set
            {
                this._msg = value;
            }
        }
        public uint Id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }
        public string Info
        {
            get
            {
                return this._info;
            }
            set
            {
                this._info = value;
            }
        }
    }

    /// <summary>
    /// Adds no data of its own, so only the inherited Cancel flag is available to handlers.
    /// </summary>
    public class LoginSuccessedQQEventArgs : QQEventArgs
    {
        public LoginSuccessedQQEventArgs() { }
    }

    /// <summary>
    /// Shared base for the normal, temp and subject message args, so a handler typed for this class
    /// can accept any of the three.
    /// </summary>
    public class ReceiveQQEventArgs : QQEventArgs
    {
        /// <summary>
        /// The message's QQ number, a uint that reads 0 when never set.
        /// </summary>
        private uint _qq;
        private string _message;
        /// <summary>
        /// Left unset, SendTime holds default(DateTime), because a DateTime field cannot be null.
        /// </summary>
        private DateTime _sendTime;
        private FontStyle _style;

        public ReceiveQQEventArgs() { }

        public uint QQ
        {
            get
            {
                return this._qq;
            }
            set
            {
                this._qq = value;
            }
        }
        public string Message
        {
            get
            {
                return this._message;
            }
            set
            {
                this._message = value;
            }
        }
        public DateTime SendTime
        {
            get
            {
                return this._sendTime;
            }
            set
            {
                this._sendTime = value;
            }
        }
        public FontStyle Style
        {
            get
            {
                return this._style;
            }
            set
            {
                this._style = value;
            }
        }
    }
    
    /// <summary>
    /// Adds nothing to ReceiveQQEventArgs. Only the distinct type lets handlers tell this kind of
    /// message apart from the temp and subject ones.
    /// </summary>
    public class ReceiveNormalIMQQEventArgs : ReceiveQQEventArgs
    {
        public ReceiveNormalIMQQEventArgs() { }
    }

    /// <summary>
    /// Extends the shared message fields with one extra uint, ExternalId, which starts at 0.
    /// </summary>
    public class ReceiveTempIMQQEventArgs : ReceiveQQEventArgs
    {
        private uint _extid;
        public ReceiveTempIMQQEventArgs() { }

        public uint ExternalId
        {
            get
            {
                return this._extid;
            }
            set
            {
                this._extid = value;
            }
        }
    }

    /// <summary>
    /// Holds a Cluster, a QQ number, a time and an XML string. The string is stored as given and is
    /// not parsed or validated here.
    /// </summary>
    public class ClusterEventArgs : QQEventArgs
    {
        private Cluster _cluster;
        private uint _qq;
        private DateTime _time;
        private string _xml;

        public ClusterEventArgs() { }

        public Cluster Cluster
        {
            get
            {
                return this._cluster;
            }
            set
            {
                this._cluster = value;
            }
        }
        public uint QQ
        {
            get
            {
                return this._qq;
            }
            set
            {
                this._qq = value;
            }
        }
        /// <summary>
        /// Named DateTime rather than Time or SendTime as in sibling classes, so code written
        /// against those names will not find a match here.
        /// </summary>
        public DateTime DateTime
        {
            get
            {
                return this._time;
            }
            set
            {
                this._time = value;
            }
        }
        public string XML
        {
            get
            {
                return this._xml;
            }
            set
            {
                this._xml = value;
            }
        }
    }

    /// <summary>
    /// Carries a QQ number and a First flag. First defaults to false, so it reads true only after a
    /// setter stores true.
    /// </summary>
    public class ReceiveVibrationQQEventArgs : QQEventArgs
    {
        private uint _qq;
        private bool _isFirst;

        public ReceiveVibrationQQEventArgs() { }

        public uint QQ
        {
            get
            {
                return this._qq;
            }
            set
            {
                this._qq = value;
            }
        }
        public bool First
        {
            get
            {
                return this._isFirst;
            }
            set
            {
                this._isFirst = value;
            }
        }
    }

    /// <summary>
    /// Derives straight from QQEventArgs, not from ReceiveQQEventArgs, so it has no QQ property and
    /// a handler typed for ReceiveQQEventArgs cannot receive it. The member is given as a
    /// ClusterMember object rather than as a uint.
    /// </summary>
    public class ReceiveClusterIMQQEventArgs : QQEventArgs
    {
        private DateTime _sendTime;
        private Cluster _cluster;
        private ClusterMember _clusterMember;
        private string _message;
        private FontStyle _style;

        public ReceiveClusterIMQQEventArgs() { }

        public DateTime SendTime
        {
            get
            {
                return this._sendTime;
            }
            set
            {
                this._sendTime = value;
            }
        }
        public Cluster Cluster
        {
            get
            {
                return this._cluster;
            }
            set
            {
                this._cluster = value;
            }
        }
        public ClusterMember ClusterMember
        {
            get
            {
                return this._clusterMember;
            }
            set
            {
                this._clusterMember = value;
            }
        }
        public string Message
        {
            get
            {
                return this._message;
            }
            set
            {
                this._message = value;
            }
        }
        public FontStyle Style
        {
            get
            {
                return this._style;
            }
            set
            {
                this._style = value;
            }
        }
    }

    /// <summary>
    /// Keeps the notice text under the name OldNotice together with a QQ number, a time and a
    /// cluster. No other notice text is stored in this class.
    /// </summary>
    public class ClusterNoticeChangedEventArgs : QQEventArgs
    {
        private string _oldNotice;
        private uint _qq;
        private DateTime _time;
        private Cluster _cluster;

        public ClusterNoticeChangedEventArgs() { }

        public string OldNotice
        {
            get
            {
                return this._oldNotice;
            }
            set
            {
                this._oldNotice = value;
            }
        }
        public uint QQ
        {
            get
            {
                return this._qq;
            }
            set
            {
                this._qq = value;
            }
        }
        public DateTime Time
        {
            get
            {
                return this._time;
            }
            set
            {
                this._time = value;
            }
        }
        public Cluster Cluster
        {
            get
            {
                return this._cluster;
            }
            set
            {
                this._cluster = value;
            }
        }
    }

    /// <summary>
    /// Adds a uint ClusterId to the shared message fields. It is a plain number, not a Cluster
    /// object as in ReceiveClusterIMQQEventArgs.
    /// </summary>
    public class ReceiveSubjectIMQQEventArgs : ReceiveQQEventArgs
    {
        private uint _clusterId;

        public ReceiveSubjectIMQQEventArgs() { }

        public uint ClusterId
        {
            get
            {
                return this._clusterId;
            }
            set
            {
                this._clusterId = value;
            }
        }
    }

    /// <summary>
    /// Apart from Cancel, it holds only a message string, which is null unless set.
    /// </summary>
    public class LostConnectionQQEventArgs : QQEventArgs
    {
        private string _message;

        public LostConnectionQQEventArgs() { }

        public string Message
        {
            get
            {
                return this._message;
            }
            set
            {
                this._message = value;
            }
        }
    }

    /// <summary>
    /// The property is named friend in lower case, as is the one in StatusChangedQQEventArgs, so
    /// code reading it must use that exact casing.
    /// </summary>
    public class SignatureChangedQQEventArgs : QQEventArgs
    {
        private Friend _friend;

        public SignatureChangedQQEventArgs() { }

        /// <summary>
        /// 签名发生改动的好友
        /// </summary>
        public Friend friend
        {
            get { return _friend; }
            set { _friend = value; }
        }
    }

    /// <summary>
    /// Has the same shape as SignatureChangedQQEventArgs, with one Friend value. The two differ
    /// only in type, so the kind of change is told by the class and not by a field.
    /// </summary>
    public class StatusChangedQQEventArgs : QQEventArgs
    {
        private Friend _friend;

        public StatusChangedQQEventArgs() { }

        /// <summary>
        /// 状态发生改动的好友
        /// </summary>
        public Friend friend
        {
            get { return _friend; }
            set { _friend = value; }
        }
    }

    /// <summary>
    /// Count is a signed int with no range check, so negative values can be stored.
    /// </summary>
    public class QQClientStatusChangedQQEventArgs : QQEventArgs
    {
        private int _count;

        public QQClientStatusChangedQQEventArgs() { }

        public int Count
        {
            get
            {
                return this._count;
            }
            set
            {
                this._count = value;
            }
        }
    }

    /// <summary>
    /// Has the same three properties as AddedToClusterQQEventArgs but is a distinct type, so a
    /// handler typed for one cannot be passed the other.
    /// </summary>
    public class AddedToClusterInviteQQEventArgs : QQEventArgs
    {
        private Cluster _cluster;
        private ClusterMember _clusterMember;
        private ClusterMember _clusterMemberAdmin;

        public AddedToClusterInviteQQEventArgs() { }

        public Cluster Cluster
        {
            get
            {
                return this._cluster;
            }
            set
            {
                this._cluster = value;
            }
        }
        /// <summary>
        /// This is backed by the field _clusterMember, while ClusterMemberAdmin uses _clusterMemberAdmin.
        /// The two are separate values, so setting one never changes the other.
        /// </summary>
        public ClusterMember ClusterMember
        {
            get
            {
                return this._clusterMember;
            }
            set
            {
                this._clusterMember = value;
            }
        }
        public ClusterMember ClusterMemberAdmin
        {
            get
            {
                return this._clusterMemberAdmin;
            }
            set
            {
                this._clusterMemberAdmin = value;
            }
        }
    }

    /// <summary>
    /// Adds a QQ number and a uint Time to the cluster and the two members. Time is a plain
    /// unsigned number, not a DateTime, and nothing here converts it.
    /// </summary>
    public class SilencedQQEventArgs : QQEventArgs
    {
        private Cluster _cluster;
        private uint _qq;
        private uint _time;
        private ClusterMember _clusterMember;
        private ClusterMember _clusterMemberAdmin;

        public SilencedQQEventArgs() { }

        public Cluster Cluster
        {
            get
            {
                return this._cluster;
            }
            set
            {
                this._cluster = value;
            }
        }
        public uint QQ
        {
            get
            {
                return this._qq;
            }
            set
            {
                this._qq = value;
            }
        }
        public uint Time
        {
            get
            {
                return this._time;
            }
            set
            {
                this._time = value;
            }
        }
        /// <summary>
        /// This is backed by _clusterMember and is separate from ClusterMemberAdmin, which uses
        /// _clusterMemberAdmin.
        /// </summary>
        public ClusterMember ClusterMember
        {
            get
            {
                return this._clusterMember;
            }
            set
            {
                this._clusterMember = value;
            }
        }
        public ClusterMember ClusterMemberAdmin
        {
            get
            {
                return this._clusterMemberAdmin;
            }
            set
            {
                this._clusterMemberAdmin = value;
            }
        }
    }

    /// <summary>
    /// Holds only a cluster and a message string beyond Cancel, and both are null until set.
    /// </summary>
    public class SignQQEventArgs : QQEventArgs
    {
        private Cluster _cluster;
        private string _message;

        public SignQQEventArgs() { }

        public Cluster Cluster
        {
            get
            {
                return this._cluster;
            }
            set
            {
                this._cluster = value;
            }
        }
        public string Message
        {
            get
            {
                return this._message;
            }
            set
            {
                this._message = value;
            }
        }
    }

    /// <summary>
    /// The admin property reads the field _admin, not _clusterMemberAdmin as in the two sibling
    /// classes. It still behaves as a plain store and read.
    /// </summary>
    public class AddedToClusterQQEventArgs : QQEventArgs
    {
        private Cluster _cluster;
        private ClusterMember _clusterMember;
        private ClusterMember _admin;

        public AddedToClusterQQEventArgs() { }

        public Cluster Cluster
        {
            get
            {
                return this._cluster;
            }
            set
            {
                this._cluster = value;
            }
        }
        public ClusterMember ClusterMember
        {
            get
            {
                return this._clusterMember;
            }
            set
            {
                this._clusterMember = value;
            }
        }
        public ClusterMember ClusterMemberAdmin
        {
            get
            {
                return this._admin;
            }
            set
            {
                this._admin = value;
            }
        }
    }

    /// <summary>
    /// Carries a cluster, an admin member and a message string, each null until set.
    /// </summary>
    public class RejectJoinClusterQQEventArgs : QQEventArgs
    {
        private Cluster _cluster;
        private ClusterMember _clusterMemberAdmin;
        private string _message;

        public RejectJoinClusterQQEventArgs() { }

        public Cluster Cluster
        {
            get
            {
                return this._cluster;
            }
            set
            {
                this._cluster = value;
            }
        }
        /// <summary>
        /// This event has no ClusterMember property.
        /// </summary>
        public ClusterMember ClusterMemberAdmin
        {
            get
            {
                return this._clusterMemberAdmin;
            }
            set
            {
                this._clusterMemberAdmin = value;
            }
        }
        public string Message
        {
            get
            {
                return this._message;
            }
            set
            {
                this._message = value;
            }
        }
    }
}
