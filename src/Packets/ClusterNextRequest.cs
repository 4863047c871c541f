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
            // Payload is the subcommand byte, the group id and the Next paging cursor.
            writer.Write((byte)SubCommand);
            writer.Write(ClusterId);
            writer.Write(Next);
            return writer.ToByteArray();
        }
    }
}
