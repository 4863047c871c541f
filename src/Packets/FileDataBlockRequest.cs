using ValdaRio.Framework;

namespace Packets
{

    internal sealed class FileDataBlockRequest : RequestPacket
    {
        private ByteBuffer fileData;
        private uint fileId;
        private ushort blockId;
        public FileDataBlockRequest(QQClient c, ByteBuffer d) : base(c, (StatusCode)ConstantPool.GetInt32(14085), ConstantPool.GetInt32(14089) != 0)
        {
            fileData = d;
        }

        public uint FileIndex
        {
            get { return fileId; }
            set { fileId = value; }
        }
        public ushort BlockIndex
        {
            get { return blockId; }
            set { blockId = value; }
        }

        /// <summary>
        /// The payload is BlockIndex, then everything remaining in the buffer as one blob, so the
        /// whole remainder goes in this request.
        /// </summary>
        public override byte[] BuildPayload()
        {
            return new ByteBuffer().Write(BlockIndex).WriteBlob(fileData.ReadBytesOrEmpty(fileData.Remaining)).ToByteArray();
        }
        /// <summary>
        /// The header has the same layout as FileBlockRequest.
        /// </summary>
        public override byte[] BuildHeader()
        {
            return new ByteBuffer().Write(FileIndex).WriteBlob(CurrentUser.x00d1token1).ToByteArray();
        }
    }
}
