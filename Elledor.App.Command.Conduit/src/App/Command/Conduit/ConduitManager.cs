using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Threading;

using Elledor.App.Command.Remoting;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.DataAccess.Views.Incident;

namespace Elledor.App.Command.Conduit
{
    /// <summary>
    /// Manages source and destination objects registered with the Data Conduit..
    /// </summary>
    public static class ConduitManager
    {
        #region Helper Classes

        /// <summary>
        /// Tracks whether the current signal is being processed. Ensures that the current signal
        /// is ignored if a newer one is already being handled. Only the latest signal will
        /// be handled.
        /// </summary>
        private sealed class SignalTracker : IDisposable
        {
            #region Fields

            /// <summary>
            /// Is set when we are actively handling a signal.
            /// </summary>
            private DateTime _currentHandlerStarted = DateTime.MinValue;
            /// <summary>
            /// Is set when there is a signal handler that is waiting for the current one to complete.
            /// </summary>
            private bool _handlerIsWaiting;
            /// <summary>
            /// Is set when a waiting signal is signalled.
            /// </summary>
            private AutoResetEvent _waitForCurrentHandlerEvent = new AutoResetEvent(false);
            /// <summary>
            /// Is set to true when the <see cref="Dispose()"/> method has been called.
            /// </summary>
            private bool _isDisposed;

            #endregion

            #region Destructor

            /// <summary>
            /// The finalizer only marks the tracker disposed. It cannot release the event safely
            /// from the finalizer thread.
            /// </summary>
            ~SignalTracker()
            {
                Dispose(false);
            }

            #endregion

            #region Methods

            /// <summary>
            /// Indicates whether the currently received signal (contained within the event data) is the
            /// lastest received signal. This method should be called before subsequent processing of the
            /// signal, and may block if an existing signal is currently being processed. Only one signal
            /// will be queued; when this method returns false, <see cref="EndSignalHandler"/> should not be called.
            /// </summary>
            /// <remarks>
            /// Intended to make handling multiple signals from the Command application easier,
            /// within a single multi-threaded process.
            /// </remarks>
            /// <param name="e">Contains information about the current signal.</param>
            /// <returns>True if the current signal represents the lastest signal; false if there is a new
            /// signal that occurred more recently.</returns>
            public bool BeginSignalHandler(SignalledEventArgs e)
            {
                if (_isDisposed)
                {
                    throw new ObjectDisposedException("SignalTracker");
                }

                // Set inside the lock, applied after it, so the wait on the event happens without
                // holding the lock.
                bool mustWaitForCurrentHandler = false;
                lock (this)
                {
                    // A non-minimum start time means another handler is running. At most one
                    // handler runs and one waits at a time.
                    if (_currentHandlerStarted > DateTime.MinValue)
                    {
                        // A signal stamped before the running handler started is covered by that
                        // run. If a handler is already waiting, it will pick up the newer data, so
                        // this one is dropped too. Either way the caller gets false and must not
                        // call EndSignalHandler.
                        if ((e.Timestamp < _currentHandlerStarted) ||
                            _handlerIsWaiting)
                        {
                            return false;
                        }

                        // Claims the single waiting slot, so any later signal returns false until
                        // this one starts running.
                        _handlerIsWaiting = true;
                        mustWaitForCurrentHandler = true;
                    }
                    else
                    {
                        // The start time is taken from the UTC clock, so Timestamp values compared
                        // against it are assumed to be UTC as well.
                        _currentHandlerStarted = DateTime.UtcNow;
                    }
                }

                if (mustWaitForCurrentHandler)
                {
                    // Released only by EndSignalHandler, which calls Set only when a waiter
                    // exists. An AutoResetEvent lets exactly one waiter through per Set.
                    _waitForCurrentHandlerEvent.WaitOne();
                    lock (this)
                    {
                        // Frees the waiting slot and marks this handler as the running one, in one
                        // step under the lock, so a new signal either queues behind it or is
                        // dropped.
                        _handlerIsWaiting = false;
                        _currentHandlerStarted = DateTime.UtcNow;
                    }
                }

                return true;
            }

