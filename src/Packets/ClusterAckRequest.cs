/*
 * Builds a group command whose payload is one byte, the SubCommand value cast to a byte; no other
 * property is written into it.
 */
using System;
using ValdaRio.Framework;

namespace Packets
{
    internal sealed class ClusterAckRequest : ClusterCommand
    {
        public uint Receive { get; set; }

        public ClusterAckRequest(QQClient c)
            : base(c, (MessageKind)45)
        {
        }

        public override Byte[] BuildPayload()
        {
            var buffer = new ByteBuffer();
            buffer.Write((Byte)SubCommand);
            return buffer.ToByteArray();
        }
    }
}
