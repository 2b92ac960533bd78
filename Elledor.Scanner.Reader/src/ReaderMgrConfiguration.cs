/*
 * Keeps the reader-level configuration on top of a ReaderManager: which reader sources are
 * enabled, and each reader's settings stored as an XML string from Conversion. ReaderEnable is the
 * core step. It syncs the enabled list, then loads, configures and starts a reader, or stops it,
 * through the manager. ReadersConfigLoad and ReadersConfigSave move the settings and the enabled
 * list through SettingsPersistence, with the enabled list kept under the EnabledReaders key. Event
 * destinations are stored by ID under a lock and wired to the manager's events by the interfaces
 * they implement. Dispose shuts the manager down and clears this state, after which the
 * collections and the manager are null.
 */
namespace Elledor.Scanner.Reader
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using Elledor.Scanner.Reader.Storage;

    /// <summary>
    /// Provides support for usage of readers in a small library.
    /// </summary>
    public class ReaderMgrConfiguration : IReaderMgrConfiguration, IDisposable
    {
        #region Members

        /// <summary>
        /// Instance of the reader manager
        /// </summary>

        private ReaderManager _ReaderMgr = new ReaderManager();
        private ReaderManager ReaderMgr
        {
            get { return _ReaderMgr; }
        }

        // Readers specific platform
        public string ReadersSpecificPlatform
        {
            get
            {
                return this.ReaderMgr.ReadersSpecificPlatform;
            }
            set
            {
                this.ReaderMgr.ReadersSpecificPlatform = value;
            }
        }

        // Flag if configuration reader work process with SmartCard
        private bool _ReadersSupportSmartCard = true;
        /// <summary>
        /// When false, smart card sources are filtered out of AvailableReaders, refused by
        /// ReaderShowSettings and dropped from ReadersEnabled when ReaderEnable tries to start
        /// them.
        /// </summary>
        public bool ReadersSupportSmartCard
        {
            get { return _ReadersSupportSmartCard; }
            set { _ReadersSupportSmartCard = value; }
        }

        /// <summary>
        /// List of enabled readers
        /// </summary>
        private List<Enum_ReaderSourceObject> _ReadersEnabled = new List<Enum_ReaderSourceObject>();
        /// <summary>
        /// Holds each enum value at most once, because ReaderEnable adds only when the value is
        /// absent. The list order is the order written by ReadersEnabledToString.
        /// </summary>
        public List<Enum_ReaderSourceObject> ReadersEnabled
        {
            get { return _ReadersEnabled; }
            private set { _ReadersEnabled = value; }
        }

        private bool IsSmartCardReader(Enum_ReaderSourceObject reader)
        {
            return DefinedReaders.IsSmartCardSource(reader);
        }

        /// <summary>
        /// Get the collection of readers that are supported, along with the flag if they are
        /// enabled.
        /// </summary>
        /// <returns>Return a list of ReaderAssembly objects</returns>
        public ReaderAssembly[] AvailableReaders()
        {
            // The manager is null only after Dispose, and then this method returns null instead of
            // an array.
            if (this.ReaderMgr != null)
            {
                // Each candidate is kept only if MakePath resolves against the directory of the
                // executing assembly.
                string rootPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                IEnumerable<ReaderAssembly> readers = this.ReaderMgr.GetAvailableReaders(this.ReadersSpecificPlatform);
                if (!this.ReadersSupportSmartCard)
                {
                    readers = readers.Where(a => (!a.IsSmartCardReader && a.MakePath(rootPath) != null));
                }
                else
                {
                    readers = readers.Where(a => (a.MakePath(rootPath) != null));
                }

                return readers.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Load the readers configuration that had been previously saved.
        /// </summary>
        /// <remarks>This code does not check for the existance of the file.</remarks>
        /// <param name="fullfilename">Full file name of the file containing the persisted configuration.</param>
        public void ReadersConfigLoad(string fullfilename)
        {
            // The constructor loads the file if it exists. A missing file gives no keys, so the
            // settings are cleared and ReadersEnabled is left as it was.
            SettingsPersistence sp = new SettingsPersistence(fullfilename);
            this.ReadersSettings.Clear();
            foreach (string key in sp.Keys)
            {
                // The EnabledReaders entry is parsed back into ReadersEnabled; every other key is
                // a reader name mapped to its settings XML.
                if (key.Equals("EnabledReaders"))
                {
                    this.ReadersEnabledFromString(sp[key]);
                }
                else
                {
                    this.ReadersSettings.Add(key, sp[key]);
                }
            }
        }

        /// <summary>
        /// Save the configuration of the readers.
        /// </summary>
        /// <param name="fullfilename">Target file to persist the reader configuration(s)</param>
        public void ReadersConfigSave(string fullfilename)
        {
            // The file is rewritten with exactly the current settings plus the EnabledReaders
            // entry, so stale keys from an earlier save are dropped.
            SettingsPersistence sp = new SettingsPersistence(fullfilename, this.ReadersSettings);
            sp["EnabledReaders"] = this.ReadersEnabledToString();
            sp.SaveAppSettings();
        }

        // Configuration values
        private Dictionary<string, string> _ReaderSettings = new Dictionary<string, string>();
        public Dictionary<string, string> ReadersSettings
        {
            get { return _ReaderSettings; }
            private set { _ReaderSettings = value; }
        }

        /// <summary>
        /// Call this to show the settings of the reader.
        /// </summary>
        /// <param name="reader"></param>
        public void ReaderShowSettings(Enum_ReaderSourceObject reader)
        {
            if (this.ReaderMgr == null)
            {
                return;
            }

            if (!this.ReadersSupportSmartCard && IsSmartCardReader(reader))
                return;

            // The reader must be enabled and have a running instance in the manager before its
            // settings dialog can be shown.
            if (!this.ReadersEnabled.Contains(reader))
                this.ReaderEnable(reader, true);  // Will be working to get the settings

            List<string> readers = this.ReaderMgr.Readers(reader);
            if (readers == null || readers.Count <= 0)
            {
                // Need to create a reader to get the settings
                this.ReaderEnable(reader, true);
            }

            // A null response means the user cancelled, and in that case nothing is stored or
            // restarted.
            IReaderCommandEventArgs response = ReaderMgr.ReaderShowSettings(reader);
            if (response == null)
                return; // cancel

            //updates settings
            this.ReadersSettings[reader.ToString()] = Conversion.ConvertToString(this.ReaderMgr.ReaderSettingsGet(reader), reader.ToString());

            // Priorities and the read-all flag are captured before the reader is terminated and
            // reloaded, and are written back into the fresh instance afterwards.
            string[] priorities = null;
            bool readAll = false;
            if ( this.ReaderMgr.ReaderSupportsContainerReadPriority(reader) )
            {
                priorities = this.ReaderMgr.ReaderContainerItemPriorityGet(reader);
                readAll = this.ReaderMgr.ReaderContainerItemsReadAllGet(reader);
            }

            //stop previous instances
            this.ReaderMgr.ReaderStop(reader);
            this.ReaderMgr.ReaderTerminate(reader);

            this.ReaderMgr.ReaderStop(reader);
            this.ReaderMgr.ReaderTerminate(reader);
            // The reload uses the settings XML just stored, so the restarted reader runs with what
            // the user chose.
            this.ReaderMgr.ReaderLoad(reader);

            //reset settings
            if (this.ReadersSettings.ContainsKey(reader.ToString()))
            {
                this.ReaderMgr.ReaderSettingsSet(
                    reader,
                    Conversion.ConvertToDictionary(this.ReadersSettings[reader.ToString()]));
            }

            if (this.ReaderMgr.ReaderSupportsContainerReadPriority(reader))
            {
                this.ReaderMgr.ReaderContainerItemPrioritySet(reader, priorities);
                this.ReaderMgr.ReaderContainerItemsReadAllSet(reader, readAll);
            }

            //restart readers
            this.ReaderMgr.ReaderStart(reader);
        }

        /// <summary>
        /// Call this to enable/disable the reader.
        /// </summary>
        public void ReaderEnable(
            Enum_ReaderSourceObject reader,
            bool enabled)
        {
            // Acts only when the requested state differs from the manager's actual state.
            // ReaderReload passes force to restart a reader that is already running.
            ReaderEnable(reader, enabled, false);
        }

        public void ReaderReload(Enum_ReaderSourceObject reader)
        {
            ReaderEnable(reader, true, true);
        }

        public void ReadersStart()
        {
            // The loop runs over a copy because ReaderEnable can remove a smart card reader from
            // ReadersEnabled, and changing the list during the foreach would throw.
            foreach (Enum_ReaderSourceObject o in new List<Enum_ReaderSourceObject>(this.ReadersEnabled))
            {
                this.ReaderEnable(o, true);
            }
        }

        public void ReadersStop()
        {
            if (this.ReaderMgr == null)
            {
                return;
            }

            // If there is a current running reader, terminate it
            this.ReaderMgr.ReaderStop();
            // ReadersEnabled is left untouched, so a later ReadersStart brings the same readers
            // back.
            this.ReaderMgr.ReaderTerminate();
        }

        public bool ShutDown
        {
            get
            {
                // Returns false once Dispose has cleared the manager.
                if (this.ReaderMgr == null)
                {
                    return false;
                }

                return this.ReaderMgr.Shutdown;
            }
            set
            {
                if (this.ReaderMgr == null)
                {
                    return;
                }

                this.ReaderMgr.Shutdown = value;
            }
        }

        #endregion

        #region EventDestinations

        /// <summary>
        /// Attach a target that will receive events from the readers.
        /// </summary>
        /// <param name="destination">This object must implement IReaderEventDestination as well
        /// as others that it wishes to receive events from.</param>
        public void ReaderDestinationAttach(IReaderEventDestination destination)
        {
            if (this.ReaderMgr == null)
            {
                return;
            }

            // The lock guards _ReaderDestinations, which attach, detach, listing and clearing all
            // share.
            lock (_ReaderDestinationslock)
            {
                // A destination whose ID is already attached is ignored, so its handlers are never
                // subscribed twice.
                if (_ReaderDestinations != null &&
                    !_ReaderDestinations.ContainsKey(destination.iReaderEventDestination_DestinationID))
                {
                    _ReaderDestinations.Add(destination.iReaderEventDestination_DestinationID, destination);

                    // Add callbacks
                    IReaderReadDataEvent iReaderReadData = destination as IReaderReadDataEvent;
                    if (iReaderReadData != null)
                    {
                        this.ReaderMgr.ReaderReadDataEvent +=
                            new IReaderReadDataEventHandler(iReaderReadData.iReaderEventDestination_iReaderReadDataEvent);
                    }
                    IReaderSettingsChangedEvent iReaderSettingsChanged = destination as IReaderSettingsChangedEvent;
                    if (iReaderSettingsChanged != null)
                    {
                        this.ReaderMgr.ReaderSettingsChangedEvent +=
                            new IReaderSettingsChangedEventHandler(iReaderSettingsChanged.iReaderEventDestination_iReaderSettingsChangedEvent);
                    }
                    IReaderStatusEvent iReaderStatus = destination as IReaderStatusEvent;
                    if (iReaderStatus != null)
                    {
                        this.ReaderMgr.ReaderStatusEvent +=
                            new IReaderStatusEventHandler(iReaderStatus.iReaderEventDestination_iReaderStatusEvent);
                    }
                    IReaderDeviceAdded iReaderDevice = destination as IReaderDeviceAdded;
                    if (iReaderDevice != null)
                    {
                        this.ReaderMgr.ReaderDeviceAdded +=
                            new IReaderDeviceAddedEventHandler(iReaderDevice.iReaderEventDestination_iReaderDeviceAdded);
                    }
                }
            }
        }

        /// <summary>
        /// Detach the target that was attached previous.
        /// </summary>
        /// <param name="destination">The object previously attached</param>
        public void ReaderDestinationDetach(IReaderEventDestination destination)
        {
            if (this.ReaderMgr == null)
            {
                return;
            }

            lock (_ReaderDestinationslock)
            {
                if (_ReaderDestinations != null &&
                    _ReaderDestinations.ContainsKey(destination.iReaderEventDestination_DestinationID))
                {
                    // Handlers are unsubscribed before the entry is removed. The -= works with new
                    // delegates because delegates to the same target and method compare equal.
                    ReaderDestinationDetach_private(destination);

                    // Remove the destination
                    this._ReaderDestinations.Remove(destination.iReaderEventDestination_DestinationID);
                }
            }
        }

        /// <summary>
        /// List of the targets currently attached
        /// </summary>
        /// <returns>Array of the destination IDs of those destinations currently attached.</returns>
        public string[] ReaderDestinationsAttached()
        {
            // Copies the keys under the lock, so callers get a snapshot that later attach or
            // detach calls cannot change.
            List<string> readerDestinations = null;
            lock (_ReaderDestinationslock)
            {
                if (_ReaderDestinations != null)
                {
                    readerDestinations = new List<string>(_ReaderDestinations.Keys);
                }
            }

            if (readerDestinations != null)
            {
                return readerDestinations.ToArray();
            }
            return null;
        }

        #endregion

        #region Container - Priority

        /// <summary>
        /// The container-priority members pass straight to the manager. ReaderShowSettings uses the
        /// same calls to carry priorities across a reader reload.
        /// </summary>
        public bool ReaderSupportsContainerReadPriority(Enum_ReaderSourceObject reader)
        {
            return this.ReaderMgr.ReaderSupportsContainerReadPriority(reader);
        }

        public string[] ReaderContainerItemSelections(Enum_ReaderSourceObject reader)
        {
            return this.ReaderMgr.ReaderContainerItemSelections(reader);
        }

        public void ReaderContainerItemPrioritySet(Enum_ReaderSourceObject reader, string[] items)
        {
            this.ReaderMgr.ReaderContainerItemPrioritySet(reader, items);
        }

        public string[] ReaderContainerItemPriorityGet(Enum_ReaderSourceObject reader)
        {
            return this.ReaderMgr.ReaderContainerItemPriorityGet(reader);
        }

        public bool ReaderContainerItemsReadAllGet(Enum_ReaderSourceObject reader)
        {
            return this.ReaderMgr.ReaderContainerItemsReadAllGet(reader);
        }

        public void ReaderContainerItemsReadAllSet(Enum_ReaderSourceObject reader, bool value)
        {
            this.ReaderMgr.ReaderContainerItemsReadAllSet(reader, value);
        }
        #endregion

        #region Private Methods

        private string ReadersEnabledToString()
        {
            // Joins the enum names with tabs, for example [A, B] gives "A\tB" and an empty list
            // gives an empty string.
            string d = string.Empty;
            foreach (Enum_ReaderSourceObject reader in this.ReadersEnabled)
            {
                if (!string.IsNullOrEmpty(d))
                    d += '\t';
                d += reader.ToString();
            }
            return d;
        }

        private void ReadersEnabledFromString(string enabledreaders)
        {
            // Empty segments are skipped, and names that are not members of the enum are dropped
            // silently by the catch. Parsing ignores case.
            string[] r = enabledreaders.Split('\t');
            this.ReadersEnabled.Clear();
            foreach (string s1 in r)
            {
                try
                {
                    if (!string.IsNullOrEmpty(s1))
                    {
                        Enum_ReaderSourceObject rsr = (Enum_ReaderSourceObject)Enum.Parse(typeof(Enum_ReaderSourceObject), s1, true);
                        this.ReadersEnabled.Add(rsr);
                    }
                }
                catch
                {
                }
            }
        }

        private void ReaderDestinationsClear()
        {
            lock (_ReaderDestinationslock)
            {
                if (_ReaderDestinations != null)
                {
                    // The keys are copied first because the dictionary cannot be enumerated while
                    // it is being read inside the loop and cleared afterwards.
                    List<string> d = new List<string>(_ReaderDestinations.Keys);
                    foreach (string s in d)
                    {
                        this.ReaderDestinationDetach_private(this._ReaderDestinations[s]);
                    }
                    this._ReaderDestinations.Clear();
                }
            }
        }

        private void ReaderDestinationDetach_private(IReaderEventDestination destination)
        {
            // Mirrors the subscriptions made in ReaderDestinationAttach, checking the same four
            // interfaces.
            IReaderReadDataEvent iReaderRead = destination as IReaderReadDataEvent;
            if (iReaderRead != null)
            {
                this.ReaderMgr.ReaderReadDataEvent -=
                    new IReaderReadDataEventHandler(iReaderRead.iReaderEventDestination_iReaderReadDataEvent);
            }
            IReaderSettingsChangedEvent iReaderSettingChanged = destination as IReaderSettingsChangedEvent;
            if (iReaderSettingChanged != null)
            {
                this.ReaderMgr.ReaderSettingsChangedEvent -=
                    new IReaderSettingsChangedEventHandler(iReaderSettingChanged.iReaderEventDestination_iReaderSettingsChangedEvent);
            }
            IReaderStatusEvent iReaderStatus = destination as IReaderStatusEvent;
            if (iReaderStatus != null)
            {
                this.ReaderMgr.ReaderStatusEvent -=
                    new IReaderStatusEventHandler(iReaderStatus.iReaderEventDestination_iReaderStatusEvent);
            }
            IReaderDeviceAdded iReaderDevice = destination as IReaderDeviceAdded;
            if (iReaderDevice != null)
            {
                this.ReaderMgr.ReaderDeviceAdded -=
                    new IReaderDeviceAddedEventHandler(iReaderDevice.iReaderEventDestination_iReaderDeviceAdded);
            }
        }

        /// <summary>
        /// Keyed by iReaderEventDestination_DestinationID.
        /// </summary>
        private Dictionary<string, IReaderEventDestination> _ReaderDestinations = new Dictionary<string, IReaderEventDestination>();
        private object _ReaderDestinationslock = new object();

        /// <summary>
        /// Call this to enable/disable the reader.
        /// </summary>
        private void ReaderEnable(
            Enum_ReaderSourceObject reader,
            bool enabled,
            bool force)
        {
            if (this.ReaderMgr == null)
            {
                return;
            }

            // First brings ReadersEnabled in line with the request, adding or removing the reader
            // only when its membership differs.
            if (enabled != this.ReadersEnabled.Contains(reader))
            {
                if (enabled)
                {
                    this.ReadersEnabled.Add(reader);
                }
                else
                {
                    this.ReadersEnabled.Remove(reader);
                }
            }

            bool bIsEnabled = false;
            // The manager counts as having the reader enabled when it reports at least one
            // instance. Example: enabled true with no instances, or force, leads to stop,
            // terminate, load, settings and start, while enabled false with instances only stops
            // and terminates.
            List<string> readers = this.ReaderMgr.Readers(reader);
            if (readers != null && readers.Count > 0)
            {
                bIsEnabled = true;
            }
            if (enabled != bIsEnabled || force)
            {
                // If there is a current running reader, terminate it
                this.ReaderMgr.ReaderStop(reader);
                this.ReaderMgr.ReaderTerminate(reader);

                if (enabled)
                {
                    // A smart card reader is refused after termination and removed again from the
                    // enabled list, so it stays off and is not saved as enabled.
                    if (!ReadersSupportSmartCard && IsSmartCardReader(reader))
                    {
                        ReadersEnabled.Remove(reader);
                        return;
                    }

                    this.ReaderMgr.ReaderLoad(reader);

                    // Setup previously saved settings
                    if (this.ReaderMgr.ReaderSupportsSettings(reader) &&
                        this.ReadersSettings.ContainsKey(reader.ToString()))
                    {
                        this.ReaderMgr.ReaderSettingsSet(
                            reader,
                            Conversion.ConvertToDictionary(this.ReadersSettings[reader.ToString()]));
                    }

                    // start the reader - This will Open, if all goes will it will start processing
                    this.ReaderMgr.ReaderStart(reader);
                }
            }
        }
        #endregion

        public virtual void Dispose()
        {
            this.ShutDown = true;	// to prevent messages from readers coming back during closedown

            // The order matters: readers stop first, then destinations are detached, and only then
            // is the manager disposed.
            this.ReadersStop();

            this.ReaderDestinationsClear();

            if (this.ReaderMgr != null)
            {
                this.ReaderMgr.Dispose();
            }

            // The collections and the manager are nulled here, so members such as ReadersEnabled
            // return null after disposal.
            this._ReadersEnabled.Clear();
            this._ReadersEnabled = null;

            this._ReaderSettings.Clear();
            this._ReaderSettings = null;

            this._ReaderMgr = null;
        }
    }
}
