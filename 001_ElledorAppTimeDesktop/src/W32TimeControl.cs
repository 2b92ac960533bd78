namespace Elledor.App.Time.Desktop {
    using Elledor.Common.Time.Desktop;
    using Elledor.Common.Time.Desktop.Contracts;
    using Elledor.Common.Time.Desktop.Utility;
    using Elledor.Core;

    internal enum W32TimeControl {
        Start,
        Stop,
        Restart
    }
}
