using System;

namespace Elledor.App.Command.Remoting {

	public sealed class SignalResult {
		private readonly CommandRemotingException error;

		public SignalResult(CommandRemotingException error) {
			this.error = error;
		}

		/// <summary>
		/// A null error means success.
		/// </summary>
		public bool Success {
			get { return this.error == null; }
		}

		public CommandRemotingException Error {
			get {
				// Read Error only after Success is false; otherwise this throws.
				if (this.error == null) throw new InvalidOperationException();
				return this.error;
			}
		}
	}
}
