/*
 * One exception type into which RemotingUtil wraps remoting, socket, web and permission failures.
 */
using System;

namespace Elledor.App.Command.Remoting {

	public sealed class CommandRemotingException : Exception {

		public CommandRemotingException(string message) : base(message) { }

		public CommandRemotingException(string message, Exception innerException) : base(message, innerException) { }

		public CommandRemotingException(Exception innerException) : base("Unexpected exception", innerException) { }
	}
}
