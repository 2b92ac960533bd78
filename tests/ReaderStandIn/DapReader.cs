// Test stand-in for the DAP barcode reader plug-in (ReaderDAPScanner, not in the repository): a
// reader with no device that raises, on Scan(bytes), the read a barcode scanner would.
using System;
using Elledor.Scanner.Reader;

namespace Elledor.Scanner.Reader
{
    /// <summary>
    /// A reader with no device: start and stop only change ReaderStatus, and reads come only from
    /// Scan.
    /// </summary>
    public class DapReader : IReader
    {
        public DapReader(ReaderManager manager) { ReadManager = manager; }

        public IReadManager ReadManager { get; private set; }
        public Enum_ReaderSourceObject ReaderSourceObject { get { return Enum_ReaderSourceObject.DAPDeviceBarcode; } }
        public string ReaderName { get; set; } = "DAP stand-in";
        public string ReaderID { get { return "DAP-STANDIN"; } }
        public Enum_ReaderStatus ReaderStatus { get; private set; } = Enum_ReaderStatus.Initialized;
        public Enum_ReaderType ReaderType { get { return Enum_ReaderType.Scanner; } }
        public string[] ReaderPortIDs { get { return new string[0]; } }
        public string[] ConfigurationNames { get { return new string[0]; } }
        /// <summary>
        /// There are no ports or configurations, so the reader lists only itself as attached.
        /// </summary>
        public string[] AttachedReaderIDs { get { return new[] { ReaderID }; } }

        public bool ReaderStart() { ReaderStatus = Enum_ReaderStatus.Started; return true; }
        public bool ReaderStop() { ReaderStatus = Enum_ReaderStatus.Initialized; return true; }
        public bool ReaderReset() { return true; }

        public event IReaderReadDataEventHandler ReaderReadDataEvent;
        public bool ReaderReadDataEventIgnore { get; set; }
        public event IReaderSettingsChangedEventHandler ReaderSettingsChangedEvent;
        public bool ReaderSettingsChangedEventIgnore { get; set; }
        public event IReaderStatusEventHandler ReaderStatusEvent;
        public bool ReaderStatusEventIgnore { get; set; }
        public event IReaderDeviceAddedEventHandler ReaderDeviceAdded;
        public bool ReaderDeviceAddedIgnore { get; set; }

        /// <summary>
        /// The whole array is passed as the length and data, marked as binary. A null array throws
        /// before any check.
        /// </summary>
        public void Scan(byte[] data)
        {
            var e = new IReaderReadDataEventArgs(data.Length, data, "STANDIN") { ReaderDataReturnType = Enum_ReaderDataReturnType.Binary };
            // A read is dropped unless the reader is started and the event has a subscriber, as a
            // stopped device would give nothing.
            if (ReaderStatus == Enum_ReaderStatus.Started && ReaderReadDataEvent != null) ReaderReadDataEvent(this, e);
        }

        public void Dispose() { }
    }
}
