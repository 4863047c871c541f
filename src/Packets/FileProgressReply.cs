using ValdaRio.Framework;

namespace Packets
{
	/**
	 * 文件传输返回
	 */
	internal sealed class FileProgressReply : ResponsePacket
	{
		/**
		 * ID
		 */
		private uint fileId;

		/**
		 * 是否已完成
		 */
		private bool finished;
		public FileProgressReply(QQClient c,byte[] d) : base(c, d){}
		public uint FileIndex
		{
			get { return fileId; }
			set { fileId = value; }
		}

		public bool Finished {
			get { return finished; }
			set { finished = value; }
		}
		/// <summary>
		/// Parses the body as a four-byte file index, then a four-byte field that is read past and
		/// not stored.
		/// </summary>
		public override void OnReset()
		{
			ByteBuffer reader=new ByteBuffer(Data);
			FileIndex = reader.ReadUInt32();
			reader.ReadUInt32();
		}		
	}	
}
