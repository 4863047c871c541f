/*
 * Builds the request bytes for a client-status packet, and declares two protobuf contracts for the
 * same message. A caller sets AccountNumber and then calls BuildHeader and BuildPayload, which
 * write fixed bytes through ByteBuffer. All sizes, indexes and byte values come from ConstantPool
 * keys. EncodeAccountNumber turns the account number into digit groups, formats them as text and
 * converts that text to bytes. BuildPayload wraps those bytes in length bytes and fixed prefix and
 * suffix arrays.
 */
namespace Packets
{
	internal sealed class ClientStatusRequest : PacketBase
	{
		/// <summary>
		/// Protobuf message with tags 1, 2 and 4, each marked IsRequired. Tag 3 is not declared, so
		/// the serializer writes nothing for it.
		/// </summary>
		[global::ProtoBuf.ProtoContractAttribute()]
		internal sealed class ClientStatus
		{
			private uint accountNumber;

			[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
			public uint QQ
			{
				get
				{
					return this.accountNumber;
				}
				set
				{
					this.accountNumber = value;
				}
			}

			private uint sendTime;

			[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true)]
			public uint time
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

			private uint unknown;

			[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true)]
			public uint Unknown
			{
				get
				{
					return this.unknown;
				}
				set
				{
					this.unknown = value;
				}
			}
		}

		/// <summary>
		/// Wrapper message that holds a ClientStatus under tag 1. Tag 1 has no IsRequired, so a
		/// null status is left out of the output.
		/// </summary>
		[global::ProtoBuf.ProtoContractAttribute()]
		internal sealed class ClientStatusEnvelope
		{
			private ClientStatusRequest.ClientStatus status;

			[global::ProtoBuf.ProtoMemberAttribute(1)]
			public ClientStatusRequest.ClientStatus _1
			{
				get
				{
					return this.status;
				}
				set
				{
					this.status = value;
				}
			}
		}

		private uint accountNumber;

		/// <summary>
		/// Held as a DateTime, while the protobuf ClientStatus stores its time as a uint.
		/// </summary>
		private global::System.DateTime sendTime;

		/// <summary>
		/// The packet's status code comes from a pool integer cast to ushort, so only its low 16
		/// bits reach the base class.
		/// </summary>
		public ClientStatusRequest(global::ValdaRio.Framework.QQClient client) : base ( client, (StatusCode)(ushort)ConstantPool.GetInt32(16756) ) { }

		public uint AccountNumber
		{
			get
			{
				return this.accountNumber;
			}
			set
			{
				this.accountNumber = value;
			}
		}

		public global::System.DateTime SendTime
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

