using System;
using Elledor.App.Command.CompanyPAR.ViewModel;

/* Contains enumerations and class definitions that clarify elements of the program */
namespace Elledor.App.Command {
    /// <summary>
    /// Organization tabs in FrmIncident
    /// </summary>
    public enum FrmIncidentTab {
        New,
        Find,
        Auto
    }
    
    /// <summary>
    /// Enumeration of all options tabs
    /// </summary>
    public enum OptionsTab {
        Server,
        Organization,
        Scanners,
        Printing,
        Time
    }

    /// <summary>
    /// Names must match the DefaultExportFormat setting value, which defaults to "GZip".
    /// </summary>
    internal enum ImportExportFormat {
        Unknown,
        BZip2,
        GZip,
        Uncompressed
    }

    [Flags]
    internal enum SoundFlags {
        Async = 0x0001,
        Purge = 0x0040,
        FileName = 0x00020000
    }

}
