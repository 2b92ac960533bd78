/*
 * Declares the handler signature for invalid-entry events, taking InvalidEntryEventArgs.
 */
using System.Windows.Forms;

namespace Elledor.App.evacTRAX.Controls
{
	#region Delegates (2)

	public delegate void InvalidEntryEventHandler(object sender, InvalidEntryEventArgs e);

	#endregion Delegates (2)
}
