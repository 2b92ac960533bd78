/*
 * Declares the internal handler signature for incident events, taking IncidentEventArgs.
 */
namespace Elledor.App.evacTRAX.Controls
{
	#region Delegates (1)

	internal delegate void IncidentEventHandler(object sender, IncidentEventArgs args);

	#endregion Delegates (1)
}
