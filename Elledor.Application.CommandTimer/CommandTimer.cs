/*
 * Runs as a Windows service that posts notify messages to a server endpoint on timers and writes
 * failures to the Application event log. The constructor reads the settings, registers one
 * single-shot NamedTimer per notify type whose interval is positive, and builds the endpoint URL.
 * OnStart either starts each timer or runs its handler once right away. TimerElapsed restarts its
 * own timer when its work ends, so the next run is scheduled only after the previous one finishes.
 * Each timer object is also the lock that keeps Start/Stop calls apart from its handler. With
 * AutoLoadConfig on, a FileSystemWatcher on the assembly's .config file calls ConfigChanged, which
 * reloads everything under _updateConfigLock and restarts the timers only while _state is Running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Timers;
using System.Xml;
using Elledor.App.Command.Remoting;
using Elledor.Message;
//For remoting client.
using System.Runtime.Remoting;

namespace Elledor.Application.CommandTimer
{
    public class CommandTimer : ServiceBase
    {
        /// <summary>
        /// Written by the service callbacks and read by ConfigChanged, which restarts timers only
        /// when the value is Running, so a reload during a pause or stop leaves them halted.
        /// </summary>
        private enum ServiceState
        {
            Running,
            Paused,
            Stopping,
            Stopped
        }
        #region Constants

        /// <summary>
        /// The three notify names are sent as the MessageType, and a reply must echo the same value
        /// to count as a success; the first two also serve as timer names and dictionary keys.
        /// </summary>
        private const string _NOTIFY_REFERENCEDATA = "NotifyGetExternalReferenceData";
        private const string _NOTIFY_SENDINCIDENTDATA = "NotifySendIncidentData";
        /// <summary>
        /// No timer carries this name; it is sent only after each run of the send-incident timer.
        /// </summary>
        private const string _NOTIFY_RECEIVEINCIDENTDATA = "NotifyReceiveIncidentData";

        #endregion

        #region Private Variables

        /// <summary>
        /// Keyed by timer name; only timers with a positive interval get an entry, so a notify type
        /// whose interval is zero or less has no entry.
        /// </summary>
        private Dictionary<string, NamedTimer> _timers = new Dictionary<string, NamedTimer>(4);

        /// <summary>
        /// Built on first use by the NamespaceManager property and reused for every reply that is
        /// parsed afterwards.
        /// </summary>
        private XmlNamespaceManager _namespaceManager;

        /// <summary>
        /// Null unless AutoLoadConfig is on; OnStop and ConfigChanged set it to null after
        /// disposing it, and ConfigChanged treats null as "do nothing".
        /// </summary>
        private FileSystemWatcher _watcher;
        private readonly string _configPath;

        /// <summary>
        /// Rebuilt on every configuration reload; SendNotifyMessage copies it into each outgoing
        /// message.
        /// </summary>
        private string _URL = string.Empty;

        private ServiceState _state = ServiceState.Stopped;

        /// <summary>
        /// Lets OnStop's teardown of the watcher and a running reload happen one at a time, never
        /// interleaved.
        /// </summary>
        private readonly object _updateConfigLock = new object();

        #endregion

        public CommandTimer()
        {
            InitializeComponent();
            // The application's config file sits beside the assembly, e.g. C:\svc\CommandTimer.exe
            // gives C:\svc\CommandTimer.exe.config; the watcher and the remoting reload both use
            // this path.
            _configPath = GetType().Assembly.Location + ".config";

            //Configure the remoting client.
            RemotingConfiguration.Configure(_configPath, true);

            // AddTimer creates nothing when the interval is zero or less, which disables this
            // notify type.
            AddTimer(_NOTIFY_REFERENCEDATA, Properties.Settings.Default.GetExtRefDataOnStart, Properties.Settings.Default.GetExtRefDataInterval);
            AddTimer(_NOTIFY_SENDINCIDENTDATA, false, Properties.Settings.Default.SendIncidentDataInterval);

            _URL = BuildServerAddress();

            if (Properties.Settings.Default.AutoLoadConfig)
            {
                // The filter is the config file name alone, so only writes to that one file in the
                // directory raise Changed.
                _watcher = new FileSystemWatcher(Path.GetDirectoryName(_configPath), Path.GetFileName(_configPath));
                _watcher.NotifyFilter = NotifyFilters.LastWrite;
                _watcher.Changed += ConfigChanged;
                _watcher.EnableRaisingEvents = true;
            }
        }

        /// <summary>
        /// Ends the asynchronous handler call started in OnStart; the delegate itself is passed as
        /// the async state so it can be recovered here to call EndInvoke.
        /// </summary>
        private void EventHandlerCallback(IAsyncResult result)
        {
            EventHandler method = (EventHandler)result.AsyncState;
            method.EndInvoke(result);
        }

        #region ServiceBase Members
        protected override void OnStart(string[] args)
        {
            foreach(NamedTimer timer in _timers.Values)
            {
                // A fire-on-start timer is not started here; TimerElapsed runs on a pool thread
                // and calls Start when it finishes, which schedules the first regular run.
                if (timer.FireOnStart)
                {
                    //NamedTimers will raise an event on a background thread, so we must
                    //not let that event shutdown the Service initialization process.
                    EventHandler handler = new EventHandler(TimerElapsed);
                    handler.BeginInvoke(timer, EventArgs.Empty, EventHandlerCallback, handler);
                    //Don't start the NamedTimer yet
                    //It will be restarted automatically after the event finishes.
                }
                else
                {
                    // Holding the timer's lock keeps this Start from interleaving with a handler
                    // that is running on the same timer.
                    lock(timer)
                    {
                        timer.Start();
                    }
                }
            }

            // Set only after the timers are launched; a reload that arrives before this point sees
            // a state other than Running and leaves the timers stopped.
            _state = ServiceState.Running;
        }

        protected override void OnStop()
        {
            _state = ServiceState.Stopping;
            // Taking the config lock first means a reload already in progress finishes before the
            // watcher is torn down, and a later Changed event finds _watcher null and returns.
            lock (_updateConfigLock)
            {
                if (_watcher != null)
                {
                    _watcher.EnableRaisingEvents = false;
                    _watcher.Changed -= ConfigChanged;
                    _watcher.Dispose();
                    _watcher = null;
                }
            }
            // Timers are stopped, each under its own lock, before they are closed, so no handler
            // is left between runs when disposal begins.
            StopTimers();

            foreach (NamedTimer timer in _timers.Values)
            {
                timer.Close();
                timer.Dispose();
            }
            _timers.Clear();

            _state = ServiceState.Stopped;
        }

        protected override void OnPause()
        {
            // The state changes only after the timers stop; ConfigChanged will not restart them
            // while the state is Paused.
            StopTimers();

            _state = ServiceState.Paused;
        }

        protected override void OnContinue()
        {
            // The state is set before the restart so a reload that runs in parallel also restarts
            // the timers rather than leaving them off.
            _state = ServiceState.Running;
            StartTimers();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The prefixes here are the ones the XPath queries in SendNotifyMessage rely on; "m" must
        /// match the namespace of the reply's root element.
        /// </summary>
        private XmlNamespaceManager NamespaceManager
        {
            get
            {
                if (this._namespaceManager == null)
                {
                    XmlNameTable nametable = new NameTable();
                    XmlNamespaceManager nsmgr = new XmlNamespaceManager(nametable);

                    nsmgr = new XmlNamespaceManager(nametable);
                    nsmgr.AddNamespace("m", "urn:example-vendor:message");
                    nsmgr.AddNamespace("d", "urn:example-vendor:document");
                    nsmgr.AddNamespace("p", "urn:example-vendor:partner");
                    nsmgr.AddNamespace("s", "urn:example-vendor:services");
                    this._namespaceManager = nsmgr;
                }
                return this._namespaceManager;
            }
        }

        /// <summary>
        /// Opens a fresh EventLog handle for each entry under the "CommandTimer" source and closes
        /// it afterwards; if the write fails, the error goes to Trace so logging never throws to
        /// the caller.
        /// </summary>
        private void WriteLogMsg(string msg, EventLogEntryType type)
        {
            EventLog eventLog = null;
            try
            {
                eventLog = new EventLog("Application", Environment.MachineName,
               "CommandTimer");
                eventLog.WriteEntry(msg, type);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Unable to write to the event log:\n" + ex.ToString());
            }
            finally
            {
                if(eventLog != null)
                {
                    eventLog.Close();
                    eventLog.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns null and registers nothing when the interval is zero or less; a repeated name
        /// throws before anything is created. The timer is single-shot (AutoReset false) and sends
        /// its Elapsed event to TimerElapsed.
        /// </summary>
        private NamedTimer AddTimer(string name, bool fireOnStart, double interval)
        {
            if (_timers.ContainsKey(name))
                throw new ArgumentException("A timer with the specified name already exists!", "name");

            NamedTimer timer = null;
            if (interval > 0)
            {
                timer = new NamedTimer(name);
                timer.FireOnStart = fireOnStart;
                timer.Interval = interval;
                timer.AutoReset = false;
                timer.Elapsed += TimerElapsed;
                _timers[timer.Name] = timer;
            }
            return timer;
        }

        private static string BuildServerAddress()
        {
            string server = Properties.Settings.Default.Server;
            StringBuilder address = new StringBuilder("http://");
            address.Append(server);
            if (server[server.Length - 1] != '/')
            {
                address.Append('/');
            }
            address.Append("Services.svc");

            return address.ToString();
        }

        /// <summary>
        /// Reconciles one timer with new settings: an existing timer with a positive interval is
        /// adjusted in place; one whose interval dropped to zero or below is removed and disposed;
        /// a missing one is created through AddTimer, which again creates nothing for a
        /// non-positive interval.
        /// </summary>
        private void UpdateTimer(string name, bool fireOnStart, double interval)
        {
            if (_timers.ContainsKey(name))
            {
                NamedTimer timer = _timers[name];

                if (interval > 0)
                {
                    if (timer.Interval != interval)
                    {
                        timer.Interval = interval;
                    }
                    if (timer.FireOnStart != fireOnStart)
                    {
                        // FireOnStart is read only in OnStart, so this change takes effect at the
                        // next service start.
                        timer.FireOnStart = fireOnStart;
                    }
                }
                else
                {
                    _timers.Remove(name);
                    timer.Close();
                    timer.Dispose();
                    timer = null;
                }
            }
            else
            {
                AddTimer(name, fireOnStart, interval);
            }
        }

        /// <summary>
        /// Each Stop is taken under the timer's lock, so it waits for a handler that is still
        /// running on that timer.
        /// </summary>
        private void StopTimers()
        {
            foreach (NamedTimer timer in _timers.Values)
            {
                lock(timer)
                {
                    timer.Stop();
                }
            }
        }

        private void StartTimers()
        {
            foreach (NamedTimer timer in _timers.Values)
            {
                lock (timer)
                {
                    timer.Start();
                }
            }
        }

        /// <summary>
        /// Runs on a watcher thread. Raising is switched off during the reload so the several
        /// Changed events one save can produce do not start nested reloads. The order is fixed:
        /// stop the timers, reload the settings, reconfigure remoting, rebuild the URL, update the
        /// timers, then settle the watcher and restart.
        /// </summary>
        private void ConfigChanged(object sender, FileSystemEventArgs e)
        {
            lock (_updateConfigLock)
            {
                if (_watcher != null)
                {
                    WriteLogMsg("Reloading configuration...", EventLogEntryType.Information);
                    _watcher.EnableRaisingEvents = false;

                    //Stop the timers before re-reading the configuration
                    StopTimers();

                    //Explicitly reload the Settings since we have turned off their AutoReload.
                    Properties.Settings.Default.Reload();

                    //Tell remoting client to get fresh settings and reconnect.
                    try
                    {
                        // A failure here is logged as a warning and the reload goes on, so the
                        // timer and URL settings are still applied.
                        RemotingConfiguration.Configure(_configPath, true);
                    }
                    catch (RemotingException ex)
                    {
                        WriteLogMsg("Unable to reload remoting configuration: " + ex.Message, EventLogEntryType.Warning);
                    }

                    //Reconfigure the target server.
                    _URL = BuildServerAddress();

                    //Update the named timers according to the latest configuration
                    UpdateTimer(_NOTIFY_REFERENCEDATA, Properties.Settings.Default.GetExtRefDataOnStart, Properties.Settings.Default.GetExtRefDataInterval);
                    // Uses the same arguments as the constructor, so a reload produces the same
                    // timers a fresh start would.
                    UpdateTimer(_NOTIFY_SENDINCIDENTDATA, false, Properties.Settings.Default.SendIncidentDataInterval);

                    //Turning off AutoLoadConfig will effectively remove the watcher.
                    if (!Properties.Settings.Default.AutoLoadConfig)
                    {
                        _watcher.Changed -= ConfigChanged;
                        _watcher.Dispose();
                        _watcher = null;
                    }
                    else
                    {
                        _watcher.EnableRaisingEvents = true;
                    }

                    //Only restart timers if the Service is supposed to be running.
                    if (_state == ServiceState.Running)
                    {
                        // Reached only while the state is Running, so a pause or stop in progress
                        // keeps the timers off after the reload.
                        StartTimers();
                    }
                    WriteLogMsg("Completed reloading configuration.", EventLogEntryType.Information);
                }
            }
        }

        /// <summary>
        /// Reached both from a timer's Elapsed event and directly from OnStart with the timer as
        /// sender; any other sender is ignored.
        /// </summary>
        private void TimerElapsed(object sender, EventArgs e)
        {
            if (!(sender is NamedTimer))
                return;

            NamedTimer timer = (NamedTimer)sender;

            // The lock is held for the whole run, so StopTimers and StartTimers on this timer wait
            // until the notify calls finish.
            lock(timer)
            {
                SendNotifyMessage(timer.Name, string.Empty);

                // The send-incident notify is followed by a receive-incident notify that carries
                // the current device row id.
                if (timer.Name.Equals(_NOTIFY_SENDINCIDENTDATA))
                {
                    NotifyReceiveIncidentData();
                }
                // The timer is single-shot, so this restart sets the gap between runs. Example: a
                // 60000 ms interval and a run that takes 5 s start the next run 65 s after the
                // previous one fired.
                timer.Start();
            }
        }

        /// <summary>
        /// messageElement is placed verbatim after the MessageType element, so the caller must pass
        /// well-formed XML or an empty string. A failed call or an unparsable reply is logged as an
        /// error and stops here; a parsed reply is logged as a warning unless it echoes notifyType
        /// with status "Success".
        /// </summary>
        private void SendNotifyMessage(string notifyType, string messageElement)
        {
            ElledorMessage msg = new ElledorMessage();
            msg.URL = _URL;
            string response = null;
            try
            {
                //Use string.Format manual call to build the message!
                response = msg.Notify(string.Format("<ElledorMessage xmlns=\"urn:example-vendor:message\"><MessageType>{0}</MessageType>{1}</ElledorMessage>", notifyType, messageElement));
            }
            catch (Exception ex)
            {
                string msgText = string.Format("An exception occurred during a {0} attempt: {1}", notifyType, ex.Message);
                WriteLogMsg(msgText, EventLogEntryType.Error);
                return; // No reason to parse message, its blank
            }

            XmlDocument doc = new XmlDocument();
            // With no resolver, the reply's external references are not fetched while it is
            // parsed.
            doc.XmlResolver = null;
            // A reply that is not XML is logged and otherwise ignored.
            try
            {
                doc.LoadXml(response);
            }
            catch (XmlException ex)
            {
                string msgText = string.Format("The {0} reply could not be parsed: {1}", notifyType, ex.Message);
                WriteLogMsg(msgText, EventLogEntryType.Error);
                return;
            }

            // A reply that lacks either element yields an empty string, which then fails the
            // comparison below.
            XmlNode node = doc.SelectSingleNode("//m:ElledorMessage/m:MessageType/text()", NamespaceManager);
            string returnedType = node != null ? node.Value : string.Empty;
            node = doc.SelectSingleNode("//m:ElledorMessage/m:MessageStatus/text()", NamespaceManager);
            string returnedStatus = node != null ? node.Value : string.Empty;

            // Example: sending NotifySendIncidentData and receiving type NotifySendIncidentData
            // with status Success logs nothing; status "Failed" or a missing type logs a warning
            // that names both values.
            if (returnedType != notifyType || returnedStatus != "Success")
            {
                string msgText = string.Format("The {0} message failed.\nReturn Type: {1}\nReturn Status: {2}", notifyType, returnedType, returnedStatus);
                WriteLogMsg(msgText, EventLogEntryType.Warning);
            }
        }

        private void NotifyReceiveIncidentData()
        {
            CommandIncident incident;
            // The message is sent only when the lookup succeeds and returns an incident with a
            // device; every other outcome logs one warning and sends nothing.
            if (RemotingUtil.GetCommandIncident(out incident)
                && incident != null
                && incident.Device != null)
            {
                string message = string.Format("<Message><DeviceRowID>{0}</DeviceRowID></Message>", incident.Device.RowId);
                SendNotifyMessage(_NOTIFY_RECEIVEINCIDENTDATA, message);
            }
            else
            {
                WriteLogMsg("Unable to retrieve Device RowID from COMMAND", EventLogEntryType.Warning);
            }
        }
        #endregion



        #region Components
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.CanPauseAndContinue = true;
            this.ServiceName = "CommandTimer";
        }

        /// <summary>
        /// A System.Timers.Timer that carries a name, used as its dictionary key and message type,
        /// and a flag OnStart reads to decide whether to run the handler at once.
        /// </summary>
        private class NamedTimer : System.Timers.Timer
        {
            private string _name = string.Empty;
            private bool _fireOnStart = false;

            /// <summary>
            /// Gets or sets the name of the timer.
            /// </summary>
            public string Name
            {
                get{ return _name; }
                // A null name is stored as an empty string, so Name never returns null.
                set{ _name = value == null ? string.Empty : value; }
            }

            /// <summary>
            /// Gets or sets whether or not the TimerElapsed event fires immediately when the service starts.
            /// </summary>
            public bool FireOnStart
            {
                get { return _fireOnStart; }
                set { _fireOnStart = value; }
            }

            public NamedTimer()
            :base()
            {
            }

            public NamedTimer(string name)
            : this()
            {
                this.Name = name;
            }
        }
        #endregion
    }
}
