/*
 * Presents attached USB HID barcode scanners as one reader. It lists devices through WMI and
 * registry lookups, leaving out keyboards and mice. For each configured autoload device that is
 * attached it starts a USBHID scanner and forwards scanned barcodes as read-data events. It
 * answers read-manager commands and watches WMI Plug and Play events to report when the attached
 * set changes. `_scanner` is null while stopped and doubles as the running flag;
 * `lastAttachedDevices`, `_ReaderStatus` and `ScanManagerMessage` are shared by start, stop,
 * command and device-change paths.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Windows.Forms;

using Microsoft.Win32;

using Elledor.Scanner.Reader.ReaderPCExt;


namespace Elledor.Scanner.Reader
{
    public class PCUSB : IReader, IReaderShowSettings
    {
        /// <summary>
        /// Snapshot of the attached devices, keyed by DevDevice. It is seeded in PCUSBinit and
        /// replaced only when OnReaderDeviceAdded sees a different set, so it is the baseline for
        /// change detection.
        /// </summary>
        protected Dictionary<string, USBAttachedDevices> lastAttachedDevices = new Dictionary<string, USBAttachedDevices>();
        protected Enum_ReaderSourceObject _ReaderSourceObject = Enum_ReaderSourceObject.PCUSB;
        protected string _ReaderName = "PCUSB";
        /// <summary>
        /// A fresh GUID per instance, so a command that lists reader ids reaches this instance only
        /// when it names this value.
        /// </summary>
        protected string _ReaderID = Guid.NewGuid().ToString();
        protected IDictionary<string, string> _ReaderSettings = new Dictionary<string, string>();
        private string[] _ReaderPortIDs = new string[] { };
        protected string[] _ConfigurationNames = new string[] { };
        /// <summary>
        /// Running scanners keyed by configuration name. Null means stopped; ReaderStart,
        /// ReaderStop and ReaderShowSettings all test that null.
        /// </summary>
        protected Dictionary<string, IScanner> _scanner;
        protected ManagementEventWatcher _mgtEvtWatcher;
        protected ConfigManager _confManager;
        protected string ScanManagerMessage;
        protected string ScannerID;
        /// <summary>
        /// Creates the ConfigManager on first use. Dispose nulls the field, so a later access
        /// builds a new one.
        /// </summary>
        private ConfigManager Config { get { _confManager = _confManager ?? new ConfigManager(); return _confManager; } }

        #region ReaderEvents
        private bool _ReaderReadDataEventIgnore = false;
        public bool ReaderReadDataEventIgnore { get { return _ReaderReadDataEventIgnore; } set { _ReaderReadDataEventIgnore = value; } }

        private bool _ReaderSettingsChangedEventIgnore = false;
        public bool ReaderSettingsChangedEventIgnore { get { return _ReaderSettingsChangedEventIgnore; } set { _ReaderSettingsChangedEventIgnore = value; } }

        private bool _ReaderStatusEventIgnore = false;
        public bool ReaderStatusEventIgnore { get { return _ReaderStatusEventIgnore; } set { _ReaderStatusEventIgnore = value; } }

        private bool _ReaderDeviceAddedIgnore = false;
        public bool ReaderDeviceAddedIgnore { get { return _ReaderDeviceAddedIgnore; } set { _ReaderDeviceAddedIgnore = value; } }
        
        /// <summary>
        /// device add, callback raised, new handler
        /// </summary>
        public event IReaderDeviceAddedEventHandler ReaderDeviceAdded;
        /// <summary>
        /// Runs for every matching WMI event, whether a device was added, removed or changed. It
        /// re-lists the devices and raises ReaderDeviceAdded only when the id set differs from the
        /// snapshot. The event carries every attached id, not only new ones. Example: snapshot
        /// {A,B} and now {A,C}: the counts match but C is missing, so the snapshot becomes {A,C}
        /// and the event gets [A,C]. Now {A}: the counts differ and the event gets [A].
        /// </summary>
        private void OnReaderDeviceAdded(object sender, EventArrivedEventArgs e)
        {
            if (ReaderDeviceAddedIgnore) { return; }

            if (ReaderDeviceAdded != null)
            {
                List<string> newDevices = new List<string>();

                // The WMI and registry query runs only when a handler is subscribed. With no
                // subscriber the snapshot is not refreshed either.
                Dictionary<string, USBAttachedDevices> connectedDevices = AttachedUSB();
                foreach (USBAttachedDevices deviceSettings in connectedDevices.Values)
                {
                    newDevices.Add(deviceSettings.DevDevice);
                }

                IReaderDeviceAddedEventArgs readerDeviceAddedEvent = new IReaderDeviceAddedEventArgs(newDevices.ToArray());

                // Keys are unique, so equal counts plus every current id being in the snapshot
                // means the two sets are identical.
                bool found = true;
                if (connectedDevices.Count == lastAttachedDevices.Count)
                {
                    foreach (USBAttachedDevices device in connectedDevices.Values)
                    {
                        if (!lastAttachedDevices.ContainsKey(device.DevDevice))
                        {
                            found = false;
                            break;
                        }
                    }
                }
                else
                {
                    found = false;
                }

                if (found == false)
                {
                    lastAttachedDevices.Clear();
                    foreach (USBAttachedDevices device in connectedDevices.Values)
                    {
                        // Stores a separate instance rather than the object just enumerated.
                        lastAttachedDevices.Add(device.DevDevice, device.Copy());
                    }

                    ReaderDeviceAdded(this, readerDeviceAddedEvent);
                }
            }
        }
        /// <summary>
        /// new data, callback raised, new handler
        /// </summary>
        public event IReaderReadDataEventHandler ReaderReadDataEvent;
        /// <summary>
        /// settings changed, callback raised, new handler
        /// </summary>
        public event IReaderSettingsChangedEventHandler ReaderSettingsChangedEvent;
        /// <summary>
        /// reader status changed, callback raised, new handler
        /// </summary>
        public event IReaderStatusEventHandler ReaderStatusEvent;
        /// <summary>
        /// Any exception from a status handler is swallowed, so raising the event never makes
        /// start, stop or dispose fail.
        /// </summary>
        protected void OnReaderStatusEvent()
        {
            if (ReaderStatusEventIgnore) { return; }

            if (ReaderStatusEvent != null)
            {
                IReaderStatusEventArgs readerstatusEvent = new IReaderStatusEventArgs(_ReaderStatus);
                try
                {
                    ReaderStatusEvent(this, readerstatusEvent);
                }
                catch
                { }
            }
        }
        protected void OnReaderSettingsChangedEvent()
        {
            // Exceptions from settings handlers are swallowed below, as for status.
            if (ReaderSettingsChangedEventIgnore) { return; }

            if (ReaderSettingsChangedEvent != null)
            {
                // Passing the data this way allows the receiver the option of manipulating the data and returning it.
                IReaderSettingsChangedEventArgs readerData = new IReaderSettingsChangedEventArgs(_ReaderSettings);
                try
                {
                    ReaderSettingsChangedEvent(this, readerData);
                }
                catch
                { }
            }
        }
        #endregion

        #region IReaderInfo implementation
        public Enum_ReaderSourceObject ReaderSourceObject { get { return _ReaderSourceObject; } }
        /// <summary>
        /// The setter discards its value, so the name is always "PCUSB".
        /// </summary>
        public string ReaderName { get { return _ReaderName; } set { } }
        public string ReaderID { get { return _ReaderID; } }
        public string[] ConfigurationNames 
        {
            // Names load lazily. An empty result is reloaded on every read, so configuration added
            // later is picked up.
            get {if (_ConfigurationNames.Length < 1) { LoadConfigurationNames(); } return _ConfigurationNames;} 
        }
        public string[] AttachedReaderIDs
        {
            get 
            {
                List<string> ids = new List<string>();
                // Each read runs a fresh WMI enumeration and registry lookup, so it can take up to
                // the query timeout.
                Dictionary<string, USBAttachedDevices> connectedDevices = AttachedUSB();
                foreach (USBAttachedDevices deviceSettings in connectedDevices.Values)
                {
                    ids.Add(deviceSettings.DevDevice);
                }

                return ids.ToArray();
            }
        }
        protected Enum_ReaderStatus _ReaderStatus = Enum_ReaderStatus.UnInitialized;
        public Enum_ReaderStatus ReaderStatus { get { return _ReaderStatus; } }
        protected Enum_ReaderType _ReaderType;
        public Enum_ReaderType ReaderType { get { return _ReaderType; } }

        /// <summary>
        /// Returns the configuration names of the scanners that started, or an empty array while
        /// stopped.
        /// </summary>
        public string[] ReaderPortIDs
        {
            get
            {
                if (_scanner == null) { return new string[] { }; }
                string[] result = new string[_scanner.Count];
                _scanner.Keys.CopyTo(result, 0);
                return result;
            }
        }
        #endregion

        #region IReaderCommands implementation
        /// <summary>
        /// Calling this while already running returns true and changes nothing. Each configuration
        /// starts on its own: one failing sets Failed, but the others continue, and Started
        /// replaces that error if any of them started.
        /// </summary>
        public bool ReaderStart()
        {
            // With no configuration names this returns false, leaves `_scanner` null and leaves
            // the status unchanged.
            var ret = false;
            if (_scanner == null)
            {
                try
                {
                    if (ConfigurationNames.Length > 0)
                    {
                        _scanner = new Dictionary<string, IScanner>();

                        foreach (string configurationName in ConfigurationNames)
                        {
                            // Returns null when the configured device is not attached; such a
                            // configuration is skipped without changing the status.
                            // ScanManagerMessage is overwritten on each pass, so afterwards it
                            // describes the last configuration tried.
                            var scanner = StartUSBScanner(configurationName);

                            try
                            {
                                if (scanner != null && scanner.InitializeReader())
                                {
                                    _scanner[configurationName] = scanner;
                                    WireUpScanner(configurationName);
                                }
                            }
                            catch
                            {
                                ScanManagerMessage = "failed to InitializeReader.";
                                _ReaderStatus = Enum_ReaderStatus.Failed;
                            }
                        }

                        // If nothing started, `_scanner` goes back to null so a later call retries
                        // instead of reporting "already running".
                        if (_scanner.Count > 0)
                        {
                            _ReaderStatus = Enum_ReaderStatus.Started;
                            ret = true;
                            OnReaderStatusEvent();
                        }
                        else
                        {
                            _scanner = null;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Catches failures outside the per-scanner try, such as from loading names,
                    // the WMI device query or the scanner lookup.
                    ScanManagerMessage = ex.Message;
                    _ReaderStatus = Enum_ReaderStatus.Failed;
                }
            }
            else { ret = true; }
            return ret;
        }

        public bool ReaderStop()
        {
            return ReaderStop(false);
        }

        /// <summary>
        /// When `skipmsg` is true the scanners are torn down but the status and message are kept
        /// and no status event fires; ReaderShowSettings uses this for its temporary stop. Keys are
        /// copied first because the loop indexes the dictionary it later clears. The result is true
        /// whether or not anything was running.
        /// </summary>
        protected bool ReaderStop(bool skipmsg)
        {
            var ret = false;
            if (_scanner != null)
            {
                var keys = new string[_scanner.Count];
                _scanner.Keys.CopyTo(keys, 0);

                foreach(string key in keys)
                {
                    // The barcode handler is detached before reading stops and the scanner is
                    // terminated.
                    _scanner[key].BarcodeScannedEvent -= _scanner_BarcodeScannedEvent;
                    _scanner[key].StopRead();
                    _scanner[key].TerminateReader();
                }
                _scanner.Clear();
                _scanner = null;
                if (!skipmsg)
                {
                    ScanManagerMessage = "Device Stopped";
                    _ReaderStatus = Enum_ReaderStatus.UnInitialized;
                }
                ret = true;
                if (!skipmsg)
                {
                    OnReaderStatusEvent();
                }
            }
            else { ret = true; }
            return ret;
        }

        public bool ReaderReset()
        {
            // Reset is not supported and always reports false.
            return false;
        }
        public IDictionary<string, string> ReaderSettingsGet()
        {
            return _ReaderSettings;
        }
        public void ReaderSettingsSet(IDictionary<string, string> value)
        {
            // Keeps the caller's dictionary object itself. Names are reloaded only if it holds
            // "ConnectedDevices"; otherwise the previous names stay.
            _ReaderSettings = value;
            if (_ReaderSettings.ContainsKey("ConnectedDevices"))
            {
                LoadConfigurationNames();
            }
        }

        /// <summary>
        /// The reader is stopped silently and is restarted afterwards if it was running, whatever
        /// the dialog returns. A failed restart raises the status event, with UnInitialized unless
        /// ReaderStart set Failed. Configuration names are reloaded only on OK.
        /// </summary>
        public bool ReaderShowSettings()
        {
            var ret = false;
            bool wasRunning = !(_scanner == null);
            if (wasRunning)
            {
                ReaderStop(true);
            }
            // The dialog gets a separate instance. Its constructor subscribes to ApplicationExit
            // and starts its own WMI watcher, so it is disposed right after the dialog closes to
            // release both.
            PCUSB instance = new PCUSB();
            USBSettingsDialog settingsDialog = new USBSettingsDialog(instance);
            settingsDialog.ReaderSettings = _ReaderSettings;
            if (settingsDialog.ShowDialog() == DialogResult.OK)
            {
                ret = true;
                // Reloads from ConfigManager when it is initialized, otherwise from the
                // "ConnectedDevices" setting.
                LoadConfigurationNames();
            }
            instance.Dispose();
            instance = null;
            if (wasRunning && !ReaderStart())
            {
                if (_ReaderStatus == Enum_ReaderStatus.Started) { _ReaderStatus = Enum_ReaderStatus.UnInitialized; }
                OnReaderStatusEvent();
            }

            return ret;
        }


        public string ReaderSettingsLabel
        {
            get { return "USB"; }
        }

        #endregion

        #region Implementation
        public IReadManager ReadManager
        {
            get { return _ReadManager; }
        }
        protected IReadManager _ReadManager;
        #endregion

        #region Constructors
        public PCUSB()
        {
            PCUSBinit(null);
        }
        /// <param name="readerManager"></param>
        public PCUSB(IReadManager readerManager)
        {
            PCUSBinit(readerManager);
        }
        /// <summary>
        /// The finalizer passes false, so only the stop and unsubscribe steps run and the managed
        /// fields are not cleared.
        /// </summary>
        ~PCUSB()
        {
            Dispose(false);

        }
        /// <summary>
        /// The read manager is hooked before device monitoring starts. The snapshot is taken last,
        /// so the first watcher event is compared with the devices present at construction.
        /// </summary>
        private void PCUSBinit(IReadManager readerManager)
        {
            Application.ApplicationExit += Application_ApplicationExit;
            // Keep a copy of the device id that was passed since we will need it for matching device messages on the input queue.
            _ReadManager = readerManager;
            if (_ReadManager != null)
            {
                _ReadManager.ReaderCommandEvent += _ReadManager_ReaderCommandEvent;
            }

            // Initialize reader status with change event?
            OnReaderStatusEvent();
            MonitorForDevices();

            lastAttachedDevices = AttachedUSB();
        }

        protected void Application_ApplicationExit(object sender, EventArgs e)
        {
            // Stops the watcher but does not dispose it; Dispose does that.
            if (_mgtEvtWatcher != null)
            {
                _mgtEvtWatcher.Stop();
            }
        }

        #endregion

        #region Events
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void _ReadManager_ReaderCommandEvent(object sender, IReaderCommandEventArgs e)
        {
            // If the e.ReaderID array has count greater than zero, it's a targeted command.  Otherwise,
            // the command is supposed to be serviced by all readers via a broadcast.
            if (e.ReaderID.Count > 0 && !e.ReaderID.Contains(_ReaderID))
            {
                // A targeted command for another reader gets no response from this instance.
                return;
            }

            // Results default to Fail, so a command not handled in the switch is answered
            // with an error.
            ScanManagerMessage = string.Empty;
            // Every command that passes the id check adds exactly one response below. Terminate
            // disposes first, so a reader that was running reports UnInitialized with an empty
            // port list. The response uses the `_ConfigurationNames` field, not the lazy property,
            // so names that were never loaded go out empty.
            Enum_ReaderResponses cmdResult = Enum_ReaderResponses.Fail;
            Enum_ReaderCommand[] supportedCommands = new Enum_ReaderCommand[] { };
            string[] deviceIDs = new string[] { };

            switch (e.ReaderCommand)
            {
                case Enum_ReaderCommand.AttachedReaderIDs:
                    deviceIDs = this.AttachedReaderIDs;
                    cmdResult = Enum_ReaderResponses.Success;
                    break;
                case Enum_ReaderCommand.Ping:
                    cmdResult = Enum_ReaderResponses.Success;
                    break;
                case Enum_ReaderCommand.SupportedCommands:
                    supportedCommands = new Enum_ReaderCommand[] { Enum_ReaderCommand.SupportedCommands, 
                                                                    Enum_ReaderCommand.Ping, 
                                                                    Enum_ReaderCommand.Terminate, 
                                                                    Enum_ReaderCommand.Start, 
                                                                    Enum_ReaderCommand.Stop, 
                                                                    Enum_ReaderCommand.ShowSettings };
                    deviceIDs = this.AttachedReaderIDs;
                    cmdResult = Enum_ReaderResponses.Success;
                    break;
                case Enum_ReaderCommand.ShowSettings:
                    if (this.ReaderShowSettings())
                    {
                        cmdResult = Enum_ReaderResponses.OK;
                        // Settings subscribers are notified only when the dialog returned OK.
                        OnReaderSettingsChangedEvent();
                    }
                    else
                    {
                        cmdResult = Enum_ReaderResponses.Cancel;
                    }
                    break;
                case Enum_ReaderCommand.Start:
                    if (this.ReaderStart())
                    {
                        cmdResult = Enum_ReaderResponses.Success;
                    }
                    else
                    {
                        cmdResult = Enum_ReaderResponses.Fail;
                    }
                    break;
                case Enum_ReaderCommand.Stop:
                    if (this.ReaderStop())
                    {
                        cmdResult = Enum_ReaderResponses.Success;
                    }
                    else
                    {
                        cmdResult = Enum_ReaderResponses.Fail;
                    }
                    break;
                case Enum_ReaderCommand.Terminate:
                    this.Dispose();
                    cmdResult = Enum_ReaderResponses.Success;
                    break;
            }
            // Whether or not a reader will add a response to the response array depends on the source reader management
            // requirement.  There might be some requirement to dispose of commands made to allocated or stopped readers.
            // Those types of considerations depend on what calls the IReader object has, which isn't always the same.
            e.AddRespondingReader(new ReaderResponse(_ReaderSourceObject, _ReaderName, _ReaderID, _ReaderStatus, _ReaderType, this.ReaderPortIDs, cmdResult, this.ScanManagerMessage, this._ConfigurationNames, supportedCommands, deviceIDs));
        }

        #endregion

        #region Event Support Functions

        /// <summary>
        /// Registers a WMI event query on root\CIMV2 for instance operations whose target is a
        /// Win32_PnPEntity. WMI checks for them at a five-second interval, so notifications can lag
        /// a plug or unplug by up to that long.
        /// </summary>
        private void MonitorForDevices()
        {
            // Any failure while setting up the watcher is swallowed, and the reader then runs
            // without hot-plug notifications (as under Mono, whose WMI is not implemented).
            try
            {
                ManagementScope theScope = new ManagementScope("root\\CIMV2");
                theScope.Options.EnablePrivileges = true;
                WqlEventQuery theEvent = new WqlEventQuery();
                theEvent.EventClassName = " __InstanceOperationEvent";
                theEvent.WithinInterval = new TimeSpan(0, 0, 5);
                theEvent.Condition = "TargetInstance ISA 'Win32_PnPEntity' ";
                _mgtEvtWatcher = new ManagementEventWatcher(theScope, theEvent);
                // Each arrival goes straight to OnReaderDeviceAdded, which does the set
                // comparison.
                _mgtEvtWatcher.EventArrived += _mgtEvtWatcher_EventArrived;
                _mgtEvtWatcher.Start();
            }
            catch
            {
            }
        }

        protected void _mgtEvtWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            OnReaderDeviceAdded(sender, e);
        }

        /// <summary>
        /// Keeps only entries marked deviceautoload, in configuration order. A missing hardware
        /// section or device list leaves an empty array.
        /// </summary>
        protected void LoadConfigurationNames()
        {
            List<string> configurationNames = new List<string>();
            var configHardware = GetHardwareSection();
            var periphCollection = configHardware == null ? null : configHardware.Devices;
            if (periphCollection != null)
            {
                if (periphCollection.Count > 0)
                {
                    PeriphConfigElement dev;
                    for (int ix = 0; ix < periphCollection.Count; )
                    {
                        // The index is advanced here rather than in the for header.
                        dev = periphCollection[ix++];

                        if (dev.deviceautoload)
                            configurationNames.Add(dev.Name);
                    }
                }
            }

            _ConfigurationNames = configurationNames.ToArray();
        }

        /// <summary>
        /// `ConfigManager.Initialized` selects the source. If it is set, the config file section is
        /// read and any error there gives null; if not, the "ConnectedDevices" reader setting is
        /// deserialized, and without that key the result is null.
        /// </summary>
        private ConfiguredHardware GetHardwareSection()
        {
            ConfiguredHardware configHardware = null;
            if (ConfigManager.Initialized)
            {
                try
                {
                    configHardware = Config.GetHardwareSection();
                }
                catch
                { }
            }
            else
            { 
                // get its settings if any, load devices if any
                string settings = null;
                if (_ReaderSettings.TryGetValue("ConnectedDevices", out settings))
                {
                    configHardware = ConfiguredHardware.StringDeSerialize("ConnectedDevices", _ReaderSettings["ConnectedDevices"]);
                }
            }

            return configHardware;
        }

        /// <summary>
        /// Takes the first configured device whose name matches case-insensitively and starts it
        /// only if its deviceid is a key of AttachedUSB. Example: an entry named "front" matches
        /// the name "Front"; if its deviceid is not currently attached, or is empty, the result is
        /// null with the "not attached" message. On success ScannerID holds that id, so after
        /// several starts it holds the last one.
        /// </summary>
        private IScanner StartUSBScanner(string name)
        {
            var allAttached = AttachedUSB();
            var configHardware = GetHardwareSection();
            var periphCollection = configHardware == null ? null : configHardware.Devices;
            IScanner ret = null;

            var deviceid = string.Empty;

            if (periphCollection != null)
            {
                if (periphCollection.Count > 0)
                {
                    PeriphConfigElement dev;
                    for (int ix = 0; ix < periphCollection.Count; )
                    {
                        dev = periphCollection[ix++];

                        if (dev.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                        {
                            deviceid = dev.deviceid;
                            break;
                        }
                    }
                }
            }
            if (deviceid != string.Empty && allAttached.ContainsKey(deviceid))
            {
                ret = new USBHID(deviceid);
                ScanManagerMessage = "Device successfully connected.";
                ScannerID = deviceid;
            }
            else
            {
                ScanManagerMessage = "A configured USB device is not attached.";
            }
            return ret;
        }

        /// <summary>
        /// Gets a value from HKEY_LOCAL_MACHINE (read-only).
        /// </summary>
        /// <param name="sKey">Key path</param>
        /// <param name="sName">Value name</param>
        /// <param name="oDefault">Default value</param>
        /// <returns>The registry value if read successful, default value otherwise</returns>
        static object GetRegistryValueLocalMachine(string sKey, string sName, object oDefault)
        {
            // Opens the key read-only and closes it in finally. A missing key or value yields the
            // default; exceptions from opening or reading are not caught here.
            RegistryKey oKey = null;
            object oRetVal = oDefault;

            try
            {
                oKey = Registry.LocalMachine.OpenSubKey(sKey, false);
                if (oKey != null)
                {
                    oRetVal = oKey.GetValue(sName, oDefault);
                }
            }
            finally
            {
                if (oKey != null)
                {
                    oKey.Close();
                    oKey = null;
                }
            }

            return oRetVal;
        }
        /// <summary>
        /// Enumerates Win32_USBControllerDevice associations and keeps the HID devices whose
        /// registry Class is not Keyboard or Mouse. The result is keyed by the id text from "HID"
        /// onward.
        /// </summary>
        public Dictionary<string, USBAttachedDevices> AttachedUSB()
        {
            // https://en.wikipedia.org/wiki/Device_Class
            List<string> notScannerClasses = new List<string>() { "Keyboard", "Mouse" };
            Dictionary<string, USBAttachedDevices> result = new Dictionary<string, USBAttachedDevices>();


            ManagementScope Scope = new ManagementScope("root\\CIMV2");
            ObjectQuery Query;
            // Mono's System.Management has no WMI (its WqlObjectQuery throws NotImplementedException),
            // so no device can be listed there and the result stays empty.
            try { Query = new WqlObjectQuery("Select * From Win32_USBControllerDevice"); }
            catch (NotImplementedException) { return result; }
            EnumerationOptions enumOpt = new EnumerationOptions();
            // Caps the enumeration at ten seconds.
            enumOpt.Timeout = new TimeSpan(0, 0, 10);

            ManagementObjectSearcher Searcher = new ManagementObjectSearcher(Scope, Query, enumOpt);

            try
            { 
                foreach (ManagementObject WmiDevice in Searcher.Get())
                {
                    try
                    {
                        // The Dependent value is an object path ending in DeviceID="..."; taking
                        // the part after '=' and trimming quotes leaves the id with its
                        // backslashes still doubled, e.g. `USB\\VID_1111&PID_2222\\1&2&0&0000`.
                        // Only that text after the first '=' is kept.
                        String DeviceId = (WmiDevice.Properties["Dependent"].Value.ToString().Split(new char[] { '=' })[1]).Trim(new char[] { '"' });
                        int index = DeviceId.IndexOf("HID");
                        //Search For HID Parant IDs
                        if (index >= 0)
                        {
                            // Only the registry path has the doubled backslashes collapsed. The
                            // dictionary key keeps them, so configured device ids must use the
                            // same doubled form to match in StartUSBScanner.
                            string location = string.Format(@"SYSTEM\CurrentControlSet\Enum\{0}", DeviceId.Trim(new char[] { '"' }).Replace(@"\\", @"\"));
                            DeviceId = DeviceId.Substring(index);

                            string devClass = (string)GetRegistryValueLocalMachine(location, "Class", string.Empty);
                            // Exact, case-sensitive match against the two class names. A device
                            // with no Class value reads as the empty string and is kept.
                            if (notScannerClasses.IndexOf(devClass) < 0)
                            {
                                // Dictionary.Add throws on a repeated id; that exception leaves
                                // the method after both finally blocks have disposed the current
                                // object and the searcher.
                                result.Add(DeviceId, new USBAttachedDevices(DeviceId, (string)GetRegistryValueLocalMachine(location, "Class", string.Empty), 
                                    (string)GetRegistryValueLocalMachine(location, "DeviceDesc", string.Empty), 
                                    (string)GetRegistryValueLocalMachine(location, "Mfg", string.Empty), (string)GetRegistryValueLocalMachine(location, "Service", string.Empty)));
                            }
                        }
                    }
                    finally // nested is not unnecessary
                    {
                        // Each WMI object is disposed as soon as it has been read, inside the
                        // loop.
                        if (WmiDevice != null)
                            ((IDisposable)WmiDevice).Dispose();
                    }
                }
            }
            finally
            {
                Searcher.Dispose();
                Searcher = null;   
            }
            return result;
        }

        private void WireUpScanner(string name)
        {
            // Called only after ReaderStart has stored the scanner under this name, since it is
            // looked up here.
            _scanner[name].StartRead();
            _scanner[name].BarcodeScannedEvent += _scanner_BarcodeScannedEvent;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Forwards the raw bytes as Binary data with their length and barcode type. Any exception
        /// is swallowed, including one from handlers or from a null Data array.
        /// </summary>
        private void _scanner_BarcodeScannedEvent(object sender, BarcodeReadArgs e)
        {
            if (this.ReaderReadDataEventIgnore)
            {
                return;
            }

            if (ReaderReadDataEvent != null)
            {
                byte[] inputData = e.Data;
                IReaderReadDataEventArgs readerData;

                try
                {
                    readerData = new IReaderReadDataEventArgs(inputData.Length, inputData, e.BarcodeType);
                    readerData.ReaderDataReturnType = Enum_ReaderDataReturnType.Binary;
                    this.ReaderReadDataEvent(this, readerData);
                }
                catch
                { }
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Dispose of the instance.
        /// </summary>
        public void Dispose()
        {
            // Suppressing finalization stops the finalizer from running Dispose(false) again
            // later.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// IDisposable pattern
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // All teardown is wrapped so that no failure escapes. ReaderStop(false) raises a
            // status event if the reader was running. A second call finds `_scanner` and the
            // watcher already null, so the stop and watcher steps are skipped. Only the disposing
            // branch clears the snapshot and the message fields.
            try
            {
                ReaderStop();
                
                Application.ApplicationExit -= Application_ApplicationExit;

                if (_mgtEvtWatcher != null)
                {
                    try { _mgtEvtWatcher.Stop(); }
                    catch { }
                    _mgtEvtWatcher.EventArrived -= _mgtEvtWatcher_EventArrived;
                    _mgtEvtWatcher.Dispose();
                }
                _mgtEvtWatcher = null;

                if (_ReadManager != null)
                {
                    _ReadManager.ReaderCommandEvent -= _ReadManager_ReaderCommandEvent;
                }
                _ReadManager = null;
                _confManager = null;
            }
            catch { }
            if (disposing)
            {
                if (lastAttachedDevices != null)
                {
                    lastAttachedDevices.Clear();
                }
                lastAttachedDevices = null;

                _scanner = null;
                ScanManagerMessage = null;
                ScannerID = null;
            }
        }
        #endregion
    }
}
