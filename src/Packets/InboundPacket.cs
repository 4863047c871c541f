/*
 * Turns a received datagram into header fields and a decrypted body, then reads that body as
 * tagged entries that update the current user's login and session state. The three-argument
 * constructor reads the header values, cuts the body out between a fixed-length prefix and a
 * fixed-length tail, and passes it to DecryptPayload, which picks keys by Command. ParseFields
 * stores parts of each entry into CurrentUser or the per-account QQDat store. Several keys that
 * DecryptPayload tries are written by ParseFields, so decrypting a later packet depends on fields
 * stored from earlier ones.
 */
using System;
using ValdaRio.Framework;
using ValdaRio.Framework.Utils;
using System.Net;
using System.Text;

namespace Packets
{
	internal abstract class InboundPacket : Packet
	{
		/// <summary>
		/// Set from the parsing constructor and exposed as OutPacket; nothing in this class reads
		/// it.
		/// </summary>
		private PacketBase outPacket;

		/// <summary>
		/// Holds the decrypted body after parsing, or null when no key decrypted it.
		/// </summary>
		private byte[] data;

		#region 构造函数
		public InboundPacket()
		{
		}

		/// <summary>
		/// Copies the header values and the Data reference, so both packets share one array;
		/// OutPacket and client are not copied.
		/// </summary>
		public InboundPacket(InboundPacket c)
		{
			this.CurrentUser = c.CurrentUser;
			this.Command = c.Command;
			this.DateTime = c.DateTime;
			this.Header = c.Header;
			this.Data = c.Data;
			this.Sequence = c.Sequence;
			this.Source = c.Source;
			this.Tail = c.Tail;
		}

