/*
 * Connects serial-port barcode scanners to the reader interfaces that a read manager uses.
 * Commands arrive through the read manager's ReaderCommandEvent and are dispatched to ping, start,
 * stop, settings and terminate operations. Every command, handled or not, is answered with a
 * ReaderResponse. Device definitions come from ConfigManager when it is initialized, or otherwise
 * from a serialized "SerialSettings" entry in the reader settings; devices marked for autoload
 * become configuration names. ReaderStart opens one scanner per configuration name and forwards
 * each barcode as ReaderReadDataEvent. A non-null _scanner marks the reader as running, so start,
 * stop, the settings dialog and dispose all check it and reset it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Elledor.Scanner.Reader.ReaderPCExt;

namespace Elledor.Scanner.Reader {
    public class PCSerial : IReader, Elledor.Scanner.Reader.IReaderInfo, Elledor.Scanner.Reader.IReaderCommands, Elledor.Scanner.Reader.IReaderEvents, IDisposable, IReaderShowSettings {

        /// <summary>
        /// Running scanners keyed by configuration name; null means the reader is stopped, and
        /// ReaderStart only builds a new dictionary while this is null.
        /// </summary>
        protected Dictionary<string, IScanner> _scanner;
        /// <summary>
        /// Status text for the current command; it is cleared at the start of each command and sent
        /// back in its response.
        /// </summary>
        protected string ScanManagerMessage;
        private ConfigManager _confManager;
        /// <summary>
        /// Watches for serial port events and forwards them as ReaderDeviceAdded; it is disposed
        /// and set to null by Dispose, which later Dispose calls use as their guard.
        /// </summary>
        protected SerialPort PortScanner = new SerialPort();
        private bool _ReaderReadDataEventIgnore = false;
        private bool _ReaderSettingsChangedEventIgnore = false;
        private bool _ReaderStatusEventIgnore = false;
        private bool _ReaderDeviceAddedIgnore = false;
        /// <summary>
        /// The handler is subscribed here, so the instance answers read manager commands until
        /// Dispose detaches it. The status event is raised with the default value of _ReaderStatus.
        /// </summary>
        public PCSerial(IReadManager readManager) {
            _ReadManager = readManager;
            _ReadManager.ReaderCommandEvent += _ReadManager_ReaderCommandEvent;
            PortScanner.SerialPortEvent += PCSerial_SerialPortEvent;
            PortScanner.SerialPortEventEnabled = true;
            OnReaderStatusEvent();
	}
        protected void _ReadManager_ReaderCommandEvent(object sender, IReaderCommandEventArgs e)
        {
            // An empty ReaderID list addresses every reader; a non-empty list must contain this
            // instance's GUID, or the command is ignored with no response.
            if ((e.ReaderID.Count > 0) && (!e.ReaderID.Contains(_ReaderID))) return;
            ScanManagerMessage = string.Empty;
            Enum_ReaderResponses ReaderResponse = Enum_ReaderResponses.None;
            // These stay empty unless the case fills them, so most responses carry empty arrays.
            Enum_ReaderCommand[] SuportedCommands = new Enum_ReaderCommand[] {};
            string[] AttachedReaderID = new string[] { };
            switch (e.ReaderCommand)
            {
                case Enum_ReaderCommand.AttachedReaderIDs:
                    {
                        AttachedReaderID = this.AttachedReaderIDs;
                        ReaderResponse = Enum_ReaderResponses.Success;
                    }
                    break;
                case Enum_ReaderCommand.Ping:
                    {
                        ReaderResponse = Enum_ReaderResponses.Success;
                    }
                    break;
                case Enum_ReaderCommand.SupportedCommands:
                    {
                        // This is the list that callers receive as the commands this reader
                        // accepts.
                        SuportedCommands = new Enum_ReaderCommand[]{
                            Enum_ReaderCommand.SupportedCommands,
                            Enum_ReaderCommand.Ping,
                            Enum_ReaderCommand.Terminate, 
                            Enum_ReaderCommand.Start, 
                            Enum_ReaderCommand.Stop, 
                            Enum_ReaderCommand.ShowSettings,
                        };
                        AttachedReaderID = this.AttachedReaderIDs;
                        ReaderResponse = Enum_ReaderResponses.Success;
                    }
                    break;
                case Enum_ReaderCommand.ShowSettings:
                    {
                        // A cancelled dialog is reported as Cancel.
                        if (this.ReaderShowSettings())
                        {
                            ReaderResponse = Enum_ReaderResponses.OK;
                            OnReaderSettingsChangedEvent();
                        }
                        else
                        {
                            ReaderResponse = Enum_ReaderResponses.Cancel;
                        }
                    }
                    break;
                case Enum_ReaderCommand.Start:
                    {
                        if (this.ReaderStart())
                        {
                            ReaderResponse = Enum_ReaderResponses.Success;
                        }
                        else
                        {
                            ReaderResponse = Enum_ReaderResponses.Fail;
                        }
                    }
                    break;
                case Enum_ReaderCommand.Stop:
                    {
                        if (this.ReaderStop())
                        {
                            ReaderResponse = Enum_ReaderResponses.Success;
                        }
                        else
                        {
                            ReaderResponse = Enum_ReaderResponses.Fail;
                        }
                    }
                    break;
                case Enum_ReaderCommand.Terminate:
                    {
                        // After Dispose, _ReadManager is null, but the response below still
                        // reaches the caller through e.
                        this.Dispose();
                        ReaderResponse = Enum_ReaderResponses.Success;
                    }
                    break;
            }
            // A response is added for every command, including ones not handled above, which
            // report None. The field is passed directly, so no lazy reload of configuration
            // names happens here.
            e.AddRespondingReader(new Elledor.Scanner.Reader.ReaderResponse(this._ReaderSourceObject, this._ReaderName, this._ReaderID,
                this._ReaderStatus, this._ReaderType, ReaderPortIDs, ReaderResponse, ScanManagerMessage,
                this._ConfigurationNames, SuportedCommands, AttachedReaderID));
        }
        /// <summary>
        /// The finalizer takes the Dispose(false) path, which stops scanners without raising the
        /// status event.
        /// </summary>
        ~PCSerial()
        {
            Dispose(false);
        }
        /// <summary>
        /// The ConfigManager is created on first access and reused after that.
        /// </summary>
        public ConfigManager ConfManager
        {
            get
            {
                if (_confManager == null)
                {
                    _confManager = new ConfigManager();
                }
                return _confManager;
            }
        }
        /// <summary>
        /// Any exception from building the scanner is caught, and its message replaces the default
        /// failure text in ScanManagerMessage; the caller then receives null.
        /// </summary>
        private IScanner GetScanner(string name)
        {
            IScanner scanner = null;
            try
            {
                scanner = StartSerialScanner(name);
            }
            catch(Exception ex)
            {
                ScanManagerMessage = ex.Message;
            }
            
            return scanner;
        }
        
        /// <summary>
        /// Only the first device whose Name matches (case-insensitively, invariant culture) is
        /// used. A device whose InitializeReader fails is still returned; ReaderStart calls
        /// InitializeReader again and keeps the scanner only if that call succeeds.
        /// </summary>
        private IScanner StartSerialScanner(string name)
        {
            SerialPort scanner = null;
            // The default failure text stays if no section is found or no device name matches, and
            // the method then returns null.
            ScanManagerMessage = "Failed to connect serial scanner.";
            SerialPortSettings section = null;

            // When the config section cannot be read, the exception is swallowed and section stays
            // null, so the method returns null.
            if (ConfigManager.Initialized)
            {
                try
                {
                    section = ConfManager.GetSerialSettingsSection("SerialSettings");
                }
                catch
                {
                }
            }
            else
            {
                string serialSettings = null;
                if (_ReaderSettings.TryGetValue("SerialSettings", out serialSettings))
                {
                    // The stored string is deserialized on each call, so changes made through
                    // ReaderSettingsSet take effect on the next start.
                    section = SerialPortSettings.StringDeSerialize("SerialSettings", _ReaderSettings["SerialSettings"]);
                }
            }

            if (null != section)
            {
                foreach (SerialPortConfigElement device in section.serialportCollection)
                {
                    if (device.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                    {
                        scanner = new SerialPort();
                        // Errors from SetSerial are ignored, and InitializeReader is attempted
                        // anyway.
                        try
                        {
                            scanner.SetSerial(device.COMPortName, device.SerialPortBaudRate, device.SerialPortDataBits, device.SerialPortHandshake, device.SerialPortParity, device.SerialPortStopBits);
                        }
                        catch
                        {
                        }
                        if (!scanner.InitializeReader())
                        {
                            break;
                        }
                        // Status is set to Initialized here, but no status event is raised until
                        // ReaderStart reaches Started.
                        _ReaderStatus = Enum_ReaderStatus.Initialized;
                        ScanManagerMessage = "Device successfully connected.";
                        break;
                    }
                }
            }
            return scanner;
        }
        /// <summary>
        /// The name must already be a key in _scanner, otherwise the indexer throws; ReaderStart
        /// therefore stores the scanner before calling this.
        /// </summary>
        private void WireUpScanner(string name)
        {
            _scanner[name].StartRead();
            _scanner[name].BarcodeScannedEvent += PCSerial__scanner_BarcodeScannedEvent;
        }
        protected void PCSerial_SerialPortEvent(object sender, Elledor.Scanner.Reader.ReaderPCExt.SerialPortEventArgs e)
        {
            OnReaderDeviceAdded(e);
        }
        /// <summary>
        /// Scanned data is forwarded as binary with its length and barcode type. An exception
        /// thrown by a subscriber is swallowed, so it cannot reach the scanner that raised the
        /// event.
        /// </summary>
        private void PCSerial__scanner_BarcodeScannedEvent(object sender, BarcodeReadArgs e)
        {
            if (!ReaderReadDataEventIgnore)
            {
                if (null != ReaderReadDataEvent)
                {
                    byte[] data = e.Data;
                    try
                    {
                        ReaderReadDataEvent(this, new IReaderReadDataEventArgs(data.Length, data, e.BarcodeType) { ReaderDataReturnType = Enum_ReaderDataReturnType.Binary });
                    }
                    catch
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds _ConfigurationNames from the devices that have deviceautoload set, keyed by COM
        /// port. Dictionary.Add throws on a repeated port, and the catch skips that device. For
        /// example, autoload devices A and B both on COM3 give only A. With no section, the result
        /// is an empty array.
        /// </summary>
        protected void LoadConfigurationNames()
        {
            Dictionary<string, string> readerConfigNames = new Dictionary<string, string>();
            SerialPortSettings section = null;

            if (ConfigManager.Initialized)
            {
                try
                {
                    section = ConfManager.GetSerialSettingsSection("SerialSettings");
                }
                catch
                {
                }
            }
            else
            {
                string serialSettings = null;
                if (_ReaderSettings.TryGetValue("SerialSettings", out serialSettings))
                {
                    section = SerialPortSettings.StringDeSerialize("SerialSettings", _ReaderSettings["SerialSettings"]);
                }
            }

            if (null != section)
            {
                foreach (SerialPortConfigElement device in section.serialportCollection)
                {
                    try
                    {
                        if (device.deviceautoload)
                        {
                            readerConfigNames.Add(device.COMPortName, device.Name);
                        }
                    }
                    catch 
                    { 
                    }
                }
            }
            // Values of the Dictionary come out in enumeration order, which the names then keep.
            _ConfigurationNames = new string[readerConfigNames.Values.Count];
            readerConfigNames.Values.CopyTo(_ConfigurationNames, 0);
        }
        public bool ReaderReadDataEventIgnore
        {
            get
            {
                return _ReaderReadDataEventIgnore;
            }

            set
            {
                _ReaderReadDataEventIgnore = value;
            }
        }

        public bool ReaderSettingsChangedEventIgnore
        {
            get
            {
                return _ReaderSettingsChangedEventIgnore;
            }

            set
            {
                _ReaderSettingsChangedEventIgnore = value;
            }
        }

        public bool ReaderStatusEventIgnore
        {
            get
            {
                return _ReaderStatusEventIgnore;
            }

            set
            {
                _ReaderStatusEventIgnore = value;
            }
        }

        /// <summary>
        /// Setting this flag also switches PortScanner's event delivery off or on. After Dispose,
        /// PortScanner is null and the resulting exception is swallowed.
        /// </summary>
        public bool ReaderDeviceAddedIgnore
        {
            get
            {
                return _ReaderDeviceAddedIgnore;
            }

            set
            {
                _ReaderDeviceAddedIgnore = value;
                try
                {
                    PortScanner.SerialPortEventEnabled = !(_ReaderDeviceAddedIgnore);
                }
                catch { }
            }
        }

        /*
        * Events
        */
        public event IReaderDeviceAddedEventHandler ReaderDeviceAdded;
        /// <summary>
        /// The port list from the serial event is wrapped in the reader's own event args.
        /// </summary>
        private void OnReaderDeviceAdded(Elledor.Scanner.Reader.ReaderPCExt.SerialPortEventArgs e)
        {
            if (ReaderDeviceAddedIgnore)
            {
                return;
            }
            if (null != ReaderDeviceAdded)
            {
                IReaderDeviceAddedEventArgs deviceEvent = new IReaderDeviceAddedEventArgs(e.Ports);
                ReaderDeviceAdded(this, deviceEvent);
            }
        }
        public event IReaderReadDataEventHandler ReaderReadDataEvent;
        public event IReaderSettingsChangedEventHandler ReaderSettingsChangedEvent;
        public event IReaderStatusEventHandler ReaderStatusEvent;
        /// <summary>
        /// Subscribers receive the live _ReaderSettings dictionary; exceptions they throw are
        /// swallowed.
        /// </summary>
        protected void OnReaderSettingsChangedEvent()
        {
            if (ReaderSettingsChangedEventIgnore)
            {
                return;
            }
            if (null != ReaderSettingsChangedEvent)
            {
                IReaderSettingsChangedEventArgs settingsEvent = new IReaderSettingsChangedEventArgs(_ReaderSettings);
                try
                {
                    ReaderSettingsChangedEvent(this, settingsEvent);
                }
                catch { }
            }
        }
        protected void OnReaderStatusEvent()
        {
            if (ReaderStatusEventIgnore)
            {
                return;
            }
            if (null != ReaderStatusEvent)
            {
                IReaderStatusEventArgs statusEvent = new IReaderStatusEventArgs(_ReaderStatus);
                try
                {
                    ReaderStatusEvent(this, statusEvent);
                }
                catch { }
            }
        }
        /*
        * Commands
        */
        public bool ReaderStart()
        {
            bool val = false;
            if (null == _scanner)
            {
                // The ConfigurationNames getter reloads the names when the array is empty, so this
                // count may come from a fresh read of the settings.
                if (ConfigurationNames.Length > 0)
                {
                    _scanner = new Dictionary<string, IScanner>();
                    foreach (string config in ConfigurationNames)
                    {
                        IScanner s = GetScanner(config);
                        if (null != s)
                        {
                            if (s.InitializeReader())
                            {
                                _scanner[config] = s;
                                WireUpScanner(config);
                            }
                        }
                    }
                    // The Started status and its event are raised only when at least one scanner
                    // started.
                    if (_scanner.Count > 0)
                    {
                        _ReaderStatus = Enum_ReaderStatus.Started;
                        val = true; OnReaderStatusEvent();
                    }
                    else { _scanner = null; }
                }
            }
            else { val = true; }
            return val;
        }
        public bool ReaderStop()
        {
            return this.ReaderStop(false);
        }
        /// <summary>
        /// The handler is detached before each scanner is stopped, so barcodes are no longer
        /// forwarded while the scanners shut down. When skipmsg is true, the message and status are
        /// left unchanged and no status event is raised; the settings dialog and finalizer use that
        /// path. When nothing is running, the result is still true.
        /// </summary>
        protected bool ReaderStop(bool skipmsg)
        {
            bool val = false;
            if (null != _scanner)
            {
                string[] deviceNames = new string[_scanner.Count];
                _scanner.Keys.CopyTo(deviceNames, 0);
                foreach (string config in deviceNames)
                {
                    _scanner[config].BarcodeScannedEvent -= PCSerial__scanner_BarcodeScannedEvent;
                    _scanner[config].StopRead();
                    _scanner[config].TerminateReader();
                }
                _scanner.Clear();
                _scanner = null;
                if (!skipmsg)
                {
                    ScanManagerMessage = "Device Stopped"; _ReaderStatus = Enum_ReaderStatus.UnInitialized;
                }
                val = true;
                if (!skipmsg) { OnReaderStatusEvent(); }
            }
            else { val = true; }
            return val;
        }
        public bool ReaderReset()
        {
            return false;
        }
        public IDictionary<string, string> ReaderSettingsGet()
        {
            return _ReaderSettings;
        }
        /// <summary>
        /// The caller's dictionary itself is stored, not a copy. Configuration names are reloaded
        /// only when the new settings contain "SerialSettings"; otherwise the previous names
        /// remain.
        /// </summary>
        public void ReaderSettingsSet(IDictionary<string, string> value)
        {
            _ReaderSettings = value;
            if (_ReaderSettings.ContainsKey("SerialSettings"))
            {
                LoadConfigurationNames();
            }
        }
         /// <summary>
         /// A running reader is stopped without a status change, then restarted whether the dialog
         /// was accepted or cancelled. A failed restart sets UnInitialized and raises the status
         /// event. The method returns true only on OK.
         /// </summary>
         public bool ReaderShowSettings()
        {
            bool val = false;
            bool readerStarted = (null != _scanner);
            if (readerStarted)
            {
                ReaderStop(true);
            }
            SerialPortSettingsDialog settingsDialog = new SerialPortSettingsDialog();
            // The dialog receives the same dictionary object that _ReaderSettings holds, not a
            // copy.
            settingsDialog.ReaderSettings = ReaderSettingsGet();
            if (DialogResult.OK == settingsDialog.ShowDialog())
            {
                // The names are reloaded before the restart below, so ReaderStart opens the
                // devices from the accepted settings.
                LoadConfigurationNames(); val = true;
            }
            // The restart is tried whenever the reader was running before, including after Cancel.
            if (readerStarted && !ReaderStart())
            {
                _ReaderStatus = Enum_ReaderStatus.UnInitialized; OnReaderStatusEvent();
            }
            return val;
        }
        public string ReaderSettingsLabel
        {
            get { return "Serial"; }
        }

        protected Enum_ReaderSourceObject _ReaderSourceObject = Enum_ReaderSourceObject.PCSerial;
        public Enum_ReaderSourceObject ReaderSourceObject
        {
            get { return this._ReaderSourceObject; }
        }

        protected string[] _ConfigurationNames = new string[]{};
        /// <summary>
        /// An empty array triggers a reload on each read, so after an empty load, each read of this
        /// property tries again.
        /// </summary>
        public string[] ConfigurationNames
        {
            get
            {
                if (_ConfigurationNames.Length < 1)
                {
                    LoadConfigurationNames();
                }
                return _ConfigurationNames;
            }
        }
        /// <summary>
        /// A new SerialPort is created just to read its port names; any exception yields an empty
        /// array.
        /// </summary>
        public string[] AttachedReaderIDs   
        {
            get
            {
                string[] serialAry = new string[] { };
                try
                {
                    SerialPort serialReader = new SerialPort();
                    serialAry = new string[serialReader.PortNamesArray.Length];
                    serialReader.PortNamesArray.CopyTo(serialAry, 0);
                }
                catch
                {
                }
                return serialAry;
            }
        }
        /*
        * Identification
        */
        protected string _ReaderName = "PCSerial";
        public string ReaderName { get { return this._ReaderName; } set { } }
        /// <summary>
        /// A new GUID for each instance, matched against the ReaderID list in incoming commands.
        /// </summary>
        protected string _ReaderID = System.Guid.NewGuid().ToString();
        public string ReaderID { get { return this._ReaderID; } }
        protected Enum_ReaderStatus _ReaderStatus;
        public Enum_ReaderStatus ReaderStatus { get { return this._ReaderStatus; } }
        protected Enum_ReaderType _ReaderType;
        public Enum_ReaderType ReaderType { get { return this._ReaderType; } }
        protected IDictionary<string, string> _ReaderSettings = new Dictionary<string, string>();
        /// <summary>
        /// Returns the configuration names of the running scanners, or an empty array when stopped.
        /// </summary>
        public string[] ReaderPortIDs { 
            get {
                if (null == _scanner) { return new string[] { }; }
                string[] s = new string[_scanner.Count];
                _scanner.Keys.CopyTo(s, 0);
                return s;
            }
        }
        protected IReadManager _ReadManager;
        public IReadManager ReadManager { get { return _ReadManager; } }
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// With disposing true, the instance detaches from the read manager and stops through
        /// ReaderStop(), which raises the status event. From the finalizer, scanners are stopped
        /// silently and the status is set to UnInitialized without an event.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose finds the port already released and does nothing.
            if (PortScanner == null)
                return;
            if (disposing)
            {
                _ReadManager.ReaderCommandEvent -= _ReadManager_ReaderCommandEvent;
                _ReadManager = null;
                ReaderStop();
            }
            else {
                if (null != _scanner) { ReaderStop(true); }
                ScanManagerMessage = "Device Stopped"; _ReaderStatus = Enum_ReaderStatus.UnInitialized;
            }
            PortScanner.SerialPortEvent -= PCSerial_SerialPortEvent;
            PortScanner.Dispose();
            PortScanner = null;
        }
   }

}
