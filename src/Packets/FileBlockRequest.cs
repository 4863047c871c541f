using ValdaRio.Framework;
namespace Packets
{
    internal sealed class FileBlockRequest : RequestPacket
    {
        private ByteBuffer fileData;
        private uint fileId;
        private ushort blockId;
        private uint blockSize;
        public FileBlockRequest(QQClient c, ByteBuffer d) : base(c, (StatusCode)ConstantPool.GetInt32(14077), ConstantPool.GetInt32(14081) != 0)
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

        public uint BlockSize
        {
            get { return blockSize; }
            set { blockSize = value; }
        }

        /// <summary>
        /// The payload is BlockIndex, then BlockSize bytes read from the constructor's buffer,
        /// written raw with no length prefix.
        /// </summary>
        public override byte[] BuildPayload()
        {
            return new ByteBuffer().Write(BlockIndex).Write(fileData.ReadBytesOrEmpty(BlockSize)).ToByteArray();
        }
        /// <summary>
        /// The header is FileIndex, then the session token as a blob. Set FileIndex before
        /// building.
        /// </summary>
        public override byte[] BuildHeader()
        {
            return new ByteBuffer().Write(FileIndex).WriteBlob(CurrentUser.x00d1token1).ToByteArray();
        }
    }
}
