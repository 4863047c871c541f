namespace Packets
{
	using ValdaRio.Framework.Entities;
	using System;

	internal sealed class ClusterMessageRequest : ClusterCommand
	{
		private uint messageId;

		private ClusterIM clusterMessage;

		private FontStyle fontStyle;

		public ClusterMessageRequest(ValdaRio.Framework.QQClient c) : base(c, (MessageKind)ConstantPool.GetInt32(13393))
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
		/// Outer layout: subcommand byte, cluster id, then the inner body written as a blob. The
		/// body holds header bytes, fragment bytes, fixed bytes, time, message id, font and text.
		/// </summary>
		public override byte[] BuildPayload()
		{
			// A missing style is replaced by a default one and kept on the request.
			if (this.FontStyle == null)
			{
				this.FontStyle = new FontStyle();
			}
			ByteBuffer c = new ByteBuffer();
			ByteBuffer i = c.Write((byte)this.SubCommand);
			ByteBuffer l = c.Write((uint)this.ClusterId);
			ByteBuffer d = new ByteBuffer();
			ByteBuffer m = d;
			byte[] e = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(13362));
			e[ConstantPool.GetInt32(13366)] = (byte)ConstantPool.GetInt32(13370);
			ByteBuffer o = m.Write(e);
			// Fragment count and sequence are cast to byte, so 256 would be sent as 0.
			ByteBuffer s = d.Write((byte)this.ClusterMessage.TotalFragments);
			ByteBuffer w = d.Write((byte)this.ClusterMessage.FragmentSequence);
			ByteBuffer x = d;
			byte[] y = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(13374));
			ConstantPool.InitializeArray(y, 13378);
			ByteBuffer z = x.Write(y);
			// The time is taken at build, so each rebuild gives a different payload.
			ByteBuffer ac = d.Write(DateTime.Now);
			ByteBuffer af = d.Write((uint)this.MessageId);
			this.FontStyle.WriteTo(d);
			ByteBuffer ak = d.Write(this.ClusterMessage.MessageBytes);
			ByteBuffer an = c.WriteBlob(d.ToByteArray());
			return c.ToByteArray();
		}
	}
}
