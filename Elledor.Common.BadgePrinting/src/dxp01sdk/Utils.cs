using System.Collections.Generic;
using System.IO.MemoryMappedFiles;

using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using Elledor.App.Common.Validate;



#region Check Numbers
/// <summary>
/// Twenty-two static lookup tables keyed by string; nothing here sets them, so each stays null
/// until filled elsewhere.
/// </summary>
internal class CheckNumbers {
    internal static Dictionary<string, int> Table01;
    internal static Dictionary<string, int> Table02;
    internal static Dictionary<string, int> Table03;

    internal static Dictionary<string, int> Table04;
    internal static Dictionary<string, int> Table05;
    internal static Dictionary<string, int> Table06;
    internal static Dictionary<string, int> Table07;
    internal static Dictionary<string, int> Table08;
    internal static Dictionary<string, int> Table09;
    internal static Dictionary<string, int> Table10;
    internal static Dictionary<string, int> Table11;
    internal static Dictionary<string, int> Table12;
    internal static Dictionary<string, int> Table13;
    internal static Dictionary<string, int> Table14;
    internal static Dictionary<string, int> Table15;
    internal static Dictionary<string, int> Table16;
    internal static Dictionary<string, int> Table17;
    internal static Dictionary<string, int> Table18;
    internal static Dictionary<string, int> Table19;
    internal static Dictionary<string, int> Table20;
    internal static Dictionary<string, int> Table21;
    internal static Dictionary<string, int> Table22;
}
namespace dxp01sdk {
    // MessageSeverity Code Types
    public enum MessageSeverity : int {
        /// <summary>
        /// Lower values are more severe: alert is 1 and notice is 5.
        /// </summary>
        _ALERT = 1,
        _CRITICAL = 2,
        _ERROR = 3,
        _WARNING = 4,
        _NOTICE = 5
    };
    // Actions Code Types
    public enum Actions : int {
        /// <summary>
        /// Action codes start at 100, so they cannot be confused with severity or status values
        /// from 1 to 7.
        /// </summary>
        Cancel = 100,
        Resume = 101,
        Restart = 102
    };
    // Printer States
    public enum PrinterStatus : int {
        /// <summary>
        /// Status values run from 1 to 7; 0 is not defined.
        /// </summary>
        Printer_Unavailable = 1, // The printer is not communicating with the PC.
        Printer_Ready = 2, // The printer is online and ready to accept print jobs.
        Printer_Busy = 3, // The printer is online but busy.
        Printer_Paused = 4, // The printer has been manually paused with a button on the user interface.
        Printer_Suspended = 5, // The printer has encountered an error and is suspended.
        Printer_Initialize = 6, // The printer is initializing.
        Printer_Shutdown = 7 // The printer is shutting down.
    };
    // PortType
    public enum PortType : int {
        /// <summary>
        /// The printer connection is either USB or network.
        /// </summary>
        USB = 1,
        Network = 2
    };
}
#endregion