            /// <summary>
            /// Marks the end of the current signal handler.
            /// </summary>
            public void EndSignalHandler()
            {
                if (_isDisposed)
                {
                    throw new ObjectDisposedException("SignalTracker");
                }

                lock (this)
                {
                    // Kept set while a waiter is released, so a new signal that arrives before
                    // the waiter runs is left to the waiter rather than running alongside it.
                    if (_handlerIsWaiting)
                    {
                        _waitForCurrentHandlerEvent.Set();
                    }
                    else
                    {
                        _currentHandlerStarted = DateTime.MinValue;
                    }
                }
            }

            /// <summary>
            /// Cleans-up all resources used by this object before it is garbage collected.
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Only the event handle is released, and only on an explicit Dispose. The finalizer
            /// path just sets the flag, because the handle may already have been finalized.
            /// </summary>
            private void Dispose(bool disposing)
            {
                if (_isDisposed)
                {
                    return;
                }

                if (disposing)
                {
                    _waitForCurrentHandlerEvent.Close();
                    _waitForCurrentHandlerEvent = null;
                }

                _isDisposed = true;
            }

            #endregion
        }

        #endregion

        #region Delegates

        private delegate void AttachNewDevicesDelegate(DateTime minCreated, bool includeAttached, bool forceEvent);

        #endregion

        #region Fields

        /// <summary>
        /// Tracks the signal that is currently being handled.
        /// </summary>
        private static SignalTracker _tracker = new SignalTracker();
        /// <summary>
        /// Converst CDR data from Command into the harmonized format of the database
        /// schema corresponding to this application.
        /// </summary>
        private static DataHelper _helper = new DataHelper();
        /// <summary>
        /// Gets or sets a unique ID identifying this Command Handheld device.
        /// </summary>
        private static int _incidentDeviceID = int.MinValue;
        /// <summary>
        /// Gets or sets a unique ID denoting the current incident.
        /// </summary>
        private static int _incidentID = int.MinValue;
        /// <summary>
        /// Stores the local server time for when data was last synchornized. This is keyed
        /// by the IncidentID.
        /// </summary>
        private static Dictionary<int, DateTime> _lastSignals = new Dictionary<int, DateTime>();
        /// <summary>
        /// Stores the local server time for when incident-denoted data was last synchronized. This is keyed
        /// by the IncidentID.
        /// </summary>
        private static Dictionary<int, DateTime> _lastDevChecks = new Dictionary<int, DateTime>();
        /// <summary>
        /// Stores the local server time when the incident log was last checked for the incident.
        /// This is keyed by the IncidentID.
        /// </summary>
        private static Dictionary<int, DateTime> _lastIncidentLogCheck = new Dictionary<int, DateTime>();

        /// <summary>
        /// Represents the oldest date/time stamp accepted by the system.
        /// </summary>
        private static readonly DateTime OLDEST_DATE = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        #endregion

        #region Properties

        /// <summary>
        /// Gets the helper class to use to map data from the CDR to the database.
        /// </summary>
        public static DataHelper Helper
        {
            get
            {
                // Initialized is only set after a successful Initialize, and it is cleared by
                // Terminate.
                if (!Initialized)
                {
                    throw new InvalidOperationException("ConduitManager has not been initialized.");
                }

                return _helper;
            }
        }

        /// <summary>
        /// Gets whether the conduit manager has been initialized or not.
        /// </summary>
        public static bool Initialized { get; private set; }

        /// <summary>
        /// Gets a unique ID (IncidentDeviceID) identifying this Command Handheld device.
        /// </summary>
        internal static int IncidentDeviceID
        {
            get
            {
                return _incidentDeviceID;
            }
            private set
            {
                // Interlocked makes the write atomic and visible to other threads. The getter
                // reads the field directly.
                Interlocked.Exchange(ref _incidentDeviceID, value);
            }
        }

        /// <summary>
        /// Gets or sets a unique ID denoting the current incident. This is part of a single
        /// operation in order to ensure that other properties that depend on the incident
        /// are accurate.
        /// </summary>
        internal static int IncidentID
        {
            get
            {
                return _incidentID;
            }
            private set
            {
                Interlocked.Exchange(ref _incidentID, value);
            }
        }

