/*
 * Stores the program's settings, cards, trades and users in one SQLite file in the Framework
 * folder. Each static method that reads or writes the file opens a short-lived Database while
 * holding the shared SyncRoot lock. The static constructor builds the tables before any of these
 * methods first runs. Settings are text rows in Config, keyed by name and usually JSON; accounts
 * are kept this way through GetSetting and SaveSetting. Trades and users are inserted while their
 * Id is unset and updated afterwards, and QueryPage pages through whichever table is named after
 * the row type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using Dapper;
using ValdaRio.Framework.Utils;

namespace Packets
{
    sealed class Database : Dapper.DbBase
    {
        /// <summary>
        /// Each static method here that opens a Database takes this lock first, so within this
        /// process those methods reach the file one at a time.
        /// </summary>
        public static readonly object SyncRoot = new object();
        /// <summary>
        /// Built from the path MapFile returns for Framework\Data.db; Version=3 selects the SQLite
        /// 3 file format.
        /// </summary>
        static string DefaultConnectionString = string.Format("Data Source={0};Version=3", ValdaRio.Framework.Utils.Util.MapFile("Framework\\Data.db"));
        public Database() : base(DefaultConnectionString) { }
        /// <summary>
        /// Runs once per app domain and creates the Framework folder and the Config, Card, Trade
        /// and User tables on first run; a failure is only logged, so later calls still run.
        /// </summary>
        static Database()
        {
            try
            {
                // Runs before the first connection is opened, since the data file sits in this
                // folder.
                Util.MapPath("Framework", true);
                lock (SyncRoot)
                using (var db = new Database())
                {
                    // Each table is created only when it is absent, so later runs leave existing
                    // rows untouched.
                    if (!db.Conn.TableExists("Config"))
                        db.Conn.Execute("Create Table [Config](\r\n  [Key] nvarchar(64) NOT NULL \tCONSTRAINT [PK_Key] PRIMARY KEY, \r\n  [Value] text NOT Null);");
                    if (!db.Conn.TableExists("Card"))
                        db.Conn.Execute("Create Table [Card]([Id] INTEGER PRIMARY KEY AUTOINCREMENT, [Amount] numeric NOT NULL, [Public] text, [Private] text, [QQ] integer, [Time] datetime);");
                    if (!db.Conn.TableExists("Trade"))
                        db.Conn.Execute("Create Table [Trade]([Id] INTEGER PRIMARY KEY AUTOINCREMENT, [Type] text, [TradeTime] datetime NOT NULL, [Info] text, [TradeNo] text, [ExternalId] integer NOT NULL, [QQ] integer NOT NULL, [UserName] text, [UserId] text, [Amount] numeric NOT NULL, [Status] text);");
                    if (!db.Conn.TableExists("User"))
                        db.Conn.Execute("Create Table [User]([Id] INTEGER PRIMARY KEY AUTOINCREMENT, [QQ] integer NOT NULL, [Money] numeric NOT NULL);");
                }
            }
            catch (Exception e)
            {
                QQLog.Error("Database initialization failed", e);
            }
        }
        /// <summary>
        /// Returns one page of rows from the table named after T; page counts from 1, and key and
        /// desc are written into the SQL as text.
        /// </summary>
        internal static List<T> QueryPage<T>(ref long count, string condition = null, int page = 1, int pagesize = 10, string key = "Id", string desc = "DESC", object param = null)
        {
            // The lists' sort columns and directions start empty; empty means the default order.
            if (string.IsNullOrWhiteSpace(key)) key = "Id";
            if (string.IsNullOrWhiteSpace(desc)) desc = "DESC";
            lock (SyncRoot) using (var db = new Database())
            {
                if (!string.IsNullOrWhiteSpace(condition))
                {
                    // condition is the WHERE clause, with its values in param. The total is only
                    // queried when the caller passes zero or less; passing back the earlier count
                    // skips the COUNT on later pages.
                    if (count <= 0) count = db.Conn.Query<long>(string.Format("select count(*) from {0} where {1}", typeof(T).Name, condition), param).FirstOrDefault();
                    // Page 3 with pagesize 10 gives LIMIT 20,10.
                    return db.Conn.Query<T>(string.Format("select * from {0} where {1} order by {2} {3} LIMIT {4},{5}", typeof(T).Name, condition, key, desc, (page - 1) * pagesize, pagesize), param).ToList();
                }
                else
                {
                    if (count <= 0) count = db.Conn.Query<long>(string.Format("select count(*) from {0}", typeof(T).Name)).FirstOrDefault();
                    // Without a condition no parameters are passed; the format indexes differ from
                    // the branch above, but the ORDER BY and LIMIT come out the same.
                    return db.Conn.Query<T>(string.Format("select * from {0} order by {3} {4} LIMIT {1},{2}", typeof(T).Name, (page - 1) * pagesize, pagesize, key, desc)).ToList();
                }
            }
        }
        internal static long CalculatePageCount(long count,long pagesize = 10)
        {
            // Rounds up, so 25 rows with pagesize 10 gives 2.5, which becomes 3 pages; a count of
            // zero or less gives 0.
            return count > 0 ? (int)Math.Ceiling(count * 1.0 / pagesize) : 0;
        }

        #region Account
        internal static List<Account> GetAccounts()
        {
            // Accounts are one JSON list under the Config key Account; when nothing is
            // deserialized, GetSetting<T> hands back a new empty list.
            return GetSetting<List<Account>>("Account");
        }
        internal static void SaveAccounts(List<Account> value)
        {
            SaveSetting(value, "Account", true);
        }
        #endregion
        #region Trade
        internal static Trade GetTrade(string orderid)
        {
            lock(SyncRoot)
            using (var db = new Database())
            {
                // Looks the trade up by TradeNo; gives null when none matches and the first row
                // when several share it.
                return db.Conn.Query<Trade>("select * from [Trade] where [TradeNo]=@OrderId", new { OrderId = orderid }).FirstOrDefault();
            }
        }
        internal static void SaveTrade(Trade trade)
        {
            lock (SyncRoot) using (var db = new Database())
                {
                    // An Id above zero means the row exists; otherwise the key returned by Insert
                    // is written back, so the next save updates instead of inserting again.
                    if (trade.Id > 0)
                    {
                        db.Conn.Update(trade);
                    }
                    else
                    {
                        trade.Id = db.Conn.Insert(trade);
                    }
                }
        }
        internal static List<Trade> GetTrades()
        {
            lock (SyncRoot)
            using (var db = new Database())
            {
                // Loads the whole Trade table, with no order or paging.
                return db.Conn.Query<Trade>("select * from [Trade]").ToList();
            }
        }
        internal static long CountRecentTrades(long qq)
        {
            lock (SyncRoot)
                using (var db = new Database())
                {
                    // Counts this QQ's trades from the last 24 hours by the local clock; at 10:00
                    // today it counts those from 10:00 yesterday onward.
                    return db.Conn.Query<long>("select count(*) from [Trade] where [QQ]=@QQ AND [TradeTime]>=@AddTime", new { QQ = qq, AddTime = DateTime.Now.AddDays(-1) }).FirstOrDefault();
                }
        }
        #endregion
        #region Config
        internal static string GetSetting(string key = "default")
        {
            lock (SyncRoot)
                using (var db = new Database())
                {
                    // Gives null when the key has no row.
                    return db.Conn.Query<string>("select [value] from config where [key]=@key", new { key }).FirstOrDefault();
                }
        }
        internal static T GetSetting<T>(string key = "default") where T : new()
        {
            var c = default(T);
            var config = GetSetting(key);
            // The stored text goes to the JSON deserializer as it is, which is null for a missing
            // key.
            c = JSON.Deserialize<T>(config);
            if (c != null) return c;
            // For value types default(T) is not null, so an int setting with no usable value
            // returns 0; reference types fall through to a fresh instance, which the new()
            // constraint allows.
            if (default(T) != null) return default(T);
            return Activator.CreateInstance<T>();
        }
        internal static void SaveSetting(object value, string key = "default", bool json = true)
        {
            lock (SyncRoot) using (var db = new Database())
                {
                    // Reads first to choose between insert and update, because Key is Config's
                    // primary key and a second insert of the same key would be rejected.
                    var existing = db.Conn.Query<string>("select [value] from config where [key]=@key", new { key }).FirstOrDefault();
                    // With json false the value is stored only if it is already a string; any
                    // other type becomes null through as.
                    var config = json ? JSON.Serialize(value) : value as string;
                    if (existing == null) db.Conn.Execute("insert into config([key],[value]) values(@key,@value)", new { key, value = config });
                    else db.Conn.Execute("update config set [value]=@value where [key]=@key", new { key, value = config });
                }
        }
        #endregion
        #region Card
        internal static List<Card> ImportCards(string text, int publicColumn, int amountColumn)
        {
            var cards = new List<Card>();
            lock (SyncRoot)
            using (var db = new Database())
            {
                // Every card from this text is inserted inside one transaction, which ends after
                // the last line.
                db.BeginTransation();
                // Splits on each CR or LF character and drops empty pieces, so both Windows and
                // Unix line ends give one card per line.
                text.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList().ForEach(n => {
                    Card card;
                    var arr = n.Split(new string[] { "----" }, StringSplitOptions.RemoveEmptyEntries);
                    // Both columns are zero-based field indexes; a line with too few fields
                    // or a non-numeric amount throws. Private keeps the whole trimmed line.
                    card = new Card() { Public = arr[publicColumn], Amount = decimal.Parse(arr[amountColumn].Replace("￥", "").Trim()), Private = n.Trim() };
                    // The key returned by Insert becomes the card's Id, so the returned cards
                    // carry their keys.
                    card.Id = db.Conn.Insert(card);
                    cards.Add(card);
                });
                db.EndTransaction();
            }
            return cards;
        }
        internal static int DeleteCards(List<long> ids)
        {
            lock (SyncRoot)
                using (var db = new Database())
                {
                    // Dapper expands the list into one parameter per id for the IN clause; the
                    // result is the number of rows deleted.
                    return db.Conn.Execute("delete from [Card] where [Id] in @Ids", new { Ids = ids });
                }
        }
        internal static void UpdateCard(Card c)
        {
            lock (SyncRoot)
                using (var db = new Database())
                {
                    db.Conn.Update(c);
                }
        }
        internal static Card GetCard(string Private)
        {
            lock (SyncRoot)
                using (var db = new Database())
                {
                    // Finds a card by its whole import line, which ImportCards stores in Private.
                    return db.Conn.Query<Card>("select * from [Card] where [Private]=@Private", new { Private }).FirstOrDefault();
                }
        }
        internal static List<Card> GetCardsByQuery(string category, int amount)
        {
            lock (SyncRoot)
                using (var db = new Database())
                {
                    // The amount is written into the SQL as its integer text, while category goes
                    // in as a parameter.
                    return db.Conn.Query<Card>("select * from [Card] where [Sold]=0 AND [CategoryId]=@CategoryId AND [Amount]=" + amount.ToString(), new { CategoryId = category }).ToList();
                }
        }
        #endregion
        internal static User GetOrCreateUser(long userqq)
        {
            lock (SyncRoot)
                using (var db = new Database())
                {
                    var user = db.Conn.Query<User>("select * from [User] Where [qq]=@qq", new { qq = userqq}).FirstOrDefault();
                    // A user with this QQ is created and saved at once, so the returned user
                    // always has an Id.
                    if (user == null)
                    {
                        user = new User() { QQ = userqq };
                        // SaveUser takes SyncRoot again, which the same thread can re-enter, and
                        // opens its own connection beside this one.
                        SaveUser(user);
                    }
                    return user;
                }
        }
        internal static void SaveUser(User user)
        {
            lock (SyncRoot) using (var db = new Database())
                {
                    // An Id of zero marks an unsaved user; the key returned by Insert becomes its
                    // Id.
                    if (user.Id == 0) user.Id = db.Conn.Insert(user);
                    else db.Conn.Update(user);
                }
        }
    }
}
