/*
 * Decodes incoming chat packets into message fields and encodes outgoing markup text into byte
 * fragments. ParseFrom reads the common header, then picks a branch by status code, sub-type and
 * MsgType. It hands tagged segments to ReadText, which turns them into markup text, downloads
 * images into a temp folder and raises pay events on the client. BuildFragments goes the other
 * way: it turns markup parts into fragments of about a thousand bytes or less, uploading images
 * and sending audio through the client along the way. Merge joins received fragments back into one
 * message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Net;
using ValdaRio.Framework;
using ValdaRio.Framework.SDK;
using ValdaRio.Framework.Utils;
using ValdaRio.Framework.Entities;
using ProtoBuf;
using Ionic.Zlib;

namespace Packets
{
	internal sealed class ChatMessage
	{
		private QQClient qqClient;

		private uint sender;

		private uint receiver;

		private uint sequence;

		private bool autoReply;

		private Layer msgType;

		private bool isFirstVibration;

		private byte totalFragments;

		private byte fragmentSequence;

		private uint messageId;

		private DateTime sendTime;

		private string message;

		private FontStyle fontStyle;

		private byte[] messageBytes;

		/// <summary>
		/// Used only by Merge: a merged message starts as a single fragment at index 0 and has no
		/// client attached.
		/// </summary>
		private ChatMessage()
		{
			this.TotalFragments = 1;
			this.FragmentSequence = 0;
		}

		public ChatMessage(QQClient client)
		{
			this.Client = client;
		}

		private static ushort sequenceCounter = 1;

		private static List<ChatMessage> fragmentBuffer = new List<ChatMessage>();

		public QQClient Client
		{
			get
			{
				return this.qqClient;
			}
			set
			{
				this.qqClient = value;
			}
		}

		/// <summary>
		/// Counts from 2 up to 32767 and then wraps to 1, because the mask turns 32768 into 0 and 0
		/// is replaced by 1. The sequence never leaves 15 bits and is never 0.
		/// </summary>
		private static ushort NextSequence()
		{
			ChatMessage.sequenceCounter = (ushort)(ChatMessage.sequenceCounter + 1);
			ChatMessage.sequenceCounter = (ushort)(ChatMessage.sequenceCounter & 0x7fff);
			if (ChatMessage.sequenceCounter == 0)
			{
				ChatMessage.sequenceCounter = 1;
			}
			return ChatMessage.sequenceCounter;
		}

		public uint Sender
		{
			get
			{
				return this.sender;
			}
			set
			{
				this.sender = value;
			}
		}

		public uint Receiver
		{
			get
			{
				return this.receiver;
			}
			set
			{
				this.receiver = value;
			}
		}

		internal uint Sequence
		{
			get
			{
				return this.sequence;
			}
			set
			{
				this.sequence = value;
			}
		}

		public bool AutoReply
		{
			get
			{
				return this.autoReply;
			}
			set
			{
				this.autoReply = value;
			}
		}

		/// <summary>
		/// Read straight from the packet header in ParseFrom and used to choose the parse branch.
		/// </summary>
		internal Layer MsgType
		{
			get
			{
				return this.msgType;
			}
			set
			{
				this.msgType = value;
			}
		}

		public bool IsFirstVibration
		{
			get
			{
				return this.isFirstVibration;
			}
			set
			{
				this.isFirstVibration = value;
			}
		}

		/// <summary>
		/// ParseFrom sets this only in fragment-carrying branches; an instance made with the public
		/// constructor holds 0 until then.
		/// </summary>
		internal byte TotalFragments
		{
			get
			{
				return this.totalFragments;
			}
			set
			{
				this.totalFragments = value;
			}
		}

		internal byte FragmentSequence
		{
			get
			{
				return this.fragmentSequence;
			}
			set
			{
				this.fragmentSequence = value;
			}
		}

		internal uint MessageId
		{
			get
			{
				return this.messageId;
			}
			set
			{
				this.messageId = value;
			}
		}

		public DateTime SendTime
		{
			get
			{
				return this.sendTime;
			}
			set
			{
				this.sendTime = value;
			}
		}

		public string Message
		{
			get
			{
				return this.message;
			}
			set
			{
				this.message = value;
			}
		}

		public FontStyle FontStyle
		{
			get
			{
				return this.fontStyle;
			}
			set
			{
				this.fontStyle = value;
			}
		}

		/// <summary>
		/// Filled only by the sub-type 1 branch, with the body bytes before face markers are
		/// expanded.
		/// </summary>
		internal byte[] MessageBytes
		{
			get
			{
				return this.messageBytes;
			}
			set
			{
				this.messageBytes = value;
			}
		}

		/// <summary>
		/// Joins Message texts in list order, so the caller must sort by FragmentSequence first.
		/// AutoReply, Sender and SendTime come from the first item. An empty list returns null, and
		/// a null list throws inside the try, which logs the error and also returns null.
		/// </summary>
		internal static ChatMessage Merge(List<ChatMessage> fragments)
		{
			ChatMessage result;
			try
			{
				if (fragments.Count<ChatMessage>() == 0)
				{
					result = null;
				}
				else
				{
					StringBuilder sb = new StringBuilder();
					fragments.ForEach(delegate(ChatMessage item)
					{
						sb.Append(item.Message);
					});
					result = new ChatMessage
					{
						AutoReply = fragments[0].AutoReply,
						Sender = fragments[0].Sender,
						SendTime = fragments[0].SendTime,
						Message = sb.ToString()
					};
				}
			}
			catch (Exception exception)
			{
				QQLog.Error("有效消息异常", exception);
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Each part is tried against face, font, image and audio patterns in that order; a handled
		/// match skips to the next part. Anything left over, including placeholders for failed
		/// images or audio, is encoded as text entries. An exception logs the error and returns
		/// only the fragments already completed.
		/// </summary>
		internal static List<byte[]> BuildFragments(QQClient client, string[] parts, uint receiver)
		{
			List<byte[]> list = new List<byte[]>();
			try
			{
				ByteBuffer buffer = new ByteBuffer();
				for (int index = 0; index < parts.Length; index++)
				{
					string input = parts[index];
					string pattern = "<FONT color=\"#(.+?)\">(.+?)(</FONT>|$)";
					// The color group and the text group must both parse as bytes. Otherwise
					// byte.Parse throws, and the outer catch ends the whole build.
					Match match = Regex.Match(input, pattern, RegexOptions.Singleline);
					if (match.Success)
					{
						// A face adds 7 bytes, yet the split comes only once the fragment passes
						// 945 bytes, so a face fragment can reach 952.
						if (buffer.Position + 5u > 950u)
						{
							list.Add(buffer.ToByteArray());
							buffer = new ByteBuffer();
						}
						byte[] face = ByteArrayFactory.CreateArray(7);
						ConstantPool.FillArray(face, 10292);
						face[5] = byte.Parse(match.Groups[1].Value);
						// The face index is offset by 160, so index 14 gives 174; indexes above 95
						// wrap past 255 in the byte cast.
						face[6] = (byte)(160 + byte.Parse(match.Groups[2].Value));
						buffer.Write(face);
						continue;
					}
					string input2 = parts[index];
					string pattern2 = "<FONT face=\"(黑体|宋体|隶书|幼圆|新宋体|微软雅黑)\">(.+?)(</FONT>|$)";
					Match match2 = Regex.Match(input2, pattern2, RegexOptions.Singleline);
					if (match2.Success)
					{
						string fontName = match2.Groups[1].Value.ToUpper();
						// Only names in TextDecoder.specialTokens become a type-3 entry. Other
						// fonts fall through to the later checks and end up encoded as text with
						// their markup.
						if (TextDecoder.specialTokens.Contains(fontName))
						{
							byte[] textBytes = Util.ToBytes(match2.Groups[2].Value);
							byte[] header = ByteArrayFactory.CreateArray(4);
							header[1] = 3;
							// The header stores the text length plus 10, so 6 text bytes give 16.
							header[2] = (byte)(textBytes.Length + 10);
							header[3] = 0;
							buffer.Write(header);
							buffer.WriteBlob(textBytes);
							continue;
						}
					}
					string input3 = parts[index];
					string pattern3 = "<IMG src='(http://.*?)'(.+?)";
					Match match3 = Regex.Match(input3, pattern3, RegexOptions.Singleline);
					if (match3.Success)
					{
						// Sub-command 8 uploads the image for this receiver. Only a response
						// carrying an ImageCode puts the image into the fragment.
						FileUploadPacket uploadPacket = new FileUploadPacket(client);
						uploadPacket.Subcommand = 8;
						uploadPacket.ReceiveQQ = receiver;
						uploadPacket.Uri = match3.Groups[1].Value;
						byte[] imageCode = null;
						if (uploadPacket.TryLoadFileData())
						{
							CaptchaUploadPacket response = ObjectAsCaptchaUploadPacket.TryCast(client.SendAndWait(uploadPacket, 2));
							if (response != null && response.ImageCode != null)
							{
								imageCode = response.ImageCode;
							}
						}
						if (imageCode != null)
						{
							// Image codes split against 1000 bytes, not the 900 used for text.
							if ((ulong)buffer.Position + (ulong)imageCode.Length > 1000UL)
							{
								list.Add(buffer.ToByteArray());
								buffer = new ByteBuffer();
							}
							buffer.Write(imageCode);
							continue;
						}
						// A failed upload leaves a placeholder that the audio pattern does not
						// match, so it is sent as ordinary text.
						parts[index] = "[图片]";
					}
					string input4 = parts[index];
					string pattern4 = "<a href=\"send:x(\\d+)x\">.+?</a>";
					Match match4 = Regex.Match(input4, pattern4, RegexOptions.Singleline);
					if (match4.Success)
					{
						// Audio goes out as its own send and adds nothing to the fragment; only a
						// failure leaves placeholder text.
						if (client.SendAudio(receiver, match4.Groups[1].Value))
						{
							continue;
						}
						parts[index] = "[语音]";
					}
					int limit = 900;
					// Faces and images may fill a fragment past this limit (to 950 and 1000 bytes);
					// such a fragment is sent before the text, and after each split the text has the
					// whole limit.
					if (buffer.Position > limit)
					{
						list.Add(buffer.ToByteArray());
						buffer = new ByteBuffer();
					}
					// The check above keeps Position at 900 or less, so this subtraction cannot go
					// below zero.
					uint available = (uint)limit - buffer.Position;
					ByteBuffer textBuffer = new ByteBuffer();
					string text = parts[index];
					for (int charIndex = 0; charIndex < text.Length; charIndex++)
					{
						char ch = text[charIndex];
						// A surrogate pair is taken as two chars, with charIndex advanced inside
						// the call, so a split never falls inside a UTF-8 sequence.
						byte[] charBytes = Encoding.UTF8.GetBytes(char.IsSurrogatePair(text, charIndex) ? text.Substring(charIndex++, 2) : ch.ToString());
						if ((ulong)textBuffer.Position + (ulong)charBytes.Length > (ulong)available)
						{
							// A text entry is tag 1, the length of the rest (text plus 2), a zero
							// byte, the text length, then the text. Ten text bytes give lengths 12
							// and 10, and the 6 header bytes can push a text fragment to 906.
							buffer.Write((byte)1);
							buffer.Write((ushort)(textBuffer.Position + 2u));
							buffer.Write((byte)0);
							buffer.Write((ushort)textBuffer.Position);
							buffer.Write(textBuffer.ToByteArray());
							list.Add(buffer.ToByteArray());
							buffer = new ByteBuffer();
							textBuffer = new ByteBuffer();
							// After a flush the new fragment is empty, so the remaining text gets
							// the whole limit.
							available = (uint)limit;
						}
						textBuffer.Write(charBytes);
					}
					// An empty part writes no entry at all.
					if (textBuffer.Position > 0u)
					{
						buffer.Write((byte)1);
						buffer.Write((ushort)(textBuffer.Position + 2u));
						buffer.Write((byte)0);
						buffer.Write((ushort)textBuffer.Position);
						buffer.Write(textBuffer.ToByteArray());
					}
				}
				// Flushes the last partial fragment; without this the tail of the message would be
				// lost.
				if (buffer.Position > 0u)
				{
					list.Add(buffer.ToByteArray());
				}
			}
			catch (Exception exception)
			{
				string arg = "消息分割";
				QQLog.Error(arg, exception);
			}
			return list;
		}

		/// <summary>
		/// Reads the header length and skips that many bytes, then reads sub-type, sender, receiver
		/// and type. Only status codes 132 and 4 are parsed past the type field.
		/// </summary>
		internal void ParseFrom(QQClient c, ByteBuffer d, StatusCode e)
		{
			ushort headerLength = d.ReadUInt16();
			d.ReadBytesOrEmpty((uint)headerLength);
			ushort subType = d.ReadUInt16();
			this.Sender = d.ReadUInt32();
			this.Receiver = d.ReadUInt32();
			d.ReadBytesOrEmpty(5u);
			this.MsgType = (Layer)d.ReadUInt16();
			if (this.MsgType == Layer._3)
			{
				d.ReadUInt16();
				this.SendTime = d.ReadDateTime();
				d.ReadBytesOrEmpty(2u);
				// For this type the message text is the string returned by ReadIPAddress.
				this.Message = d.ReadIPAddress();
				return;
			}
			if (this.MsgType == Layer._48)
			{
				return;
			}
			if ((ushort)e == 132)
			{
				if (subType == 1)
				{
					d.ReadUInt16();
					this.SendTime = d.ReadDateTime();
					// A zero header length carries one timestamp; otherwise a second time block
					// follows and the fragment fields are reset to a single fragment.
					if (headerLength == 0)
					{
						d.ReadBytesOrEmpty(24u);
					}
					else
					{
						d.ReadUInt16();
						d.ReadDateTime();
						d.ReadBytesOrEmpty(24u);
						this.TotalFragments = 1;
						this.FragmentSequence = 0;
						this.AutoReply = false;
					}
					// The byte seven from the end gives how many trailing bytes follow the text.
					// With length 100 and value 20, text is read up to offset 80, and the font
					// style is read after it.
					byte padding = d.ReadByteAt(d.Length - 7u);
					ByteBuffer textBuffer = new ByteBuffer();
					ByteBuffer rawBuffer = new ByteBuffer();
					while (d.Position < d.Length - (uint)padding)
					{
						byte value = d.ReadByte();
						rawBuffer.Write(value);
						// Byte 253 marks a face. The next byte minus 10 is its index, written in
						// the same star markup that ReadText uses.
						if (value == 253)
						{
							textBuffer.Write(Encoding.Default.GetBytes(string.Format("<FONT COLOR=\"#\">☆ {0}</FONT>", d.ReadByte() - 10)));
						}
						else
						{
							textBuffer.Write(value);
						}
					}
					// Keeps the raw bytes as read, before face markers are expanded.
					this.MessageBytes = rawBuffer.ToByteArray();
					this.Message = Encoding.GetEncoding("GB2312").GetString(textBuffer.ToByteArray());
					this.FontStyle = new FontStyle().ReadCompact(d);
					return;
				}
				if (subType == 2)
				{
					d.ReadUInt16();
					this.SendTime = d.ReadDateTime();
					d.ReadUInt16();
					d.ReadUInt32();
					this.TotalFragments = d.ReadByte();
					this.FragmentSequence = d.ReadByte();
					d.ReadBytesOrEmpty(2u);
					this.AutoReply = false;
					// This fragmented layout stores its padding count twelve bytes from the end,
					// not seven.
					byte padding = d.ReadByteAt(d.Length - 12u);
					ByteBuffer textBuffer = new ByteBuffer();
					while (d.Position < d.Length - (uint)padding)
					{
						byte value = d.ReadByte();
						if (value == 253)
						{
							textBuffer.Write(Encoding.Default.GetBytes(string.Format("<FONT COLOR=\"#\">☆ {0}</FONT>", d.ReadByte() - 10)));
						}
						else
						{
							textBuffer.Write(value);
						}
					}
					this.Message = Encoding.GetEncoding("GB2312").GetString(textBuffer.ToByteArray());
					this.FontStyle = new FontStyle().ReadCompact(d);
					return;
				}
				d.ReadUInt16();
				this.SendTime = d.ReadDateTime();
				d.ReadUInt16();
				// SendTime is read twice on this path, and the later value wins.
				if (this.MsgType == Layer._9)
				{
					d.ReadBytesOrEmpty(4u);
					d.ReadByte();
					this.TotalFragments = d.ReadByte();
					this.FragmentSequence = d.ReadByte();
					d.ReadUInt16();
					// Here a flag byte of 1 means auto-reply; the status-4 branch below uses 2.
					this.AutoReply = (d.ReadByte() == 1);
					d.ReadBytesOrEmpty(14u);
					this.SendTime = d.ReadDateTime();
					this.MessageId = d.ReadUInt32();
					this.FontStyle = new FontStyle().ReadFrom(d);
					this.Message = this.ReadText(this.Sender, d);
					return;
				}
				if (this.MsgType != Layer._18)
				{
					return;
				}
				// A vibration with exactly 2 bytes left counts as the first one.
				this.IsFirstVibration = ((int)d.Remaining == 2);
				return;
			}
			if ((ushort)e == 4)
			{
				if (subType == 0)
				{
					d.ReadUInt16();
					this.SendTime = d.ReadDateTime();
					d.ReadUInt16();
					this.SendTime = d.ReadDateTime();
					d.ReadBytesOrEmpty(2u);
					d.ReadBytesOrEmpty(9u);
					this.SendTime = d.ReadDateTime();
					this.MessageId = d.ReadUInt32();
					this.FontStyle = new FontStyle().ReadFrom(d);
					// This path trims trailing NUL characters that the other ReadText callers
					// keep.
					string text = this.ReadText(this.Sender, d);
					char[] trimChars = "\0".ToArray<char>();
					this.Message = text.TrimEnd(trimChars);
					return;
				}
				d.ReadUInt16();
				this.SendTime = d.ReadDateTime();
				d.ReadUInt16();
				if (this.MsgType == Layer._32)
				{
					d.ReadUInt32();
					this.TotalFragments = d.ReadByte();
					this.FragmentSequence = d.ReadByte();
					d.ReadUInt16();
					this.AutoReply = (d.ReadByte() == 2);
					d.ReadBytesOrEmpty(14u);
					this.SendTime = d.ReadDateTime();
					this.MessageId = d.ReadUInt32();
					this.FontStyle = new FontStyle().ReadFrom(d);
					this.Message = this.ReadText(this.Sender, d);
					return;
				}
				if (this.MsgType != Layer._33)
				{
					return;
				}
				this.IsFirstVibration = ((int)d.Remaining == 2);
			}
		}

		/// <summary>
		/// Reads tag-byte and blob pairs until the buffer is empty. Tags 2 to 4, and any tag not
		/// handled below, are skipped once their blob has been consumed, so one unknown segment
		/// does not stop the parse.
		/// </summary>
		internal string ReadText(uint sender, ByteBuffer reader)
		{
			StringBuilder stringBuilder = new StringBuilder();
			while (reader.HasRemaining)
			{
				byte tag = reader.ReadByte();
				byte[] data = reader.ReadBlob();
				switch (tag)
				{
				case 0:
				{
					ByteBuffer textBuffer = new ByteBuffer(data);
					// One byte comes before the nested text blob and is discarded.
					textBuffer.ReadByte();
					byte[] textBytes = textBuffer.ReadBlob();
					string value = TextDecoder.Decode(textBytes);
					stringBuilder.Append(value);
					continue;
				}
				case 1:
				{
					ByteBuffer faceBuffer = new ByteBuffer(data);
					faceBuffer.ReadBytesOrEmpty(2u);
					stringBuilder.AppendFormat("<FONT COLOR=\"#\">☆ {0}</FONT>", faceBuffer.ReadByte());
					faceBuffer.ReadBytesOrEmpty(14u);
					continue;
				}
				case 2:
				case 3:
				case 4:
					continue;
				case 5:
				{
					ByteBuffer imageBuffer = new ByteBuffer(data);
					// Field 2 appends an image tag each time it appears. Field 4 supplies the
					// token for the download request.
					string fileName = StringHolder.Text;
					string token = StringHolder.Text;
					while (imageBuffer.HasRemaining)
					{
						byte fieldTag = imageBuffer.ReadByte();
						byte[] fieldData = imageBuffer.ReadBlob();
						if (fieldTag == 2)
						{
							fileName = Encoding.UTF8.GetString(fieldData);
							stringBuilder.AppendFormat("<IMG src='{0}'>", fileName);
						}
						else if (fieldTag == 4)
						{
							token = Encoding.UTF8.GetString(fieldData);
						}
					}
					FileUploadPacket downloadPacket = new FileUploadPacket(this.Client);
					downloadPacket.Subcommand = 6;
					downloadPacket.FromQQ = sender;
					downloadPacket.token = token;
					// The image markup is already appended, so text output does not depend on the
					// download. No URLs, a path outside the temp folder or an existing file all
					// skip the download.
					CaptchaUploadPacket response = ObjectAsCaptchaUploadPacket.TryCast(this.Client.SendAndWait(downloadPacket, 2));
					if (response == null || response.Urls == null || response.Urls.Count <= 0)
					{
						continue;
					}
					string directory = Util.MapPath("Images/Temp/", true);
					string path = Path.Combine(directory, fileName);
					// fileName comes from the packet. Path.Combine returns it unchanged when it is
					// rooted, and ".." segments can climb out, so this check keeps the write
					// inside the temp folder.
					if (!ChatMessage.IsWithinDirectory(directory, path))
					{
						continue;
					}
					if (File.Exists(path))
					{
						continue;
					}
					// URLs are tried in order and the first success stops the loop. Only a
					// WebException moves on to the next URL; other exceptions leave ReadText.
					for (int urlIndex = 0; urlIndex < response.Urls.Count; urlIndex++)
					{
						try
						{
							new HttpWebClient().DownloadFile(response.Urls[urlIndex], path);
							break;
						}
						catch (WebException)
						{
						}
					}
					continue;
				}
				}
				if (tag == 99)
				{
					ByteBuffer richBuffer = new ByteBuffer(data);
					while (richBuffer.HasRemaining)
					{
						byte fieldTag = richBuffer.ReadByte();
						byte[] fieldData = richBuffer.ReadBlob();
						if (fieldTag == 1)
						{
							ByteBuffer contentBuffer = new ByteBuffer(fieldData);
							// The first byte says whether the rest is zlib-compressed text or
							// plain UTF-8.
							bool compressed = contentBuffer.ReadBool();
							byte[] content = contentBuffer.ReadRemainingBytes();
							if (compressed)
							{
								stringBuilder.Append(ZlibStream.UncompressString(content));
							}
							else
							{
								stringBuilder.Append(Encoding.UTF8.GetString(content));
							}
						}
					}
				}
				else if (tag == 42)
				{
					ByteBuffer payBuffer = new ByteBuffer(data);
					while (payBuffer.HasRemaining)
					{
						byte fieldTag = payBuffer.ReadByte();
						byte[] fieldData = payBuffer.ReadBlob();
						if (fieldTag == 10)
						{
							try
							{
								// A missing nested message leaves a null field, so the dereference
								// throws and is logged here without stopping the segment loop.
								PayEnvelope envelope = Serializer.Deserialize<PayEnvelope>(new MemoryStream(fieldData));
								PayDetail detail = envelope.Payload.Info.Detail;
								// "||" becomes two '|' chars, so Url splits on every single bar.
								// "a||b" gives "a", "", "b", and the id is "b".
								char[] separator = "||".ToCharArray();
								string[] parts = detail.Url.Split(separator);
								string id = parts[parts.Length - 1];
								QQPayEventArgs e = new QQPayEventArgs
								{
									Fee = decimal.Parse(detail.Fee.Replace("元", "")),
									Id = id,
									Intro = detail.Intro,
									QQ = envelope.Payload.Info.QQ
								};
								this.Client.OnQQPay(this.Client, e);
							}
							catch (Exception exception)
							{
								QQLog.Error("支付消息异常", exception);
							}
						}
					}
				}
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Both paths are made absolute, and a trailing separator stops a sibling such as "Temp2"
		/// from matching "Temp". Strict length rules out the directory itself. Any exception from
		/// path resolution counts as outside.
		/// </summary>
		private static bool IsWithinDirectory(string directory, string path)
		{
			try
			{
				string baseFull = Path.GetFullPath(directory);
				if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
				{
					baseFull += Path.DirectorySeparatorChar;
				}
				string full = Path.GetFullPath(path);
				return full.Length > baseFull.Length && full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Protobuf nesting read from a pay segment: field 24 holds the container, its field 1 the
		/// info, and info holds the payer in field 1 and details in field 2.
		/// </summary>
		[ProtoContract]
		private sealed class PayEnvelope
		{
			private PayContainer payload;

			public PayEnvelope()
			{
			}

			[ProtoMember(24)]
			public PayContainer Payload
			{
				get
				{
					return this.payload;
				}
				set
				{
					this.payload = value;
				}
			}
		}

		[ProtoContract]
		private sealed class PayContainer
		{
			private PayInfo info;

			public PayContainer()
			{
			}

			[ProtoMember(1)]
			public PayInfo Info
			{
				get
				{
					return this.info;
				}
				set
				{
					this.info = value;
				}
			}
		}

		[ProtoContract]
		private sealed class PayInfo
		{
			private uint qq;

			private PayDetail detail;

			public PayInfo()
			{
			}

			[ProtoMember(1)]
			public uint QQ
			{
				get
				{
					return this.qq;
				}
				set
				{
					this.qq = value;
				}
			}

			[ProtoMember(2)]
			public PayDetail Detail
			{
				get
				{
					return this.detail;
				}
				set
				{
					this.detail = value;
				}
			}
		}

		/// <summary>
		/// Fields 3 to 6 carry the fee text, caption, intro and a URL whose last bar-separated
		/// piece is the payment id.
		/// </summary>
		[ProtoContract]
		private sealed class PayDetail
		{
			private string fee;

			private string caption;

			private string intro;

			private string url;

			public PayDetail()
			{
			}

			[ProtoMember(3)]
			public string Fee
			{
				get
				{
					return this.fee;
				}
				set
				{
					this.fee = value;
				}
			}

			[ProtoMember(4)]
			public string Caption
			{
				get
				{
					return this.caption;
				}
				set
				{
					this.caption = value;
				}
			}

			[ProtoMember(5)]
			public string Intro
			{
				get
				{
					return this.intro;
				}
				set
				{
					this.intro = value;
				}
			}

			[ProtoMember(6)]
			public string Url
			{
				get
				{
					return this.url;
				}
				set
				{
					this.url = value;
				}
			}
		}
	}
}
