/*
 * Builds a sync request for one group. Its payload is the subcommand byte, ClusterId, and Next,
 * the cursor taken from a previous sync reply.
 */
using System;
using ValdaRio.Framework;

namespace Packets
{
    internal sealed class ClusterSyncRequest : ClusterCommand
    {
        public uint Next { get; set; }

        public ClusterSyncRequest(QQClient c)
            : base(c, (MessageKind)95)
        {
        }

        public override Byte[] BuildPayload()
        {
            var buffer = new ByteBuffer();
            buffer.Write((Byte)SubCommand);
            buffer.Write(ClusterId);
            buffer.Write(Next);
            return buffer.ToByteArray();
        }
    }
}
