using Elledor.App.evacTRAX.Scanning;

namespace Elledor.App.evacTRAX
{
    /// <summary>
    /// What the forms share at run time: the scan handler, the program folder, the licence key
    /// and the active command server (an empty address means none is selected).
    /// (Used by MainForm, OptionsForm and PrintBadgeForm.)
    /// </summary>
    public class EnvironmentConfig
    {
        public EnvironmentConfig()
        {
            ScanHandler = new EvacueeScanHandler();
            ProgramPath = string.Empty;
            LicenseKey = string.Empty;
            ServerName = string.Empty;
            ServerAddress = string.Empty;
        }

        public EvacueeScanHandler ScanHandler { get; set; }

        public string ProgramPath { get; set; }

        public string LicenseKey { get; set; }

        public string ServerName { get; set; }

        public string ServerAddress { get; set; }
    }
}
