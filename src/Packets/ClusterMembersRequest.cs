/*
 * Builds the outgoing request for a page of cluster members. Callers set Offset and Next, then
 * BuildPayload writes them after the sub-command byte and the inherited ClusterId.
 */
namespace Packets {
	internal sealed class ClusterMembersRequest : ClusterCommand {
		private uint offset;
		private uint next;
		public ClusterMembersRequest(ValdaRio.Framework.QQClient client) : base(client, (MessageKind)(byte)ConstantPool.GetInt32(13617)) {
		}

		public uint Offset {
			get {
				return offset;
			}

			set {
				offset = value;
			}
		}

		public uint Next {
			get {
				return next;
			}

			set {
				next = value;
			}
		}

		/// <summary>
		/// The field order is fixed: sub-command byte, ClusterId, Offset, then Next.
		/// </summary>
		public override byte[] BuildPayload() {
			ByteBuffer buffer = new ByteBuffer();
			buffer.Write((byte)SubCommand);
			buffer.Write(ClusterId);
			buffer.Write(Offset);
			buffer.Write(Next);
			return buffer.ToByteArray();
		}
	}
}
