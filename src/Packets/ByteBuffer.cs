using System;
using System.IO;
using System.Text;
using ValdaRio.Framework.Utils;

namespace Packets
{
    /// <summary>
    /// Reads and writes the protocol's big-endian fields. A blob is a 16-bit length followed by
    /// its bytes; times are 32-bit Unix seconds; text is UTF-8.
    /// </summary>
    sealed class ByteBuffer
    {
        readonly MemoryStream stream;

        public ByteBuffer() { stream = new MemoryStream(); }

        public ByteBuffer(byte[] data) { data = data ?? new byte[0]; stream = new MemoryStream(data, 0, data.Length, false, true); }

        public uint Position
        {
            get { return (uint)stream.Position; }
            set { stream.Position = value; }
        }

        public uint Length { get { return (uint)stream.Length; } }
        public uint End { get { return Length; } }
        public uint Count { get { return Length; } }
        public uint Remaining { get { return Length > Position ? Length - Position : 0; } }
        public uint AvailableCount { get { return Remaining; } }
        public bool HasRemaining { get { return Remaining > 0; } }
        public bool HasMore { get { return HasRemaining; } }
        public bool HaveMore { get { return HasRemaining; } }
        public bool AvailableBytes { get { return HasRemaining; } }

        /// <summary>
        /// The sequence number of the packet this buffer carries.
        /// </summary>
        public uint Sequence { get; set; }

        public ByteBuffer Write(byte[] value)
        {
            if (value != null) stream.Write(value, 0, value.Length);
            return this;
        }

        public ByteBuffer Write(byte value)
        {
            stream.WriteByte(value);
            return this;
        }

        public ByteBuffer Write(bool value) { return Write((byte)(value ? 1 : 0)); }

        public ByteBuffer Write(ushort value) { return Write((byte)(value >> 8)).Write((byte)value); }

        public ByteBuffer Write(uint value) { return Write((ushort)(value >> 16)).Write((ushort)value); }

        public ByteBuffer Write(DateTime value) { return Write(Util.GetTimestamp(value)); }

        public ByteBuffer WriteUInt8(byte value) { return Write(value); }

        public ByteBuffer WriteUInt16(ushort value) { return Write(value); }

        public ByteBuffer WriteBlob(byte[] value)
        {
            value = value ?? new byte[0];
            return Write((ushort)value.Length).Write(value);
        }

        public ByteBuffer WriteString(string value) { return Write(Encoding.UTF8.GetBytes(value ?? "")); }

        public byte[] ToByteArray() { return stream.ToArray(); }

        public byte ReadByte()
        {
            int b = stream.ReadByte();
            if (b < 0) throw new EndOfStreamException();
            return (byte)b;
        }

        public bool ReadBool() { return ReadByte() != 0; }

        public ushort ReadUInt16() { return (ushort)(ReadByte() << 8 | ReadByte()); }

        public uint ReadUInt32() { return (uint)ReadUInt16() << 16 | ReadUInt16(); }

        public DateTime ReadDateTime() { return Util.GetDateTime((int)ReadUInt32()); }

        /// <summary>
        /// Reads count bytes; when fewer remain, nothing is read and the array is empty.
        /// </summary>
        public byte[] ReadBytesOrEmpty(uint count)
        {
            if (count > Remaining) return new byte[0];
            var data = new byte[count];
            stream.Read(data, 0, (int)count);
            return data;
        }

        public byte[] ReadRemainingBytes() { return ReadBytesOrEmpty(Remaining); }

        public byte[] ReadBlob() { return ReadBytesOrEmpty(ReadUInt16()); }

        /// <summary>
        /// The byte at an absolute position; the read position does not move.
        /// </summary>
        public byte ReadByteAt(uint position) { return stream.GetBuffer()[position]; }

        public string ReadIPAddress() { return Util.FormatIPAddress(ReadBytesOrEmpty(4)); }

        public string ReadString() { return Encoding.UTF8.GetString(ReadBlob()); }

        public string ReadStringOfLength(uint length) { return Encoding.UTF8.GetString(ReadBytesOrEmpty(length)); }

        /// <summary>
        /// Text in the Chinese code page (936), as the older parts of the protocol send it.
        /// </summary>
        public string ReadStringWithEncoding(uint length) { return Encoding.GetEncoding(936).GetString(ReadBytesOrEmpty(length)); }
    }
}
