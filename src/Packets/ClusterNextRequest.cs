namespace Packets
{
    using ValdaRio.Framework;

    internal sealed class ClusterNextRequest : ClusterCommand
    {
        public uint Next { get; set; }

        public ClusterNextRequest(QQClient c)
            : base(c, (MessageKind)37)
        {
        }

        public override byte[] BuildPayload()
        {
            ByteBuffer writer = new ByteBuffer();
            // Payload is the subcommand byte followed by the group id and nothing else.
            writer.Write((byte)SubCommand);
            writer.Write(ClusterId);
            return writer.ToByteArray();
        }
    }
}
