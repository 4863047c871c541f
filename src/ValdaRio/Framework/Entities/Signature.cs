/*
 * Holds a signature's text and its change time, filled from a ByteBuffer by one of two parsers.
 * One reads a blob of type-length elements and joins them; the other reads a single
 * length-prefixed string. Both read the time first, and ToString shows the pair only once a time
 * is set.
 */
using Packets;
using ValdaRio.Framework.Utils;
using System;

namespace ValdaRio.Framework.Entities
{
    /// <summary>
    /// 群签名细节
    /// </summary>
    public class Signature
    {
        /// <summary>
        /// 取得与设置更改时间
        /// </summary>
        public DateTime ModifiedTime {
            get;
            set;
        }
        /// <summary>
        /// 取得与设置签名
        /// </summary>
        public string Sig {
            get;
            set;
        }
        /// <summary>
        /// 解析签名(0x525)
        /// </summary>
        /// <param name="buffer"></param>
        internal void ReadSignatureEntries(ByteBuffer buffer)
        {
            try
            {
                // The time is read before the length check, so it is set even when no text
                // follows.
                this.ModifiedTime = buffer.ReadDateTime();
                System.Text.StringBuilder signatures = new System.Text.StringBuilder();
                if (buffer.Length >= 10)
                {
                    // The blob gets its own reader, so the element loop cannot run into the outer
                    // data.
                    var sigReader = new ByteBuffer(buffer.ReadBlob());
                    // Each element is a type byte, a one-byte length and that many UTF-8 bytes,
                    // appended with no separator whatever its type, so "ab" and "cd" give "abcd".
                    while (sigReader.HaveMore)
                    {
                        //标记类型
                        byte elementType = sigReader.ReadByte();
                        //数据长度
                        byte elementLength = sigReader.ReadByte();
                        //=====解析签名信息=====
                        signatures.Append(System.Text.Encoding.UTF8.GetString((sigReader.ReadBytesOrEmpty(elementLength))));
                    }
                }
                // If the length check fails, Sig becomes an empty string.
                this.Sig = signatures.ToString();
            }
            catch (Exception ex)
            {
                // Any read error is logged and swallowed; fields set before it keep their new
                // values.
                QQLog.Error(ex, "Signature.ParseSignature-(0x525)",
                    new object[] { buffer });
            }
        }
        /// <summary>
        /// 解析签名
        /// </summary>
        /// <param name="buffer"></param>
        internal void ReadSignatureEntry(ByteBuffer buffer)
        {
            try
            {
                this.ModifiedTime = buffer.ReadDateTime();
                // The one-byte length prefix limits this text to 255 bytes.
                if (buffer.Length >= 8)
                {
                    //数据长度
                    byte elementLength = buffer.ReadByte();
                    //=====解析签名信息=====
                    Sig = System.Text.Encoding.UTF8.GetString((buffer.ReadBytesOrEmpty(elementLength)));
                }
            }
            catch (Exception ex)
            {
                QQLog.Error(ex, "Signature.ParseSignature-(0x525)",
                    new object[] { buffer });
            }
        }
        public override string ToString()
        {
            // MinValue is a DateTime's default, so an unparsed signature prints as empty.
            if (ModifiedTime != DateTime.MinValue)
            {
                return string.Format("最近{0}的签名是：{1}", this.ModifiedTime, this.Sig);
            }
            else
            {
                return "";
            }
        }
    }
}
