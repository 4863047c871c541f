/*
 * Static helpers for byte and hex conversion, Unix-time conversion, digit extraction from text,
 * hashing, AES string encryption, gzip, protobuf serialization and paths rooted at the running
 * assembly's directory. The time helpers share the UnixEpoch field. The SecureRandom generator
 * supplies random byte arrays, random strings and the IVs that Encrypt writes. Encrypt and Decrypt
 * form a pair: Decrypt expects Encrypt's layout, a 16-byte IV followed by the AES cipher text, all
 * in Base64. ComputeSignature's byte-array overload is the core of the two; the string overload
 * only hashes the password and hands it on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Web;
using System.Net;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Media;
using System.Drawing;
using System.Threading;
using Packets;

namespace ValdaRio.Framework.Utils
{
    /// <summary>
    /// 工具类
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// 2100年
        /// </summary>
        public static readonly DateTime Year2100 = new DateTime(2100, 1, 1);

        /// <summary>
        /// 1970-1-1
        /// </summary>
        internal static DateTime UnixEpoch = DateTime.Parse("1970-01-01 00:00:00");

        /// <summary>
        /// 随机数
        /// </summary>
        public static Random Random = new Random();

        /// <summary>
        /// One shared cryptographic generator feeds GenerateRandomBytes, GenerateRandomString and,
        /// through GenerateRandomBytes, every IV that Encrypt makes.
        /// </summary>
        static readonly RandomNumberGenerator SecureRandom = RandomNumberGenerator.Create();

        /// <summary>
        /// Holds 36 characters, the ten digits and then the 26 lowercase letters;
        /// GenerateRandomString shuffles a copy of it, so this array keeps its order.
        /// </summary>
        internal static char[] AlphanumericChars = "0123456789abcdefghijklmnopqrstuvwxyz".ToArray();
        /// <summary>
        /// 获取整型
        /// </summary>
        /// <param name="inData"></param>
        /// <param name="offset"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static uint GetUInt(byte[] inData, int offset, int len)
        {
            // Bytes are read big-endian: each new byte shifts the earlier ones up 8 bits, so
            // {0x01, 0x02} with len 2 gives 0x0102, which is 258.
            uint tem = 0x00;
            int end = 0;
            // A uint holds only 4 bytes, so a len above 4 reads just the first 4 bytes from
            // offset; a len of 0 or less skips the loop and returns 0.
            if (len > 4)
            {
                end = offset + 4;
            }
            else
            {
                end = offset + len;
            }
            for (int i = offset; i < end; i += 1)
            {
                tem = tem << 8;
                tem |= inData[i];
            }
            return tem;
        }

        /// <summary>
        /// 获取时间戳
        /// </summary>
        /// <returns></returns>
        public static int GetTimestamp()
        {
            // Subtracting DateTimes ignores their Kind, so UtcNow minus midnight 1970-01-01 gives
            // seconds since the Unix epoch, with the fraction cut off by the int cast.
            return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
        }
        /// <summary>
        /// 获取时间戳
        /// </summary>
        /// <returns></returns>
        public static uint GetTimestamp(DateTime time)
        {
            // ToUniversalTime treats a Local or Unspecified time as local, so callers pass local
            // clock times; only a Utc-kind value goes through unchanged.
            return (uint)(time.ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds;
        }

        /// <summary>
        /// 获取时间戳
        /// </summary>
        /// <returns></returns>
        public static DateTime GetDateTime(int timestamp)
        {
            // UnixEpoch has Unspecified kind, and ToLocalTime treats that as UTC, so a timestamp
            // of 0 comes back as 1970-01-01 midnight UTC shown in the machine's zone.
            return UnixEpoch.AddSeconds(timestamp).ToLocalTime();
        }


        /// <summary>
        /// 16进制字符串转字节数组
        /// </summary>
        /// <param name="hexStr"></param>
        /// <returns></returns>
        public static byte[] ToBytes(string hexStr)
        {
            // Spaces are stripped first so the spaced output of ToHex parses back: "0A FF" becomes
            // "0AFF" and then {0x0A, 0xFF}.
            hexStr = hexStr.Replace(" ", "");
            int len = hexStr.Length;
            byte[] bytes = new byte[len / 2];
            // Each pair of characters makes one byte. An odd count of hex digits makes the last
            // Substring call throw, and a non-hex pair makes Convert.ToByte throw.
            for (int i = 0; i < len; i += 2)
            {
                bytes[i / 2] = Convert.ToByte(hexStr.Substring(i, 2), 16);
            }
            return bytes;
        }

        /// <summary>
        /// 获取随机字节
        /// </summary>
        /// <param name="length"></param>
        /// <returns></returns>
        static internal byte[] GenerateRandomBytes(int length = 16)
        {
            var r = new byte[length];
            SecureRandom.GetBytes(r);
            return r;
        }

        /// <summary>
        /// The subtraction ignores Kind, so the result counts from 1970-01-01 on the same clock as
        /// the time passed in.
        /// </summary>
        static internal long ToEpochMilliseconds(DateTime time)
        {
            return (long)(time - UnixEpoch).TotalMilliseconds;
        }

        static internal DateTime FromEpochMilliseconds(long milliseconds)
        {
            // One millisecond is 10,000 ticks.
            var dt = UnixEpoch.AddTicks(milliseconds * 10000);
            // A fixed eight hours is added whatever the machine's zone, so 0 milliseconds yields
            // 1970-01-01 08:00.
            return dt.AddHours(8);
        }

        static internal bool IsZeroBuffer(byte[] buffer)
        {
            for (int i = 0; i < buffer.Length; i++)
            {
                if (buffer[i] != 0) return false;
            }
            return true;
        }

        static internal string FormatIPAddress(byte[] ip)
        {
            var s = "{0}.{1}.{2}.{3}";
            var o = new object[4];
            o[0] = ip[0] & 255;
            o[1] = ip[1] & 255;
            o[2] = ip[2] & 255;
            o[3] = ip[3] & 255;
            return string.Format(s, o);
        }

        static internal byte[] ParseIPAddress(string ip)
        {
            byte[] r = new byte[4];
            var ips = ip.Split('.');
            // Input that does not split into exactly four parts gives four zero bytes; a part that
            // is not a number throws from int.Parse, and one above 255 wraps in the byte cast.
            if (ips.Length == 4)
            {
                for (int i = 0; i < 4; i++)
                {
                    r[i] = (byte)int.Parse(ips[i]);
                }
            }
            return r;
        }

        /// <summary>
        /// 转化成16进制字符串
        /// </summary>
        /// <param name="bs"></param>
        /// <returns></returns>
        public static string ToHex(byte[] bs, string NewLine = "", string Format = "{0} ")
        {
            if (bs == null)
            {
                return string.Empty;
            }

            int n = 0;
            StringBuilder hs = new StringBuilder();
            foreach(var b in bs)
            {
                // NewLine is written before bytes 0, 16, 32 and so on, so it starts each 16-byte
                // row, the first one included.
                if (n++ % 16 == 0)
                {
                    hs.Append(NewLine);
                }
                hs.AppendFormat(Format, b.ToString("X2"));
            }

            // Trim drops the space that the default "{0} " format leaves after the last byte, and
            // a whitespace NewLine written before the first row.
            return hs.ToString().Trim();
        }

        /// <summary>
        /// 转化成16进制字符串，字节之间没有空格
        /// </summary>
        public static string ToHex(this byte[] bs, string NewLine)
        {
            // Uses "{0}" with no separator; {0x0A, 0xFF} gives "0AFF".
            return ToHex(bs, NewLine, "{0}");
        }

        /// <summary>
        /// 转化成16进制字符串，spaced为false时字节之间没有空格
        /// </summary>
        public static string ToHex(byte[] bs, string NewLine, bool spaced)
        {
            return ToHex(bs, NewLine, spaced ? "{0} " : "{0}");
        }

        /// <summary>
        /// 转化成16进制字符串，最多max个字节
        /// </summary>
        public static string ToHex(byte[] bs, string NewLine, byte max)
        {
            // max is a byte, so at most 255 bytes are shown. The two-argument call binds to the
            // unspaced overload, since C# prefers the candidate that needs no default arguments.
            return ToHex(bs == null ? null : bs.Take(max).ToArray(), NewLine);
        }

        /// <summary>
        /// 转化成16进制字符串，从offset起count个字节
        /// </summary>
        public static string ToHex(byte[] bs, int offset, int count)
        {
            // The single-argument call takes the defaults of the first overload, so this output is
            // spaced and has no row breaks.
            return ToHex(bs == null ? null : bs.Skip(offset).Take(count).ToArray());
        }

        public static string Format(byte[] bs)
        {
            // Writes each byte as "0x" and two hex digits, with ", " placed before each 16-byte
            // group.
            return ToHex(bs, ", ", "0x{0}");
        }

        /// <summary>
        /// 以应用程序DLL所在路径为根来实现相对路径功能
        /// </summary>
        /// <param name="path">相对路径</param>
        /// <param name="CreateDirectory">当目录不存在时是否创建目录</param>
        /// <returns>全路径</returns>
        public static string MapPath(string path = "", bool CreateDirectory = true)
        {
            // An empty path returns the assembly directory itself, and CreateDirectory is not
            // consulted on that branch.
            if (string.IsNullOrWhiteSpace(path))
            {
                return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }

            // Path.Combine returns path unchanged when it is absolute, so absolute paths are also
            // created when CreateDirectory is true.
            path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), path);
            if (CreateDirectory)
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }

            return path;
        }

        public static string MapFile(string file)
        {
            // Unlike MapPath with a name, this creates no directory; it only joins the name to the
            // assembly directory.
            return Path.Combine(MapPath(), file);
        }

        /// <summary>
        /// QQ 认证登陆码算法
        /// </summary>
        /// <param name="uin"></param>
        /// <param name="pwd"></param>
        /// <param name="verifyCode"></param>
        /// <returns></returns>
        static internal string ComputeSignature(uint uin, string pwd, string verifyCode)
        {
            var md5 = MD5.Create();
            // The password's UTF-8 bytes are MD5-hashed, and that 16-byte hash is what the
            // byte-array overload expects in pwd.
            return ComputeSignature(uin, md5.ComputeHash(Encoding.UTF8.GetBytes(pwd)), verifyCode);
        }

        /// <summary>
        /// QQ 认证登陆码算法
        /// </summary>
        /// <param name="uin"></param>
        /// <param name="pwd"></param>
        /// <param name="verifyCode"></param>
        /// <returns></returns>
        static internal string ComputeSignature(uint uin, byte[] pwd, string verifyCode)
        {
            var md5 = MD5.Create();
            var bw = new ByteBuffer();

            // The inner block is pwd, then the OicqVersion constant as a uint, then uin, written
            // in that order by ByteBuffer.
            bw.Write(pwd);
            bw.Write((uint)QQClient.OicqVersion);
            bw.Write(uin);

            byte[] innerHash = md5.ComputeHash(bw.ToByteArray());
            var sb = new StringBuilder();
            // The inner hash becomes 32 uppercase hex digits, and the uppercased verifyCode is
            // appended, so the code's letter case never changes the result.
            innerHash.ToList().ForEach(c => sb.Append(c.ToString("X2")));
            sb.Append(verifyCode.ToUpper());

            // The result is the MD5 of that text, again as 32 uppercase hex digits.
            byte[] outerHash = md5.ComputeHash(Encoding.UTF8.GetBytes(sb.ToString()));
            sb.Clear();
            outerHash.ToList().ForEach(c => sb.Append(c.ToString("X2")));

            return sb.ToString();
        }

        static internal string Sha1Hex(string str)
        {
            SHA1 sha = new SHA1CryptoServiceProvider();
            ASCIIEncoding enc = new ASCIIEncoding();
            // ASCIIEncoding turns each non-ASCII character into '?', so strings that differ only
            // in such characters hash the same.
            byte[] dataToHash = enc.GetBytes(str);
            byte[] dataHashed = sha.ComputeHash(dataToHash);
            // BitConverter writes "AB-CD-..."; removing the dashes leaves 40 uppercase hex digits.
            string hashvalue = BitConverter.ToString(dataHashed).Replace("-", "");
            return hashvalue;
        }
        /// <summary>
        /// 获取随机文本
        /// </summary>
        /// <returns></returns>
        static internal string GenerateRandomString(int length)
        {
            // One random byte per character serves as a sort key.
            var n = new byte[AlphanumericChars.Length];
            SecureRandom.GetBytes(n);
            // The copy is needed because Array.Sort reorders in place and would otherwise shuffle
            // the shared field.
            var chars = AlphanumericChars.ToArray();
            // Sorting the keys moves each character along with its key, giving a random order;
            // characters never repeat, and a length above 36 still yields only 36 characters.
            Array.Sort(n, chars);
            return string.Join("", chars.Take(length));
        }

        /// <summary>
        /// 获取随机颜色
        /// </summary>
        /// <returns></returns>
        public static Color GetRandomColor()
        {
            // Both generators are seeded from the clock; the sleep of up to 499 ms between them
            // lets the second seed differ from the first.
            Random cr = new Random((int)DateTime.Now.Ticks);
            Thread.Sleep(cr.Next(500));
            Random rad = new Random((int)System.DateTime.Now.Ticks);
            int R = cr.Next(255);
            int G = rad.Next(255);
            // R and G are in 0 to 254, and B tops the sum up to 400, clamped to 0 to 255: R=100,
            // G=50 gives B=250; R=10, G=20 gives 370, clamped to 255; R=250, G=200 gives 0.
            int B = (R + G > 400) ? 0 : 400 - R - G;
            B = (B > 255) ? 255 : B;

            return Color.FromArgb(R, G, B);
        }

        /// <summary>
        /// 获取分割号字符串
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="lists"></param>
        /// <returns></returns>
        public static string ListToString<T>(IList<T> lists)
        {
            if (lists == null)
            {
                return string.Empty;
            }
            // Each item is written with its ToString and joined with commas; an empty list gives
            // an empty string.
            return string.Join(",", lists.ToArray());
        }
        /// <summary>
        /// 字符串返回集合UInt32
        /// </summary>
        /// <param name="str">要转换的字符串 例如：FsAppMgr.Pic.889,FsAppMgr.Pic.890</param>
        /// <returns>转换后的集合</returns>
        public static List<uint> StrToList(string str)
        {
            var list = new List<uint>();
            try
            {
                if (!string.IsNullOrWhiteSpace(str))
                {
                    // Every run of digits counts, whatever surrounds it, so the example
                    // "FsAppMgr.Pic.889,FsAppMgr.Pic.890" yields [889, 890].
                    var match = Regex.Match(str, @"\d+");
                    while (match.Success)
                    {
                        // A run too large for uint throws, and the empty catch then returns only
                        // the numbers parsed before it; duplicates are kept.
                        list.Add(uint.Parse(match.Value));
                        match = match.NextMatch();
                    }
                }
            }
            catch
            { }
            return list;
        }

        /// <summary>
        /// 字符串返回集合Int64
        /// </summary>
        /// <param name="str">要转换的字符串 例如：FsAppMgr.Pic.889,FsAppMgr.Pic.890</param>
        /// <returns>转换后的集合</returns>
        public static List<long> StrToListLong(string str)
        {
            var list = new List<long>();
            try
            {
                if (!string.IsNullOrWhiteSpace(str))
                {
                    var match = Regex.Match(str, @"\d+");
                    while (match.Success)
                    {
                        // Same scan as StrToList, but long holds larger runs before the parse
                        // fails.
                        list.Add(long.Parse(match.Value));
                        match = match.NextMatch();
                    }
                }
            }
            catch
            { }
            return list;
        }

        /// <summary>
        /// 字符串返回集合
        /// </summary>
        /// <param name="str">要转换的字符串 例如：FsAppMgr.Pic.889,FsAppMgr.Pic.890</param>
        /// <returns>转换后的集合</returns>
        public static List<int> StrToIntList(string str)
        {
            var list = new List<int>();
            try
            {
                if (!string.IsNullOrWhiteSpace(str))
                {
                    var match = Regex.Match(str, @"\d+");
                    while (match.Success)
                    {
                        // Same scan, but int overflows above 2147483647, and the catch then
                        // returns the list as it stands.
                        list.Add(int.Parse(match.Value));
                        match = match.NextMatch();
                    }
                }
            }
            catch
            { }
            return list;
        }

        /// <summary>
        /// 字符串返回集合
        /// </summary>
        /// <param name="str">要转换的字符串 例如：FsAppMgr.Pic.889,FsAppMgr.Pic.890</param>
        /// <returns>转换后的集合</returns>
        public static HashSet<uint> StrToHashSet(string str)
        {
            // Duplicate numbers from the string collapse to one entry.
            return new HashSet<uint>(StrToList(str));
        }

        static internal void SaveCaptchaImage(uint uin, byte[] content)
        {
            // Files go in a Cquery0x211 folder under the assembly directory, which is created if
            // it is missing.
            var path = MapPath("Cquery0x211", true);
            // One file per uin, so each account has a single current image.
            string file_path = Path.Combine(path, (uin.ToString() + "_vkey.jpg"));

            // Each image replaces the one before it whole, whatever its format.
            using (FileStream fs = new FileStream(file_path, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                // FileShare.Read lets another process open the image while it is being written.
                fs.Write(content, 0, content.Length);
                fs.Close();
            }
        }

        /// <summary>
        /// 替换昵称
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string ReplaceNick(string str)
        {
            if (string.IsNullOrWhiteSpace(str)) return str;
            // Entities are decoded first so that encoded slashes and brackets are removed too:
            // "Tom&amp;/abc[x]" becomes "Tom&/abc[x]" and then "Tom&".
            str = HttpUtility.HtmlDecode(str);
            str = Regex.Replace(str, "\\/[a-zA-Z\\d]+", "");
            str = Regex.Replace(str, @"\[[^\]]+\]", "");
            return str.Trim();
        }

        /// <summary>
        /// 加密字符串
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="key">密匙</param>
        /// <returns></returns>
        public static string Encrypt(string str, string key)
        {
            var data = Encoding.UTF8.GetBytes(str);
            var md5Key = Encoding.UTF8.GetBytes(key);
            // The key text is hashed to 16 bytes, which sets AES to its 128-bit key size.
            md5Key = new MD5CryptoServiceProvider().ComputeHash(md5Key);
            // Each text gets a random IV, sent before the cipher text, so equal texts differ.
            var iv = GenerateRandomBytes(16);
            var ecdata = new AesManaged().CreateEncryptor(md5Key, iv).TransformFinalBlock(data, 0, data.Length);
            // The output is the Base64 of the IV followed by the cipher text, the layout Decrypt
            // reads back.
            return Convert.ToBase64String(iv.Concat(ecdata).ToArray());
        }

        /// <summary>
        /// 解密字符串
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="key">密匙</param>
        /// <returns></returns>
        public static string Decrypt(string str, string key)
        {
            var md5Key = Encoding.UTF8.GetBytes(key);
            md5Key = new MD5CryptoServiceProvider().ComputeHash(md5Key);

            var data = Convert.FromBase64String(str);
            // The first 16 bytes are the IV. Input shorter than that makes the count negative and
            // throws; a wrong key most often fails the padding check and throws.
            var iv = data.Take(16).ToArray();
            var ecdata = new AesManaged().CreateDecryptor(md5Key, iv).TransformFinalBlock(data, 16, data.Length - 16);
            return Encoding.UTF8.GetString(ecdata);
        }

        /// <summary>
        /// 简单去掉UBB代码
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string EncodeUBB(this string str)
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                return str;
            }
            // Removes each three-character run made of U+0003, then any character from U+0001 to
            // U+00FF, then one word character.
            return Regex.Replace(str, @"\u0003[\u0001-\u00FF]\w", "", RegexOptions.None);
        }

        /// <summary>
        /// 短网址
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string ToDWZ(this string url)
        {
            if (string.IsNullOrWhiteSpace(url) || !url.Contains("http://"))
            {
                return url;
            }
            try
            {
                using (WebClient wc = new WebClient())
                {
                    wc.Headers.Add("X-Requested-With", "XMLHttpRequest");
                    // The address is form-encoded as a "url" field in a POST whose body is UTF-8
                    // bytes.
                    var res = Encoding.UTF8.GetString(wc.UploadData("http://dwz.cn/Help/create.html", "POST", Encoding.UTF8.GetBytes("url=" + HttpUtility.UrlEncode(url, Encoding.UTF8))));
                    var dwz = JSON.Deserialize<ShortUrlResponse>(res);
                    if (dwz != null)
                    {
                        // A status of 0 marks success; any other status, a null result or an
                        // exception (which is logged) returns the original url.
                        if (dwz.status == 0)
                        {
                            return dwz.tinyurl;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                QQLog.Error("dwz", ex);
            }
            return url;
        }

        /// <summary>
        /// Property names are lowercase to match the JSON field names of the service reply.
        /// </summary>
        private sealed class ShortUrlResponse
        {
            public string tinyurl { get; set; }

            public int status { get; set; }

            public string longurl { get; set; }
        }

        static internal byte[] ProtoSerialize<T>(T value)
        {
            var ms = new MemoryStream();
            try
            {
                ProtoBuf.Serializer.Serialize<T>(ms, value);
                var br = new BinaryReader(ms);
                // The stream is rewound because serializing leaves the position at the end;
                // ReadBytes then copies all of it.
                ms.Position = 0;
                return br.ReadBytes((int)ms.Length);
            }
            finally
            {
                if (ms != null) ms.Dispose();
            }
        }

        /// <summary>
        /// 压缩
        /// </summary>
        /// <param name="inputBytes"></param>
        /// <returns></returns>
        public static byte[] Compress(byte[] inputBytes)
        {
            using (MemoryStream outStream = new System.IO.MemoryStream())
            {
                // leaveOpen is true so that closing the GZipStream writes the gzip trailer while
                // outStream stays readable for ToArray.
                using (GZipStream zipStream = new GZipStream(outStream, CompressionMode.Compress, true))
                {
                    zipStream.Write(inputBytes, 0, inputBytes.Length);
                    zipStream.Close();
                    return outStream.ToArray();
                }
            }
        }

        /// <summary>
        /// 解压缩
        /// </summary>
        /// <param name="inputBytes"></param>
        /// <returns></returns>
        public static byte[] Decompress(byte[] inputBytes)
        {
            using (MemoryStream inputStream = new MemoryStream(inputBytes))
            using (MemoryStream outputStream = new MemoryStream())
            using (var zipStream = new GZipStream(inputStream, CompressionMode.Decompress))
            {
                // CopyTo reads to the end of the gzip data; input that is not gzip throws
                // InvalidDataException.
                zipStream.CopyTo(outputStream);
                zipStream.Close();
                return outputStream.ToArray();
            }
        }
    }
}
