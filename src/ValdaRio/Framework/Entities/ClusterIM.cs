/*
 * Decodes group message packets into text with inline tags for faces, mentions, pictures and
 * images, and encodes outgoing text segments into byte chunks for sending. Three parse methods
 * each read a differently laid out header from a ByteBuffer into the properties. The two longer
 * layouts pass the body to DecodeContent, which walks typed blobs and may download pictures to
 * disk. MergeMessages joins the text of parsed fragments into a new instance, and BuildPackets and
 * CompressToPackets go the other way, from strings to byte arrays. The parse, merge, decode and
 * build methods log exceptions instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.IO;
using Ionic.Zlib;
using Packets;
using ValdaRio.Framework.Utils;

namespace ValdaRio.Framework.Entities
{
    /// <summary>
    /// 群消息
    /// </summary>
    public class ClusterIM
    {
        /// <summary>
        /// Kept so that MergeMessages can build its result on the same client. DecodeContent's
        /// picture download does not use it.
        /// </summary>
        internal QQClient client { get; set; }
        /// <summary>
        /// Only ParseClusterMessage reads this value from the packet; the other parse methods leave
        /// it as it was.
        /// </summary>
        internal uint ClusterId { get; set; }
        public uint ExternalId { get; set; }
        public uint Sender { get; set; }
        public DateTime SendTime { get; set; }
        /// <summary>
        /// TotalFragments and FragmentSequence start at 1 and 0 in the constructor, and those
        /// defaults stay until a parse method overwrites them.
        /// </summary>
        internal byte TotalFragments { get; set; }
        internal byte FragmentSequence { get; set; }
        /// <summary>
        /// Set by ParseExtendedMessage and ParseClusterMessage. ParseMessage and MergeMessages
        /// leave it at zero.
        /// </summary>
        internal ushort MessageId { get; set; }
        public FontStyle FontStyle { get; set; }
        internal ushort Sequence { get; set; }
        public string Message { get; set; }
        internal byte[] MessageBytes { get; set; }

        /// <summary>
        /// A fresh FontStyle is created here because the parse methods read into the existing
        /// instance rather than assigning a new one.
        /// </summary>
        public ClusterIM(QQClient client)
        {
            this.client = client;
            TotalFragments = 0x01;
            FragmentSequence = 0x00;
            FontStyle = new FontStyle();
        }

        //接收分片成功
        internal void ParseMessage(ByteBuffer c)
        {
            // Fields are read strictly in wire order, so each discarded read is still needed to
            // move past bytes that are not kept. On an exception, the properties already assigned
            // keep their values.
            try
            {
                //分片
                ExternalId = c.ReadUInt32();
                c.ReadByte();
                Sender = c.ReadUInt32();
                c.ReadUInt16();
                Sequence = c.ReadUInt16();
                SendTime = c.ReadDateTime();
                c.ReadUInt32();
                c.ReadUInt16();
                c.ReadBytesOrEmpty(13);
                // The fragment count and position here come from ConstantPool and not from the
                // packet. In this layout, every message gets the same pair.
                TotalFragments = (byte)ConstantPool.GetInt32(8810);
                FragmentSequence = (byte)ConstantPool.GetInt32(8814);
                // The byte at Length - 21 gives the size of the trailing font block. The body is
                // everything between the current position and Length minus that size.
                byte len = c.ReadByteAt(c.Length - 21);
                ByteBuffer content = new ByteBuffer();
                while (c.Position < c.Length - len)
                {
                    byte type = c.ReadByte();
                    // A type byte of 1 is followed by a face byte, which is stored off by one: a
                    // byte of 5 becomes "[face:4]". Any other byte is copied into the text as is.
                    if (type == 1)
                    {
                        content.Write(Encoding.Default.GetBytes(string.Format("[face:{0}]", c.ReadByte() - 1)));
                    }
                    else
                    {
                        content.Write(type);
                    }
                }
                // The collected bytes are decoded with code page 936, so the face tags written
                // above must be plain ASCII to survive that decoding.
                Message = Encoding.GetEncoding(936).GetString(content.ToByteArray());
                //FontStyle包数据
                FontStyle.ReadCompact(c);
            }
            catch (Exception ex)
            {
                QQLog.Error("接收分片消息", ex);
            }
        }

        //接收消息
        internal void ParseExtendedMessage(ByteBuffer c)
        {
            // The layout matches ParseClusterMessage from the fragment fields onward, but this one
            // has no cluster id and reads its opening fields in a different order.
            try
            {
                ExternalId = c.ReadUInt32();
                byte 消息类型 = c.ReadByte();
                Sender = c.ReadUInt32();
                ushort 字体顺序 = c.ReadUInt16();
                Sequence = c.ReadUInt16();
                SendTime = c.ReadDateTime();
                c.ReadUInt32();
                c.ReadUInt16();

                ushort 消息次序 = c.ReadUInt16();

                TotalFragments = c.ReadByte();
                FragmentSequence = c.ReadByte();
                MessageId = c.ReadUInt16();

                c.ReadBytesOrEmpty(8);
                c.ReadBytesOrEmpty(12);

                // This second timestamp replaces the one read earlier, so SendTime ends up holding
                // this later field.
                SendTime = c.ReadDateTime();
                uint 发送IP = c.ReadUInt32();

                //FontStyle包数据
                FontStyle.ReadFrom(c);
                // By this point the font block has been consumed, so DecodeContent starts at the
                // first typed element of the body and reads to the end of the buffer.
                Message = this.DecodeContent(c);

            }
            catch (Exception ex)
            {
                QQLog.Error("接收群消息", ex);
            }

        }

        //接收群命令
        internal void ParseClusterMessage(ByteBuffer c)
        {
            // Unlike ParseExtendedMessage, this layout carries ClusterId, a two-byte command and a
            // sender IP before the font and fragment fields.
            try
            {
                ExternalId = c.ReadUInt32();
                byte type = c.ReadByte();
                ClusterId = c.ReadUInt32();
                Sender = c.ReadUInt32();
                byte[] uCommand = c.ReadBytesOrEmpty(2);
                SendTime = c.ReadDateTime();
                uint 发送IP = c.ReadUInt32();
                ushort 字体顺序 = c.ReadUInt16();
                ushort 消息次序 = c.ReadUInt16();

                TotalFragments = c.ReadByte();
                FragmentSequence = c.ReadByte();
                MessageId = c.ReadUInt16();

                c.ReadBytesOrEmpty(8);
                c.ReadBytesOrEmpty(12);

                // As in ParseExtendedMessage, this timestamp overwrites SendTime.
                SendTime = c.ReadDateTime();
                uint 发送IP2 = c.ReadUInt32();

                //FontStyle包数据
                FontStyle.ReadFrom(c);
                Message = this.DecodeContent(c);
            }
            catch (Exception ex)
            {
                QQLog.Error("接收群命令", ex);
            }
        }

        /// <summary>
        /// This is an instance method, but it reads nothing from this instance except client.
        /// </summary>
        internal ClusterIM MergeMessages(List<ClusterIM> cims)
        {
            ClusterIM result = null;
            try
            {
                // An empty list returns null, as does any exception.
                if (cims.Count() == 0) return result;
                StringBuilder text = new StringBuilder();
                // Text is joined in list order; nothing here sorts by FragmentSequence. The id,
                // sender and time come from the first element only, and the font and fragment
                // fields keep their constructor defaults.
                cims.ForEach(c => text.Append(c.Message));
                ClusterIM im = new ClusterIM(this.client);
                im.ExternalId = cims[0].ExternalId;
                im.Sender = cims[0].Sender;
                im.SendTime = cims[0].SendTime;
                im.Message = text.ToString();
                result = im;
            }
            catch (Exception ex)
            {
                QQLog.Error("合并消息", ex);
            }
            return result;
        }

        /// <summary>
        /// Reads type-byte and blob pairs until the end of the buffer. Unknown types add nothing,
        /// and since their blob is already consumed the stream stays aligned. downloadPictures turns on picture
        /// download. On an exception, the text decoded so far is returned.
        /// </summary>
        internal string DecodeContent(ByteBuffer c, bool downloadPictures = true)
        {
            StringBuilder builder = new StringBuilder();
            try
            {
                // Each outer element is a type byte followed by a blob. The cases below parse only
                // the blob copy, so the outer position always moves by exactly one element.
                while (c.Position < c.Length)
                {
                    byte type1 = c.ReadByte();
                    byte[] data1 = c.ReadBlob();
                    switch (type1)
                    {
                        case 0:
                            {
                                // The first inner field is the text. If another field follows and
                                // its type is 0x00, that field is a mention, and the text is not
                                // appended.
                                ByteBuffer m = new ByteBuffer(data1);
                                byte type = m.ReadByte();
                                byte[] value = m.ReadBlob();
                                string text = TextDecoder.Decode(value);

                                if (m.HasRemaining)
                                {
                                    byte type2 = m.ReadByte();
                                    if (type2 == 0x00)
                                    {
                                        // Inside a mention, 4 bytes are skipped before the kind
                                        // byte. Kind 0 appends "[At:n]" with the uint that
                                        // follows, and kind 1 appends "[AtAll]".
                                        m = new ByteBuffer(m.ReadBlob());
                                        m.ReadBytesOrEmpty(4);
                                        type = m.ReadByte();
                                        if (type == 0x00) builder.AppendFormat("[At:{0}]", m.ReadUInt32());
                                        if (type == 0x01) builder.Append("[AtAll]");
                                        // This continue applies to the outer while loop, so break
                                        // is never reached and the text variable is dropped.
                                        continue;
                                    }
                                }
                                builder.Append(text);
                                break;
                            }
                        case 1:
                            {
                                // Face blobs skip 2 bytes, take one id byte and then read 4 more
                                // bytes that go unused. Unlike ParseMessage, the id is not
                                // decremented.
                                ByteBuffer m2 = new ByteBuffer(data1);
                                m2.ReadBytesOrEmpty(2);
                                builder.AppendFormat("[face:{0}]", m2.ReadByte());
                                byte[] 类型 = m2.ReadBytesOrEmpty(4);
                                break;
                            }
                        case 2:
                            {
                                ByteBuffer m3 = new ByteBuffer(data1);
                                byte type = m3.ReadByte();
                                // The picture blob is a run of fields, each a type byte, a ushort
                                // length and a value. Type 0x43 holds the file name, and all other
                                // values are skipped by their length.
                                ushort len = m3.ReadUInt16();
                                while (true)
                                {
                                    if (type == 0x43)
                                    {
                                        string filename = m3.ReadStringOfLength(len);
                                        builder.AppendFormat("[Picture:{0}]", filename);
                                        if (downloadPictures)
                                        {
                                            try
                                            {
                                                // Download is attempted only when the combined path
                                                // stays under the mapped folder and no file exists
                                                // there yet. A name containing ".." that leads
                                                // outside the folder, or a rooted name, which
                                                // Path.Combine returns unchanged, is therefore not
                                                // fetched.
                                                var filepath = Util.MapPath("gspath", ConstantPool.GetInt32(8906) != 0);
                                                var file = Path.Combine(filepath, filename);
                                                if (IsInsideFolder(filepath, file) && !File.Exists(file))
                                                {
                                                    // Up to 10 attempts are made. A non-empty reply is
                                                    // written and ends the loop, and an empty reply
                                                    // waits 500 ms. An exception is logged, and the next
                                                    // attempt follows without waiting because the sleep
                                                    // sits after the download call.
                                                    for (int i = 0; i < 10; i++)
                                                    {
                                                        try
                                                        {
                                                            HttpWebClient hwc = new HttpWebClient();
                                                            // The last URL argument is the number of seconds,
                                                            // with a fractional part, from 1970-1-1 to now by
                                                            // the local clock.
                                                            var data2 = hwc.DownloadData(new Uri(string.Format(StringResolver.GetString(54837), filename, this.ExternalId, (DateTime.Now - DateTime.Parse("1970-1-1 0:0:0")).TotalSeconds)));
                                                            if (data2 != null && data2.Length > 0)
                                                            {
                                                                File.WriteAllBytes(file, data2);
                                                                break;
                                                            }
                                                            Thread.Sleep(500);
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            QQLog.Error("群图片下载失败", ex);
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                QQLog.Error("群图片下载失败", ex);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        m3.ReadBytesOrEmpty(len);
                                    }
                                    // The field whose type equals this configured value is
                                    // processed first and then ends the loop, so that field must
                                    // be the last one in the blob.
                                    if (type == ConstantPool.GetInt32(8930)) break;
                                    type = m3.ReadByte();
                                    len = m3.ReadUInt16();
                                }
                                break;
                            }
                        case 8:
                            {
                                ByteBuffer read = new ByteBuffer(data1);
                                string fn = null;
                                byte[] data = null;
                                // Image blobs hold nested type and blob pairs. 0x49 gives a UTF-8
                                // name and 0x4A gives data, and a repeated type keeps its last
                                // value.
                                while (read.HasRemaining)
                                {
                                    byte type2 = read.ReadByte();
                                    byte[] data2 = read.ReadBlob();

                                    switch (type2)
                                    {
                                        case 0x49:
                                            {
                                                fn = Encoding.UTF8.GetString(data2);
                                                break;
                                            }
                                        case 0x4A:
                                            {
                                                data = data2;
                                                break;
                                            }
                                    }
                                }
                                // When the name is blank or there was no data field, the element
                                // adds nothing. This continue moves to the next outer element.
                                if (string.IsNullOrWhiteSpace(fn) || data == null) continue;
                                builder = builder.AppendFormat("[Image:{0}]", fn);
                                break;
                            }
                        case 12:
                            {
                                // Only the inner field whose type matches the configured value is
                                // used. Its first byte is a flag that says whether the rest is
                                // zlib-compressed or plain UTF-8.
                                ByteBuffer m = new ByteBuffer(data1);
                                while (m.HasRemaining)
                                {
                                    byte type = m.ReadByte();
                                    byte[] value = m.ReadBlob();
                                    if (type == ConstantPool.GetInt32(9012))
                                    {
                                        ByteBuffer content = new ByteBuffer(value);
                                        bool compressed = content.ReadBool();
                                        byte[] xml = content.ReadRemainingBytes();
                                        if (compressed)
                                        {
                                            // Every matching field is appended, so a blob with two
                                            // such fields yields both texts one after the other.
                                            builder.Append(ZlibStream.UncompressString(xml));
                                        }
                                        else
                                        {
                                            builder.Append(Encoding.UTF8.GetString(xml));
                                        }
                                    }
                                }
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                QQLog.Error("转换群消息", ex);
            }
            return builder.ToString();
        }

        //合并当前信息格式
        internal static List<byte[]> BuildPackets(QQClient c, string[] message, uint externalId, bool parse = true)
        {
            // Each entry of message is one segment, tried in order as HTML face, web token, image,
            // file, @all, mention, then plain text. With parse false, every segment is sent as plain
            // text. Any exception ends the build, and the list then holds only the chunks already
            // flushed.
            var msglist = new List<byte[]>();
            try
            {
                var data = new ByteBuffer();
                // data is the chunk being filled. Each encoder below checks whether its bytes
                // still fit in the 1000-byte budget and, if they do not, adds the current chunk to
                // msglist and starts a new one before writing.
                for (int i = 0; i < message.Length; i++)
                {
                    //HTML元素生成
                    if (parse)
                    {
                        Match html = Regex.Match(message[i], StringResolver.GetString(55026), (RegexOptions)ConstantPool.GetInt32(9020));
                        if (html.Success)
                        {
                            if (data.Position + ConstantPool.GetInt32(9024) > 1000)
                            {
                                msglist.Add(data.ToByteArray());
                                data = new ByteBuffer();
                            }
                            var face = new byte[3];
                            face[0] = 0x03;
                            // The face element is the byte 0x03 followed by the two captured
                            // numbers, the first stored plus one. For example, groups "4" and "0"
                            // give 03 05 00. A number outside the byte range throws and ends the
                            // build.
                            face[1] = (byte)(byte.Parse(html.Groups[2].Value) + 1);
                            face[2] = byte.Parse(html.Groups[3].Value);
                            data.Write(face);
                            continue;
                        }
                        Match weburl = Regex.Match(message[i], StringResolver.GetString(55075), (RegexOptions)ConstantPool.GetInt32(9069));
                        if (weburl.Success)
                        {
                            // Only tokens that appear in TextDecoder.specialTokens, compared in
                            // upper case, are encoded here. Other web matches fall through to the
                            // next patterns with the same segment.
                            if (TextDecoder.specialTokens.Contains(weburl.Groups[3].Value.ToUpper()))
                            {
                                var buf = Util.ToBytes(weburl.Groups[3].Value);
                                var barray = new byte[4];
                                barray[0] = 0x01;
                                // The header's second byte is the token length plus one, followed
                                // by 00 01 and then the token as a blob. This path writes without
                                // checking the chunk budget.
                                barray[1] = (byte)(buf.Length + 1);
                                barray[2] = 0x00;
                                barray[3] = 0x01;
                                data.Write(barray);
                                data.WriteBlob(buf);

                                continue;
                            }
                        }
                        Match img = Regex.Match(message[i], StringResolver.GetString(55120), (RegexOptions)ConstantPool.GetInt32(9109));
                        if (img.Success)
                        {
                            byte[] key = null;
                            var imageUpload = new MediaUploadRequest(c);
                            imageUpload.SubCmd = 0x02;
                            imageUpload.ExternalId = externalId;
                            imageUpload.Uri = img.Groups[1].Value;
                            // The upload result's RetCode is used as-is as the element bytes. When
                            // the file cannot be loaded or no code comes back, the segment is not
                            // dropped.
                            if (imageUpload.TryLoadFileData())
                            {
                                var reply = c.SendAndReceive(imageUpload, ConstantPool.GetInt32(9121));
                                var uploadReply = reply as FileUploadHandler;
                                if (uploadReply != null && uploadReply.RetCode != null)
                                {
                                    key = uploadReply.RetCode;
                                }
                            }
                            if (key != null)
                            {
                                if (data.Position + key.Length > 1000)
                                {
                                    msglist.Add(data.ToByteArray());
                                    data = new ByteBuffer();
                                }
                                data.Write(key);
                                continue;
                            }
                            // The failed image segment is replaced with a resolved string, which
                            // also changes the caller's array. It then goes through the remaining
                            // patterns and usually ends as plain text.
                            message[i] = StringResolver.GetString(55155);
                        }
                        Match file = Regex.Match(message[i], StringResolver.GetString(55168), (RegexOptions)ConstantPool.GetInt32(9129));
                        if (file.Success)
                        {
                            byte[] FileBody = null;
                            var image = new MediaUploadRequest(c);
                            image.SubCmd = 0x02;
                            image.ExternalId = externalId;
                            image.Uri = file.Groups[1].Value;
                            if (image.TryLoadFileData() && image.FileData.Length > 3)
                            {
                                // The direct upload is tried only when the data starts with the
                                // bytes 01 01 03 09. Any other content goes through
                                // FileTransferSession, which needs the cluster to be found by
                                // ExternalId.
                                if (image.FileData[0] == 0x1 && image.FileData[1] == 0x1 && image.FileData[2] == 0x3 && image.FileData[3] == 0x9)
                                {
                                    var result1 = c.SendAndReceive(image, ConstantPool.GetInt32(9177)) as FileUploadHandler;
                                    if (result1 != null && result1.RetCode != null)
                                    {
                                        FileBody = result1.RetCode;
                                    }
                                }
                            }
                            if (FileBody == null)
                            {
                                var user = c.User;
                                // Cluster lookup here uses User.Clusters by ExternalId, while the
                                // @all branch uses c.GetCluster. When no cluster is found, no
                                // session is started.
                                var cluster = user.Clusters.FirstOrDefault(x => x.ExternalId == externalId);
                                if (cluster != null)
                                {
                                    var session = new FileTransferSession(c, cluster.ClusterId, file.Groups[1].Value);
                                    FileBody = session.ReceiveFile(ConstantPool.GetInt32(9185));
                                }
                            }
                            if (FileBody != null)
                            {
                                if (data.Position + FileBody.Length > 1000)
                                {
                                    msglist.Add(data.ToByteArray());
                                    data = new ByteBuffer();
                                }
                                data.Write(FileBody);
                                continue;
                            }
                            // As with images, a failed file segment is overwritten in the caller's
                            // array and falls through to later patterns.
                            message[i] = StringResolver.GetString(55197);
                        }
                        Match atAll = Regex.Match(message[i], StringResolver.GetString(55210), (RegexOptions)ConstantPool.GetInt32(9193));
                        if (atAll.Success)
                        {
                            // @all is written only when the cluster is known, the current user is
                            // among its members, and the user is either the creator or an admin.
                            // Otherwise the segment is dropped and nothing is sent for it.
                            var cluster = c.GetCluster(externalId);
                            if (cluster == null) continue;
                            var self = cluster.members.FirstOrDefault(x => x.QQ == c.User.QQ);
                            if (self == null) continue;
                            if (cluster.Creator != c.User.QQ && !self.IsAdmin()) continue;
                            // The 8 bytes checked here must match the size that ConstantPool gives
                            // for the body below.
                            if (data.Position + 2 + 6 > 1000)
                            {
                                msglist.Add(data.ToByteArray());
                                data = new ByteBuffer();
                            }
                            var atAllBody = new byte[ConstantPool.GetInt32(9205)];
                            ConstantPool.FillArray(atAllBody, 9209);
                            data.Write(atAllBody);
                            continue;
                        }
                        Match at = Regex.Match(message[i], StringResolver.GetString(55245), (RegexOptions)ConstantPool.GetInt32(9245));
                        if (at.Success)
                        {
                            // When the cluster or member is missing, mention stays empty and the
                            // check at the end skips it, so an unknown member produces nothing.
                            var mention = new ByteBuffer();
                            var cluster = c.User.Clusters.FirstOrDefault(x => x.ExternalId == externalId);
                            if (cluster != null)
                            {
                                var member = cluster.members.FirstOrDefault(x => x.QQ == uint.Parse(at.Groups[1].Value));
                                if (member != null)
                                {
                                    mention.Write((byte)0x00);
                                    // len marks the position of a two-byte length placeholder.
                                    // Once the element has been written, the position goes back
                                    // there and the placeholder is overwritten with the byte count
                                    // after it. For example, an element 30 bytes long gets 30 - 1
                                    // - 2 = 27.
                                    var len = mention.Position;
                                    mention.Write((ushort)0x0001);
                                    mention.Write((byte)0x01);
                                    // The display name is the member's card, or the nick when the
                                    // card is blank, with a resolved prefix in front, encoded as
                                    // UTF-8.
                                    mention.WriteBlob(Encoding.UTF8.GetBytes(StringResolver.GetString(44932) + (string.IsNullOrWhiteSpace(member.Card) ? member.Nick : member.Card)));
                                    mention.Write(new byte[] { 0x00, 0x01, 0x00, 0x05 });
                                    mention.Write(member.QQ);
                                    mention.Write((ushort)0x02);
                                    mention.Position = len;
                                    mention.Write((ushort)(mention.Length - len - 2));
                                }
                            }
                            if (data.Position + mention.Length > 1000)
                            {
                                msglist.Add(data.ToByteArray());
                                data = new ByteBuffer();
                            }
                            if (mention.Length <= 0) continue;
                            data.Write(mention.ToByteArray());
                            continue;
                        }
                    }
                    // Segments reach this point when parse is false, when no pattern matched, or
                    // when a failed image or file segment was replaced.
                    var segment = message[i];

                    //纯文本信息生成
                    // A text element takes 6 bytes besides its text, so a chunk without room for
                    // them is flushed first, and the text gets what is left of the 1000 bytes.
                    if (data.Position + 6 > 1000)
                    {
                        msglist.Add(data.ToByteArray());
                        data = new ByteBuffer();
                    }
                    // For example, with 900 bytes already in the chunk, this text can use 1000 - 6
                    // - 900 = 94 bytes. After a split, each new chunk allows 994.
                    uint limit = 1000 - 6 - data.Position;
                    var textBytes = new ByteBuffer();
                    // Text is measured one char, or one surrogate pair, at a time in UTF-8, so a
                    // split never falls inside one char's bytes.
                    foreach (var item in Regex.Matches(segment, @"[\uD800-\uDBFF][\uDC00-\uDFFF]|[\s\S]").Cast<Match>())
                    {
                        var charBytes = Encoding.UTF8.GetBytes(item.ToString());
                        if (textBytes.Position + charBytes.Length > limit)
                        {
                            // A text element is 0x01, a ushort of n + 4, 0x01, a ushort of n, and
                            // then n bytes. For example, "hi" becomes 01, 6, 01, 2, "hi", which is
                            // 8 bytes in all.
                            data.Write((byte)0x01);
                            data.Write((ushort)(textBytes.Position + 4));
                            data.Write((byte)0x01);
                            data.Write((ushort)textBytes.Position);
                            data.Write(textBytes.ToByteArray());
                            // The full chunk is added before the char that did not fit is written,
                            // and that char then starts the text of the next chunk.
                            msglist.Add(data.ToByteArray());
                            data = new ByteBuffer();
                            textBytes = new ByteBuffer();
                            limit = 1000 - 6;
                        }
                        textBytes.Write(charBytes);
                    }
                    // Empty text adds no element, so an empty segment adds nothing to the chunk.
                    if (textBytes.Position > 0)
                    {
                        data.Write((byte)0x01);
                        data.Write((ushort)(textBytes.Position + 4));
                        data.Write((byte)0x01);
                        data.Write((ushort)textBytes.Position);
                        data.Write(textBytes.ToByteArray());
                    }
                }
                // The last partial chunk is added here. Because of this check, an input with no
                // output returns an empty list.
                if (data.Position > 0)
                {
                    msglist.Add(data.ToByteArray());
                }
            }
            catch (Exception ex)
            {
                QQLog.Error("群消息合并错误", ex);
            }
            return msglist;
        }

        //生成TXT格式正常消息
        internal static List<byte[]> CompressToPackets(string c)
        {
            // The text is zlib-compressed and wrapped three times: 0x02 plus the compressed bytes,
            // then 0x03 plus that as a blob plus a configured trailer, then a configured type byte
            // plus all of that as a blob.
            var packets = new List<byte[]>();

            byte[] array = ZlibStream.CompressString(c);
            var data0 = new ByteBuffer();
            data0.WriteUInt8(0x02);
            data0.Write(array);
            byte[] inner = data0.ToByteArray();

            data0 = new ByteBuffer();
            data0.WriteUInt8(0x03);
            data0.WriteBlob(inner);
            var trailer = new byte[ConstantPool.GetInt32(9348)];
            ConstantPool.FillArray(trailer, 9352);
            data0.Write(trailer);
            inner = data0.ToByteArray();

            data0 = new ByteBuffer();
            data0.WriteUInt8((byte)ConstantPool.GetInt32(9360));
            data0.WriteBlob(inner);

            // The result always holds exactly one chunk, however long the text is, because no size
            // budget is applied here. Exceptions are not caught in this method.
            packets.Add(data0.ToByteArray());
            return packets;
        }

        private static bool IsInsideFolder(string folder, string file)
        {
            // An empty folder means the current directory. Both paths are made absolute, which
            // also resolves ".." parts before they are compared.
            var root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                // The trailing separator stops sibling names from matching. For example, root
                // "C:\a" becomes "C:\a\", so "C:\ab\x.jpg" is rejected.
                root += Path.DirectorySeparatorChar;
            }
            var full = Path.GetFullPath(file);
            // The comparison ignores case, and a file equal to the root itself is rejected because
            // it must be longer than the root.
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase) && full.Length > root.Length;
        }
    }
}
