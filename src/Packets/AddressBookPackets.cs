/*
 * Reads and builds the address-book and profile packets exchanged through QQClient.
 * VipInfoResponse and GroupInfoResponse each parse Data in one forward pass over a ByteBuffer and
 * fill their properties, leaving any property null when its section is absent.
 * FriendOperationPacket writes a leading command byte and chooses the rest of the layout from it,
 * so Cmd, and for some commands QQ, must be set before BuildPayload runs. ProfileUpdateRequest
 * writes a fixed field order in which each value follows a five-byte zero gap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValdaRio.Framework;
using ValdaRio.Framework.Entities;
using System.Text;
using ValdaRio.Framework.Utils;

namespace Packets
{
    /// <summary>
    /// 地址簿基本资料查询
    /// </summary>
    internal sealed class VipInfoResponse : InboundPacket
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public VipInfoResponse(QQClient qq, PacketBase request, byte[] data)
            : base(qq, request, data)
        {
        }

        /// <summary>
        /// 消息流程序开始
        /// </summary>
        public override void OnReset()
        {
            // Parsing starts at the beginning of Data, and the first byte picks which of the two
            // layouts follows.
            ByteBuffer buffer = new ByteBuffer(Data);
            byte SentCmd = buffer.ReadByte();
            switch (SentCmd)
            {
                case 0x26: //通讯录信息
                {
                    // These reads only move the position past fields that are not stored; removing
                    // any of them would shift every later string onto the wrong bytes.
                    uint ymdate = buffer.ReadUInt32();
                    byte[] Unknow = buffer.ReadBytesOrEmpty(0x08);
                    this.VIP = buffer.ReadString();
                    this.Level = buffer.ReadString();
                    this.ActiveDays = buffer.ReadString();
                    this.UpgradeDays = buffer.ReadString();
                    string Unknow1 = buffer.ReadString();
                    string Unknow2 = buffer.ReadString();
                    string Unknow3 = buffer.ReadString();
                    
                    break;
                }
                case 0x27: //通讯录数据
                {
                    // Each record is a uint number, a ushort level and a ushort that is skipped;
                    // the loop keeps reading records until no bytes remain.
                    this.Friends = new List<Friend>();
                    while (buffer.AvailableBytes)
                    {
                        var qq = buffer.ReadUInt32();
                        // A friend already in CurrentUser.Friends is reused, so the level written
                        // below also updates that shared object; only an unknown number gets a new
                        // Friend carrying just its QQ.
                        var fri = CurrentUser.Friends.FirstOrDefault(_ => _.QQ == qq);
                        if (fri == null)
                            fri = new Friend { QQ = qq };
                        fri.Level = buffer.ReadUInt16();
                        var unknow = buffer.ReadUInt16();
                        this.Friends.Add(fri);
                    }
                    break;
                }
                default:
                {

                    // For any other leading byte the whole payload is logged in hex, and VIP,
                    // Level and Friends are all left null.
                    QQLog.Write("查询地址簿基本资料解码失败-完整包数据:{0}", Util.ToHex(Data, 0, Data.Length));
                    break;
                }
            }
        }

        /// <summary>
        /// VIP等级
        /// </summary>
        public string VIP { get; set; }

        /// <summary>
        /// 等级
        /// </summary>
        public string Level { get; set; }

        /// <summary>
        /// 活跃天数
        /// </summary>
        public string ActiveDays { get; set; }

        /// <summary>
        /// 升级所需天数
        /// </summary>
        public string UpgradeDays { get; set; }

        /// <summary>
        /// 返回 System.String 类型的字符串，它表示当前 System.Object。
        /// </summary>
        public override string ToString()
        {
            // Only the four profile strings appear here; Friends is not included, so after a 0x27
            // reply every value prints empty.
            return string.Format("用户资料：VIP等级:{0} 等级:{1} 活跃天数:{2} 升级所需天数:{3}", this.VIP, this.Level, this.ActiveDays, this.UpgradeDays);
        }

        /// <summary>
        /// 好友列表
        /// </summary>
        public List<Friend> Friends { get; set; }
    }

    /// <summary>
    /// 地址簿基本资料操作
    /// </summary>
    internal sealed class FriendOperationPacket : PacketBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="qq"></param>
        public FriendOperationPacket(QQClient qq)
            : base(qq, (StatusCode)0x0504)
        {
        }

        private byte _Cmd;
        /// <summary>
        /// 操作指令
        /// </summary>
        public byte Cmd
        {
            // Cmd is a plain pass-through with no check, so any byte value is accepted here and
            // only three values get a body in BuildPayload.
            get { return _Cmd; }
            set { _Cmd = value; }
        }

        /// <summary>
        /// 好友QQ号
        /// </summary>
        public List<uint> QQ { get; set; }

        /// <summary>
        /// 转换为字节数组
        /// </summary>
        /// <returns>字节数组</returns>
        public override byte[] BuildPayload()
        {
            ByteBuffer buffer = new ByteBuffer();
            // The command byte always leads the payload, and the bytes after it depend on its
            // value.
            buffer.Write(this.Cmd);
            switch (Cmd)
            {
                case 0x28:
                {
                    // For 0x28 the body is the current user's own number followed by one fixed
                    // byte; the QQ list is not used.
                    buffer.Write(CurrentUser.QQ);
                    buffer.Write((byte)0x35);
                    break;
                }
                case 0x26:
                {
                    // For 0x26 a fixed header goes first (two bytes, an eight-byte block and a
                    // zero uint), then every number in QQ in list order; QQ must be non-null or
                    // ForEach throws a NullReferenceException.
                    buffer.Write((byte)0x04);
                    buffer.Write((byte)0x00);
                    byte[] Unknow = new byte[] { 0x01, 0x00, 0x00, 0x00, 0x00, 0x00, 0x01, 0x00 };
                    buffer.Write(Unknow);
                    buffer.Write((uint)0x00000000);
                    this.QQ.ForEach(_ =>
                    {
                        buffer.Write(_);
                    });
                    break;
                }
                case 0x29: //查询一批好友列表
                {
                    // For 0x29 the body is only the numbers in QQ, in list order, with no count in
                    // front, so the receiver must infer the count from the length.
                    this.QQ.ForEach(_ =>
                    {
                        buffer.Write(_);
                    });
                    break;
                }
            }
            // Any Cmd other than 0x26, 0x28 or 0x29 yields a payload holding only the command
            // byte.
            return buffer.ToByteArray();
        }
    }


    /// <summary>
    /// 地址簿单个资料查询
    /// </summary>
    internal sealed class GroupInfoResponse : InboundPacket
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public GroupInfoResponse(QQClient qq, PacketBase request, byte[] data)
            : base(qq, request, data)
        {
        }

        /// <summary>
        /// 消息流程序开始
        /// </summary>
        public override void OnReset()
        {
            ByteBuffer buffer = new ByteBuffer(Data);
            // The leading command byte is read only to step past it; the second byte decides
            // between the short and the full layout.
            byte SentCmd = buffer.ReadByte();
            byte Flag = buffer.ReadByte();
            if (Flag == 5)
            {
                // With flag 5 the reply holds only a one-byte length and a UTF-8 signature, so
                // Friends stays null.
                byte DescLen = buffer.ReadByte();
                this.Desc = Encoding.UTF8.GetString(buffer.ReadBytesOrEmpty(DescLen)); //好友个性签名数据
                return;
            }
            // In the full layout six bytes come before the signature length; that length is one
            // byte, so a signature is at most 255 bytes.
            byte[] Unknow = buffer.ReadBytesOrEmpty(0x06);
            byte Len = buffer.ReadByte();
            this.Desc = Encoding.UTF8.GetString(buffer.ReadBytesOrEmpty(Len)); //好友个性签名数据
            // The tail is parsed only when more than 33 bytes remain: 32 skipped bytes, the marker
            // byte and at least the friend count; otherwise Friends stays null.
            if (buffer.AvailableCount > 0x21)
            {
                byte[] Unknow1 = buffer.ReadBytesOrEmpty(0x20); //此数据还未知
                // A marker above 0x0E means two length-prefixed sections follow, each a length
                // byte and that many bytes.
                if (buffer.ReadByte() > 0x0E)
                {
                    // Each section length is one byte, and a zero length means no bytes follow it.
                    Byte Unknow2 = buffer.ReadByte(); 
                    if(Unknow2 > 0)
                    {
                        var Unknow3 = buffer.ReadBytesOrEmpty(Unknow2); //此数据还未知
                    };
                    Unknow2 = buffer.ReadByte();
                    if (Unknow2 > 0)
                    {
                        var Unknow3 = buffer.ReadBytesOrEmpty(Unknow2); //此数据还未知
                    };
                };
                // The loop stops at whichever comes first, the ushort count or the end of data;
                // for example, a count of 5 with only three entries left yields three friends.
                var fricount = buffer.ReadUInt16();
                this.Friends = new List<Friend>();
                while (buffer.AvailableBytes && fricount-- > 0)
                {
                    Friend fri = new Friend();
                    // ReadShortProfile is expected to advance the shared buffer past one entry,
                    // since the loop relies on it to reach the next one.
                    fri.ReadShortProfile(buffer);
                    this.Friends.Add(fri);
                }
            }
        }

        /// <summary>
        /// 个性签名返回
        /// </summary>
        public string Desc { get; set; }

        /// <summary>
        /// 好友列表返回
        /// </summary>
        public List<Friend> Friends { get; set; }
    }


    /// <summary>
    /// 查询对象基本信息
    /// </summary>
    internal sealed class ProfileUpdateRequest : PacketBase
    {
        /// <summary>
        /// Backing fields for the properties below; BuildPayload writes them in its own fixed
        /// order, not in declaration order.
        /// </summary>
        private byte _Gender;
        private byte[] _Location;
        private byte _Age;
        private byte _Online;
        private byte _Star;
        private byte _Camera;
        private byte _BloodType;
        private bool _TempSession;
        private string _Nickname;
        private byte[] _Country;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="qq">QQ客户端</param>
        public ProfileUpdateRequest(QQClient qq)
            : base(qq, (StatusCode)0x0902)
        {
        }

        /// <summary>
        /// 性别
        /// </summary>
        public byte Gender
        {
            get { return _Gender; }
            set { _Gender = value; }
        }

        /// <summary>
        /// 所在地区
        /// </summary>
        public byte[] Location
        {
            get { return _Location; }
            set { _Location = value; }
        }

        /// <summary>
        /// 年龄
        /// </summary>
        public byte Age
        {
            get { return _Age; }
            set { _Age = value; }
        }

        /// <summary>
        /// QQ图标类型
        /// </summary>
        public byte Online
        {
            get { return _Online; }
            set { _Online = value; }
        }

        /// <summary>
        /// QQ红心数
        /// </summary>
        public byte Star
        {
            get { return _Star; }
            set { _Star = value; }
        }

        /// <summary>
        /// 头像类型
        /// </summary>
        public byte Camera
        {
            get { return _Camera; }
            set { _Camera = value; }
        }

        /// <summary>
        /// 血型
        /// </summary>
        public byte BloodType
        {
            get { return _BloodType; }
            set { _BloodType = value; }
        }

        /// <summary>
        /// 临时聊天
        /// </summary>
        public bool TempSession
        {
            get { return _TempSession; }
            set { _TempSession = value; }
        }

        /// <summary>
        /// 昵称
        /// </summary>
        public string Nickname
        {
            get { return _Nickname; }
            set { _Nickname = value; }
        }

        /// <summary>
        /// 国藉
        /// </summary>
        public byte[] Country
        {
            get { return _Country; }
            set { _Country = value; }
        }

        /// <summary>
        /// 生成指令包
        /// </summary>
        /// <returns></returns>
        public override byte[] BuildPayload()
        {
            ByteBuffer buffer = new ByteBuffer();
            // The payload opens with 27 zero bytes, of which only indexes 16 and 17 are set.
            byte[] temp = new byte[27];
            temp[16] = 0x2C; temp[17] = 0x08;
            buffer.Write(temp);
            /*性别*/
            buffer.Write(new byte[5]);
            // Each field is written after a five-byte zero gap, and the order of fields is fixed,
            // so reordering these writes changes the wire layout.
            buffer.Write(Gender);
            /*所在地区*/
            buffer.Write(new byte[5]);
            // Location and Country are written as raw bytes with no length prefix, so their
            // lengths are set entirely by the caller.
            buffer.Write(Location);
            /*年龄*/
            buffer.Write(new byte[5]);
            buffer.Write(Age);
            // When Camera is 0x47, Online is overwritten with 0x0A before it is written, and the
            // property keeps that value after the call.
            if (this.Camera == 0x47)
            {
                Online = 0x0A;
            }
            /*QQ图标类型*/
            buffer.Write(new byte[5]);
            buffer.Write(Online);
            /*头像信息*/
            buffer.Write(new byte[5]);
            buffer.Write(Camera);
            /*绿色QQ蓝钻红钻类型*/
            buffer.Write(new byte[5]);
            buffer.Write(Star);
            /*血型类型*/
            buffer.Write(new byte[5]);
            buffer.Write(BloodType);
            /*临时聊天标志*/
            buffer.Write(new byte[5]);
            buffer.Write(TempSession);
            /*国藉*/
            buffer.Write(new byte[5]);
            // The country bytes are followed by a two-byte zero before the nickname part.
            buffer.Write(Country);
            buffer.Write((ushort)0);
            /*昵称-临时聊天有效，0为不设置该属性*/
            if (string.IsNullOrWhiteSpace(Nickname))
                buffer.Write((ushort)0);
            else
            {
                // A nickname that is not blank goes out as UTF-8 through WriteBlob; a null, empty
                // or whitespace-only nickname writes a two-byte zero instead.
                byte[] NickName = Encoding.UTF8.GetBytes(this.Nickname);
                buffer.WriteBlob(NickName);
            }
            // Two more two-byte zeros always close the payload, whichever nickname branch ran.
            buffer.Write((ushort)0);
            buffer.Write((ushort)0);
            return buffer.ToByteArray();
        }
    }
}
