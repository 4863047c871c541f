/*
 * Parses the server's reply to a media upload request, posts the file's bytes over HTTP to one of
 * the addresses in the reply, and builds a binary confirmation packet that is stored in RetCode.
 * OnReset reads a fixed header from Data, then reads a protobuf body whose length the header
 * gives, and deserializes it into UploadResponse and its nested types. The outgoing request, taken
 * from OutPacket, supplies the file bytes, name, size, dimensions, hash and id. SubCmd picks which
 * branch runs: one reads Target and writes index, address, port, size and dimension fields, while
 * the other reads AltTarget and writes a shorter record.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using ProtoBuf;
using ValdaRio.Framework;
using ValdaRio.Framework.Utils;

namespace Packets
{
    /// <summary>
    /// OnReset reads Data, OutPacket and client without setting them here, so they must already
    /// hold the reply bytes, the matching request and the logged-in client.
    /// </summary>
    internal sealed class FileUploadHandler : InboundPacket
    {
        public FileUploadHandler(QQClient c, PacketBase d, byte[] Data)
            : base(c, d, Data)
        { }
        /// <summary>
        /// Set from the single byte that follows the header block. It is compared with two
        /// constants to choose a branch.
        /// </summary>
        private byte _SubCmd;
        public byte SubCmd
        {
            get { return _SubCmd; }
            set { _SubCmd = value; }
        }
        /// <summary>
        /// Stays unset unless one branch reaches its end. If SubCmd matches neither constant, it is
        /// left as it was before OnReset ran.
        /// </summary>
        private byte[] _RetCode;
        public byte[] RetCode
        {
            get { return _RetCode; }
            set { _RetCode = value; }
        }
        /// <summary>
        /// Only field numbers 1, 2, 3 and 5 are mapped, so any other field in the body is skipped
        /// when deserializing. The first branch reads only Target, and the second reads only
        /// AltTarget.
        /// </summary>
        [ProtoContract]
        internal sealed class UploadResponse
        {
            [ProtoMember(1)]
            public UInt32 Sequence { get; set; }
            [ProtoMember(2)]
            public UInt32 Checksum { get; set; }
            [ProtoMember(3)]
            public UploadTarget Target { get; set; }
            [ProtoMember(5)]
            public AltUploadTarget AltTarget { get; set; }
        }
        [ProtoContract]
        internal sealed class UploadTarget
        {
            [ProtoMember(1)]
            public Int32 Mode { get; set; }
            [ProtoMember(2)]
            public Int32 Priority { get; set; }
            [ProtoMember(4)]
            public Boolean Exists { get; set; }
            [ProtoMember(5)]
            public FileDescriptor File { get; set; }
            /// <summary>
            /// Each entry is passed to IPAddress(long) for the upload URL, and the confirmation
            /// stores one entry cast to UInt32, which keeps the low 32 bits.
            /// </summary>
            [ProtoMember(6)]
            public Int64[] ip { get; set; }
            /// <summary>
            /// Read at one constant index when the confirmation is built. The upload loop walks ip
            /// alone and does not index this array.
            /// </summary>
            [ProtoMember(7)]
            public Int32[] port { get; set; }
            [ProtoMember(8)]
            public Byte[] token { get; set; }
            [ProtoMember(9)]
            public UInt32 FileIndex { get; set; }
            [ProtoMember(10)]
            public UInt32 BlockOffset { get; set; }
            [ProtoMember(11)]
            public UInt32 BlockSize { get; set; }
            [ProtoMember(12)]
            public UInt32 Retries { get; set; }
        }
        [ProtoContract]
        internal sealed class AltUploadTarget
        {
            [ProtoMember(4)]
            public Boolean Exists { get; set; }
            [ProtoMember(5)]
            public Int64[] ip { get; set; }
            [ProtoMember(6)]
            public Int32[] port { get; set; }
            [ProtoMember(7)]
            public Byte[] token { get; set; }
            [ProtoMember(8)]
            public Int32 FileIndex { get; set; }
            [ProtoMember(11)]
            public String Name { get; set; }
        }
        [ProtoContract]
        internal sealed class FileDescriptor
        {
            [ProtoMember(1)]
            public Byte[] md5 { get; set; }
            [ProtoMember(2)]
            public UInt32 Checksum { get; set; }
            [ProtoMember(3)]
            public UInt32 size { get; set; }
            [ProtoMember(4)]
            public Int32 width { get; set; }
            [ProtoMember(5)]
            public Int32 height { get; set; }
        }
        /// <summary>
        /// Reads the reply, tries the upload, then builds the confirmation. An upload that fails at
        /// every address is only written to the console, and the confirmation is still built.
        /// </summary>
        public override void OnReset()
        {
            // c is the request this reply answers, and it supplies every file-specific value used
            // below.
            MediaUploadRequest c = MediaUploadRequestCaster.SafeCast(OutPacket);
            // binaryPacket collects the outgoing confirmation, while binaryPacket2 is a read
            // cursor over the raw reply.
            ByteBuffer binaryPacket = new ByteBuffer();
            ByteBuffer binaryPacket2 = new ByteBuffer(Data);
            // Reading this value moves the cursor, so bodyLength comes from the second UInt32.
            UInt32 num1 = binaryPacket2.ReadUInt32();
            UInt32 bodyLength = binaryPacket2.ReadUInt32();
            // Skips a block of constant length so that the cursor lands on the SubCmd byte.
            Byte[] buffer = binaryPacket2.ReadBytesOrEmpty((UInt32)ConstantPool.GetInt32(17013));
            this.SubCmd = binaryPacket2.ReadByte();
            Byte[] proto = binaryPacket2.ReadBytesOrEmpty(bodyLength);
            // The protobuf body is exactly the bodyLength bytes read above. If it cannot be parsed into
            // a reply, RetCode is left unset and no confirmation is built.
            UploadResponse response = Serializer.Deserialize<UploadResponse>(new MemoryStream(proto));
            if (response == null) return;
            String UrlPath;
            HttpWebClient webClient;
            if (SubCmd == ConstantPool.GetInt32(17017))
            {
                // The upload is attempted only when the reply says the file is not stored yet and
                // a token came back. Otherwise control goes straight to the confirmation.
                if (!response.Target.Exists && response.Target.token != null)
                {
                    String strToken = Util.ToHex(response.Target.token, "", StringResolver.GetString(47360));
                    // Tries addresses in order. The first upload that completes ends the loop
                    // through the break, and an exception moves on to the next address.
                    for (int i = ConstantPool.GetInt32(17021); i < response.Target.ip.LongLength; i += ConstantPool.GetInt32(17053))
                    {
                        try
                        {
                            String strURI = StringResolver.GetString(328218);
                            // Format arguments are placed by constant indexes, so their positions
                            // must match the placeholders in the template from the resolver.
                            object[] obj = new object[ConstantPool.GetInt32(17025)];
                            obj[ConstantPool.GetInt32(17029)] = new IPAddress(response.Target.ip[i]);
                            obj[ConstantPool.GetInt32(17033)] = strToken.ToUpper();
                            obj[ConstantPool.GetInt32(17037)] = c.Size;
                            obj[ConstantPool.GetInt32(17041)] = client.User.QQ;
                            obj[ConstantPool.GetInt32(17045)] = c.ExternalId;
                            UrlPath = String.Format(strURI, obj);
                            // A new client is created and disposed on each attempt, so a failed
                            // connection is not reused for the next address.
                            using (webClient = new HttpWebClient())
                            {
                                webClient.Timeout = ConstantPool.GetInt32(17049);
                                webClient.Headers.Add(StringResolver.GetString(328444), StringResolver.GetString(328465));
                                webClient.UploadData(new Uri(UrlPath), StringResolver.GetString(33224), c.FileData);
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                            continue;
                        }
                        break;
                    }
                }
                // Each field is written as a byte, a 16-bit number and then a value, in a fixed
                // order. The write order and the integer widths fully determine the bytes in
                // RetCode.
                binaryPacket.WriteUInt8((Byte)ConstantPool.GetInt32(17057));
                binaryPacket.Write((UInt16)ConstantPool.GetInt32(17061));
                binaryPacket.WriteUInt8((Byte)ConstantPool.GetInt32(17065));
                binaryPacket.WriteBlob(Encoding.UTF8.GetBytes(c.FileName));
                binaryPacket.WriteUInt8((Byte)ConstantPool.GetInt32(17069));
                binaryPacket.WriteUInt16((UInt16)ConstantPool.GetInt32(17073));
                binaryPacket.Write(response.Target.FileIndex);
                binaryPacket.WriteUInt8((Byte)ConstantPool.GetInt32(17077));
                binaryPacket.WriteUInt16((UInt16)ConstantPool.GetInt32(17081));
                // The cast keeps the low 32 bits. For example, 0x1_0A00_0001 is written as
                // 0x0A00_0001.
                binaryPacket.Write((UInt32)response.Target.ip[ConstantPool.GetInt32(17085)]);
                binaryPacket.WriteUInt8((Byte)ConstantPool.GetInt32(17089));
                binaryPacket.WriteUInt16((UInt16)ConstantPool.GetInt32(17093));
                binaryPacket.Write((UInt32)response.Target.port[ConstantPool.GetInt32(17097)]);
                // A run of constant length is allocated and filled from the constant pool starting
                // at the given key. The same pattern produces marker2 and marker3.
                Byte[] marker1 = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(17101));
                ConstantPool.FillArray(marker1, 17105);
                binaryPacket.Write(marker1);
                binaryPacket.WriteUInt8((Byte)ConstantPool.GetInt32(17127));
                binaryPacket.WriteUInt16((UInt16)ConstantPool.GetInt32(17131));
                // The width and height are cast to UInt32, so a negative value is written as its
                // two's-complement bit pattern.
                binaryPacket.Write((UInt32)c.width);
                binaryPacket.WriteUInt8((Byte)ConstantPool.GetInt32(17135));
                binaryPacket.WriteUInt16((UInt16)ConstantPool.GetInt32(17139));
                binaryPacket.Write((UInt32)c.height);
                binaryPacket.WriteUInt8((Byte)ConstantPool.GetInt32(17143));
                binaryPacket.WriteUInt16((UInt16)ConstantPool.GetInt32(17147));
                binaryPacket.Write(c.Size);
                // The inner record is built in its own buffer so it can be written whole as a
                // single blob once complete.
                ByteBuffer binaryPacket3 = new ByteBuffer();
                Byte[] marker2 = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(17151));
                ConstantPool.FillArray(marker2, 17155);
                binaryPacket3.Write(marker2);
                UInt32 fileIndex = response.Target.FileIndex;
                // The file index and, below, the address are written as text using the same format
                // string, not as binary integers.
                binaryPacket3.WriteString(fileIndex.ToString(StringResolver.GetString(325711)));
                UInt32 address = (UInt32)(response.Target.ip[ConstantPool.GetInt32(17165)]);
                binaryPacket3.WriteString(address.ToString(StringResolver.GetString(325711)));
                Byte[] marker3 = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(17169));
                ConstantPool.FillArray(marker3, 17173);
                binaryPacket3.Write(marker3);
                binaryPacket3.Write(Encoding.UTF8.GetBytes(c.FileName));
                binaryPacket3.WriteUInt8((Byte)ConstantPool.GetInt32(17198));
                binaryPacket.WriteUInt8((Byte)ConstantPool.GetInt32(17202));
                binaryPacket.WriteBlob(binaryPacket3.ToByteArray());
                binaryPacket.Sequence = (UInt32)ConstantPool.GetInt32(17206);
                // This value is computed from Count after every other write, so it must remain the
                // last write. For example, a Count of 120 minus a constant of 3 writes 117.
                binaryPacket.WriteUInt16((UInt16)((int)binaryPacket.Count - ConstantPool.GetInt32(17210)));
                // The return stops here so the second SubCmd test is never reached once this
                // branch has produced RetCode.
                RetCode = binaryPacket.ToByteArray();
                return;
            }
            if (SubCmd == ConstantPool.GetInt32(17214))
            {
                // Unlike the first branch, no Exists flag is checked, so any token triggers an
                // upload attempt.
                if (response.AltTarget.token != null)
                {
                    String strToken = Util.ToHex(response.AltTarget.token, "", StringResolver.GetString(47360));
                    for (int i = ConstantPool.GetInt32(17218); i < response.AltTarget.ip.LongLength; i += ConstantPool.GetInt32(17246))
                    {
                        try
                        {
                            String strURI = StringResolver.GetString(328482);
                            object[] obj = new object[ConstantPool.GetInt32(17222)];
                            obj[ConstantPool.GetInt32(17226)] = new IPAddress(response.AltTarget.ip[i]);
                            obj[ConstantPool.GetInt32(17230)] = strToken.ToUpper();
                            obj[ConstantPool.GetInt32(17234)] = c.Size;
                            // This URL carries the request's Md5 as hex instead of the user's
                            // number and the external id.
                            obj[ConstantPool.GetInt32(17238)] = Util.ToHex(c.Md5, "", StringResolver.GetString(47360));
                            UrlPath = String.Format(strURI, obj);
                            using (webClient = new HttpWebClient())
                            {
                                webClient.Timeout = ConstantPool.GetInt32(17242);
                                webClient.Headers.Add(StringResolver.GetString(328444), StringResolver.GetString(328465));
                                // Waits for the upload, as above, so a failure moves on to the next
                                // address and the confirmation follows a finished upload.
                                webClient.UploadData(new Uri(UrlPath), StringResolver.GetString(33224), c.FileData);
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                            continue;
                        }
                        break;
                    }
                }
                // This record omits the index, address, port, dimension and size fields that the
                // first branch writes.
                binaryPacket.WriteUInt8((Byte)ConstantPool.GetInt32(17250));
                binaryPacket.Write((UInt16)ConstantPool.GetInt32(17254));
                binaryPacket.WriteUInt8((Byte)ConstantPool.GetInt32(17258));
                binaryPacket.WriteBlob(Encoding.UTF8.GetBytes(c.FileName));
                Byte[] marker1 = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(17262));
                ConstantPool.FillArray(marker1, 17266);
                binaryPacket.Write(marker1);
                // The inner record holds only a marker, the file name and a closing byte.
                ByteBuffer binaryPacket6 = new ByteBuffer();
                Byte[] marker2 = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(17310));
                ConstantPool.FillArray(marker2, 17314);
                binaryPacket6.Write(marker2);
                binaryPacket6.Write(Encoding.UTF8.GetBytes(c.FileName));
                binaryPacket6.WriteUInt8((Byte)ConstantPool.GetInt32(17364));
                binaryPacket.WriteUInt8((Byte)ConstantPool.GetInt32(17368));
                binaryPacket.WriteBlob(binaryPacket6.ToByteArray());
                binaryPacket.Sequence = (UInt32)ConstantPool.GetInt32(17372);
                // The same trailing length rule applies: it is computed from Count after all
                // writes, so it has to stay last.
                binaryPacket.WriteUInt16((UInt16)((int)binaryPacket.Count - ConstantPool.GetInt32(17376)));
                RetCode = binaryPacket.ToByteArray();
            }
        }
    }
}
