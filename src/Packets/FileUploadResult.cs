using ValdaRio.Framework;

namespace Packets
{
    /**
     * 文件传输状态
     */
    internal sealed class FileUploadResult : ResponsePacket
    {
        private uint fileId;
        private ushort finished;
        public FileUploadResult(QQClient c,byte[] d) : base(c, d){}
        public uint FileIndex
        {
            get { return fileId; }
            set { fileId = value; }
        }

        public ushort Finished
        {
            get { return finished; }
            set { finished = value; }
        }
        /// <summary>
        /// The layout is a four-byte file index, then a two-byte finished value. The reads must
        /// keep this order.
        /// </summary>
        public override void OnReset()
        {
            ByteBuffer reader=new ByteBuffer(Data);
             FileIndex=reader.ReadUInt32();
             Finished=reader.ReadUInt16();
        }		
    }		
}