        /// <summary>
        /// Gets or sets the time of the last device check performed against the original database tables.
        /// This is the server time, not the time local to the device. This value is stored for each incident
        /// so that it can be retrieved and reset when an incident changes accordingly.
        /// </summary>
        internal static DateTime LastDeviceCheck
        {
            get
            {
                DateTime result;
                lock (_lastDevChecks)
                {
                    // Keyed by the current incident, so after ResetIncident to another ID this
                    // returns that incident's own value, or OLDEST_DATE if it has none.
                    result = GetTime(_incidentID, _lastDevChecks);
                }
                return result;
            }
            set
            {
                lock (_lastDevChecks)
                {
                    SetTime(_incidentID, value, _lastDevChecks);
                }
            }
        }

        /// <summary>
        /// Gets or sets the last time the database was successfully syncronized against the database.
        /// This has nothing to do with syncing of a device, but is used in a number of places to detect
        /// whether data has already been parsed or not. This is the last signal that the application received
        /// (and not the current time). If there's a problem with the signal, this value will be invalid.
        /// This value is stored for each incident so that it can be retrieved and updated appropriately as
        /// long as this Command Handheld device is still connected.
        /// </summary>
        internal static DateTime LastSignal
        {
            get
            {
                DateTime result;
                lock (_lastSignals)
                {
                    result = GetTime(_incidentID, _lastSignals);
                }
                return result;
            }
            private set
            {
                lock (_lastSignals)
                {
                    SetTime(_incidentID, value, _lastSignals);
                }
            }
        }

        /// <summary>
        /// Gets or sets the last time that the incident log was checked.
        /// This value is stored for each incident so that it can be retrieved and updated appropriately as long
        /// as this Command Handheld device is still connected (and reset when the incident changes).
        /// </summary>
        internal static DateTime LastIncidentLog
        {
            get
            {
                DateTime result;
                lock (_lastIncidentLogCheck)
                {
                    result = GetTime(_incidentID, _lastIncidentLogCheck);
                }
                return result;
            }
            private set
            {
                lock (_lastIncidentLogCheck)
                {
                    SetTime(_incidentID, value, _lastIncidentLogCheck);
                }
            }
        }

        #endregion

        #region Methods

        #region Event Handlers

        /// <summary>
        /// Responds to a request from the <see cref="CommandReceiver.CommandIncidentRequested"/>
        /// event to return a <see cref="CommandIncident"/> instance. The returned value indicates
        /// the current incident.
        /// </summary>
        /// <param name="sender">
        /// Indicates the sender of the event; this is the <see cref="CommandReceiver"/> instance.
        /// </param>
        /// <param name="e">Provides information about the requested incident.</param>
        private static void CommandIncidentRequestHandler(object sender, CommandIncidentEventArgs e)
        {
            // The ID is read once, so a concurrent reset cannot mix two incidents into one reply.
            int incidentID = IncidentID;
            // int.MinValue marks "no incident", set by Terminate. The request is left unanswered
            // and e.Incident is not set.
            if (incidentID == int.MinValue)
            {
                // Incident has been reset...the request can't be completed anyway.
                return;
            }

            TransactionManager tm = new TransactionManager();
            TableCache cache = new TableCache(tm);

            try
            {
                tm.Open("Incident");

                IncidentTable it = cache.GetTable<IncidentTable>(false);
                Incident i = it.FillByPk(incidentID, false);

                if (i != null)
                {
                    IncidentDeviceTable idt = cache.GetTable<IncidentDeviceTable>(false);
                    IncidentDevice device = idt.FillByIncidentID(incidentID, false);

                    // If either row is missing, e.Incident stays unset, but the transaction is
                    // still committed.
                    if (device != null)
                    {
                        e.Incident = new CommandIncidentBuilder()
                        {
                            Id = incidentID,
                            Device = new CommandDeviceBuilder()
                            {
                                Id = device.IncidentDeviceID,
                                Name = device.DeviceName,
                                RowId = device.RowID,
                                Uid = device.DeviceUID
                            },
                            Name = i.Name,
                            Number = i.RunNumber,
                            RowId = i.RowID,
                            TimeEnd = i.EndDate,
                            TimeStart = i.StartDate
                        }.Build();
                    }
                }

                tm.Commit();
            }
            catch (Exception ex)
            {
                // Failures are traced, not thrown, so a bad request cannot break the receiver's
                // event dispatch.
                tm.Rollback();
                Trace.WriteLine(string.Format("Unable to respond to a remote incident request ({0}): {1}", ex.GetType(), ex.Message));
            }
            finally
            {
                cache.Dispose();
                tm.Close();
            }
        }

