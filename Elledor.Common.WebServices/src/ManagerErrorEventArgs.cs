using System;

namespace Elledor.Common.WebServices
{
	/// <summary>
	/// Event arguments defining the occurrence of an error in the sync manager.
	/// </summary>
	public sealed class ManagerErrorEventArgs : EventArgs
	{
		// Fields
		private Exception _error;

		// Properties
		public Exception Error { get { return _error; } }

		// Constructor
		public ManagerErrorEventArgs(Exception error)
		{
			// Stored as given; ServerManager always passes a ServerManagerException.
			_error = error;
		}
	}
}
