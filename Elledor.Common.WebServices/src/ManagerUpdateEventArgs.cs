using System;

namespace Elledor.Common.WebServices
{
	/// <summary>
	/// Event arguments defining the current state of the sync manager.
	/// </summary>
	public sealed class ManagerUpdateEventArgs : EventArgs
	{
		// Fields
		private string _name;
		private ManagerUpdateState _state;

		// Properties
		public string ServerName { get { return _name; } }
		/// <summary>
		/// Names the step in progress for the server given in ServerName.
		/// </summary>
		public ManagerUpdateState State { get { return _state; } }

		// Constructor
		public ManagerUpdateEventArgs(string name, ManagerUpdateState state)
		{
			_name = name;
			_state = state;
		}
	}
}