        #endregion

        #region Utility Methods

        /// <summary>
        /// Updates the value for a specific incident ID in the collection of DateTimes.
        /// </summary>
        /// <param name="key">Denotes the incident ID being updated.</param>
        /// <param name="value">Contains the new, updated value.</param>
        /// <param name="dict">Contains the collection of keys and values.</param>
        private static void SetTime(int key, DateTime value, IDictionary<int, DateTime> dict)
        {
            // This value is used to set the database status that indicate the last time
            // data was committed. It can't use a DateTime value that has a minimum value,
            // because then we lose the local timezone info when saving it correctly.
            if (value.Kind != DateTimeKind.Utc)
            {
                // A Local or Unspecified value is treated as local time. For example, 10:00 local
                // at UTC+2 is stored as 08:00 UTC.
                value = value.ToUniversalTime();
            }

            // DateTime.MinValue is stored as OLDEST_DATE (1900-01-01 UTC), so a stored value is
            // never earlier than 1900 and is always UTC.
            dict[key] = (value > DateTime.MinValue) ? value : OLDEST_DATE;
        }

        /// <summary>
        /// Retrieves the value for a specific incident ID from the collection of DateTimes.
        /// </summary>
        /// <param name="key">Denotes the incident ID being retrieved.</param>
        /// <param name="dict">Contains the collection of keys and values.</param>
        /// <returns>Returns the associated DateTime value for the incident ID; if the incident ID
        /// has never been seen before, it returns <see cref="OLDEST_DATE"/>.</returns>
        private static DateTime GetTime(int key, IDictionary<int, DateTime> dict)
        {
            // An incident with no stored value reads as OLDEST_DATE, so every time-bounded query
            // for a new incident starts from 1900.
            if (!dict.ContainsKey(key))
            {
                return OLDEST_DATE;
            }

            return dict[key];
        }

        /// <summary>
        /// Gets an array of incident IDs representing the incident and all of its linked incidents.
        /// </summary>
        /// <param name="parentIncidentID">Denotes the incident ID to check for linked incidents
        /// under or above it.</param>
        /// <returns>Returns an array of incident IDs linked to the specified incident.</returns>
        internal static int[] GetRelatedIncidents(int parentIncidentID)
        {
            IncidentLinkTable incidentLinks = new IncidentLinkTable();
            incidentLinks.FillByParentIncidentID(parentIncidentID);
            return incidentLinks.GetIncidentIDs();
        }

        #endregion

        #region Source and Destination Management

        /// <summary>
        /// Registers an event source with the Data Conduit for monitoring.
        /// </summary>
        /// <param name="source">Contains the source object to register.</param>
        /// <returns>Returns true if the source is successfully registered;
        /// otherwise, returns false.</returns>
        public static bool RegisterSource(IUISource source)
        {
            if (!Initialized)
            {
                // Registration before initialization throws, while unregistration is always
                // allowed.
                throw new InvalidOperationException(Properties.Resources.ErrConduitManagerNotInited);
            }

            return SourceManager.Instance.Register(source);
        }

        /// <summary>
        /// Unregisters an event source with the Data Conduit for monitoring.
        /// </summary>
        /// <param name="source">Contains the source object to unregister.</param>
        public static void UnregisterSource(IUISource source)
        {
            SourceManager.Instance.Unregister(source);
        }

        /// <summary>
        /// Registers an event destination with the Data Conduit for monitoring.
        /// </summary>
        /// <param name="d">Contains the destination object to register.</param>
        /// <returns>Returns true if the destination is successfully registered;
        /// otherwise, returns false.</returns>
        public static bool RegisterDestination(IUIDestination d)
        {
            if (!Initialized)
            {
                throw new InvalidOperationException(Properties.Resources.ErrConduitManagerNotInited);
            }

            return DestinationManager.Instance.Register(d);
        }

        /// <summary>
        /// Unregisters an event destination with the Data Conduit for monitoring.
        /// </summary>
        /// <param name="d">Contains the destination object to unregister.</param>
        public static void UnregisterDestination(IUIDestination d)
        {
            DestinationManager.Instance.Unregister(d);
        }

        #endregion

