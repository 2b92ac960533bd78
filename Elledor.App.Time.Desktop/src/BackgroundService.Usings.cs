namespace Elledor.App.Time.Desktop {
    using Elledor.Common.Time.Desktop;
    using Elledor.Common.Time.Desktop.Contracts;
    using Elledor.Common.Time.Desktop.Utility;
    using Elledor.Core;
}
