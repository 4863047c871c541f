/*
 * Builds the extended cluster text-message payload: sub-command byte, a pooled byte, a pooled
 * 32-bit value and the cluster id, then a 16-bit length and a body. The body holds a pooled prefix
 * block, fragment total and sequence, another pooled block, the current time, message id, font
 * style and message bytes.
 */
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

		public override byte[] BuildPayload()
		{
			// A missing font style is replaced by a default one, which stays set on the request
			// afterward.
			if (this.FontStyle == null)
			{
				this.FontStyle = new FontStyle();
			}
			ByteBuffer c = new ByteBuffer();
			c.Write((byte)this.SubCommand);
			c.Write((byte)ConstantPool.GetInt32(13445));
			c.Write((uint)ConstantPool.GetInt32(13449));
			c.Write(this.ClusterId);
			ByteBuffer d = new ByteBuffer();
			ByteBuffer o = d;
			byte[] e = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(13453));
			e[ConstantPool.GetInt32(13457)] = (byte)ConstantPool.GetInt32(13461);
			o.Write(e);
			d.Write(this.ClusterMessage.TotalFragments);
			d.Write(this.ClusterMessage.FragmentSequence);
			ByteBuffer z = d;
			byte[] aa = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(13465));
			ConstantPool.FillArray(aa, 13469);
			z.Write(aa);
			d.Write(DateTime.Now);
			d.Write(this.MessageId);
			this.FontStyle.WriteTo(d);
			d.Write(this.ClusterMessage.MessageBytes);
			// The length is taken from the finished body, so it follows every body write; a body
			// above 65535 bytes would wrap in the ushort cast.
			c.Write((ushort)d.Length);
			c.Write(d.ToByteArray());
			return c.ToByteArray();
		}
	}
}