        /// <summary>
        /// Resets the current state of all settings to be equivalent to the specified incident. This method
        /// merely resets the internal values, without performing any additional checks. Under the following
        /// scenarios, incident data must be properly initialized, so this method should be called; otherwise,
        /// it may result in failure and/or incident data cross-contamination.
        /// 1) This is the first time that the application has been run.
        /// 2) The incident assignment has changed.
        /// </summary>
        /// <param name="incidentID">Contains the incident assignment identifier for the current incident.</param>
        /// <param name="deviceUID">Contains the universally unique identifier for this device.</param>
        public static void ResetIncident(int incidentID, string deviceUID)
        {
            IncidentDeviceTable idt = new IncidentDeviceTable();
            idt.FillByUniqueID(incidentID, deviceUID);
            // Exactly one device row must match. Zero or several rows throw before any state
            // changes, leaving the previous incident in place.
            if (idt.Rows.Count < 1)
            {
                throw new ArgumentException(Properties.Resources.ErrIncidentDeviceNotFound);
            }
            if (idt.Rows.Count > 1)
            {
                throw new ArgumentException(Properties.Resources.ErrMultipleIncidentDevices);
            }

            IncidentDevice dev = idt[0];
            // The device ID is set before the incident ID. Between the two writes, readers can see
            // the new device with the old incident.
            IncidentDeviceID = dev.IncidentDeviceID;
            IncidentID = incidentID;
        }

        /// <summary>
        /// Initializes the data conduit.
        /// </summary>
        /// <param name="incidentID">Contains the incident assignment identifier for the current incident.</param>
        /// <param name="deviceUID">Contains the universally unique identifier for this device.</param>
        public static void Initialize(int incidentID, string deviceUID)
        {
            if (Initialized)
            {
                throw new InvalidOperationException(
                    string.Format(Properties.Resources.ErrConduitInitted, typeof(ConduitManager).FullName));
            }

            // Runs before the events are hooked, so a lookup failure leaves the manager
            // uninitialized with no handlers attached.
            ResetIncident(incidentID, deviceUID);

            // we don't want to miss any of these events
            CommandReceiver.CommandIncidentRequested += CommandIncidentRequestHandler;

            CommandReceiver.Signalled += SignalledHandler;
            // Set last. Handlers may already fire before this point, and they do not check
            // Initialized.
            Initialized = true;
        }

        /// <summary>
        /// Terminates the Data Conduit. Clears the currently-displayed Incident ID.
        /// </summary>
        public static void Terminate()
        {
            // These sentinels make incident requests that arrive during shutdown return without a
            // reply. Terminate does not check Initialized, so it can be called more than once.
            IncidentID = int.MinValue;
            IncidentDeviceID = int.MinValue;

            CommandReceiver.CommandIncidentRequested -= CommandIncidentRequestHandler;
            CommandReceiver.Signalled -= SignalledHandler;

            Initialized = false;
        }

        /// <summary>
        /// Simulates the Command signal event for debugging purposes.
        /// </summary>
        /// <param name="sender">The sender object for the event.</param>
        public static void SimulateSignal(object sender)
        {
            Thread th = new Thread(InternalSignal);
            th.Start(sender);
        }

        /// <summary>
        /// Threading call for <see cref="SimulateSignal"/>.
        /// </summary>
        /// <param name="sender">The sender to use for the event.</param>
        internal static void InternalSignal(object sender)
        {
            // The default event arguments carry a default Timestamp. This is passed to the same
            // tracker as a real signal.
            SignalledHandler(sender, new SignalledEventArgs());
        }

