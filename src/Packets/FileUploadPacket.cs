using System;
using System.Linq;

namespace Packets
{
    internal sealed class FileUploadPacket : PacketBase
    {
        public FileUploadPacket(ValdaRio.Framework.QQClient c)
            : base(c, (StatusCode)(ushort)ConstantPool.GetInt32(17009))
        {
        }

        public byte Subcommand { get; set; }

        public uint ReceiveQQ { get; set; }

        public byte[] FileData { get; set; }

        public string Uri { get; set; }

        public byte[] Md5Hash { get; set; }

        public uint FileSize { get; set; }

        public string FileName { get; set; }

        public int width { get; set; }

        public int height { get; set; }

        public uint FromQQ { get; set; }

        public string token { get; set; }

        public bool TryLoadFileData()
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(Uri))
                {
                    if (Uri.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
                        FileData = new ValdaRio.Framework.Utils.HttpWebClient().DownloadData(Uri);
                    else if (System.IO.Path.IsPathRooted(Uri))
                        FileData = System.IO.File.ReadAllBytes(Uri);
                    else
                        FileData = System.IO.File.ReadAllBytes(System.IO.Path.Combine(ValdaRio.Framework.Utils.Util.MapPath(StringResolver.GetString(54826), ConstantPool.GetInt32(16906) != 0), Uri));

                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        public override byte[] BuildPayload()
        {
            var envelope = new UploadEnvelope { Command = Subcommand };
            switch (Subcommand)
            {
                case 1:
                    string ext = System.IO.Path.GetExtension(Uri);
                    if (string.IsNullOrWhiteSpace(ext))
                        ext = ".jpg";
                    else if (ext.Contains('.'))
                        ext = ext.Substring(0, ext.IndexOf('.'));

                    // FileData must already be loaded (TryLoadFileData returned true). Otherwise
                    // this dereferences null.
                    FileSize = (uint)FileData.Length;
                    Md5Hash = new System.Security.Cryptography.MD5CryptoServiceProvider().ComputeHash(FileData);
                    // The 16-byte MD5 becomes 32 hex digits, which Guid.Parse turns into the
                    // dashed 8-4-4-4-12 form, uppercased.
                    FileName = string.Format("{0}.{1}", Guid.Parse(ValdaRio.Framework.Utils.Util.ToHex(Md5Hash, "", StringResolver.GetString(47360))).ToString().ToUpper(), ext);

                    // This throws if the bytes are not a decodable image, so the payload is never
                    // built from bad data.
                    var img = System.Drawing.Image.FromStream(new System.IO.MemoryStream(FileData));
                    width = img.Width;
                    height = img.Height;

                    envelope.ImageInfo = new ImageInfo
                    {
                        ReceiveQQ = ReceiveQQ,
                        SenderQQ = client.User.QQ,
                        Md5Hash = Md5Hash,
                        FileSize = FileSize,
                        filename = Md5Hash,
                        width = img.Width,
                        height = img.Height,
                        FileType = 1,
                        UploadFlag = 0,
                        SourceType = 0
                    };
                    break;
                // Any Subcommand other than 1 or 2 sends an envelope holding only Command.
                case 2:
                    envelope.ResourceInfo = new ResourceRequest { FromQQ = FromQQ, SenderQQ = CurrentUser.QQ, token = token, ResourceKind = 1, Quality = 1, Scale = 5, Format = 8, Category = 2, Extra = "寻夢筽右起弄丨" };
                    break;
            }
            byte[] body = ValdaRio.Framework.Utils.Util.ProtoSerialize<UploadEnvelope>(envelope);

            var writer = new ByteBuffer();

            // Layout: 9-byte block, body length, 9-byte block with byte 7 set to 0x0C, subcommand
            // byte, body. A 100-byte body gives 9+4+9+1+100 = 123 bytes.
            writer.Write(new byte[] { 0, 0, 0, 1, 1, 0, 0, 0, 0 });
            // The length counts only the protobuf body, not the subcommand byte that follows.
            writer.Write((uint)body.Length);
            // This is a separate array, so changing byte 7 leaves the first block unchanged.
            byte[] secondBlock = new byte[] { 0, 0, 0, 1, 1, 0, 0, 0, 0 };
            secondBlock[7] = 0xc;
            writer.Write(secondBlock);
            writer.WriteUInt8(Subcommand);
            writer.Write(body);
            return writer.ToByteArray();
        }

        public override byte[] BuildHeader()
        {
            var wr = new ByteBuffer();
            byte[] temp = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(16989));
            temp[ConstantPool.GetInt32(16993)] = (byte)ConstantPool.GetInt32(16997);
            return wr.Write(temp)
                .Write(TransferConstants.ResultMask)
                .Write(TransferConstants.MaxChunkSize)
                .Write((uint)ConstantPool.GetInt32(17001))
                .Write((uint)ConstantPool.GetInt32(17005))
                .ToByteArray();
        }

        [ProtoBuf.ProtoContractAttribute]
        internal sealed class UploadEnvelope
        {
            [ProtoBuf.ProtoMemberAttribute(1)]
            public byte Command { get; set; }
            [ProtoBuf.ProtoMemberAttribute(2)]
            public FileUploadPacket.ImageInfo ImageInfo { get; set; }
            [ProtoBuf.ProtoMemberAttribute(3)]
            public FileUploadPacket.ResourceRequest ResourceInfo { get; set; }
        }

        [ProtoBuf.ProtoContractAttribute]
        internal sealed class ImageInfo
        {
            [ProtoBuf.ProtoMemberAttribute(1)]
            public uint SenderQQ { get; set; }
            [ProtoBuf.ProtoMemberAttribute(2)]
            public uint ReceiveQQ { get; set; }
            /// <summary>
            /// IsRequired makes protobuf-net write the field even when it is 0. SourceType = 0
            /// below relies on this, while UploadFlag = 0 is left off the wire.
            /// </summary>
            [ProtoBuf.ProtoMemberAttribute(3, IsRequired = true)]
            public byte FileType { get; set; }
            [ProtoBuf.ProtoMemberAttribute(4)]
            public byte[] Md5Hash { get; set; }
            [ProtoBuf.ProtoMemberAttribute(5)]
            public uint FileSize { get; set; }
            [ProtoBuf.ProtoMemberAttribute(6)]
            public byte[] filename { get; set; }
            [ProtoBuf.ProtoMemberAttribute(7)]
            public byte UploadFlag { get; set; }
            [ProtoBuf.ProtoMemberAttribute(9, IsRequired = true)]
            public byte SourceType { get; set; }
            [ProtoBuf.ProtoMemberAttribute(14)]
            public int width { get; set; }
            [ProtoBuf.ProtoMemberAttribute(15)]
            public int height { get; set; }
        }

        [ProtoBuf.ProtoContractAttribute]
        internal sealed class ResourceRequest
        {
            [ProtoBuf.ProtoMemberAttribute(1)]
            public uint FromQQ { get; set; }
            [ProtoBuf.ProtoMemberAttribute(2)]
            public uint SenderQQ { get; set; }
            [ProtoBuf.ProtoMemberAttribute(3)]
            public string token { get; set; }
            [ProtoBuf.ProtoMemberAttribute(4)]
            public int ResourceKind { get; set; }
            [ProtoBuf.ProtoMemberAttribute(6)]
            public int Quality { get; set; }
            [ProtoBuf.ProtoMemberAttribute(7)]
            public int Scale { get; set; }
            [ProtoBuf.ProtoMemberAttribute(8)]
            public int Format { get; set; }
            [ProtoBuf.ProtoMemberAttribute(10, IsRequired = true)]
            public int Category { get; set; }
            [ProtoBuf.ProtoMemberAttribute(13)]
            public string Extra { get; set; }
        }
    }
}
