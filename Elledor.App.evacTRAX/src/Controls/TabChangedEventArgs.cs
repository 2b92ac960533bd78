/*
 * Declares the handler signature for tab-changed events, taking TabChangedEventArgs.
 */
namespace Elledor.App.evacTRAX.Controls
{
    #region Delegates (2)

    public delegate void TabChangedEventHandler(object sender, TabChangedEventArgs args);

    #endregion Delegates (2)
}
