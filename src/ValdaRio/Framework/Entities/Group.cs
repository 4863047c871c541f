/*
 * Holds a group's one-byte id and name, filled in by parsing a byte array with ByteBuffer; friend
 * and cluster groups are read through the same layout of leading bytes followed by a string.
 */
using Packets;

namespace ValdaRio.Framework.Entities
{
    public class Group
    {
        private byte groupId;
        private string name;

        public Group()
        {

        }

        public byte GroupId
        {
            get
            {
                return this.groupId;
            }
            set
            {
                this.groupId = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Parses data from its start, overwriting this instance's fields, and returns the same
        /// instance so a Group can be created and read in one expression.
        /// </summary>
        public Group ReadFriendGroup(byte[] data)
        {
            ByteBuffer buffer = new ByteBuffer(data);
            this.GroupId = buffer.ReadByte();
            this.GroupId = buffer.ReadByte();
            this.Name = buffer.ReadString();
            return this;
        }

        public Group ReadClusterGroup(byte[] data)
        {
            ByteBuffer buffer = new ByteBuffer(data);
            this.GroupId = buffer.ReadByte();
            this.GroupId = buffer.ReadByte();
            this.Name = buffer.ReadString();
            return this;
        }
    }
}
