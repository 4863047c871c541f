/*
 * Turns a raw message byte array into a string by walking it one UTF-8 sequence at a time and
 * sizing each sequence from its lead byte. Three- and four-byte sequences are first written as a
 * bracketed hex key and looked up in the shared specialTokens list. On a hit the key is appended
 * wrapped in "[wb/...]"; any other sequence is decoded with Encoding.UTF8. Decode only reads the
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using ValdaRio.Framework.Utils;
using ValdaRio.Framework.Entities;

namespace Packets
{
    internal sealed class TextDecoder
    {
        /// <summary>
        /// Built once by splitting the literal on commas alone and dropping empty pieces, so the
        /// line breaks inside the verbatim string stay at the front of the entry that follows them,
        /// and a token written twice appears twice; Contains scans every entry with ordinal string
        /// equality.
        /// </summary>
        internal static List<string> specialTokens = (@"[wb/笑],[wb/色],[wb/酷],[wb/囧],[wb/撇嘴],[wb/口水],[wb/微笑],[wb/发呆],
[wb/呕吐],[wb/胡子],[wb/惊讶],[wb/大哭],[wb/寒冷],[wb/可爱],[wb/困],[wb/期待],
[wb/晕],[wb/衰],[wb/难过],[wb/断念],[wb/愤怒],[wb/怒火],[wb/生气],[wb/费解],
[wb/调皮],[wb/鄙视],[wb/无语],[wb/得意],[wb/诅咒],[wb/疑问],[wb/努力],[wb/念],
[wb/鼓掌],[wb/拳头],[wb/顶],[wb/夜晚],[wb/旗帜],[wb/期待],[wb/奋斗],[wb/试探],
[wb/真棒],[wb/好累],[wb/猪头],[wb/西瓜],[wb/月亮],[wb/啤酒],[wb/喝酒],[wb/咖啡],
[wb/蛋糕],[wb/猫],[wb/18],[wb/高兴],[wb/死],[wb/怕],[wb/无奈],[wb/复制],
[wb/啊啊啊],[wb/炸],[wb/绷带],[wb/闻],[wb/恶魔],[wb/伞],[wb/卧睡],[wb/实习],
[wb/在线],[wb/神马],[wb/顶你],[wb/风中凌乱],[wb/蒙娜丽莎],[wb/蘑菇],[wb/漂浮],[wb/海贼旗],
[wb/炎],[wb/滴汗],[wb/计算机],[wb/下载],[wb/乖],[wb/私奔],[wb/该洗澡了],[wb/打酱油],
[wb/有种你倒是锄我啊],[wb/菜刀],[wb/狗带],[wb/迷惑],[wb/不解],[wb/噎到],[wb/河蟹],[wb/部落客],
[wb/夹子],[wb/鸽子],[wb/留影],[wb/颓],[wb/织],[pp/阿狸],[pp/熊猫],[pp/喵喵],[pp/喔霸],
[pp/偶嘛就是大雄],[pp/修狗],[pp/玩具猫],[pp/呸],[pp/看小说],[pp/老狼],[pp/右哼哼],
[pp/左啃啃],[pp/呵呵],[pp/兔兔],[pp/耳屎],[pp/你是美丽人不是丑怪],[pp/路飞],[pp/螺旋拳],[pp/鼻涕],
[pp/噗],[pp/搞不懂],[pp/尼古拉斯],[pp/华莱士],[pp/梵巴尔],[pp/鼓树],[pp/哈哈],[pp/神谕者],
[pp/蟑螂],[pp/火影],[pp/神仙掌],[pp/灭霸],[pp/龙猫],[pp/不二周助],[pp/崔莹贞],[pp/诶嘿],
[pp/讨厌赖舌头],[pp/不是毕加索],[pp/青江],[pp/狂拽蹦],[pp/带翅膀的肥猪],[pp/带眼罩的茄子],
[pp/触手],[pp/张向东],[pp/尴尬熊]").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        /// <summary>
        /// 解码数据包
        /// </summary>
        public static string Decode(byte[] b)
        {
            // Null or empty input yields an empty string rather than an exception.
            if (b == null || b.Length == 0) {
                return string.Empty;
            }
            StringBuilder message = new StringBuilder();
            // pos is the index of the next lead byte; len is the size chosen for the current
            // sequence.
            int pos = 0, len = 0;
            while(pos < b.Length) {
                // The lead byte picks the sequence size: up to 0x7f one byte, up to 0xdf two, up
                // to 0xef three, anything higher four. For example 0x41 gives "A" and moves pos by
                // 1, while 0xe4 takes three bytes.
                if (b[pos] <= 0x7f)      //ASC2编码的字符
                {
                    // pos is advanced first, so the slice to decode starts at pos - 1.
                    pos += (len = 1);
                    message.Append(Encoding.UTF8.GetString(b, pos - 1, len));
                }
                else if (b[pos] <= 0xdf) //两个字节的字符
                {
                    // Math.Min stops a lead byte in the last position from reading past the array:
                    // only that single byte is decoded.
                    len = Math.Min(2, b.Length - pos);
                    message.Append(Encoding.UTF8.GetString(b, pos, len));
                    pos += len;
                }
                else if (b[pos] <= 0xef) //表情
                {
                    // A sequence cut short by the end of the buffer is decoded as it stands and
                    // ends the loop.
                    if (b.Length - pos < 3)
                    {
                        message.Append(Encoding.UTF8.GetString(b, pos, b.Length - pos));
                        break;
                    }
                    string expression;
                    string first = b[pos].ToString("x2");
                    string second = b[pos + 1].ToString("x2");
                    string third = b[pos + 2].ToString("x2");

                    // Each byte becomes two lowercase hex digits, so bytes e4 b8 ad give the key
                    // "[e4b8ad]".
                    expression = string.Format("[{0}{1}{2}]", first, second, third);

                    if (specialTokens.Contains(expression))
                        message.AppendFormat("[wb/{0}]", expression);
                    else
                        message.Append(Encoding.UTF8.GetString(b, pos, 3));
                    pos += 3;
                }
                else // 表情
                {
                    if (b.Length - pos < 4)
                    {
                        message.Append(Encoding.UTF8.GetString(b, pos, b.Length - pos));
                        break;
                    }
                    // The four-byte key puts a literal \x before each hex pair, so bytes f0 01 02
                    // 03 give "[\xf0\x01\x02\x03]".
                    string expression = string.Format("[\\x{0}\\x{1}\\x{2}\\x{3}]", b[pos + 0].ToString("x2"),
                            b[pos + 1].ToString("x2"), b[pos + 2].ToString("x2"), b[pos + 3].ToString("x2"));

                    if (specialTokens.Contains(expression)) {
                        message.AppendFormat("[wb/{0}]", expression);
                    } else {
                        message.Append(Encoding.UTF8.GetString(b, pos, 4));
                    }
                    pos += 4;
                }
            }
            return message.ToString();
        }
    }
}