		/// <summary>
		/// Any exception while parsing is caught and logged, so a short or malformed datagram still
		/// yields an object whose fields are set only up to the failing read.
		/// </summary>
		public InboundPacket(QQClient c, PacketBase d, byte[] e)
		{
			try
			{
				this.client = c;
				this.CurrentUser = c.User;
				this.OutPacket = d;
				ByteBuffer buffer = new ByteBuffer(e);
				this.Header = buffer.ReadByte();
				this.Source = buffer.ReadUInt16();
				this.Command = (StatusCode)buffer.ReadUInt16();
				this.Sequence = buffer.ReadUInt16();
				uint num = buffer.ReadUInt32();
				buffer.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(12718));
				// The body runs from the current position to the end, minus the tail; for a
				// 100-byte buffer at position 20 with a tail of t bytes, 80 − t bytes are taken.
				this.Data = buffer.ReadBytesOrEmpty(buffer.Length - buffer.Position - (uint)ConstantPool.GetInt32(12722));
				this.Data = this.DecryptPayload(this.Data);
				// A failed decryption is only logged; Data stays null and the constructor returns
				// normally.
				if (this.Data == null)
				{
					QQLog.Write(StringResolver.GetString(327643), ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(12726)));
				}
			}
			catch (Exception t)
			{
				QQLog.Error(this, t);
			}
		}
		#endregion

		public PacketBase OutPacket
		{
			get
			{ 
			
			
				return this.outPacket; 
			}
			set
			{
				this.outPacket = value;
			}
		}

		public byte[] Data
		{
			get
			{
				return this.data;
			}
			set
			{
				this.data = value;
			}
		}

		public virtual void OnReset()
		{
		}

		/// <summary>
		/// Treats a null result from PacketCipher.Decrypt as failure: some commands fall back to a
		/// second key, and any command not matched below is decrypted with SessionKey.
		/// </summary>
		public virtual byte[] DecryptPayload(byte[] c)
		{
			ushort command = (ushort)this.Command;
			// Commands at or below this bound that match none of the three cases also end at the
			// SessionKey fallback at the bottom.
			if (command <= ConstantPool.GetInt32(12518))
			{
				if (command == ConstantPool.GetInt32(12522))
				{
					byte[] array3 = PacketCipher.Decrypt(c, this.CurrentUser.x00bakey1);
					if (array3 == null)
					{
						array3 = PacketCipher.Decrypt(c, this.CurrentUser.ecdh.DHPrivateKey);
					}
					return array3;
				}
				if (command == ConstantPool.GetInt32(12526))
				{
					return PacketCipher.Decrypt(c, this.CurrentUser.x0836key3);
				}
				if (command == ConstantPool.GetInt32(12530))
				{
					return PacketCipher.Decrypt(c, this.CurrentUser.x0104key1);
				}
			}
			else if (command == ConstantPool.GetInt32(12534))
			{
				return PacketCipher.Decrypt(c, this.CurrentUser.x0825key1);
			}
			else if (command == ConstantPool.GetInt32(12538))
			{
				byte[] result;
				if ((result = PacketCipher.Decrypt(c, this.CurrentUser.x0836key4)) == null)
				{
					result = PacketCipher.Decrypt(c, this.CurrentUser.x0836key3);
				}
				return result;
			}
			else if (command == ConstantPool.GetInt32(12542))
			{
				// Removes up to two layers: the outer layer with the DH private key or else
				// bufTGTGTKey, then an inner layer with bufTGTGTKey, keeping the outer result when
				// the inner attempt fails.
				byte[] array = PacketCipher.Decrypt(c, this.CurrentUser.ecdh.DHPrivateKey);
				if (array == null)
				{
					array = PacketCipher.Decrypt(c, this.CurrentUser.bufTGTGTKey);
				}
				if (array != null)
				{
					byte[] array2 = PacketCipher.Decrypt(array, this.CurrentUser.bufTGTGTKey);
					if (array2 != null)
					{
						array = array2;
					}
				}
				return array;
			}
			return PacketCipher.Decrypt(c, this.CurrentUser.SessionKey);
		}

		/// <summary>
		/// Reads entries until the buffer is empty, each a 16-bit tag followed by a blob. Because
		/// the whole blob is taken from the outer buffer first, a handler that reads only part of
		/// its field, or none of it, leaves the loop aligned on the next tag.
		/// </summary>
		public virtual void ParseFields(ByteBuffer c)
		{
			while (c.HasRemaining)
			{
				ushort num = c.ReadUInt16();
				byte[] array = c.ReadBlob();
				ByteBuffer field = new ByteBuffer(array);
				if (num <= ConstantPool.GetInt32(12546))
				{
					if (num <= ConstantPool.GetInt32(12550))
					{
						if (num == ConstantPool.GetInt32(12554))
						{
							this.CurrentUser.bufTGTGT = field.ToByteArray();
							byte[] decrypted = PacketCipher.Decrypt(this.CurrentUser.bufTGTGT, this.CurrentUser.md5_2);
							// Copies the trailing bytes of the decrypted value into the existing
							// bufTGTGTKey array, so that array must already be large enough or
							// Array.Copy throws; shorter results are ignored.
							if (decrypted != null && (int)ByteArrayLength.GetLength(decrypted) >= ConstantPool.GetInt32(12618))
							{
								Array.Copy(decrypted, (int)ByteArrayLength.GetLength(decrypted) - ConstantPool.GetInt32(12618), this.CurrentUser.bufTGTGTKey, ConstantPool.GetInt32(12622), ConstantPool.GetInt32(12626));
							}
							continue;
						}
						// Offsets from the base tag: 0 is the base itself, 2 and 3 are base+2 and
						// base+3, and offset 1 or anything else is logged as unknown.
						switch (num - ConstantPool.GetInt32(12558))
						{
						case 0:
						{
							byte[] messageHeader = field.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(12694));
							this.CurrentUser.LoginMessage = Encoding.UTF8.GetString(field.ReadBlob());
							break;
						}
						case 2:
						{
							byte[] addressHeader = field.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(12614));
							this.CurrentUser.ipAddress = IPAddress.Parse(field.ReadIPAddress());
							break;
						}
						case 3:
							break;
						default:
							this.LogUnknownField(field);
							break;
						}
						continue;
					}
					if (num == ConstantPool.GetInt32(12562))
					{
						continue;
					}
					if (num == ConstantPool.GetInt32(12566))
					{
						field.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(12598));
						this.CurrentUser.ServerTime = field.ReadDateTime();
						// LoginTime starts equal to the server time; a later entry at offset 7 of
						// the second switch can overwrite it.
						this.CurrentUser.LoginTime = this.CurrentUser.ServerTime;
						this.CurrentUser.ClientIP = field.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(12602));
						this.CurrentUser.Port = field.ReadUInt16();
						field.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(12606));
						continue;
					}
					if (num == ConstantPool.GetInt32(12570))
					{
						// Replaces the whole key array, whereas the earlier tag only fills its
						// tail.
						this.CurrentUser.bufTGTGTKey = field.ToByteArray();
						continue;
					}
					this.LogUnknownField(field);
					continue;
				}
				if (num <= ConstantPool.GetInt32(12574))
				{
					if (num == ConstantPool.GetInt32(12578))
					{
						this.CurrentUser.x0836x30 = field.ReadBlob();
						continue;
					}
					if (num == ConstantPool.GetInt32(12582))
					{
						this.CurrentUser.x0836token8 = field.ToByteArray();
						continue;
					}
					this.LogUnknownField(field);
					continue;
				}
				// The difference is an int, so it can be negative; negative values and offsets
				// past 21 reach the default branch, which checks two more tags.
				switch (num - ConstantPool.GetInt32(12586))
				{
				case 0:
				{
					ushort first = field.ReadUInt16();
					ushort second = field.ReadUInt16();
					byte[] messageHeader = field.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(12682));
					this.CurrentUser.LoginMessage = Encoding.UTF8.GetString(field.ReadBlob());
					break;
				}
				case 2:
					// Stores the raw blob as read, not the wrapped field.
					this.CurrentUser.x0836token2 = array;
					break;
				case 3:
				{
					// _0103 is overwritten and saved on every occurrence of this tag.
					QQDat qqdat = QQDat.Get(this.CurrentUser.QQ);
					qqdat._0103 = array;
					qqdat.Save();
					break;
				}
				case 4:
				{
					ushort first = field.ReadUInt16();
					ushort second = field.ReadUInt16();
					byte[] prefix = field.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(12678));
					this.CurrentUser.x0836token6 = field.ReadBlob();
					byte[] content = field.ReadBlob();
					// Saves the image under the account number; VerifySession, read after it, is
					// kept on the user.
					Util.SaveCaptchaImage(this.CurrentUser.QQ, content);
					ushort third = field.ReadUInt16();
					this.CurrentUser.VerifySession = field.ReadBlob();
					break;
				}
				case 5:
				{
					QQDat qqdat = QQDat.Get(this.CurrentUser.QQ);
					byte[] prefix = field.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(12698));
					ByteBuffer firstPart = new ByteBuffer(field.ReadBlob());
					byte[] firstHeader = firstPart.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(12702));
					// Both stored parts are written only when empty, so later packets never
					// replace them, though Save runs each time.
					if (qqdat._0105_1 == null)
					{
						qqdat._0105_1 = firstPart.ReadRemainingBytes();
					}
					ByteBuffer secondPart = new ByteBuffer(field.ReadBlob());
					byte[] secondHeader = secondPart.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(12706));
					if (qqdat._0105_2 == null)
					{
						qqdat._0105_2 = secondPart.ReadRemainingBytes();
					}
					qqdat.Save();
					break;
				}
				case 7:
				{
					byte[] prefix = field.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(12646));
					byte[] bufSigClientAddr = field.ReadBlob();
					// DecryptPayload tries x0836key4 first, with x0836key3 as its fallback, for
					// one command.
					this.CurrentUser.x0836key4 = field.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(12650));
					this.CurrentUser.x88 = field.ReadBlob();
					// x88 is kept whole and also parsed here; the timestamp inside overwrites
					// LoginTime.
					ByteBuffer inner = new ByteBuffer(this.CurrentUser.x88);
					byte[] innerPrefix = inner.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(12654));
					this.CurrentUser.LoginTime = inner.ReadDateTime();
					this.CurrentUser.ClientIP = inner.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(12658));
					byte[] innerMiddle = inner.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(12662));
					this.CurrentUser.bufTGT = inner.ReadBlob();
					this.CurrentUser.x0836key5 = field.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(12666));
					this.CurrentUser.x0836token5 = field.ReadBlob();
					byte[] extra = field.ReadBlob();
					byte[] trailer = field.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(12670));
					break;
				}
				case 8:
				{
					byte[] prefix = field.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(12674));
					byte b = field.ReadByte();
					// The length is one byte, so the nickname is at most 255 UTF-8 bytes.
					this.CurrentUser.NickName = Encoding.UTF8.GetString(field.ReadBytesOrEmpty(b));
					break;
				}
				case 9:
				{
					byte[] prefix = field.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(12630));
					this.CurrentUser.x0836key3 = field.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(12634));
					this.CurrentUser.x0836token2 = field.ReadBlob();
					this.CurrentUser.x0836x20 = field.ReadBlob();
					// The extra blob is read only when the 16-bit count exceeds the bound; the
					// flag byte before it is consumed and dropped.
					if (field.ReadUInt16() > ConstantPool.GetInt32(12638))
					{
						byte flag = field.ReadByte();
						this.CurrentUser.x0836x20_1 = field.ReadBlob();
					}
					break;
				}
				case 12:
				{
					ushort num14 = field.ReadUInt16();
					// SessionKey becomes the default key for every command DecryptPayload does not
					// list.
					this.CurrentUser.SessionKey = field.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(12686));
					uint num15 = field.ReadUInt32();
					string ipAddress = field.ReadIPAddress();
					ushort num16 = field.ReadUInt16();
					System.DateTime date = field.ReadDateTime();
					break;
				}
				case 14:
				{
					byte[] serverProtocolVersionDate = field.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(12690));
					byte[] encryptKey = field.ReadBlob();
					this.CurrentUser.ClientKey = field.ReadBlob();
					break;
				}
				case 16:
				{
					byte[] prefix = field.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(12642));
					this.CurrentUser.bufSigPic = field.ReadBlob();
					break;
				}
				case 18:
					// Keeps the whole field, unlike the blob read at offset 7, which is discarded.
					this.CurrentUser.bufSigClientAddr = field.ToByteArray();
					break;
				case 21:
					this.CurrentUser.bufPacketMD5 = field.ReadBlob();
					break;
				case 1:
				case 6:
				case 10:
				case 11:
				case 13:
				case 15:
				case 17:
				case 19:
				case 20:
					this.LogUnknownField(field);
					break;
				default:
					if (num == ConstantPool.GetInt32(12590))
					{
						break;
					}
					if (num == ConstantPool.GetInt32(12594))
					{
						byte[] skipped = field.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(12610));
						break;
					}
					this.LogUnknownField(field);
					break;
				}
			}
		}

		/// <summary>
		/// Writes the unhandled field buffer into the log, placed in a slot of a newly created
		/// argument array.
		/// </summary>
		private void LogUnknownField(ByteBuffer field)
		{
			string text = StringResolver.GetString(327624);
			object[] args = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(12710));
			args[ConstantPool.GetInt32(12714)] = field;
			QQLog.Write(text, args);
		}
	}
}
