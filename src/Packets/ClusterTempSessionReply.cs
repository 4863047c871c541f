/*
 * Reply packet for message kind 36, built from a SubCommandPacket. It exposes a reply code, group
 * and external ids, and a TempSession as settable properties.
 */
namespace Packets
{
    internal sealed class ClusterTempSessionReply : SubCommandPacket
    {
        public byte ReplyCode { get; set; }

        public uint ClusterId { get; set; }

        public uint ExternalId { get; set; }

        public TempSession TempSession { get; set; }

        public ClusterTempSessionReply(SubCommandPacket c)
            : base((MessageKind)36, c)
        {
        }

        public override void OnReset()
        {
            new ByteBuffer(Data);
        }
    }
}
