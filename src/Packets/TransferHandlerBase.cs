using System;
using System.Net.Sockets;

namespace Packets
{
	/// <summary>
	/// 表示传输处理模块的抽象基类。
	/// </summary>
	internal abstract class TransferHandlerBase
	{
		private Byte[] __sendBuffer;
		private Socket __socket;
		protected ErrorCallback handler;
		private Int32 __offset;
		/// <summary>
		/// Starts the handler.
		/// </summary>
		public abstract void Start();
		/// <summary>
		/// Invokes the specified callback.
		/// </summary>
		/// <param name="callback">The callback.</param>
		public abstract void HandleMessage(ErrorCallback callback);

		/// <summary>
		/// Initializes a new instance of the <see cref="TransferHandlerBase"/> class.
		/// </summary>
		/// <param name="socket">The socket.</param>
		public TransferHandlerBase(Socket socket)
		{
			// The socket is checked once here, so a constructed handler always holds a socket.
			this.SetSocket(socket);
		}

		/// <summary>
		/// Gets the socket.
		/// </summary>
		/// <returns></returns>
		protected Socket GetSocket()
		{
			return this.__socket;
		}

		/// <summary>
		/// Sets the socket.
		/// </summary>
		/// <param name="socket">The socket.</param>
		/// <exception cref="System.ArgumentNullException"></exception>
		protected void SetSocket(Socket socket)
		{
			// Only non-null sockets are stored, which keeps GetSocket from returning null.
			if (socket == null)
				throw new ArgumentNullException();

			this.__socket = socket;
		}

		/// <summary>
		/// Gets the send buffer.
		/// </summary>
		/// <returns></returns>
		protected Byte[] GetSendBuffer()
		{
			return this.__sendBuffer;
		}

		/// <summary>
		/// Sets the send buffer.
		/// </summary>
		/// <param name="sendBuffer">The send buffer.</param>
		protected void SetSendBuffer(Byte[] sendBuffer)
		{
			// No check is made here, so the send buffer may be null until a subclass sets it.
			this.__sendBuffer = sendBuffer;
		}

		/// <summary>
		/// Gets the offset.
		/// </summary>
		/// <returns></returns>
		protected Int32 GetOffset()
		{
			// The offset starts at 0 and changes only through SetOffset.
			return this.__offset;
		}

		/// <summary>
		/// Sets the offset.
		/// </summary>
		/// <param name="offset">The offset.</param>
		protected void SetOffset(Int32 offset)
		{
			this.__offset = offset;
		}
	}
}