        /// <summary>
        /// Processes a notification from Command that data is now available in the database,
        /// that came from another app. It handles parsing data.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Information about the event.</param>
        private static void SignalledHandler(object sender, SignalledEventArgs e)
        {
            // New devices are looked up on a pool thread for every signal, before the tracker
            // check, so this still happens for signals that are then dropped. LastDeviceCheck is
            // read here, on the signalling thread, and passed as the lower bound.
            AttachNewDevicesDelegate d = AttachNewDevices;
            // The delegate is passed as the async state so the callback can call EndInvoke on the
            // same instance.
            d.BeginInvoke(LastDeviceCheck, false, false, AttachNewDevicesCallback, d);
            d = null;

            // See if handling this signal is necessary (after attaching any new devices).
            if (!_tracker.BeginSignalHandler(e))
            {
                // The current data has already been handled
                return;
            }

            SignalResponder parser = null;

            Stopwatch watch = new Stopwatch();
            // A value of -1 in the trace means the stage never finished: parsing threw, or nothing
            // was parsed and no events were fired.
            long parseTime = -1L;
            long fireTime = -1L;

            // set 'command is syncing' flags
            DestinationManager manager = DestinationManager.Instance;

            try
            {
                // OnSyncInProgressEnd in the finally block always pairs with this call, even when
                // parsing throws.
                manager.OnSyncInProgressBegin();

                watch.Start();
                // This must run before LastSignal is updated, because it reads the previous
                // LastSignal to find the child subscriptions that arrived since then.
                UpdateCommandSubscriptions();

                // Update the signal time 
                LastSignal = DateTime.UtcNow;

                parser = new SignalResponder();
                // The incident and device IDs are read again here. A ResetIncident on another
                // thread changes what gets parsed and which per-incident times are used.
                parser.Initialize(IncidentID, IncidentDeviceID, LastIncidentLog);
                parser.ParseData();

                watch.Stop();
                parseTime = watch.ElapsedMilliseconds;

                if (parser.IsParsed)
                {
                    watch.Reset();
                    watch.Start();

                    // Advanced only when parsing succeeded, so a failed parse is retried from the
                    // same log position on the next signal.
                    LastIncidentLog = parser.LatestLogEntry;

                    // NOTE: parent types must be raised before the items that reference them!
                    manager.OnParentTypesAdded(parser.AssignmentsNew);
                    // Destinations resolve equipment, people and moves against the parent types,
                    // so the add and update events for those must be raised first.
                    manager.OnParentTypesUpdated(parser.AssignmentsUpdated);
                    manager.OnEquipmentAdded(parser.EquipmentNew);
                    manager.OnEquipmentUpdated(parser.EquipmentUpdated);
                    manager.OnPeopleAdded(parser.PeopleNew);
                    manager.OnPeopleUpdated(parser.PeopleUpdated);
                    // Moves are raised after both equipment and people exist at the destination.
                    // Log entries come last.
                    manager.OnResourcesMoved(parser.ResourcesMoved);
                    manager.OnLogEntriesAdded(parser.LogEntriesCreated);

                    watch.Stop();
                    fireTime = watch.ElapsedMilliseconds;
                }

                Trace.WriteLine(string.Format("({0:yyyy-MM-dd HH:mm:ss K}) DataConduit parsing took {1} ms, event firing took {2} ms.",
                    DateTime.UtcNow, parseTime, fireTime));
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("({0:yyyy-MM-dd HH:mm:ss K}) Error handling signal from Command - {1}",
                    DateTime.UtcNow, ex));
            }
            finally
            {
                // Runs before the tracker is released, so a waiting handler never sees the sync
                // flag from the previous run still set.
                manager.OnSyncInProgressEnd();

                if (parser != null)
                {
                    parser.Dispose();
                }

                // Only reached after BeginSignalHandler returned true, because the early return
                // happens before the try. This keeps the begin and end calls paired.
                _tracker.EndSignalHandler();
            }
        }

        /// <summary>
        /// Used with <see cref="AttachNewDevices"/> and <see cref="System.IAsyncResult"/> to
        /// cleanup the asynchronous delegate.
        /// </summary>
        /// <param name="result">Contains the result of the async call, where <see cref="System.IAsyncResult.AsyncState"/>
        /// contains the <see cref="AttachNewDevicesDelegate"/> instance.</param>
        private static void AttachNewDevicesCallback(IAsyncResult result)
        {
            AttachNewDevicesDelegate d = (AttachNewDevicesDelegate)result.AsyncState;
            // EndInvoke releases the async call's resources and rethrows, on the pool thread, any
            // exception from AttachNewDevices that escaped its own handler.
            d.EndInvoke(result);
        }

