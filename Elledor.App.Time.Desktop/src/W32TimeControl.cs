/*
 * Lists the actions, start, stop or restart, that MileRiaService asks ControlW32Time to perform on
 * the time service.
 */
namespace Elledor.App.Time.Desktop {
    using Elledor.Common.Time.Desktop;
    using Elledor.Common.Time.Desktop.Contracts;
    using Elledor.Common.Time.Desktop.Utility;

    internal enum W32TimeControl {
        Start,
        Stop,
        Restart
    }
}
