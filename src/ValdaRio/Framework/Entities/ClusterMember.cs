/*
 * Holds one group member's profile and the comparer used to sort lists of members. LoadFrom fills
 * the account number, organization and role bytes from a ByteBuffer, while the name fields go
 * through setters that turn blank input into an empty string and pass anything else through
 * Util.EncodeUBB. Role is read as bit flags by IsAdmin and IsModerator. ClusterMemberCmp picks a
 * property by key name and compares two members on it, swapping them first for descending order.
 */
using System;
using System.Collections.Generic;
using Packets;
using ValdaRio.Framework.Utils;

namespace ValdaRio.Framework.Entities
{
    public class ClusterMember
    {
        private string nick;
        private string card;
        private string oldCard;
        private uint qq;
        private Gender gender;
        private DateTime? lastTime;
        private DateTime? joinTime;
        private bool? black;
        private int? points;
        private int? level;

        public ClusterMember() { }
        public UInt32 QQ { get { return qq; } set { qq = value; } }
        /// <summary>
        /// QQ玩家昵称
        /// </summary>
        public string Nick   
        {   
            get { return nick; } 
            // Null, empty or whitespace-only input is stored as an empty string; the getter still
            // returns null until this setter has run once.
            set { nick = string.IsNullOrWhiteSpace(value) ? String.Empty: Util.EncodeUBB(value);} 
        }
        
        /// <summary>
        /// 性别
        /// </summary>
        public Gender Gender { get { return gender; } set { gender = value; } }

        /// <summary>
        /// QQ群名片
        /// </summary>
        public string Card
        {
            get { return card; }
            // Same null-until-set and blank-to-empty rules as Nick.
            set { card = string.IsNullOrWhiteSpace(value) ? string.Empty :Util.EncodeUBB(value); }
        }

        /// <summary>
        /// QQ群原来名片
        /// </summary>
        public string OldCard
        {
            get { return oldCard; }
            set { oldCard = string.IsNullOrWhiteSpace(value) ? string.Empty : Util.EncodeUBB(value); }
        }
        /// <summary>
        /// 最后发言时间
        /// </summary>
        public DateTime? LastTime { get { return lastTime; } set { lastTime = value; } }
        /// <summary>
        /// 加入时间
        /// </summary>
        public DateTime? JoinTime { get { return joinTime; } set { joinTime = value; } }
        /// <summary>
        /// 是否黑名单
        /// </summary>
        public bool? Black { get { return black; } set { black = value; } }
        /// <summary>
        /// 积分
        /// </summary>
        public int?     Points { get { return points; } set { points = value; } }
        /// <summary>
        /// 等级
        /// </summary>
        public int? Level { get { return level; } set { level = value; } }
        /// <summary>
        /// 年龄
        /// </summary>
        public int  QAge { get; set; }
        /// <summary>
        /// QQ玩家账号 + QQ群名片
        /// </summary>
        public override string ToString()
        {
            // Card wins when it holds any non-whitespace text, otherwise Nick is used; card "abc"
            // with QQ 12345 gives "abc(12345)".
            if (!string.IsNullOrWhiteSpace(Card))
            {
                return string.Format("{0}({1})", Card, QQ);
            }
            else
            {
                return string.Format("{0}({1})", Nick, QQ);
            }
        }
        /// <summary>
        /// 获取玩家在QQ里面的名字
        /// </summary>
        public string GetName()
        {
            // Same preference as ToString, without the number.
            if (!string.IsNullOrWhiteSpace(Card))
            {
                return Card;
            }
            else
            {
                return Nick;
            }
        }
        /// <summary>
        /// 是否为管理员
        /// </summary>
        public bool IsAdmin()
        {
            // Only bit 0x02 of Role is tested and other bits are ignored, so Role 0x06 counts as
            // both admin and moderator.
            return (Role & 0x02) == 0x02;
        }

        internal byte Organization { get; set; }

        internal byte Role { get; set; }

        /// <summary>
        /// Reads in this fixed order: QQ as an unsigned 32-bit value, then Organization, then Role;
        /// every other property is left untouched.
        /// </summary>
        internal void LoadFrom(ByteBuffer c)
        {
            QQ = c.ReadUInt32();
            Organization = c.ReadByte();
            Role = c.ReadByte();
        }

        internal bool IsModerator()
        {
            // Bit 0x04 of Role; Role 0x04 alone is a moderator but not an admin.
            return (Role & 0x04) == 0x04;
        }
    }

    public class ClusterMemberCmp : IComparer<ClusterMember>
    {
        private string key;
        private bool sort;
        public ClusterMemberCmp(string Key, bool Sort)
        {
            this.Key = Key;
            this.Sort = Sort;
        }
        /// <summary>
        /// 排序键值 QQ,NICK,GENDER,CARD,LASTTIME,JOINTIME
        /// </summary>
        public string Key { get { return key; } set { key = value; } }
        /// <summary>
        /// true:降序 false:升序
        /// </summary>
        public bool Sort { get { return sort; } set { sort = value; } }
        public int Compare(ClusterMember m1, ClusterMember m2)
        {
            // Descending order comes from swapping the arguments, so every case below only has to
            // compare in ascending order.
            if (Sort)
            {
                ClusterMember temp = m1;
                m1 = m2;
                m2 = temp;
            }
            // Key is matched after ToUpper, so "nick" and "Nick" both select the NICK case.
            switch (Key.ToUpper())
            {
                case "QQ": return m1.QQ.CompareTo(m2.QQ);
                // string.Compare is culture-sensitive and orders a null name before any string.
                case "NICK": return string.Compare(m1.Nick, m2.Nick); 
                // Gender is ordered by the text of its enum name, not by its numeric value.
                case "GENDER": return string.Compare(m1.Gender.ToString(), m2.Gender.ToString());
                case "CARD": return string.Compare(m1.Card, m2.Card);
                // Missing values compare as their defaults: a null time as DateTime.MinValue, so
                // it sorts first when ascending; the same holds for null Black as false and null
                // Points or Level as 0.
                case "LASTTIME": return m1.LastTime.GetValueOrDefault().CompareTo(m2.LastTime.GetValueOrDefault());
                case "JOINTIME": return m1.JoinTime.GetValueOrDefault().CompareTo(m2.JoinTime.GetValueOrDefault());
                case "BLACK": return m1.Black.GetValueOrDefault().CompareTo(m2.Black.GetValueOrDefault());
                case "POINTS": return m1.Points.GetValueOrDefault().CompareTo(m2.Points.GetValueOrDefault());
                case "LEVEL": return m1.Level.GetValueOrDefault().CompareTo(m2.Level.GetValueOrDefault());
                case "ADMIN": return m1.IsAdmin().CompareTo(m2.IsAdmin());
                case "AGE": return m1.QAge.CompareTo(m2.QAge);
                // Any unrecognized key falls back to ordering by QQ.
                default: return m1.QQ.CompareTo(m2.QQ);
            }
        }
    }
}
