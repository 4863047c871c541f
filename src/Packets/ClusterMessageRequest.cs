/*
 * Builds the plain cluster text-message payload: the sub-command byte and cluster id, then a body
 * handed to WriteBlob. The body keeps the extended request's field order: pooled prefix block,
 * fragment total and sequence, pooled block, current time, message id, font style and message
 * bytes.
 */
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

		public override byte[] BuildPayload()
		{
			// ClusterMessage must be set before building, since only FontStyle gets a default
			// here.
			if (this.FontStyle == null)
			{
				this.FontStyle = new FontStyle();
			}
			ByteBuffer c = new ByteBuffer();
			c.Write((byte)this.SubCommand);
			c.Write(this.ClusterId);
			ByteBuffer d = new ByteBuffer();
			ByteBuffer m = d;
			byte[] e = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(13362));
			e[ConstantPool.GetInt32(13366)] = (byte)ConstantPool.GetInt32(13370);
			m.Write(e);
			d.Write(this.ClusterMessage.TotalFragments);
			d.Write(this.ClusterMessage.FragmentSequence);
			ByteBuffer x = d;
			byte[] y = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(13374));
			ConstantPool.FillArray(y, 13378);
			x.Write(y);
			d.Write(DateTime.Now);
			d.Write(this.MessageId);
			this.FontStyle.WriteTo(d);
			d.Write(this.ClusterMessage.MessageBytes);
			// The body goes through WriteBlob rather than the explicit 16-bit length written by
			// the extended request.
			c.WriteBlob(d.ToByteArray());
			return c.ToByteArray();
		}
	}
}
