/*
 * Looks up the ISignaler proxy from the application's remoting configuration and uses it to fetch
 * the current incident or send a signal. GetSignaler is the shared lookup; GetCommandIncident
 * turns lookup failures and unreachable services into false, while SignalCommand runs on a task
 * and reports failures in a SignalResult.
 */
using System;
using System.Runtime.Remoting;
using System.Security;
using System.Threading.Tasks;

namespace Elledor.App.Command.Remoting {

	public static class RemotingUtil {

		public static ISignaler GetSignaler() {
			WellKnownClientTypeEntry[] etnries;
			try {
				etnries = RemotingConfiguration.GetRegisteredWellKnownClientTypes();
				// No registered client types means remoting is unconfigured; null lets callers
				// treat the signaler as absent.
				if (etnries.Length == 0) return null;
			} catch (SecurityException ex) {
				throw new CommandRemotingException("Permission denied.", ex);
			}
			foreach (var entry in etnries) {
				// Only an entry registered for exactly the ISignaler type matches, and the first
				// match is used.
				if (entry.ObjectType == typeof(ISignaler)) {
					try {
						// GetObject only creates a proxy, so connection errors appear at the first
						// call on it.
						return (ISignaler) Activator.GetObject(typeof(ISignaler), entry.ObjectUrl);
					} catch (RemotingException ex) {
						throw new CommandRemotingException(ex);
					} catch (MemberAccessException ex) {
						throw new CommandRemotingException(ex);
					}
				}
			}
			return null;
		}

		public static bool GetCommandIncident(out CommandIncident incident) {
			ISignaler signaler;
			try {
				signaler = GetSignaler();
			} catch (CommandRemotingException) {
				incident = null;
				return false;
			}
			if (signaler == null) {
				incident = null;
				return false;
			}
			return signaler.TryGetCommandIncident(out incident);
		}

		public static Task<SignalResult> SignalCommand() {
			return Task.Factory.StartNew<SignalResult>(SignalCommandThreadMethod);
		}

		private static SignalResult SignalCommandThreadMethod() {
			CommandRemotingException exception = null;
			try {
				var signaler = GetSignaler();
				// A missing signaler becomes an error so the failed result carries a message.
				if (signaler == null) throw new CommandRemotingException(".NET Remoting is not configured properly.");
				signaler.Signal();
			} catch (RemotingException ex) {
				exception = new CommandRemotingException(ex);
			} catch (System.Net.Sockets.SocketException ex) {
				exception = new CommandRemotingException(ex.Message, ex);
			} catch (System.Net.WebException ex) {
				exception = new CommandRemotingException(ex.Message, ex);
			} catch (CommandRemotingException ex) {
				exception = ex;
			}
			return new SignalResult(exception);
		}
	}
}
