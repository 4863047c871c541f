namespace Packets
{
	using ValdaRio.Framework.Entities;
	using System;

	internal sealed class ClusterMessageExRequest : ClusterCommand
	{
		private uint messageId;

		private ClusterIM clusterMessage;

		private FontStyle fontStyle;

		public ClusterMessageExRequest(ValdaRio.Framework.QQClient c) : base(c, (MessageKind)ConstantPool.GetInt32(13484))
		{
		}

		public uint MessageId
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

		public ClusterIM ClusterMessage
		{
			get
			{
				return this.clusterMessage;
			}
			set
			{
				this.clusterMessage = value;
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
		/// The body matches ClusterMessageRequest. The header adds a pooled byte and a four-byte
		/// value before the cluster id. The body is prefixed with an explicit ushort length instead
		/// of a blob.
		/// </summary>
		public override byte[] BuildPayload()
		{
			if (this.FontStyle == null)
			{
				this.FontStyle = new FontStyle();
			}
			ByteBuffer c = new ByteBuffer();
			ByteBuffer i = c.Write((byte)this.SubCommand);
			ByteBuffer j = c.Write((byte)ConstantPool.GetInt32(13445));
			ByteBuffer k = c.Write((uint)ConstantPool.GetInt32(13449));
			ByteBuffer n = c.Write((uint)this.ClusterId);
			ByteBuffer d = new ByteBuffer();
			ByteBuffer o = d;
			byte[] e = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(13453));
			e[ConstantPool.GetInt32(13457)] = (byte)ConstantPool.GetInt32(13461);
			ByteBuffer q = o.Write(e);
			ByteBuffer u = d.Write((byte)this.ClusterMessage.TotalFragments);
			ByteBuffer y = d.Write((byte)this.ClusterMessage.FragmentSequence);
			ByteBuffer z = d;
			byte[] aa = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(13465));
			ConstantPool.InitializeArray(aa, 13469);
			ByteBuffer ab = z.Write(aa);
			// The time is read at build, so rebuilding changes the bytes.
			ByteBuffer ae = d.Write(DateTime.Now);
			ByteBuffer ah = d.Write((uint)this.MessageId);
			this.FontStyle.WriteTo(d);
			ByteBuffer am = d.Write(this.ClusterMessage.MessageBytes);
			// The length is cast to ushort, so a body of 65536 bytes would be sent as 0. It must
			// be written before the body bytes.
			ByteBuffer ap = c.Write((ushort)d.Length);
			ByteBuffer @as = c.Write(d.ToByteArray());
			return c.ToByteArray();
		}
	}
}
