using System.Collections.Generic;
using System.Linq;
using Packets;

namespace ValdaRio.Framework.Entities
{
    /// <summary>
    /// A QQ group: its internal id, the number people see (ExternalId), its owner and members.
    /// </summary>
    public class Cluster
    {
        public uint ClusterId { get; set; }
        public uint ExternalId { get; set; }
        public uint Creator { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public uint Offset { get; set; }
        public List<ClusterMember> members { get; } = new List<ClusterMember>();
        public byte[] Token { get; set; }

        /// <summary>
        /// Member entries (QQ, organization, role) to the end of the buffer; known members are
        /// updated, new ones added. Returns the entries read.
        /// </summary>
        internal List<ClusterMember> ReadMembers(ByteBuffer buffer)
        {
            var read = new List<ClusterMember>();
            while (buffer.Remaining >= 6)
            {
                var entry = new ClusterMember();
                entry.LoadFrom(buffer);
                var member = members.FirstOrDefault(m => m.QQ == entry.QQ);
                if (member == null)
                {
                    members.Add(member = entry);
                }
                member.Organization = entry.Organization;
                member.Role = entry.Role;
                read.Add(member);
            }
            return read;
        }

        /// <summary>
        /// The group's name and description from a sync reply.
        /// </summary>
        internal void ReadNameAndDescription(ByteBuffer buffer)
        {
            Name = buffer.ReadString();
            Description = buffer.ReadString();
        }

        /// <summary>
        /// The members that end a sync reply.
        /// </summary>
        internal void ReadTrailingMembers(ByteBuffer buffer)
        {
            ReadMembers(buffer);
        }
    }
}