		/// <summary>
		/// Output order: prefix, a length byte, marker, a second length byte, a single fixed byte,
		/// the encoded account, then the suffix.
		/// </summary>
		public override byte[] BuildPayload()
		{
			// Encoding runs first because the encoded length feeds both length bytes below.
			byte[] encoded = EncodeAccountNumber( AccountNumber );
			ByteBuffer buffer = new ByteBuffer( );
			byte[] prefix = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(16448));
			prefix[ConstantPool.GetInt32(16452)] = (byte)ConstantPool.GetInt32(16456);
			buffer.Write( prefix );
			// The pool constant plus the encoded length is cast to byte, so only the low 8 bits of
			// the sum are written.
			buffer.Write( (byte)(ConstantPool.GetInt32(16460)
			+(int)ByteArrayLength.GetLength(encoded)) );
			byte[] marker = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(16464));
			// Fills the marker array from pool entries read from key 16468 onward.
			ConstantPool.FillArray( marker, 16468 );
			buffer.Write( marker );
			buffer.Write( (byte)(ConstantPool.GetInt32(16477)
			+(int)ByteArrayLength.GetLength(encoded)) );
			buffer.Write( (byte)ConstantPool.GetInt32(16481) );
			buffer.Write( encoded );
			byte[] suffix = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(16485));
			ConstantPool.FillArray( suffix, 16489 );
			buffer.Write( suffix );
			return buffer.ToByteArray();
		}

		/// <summary>
		/// Writes a mostly default array with one byte set, then the two TransferConstants values
		/// and two pool integers written as uint.
		/// </summary>
		public override byte[] BuildHeader()
		{
			ByteBuffer buffer = new ByteBuffer( );
			byte[] head = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(16496));
			head[ConstantPool.GetInt32(16500)] = (byte)ConstantPool.GetInt32(16504);
			// Each Write returns the same buffer, so the chain keeps the field order as written.
			return buffer.Write( head ).Write( TransferConstants.ResultMask ).Write( TransferConstants.MaxChunkSize ).Write( (uint)ConstantPool.GetInt32(16508) ).Write( (uint)ConstantPool.GetInt32(16512) ).ToByteArray( );
		}

		/// <summary>
		/// Splits the value into groups by repeated division and remainder, formats each group as
		/// text, joins the texts and converts them to bytes.
		/// </summary>
		private byte[] EncodeAccountNumber(uint value)
		{
			uint[] digits = UIntArrayFactory.CreateArray(ConstantPool.GetInt32(16516));
			// The starting group count comes from the pool, so the "groups == 0" checks below
			// depend on what that entry holds.
			int groups = ConstantPool.GetInt32(16520);
			if ( value >= (uint)ConstantPool.GetInt32(16524) ) {
				digits[ConstantPool.GetInt32(16528)] = value / (uint)ConstantPool.GetInt32(16532);
				value %= (uint)ConstantPool.GetInt32(16536);
				groups = ConstantPool.GetInt32(16540);
			}
			// Later branches change groups only while it is still zero, so the first branch that
			// fires decides the group count.
			if ( value >= (uint)ConstantPool.GetInt32(16544) ) {
				digits[ConstantPool.GetInt32(16548)] = value / (uint)ConstantPool.GetInt32(16552);
				value %= (uint)ConstantPool.GetInt32(16556);
				if ( groups == 0 ) {
					groups = ConstantPool.GetInt32(16560);
				}
			}
			if ( value >= (uint)ConstantPool.GetInt32(16564) ) {
				digits[ConstantPool.GetInt32(16568)] = value / (uint)ConstantPool.GetInt32(16572);
				value %= (uint)ConstantPool.GetInt32(16576);
				if ( groups == 0 ) {
					groups = ConstantPool.GetInt32(16580);
				}
			}
			// This branch stores both the quotient and the remainder and leaves value unchanged.
			if ( value >= (uint)ConstantPool.GetInt32(16584) ) {
				digits[ConstantPool.GetInt32(16588)] = value / (uint)ConstantPool.GetInt32(16592);
				digits[ConstantPool.GetInt32(16596)] = value % (uint)ConstantPool.GetInt32(16600);
				if ( groups == 0 ) {
					groups = ConstantPool.GetInt32(16604);
				}
			}
			// The lowest group is always stored, even when no branch above fired.
			digits[ConstantPool.GetInt32(16608)] = value % (uint)ConstantPool.GetInt32(16612);
			// The group count picks one of four layouts with five, four, three or two parts. Every
			// part except the last adds a pool offset to its digit, and all parts use the same
			// resolved format string.
			if ( groups == ConstantPool.GetInt32(16616) ) {
				string[] parts = StringArrayCreator.CreateArray(ConstantPool.GetInt32(16620));
				parts[ConstantPool.GetInt32(16624)] = (digits[ConstantPool.GetInt32(16628)]
				+(uint)ConstantPool.GetInt32(16632)).ToString( StringResolver.GetString(55376) );
				parts[ConstantPool.GetInt32(16636)] = (digits[ConstantPool.GetInt32(16640)]
				+(uint)ConstantPool.GetInt32(16644)).ToString( StringResolver.GetString(55376) );
				parts[ConstantPool.GetInt32(16648)] = (digits[ConstantPool.GetInt32(16652)]
				+(uint)ConstantPool.GetInt32(16656)).ToString( StringResolver.GetString(55376) );
				parts[ConstantPool.GetInt32(16660)] = (digits[ConstantPool.GetInt32(16664)]
				+(uint)ConstantPool.GetInt32(16668)).ToString( StringResolver.GetString(55376) );
				parts[ConstantPool.GetInt32(16672)] = digits[ConstantPool.GetInt32(16676)].ToString( StringResolver.GetString(55376) );
				// The array concatenator joins all five parts in index order before the text is
				// converted to bytes.
				return global::ValdaRio.Framework.Utils.Util.ToBytes( StringArrayConcatenator.Concat(parts) );
			} else 			if ( groups == ConstantPool.GetInt32(16680) ) {
				return global::ValdaRio.Framework.Utils.Util.ToBytes( StringConcat4.Concat( (digits[ConstantPool.GetInt32(16684)]
				+(uint)ConstantPool.GetInt32(16688)).ToString( StringResolver.GetString(55376) ), (digits[ConstantPool.GetInt32(16692)]
				+(uint)ConstantPool.GetInt32(16696)).ToString( StringResolver.GetString(55376) ), (digits[ConstantPool.GetInt32(16700)]
				+(uint)ConstantPool.GetInt32(16704)).ToString( StringResolver.GetString(55376) ), digits[ConstantPool.GetInt32(16708)].ToString( StringResolver.GetString(55376) ) ) );
			} else 			if ( groups == ConstantPool.GetInt32(16712) ) {
				return global::ValdaRio.Framework.Utils.Util.ToBytes( StringConcatenator.Concatenate( (digits[ConstantPool.GetInt32(16716)]
				+(uint)ConstantPool.GetInt32(16720)).ToString( StringResolver.GetString(55376) ), (digits[ConstantPool.GetInt32(16724)]
				+(uint)ConstantPool.GetInt32(16728)).ToString( StringResolver.GetString(55376) ), digits[ConstantPool.GetInt32(16732)].ToString( StringResolver.GetString(55376) ) ) );
			} else 			if ( groups == ConstantPool.GetInt32(16736) ) {
				return global::ValdaRio.Framework.Utils.Util.ToBytes( StringConcat2.Concat( (digits[ConstantPool.GetInt32(16740)]
				+(uint)ConstantPool.GetInt32(16744)).ToString( StringResolver.GetString(55376) ), digits[ConstantPool.GetInt32(16748)].ToString( StringResolver.GetString(55376) ) ) );
			}
			// Reached when groups matches none of the four counts. It returns a new array whose
			// length comes from the pool.
			return ByteArrayFactory.CreateArray(ConstantPool.GetInt32(16752));
		}
	}
}
