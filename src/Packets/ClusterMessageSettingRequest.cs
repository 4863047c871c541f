/*
 * Builds a request that sets a group's message setting. The payload is the subcommand byte,
 * ClusterId and a 0x08 byte, followed by four bytes that depend on DisableAllMessage.
 */
using System;
using ValdaRio.Framework;

namespace Packets
{
    internal sealed class ClusterMessageSettingRequest : ClusterCommand
    {
        public bool DisableAllMessage { get; set; }

        public ClusterMessageSettingRequest(QQClient c)
            : base(c, (MessageKind)53)
        {
        }

        public override Byte[] BuildPayload()
        {
            var buffer = new ByteBuffer();
            buffer.Write((Byte)SubCommand);
            buffer.Write(ClusterId);
            buffer.Write((Byte)0x08);
            if (DisableAllMessage)
            {
                // When disabling, the four bytes come from a ConstantPool entry; otherwise the
                // uint 1 fills the same four-byte slot.
                var val = new Byte[4];
                ConstantPool.FillArray(val, 13572);
                buffer.Write(val);
            }
            else
            {
                buffer.Write((uint)1);
            }

            return buffer.ToByteArray();
        }
    }
}
