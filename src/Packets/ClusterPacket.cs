/*
 * Parses the body of an inbound packet into typed properties, reading one ByteBuffer strictly in
 * order, so every read and skip moves the position the next read starts from. A common header
 * (sender, receiver, sequence, IP bytes, port, type code) comes first, and the type code then
 * picks one of many body layouts. Many layouts resolve Sender against the current user's cluster
 * list, and a few change shared user state: they add or remove clusters, drop members, append
 * token records to CurrentUser.ClusterTokens, or update a cached friend's signature. Types with no
 * matching case are logged together with a hex dump of the raw data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using ValdaRio.Framework;
using ValdaRio.Framework.Entities;
using ValdaRio.Framework.SDK;
using ValdaRio.Framework.Utils;

namespace Packets
{
    /// <summary>
    /// Holds one decoded inbound message. Which properties are set depends on Type, so callers must
    /// check Type before reading a property; the ones a branch does not touch keep their default.
    /// </summary>
    internal sealed class ClusterPacket : InboundPacket
    {
        /// <summary>
        /// Sets nothing itself. Every property below is filled by OnReset from Data, or by a caller
        /// through its setter.
        /// </summary>
        public ClusterPacket(QQClient client, PacketBase header, byte[] data)
            : base(client, header, data)
        {
        }

        #region Ïà¹ØÊôĞÔ

        /// <summary>
        /// Declared but never assigned by OnReset; it holds a value only if a caller sets it.
        /// </summary>
        private byte replyCode;
        public byte ReplyCode
        {
            get { return replyCode; }
            set { replyCode = value; }
        }

        /// <summary>
        /// Read first from the body. Most cluster branches use it as the cluster id, and
        /// AddMeFriendNeedAuth copies it as the requesting QQ.
        /// </summary>
        private uint sender;
        /// <summary>
        /// ·¢ËÍÕß,¸ÃQunºÅµÈ
        /// </summary>
        public uint Sender
        {
            get { return sender; }
            set { sender = value; }
        }

        /// <summary>
        /// Second uint32 of the header; no branch reads it again after parsing.
        /// </summary>
        private uint receiver;
        /// <summary>
        /// ½ÓÊÕÕß,·¢ËÍÕßÕâÀï¾ÍÊÇÁĞ±íQQºÅ£ºlstnumÖĞµÄQQºÅ
        /// </summary>
        public uint Receiver
        {
            get { return receiver; }
            set { receiver = value; }
        }

        private uint seq;
        public uint Seq
        {
            get { return seq; }
            set { seq = value; }
        }

        /// <summary>
        /// Holds exactly as many bytes as the pool length read in the header; they are raw and not
        /// converted to an IPAddress.
        /// </summary>
        private byte[] senderIP;
        public byte[] SenderIP
        {
            get { return senderIP; }
            set { senderIP = value; }
        }
        private ushort senderPort;
        public ushort SenderPort
        {
            get { return senderPort; }
            set { senderPort = value; }
        }
        /// <summary>
        /// Cast straight from a uint16 on the wire, so a value that no case names goes to the
        /// default branch and is logged.
        /// </summary>
        private ErrorCode type;
        public ErrorCode Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Set only for the x0C and x0E types, where ChatMessage parses the rest of the buffer.
        /// </summary>
        private ChatMessage message;
        public ChatMessage Message
        {
            get { return message; }
            set { message = value; }
        }


        /// <summary>
        /// Set by x17, ClusterIM and SubjectIM; each branch fills it with a different ClusterIM
        /// parse method.
        /// </summary>
        private ClusterIM clusterMessage;
        public ClusterIM ClusterMessage
        {
            get { return clusterMessage; }
            set { clusterMessage = value; }
        }

        /// <summary>
        /// Set only by SignatureChanged. When the QQ is not in CurrentUser.Friends, this is a new
        /// object that nothing else holds.
        /// </summary>
        private Friend friend;
        public Friend Friend
        {
            get { return friend; }
            set { friend = value; }
        }

        private AddMeFriendNeedAuthQQEventArgs addMeFriendNeedAuth;
        public AddMeFriendNeedAuthQQEventArgs AddMeFriendNeedAuth
        {
            get { return addMeFriendNeedAuth; }
            set { addMeFriendNeedAuth = value; }
        }

        /// <summary>
        /// Also set by AddMeFriend, x2201 and xD2. In xD2 it is assigned twice, so afterwards it
        /// holds the second id read.
        /// </summary>
        private uint qq;
        /// <summary>
        /// QQºÅÂë ÓÃÓÚ S 0x16/0x21
        /// </summary>
        public uint Qq
        {
            get { return qq; }
            set { qq = value; }
        }

        /// <summary>
        /// Set only by x2F, from a blob decoded as UTF-8.
        /// </summary>
        private string nickname;
        /// <summary>
        /// ÄÚÈİ ÓÃÓÚ S 0x0c
        /// </summary>
        public string Nickname
        {
            get { return nickname; }
            set { nickname = value; }
        }

        /// <summary>
        /// Usually looked up in Cluster.members. In the x2F, invite and some token branches it is a
        /// new object built from the current user's QQ and nickname.
        /// </summary>
        private ClusterMember clusterMember;
        public ClusterMember ClusterMember
        {
            get { return clusterMember; }
            set { clusterMember = value; }
        }

        /// <summary>
        /// Cluster branches look this up in CurrentUser.Clusters and usually fall back to a new
        /// object. Only ClusterIM and x2F add that new object to the list; elsewhere it exists only
        /// on this packet.
        /// </summary>
        private Cluster cluster;
        public Cluster Cluster
        {
            get { return cluster; }
            set { cluster = value; }
        }

        /// <summary>
        /// The second member read in join, leave, invite and token layouts. When unknown it is a
        /// new object and is never added to members.
        /// </summary>
        private ClusterMember clusterMemberAdmin;
        public ClusterMember ClusterMemberAdmin
        {
            get { return clusterMemberAdmin; }
            set { clusterMemberAdmin = value; }
        }

        /// <summary>
        /// Set only by the first xD2 subtype, as the raw uint32 read after the member id.
        /// </summary>
        private uint time;
        public uint Time
        {
            get { return time; }
            set { time = value; }
        }

        /// <summary>
        /// The x54 fields come only from the x2E type, which also caches x54Token as a token
        /// record.
        /// </summary>
        private uint x54QQValue;
        public uint x54QQ
        {
            get { return x54QQValue; }
            set { x54QQValue = value; }
        }

        private string x54MessageValue;
        public string x54Message
        {
            get { return x54MessageValue; }
            set { x54MessageValue = value; }
        }

        private string x54KeyValue;
        public string x54Key
        {
            get { return x54KeyValue; }
            set { x54KeyValue = value; }
        }

        private byte[] x54TokenValue;
        public byte[] x54Token
        {
            get { return x54TokenValue; }
            set { x54TokenValue = value; }
        }

        /// <summary>
        /// The x56 fields come only from AddedToClusterInvite. The token is kept on the packet and
        /// not cached.
        /// </summary>
        private string x56MessageValue;
        public string x56Message
        {
            get { return x56MessageValue; }
            set { x56MessageValue = value; }
        }

        private byte[] x56tokenValue;
        public byte[] x56token
        {
            get { return x56tokenValue; }
            set { x56tokenValue = value; }
        }

        /// <summary>
        /// Set only by MemberExitCluster. It decides whether an admin QQ follows the leaving
        /// member.
        /// </summary>
        private byte x22TypeValue;
        public byte x22Type
        {
            get { return x22TypeValue; }
            set { x22TypeValue = value; }
        }

        /// <summary>
        /// The x30 fields come only from LostConnection: a length-prefixed text and two addresses.
        /// </summary>
        private string x30MessageValue;
        public string x30Message
        {
            get { return x30MessageValue; }
            set { x30MessageValue = value; }
        }

        private IPAddress x30ServerIPValue;
        public IPAddress x30ServerIP
        {
            get { return x30ServerIPValue; }
            set { x30ServerIPValue = value; }
        }

        private IPAddress x30ClientIPValue;
        public IPAddress x30ClientIP
        {
            get { return x30ClientIPValue; }
            set { x30ClientIPValue = value; }
        }

        /// <summary>
        /// Both x57 tokens come from the ClusterToken and x24 types.
        /// </summary>
        private byte[] x57Token20Value;
        public byte[] x57Token20
        {
            get { return x57Token20Value; }
            set { x57Token20Value = value; }
        }

        private byte[] x57Token30Value;
        public byte[] x57Token30
        {
            get { return x57Token30Value; }
            set { x57Token30Value = value; }
        }

        /// <summary>
        /// Set only by ClusterEvent. It carries the cluster, time, QQ and XML text.
        /// </summary>
        private ClusterEventArgs clusterEvent;
        public ClusterEventArgs Event
        {
            get { return clusterEvent; }
            set { clusterEvent = value; }
        }

        /// <summary>
        /// Set by x2201 and xD2, which branch on it differently.
        /// </summary>
        private byte subType;
        /// <summary>
        /// ¸½¼şéÒÊîÅêmsgtypeÖµ
        /// </summary>
        public byte SubType
        {
            get { return subType; }
            set { subType = value; }
        }

        /// <summary>
        /// Set only when the x2201 subtype passes its check, just before the member count.
        /// </summary>
        private DateTime createTime;
        public DateTime CreateTime
        {
            get { return createTime; }
            set { createTime = value; }
        }

        /// <summary>
        /// Set only for the x2201 subtype that carries a member list.
        /// </summary>
        private List<uint> members;
        /// <summary>
        /// The first entry is always Qq, read before the count; the ids the loop reads follow it.
        /// </summary>
        public List<uint> Members
        {
            get { return members; }
            set { members = value; }
        }

        /// <summary>
        /// The xd0 fields come only from the AddMeFriend type.
        /// </summary>
        private byte[] xd0Token24Value;
        public byte[] xd0Token24
        {
            get { return xd0Token24Value; }
            set { xd0Token24Value = value; }
        }

        private string xd0MessageValue;
        public string xd0Message
        {
            get { return xd0MessageValue; }
            set { xd0MessageValue = value; }
        }

        /// <summary>
        /// Set only by the second xD2 subtype, from a nested buffer.
        /// </summary>
        private string signMessage;
        public string SignMessage
        {
            get { return signMessage; }
            set { signMessage = value; }
        }

        #endregion

        #region ·â°üºÍ½â°ü

        /// <summary>
        /// Decodes Data from its first byte on each call, so the properties reflect the current
        /// body. Fields that the chosen branch does not assign keep whatever they held before.
        /// </summary>
        public override void OnReset()
        {
            // A new buffer over Data starts at offset zero, so every read below relies on the
            // exact order and widths of the reads before it.
            ByteBuffer c = new ByteBuffer(Data);
            Sender = c.ReadUInt32();
            Receiver = c.ReadUInt32();
            Seq = c.ReadUInt32();
            // Takes a fixed count of bytes from the pool, so the header has a fixed size.
            SenderIP = c.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(14197));
            SenderPort = c.ReadUInt16();
            Type = (ErrorCode)c.ReadUInt16();
            // Most branches first skip a uint16 and a length-prefixed blob, or a pool-sized span
            // and a blob, before their own fields. Removing those skips would shift every later
            // read.
            switch (Type) {
                case ErrorCode.x0C:
                case ErrorCode.x0E: {
                    // Skips a fixed span; ChatMessage then reads the rest of the buffer using the
                    // packet's Command.
                    c.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(14269));
                    Message = new ChatMessage(client);
                    Message.ParseFrom(client, c, Command);
                    break;
                }

                // Reads the cluster's external id, then finds the cluster by Sender; the byte
                // after it is skipped. An unknown member is appended to Cluster.members, which
                // changes the cached cluster only when the lookup found one.
                case ErrorCode.AddedToCluster: {
                    c.ReadUInt16();
                    c.ReadBlob();
                    uint externalId = c.ReadUInt32();
                    Cluster = CurrentUser.Clusters.FirstOrDefault(x => x.ClusterId == Sender);
                    // The placeholder keeps the external id from the packet but is not added to
                    // CurrentUser.Clusters.
                    if (Cluster == null) { Cluster = new Cluster { ClusterId = Sender, ExternalId = externalId }; }
                    c.ReadByte();
                    uint memberQq = c.ReadUInt32();
                    ClusterMember = Cluster.members.FirstOrDefault(m => m.QQ == memberQq);
                    if (ClusterMember == null) {
                        ClusterMember = new ClusterMember { QQ = memberQq };
                        Cluster.members.Add(ClusterMember);
                    }
                    c.ReadByte();
                    memberQq = c.ReadUInt32();
                    // The admin is looked up but never added, so an unknown admin exists only on
                    // this packet.
                    ClusterMemberAdmin = Cluster.members.FirstOrDefault(m => m.QQ == memberQq);
                    if (ClusterMemberAdmin == null) { ClusterMemberAdmin = new ClusterMember { QQ = memberQq }; }
                    break;
                }

                case ErrorCode.MemberExitCluster: {
                    c.ReadUInt16();
                    c.ReadBlob();
                    uint externalId = c.ReadUInt32();
                    // This byte sits before the member id here, whereas AddedToCluster reads its byte after
                    // the cluster lookup. Both orders follow each layout and must be kept.
                    c.ReadByte();
                    Cluster = CurrentUser.Clusters.FirstOrDefault(x => x.ClusterId == Sender);
                    if (Cluster == null) { Cluster = new Cluster { ClusterId = Sender, ExternalId = externalId }; }
                    uint memberQq = c.ReadUInt32();
                    x22Type = c.ReadByte();
                    ClusterMember = Cluster.members.FirstOrDefault(m => m.QQ == memberQq);
                    // When the leaving member is the current user, the whole cluster is removed
                    // from the user's list. Otherwise a known member is removed from the cluster,
                    // and an unknown one gets a placeholder.
                    if (memberQq == CurrentUser.QQ) {
                        CurrentUser.Clusters.Remove(Cluster);
                    } else if (ClusterMember != null) {
                        Cluster.members.Remove(ClusterMember);
                    } else {
                        ClusterMember = new ClusterMember { QQ = memberQq };
                    }
                    // Only when x22Type equals the pool value does a further uint32 admin QQ
                    // follow. For any other value parsing ends here, and ClusterMemberAdmin is
                    // left unset.
                    if (x22Type != ConstantPool.GetInt32(14273)) break;
                    memberQq = c.ReadUInt32();
                    ClusterMemberAdmin = Cluster.members.FirstOrDefault(m => m.QQ == memberQq);
                    if (ClusterMemberAdmin == null) { ClusterMemberAdmin = new ClusterMember { QQ = memberQq }; }
                    break;
                }

                case ErrorCode.x17: {
                    c.ReadUInt16();
                    c.ReadBlob();
                    // ClusterId is set to Sender before parsing. The lookup below uses
                    // ClusterMessage.ClusterId as it stands after ParseMessage.
                    ClusterMessage = new ClusterIM(client) { ClusterId = Sender };
                    ClusterMessage.ParseMessage(c);
                    Cluster = CurrentUser.Clusters.FirstOrDefault(x => x.ClusterId == ClusterMessage.ClusterId);
                    // Neither this placeholder cluster nor the placeholder member is added to any
                    // cached list.
                    if (Cluster == null) { Cluster = new Cluster { ClusterId = Sender }; }
                    ClusterMember = Cluster.members.FirstOrDefault(m => m.QQ == ClusterMessage.Sender);
                    if (ClusterMember == null) { ClusterMember = new ClusterMember { QQ = ClusterMessage.Sender }; }
                    break;
                }

                case ErrorCode.ClusterAdminChanged: {
                    c.ReadUInt16();
                    c.ReadBlob();
                    // The external id is skipped here. A missing cluster ends parsing with a log
                    // entry, and the role bytes stay unread.
                    c.ReadUInt32();
                    Cluster = CurrentUser.Clusters.FirstOrDefault(x => x.ClusterId == Sender);
                    if (Cluster == null) {
                        QQLog.Write("ÈºÂëÀ­È¡0x57°şĞÕ flag.type Î´¶¨Òå£º", Command, Util.ToHex(Data, "", byte.MaxValue));
                        break;
                    }
                    c.ReadByte();
                    byte flag = c.ReadByte();
                    uint memberQq = c.ReadUInt32();
                    ClusterMember = Cluster.members.FirstOrDefault(m => m.QQ == memberQq);
                    if (ClusterMember == null) {
                        QQLog.Write("ÈºÂëÀ­È¡0x57°şĞÕ flag.type Î´¶¨Òå£º", Command, Util.ToHex(Data, "", byte.MaxValue));
                        break;
                    }
                    // When flag equals the pool value, its bits are OR-ed into the member's role.
                    // Any other flag is AND-ed, so role bits that flag does not have are cleared.
                    if (flag == ConstantPool.GetInt32(14301)) {
                        ClusterMember.Role |= flag;
                    } else {
                        ClusterMember.Role &= flag;
                    }
                    // This trailing byte is read only on the path where both the cluster and the
                    // member were found.
                    c.ReadByte();
                    break;
                }

                case ErrorCode.ClusterEvent: {
                    c.ReadUInt16();
                    c.ReadBlob();
                    uint externalId = c.ReadUInt32();
                    Event = new ClusterEventArgs();
                    Cluster = CurrentUser.Clusters.FirstOrDefault(x => x.ClusterId == Sender);
                    if (Cluster == null) {
                        Cluster = new Cluster() { ClusterId = Sender, ExternalId = externalId };
                    }
                    Event.Cluster = Cluster;
                    // A fixed span before and after the timestamp is skipped. Then the event QQ
                    // and a uint16 XML length follow, and another uint16 is skipped.
                    c.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(14305));
                    Event.DateTime = c.ReadDateTime();
                    c.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(14309));
                    Event.QQ = c.ReadUInt32();
                    uint xmlLength = c.ReadUInt16();
                    c.ReadUInt16();
                    uint xmlHeaderLength = (uint)ConstantPool.GetInt32(14313);
                    // The XML length includes a fixed header of pool size, which is subtracted.
                    // When xmlLength is not larger than that header, the uint subtraction would
                    // wrap, so zero bytes are read and XML is empty.
                    Event.XML = Encoding.UTF8.GetString(c.ReadBytesOrEmpty(xmlLength > xmlHeaderLength ? xmlLength - xmlHeaderLength : 0));
                    break;
                }

                case ErrorCode.x6B: {
                    c.ReadUInt16();
                    c.ReadBlob();
                    uint externalId = c.ReadUInt32();
                    // Resolves only the cluster; no other body field is read for this type.
                    Cluster = CurrentUser.Clusters.FirstOrDefault(x => x.ClusterId == Sender);
                    if (Cluster == null) { Cluster = new Cluster() { ClusterId = Sender, ExternalId = externalId }; }
                    break;
                }

                case ErrorCode.LostConnection: {
                    c.ReadUInt16();
                    c.ReadBlob();
                    c.ReadByte();
                    // A single length byte comes before the text, so the message is at most 255
                    // bytes.
                    byte length = c.ReadByte();
                    x30Message = c.ReadStringOfLength(length);
                    // Each uint32 is widened to long for the IPAddress constructor, so the
                    // resulting address depends on the byte order ReadUInt32 uses.
                    x30ServerIP = new IPAddress(c.ReadUInt32());
                    x30ClientIP = new IPAddress(c.ReadUInt32());
                    break;
                }

                case ErrorCode.SignatureChanged: {
                    c.ReadUInt16();
                    c.ReadBlob();
                    Qq = c.ReadUInt32();
                    // A placeholder friend is not added to CurrentUser.Friends. For a known
                    // friend, ReadSignatureEntry updates the cached friend's signature in place.
                    Friend = CurrentUser.Friends.FirstOrDefault(f => f.QQ == Qq);
                    if (Friend == null) { Friend = new Friend { QQ = Qq }; }
                    Friend.Signature.ReadSignatureEntry(c);
                    break;
                }

                case ErrorCode.ClusterIM: {
                    c.ReadUInt16();
                    c.ReadBlob();
                    ClusterIM item = new ClusterIM(client);
                    item.ClusterId = Sender;
                    ClusterMessage = item;
                    ClusterMessage.ParseExtendedMessage(c);

                    // The lookup and the add run under one lock on the list, so two handlers
                    // taking the same lock cannot both add this cluster. Unlike x17, an unknown
                    // cluster is added to the cache here.
                    lock (CurrentUser.Clusters)
                    {
                        Cluster = CurrentUser.Clusters.FirstOrDefault(x => x.ClusterId == ClusterMessage.ClusterId);
                        if (Cluster == null) { Cluster = new Cluster { ClusterId = Sender }; CurrentUser.Clusters.Add(Cluster); }
                    }
                    // The member lookup runs outside the lock, and an unknown member is not added
                    // to the cluster.
                    ClusterMember = Cluster.members.FirstOrDefault(m => m.QQ == ClusterMessage.Sender);
                    if (ClusterMember == null) {
                        ClusterMember = new ClusterMember { QQ = ClusterMessage.Sender };
                    }
                    break;
                }

                case ErrorCode.SubjectIM: {
                    c.ReadUInt16();
                    c.ReadBlob();
                    // ClusterId is not preset and no cluster lookup is made, so Cluster and
                    // ClusterMember are not set by this branch.
                    ClusterMessage = new ClusterIM(client);
                    ClusterMessage.ParseClusterMessage(c);
                    break;
                }

                case ErrorCode.x2E: {
                    c.ReadUInt16();
                    c.ReadBlob();
                    // The cluster is looked up before the external id is read. A missing cluster
                    // becomes a placeholder that is not cached, but its id still keys the token
                    // record.
                    Cluster = CurrentUser.Clusters.FirstOrDefault(x => x.ClusterId == Sender);
                    if (Cluster == null) { Cluster = new Cluster { ClusterId = Sender }; }
                    uint externalId = c.ReadUInt32();
                    c.ReadByte();
                    x54QQ = c.ReadUInt32();
                    byte textLength = c.ReadByte();
                    // Text is read only when textLength exceeds the pool value. Otherwise no bytes are
                    // consumed for it and x54Message is empty.
                    x54Message = textLength > ConstantPool.GetInt32(14321) ? Encoding.UTF8.GetString(c.ReadBytesOrEmpty(textLength)) : string.Empty;
                    // Key and token are both length-prefixed blobs read in sequence; the key is
                    // decoded as UTF-8.
                    x54Key = Encoding.UTF8.GetString(c.ReadBlob());
                    x54Token = c.ReadBlob();
                    // A new record is appended on every such packet, and no existing record is
                    // checked or replaced.
                    CurrentUser.ClusterTokens.Add(new CacheRecord
                    {
                        Type = (ushort)ConstantPool.GetInt32(14325),
                        ClusterId = Cluster.ClusterId,
                        ExternalId = externalId,
                        QQ = x54QQ,
                        TokenData = x54Token
                    });
                    break;
                }

                case ErrorCode.x2F: {
                    c.ReadUInt16();
                    c.ReadBlob();
                    uint externalId = c.ReadUInt32();
                    c.ReadByte();
                    // The cluster is found or added under a lock on the list, in the same way as
                    // the ClusterIM branch.
                    lock (CurrentUser.Clusters)
                    {
                        Cluster = CurrentUser.Clusters.FirstOrDefault(x => x.ClusterId == Sender);
                        if (Cluster == null) {
                            Cluster = new Cluster { ClusterId = Sender, ExternalId = externalId };
                            CurrentUser.Clusters.Add(Cluster);
                        }
                    }

                    // The member is always the current user here, and the admin is read from the
                    // body as a bare QQ.
                    ClusterMember = new ClusterMember()
                    {
                        QQ = CurrentUser.QQ,
                        Nick = CurrentUser.NickName
                    };
                    ClusterMemberAdmin = new ClusterMember() { QQ = c.ReadUInt32() };
                    c.ReadByte();

                    Nickname = Encoding.UTF8.GetString(c.ReadBlob());
                    break;
                }

                case ErrorCode.AddedToClusterInvite: {
                    c.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(14333));
                    c.ReadBlob();
                    // No lookup is made: the cluster is always new, built from Sender and the
                    // external id that follows.
                    Cluster = new Cluster() { ClusterId = Sender, ExternalId = c.ReadUInt32() };
                    ClusterMember = new ClusterMember()
                    {
                        QQ = CurrentUser.QQ,
                        Nick = CurrentUser.NickName
                    };
                    c.ReadByte();
                    ClusterMemberAdmin = new ClusterMember()
                    {
                        QQ = c.ReadUInt32()
                    };
                    // The message has a one-byte length prefix, and the token blob follows it
                    // directly.
                    byte messageLength = c.ReadByte();
                    x56Message = c.ReadStringOfLength(messageLength);
                    x56token = c.ReadBlob();
                    break;
                }

                case ErrorCode.ClusterToken:
                case ErrorCode.x24: {
                    c.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(14337));
                    c.ReadBlob();
                    uint externalId = c.ReadUInt32();
                    // When the cluster is unknown, the placeholder still gives the cached record
                    // its ClusterId.
                    Cluster = CurrentUser.Clusters.FirstOrDefault(x => x.ClusterId == Sender);
                    if (Cluster == null) { Cluster = new Cluster { ClusterId = Sender, ExternalId = externalId }; }
                    c.ReadByte();
                    // This byte selects the member layout further down; a fixed span is skipped
                    // before that choice.
                    byte memberKind = c.ReadByte();
                    c.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(14341));
                    // memberKind picks the member. One value means the current user, and no bytes are
                    // read. Another value means a QQ follows, which consumes four more bytes. Any
                    // other value leaves ClusterMember null and reads nothing here.
                    if (memberKind == ConstantPool.GetInt32(14345)) {
                        ClusterMember = new ClusterMember
                        {
                            QQ = CurrentUser.QQ,
                            Nick = CurrentUser.NickName
                        };
                    } else if (memberKind == ConstantPool.GetInt32(14349)) {
                        ClusterMember = new ClusterMember()
                        {
                            QQ = c.ReadUInt32()
                        };
                    }
                    // The admin QQ is read for every memberKind, right after the optional member
                    // QQ.
                    uint adminQq = c.ReadUInt32();
                    ClusterMemberAdmin = Cluster.members.FirstOrDefault(m => m.QQ == adminQq);
                    if (ClusterMemberAdmin == null) { ClusterMemberAdmin = new ClusterMember { QQ = adminQq }; }
                    c.ReadByte();
                    // Two blobs in sequence; only the first is used for caching.
                    x57Token20 = c.ReadBlob();
                    x57Token30 = c.ReadBlob();

                    // Only x57Token20 is cached; x57Token30 stays on the packet. The record is
                    // keyed to the admin's QQ for one memberKind value and to the member's QQ for the
                    // other. Every matching packet appends a new record.
                    if (memberKind == ConstantPool.GetInt32(14353)) {
                        CurrentUser.ClusterTokens.Add(new CacheRecord
                        {
                            Type = (ushort)ConstantPool.GetInt32(14357),
                            ClusterId = Cluster.ClusterId,
                            ExternalId = externalId,
                            QQ = ClusterMemberAdmin.QQ,
                            TokenData = x57Token20
                        });
                    } else if (memberKind == ConstantPool.GetInt32(14361)) {
                        CurrentUser.ClusterTokens.Add(new CacheRecord
                        {
                            Type = (ushort)ConstantPool.GetInt32(14365),
                            ClusterId = Cluster.ClusterId,
                            ExternalId = externalId,
                            QQ = ClusterMember.QQ,
                            TokenData = x57Token20
                        });
                    }
                    break;
                }

                case ErrorCode.AddMeFriend: {
                    // Skips a fixed span, a blob and a byte. The requester's QQ, a UTF-8 message
                    // blob and a token blob follow.
                    c.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(14369));
                    c.ReadBlob();
                    c.ReadByte();
                    Qq = c.ReadUInt32();
                    xd0Message = Encoding.UTF8.GetString(c.ReadBlob());
                    xd0Token24 = c.ReadBlob();
                    break;
                }

                case ErrorCode.x50: {
                    // Skips two fixed spans and sets no property.
                    c.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(14373));
                    c.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(14377));
                    break;
                }

                // QQ comes from Sender, not from the body. Message and nick each have a one-byte
                // length prefix, with a fixed span skipped between them.
                case ErrorCode.AddMeFriendNeedAuth: {
                    c.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(14381));
                    c.ReadBlob();
                    c.ReadByte();
                    byte length = c.ReadByte();
                    AddMeFriendNeedAuth = new AddMeFriendNeedAuthQQEventArgs();
                    AddMeFriendNeedAuth.QQ = Sender;
                    AddMeFriendNeedAuth.Message = c.ReadStringOfLength(length);
                    c.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(14385));
                    length = c.ReadByte();
                    AddMeFriendNeedAuth.Nick = c.ReadStringOfLength(length);
                    break;
                }

                case ErrorCode.x6D: {
                    c.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(14389));
                    c.ReadBlob();
                    c.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(14393));
                    uint externalId = c.ReadUInt32();
                    // Looks up by ExternalId and builds no placeholder, so Cluster stays null when
                    // no cached cluster matches.
                    Cluster = CurrentUser.Clusters.FirstOrDefault(x => x.ExternalId == externalId);
                    break;
                }

                case ErrorCode.x2201: {
                    c.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(14397));
                    c.ReadBlob();
                    // A uint32 is skipped, then subtype and QQ are read. The timestamp and list
                    // follow only for the subtype that is one above the pool value.
                    c.ReadUInt32();
                    SubType = c.ReadByte();
                    Qq = c.ReadUInt32();
                    if (SubType - ConstantPool.GetInt32(14401) == 1) {
                        CreateTime = c.ReadDateTime();
                        ushort memberCount = c.ReadUInt16();
                        Members = new List<uint>();
                        Members.Add(Qq);
                        // Stops when fewer than a pool-sized number of bytes remain or the index
                        // reaches memberCount. A short body therefore gives a shorter list and no
                        // read past the end.
                        for (int index = ConstantPool.GetInt32(14405);
                             c.Remaining >= ConstantPool.GetInt32(14413) && index < memberCount;
                             index += ConstantPool.GetInt32(14409)) {
                            Members.Add(c.ReadUInt32());
                        }
                    }
                    break;
                }

                case ErrorCode.xD2: {
                    c.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(14417));
                    c.ReadBlob();
                    uint externalId = c.ReadUInt32();
                    // This case and x6D look the cluster up by ExternalId rather than Sender. No
                    // placeholder is built, so Cluster and the members found through it may be
                    // null.
                    Cluster = CurrentUser.Clusters.FirstOrDefault(x => x.ExternalId == externalId);
                    SubType = c.ReadByte();
                    // The first subtype holds admin id, time, member id and another uint32. The
                    // second holds a signature blob. Any other subtype reads nothing more.
                    if (SubType == ConstantPool.GetInt32(14421)) {
                        c.ReadByte();
                        Qq = c.ReadUInt32();
                        // The Cluster null check keeps a missing cluster from throwing. Each
                        // lookup then yields null rather than a placeholder.
                        ClusterMemberAdmin = Cluster == null ? null : Cluster.members.FirstOrDefault(m => m.QQ == Qq);
                        DateTime = c.ReadDateTime();
                        c.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(14425));
                        Qq = c.ReadUInt32();
                        ClusterMember = Cluster == null ? null : Cluster.members.FirstOrDefault(m => m.QQ == Qq);
                        Time = c.ReadUInt32();
                    } else if (SubType == ConstantPool.GetInt32(14429)) {
                        // Parsing the blob through its own buffer confines the reads below to the
                        // blob. The outer buffer is already past it, however the inner reads go.
                        ByteBuffer signBuffer = new ByteBuffer(c.ReadBlob());
                        signBuffer.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(14433));
                        // An extra byte is skipped only when this byte differs from the pool
                        // value, so the signature fields sit one byte later in that case.
                        if (signBuffer.ReadByte() != ConstantPool.GetInt32(14437)) { signBuffer.ReadByte(); }
                        signBuffer.ReadByte();
                        signBuffer.ReadUInt16();
                        // The signature length is a single byte, and one more byte is skipped
                        // before the UTF-8 text.
                        byte signLength = signBuffer.ReadByte();
                        signBuffer.ReadByte();
                        SignMessage = Encoding.UTF8.GetString(signBuffer.ReadBytesOrEmpty(signLength));
                    }
                    break;
                }

                // These two types carry nothing beyond the header, so the body is not read.
                case ErrorCode.x03:
                case ErrorCode.x0A:
                    break;

                default:
                    // Logs the command, the type value and a hex dump of Data; no property is set.
                    QQLog.Write("Î´Ö¸¶¨ÃüÁîÖ´ĞĞÔÊĞí£¡", Command, Type, Util.ToHex(Data, "", byte.MaxValue));
                    break;
            }
        }

        #endregion
    }
}
