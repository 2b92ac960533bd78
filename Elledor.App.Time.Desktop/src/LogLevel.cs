/*
 * Defines three log levels whose underlying values are 0, 1 and 2, in the order declared.
 */
namespace Elledor.App.Time.Desktop {
    using System.Security.Principal;

    internal enum LogLevel {
        Information,
        Warning,
        Error
    }
}
