using System;
using System.Net.Sockets;

namespace Packets
{
	/// <summary>
	/// 表示一个传输处理模块。
	/// </summary>
	internal sealed class TransferHandler : TransferHandlerBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TransferHandler"/> class.
		/// </summary>
		/// <param name="socket">The socket.</param>
		public TransferHandler(Socket socket)
				: base(socket)
		{
		}

		/// <summary>
		/// Starts the handler.
		/// </summary>
		public override void Start()
		{
		}

		/// <summary>
		/// Invokes the specified callback.
		/// </summary>
		/// <param name="callback">The callback.</param>
		public override void HandleMessage(ErrorCallback callback)
		{
			// Passes the exception held by ExceptionHolder to the callback; a null callback throws
			// NullReferenceException.
			callback.Invoke(ExceptionHolder.Exception);
		}
	}
}
