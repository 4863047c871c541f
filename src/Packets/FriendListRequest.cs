using ValdaRio.Framework;

namespace Packets
{
    /// <summary>
    /// Requests a page of the friend list starting at StartPosition.
    /// </summary>
    internal sealed class FriendListRequest : PacketBase
    {
        private uint startPosition;
        public FriendListRequest(QQClient c) : base(c, (StatusCode)(ushort)ConstantPool.GetInt32(14501))
        { }
        public uint StartPosition
        {
            get
            {
                return startPosition;
            }
            set
            {
                startPosition = value;
            }
        }

        public override byte[] BuildPayload()
        {
            var writer = new ByteBuffer();

            // The payload is one pooled byte followed by StartPosition as four bytes.
            writer.Write((byte)ConstantPool.GetInt32(14497));
            writer.Write(StartPosition);
            return writer.ToByteArray();
        }
    }
}
