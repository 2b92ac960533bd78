/*
 * Polls a smart card reader on a timer, reads data from the card's containers and passes each
 * block read to listeners as binary reader data. A MyTimer tick calls _Timer_Tick, which asks the
 * ISmartcardManager whether a card is present. It opens a connection, skips a card whose UID
 * matches the last one read, and reads either the General container or the containers named in
 * ContainerItemPriority. Commands from the IReadManager arrive through
 * _ReadManager_ReaderCommandEvent, which starts, stops, configures or disposes the reader and adds
 * one response per command. RequestRead runs the same single-card rules on demand, sharing
 * _prevUID and _SkipInitialCardPresent with the poll.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;

using Elledor.Smartcard;
using System.Diagnostics;
using Elledor.Scanner.Reader;

namespace Elledor.Scanner.Reader
{
    public class ReaderSmartCard : IReader, IReaderInfo, IReaderCommands, IReaderEvents, IDisposable, IReaderRequestRead, IReaderContainerReadPriority, IReaderShowSettings
    {
        /// <summary>
        /// True after ReaderStart, and false once a poll or request sees no card. While true, a
        /// card already on the reader is ignored, so a card must be removed and placed again before
        /// it is read.
        /// </summary>
        private bool _SkipInitialCardPresent = true;
        protected string ScanManagerMessage;
        /// <summary>
        /// Chosen in the constructor; every presence check, connection, UID comparison and reader
        /// list goes through it.
        /// </summary>
        private ISmartcardManager scManager;
        private MyTimer _Timer;
        public const string Setting_Name = "Name";
        public const string Setting_ReadInterval_Milliseconds = "ReadInterval";

        /// <summary>
        /// Set only on Windows CE when the sound type loads and constructs; when null, reads happen
        /// without a sound.
        /// </summary>
        private Type sounderType;
        private object sounder;
        /// <summary>
        /// UID of the card last opened. A card with the same UID is not read again until a poll
        /// sees the reader empty and clears this.
        /// </summary>
        private byte[] _prevUID;

        public ReaderSmartCard(IReadManager readManager)
        {

            // The runtime type test lets the ReaderAmesys subclass get its own manager without a
            // separate constructor.
            if (this is ReaderAmesys)
                scManager = new SmartcardManagerAmesys();
            else
                scManager = new SmartcardManager();

            _ReadManager = readManager;
            _ReadManager.ReaderCommandEvent += new IReaderCommandEventHandler(_ReadManager_ReaderCommandEvent);
            // Raised before any start, so listeners first see the status field's default value.
            OnReaderStatusEvent();

            // Field initializers run before this body, so the interval here is 100 ms unless
            // changed later. The timer only starts when ReaderStart is called.
            _Timer = new MyTimer("SmartCard", 500, _ReaderInterval_Milliseconds);
            _Timer.Tick += new MyTimerTickEventHandler(_Timer_Tick);

            if (PlatformWinCE)
            {
                Type t = null;
                object o = null;
                try
                {
                    // The type is loaded by name with throwOnError false, so a missing assembly
                    // yields null instead of an exception.
                    t = Type.GetType("Elledor.App.Common.WinCESound.CWinCESound, WinCESound", false);
                    if (t != null)
                    {
                        ConstructorInfo ci = t.GetConstructor(new Type[] { typeof(String) });
                        if (ci != null)
                            o = ci.Invoke(new Object[] { @"\windows\alarm2.wav" });
                    }
                }
                catch (Exception e)
                {
                    try { Trace.WriteLine(String.Format("WARNING: Unable to initialize audio player for scan sounds - {0}", e)); }
                    catch { }
                }
                if (o != null)
                {
                    sounder = o;
                    sounderType = t;
                }
            }
        }
        /// <summary>
        /// Xbox acts as the marker for "not yet evaluated"; the first read replaces it with WinCE
        /// or Win32NT.
        /// </summary>
        private static PlatformID _PlatformWinCE = PlatformID.Xbox;
        private static bool PlatformWinCE
        {
            get
            {
                if (_PlatformWinCE == PlatformID.Xbox)
                {   // Platform has not been evaluated, evaluate once
                    if (Environment.OSVersion.Platform == PlatformID.WinCE)
                        _PlatformWinCE = PlatformID.WinCE;
                    else
                        _PlatformWinCE = PlatformID.Win32NT;
                }
                return _PlatformWinCE == PlatformID.WinCE;
            }
        }


        /// <summary>
        /// Runs on a thread-pool thread inside MyTimer's lock. That lock is re-entrant for the same
        /// thread, so the StopTimer and StartTimer calls here do not block.
        /// </summary>
        void _Timer_Tick(object sender, MyTimerTickEventArgs e)
        {
            string reader = ReaderName;
            if (!string.IsNullOrEmpty(reader))
            {
                try
                {
                    // Stopping before the slow card I/O and restarting in the finally keeps a tick
                    // from firing while this one is still reading.
                    _Timer.StopTimer();

                    bool present = scManager.IsCardPresent(reader);

                    if (present)
                    {
                        // A card left on the reader since start is skipped; the finally still
                        // restarts the timer.
                        if (_SkipInitialCardPresent)
                        {
                            return;
                        }

                        List<byte[]> dataReads = new List<byte[]>();
                        Elledor.Smartcard.CardContainer containersRead = Elledor.Smartcard.CardContainer.None;

                        // With no priority list set, only the General container is read.
                        if (ContainerItemPriority == null || ContainerItemPriority.Length == 0)
                        {
                            try
                            {
                                IConnection connection = scManager.OpenConnection(reader);
                                if (connection == null)
                                    return;
                                byte[] uid = connection.GetCardUID();
                                // Same card still on the reader: return without reading. The inner
                                // finally closes the connection and the outer finally restarts
                                // polling.
                                if (scManager.CompareUID(_prevUID, uid))
                                    return;
                                // Saved before the read, so if ReadData then fails, the next ticks
                                // see the same UID and do not try that card again until it is
                                // removed.
                                _prevUID = uid;

                                // Bit flags for the containers this card holds; they go with every
                                // data event raised for this card.
                                containersRead = connection.ContainerItems();
                                byte[] dataRead = null;
                                Elledor.Smartcard.SmartcardResult result = connection.ReadData(Elledor.Smartcard.CardContainer.General, out dataRead);
                                if (result != Elledor.Smartcard.SmartcardResult.Success)
                                {
                                    // The exception leaves this handler after the connection is
                                    // closed and the timer restarted, and MyTimer's catch around
                                    // the Tick call swallows it.
                                    throw new Exception(string.Format("SmartCard Read Failed. {0}", result.ToString()));
                                }

                                if (dataRead != null && dataRead.Length > 0)
                                    dataReads.Add(dataRead);
                            }
                            finally
                            {
                                scManager.CloseConnection();
                            }
                        }
                        else
                        {
                            try
                            {
                                Elledor.Smartcard.SmartcardResult result = Elledor.Smartcard.SmartcardResult.Success;

                                IConnection connection = scManager.OpenConnection(reader);
                                if (connection == null)
                                    return;
                                byte[] uid = connection.GetCardUID();
                                if (scManager.CompareUID(_prevUID, uid))
                                    return;
                                _prevUID = uid;

                                // Names are tried in priority order. Each one maps to one
                                // container and is read only if the card's flags include it.
                                // Example: priority {"MedicalBC", "PersonnelBC"} on a card with
                                // only General: MedicalBC is skipped, then General is read and
                                // added.
                                foreach (string container_Name in ContainerItemPriority)
                                {
                                    byte[] dataRead = null;
                                    if (connection == null)
                                        return;
                                    containersRead = connection.ContainerItems();

                                    // PersonnelBC maps to the General container; unknown names are
                                    // skipped by the default case.
                                    switch (container_Name)
                                    {
                                        case "PersonnelBC":
                                            if ((containersRead & Elledor.Smartcard.CardContainer.General) == Elledor.Smartcard.CardContainer.General)
                                            {
                                                result = connection.ReadData(Elledor.Smartcard.CardContainer.General, out dataRead);
                                                if (result != Elledor.Smartcard.SmartcardResult.Success)
                                                {
                                                    throw new Exception(string.Format("SmartCard Read Failed. {0}", result.ToString()));
                                                }
                                            }
                                            break;
                                        case "MedicalBC":
                                            if ((containersRead & Elledor.Smartcard.CardContainer.Medical) == Elledor.Smartcard.CardContainer.Medical)
                                            {
                                                result = connection.ReadData(Elledor.Smartcard.CardContainer.Medical, out dataRead);
                                                if (result != Elledor.Smartcard.SmartcardResult.Success)
                                                {
                                                    throw new Exception(string.Format("SmartCard Read Failed. {0}", result.ToString()));
                                                }
                                            }
                                            break;
                                        case "CompanyBC":
                                            if ((containersRead & Elledor.Smartcard.CardContainer.Company) == Elledor.Smartcard.CardContainer.Company)
                                            {
                                                result = connection.ReadData(Elledor.Smartcard.CardContainer.Company, out dataRead);
                                                if (result != Elledor.Smartcard.SmartcardResult.Success)
                                                {
                                                    throw new Exception(string.Format("SmartCard Read Failed. {0}", result.ToString()));
                                                }
                                            }
                                            break;
                                        default:
                                            // Skips the data check below and moves to the next
                                            // name.
                                            continue;
                                    }
                                    if (dataRead != null && dataRead.Length > 0)
                                    {
                                        dataReads.Add(dataRead);
                                        // This break leaves the foreach, so without
                                        // ContainerItemsReadAll only the first container that
                                        // returns data is kept.
                                        if (!ContainerItemsReadAll)
                                            break;
                                    }

                                }
                            }
                            finally
                            {
                                scManager.CloseConnection();
                            }
                        }

                        // Nothing is raised when every read came back null or empty.
                        if (dataReads.Count > 0)
                        {

                            if (sounder != null)
                            {
                                // Play is found and called by reflection, so this class needs no
                                // compile-time reference to the sound assembly.
                                MethodInfo pm = sounderType.GetMethod("Play");
                                pm.Invoke(sounder, new Object[] { });
                            }

                            // One event per container read, in the order they were read, all
                            // sharing the same container flags.
                            foreach (byte[] dataRead in dataReads)
                                OnReaderReadDataEvent(dataRead.Length, dataRead, "SmartCard", containersRead);
                        }
                    }
                    else
                    {
                        // An empty reader ends the start-up skip and forgets the last UID, so the
                        // next card placed, even the same one, is read.
                        _SkipInitialCardPresent = false;
                        if (_prevUID != null)
                        {
                            _prevUID = null;
                        }
                    }
                }
                finally
                {
                    // Restarts even after early returns and exceptions; MyTimer then reschedules
                    // the next tick with IntervalMilliseconds.
                    _Timer.StartTimer();
                }
            }
        }

        /// <summary>
        /// An empty ReaderID list addresses every reader; otherwise this reader answers only when
        /// its ReaderID is listed. Each command that reaches the switch adds exactly one response,
        /// and unlisted commands answer Fail.
        /// </summary>
        protected void _ReadManager_ReaderCommandEvent(object sender, IReaderCommandEventArgs e)
        {
            if (e.ReaderID.Count > 0 && !e.ReaderID.Contains(ReaderID))
                return;

            ScanManagerMessage = string.Empty;

            Enum_ReaderResponses responseType = Enum_ReaderResponses.Fail;
            Enum_ReaderCommand[] commands = new Enum_ReaderCommand[0];
            string[] attachedReaderIDs = new string[0];
            switch (e.ReaderCommand)
            {
                case Enum_ReaderCommand.Reset:
                    responseType = Enum_ReaderResponses.Success;
                    break;
                case Enum_ReaderCommand.AttachedReaderIDs:
                    attachedReaderIDs = AttachedReaderIDs;
                    responseType = Enum_ReaderResponses.Success;
                    break;
                case Enum_ReaderCommand.SupportedCommands:
                    // Six slots are allocated and five are filled.
                    commands = new Enum_ReaderCommand[6];
                    commands[0] = Enum_ReaderCommand.AttachedReaderIDs;
                    commands[2] = Enum_ReaderCommand.SupportedCommands;
                    commands[3] = Enum_ReaderCommand.Start;
                    commands[4] = Enum_ReaderCommand.Stop;
                    commands[5] = Enum_ReaderCommand.Terminate;
                    attachedReaderIDs = AttachedReaderIDs;
                    responseType = Enum_ReaderResponses.Success;
                    break;
                case Enum_ReaderCommand.ShowSettings:
                    // The dialog is modal, so this blocks until the user closes it; only OK
                    // updates ReaderName and raises the settings-changed event.
                    if (ReaderShowSettings())
                    {
                        responseType = Enum_ReaderResponses.OK;
                        OnReaderSettingsChangedEvent();
                    }
                    else
                        responseType = Enum_ReaderResponses.Cancel;
                    break;
                case Enum_ReaderCommand.Start:
                    if (ReaderStart())
                        responseType = Enum_ReaderResponses.Success;
                    else
                        responseType = Enum_ReaderResponses.Fail;
                    break;
                case Enum_ReaderCommand.Stop:
                    if (ReaderStop())
                        responseType = Enum_ReaderResponses.Success;
                    else
                        responseType = Enum_ReaderResponses.Fail;
                    break;
                case Enum_ReaderCommand.Terminate:
                    // Tears down the timer and the read manager link before the response is built,
                    // so the response uses the values left afterwards.
                    Dispose();
                    responseType = Enum_ReaderResponses.Success;
                    break;
            }
            // Built from the current properties, so a Start or Stop response already carries the
            // updated status.
            e.AddRespondingReader(new ReaderResponse(this.ReaderSourceObject, ReaderName, ReaderID, ReaderStatus, ReaderType, ReaderPortIDs, responseType, ScanManagerMessage, ConfigurationNames, commands, attachedReaderIDs));
        }

        protected IReadManager _ReadManager;
        public IReadManager ReadManager
        {
            get { return _ReadManager; }
        }


        public virtual Enum_ReaderSourceObject ReaderSourceObject
        {
            get { return _ReaderSourceObject; }
        }

        Enum_ReaderSourceObject _ReaderSourceObject = Enum_ReaderSourceObject.SmartCard;
        /// <summary>
        /// Default reader name used until the settings or the settings dialog replace it.
        /// </summary>
        string _ReaderName = "OMNIKEY CardMan 5x21-CL 0";

        public string ReaderName
        {
            get
            {
                return _ReaderName;
            }
            set
            {
                _ReaderName = value;
            }
        }
        /// <summary>
        /// A new GUID for each instance, so the ID is not kept between runs unless a subclass
        /// overrides it.
        /// </summary>
        string _ReaderID = Guid.NewGuid().ToString();
        public virtual string ReaderID
        {
            get
            {
                return _ReaderID;
            }
        }

        Enum_ReaderStatus _ReaderStatus;
        public Enum_ReaderStatus ReaderStatus
        {
            get
            {
                return _ReaderStatus;
            }
        }

        Enum_ReaderType _ReaderType = Enum_ReaderType.SmartCard;

        public Enum_ReaderType ReaderType
        {
            get
            {
                return _ReaderType;
            }
        }

        string[] _ReaderPortIDs = new string[] { };
        public string[] ReaderPortIDs
        {
            get
            {
                return _ReaderPortIDs;
            }
        }

        private string[] _ConfigurationNames = new string[] { };
        public string[] ConfigurationNames
        {
            get
            {
                // Each get replaces the array with one that holds a single empty string.
                this._ConfigurationNames = new string[] { string.Empty };
                return _ConfigurationNames;
            }
        }
        #region Reader Specific

        /// <summary>
        /// Queries the manager on every get. Any exception is swallowed and an empty array
        /// returned, so callers never need to handle a reader-list failure.
        /// </summary>
        public string[] AttachedReaderIDs
        {
            get
            {
                string[] readerIDs = new string[] { };
                try
                {
                    readerIDs = scManager.GetReaders();
                }
                catch
                {
                }
                return readerIDs;
            }
        }
        #endregion

        /// <summary>
        /// Fails without raising a status event when no reader is named. Otherwise it arms the
        /// start-up skip, so a card already present is not read, and starts polling after the
        /// timer's 500 ms start delay.
        /// </summary>
        public virtual bool ReaderStart()
        {
            bool result = false;
            if (string.IsNullOrEmpty(ReaderName))
                return result;
            _SkipInitialCardPresent = true;
            if (_Timer != null)
                _Timer.StartTimer();
            _ReaderStatus = Enum_ReaderStatus.Started;
            result = true;
            OnReaderStatusEvent();
            return result;
        }
        /// <summary>
        /// Always succeeds; the status goes back to Initialized rather than a separate stopped
        /// state.
        /// </summary>
        public virtual bool ReaderStop()
        {
            if (_Timer != null)
                _Timer.StopTimer();
            _ReaderStatus = Enum_ReaderStatus.Initialized;
            OnReaderStatusEvent();

            return true;
        }

        public bool ReaderReset()
        {
            return true;
        }

        public virtual bool ReaderShowSettings()
        {
            // The list of attached readers fills the dialog, and the current name is preselected.
            using (SmartCardSettingsForm SettingsForm = new SmartCardSettingsForm(AttachedReaderIDs))
            {
                SettingsForm.SelectedEncoder = ReaderName;
                if (SettingsForm.ShowDialog() == DialogResult.OK)
                {
                    ReaderName = SettingsForm.SelectedEncoder;
                    return true;
                }
            }
            return false;
        }

        public string ReaderSettingsLabel
        {
            get { return "SmartCard"; }
        }

        private System.Collections.Generic.IDictionary<string, string> _ReaderSettings = new Dictionary<string, string>();

        /// <summary>
        /// Writes the current name and interval into the stored dictionary and returns that same
        /// instance, so the caller holds the live storage.
        /// </summary>
        public System.Collections.Generic.IDictionary<string, string> ReaderSettingsGet()
        {
            if (!_ReaderSettings.ContainsKey(Setting_Name))
                _ReaderSettings.Add(Setting_Name, ReaderName);
            else
                _ReaderSettings[Setting_Name] = ReaderName;

            if (!_ReaderSettings.ContainsKey(Setting_ReadInterval_Milliseconds))
                _ReaderSettings.Add(Setting_ReadInterval_Milliseconds, _ReaderInterval_Milliseconds.ToString());
            else
                _ReaderSettings[Setting_ReadInterval_Milliseconds] = _ReaderInterval_Milliseconds.ToString();

            return _ReaderSettings;
        }

        /// <summary>
        /// The caller's dictionary becomes this reader's storage, so later changes through
        /// ReaderSettingsGet show in it.
        /// </summary>
        public void ReaderSettingsSet(System.Collections.Generic.IDictionary<string, string> value)
        {
            _ReaderSettings = value;
            if (_ReaderSettings.ContainsKey(Setting_Name))
                ReaderName = _ReaderSettings[Setting_Name];
            if (_ReaderSettings.ContainsKey(Setting_ReadInterval_Milliseconds))
            {
                string val = _ReaderSettings[Setting_ReadInterval_Milliseconds];
                if (!string.IsNullOrEmpty(val))
                {
                    try
                    {
                        // Accepts 1 to 59999. Example: "250" sets 250 ms; "0" or "60000" keeps the
                        // previous interval; "abc" throws inside the try and changes nothing.
                        int rInterval = int.Parse(val);
                        if (rInterval > 0 && rInterval < 60000)
                            _ReaderInterval_Milliseconds = rInterval;
                        // Pushes the interval even when it was not changed; the timer applies it
                        // at the next reschedule.
                        if (_Timer != null)
                            _Timer.IntervalMilliseconds = _ReaderInterval_Milliseconds;
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Polling interval in ms, passed to the timer in the constructor and when settings are
        /// set.
        /// </summary>
        private int _ReaderInterval_Milliseconds = 100;

        public event IReaderReadDataEventHandler ReaderReadDataEvent;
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
        private bool _ReaderReadDataEventIgnore;
        public event IReaderSettingsChangedEventHandler ReaderSettingsChangedEvent;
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
        private bool _ReaderSettingsChangedEventIgnore;
        public event IReaderStatusEventHandler ReaderStatusEvent;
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
        private bool _ReaderStatusEventIgnore;
        public event IReaderDeviceAddedEventHandler ReaderDeviceAdded;
        public bool ReaderDeviceAddedIgnore
        {
            get
            {
                return _ReaderDeviceAddedIgnore;
            }
            set
            {
                _ReaderDeviceAddedIgnore = value;
            }
        }
        private bool _ReaderDeviceAddedIgnore;

        public virtual void Dispose()
        {
            try
            {
                if (_Timer != null)
                {
                    // Delegate removal matches on target and method, so a new delegate for the
                    // same method unsubscribes the one added in the constructor.
                    _Timer.Tick -= new MyTimerTickEventHandler(_Timer_Tick);
                    _Timer.StopTimer();
                    // With the timer null, later ReaderStart and ReaderStop calls skip timer work.
                    _Timer = null;
                }
                Dispose(true);
            }
            catch { }
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Stops this instance answering further commands; _ReadManager is null afterwards.
                _ReadManager.ReaderCommandEvent -= new IReaderCommandEventHandler(_ReadManager_ReaderCommandEvent);
                _ReadManager = null;
            }
        }

        /// <summary>
        /// Every data event is marked Binary, and the container flags travel with the data.
        /// </summary>
        private void OnReaderReadDataEvent(int bytesRead, byte[] data, string barcodeType, Elledor.Smartcard.CardContainer readerContainsItems)
        {
            if (ReaderReadDataEventIgnore)
                return;

            if (ReaderReadDataEvent != null)
            {
                IReaderReadDataEventArgs e = new IReaderReadDataEventArgs(bytesRead, data, barcodeType, (CardContainer)readerContainsItems);
                e.ReaderDataReturnType = Enum_ReaderDataReturnType.Binary;
                // Exceptions from listeners are swallowed so they cannot break the poll loop.
                try { ReaderReadDataEvent(this, e); }
                catch { }
            }
        }
        protected void OnReaderSettingsChangedEvent()
        {
            if (ReaderSettingsChangedEventIgnore)
                return;

            if (ReaderSettingsChangedEvent != null)
            {
                // Carries the stored settings dictionary as last filled by ReaderSettingsGet or
                // ReaderSettingsSet; ShowSettings does not refresh it.
                IReaderSettingsChangedEventArgs e = new IReaderSettingsChangedEventArgs(_ReaderSettings);
                try { ReaderSettingsChangedEvent(this, e); }
                catch { }
            }
        }
        private void OnReaderStatusEvent()
        {
            if (ReaderStatusEventIgnore)
                return;

            if (ReaderStatusEvent != null)
            {
                // Sends the status field as it is at the time of the call.
                IReaderStatusEventArgs e = new IReaderStatusEventArgs(_ReaderStatus);
                try { ReaderStatusEvent(this, e); }
                catch { }
            }
        }

        public void RequestRead()
        {
            // The no-argument request reads PersonnelBC, which the branch below maps to the General
            // container.
            RequestRead("PersonnelBC");
        }
        public void RequestReadCancel()
        {
        }

        private bool _ReadSelectedContainers = false;
        /// <summary>
        /// Read by the poll's priority branch: true keeps every container that returns data, false
        /// stops after the first one.
        /// </summary>
        public bool ContainerItemsReadAll
        {
            get { return _ReadSelectedContainers; }
            set { _ReadSelectedContainers = value; }
        }
        /// <summary>
        /// Lists two names; the poll's switch also accepts CompanyBC.
        /// </summary>
        public string[] ContainerItemSelections()
        {
            return new string[] { "PersonnelBC", "MedicalBC" };
        }
        /// <summary>
        /// Null or empty makes the poll read only the General container.
        /// </summary>
        public string[] _ContainerItemPriority;
        public string[] ContainerItemPriority
        {
            get { return _ContainerItemPriority; }
            set { _ContainerItemPriority = value; }
        }

        /// <summary>
        /// A one-off read of a single container that keeps the same skip and same-card rules as the
        /// timer poll. Only "MedicalBC" picks a specific container; any other name reads General.
        /// </summary>
        public void RequestRead(string containerItem)
        {
            // Works whether or not the timer is running, and uses the same start-up skip and last
            // UID as the poll, so a card read by one is not read again by the other.
            string reader = ReaderName;
            if (string.IsNullOrEmpty(reader))
                return;

            bool present = scManager.IsCardPresent(reader);
            if (!present)
            {
                _SkipInitialCardPresent = false;
                if (_prevUID != null)
                {
                    _prevUID = null;
                }
            }
            else
            {
                if (_SkipInitialCardPresent)
                {
                    return;
                }

                Elledor.Smartcard.CardContainer container = Elledor.Smartcard.CardContainer.General;

                if (containerItem.Equals("MedicalBC"))
                {
                    container = Elledor.Smartcard.CardContainer.Medical;
                }

                Elledor.Smartcard.CardContainer containersRead = Elledor.Smartcard.CardContainer.None;
                byte[] data = null;
                try
                {
                    IConnection connection = scManager.OpenConnection(reader);
                    // The UID is checked and saved before the read, matching the poll's
                    // once-per-placement rule.
                    byte[] uid = connection.GetCardUID();
                    if (scManager.CompareUID(_prevUID, uid))
                        return;
                    _prevUID = uid;

                    containersRead = connection.ContainerItems();
                    // The requested container is read without checking the card's flags first; a
                    // failed result is raised as an exception to the caller after the connection
                    // closes.
                    SmartcardResult result = connection.ReadData(container, out data);

                    if (result != Elledor.Smartcard.SmartcardResult.Success)
                    {
                        throw new Exception(string.Format("SmartCard Read Failed. {0}", result.ToString()));
                    }
                }
                finally
                {
                    scManager.CloseConnection();
                }
                // Unlike the poll, an empty array still raises a data event here; only null is
                // skipped.
                if (data != null)
                {
                    OnReaderReadDataEvent(data.Length, data, "SmartCard", containersRead);
                }
            }
        }

        private bool _ContainerReturnAvailableItems = false;
        public bool ContainerReturnAvailableItems
        {
            get
            {
                return _ContainerReturnAvailableItems;
            }
            set
            {
                _ContainerReturnAvailableItems = value;
            }
        }
    }
}
