/*
 * Parses a message-setting reply. It skips the first byte, then reads a reply code and a uint
 * group id; the id is read whatever the code is.
 */
namespace Packets
{
    internal sealed class ClusterMessageSettingReply : SubCommandPacket
    {
        public byte ReplyCode { get; set; }

        public uint ClusterId { get; set; }

        public ClusterMessageSettingReply(SubCommandPacket packet)
            : base((MessageKind)53, packet)
        {
        }

        public override void OnReset()
        {
            var data = new ByteBuffer(Data);
            data.ReadByte();
            ReplyCode = data.ReadByte();
            ClusterId = data.ReadUInt32();
        }
    }
}
