using System;

namespace Elledor.App.Command.Remoting {

	public static class SignalerExtensions {

		/// <summary>
		/// Remoting, socket and web failures of the call (an unreachable service) are turned into
		/// false; other exceptions from the call still propagate.
		/// </summary>
		public static bool TryGetCommandIncident(this ISignaler signaler, out CommandIncident incident) {
			if (signaler == null) throw new ArgumentNullException("signaler");
			try {
				incident = signaler.GetCommandIncident();
				return true;
			} catch (System.Runtime.Remoting.RemotingException) {
				incident = null;
				return false;
			} catch (System.Net.Sockets.SocketException) {
				incident = null;
				return false;
			} catch (System.Net.WebException) {
				incident = null;
				return false;
			}
		}
	}
}
