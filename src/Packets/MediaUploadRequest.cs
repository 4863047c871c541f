/*
 * Builds an upload request for one image or video. TryLoadFileData fills FileData from an http(s)
 * URL, an absolute path, or a path relative to an app folder. BuildPayload then hashes those bytes
 * and derives a file name from the hash. It serializes a protobuf envelope holding ImageInfo when
 * SubCmd is 0 or VideoInfo when SubCmd is 2, and frames it behind SubCmd. FileData must be set
 * before BuildPayload, or the payload is empty.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using ProtoBuf;
using ValdaRio.Framework.Utils;

namespace Packets
{
	internal sealed class MediaUploadRequest : PacketBase
	{
		public MediaUploadRequest(ValdaRio.Framework.QQClient c) : base(c, (StatusCode)17551)
		{
		}
		public byte SubCmd
		{
			get;
			set;
		}
		public uint ExternalId
		{
			get;
			set;
		}
		public byte[] FileData
		{
			get;
			set;
		}
		public string Uri
		{
			get;
			set;
		}
		public byte[] Md5
		{
			get;
			set;
		}
		public uint Size
		{
			get;
			set;
		}
		public string FileName
		{
			get;
			set;
		}
		public int width
		{
			get;
			set;
		}
		public int height
		{
			get;
			set;
		}
		/// <summary>
		/// Returns true only after bytes were read. It returns false for a blank Uri or any failed
		/// download or read, since exceptions are swallowed and FileData is left as it was.
		/// </summary>
		public bool TryLoadFileData()
		{
			try
			{
				if (!string.IsNullOrWhiteSpace(Uri))
				{
					if (Uri.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || Uri.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
					{
						FileData = new HttpWebClient().DownloadData(Uri);
					}
					else if (Path.IsPathRooted(Uri))
					{
						FileData = File.ReadAllBytes(Uri);
					}
					else
					{
						// Relative paths resolve under the "Data" folder when SubCmd is 2 and
						// under "Icons" otherwise. For example, "a.png" with SubCmd 0 reads
						// Icons/a.png.
						FileData = ((SubCmd == 2) ? File.ReadAllBytes(Path.GetFullPath(Path.Combine(Util.MapPath("Data"), Uri))) : File.ReadAllBytes(Path.GetFullPath(Path.Combine(Util.MapPath("Icons"), Uri))));
					}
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
			// Size, Md5 and FileName stay untouched when nothing was loaded.
			if (FileData == null)
			{
				return new byte[0];
			}
			Size = (uint)ByteArrayLength.GetLength(FileData);
			Md5 = MD5.Create().ComputeHash(FileData);
			string extension = Path.GetExtension(Uri);
			// Without an extension the name gets ".png" for SubCmd 2 and ".jpg" otherwise. Text
			// from '?' onward is cut, so ".jpg?v=1" becomes ".jpg".
			if (string.IsNullOrWhiteSpace(extension))
			{
				extension = ((SubCmd == 2) ? ".png" : ".jpg");
			}
			else if (extension.Contains('?'))
			{
				extension = extension.Substring(0, extension.IndexOf('?'));
			}
			// The 16-byte MD5, as 32 hex digits, is parsed as a GUID. The name therefore takes the
			// dashed upper-case GUID form followed by the extension.
			FileName = string.Format("{0}{1}", Guid.Parse(Util.ToHex(Md5, "", false)).ToString().ToUpper(), extension);
			Image image = null;
			// The image is decoded only for SubCmd 0, and its width and height are copied onto
			// this request as well. Bytes that are not a decodable image make this throw.
			byte[] body = Util.ProtoSerialize<UploadEnvelope>(new UploadEnvelope
			{
				MediaType = SubCmd,
				Image = ((SubCmd == 0) ? new ImageInfo
				{
					ExternalId = ExternalId,
					QQ = client.User.QQ,
					Md5 = Md5,
					Size = Size,
					filename = Md5,
					width = (width = (image = Image.FromStream(new MemoryStream(FileData))).Width),
					height = (height = image.Height),
					ResourceType = 1,
					Category = 52,
					Format = 3,
					Codec = 0,
					Extension = "",
					Option14 = 0,
					Option15 = 0,
					Option16 = 0
				} : null),
				Video = ((SubCmd == 2) ? new VideoInfo
				{
					ExternalId = ExternalId,
					QQ = client.User.QQ,
					ResourceType = 1,
					Md5 = Md5,
					Size = Size,
					filename = Md5,
					Category = 41,
					Format = 8,
					Thumbnail = new byte[2] { 40, 1 },
					Option11 = 0,
					TimeLen = 11,
					Option13 = 0,
					Option14 = 1005
				} : null)
			});
			// The decoded image is released after serialization, because its dimensions are
			// already copied. It stays null for any SubCmd other than 0.
			image?.Dispose();
			// Frame: one fixed byte, the body length as a uint, another fixed byte, the SubCmd
			// byte, then the serialized body.
			ByteBuffer byteBuffer = new ByteBuffer();
			byteBuffer.Write(new byte[1] { 8 });
			byteBuffer.Write((uint)ByteArrayLength.GetLength(body));
			byte[] tag = new byte[1] { 18 };
			byteBuffer.Write(tag);
			byteBuffer.WriteUInt8(SubCmd);
			byteBuffer.Write(body);
			return byteBuffer.ToByteArray();
		}
		/// <summary>
		/// The header is fixed: two bytes, two TransferConstants values, then 3 and 0 as uints. No
		/// request state is read.
		/// </summary>
		public override byte[] BuildHeader()
		{
			return new ByteBuffer().Write(new byte[2] { 34, 0 }).Write(TransferConstants.ResultMask).Write(TransferConstants.MaxChunkSize)
				.Write((uint)3)
				.Write((uint)0)
				.ToByteArray();
		}
		/// <summary>
		/// Only one of Image or Video is set, depending on SubCmd. Any other SubCmd value leaves
		/// both null.
		/// </summary>
		[ProtoContract]
		internal sealed class UploadEnvelope
		{
			[ProtoMember(2)]
			public byte MediaType
			{
				get;
				set;
			}
			[ProtoMember(3)]
			public ImageInfo Image
			{
				get;
				set;
			}
			[ProtoMember(5)]
			public VideoInfo Video
			{
				get;
				set;
			}
		}
		[ProtoContract]
		internal sealed class ImageInfo
		{
			[ProtoMember(1)]
			public uint ExternalId
			{
				get;
				set;
			}
			[ProtoMember(2)]
			public uint QQ
			{
				get;
				set;
			}
			/// <summary>
			/// IsRequired makes protobuf-net write this member even when it holds its default
			/// value.
			/// </summary>
			[ProtoMember(3, IsRequired = true)]
			public byte ResourceType
			{
				get;
				set;
			}
			[ProtoMember(4)]
			public byte[] Md5 { get; set; }
			[ProtoMember(5)]
			public uint Size { get; set; }
			[ProtoMember(6)]
			public byte[] filename { get; set; }
			[ProtoMember(7)]
			public byte Category { get; set; }
			[ProtoMember(9)]
			public byte Format { get; set; }
			[ProtoMember(10)]
			public int width { get; set; }
			[ProtoMember(11)]
			public int height { get; set; }
			[ProtoMember(12)]
			public int Codec { get; set; }
			[ProtoMember(13)]
			public string Extension { get; set; }
			[ProtoMember(14, IsRequired = true)]
			public int Option14 { get; set; }
			[ProtoMember(15)]
			public int Option15 { get; set; }
			[ProtoMember(16, IsRequired = true)]
			public int Option16 { get; set; }
		}
		/// <summary>
		/// Shares fields 1 to 9 with ImageInfo, then carries a fixed thumbnail value and fixed
		/// options instead of dimensions.
		/// </summary>
		[ProtoContract]
		internal sealed class VideoInfo
		{
			[ProtoMember(1)]
			public uint ExternalId
			{
				get;
				set;
			}
			[ProtoMember(2)]
			public uint QQ
			{
				get;
				set;
			}
			[ProtoMember(3, IsRequired = true)]
			public byte ResourceType
			{
				get;
				set;
			}
			[ProtoMember(4)]
			public byte[] Md5 { get; set; }
			[ProtoMember(5)]
			public uint Size { get; set; }
			[ProtoMember(6)]
			public byte[] filename { get; set; }
			[ProtoMember(7)]
			public byte Category { get; set; }
			[ProtoMember(9)]
			public byte Format { get; set; }
			[ProtoMember(10)]
			public byte[] Thumbnail { get; set; }
			[ProtoMember(11, IsRequired = true)]
			public int Option11 { get; set; }
			[ProtoMember(12)]
			public int TimeLen { get; set; }
			[ProtoMember(13)]
			public int Option13 { get; set; }
			[ProtoMember(14)]
			public int Option14 { get; set; }
		}
	}
}
