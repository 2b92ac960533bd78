/*
 * A MarshalByRefObject that turns calls from another domain into static events. GetCommandIncident
 * raises CommandIncidentRequested on the caller's thread and returns whatever a handler put into
 * the args' Incident. Signal raises Signalled on a task instead. The event-args types record the
 * UTC time at which they were created unless a timestamp is passed in.
 */
using Elledor.App.Command.Remoting;
using System;
using System.Threading.Tasks;

namespace Elledor.App.Command.Conduit
{
	internal sealed class CommandReceiver : MarshalByRefObject, ISignaler
	{
		public static event EventHandler<CommandIncidentEventArgs> CommandIncidentRequested;
		public static event EventHandler<SignalledEventArgs> Signalled;


		/// <summary>
		/// Returns null when no handler is attached or no handler sets Incident; with several
		/// handlers, the last assignment wins.
		/// </summary>
		public CommandIncident GetCommandIncident()
		{
			var result = new CommandIncidentEventArgs();
			if(CommandIncidentRequested != null)
				CommandIncidentRequested(this, result);
			return result.Incident;
		}

		/// <summary>
		/// Returns at once without waiting; the handlers run on a task, so exceptions they throw do
		/// not reach the remote caller.
		/// </summary>
		public void Signal() { Task.Factory.StartNew(this.SignalAsync); }

		private void SignalAsync()
		{
			if(Signalled != null)
				Signalled(this, new SignalledEventArgs());
		}
	}

	internal abstract class ReceiverEventArgs : EventArgs
	{
		private readonly DateTime timestamp;

		protected ReceiverEventArgs() { timestamp = DateTime.UtcNow; }

		protected ReceiverEventArgs(DateTime timestamp) { this.timestamp = timestamp; }

		public DateTime Timestamp { get { return timestamp; } }
	}

	internal sealed class CommandIncidentEventArgs : ReceiverEventArgs
	{
		public CommandIncidentEventArgs() { }

		public CommandIncidentEventArgs(DateTime timestamp) : base(timestamp) { }

		public CommandIncident Incident { get; set; }
	}

	internal sealed class SignalledEventArgs : ReceiverEventArgs
	{
		public SignalledEventArgs() { }

		public SignalledEventArgs(DateTime timestamp) : base(timestamp) { }
	}
}
