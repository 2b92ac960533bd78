using System;

namespace Elledor.Common.WebServices
{
	// Event delegate
	/// <summary>
	/// Represents the method that will handle the enotes-sync manager events.
	/// </summary>
	/// <param name="sender">The sync manager.</param>
	/// <param name="e">Event arguments containing information pertinent to the manager callback.</param>
	public delegate void ServerManagerEventHandler<T>(ServerManager sender, T e) where T : EventArgs;
}
