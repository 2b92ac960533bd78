using System;
using System.Diagnostics;

namespace Elledor.App.Time.Desktop {
	/// <summary>
	/// Writes to the local machine's Application event log under the given source name.
	/// </summary>
	internal sealed class SimpleLogger : IDisposable {
		private EventLog _log;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="sourceName">The log source name</param>
		public SimpleLogger(string sourceName) {
			_log = new EventLog("Application", ".", sourceName);
		}

		/// <summary>
		/// Destructor that calls <see cref="Dispose(bool)"/>
		/// </summary>
		~SimpleLogger() {
			Dispose(false);
		}

		/// <summary>
		/// Calls <see cref="Dispose(bool)"/> followed by <see cref="GC.SuppressFinalize"/>.
		/// </summary>
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Cleans up this instance.
		/// </summary>
		private void Dispose(bool disposing) {
			// The finalizer path leaves the EventLog alone because it may already have been
			// finalized.
			if(disposing) {
				_log.Dispose();
				_log = null;
			}
		}

		/// <summary>
		/// <see cref="EventLog.Close()"/>
		/// </summary>
		public void Close() {
			_log.Close();
		}

		/// <summary>
		/// Writes an entry to the event log.
		/// </summary>
		public void WriteEntry(LogLevel level, string msg) {
			EventLogEntryType entryType;
			switch(level) {
			case LogLevel.Error:
				entryType = EventLogEntryType.Error;
				break;
			case LogLevel.Warning:
				entryType = EventLogEntryType.Warning;
				break;
			default:
				entryType = EventLogEntryType.Information;
				break;
			}
			// Fails with ObjectDisposedException-style errors once Dispose has nulled the log.
			_log.WriteEntry(msg, entryType);
		}

		/// <summary>
		/// Writes an entry to the event log using <see cref="string.Format(string, object[])"/>
		/// for formatting the message string.
		/// </summary>
		public void WriteEntry(LogLevel level, string msg, params object[] formatValues) {
			// Message braces are format placeholders; literal braces must be doubled.
			WriteEntry(level, string.Format(msg, formatValues));
		}
	}
}
