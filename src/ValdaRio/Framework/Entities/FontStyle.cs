/*
 * Holds a font description (name, size, colour, style flags and a random-colour switch) and moves
 * it between three forms. ToString writes a comma-separated text that the string constructor
 * parses back. WriteTo writes a binary block that ReadFrom reads, and ReadCompact reads a shorter
 * block that packs size and style into one byte. The parameterless constructor sets defaults, and
 * the string constructor keeps them when given a null or blank string. The binary methods catch
 * and log every exception, so a failure can leave the fields partly updated instead of throwing.
 */
using System;
using System.Text;
using ValdaRio.Framework.Utils;
using System.Drawing;
using Packets;

namespace ValdaRio.Framework.Entities
{
    /// <summary>
    /// 表示字体样式
    /// </summary>
    public class FontStyle
    {
        /// <summary>
        /// 构造
        /// </summary>
        public FontStyle()
        {
            this.FontName = "宋体";
            this.FontSize = 12;
            this.Color = Color.Black;
            this.FontFlag = FontFlag.FontNormal;
            this.RandColor = false;
        }

        /// <summary>
        /// 还原为已保存的字体样式
        /// </summary>
        /// <param name="value"></param>
        public FontStyle(string value)
            : this()
        {
            if(!string.IsNullOrWhiteSpace(value))
            {
                // Parts must come in the order ToString writes them. A comma inside the font name
                // shifts every later part, and fewer than five parts throws out of the
                // constructor.
                var v = value.Split(',');
                this.FontName = v[0];
                // byte.Parse throws for sizes above 255, even though ToString never produces one.
                this.FontSize = byte.Parse(v[1]);
                // ToHtml writes a named colour by its name, which takes no '#'.
                this.Color = ColorTranslator.FromHtml(v[2].StartsWith("#") || Color.FromName(v[2]).IsKnownColor ? v[2] : "#" + v[2]);
                // Enum.Parse accepts the member name that ToString writes for the flag.
                this.FontFlag = (FontFlag)Enum.Parse(typeof(FontFlag), v[3]);
                this.RandColor = bool.Parse(v[4]);
            }
        }

        private bool randColor;
        /// <summary>
        /// 是否使用随机颜色
        /// </summary>
        public bool RandColor
        {
            get { return randColor; }
            set { this.randColor = value; }
        }

        private string fontName;
        /// <summary>
        /// 字体名
        /// </summary>
        public string FontName
        {
            get { return fontName; }
            set { this.fontName = value; }
        }

        private byte fontSize;
        /// <summary>
        /// 字体大小
        /// </summary>
        public byte FontSize
        {
            get { return fontSize; }
            set { this.fontSize = value; }
        }

        private Color color;
        /// <summary>
        /// 字体颜色
        /// </summary>
        public Color Color
        {
            get { return color; }
            set { this.color = value; }
        }

        private FontFlag fontFlag;
        /// <summary>
        /// 字体样式
        /// </summary>
        public FontFlag FontFlag
        {
            get { return fontFlag; }
            set { this.fontFlag = value; }
        }

        /// <summary>
        /// 返回格式化的字体字符串
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string format = "{0},{1},{2},{3},{4}";
            object[] param = new object[5];
            param[0] = this.FontName;
            param[1] = this.FontSize;
            // For an unnamed colour, ToHtml writes hex text: Color.FromArgb(255, 0, 0) becomes
            // "#FF0000".
            param[2] = ColorTranslator.ToHtml(this.Color);
            param[3] = this.FontFlag;
            param[4] = this.RandColor;

            return string.Format(format, param);
        }

        #region 转换
        /// <summary>
        /// 写入消息中的字体结构
        /// </summary>
        /// <param name="bw"></param>
        internal void WriteTo(ByteBuffer bw)
        {
            try
            {
                bw.Write((byte)10);//font

                // The random colour overwrites the stored Color, so it stays after the write and
                // is what ToString saves next.
                if(this.RandColor)
                {
                    this.Color = Util.GetRandomColor();
                }
                // Channels are written blue, green, red, the same order ReadFrom reads them back
                // in.
                bw.Write(this.color.B);//B
                bw.Write(this.color.G);//G
                bw.Write(this.color.R);//R
                bw.Write(this.FontSize);//fontsize
                bw.Write((byte)this.FontFlag);//字体样式

                bw.Write(new byte[] { 0x01, 0x03, 0x73, 0x79, 0x73, 0x00, 0x00 });

                byte[] fontNameBytes = Encoding.UTF8.GetBytes(this.FontName);
                // The length prefix is a single byte, so a UTF-8 name longer than 255 bytes wraps:
                // a 300-byte name is announced as 44.
                bw.Write((byte)fontNameBytes.Length);
                bw.Write(fontNameBytes);
                bw.Write(new byte[] { 0x00, 0x00 });
            }
            catch(Exception ex)
            {
                QQLog.Error("转换消息中的字体样式出现错误", ex);
            }
        }
        #endregion

        #region 解析字体
        internal FontStyle ReadFrom(ByteBuffer reader)
        {
            try
            {
                // WriteTo sets this leading byte to 10, but it is read here without being checked.
                byte head = reader.ReadByte();//头
                byte B = reader.ReadByte();//蓝
                byte G = reader.ReadByte();//绿
                byte R = reader.ReadByte();//红
                this.Color = Color.FromArgb(R, G, B);//颜色
                this.FontSize = reader.ReadByte();//字体大小
                this.FontFlag = (FontFlag)reader.ReadByte();//字体风格

                // These seven skipped bytes line up with the fixed seven-byte run that WriteTo
                // emits after the style byte.
                byte[] unk = reader.ReadBytesOrEmpty(0x07);
                byte fontNameLen = reader.ReadByte();//字体长度
                this.FontName = reader.ReadStringOfLength(fontNameLen);//字体名称

                byte[] unk2 = reader.ReadBlob();//还是未知
            }
            catch(Exception ex)
            {
                // The log message includes the whole buffer as hex, so the failing input can be
                // seen.
                QQLog.Error(string.Format("解析{0}中的字体信息时出现错误", Util.ToHex(reader.ToByteArray(), " ", "")), ex);
            }
            return this;
        }

        //未知字段
        internal FontStyle ReadCompact(ByteBuffer reader)
        {
            try
            {
                byte[] unk = reader.ReadBytesOrEmpty(4);
                byte styleAndSize = reader.ReadByte();
                // The top three bits hold the style and the low five bits the size. For example,
                // 0x6C (0110 1100) gives style 3 and size 12, so sizes above 31 cannot be carried
                // in this form.
                this.FontFlag = (FontFlag)(styleAndSize >> 5);//字体风格
                this.FontSize = (byte)(styleAndSize & 0x1F);//字体大小
                byte B = reader.ReadByte();//蓝
                byte G = reader.ReadByte();//绿
                byte R = reader.ReadByte();//红
                this.Color = Color.FromArgb(R, G, B);//颜色

                byte unk2 = reader.ReadByte();

                byte[] fontB = reader.ReadBytesOrEmpty(9);
                // The name takes every remaining byte except the last one, which is read
                // separately on the next line.
                this.FontName = reader.ReadStringWithEncoding(reader.Length - reader.Position - 1);
                byte unk3 = reader.ReadByte();

            }
            catch(Exception ex)
            {
                QQLog.Error("解析字体信息时出现错误", ex);
            }
            return this;
        }
        #endregion
    }
}