        /// <summary>
        /// Links new device based on the remote incident log, and then raises an event.
        /// Does not return until all devices have been detected.
        /// </summary>
        /// <param name="minCreated">Contains the minimum created date for a log entry that
        /// should be checked.</param>
        /// <param name="includeAttached">True to include incidents that have already been
        /// associated with this managed incident record; otherwise,
        /// false to exclude already-attached log entries (and allow only unattached incidents
        /// to be included).</param>
        /// <param name="forceEvent">Indicates whether an event should be always raised,
        /// or only if something new is found.</param>
        public static void AttachNewDevices(DateTime minCreated, bool includeAttached, bool forceEvent)
        {
            NewRemoteIncidentsView newIncidentsView = null;

            try
            {
                newIncidentsView = new NewRemoteIncidentsView();
                // If the fill fails, the method returns before LastDeviceCheck is updated, so the
                // same window is checked again next time.
                newIncidentsView.Fill(minCreated, IncidentID, includeAttached);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("({0:yyyy-MM-dd HH:mm:ss Z}) Could not fill remote incidents from the database - {1}",
                    DateTime.UtcNow, ex));

                return;
            }

            // Update _only_ the last device check time locally, do not store in the database as
            // that's assumed to have already happened....
            LastDeviceCheck = DateTime.UtcNow;

            // We still need to transfer all of this to a collection that REALLY stores data....
            IIncidentInfo[] incidents = new IIncidentInfo[newIncidentsView.Count];
            for (int i = 0; i < newIncidentsView.Count; i++)
            {
                incidents[i] = new IncidentInfo(newIncidentsView[i]);
            }

            // Always notify the destination providers because there may be sources that still need to be bound...
            DestinationManager.Instance.OnDeviceIncidentsAdded(forceEvent, incidents);
        }

        /// <summary>
        /// Updates command subscriptions for child incidents after is has been determined that the incident log
        /// has been updated.
        /// </summary>
        private static void UpdateCommandSubscriptions()
        {
            ConnectionFactory f = new ConnectionFactory("Incident");
            DbConnection conn = f.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                try
                {
                    NewChildSubscriptionsView unprocessed = new NewChildSubscriptionsView();
                    unprocessed.Transaction = tran;
                    // Only child subscriptions newer than the previous signal time for the current
                    // incident are returned. An incident seen for the first time uses OLDEST_DATE,
                    // so every row comes back.
                    unprocessed.Fill(IncidentID, LastSignal);

                    if (unprocessed.Count > 0)
                    {
                        // For simplicity, always set the initial sync date to the oldest possible value. Still need
                        // to check for previously synced data first.

                        // Reuse the table
                        SubscribeTraxTable sub = new SubscribeTraxTable();
                        sub.Transaction = tran;
                        DateTime syncDate = OLDEST_DATE;

                        for (int i = 0; i < unprocessed.Count; i++)
                        {
                            NewChildSubscription s = unprocessed[i];
                            // A positive TraxLinkID takes precedence. The row is then stored as a
                            // link subscription, otherwise as a plain TraxID subscription.
                            bool isTraxLink = s.TraxLinkID > 0;
                            int messageTraxID = isTraxLink ? s.TraxLinkID : s.TraxID;

                            // Clear out last time
                            sub.DataTable.Clear();
                            sub.FillByUniqueID(IncidentDeviceID, messageTraxID, isTraxLink);

                            // An existing subscription for this device and ID is left untouched,
                            // including its SyncDate, so repeated signals do not create
                            // duplicates.
                            if (sub.DataTable.Rows.Count < 1)
                            {
                                // Only add if necessary...

                                SubscribeTrax ns = sub.AddNewRow();
                                ns.IncidentDeviceID = IncidentDeviceID;
                                // New subscriptions start from OLDEST_DATE, so all of the linked
                                // incident's past data is included.
                                ns.SyncDate = syncDate;
                                if (isTraxLink)
                                {
                                    ns.TraxLinkID = messageTraxID;
                                }
                                else
                                {
                                    ns.TraxID = messageTraxID;
                                }

                                // Each row is saved within the shared transaction. A later failure
                                // rolls back every row added during this call.
                                sub.Update();
                            }
                        }
                    }

                    // The commit also runs when there was nothing to process, which just ends the
                    // empty transaction.
                    tran.Commit();
                }
                catch
                {
                    tran.Rollback();
                    throw;
                }
            }
            finally
            {
                tran.Dispose();
                // The connection goes back to the factory whether the commit or the rollback ran.
                f.ReturnConnection(conn);
            }
        }

        #endregion
    }
}
