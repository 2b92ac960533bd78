using System;

namespace Elledor.Common.WebServices
{
	/// <summary>
	/// Event arguments defining whether the sync manager contacted a server (may not actually succeed), and whether the server is online.
	/// </summary>
	public sealed class ServerContactStatusEventArgs : EventArgs
	{
		#region Fields
		private readonly string _address;
		private readonly string _name;
		private readonly bool _isServerOnline;
		private readonly bool _attemptedContact;
		/// <summary>
		/// May be set even when the server is online, for errors after contact such as a failed
		/// merge.
		/// </summary>
		private readonly Exception _error;
		#endregion

		// Properties
		public string Address { get { return _address; } }
		public string Name { get { return _name; } }
		/// <summary>
		/// False when contact was not attempted or when only a transport failure occurred.
		/// </summary>
		public bool IsServerOnline { get { return _isServerOnline; } }
		public bool AttemptedContact { get { return _attemptedContact; } }
		/// <summary>
		/// Set only for a finished SyncData call with returnResult, where it holds the received
		/// DataSet; otherwise null.
		/// </summary>
		public object Result { get; set; }
		public Exception Error { get { return _error; } }

		/// <summary>
		/// Defines event arguments for server contact status.
		/// </summary>
		/// <param name="isServerOnline">Whether the server is online.</param>
		public ServerContactStatusEventArgs(string name, string address, bool attemptedContact, bool isServerOnline)
			: this(name, address, attemptedContact, isServerOnline, null) { }

		/// <summary>
		/// Defines event arguments for server contact status.
		/// </summary>
		/// <param name="address">The server contact address string.</param>
		/// <param name="attemptedContact">Whether the server was attempted to be contacted.</param>
		/// <param name="isServerOnline">Whether the server is online (and successfully contacted).</param>
		public ServerContactStatusEventArgs(string name, string address, bool attemptedContact, bool isServerOnline, Exception error)
		{
			_name = name;
			_address = address;
			_attemptedContact = attemptedContact;
			_isServerOnline = isServerOnline;
			_error = error;
		}
	}
}
