/*
 * Parses a group token reply. On a zero reply code it reads the group id and, if CurrentUser
 * already knows that group, stores a blob read near the end of Data as the group's token.
 */
using System.Linq;

namespace Packets
{
    internal sealed class ClusterTokenReply : SubCommandPacket
    {
        public byte ReplyCode { get; set; }

        public uint ClusterId { get; set; }

        public uint ExternalId { get; set; }

        public byte[] x40token { get; set; }

        public ClusterTokenReply(SubCommandPacket c)
            : base((MessageKind)44, c)
        {
        }

        public override void OnReset()
        {
            var data = new ByteBuffer(Data);
            data.ReadByte();
            ReplyCode = data.ReadByte();
            if (ReplyCode != 0)
            {
                return;
            }
            ClusterId = data.ReadUInt32();
            // This lookup does not add anything, so a reply for an unknown group leaves the token
            // unstored.
            var cluster = CurrentUser.Clusters.FirstOrDefault(c => c.ClusterId == ClusterId);
            if (cluster != null)
            {
                // The blob is read starting three bytes before End rather than in sequence after
                // the id.
                data.Position = data.End - 3;
                cluster.Token = data.ReadBlob();
            }
        }
    }
}
