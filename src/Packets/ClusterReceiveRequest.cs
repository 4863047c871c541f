/*
 * Builds a request whose payload is the subcommand byte, then ClusterId, then the Receive value;
 * each id is written as a uint.
 */
using System;
using ValdaRio.Framework;

namespace Packets
{
    internal sealed class ClusterReceiveRequest : ClusterCommand
    {
        public uint Receive { get; set; }

        public ClusterReceiveRequest(QQClient c)
            : base(c, (MessageKind)28)
        {
        }

        public override Byte[] BuildPayload()
        {
            var buffer = new ByteBuffer();
            buffer.Write((Byte)SubCommand);
            buffer.Write(ClusterId);
            buffer.Write(Receive);
            return buffer.ToByteArray();
        }
    }
}
