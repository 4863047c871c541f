/*
 * Builds a group member request. The payload is the subcommand byte, ClusterId, a fixed 28-byte
 * block, and then the two uint properties in declaration order.
 */
using System;
using ValdaRio.Framework;

namespace Packets
{
    internal sealed class ClusterMemberRequest : ClusterCommand
    {
        public uint QQ { get; set; }
        public uint Time { get; set; }

        public ClusterMemberRequest(QQClient c)
            : base(c, (MessageKind)57)
        {
        }

        public override Byte[] BuildPayload()
        {
            var buffer = new ByteBuffer();
            buffer.Write((Byte)SubCommand);
            buffer.Write(ClusterId);
            // The block is all zero except offsets 0x18 and 0x1a, and its 28-byte length fixes
            // where the trailing fields sit.
            var val = new Byte[28];
            val[0x18] = 0x01;
            val[0x1a] = 0x04;
            buffer.Write(val);
            buffer.Write(QQ);
            buffer.Write(Time);
            return buffer.ToByteArray();
        }
    }
}
