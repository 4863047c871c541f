/*
 * Builds and parses three packet bodies: a token request, its one-byte reply, and a status-change
 * request. Each request passes its command code to the PacketBase constructor and writes its
 * properties into a ByteBuffer in BuildPayload, while the reply decodes Data in OnReset. The
 * status request draws from one static sequence counter shared by all its instances.
 */
using System.Text;

namespace Packets
{
    internal sealed class TokenRequest : PacketBase
    {
        public TokenRequest(ValdaRio.Framework.QQClient client)
            : base(client, (StatusCode)(ushort)ConstantPool.GetInt32(14127))
        {
        }

        public byte[] Token { get; set; }

        public string QQ { get; set; }

        public override byte[] BuildPayload()
        {
            ByteBuffer buffer = new ByteBuffer();
            // The length prefix is a single byte, so it matches the token length only while that
            // length fits in one byte.
            buffer.Write((byte)ByteArrayLength.GetLength(Token));
            buffer.Write(Token);
            // QQ has no length prefix, so it runs to the end of the payload; a null QQ makes
            // GetBytes throw.
            buffer.Write(Encoding.UTF8.GetBytes(QQ));
            return buffer.ToByteArray();
        }
    }

    internal sealed class TokenResponse : InboundPacket
    {
        public TokenResponse(ValdaRio.Framework.QQClient client, PacketBase request, byte[] data)
            : base(client, request, data)
        {
        }

        public RecordKind ReplyCode { get; set; }

        public override void OnReset()
        {
            ByteBuffer buffer = new ByteBuffer(Data);
            // Only the first byte of Data is read; any later bytes are ignored.
            ReplyCode = (RecordKind)buffer.ReadByte();
        }
    }

    internal sealed class StatusRequest : PacketBase
    {
        /// <summary>
        /// Static, so every StatusRequest in the process advances the same counter.
        /// </summary>
        private static ushort sequence = (ushort)ConstantPool.GetInt32(14193);

        public StatusRequest(ValdaRio.Framework.QQClient client)
            : base(client, (StatusCode)(ushort)ConstantPool.GetInt32(14189))
        {
        }

        public ValdaRio.Framework.QQStatus QQStatus { get; set; }

        public string StatusInfo { get; set; }

        public override byte[] BuildPayload()
        {
            ByteBuffer buffer = new ByteBuffer();
            buffer.Write((byte)QQStatus);
            // Null, empty or whitespace-only text sends the status byte plus fixed padding, with
            // no sequence number or text.
            if (string.IsNullOrWhiteSpace(StatusInfo))
            {
                byte[] padding = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(14131));
                ConstantPool.FillArray(padding, 14135);
                buffer.Write(padding);
            }
            else
            {
                // Once the counter reaches the limit it is reset before use, so it cycles instead
                // of growing.
                if (sequence >= ConstantPool.GetInt32(14153))
                {
                    sequence = (ushort)ConstantPool.GetInt32(14157);
                }
                // The value taken before the increment is the one written.
                ushort current = sequence;
                sequence = (ushort)(current + ConstantPool.GetInt32(14161));
                buffer.WriteUInt16(current);

                byte[] header = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(14165));
                header[ConstantPool.GetInt32(14169)] = (byte)ConstantPool.GetInt32(14173);
                buffer.Write(header);

                byte[] info = Encoding.UTF8.GetBytes(StatusInfo);
                buffer.WriteBlob(info);

                byte[] trailer = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(14177));
                ConstantPool.FillArray(trailer, 14181);
                buffer.Write(trailer);
            }
            return buffer.ToByteArray();
        }
    }
}
