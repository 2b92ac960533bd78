/*
 * Declares the handler signature for evacuee-selected events, taking EvacueeSelectedEventArgs.
 */
using Elledor.Tags;

namespace Elledor.App.evacTRAX.Controls
{
	#region Delegates (2)

	public delegate void EvacueeSelectedEventHandler(object sender, EvacueeSelectedEventArgs args);

	#endregion Delegates (2)
}
