using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using ValdaRio.Framework;
using ValdaRio.Framework.Utils;

namespace Packets
{
	internal sealed class StringListResponse : InboundPacket
	{
		private List<string> result;

		public StringListResponse(ValdaRio.Framework.QQClient c, PacketBase d, byte[] e) : base(c, d, e)
		{
		}

		public List<string> Result
		{
			get
			{
				return result;
			}
			set
			{
				result = value;
			}
		}

		/// <summary>
		/// A service type byte, skipped bytes and an unused 16-bit length come first; UTF-8 blobs
		/// are then read until the buffer is empty, and every string is added to Result.
		/// </summary>
		public override void OnReset()
		{
			var buf2 = new ByteBuffer(Data);
			var serviceType = buf2.ReadByte();
			buf2.ReadBytesOrEmpty((uint)ConstantPool.GetInt32(15827));

			var length = buf2.ReadUInt16();
			var table = new Hashtable();
			Result = new List<string>();
			while (buf2.HasRemaining)
			{
				var entry = Encoding.UTF8.GetString(buf2.ReadBlob());
				Result.Add(entry);
                // Each string is split into a key and a value; only splits with the expected part
                // count are kept, and the first occurrence of a key wins over later duplicates.
                var pair = entry.Split(StringResolver.GetString(32262).ToCharArray(), ConstantPool.GetInt32(15831), (StringSplitOptions)ConstantPool.GetInt32(15835));
				if (pair != null)
				{
                    if (StringArrayLength.GetLength(pair) == ConstantPool.GetInt32(15839))
					{
                        if (!table.ContainsKey(pair[ConstantPool.GetInt32(15843)]))
						{
							table.Add(pair[ConstantPool.GetInt32(15847)], pair[ConstantPool.GetInt32(15851)]);
						}
					}
				}
			}
			// VerifyMessage joins looked-up values with the same resolved separator string between
			// them; a key missing from the table gives null, which string.Concat treats as empty.
			object[] parts = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(15855));
			parts[ConstantPool.GetInt32(15859)] = ObjectAsString.TryCast(table[StringResolver.GetString(29692)]);
			parts[ConstantPool.GetInt32(15863)] = StringResolver.GetString(33418);
			parts[ConstantPool.GetInt32(15867)] = table[StringResolver.GetString(327925)];
			parts[ConstantPool.GetInt32(15871)] = StringResolver.GetString(33418);
			parts[ConstantPool.GetInt32(15875)] = table[StringResolver.GetString(327934)];
			parts[ConstantPool.GetInt32(15879)] = StringResolver.GetString(33418);
			parts[ConstantPool.GetInt32(15883)] = table[StringResolver.GetString(327943)];
			CurrentUser.VerifyMessage = string.Concat(parts);
		}
	}
}
