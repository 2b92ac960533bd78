using System;

namespace Elledor.Common.WebServices
{
	/// <summary>
	/// Exception thrown when the ServerManager can't contact a server or when
	/// there is a problem while contacting a server.
	/// </summary>
	public sealed class ServerManagerException : Exception
	{
		public ServerManagerException() { }
		public ServerManagerException(string message) : base(message) { }
		/// <summary>
		/// The cause keeps the underlying transport or database exception for the error event.
		/// </summary>
		public ServerManagerException(string message, Exception cause) : base(message, cause) { }
	}
}
