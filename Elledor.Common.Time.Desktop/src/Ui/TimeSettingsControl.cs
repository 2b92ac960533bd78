/*
 * Edits Windows Time Service settings through a helper process reached over an IMileRiaService
 * session, and tracks whether the editors hold unsaved changes. OnLoad queues StartMileRia on the
 * thread pool. That method launches the helper, gets the service, begins a session and stores
 * _service and _sessionId. MileRiaStarted then starts the keep-alive timer, enables the control
 * and queues the first refresh. Refreshes, pings, service commands and saves then run against the
 * stored session, and UpdateFromIpc turns each OpResult into a status message and clears the
 * session when the helper reports it ended. Work on pool threads reaches the controls through
 * BeginInvoke, and CloseAndShutdown, also run by Dispose, ends the session and stops the helper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

using Elledor.Common.Time.Desktop.Contracts;
using Elledor.Common.Time.Desktop.Properties;
using Elledor.Common.Time.Desktop.Ui;
using Elledor.Common.Time.Desktop.Utility;
using Elledor.UIControls.Windows.Controls;

namespace Elledor.Common.Time.Desktop.Ui
{
    /// <summary>
    /// Settings panel for the Windows Time Service. It talks to a helper process through an
    /// IMileRiaService session. All calls on that session are serialised on _comLock. The
    /// control stays disabled until a session exists.
    /// </summary>
    public class TimeSettingsControl : UserControl, ILookAndFeelEnabled
    {
        #region Enums

        /// <summary>
        /// Boxed as the state object of ThreadPool.QueueUserWorkItem and unboxed in
        /// ControlWindowsTimeService, whose switch sends Start and Stop to their own calls and
        /// treats every other value as Restart.
        /// </summary>
        private enum ServiceCommand
        {
            Start,
            Stop,
            Restart,
        }

        #endregion


        #region Fields

        /// <summary>
        /// Backing delegate for IsDirty. OnDirtyChanged reads it directly, and only the
        /// compare-and-swap loops in the event accessors replace it.
        /// </summary>
        private EventHandler _dirtyHandlers;
        /// <summary>
        /// Backing delegate for IsClean, kept by the same compare-and-swap accessors as
        /// _dirtyHandlers.
        /// </summary>
        private EventHandler _cleanHandlers;

        /// <summary>
        /// Tooltip title and text for each button and toggle, keyed by control Name so tips_Popup
        /// can find the entry from the popup's associated control alone.
        /// </summary>
        private readonly Dictionary<string, TipInfo> tipText;

        /// <summary>
        /// Proxy to the helper process. It is null until StartMileRia opens a session, and it is
        /// set back to null by CloseAndShutdown or by a ShutdownPending result in UpdateFromIpc.
        /// </summary>
        private IMileRiaService _service;
        /// <summary>
        /// Guid.Empty means no open session. UpdateFromProcess, KeepAliveElapsed and
        /// CloseAndShutdown test it before they call the service, and UpdateFromIpc resets it on
        /// any session-ended result.
        /// </summary>
        private Guid _sessionId = Guid.Empty;

        /// <summary>
        /// Lower bound on the server list size, used by UpdateServerListStatus and
        /// UpdateTimeSettings to enable the remove and apply buttons.
        /// </summary>
        private int _minServers = 1;
        /// <summary>
        /// Upper bound on the server list. Any value below 1, including the default 0, means there
        /// is no limit.
        /// </summary>
        private int _maxServers = 0;

        private LookAndFeel _laf;
        /// <summary>
        /// Children that follow LookAndFeel. The array is fixed in the constructor, so the setter
        /// does not reach controls that are not listed here.
        /// </summary>
        private readonly Control[] _lafControls;

        /// <summary>
        /// Each of these three flags records whether its control is currently in its layout table,
        /// so that the setters add or remove the control only on a real change.
        /// </summary>
        private bool _enableTimeServiceCmds = true;
        private bool _showRefreshButton = true;
        private bool _showApplyButton = true;

        /// <summary>
        /// Held around every call on _service in this class, so the keep-alive ping, refreshes,
        /// service commands, saves and shutdown reach the helper one at a time.
        /// </summary>
        readonly object _comLock = new object();
        /// <summary>
        /// Handed to the add and edit dialogs and to MessageForm. Changing it does not resize any
        /// button on this control.
        /// </summary>
        private Size _buttonSize = new Size(75, 23);

        /// <summary>
        /// Current unsaved-changes state. Only the Dirty setter changes it, and only while
        /// _isDirtyEnabled is true.
        /// </summary>
        private bool _isDirty;
        /// <summary>
        /// Turned off while code copies values into the editors, so that their change events, which
        /// all lead to the Dirty setter, leave the state alone.
        /// </summary>
        private bool _isDirtyEnabled = true;

        #endregion


        #region Events

        /// <summary>
        /// Raised when Dirty turns true. Within this class that happens in the editors' change
        /// handlers and the server list buttons, all of which run on the UI thread.
        /// </summary>
        public event EventHandler IsDirty
        {
            add
            {
                // Lock-free subscribe. The delegate is combined into a copy and swapped in only if
                // no other thread replaced the field meanwhile; otherwise the loop retries with
                // the fresh value.
                EventHandler initial, modified;
                do
                {
                    initial = _dirtyHandlers;
                    modified = initial + value;
                } while (initial != Interlocked.CompareExchange(
                    ref _dirtyHandlers, modified, initial));
            }
            remove
            {
                // Same compare-and-swap retry as the add accessor, so concurrent removes never
                // lose a handler.
                EventHandler initial, modified;
                do
                {
                    initial = _dirtyHandlers;
                    modified = initial - value;
                } while (initial != Interlocked.CompareExchange(
                    ref _dirtyHandlers, modified, initial)); 
            }
        }

        /// <summary>
        /// Raised when Dirty turns back to false. Within this class that happens after a refresh or
        /// a save, posted to the UI thread with BeginInvoke. The accessors use the same retry loop
        /// as IsDirty.
        /// </summary>
        public event EventHandler IsClean
        {
            add
            {
                EventHandler initial, modified;
                do
                {
                    initial = _cleanHandlers;
                    modified = initial + value;
                } while (initial != Interlocked.CompareExchange(
                    ref _cleanHandlers, modified, initial));
            }
            remove
            {
                EventHandler initial, modified;
                do
                {
                    initial = _cleanHandlers;
                    modified = initial - value;
                } while (initial != Interlocked.CompareExchange(
                    ref _cleanHandlers, modified, initial));
            }
        }

        #endregion


        #region Methods

        /// <summary>
        /// A dirty change goes to IsDirty subscribers and a clean change goes to IsClean. The same
        /// EventArgs.Empty is used for both, so a handler learns the state only from which event
        /// fired.
        /// </summary>
        protected virtual void OnDirtyChanged(DirtyChangedEventArgs e)
        {
            // The args are used only to pick which delegate list to call; subscribers receive no
            // state of their own.
            if (e.IsDirty)
            {
                if (_dirtyHandlers != null)
                    _dirtyHandlers(this, EventArgs.Empty);
            }
            else
            {
                if (_cleanHandlers != null)
                    _cleanHandlers(this, EventArgs.Empty);
            }
        }
        #endregion


        #region Properties

        [Category("Appearance")]
        [Description("The size at which to draw standard buttons.")]
        [DefaultValue(typeof(Size), "75, 23")]
        public Size ButtonSize
        {
            get { return _buttonSize; }
            set { _buttonSize = value; }
        }

        /// <summary>
        /// Not shown in the property grid and not written by the designer; it holds only run-time
        /// edit state.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Dirty
        {
            get { return _isDirty; }
            set
            {
                // Changes are ignored while _isDirtyEnabled is false, so loading values into the
                // editors never marks the control dirty. Events are raised only on a real
                // transition, never twice for the same state.
                if (_isDirtyEnabled && _isDirty != value)
                {
                    _isDirty = value;
                    OnDirtyChanged(new DirtyChangedEventArgs(_isDirty));
                }
            }
        }

        /// <summary>
        /// Passed unchanged to ServiceHelper.StartWinTime when StartMileRia launches the helper.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string MileRiaPath { get; set; }

        /// <summary>
        /// Read only in OnLoad, and the constructor sets it to true. When it is false, nothing in
        /// this class begins a session, so the control stays disabled.
        /// </summary>
        [Description("Informs the control that it should try to start a session during OnLoad.")]
        [DefaultValue(true)]
        [Category("Behavior")]
        public bool AutoStartMileRia { get; set; }

        [Description("Changes the look-and-feel of the control.")]
        [Category("Appearance")]
        [DefaultValue(LookAndFeel.RegistryLAF)]
        public LookAndFeel LookAndFeel
        {
            get { return _laf; }
            set
            {
                if (_laf != value)
                {
                    // Only child controls that implement ILookAndFeelEnabled are updated. The
                    // others in _lafControls keep their own appearance.
                    for (int i = 0; i < _lafControls.Length; i++)
                    {
                        if (_lafControls[i] is ILookAndFeelEnabled)
                            ((ILookAndFeelEnabled)_lafControls[i]).LookAndFeel = value;
                    }
                    // Stored after the children are updated. The comparison above makes a repeated
                    // set of the same value do nothing.
                    _laf = value;
                }
            }
        }

        [Description("Shows the refresh button for the control.")]
        [DefaultValue(true)]
        [Category("Appearance")]
        public bool ShowRefreshButton
        {
            get { return _showRefreshButton; }
            set
            {
                if (_showRefreshButton != value)
                {
                    // The toggle panel takes the refresh button's row when the button is hidden
                    // (span 4), and gives it back when it is shown (span 3).
                    if (value)
                    {
                        _tableSettingsLayout.SetRowSpan(_pnlToggles, 3);
                        _tableSettingsLayout.Controls.Add(_btnRefresh);
                    }
                    else
                    {
                        _tableSettingsLayout.Controls.Remove(_btnRefresh);
                        _tableSettingsLayout.SetRowSpan(_pnlToggles, 4);
                    }

                    _showRefreshButton = value;
                }
            }
        }

        [Description("Shows the apply button for the control.")]
        [DefaultValue(true)]
        [Category("Appearance")]
        public bool ShowApplyButton
        {
            get { return _showApplyButton; }
            set
            {
                if (_showApplyButton != value)
                {
                    // Taking the button out of the table only hides it. UpdateServerListStatus and
                    // UpdateTimeSettings still set its Enabled state.
                    if (value)
                        _tableStatusLayout.Controls.Add(_btnApply);
                    else
                        _tableStatusLayout.Controls.Remove(_btnApply);

                    _showApplyButton = value;
                }
            }
        }

        [Description("The application ID used to start a session.")]
        [DefaultValue("")]
        [Category("Behavior")]
        public string ApplicationId { get; set; }

        [Description("The minimum number of servers users must define.")]
        [DefaultValue(1)]
        [Category("Behavior")]
        public int MinServers
        {
            get { return _minServers; }
            set
            {
                // Setting either limit re-runs UpdateServerListStatus, so the buttons follow the
                // new bound at once. Example: with 2 servers listed, raising MinServers to 3 gives
                // 2 >= 3 false and disables apply.
                _minServers = value;
                UpdateServerListStatus();
            }
        }

        [Description("The maximum number of servers users can define.")]
        [DefaultValue(0)]
        [Category("Behavior")]
        public int MaxServers
        {
            get { return _maxServers; }
            set
            {
                // 0 or any negative value removes the upper limit, because each check first tests
                // _maxServers < 1.
                _maxServers = value;
                UpdateServerListStatus();
            }
        }

        [Description("Allows users to toggle the NTP server part of the Windows Time Service.")]
        [DefaultValue(true)]
        [Category("Behavior")]
        public bool EnableServerServiceToggle
        {
            // Only the toggle's Enabled state changes. Its Checked value is still read and sent by
            // GetTimeSettings.
            get { return _chkServerEnabled.Enabled; }
            set { _chkServerEnabled.Enabled = value; }
        }

        [Description("Allows users to toggle the NTP client part of the Windows Time Service.")]
        [DefaultValue(true)]
        [Category("Behavior")]
        public bool EnableClientServiceToggle
        {
            get { return _chkClientEnabled.Enabled; }
            set { _chkClientEnabled.Enabled = value; }
        }

        [Description("Allows users to select the sync method.")]
        [DefaultValue(true)]
        [Category("Behavior")]
        public bool EnableSyncMethods
        {
            // When this is false, GetTimeSettings sends SyncType.NoSync whatever item is selected.
            get { return _cboSyncMethod.Enabled; }
            set { _cboSyncMethod.Enabled = value; }
        }

        [Description("Toggles the display of the Windows Time Service command controls.")]
        [DefaultValue(true)]
        [Category("Appearance")]
        public bool EnableTimeServiceCommands
        {
            get { return _enableTimeServiceCmds; }
            set
            {
                if (value == _enableTimeServiceCmds)
                    return;

                // The whole service group box joins or leaves the main table. The start, stop and
                // restart handlers stay wired either way.
                if (value)
                    _tableMainLayout.Controls.Add(_grpServiceControls);
                else
                    _tableMainLayout.Controls.Remove(_grpServiceControls);

                _enableTimeServiceCmds = value;
            }
        }

        [Description("The poll interval.")]
        [DefaultValue(3600)]
        [Category("Windows Time Service Settings")]
        public int PollInterval
        {
            // The up-down holds a decimal, and the getter casts it to int. Setting a value outside
            // the control's Minimum and Maximum throws ArgumentOutOfRangeException. An accepted
            // change fires ValueChanged, which marks the control dirty when tracking is on.
            get { return (int)_nudPollInterval.Value; }
            set { _nudPollInterval.Value = value; }
        }

        [Description("The maximum positive phase correction that can be applied.")]
        [DefaultValue(3600)]
        [Category("Windows Time Service Settings")]
        public int MaxPositivePhaseCorrection
        {
            get { return (int)_nudMaxPosPhase.Value; }
            set { _nudMaxPosPhase.Value = value; }
        }

        [Description("The method used to synchronize the time.")]
        [DefaultValue(SyncType.NoSync)]
        [Category("Windows Time Service Settings")]
        public SyncType SyncMethod
        {
            get { return (SyncType)_cboSyncMethod.SelectedItem; }
            // Setting it changes the selection, and when the index actually moves,
            // SelectedIndexChanged runs HandleItemChanged and marks the control dirty.
            set { _cboSyncMethod.SelectedItem = value; }
        }

        [Description("Whether the NTP client service is enabled.")]
        [DefaultValue(true)]
        [Category("Windows Time Service Settings")]
        public bool IsClientEnabled
        {
            // Setting Checked fires CheckedChanged, which is wired to HandleItemChanged, so a
            // change made from code also sets Dirty. The server toggle below works the same way.
            get { return _chkClientEnabled.Checked; }
            set { _chkClientEnabled.Checked = value; }
        }

        [Description("Whether the NTP server service is enabled.")]
        [DefaultValue(false)]
        [Category("Windows Time Service Settings")]
        public bool IsServerEnabled
        {
            get { return _chkServerEnabled.Checked; }
            set { _chkServerEnabled.Checked = value; }
        }

        [Description("The maximum negative phase correction that can be applied.")]
        [DefaultValue(3600)]
        [Category("Windows Time Service Settings")]
        public int MaxNegativePhaseCorrection
        {
            get { return (int)_nudMaxNegPhase.Value; }
            set { _nudMaxNegPhase.Value = value; }
        }

        [Description("The interval, in milliseconds, at which an open session " +
                     "will be 'pinged' so it is not marked as 'dead'.")]
        [DefaultValue(10000)]
        [Category("Behavior")]
        public int PingInterval
        {
            // Timer interval in milliseconds. The Forms timer requires a value of at least 1, and
            // it runs only between MileRiaStarted and CloseAndShutdown.
            get { return _keepAliveTimer.Interval; }
            set { _keepAliveTimer.Interval = value; }
        }

        #endregion


        #region Constructors

        /// <summary>
        /// Pairs a control with its tooltip title and text. A ToolTip has a single ToolTipTitle for
        /// all of its controls, so the text is registered once per control and the title is swapped
        /// in each time a tip pops up.
        /// </summary>
        private sealed class TipInfo
        {
            private readonly string title;
            private readonly string text;
            private readonly Control control;

            public TipInfo(Control control, string title, string text)
            {
                this.title = title;
                this.text = text;
                this.control = control;
            }

            public void UseToolTip(ToolTip tips)
            {
                tips.SetToolTip(Control, Text);
            }

            /// <summary>
            /// Called from tips_Popup just before the tip is shown, replacing the title left by the
            /// previous popup.
            /// </summary>
            public void SetToolTipTitle(ToolTip tips)
            {
                tips.ToolTipTitle = Title;
            }

            public Control Control
            {
                get { return control; }
            }

            public string Title
            {
                get { return title; }
            }

            public string Text
            {
                get { return text; }
            }
        }

        public TimeSettingsControl()
        {
            // These defaults are set before InitializeComponent and match the DefaultValue
            // attributes of ApplicationId and AutoStartMileRia.
            ApplicationId = string.Empty;
            AutoStartMileRia = true;

            InitializeComponent();
            // Dirty tracking is off while the sync combo is filled and preselected. Otherwise the
            // combo's SelectedIndexChanged would run HandleItemChanged and start the control
            // dirty.
            _isDirtyEnabled = false;

            // The resource strings replace the captions set in InitializeComponent. OnFontChanged
            // measures whichever captions are current.
            _chkClientEnabled.CheckedText = Resources.StrClientOn;
            _chkClientEnabled.UnCheckedText = Resources.StrClientOff;

            _chkServerEnabled.CheckedText = Resources.StrServerOn;
            _chkServerEnabled.UnCheckedText = Resources.StrServerOff;

            _lafControls = new Control[]
            {
                _btnAddTimeServer, _btnRmTimeServer, _btnEditTimeServer, _btnMoveServerUp,
                _btnMoveServerDown, _btnClearServers, _btnStart, _btnStop, _btnRestart, _btnRefresh,
                _chkClientEnabled, _chkServerEnabled, _btnApply
            };

            // The combo holds the boxed SyncType values themselves. SyncMethod and GetTimeSettings
            // cast SelectedItem straight back to SyncType.
            foreach (SyncType type in (SyncType[])Enum.GetValues(typeof(SyncType)))
                _cboSyncMethod.Items.Add(type);

            // NoSync is the initial selection and matches SyncMethod's DefaultValue. Because
            // tracking is off, the SelectedIndexChanged this causes leaves Dirty false.
            _cboSyncMethod.SelectedItem = SyncType.NoSync;
            _isDirtyEnabled = true;

            // Keyed by control Name, because tips_Popup only receives the associated control and
            // looks the title up by its name.
            tipText = new Dictionary<string, TipInfo>(8)
            {
                { _btnAddTimeServer.Name, new TipInfo(_btnAddTimeServer, "Add", "Adds a time server to the list.") },
                { _btnRmTimeServer.Name, new TipInfo(_btnRmTimeServer, "Remove", "Removes a time server from the list.") },
                { _btnEditTimeServer.Name, new TipInfo(_btnEditTimeServer, "Edit", "Edits the selected time server.") },
                { _btnClearServers.Name, new TipInfo(_btnClearServers, "Clear All", "Removes all time servers from the list.") },
                { _btnMoveServerDown.Name, new TipInfo(_btnMoveServerDown, "Move Down", "Moves a time server towards the end of the list.") },
                { _btnMoveServerUp.Name, new TipInfo(_btnMoveServerUp, "Move Up", "Moves a time server towards the front of the list.") },
                { _btnStart.Name, new TipInfo(_btnStart, "Start Service", "Starts the Windows Time Service.") },
                { _btnStop.Name, new TipInfo(_btnStop, "Stop Service", "Stops the Windows Time Service.") },
                { _btnRestart.Name, new TipInfo(_btnRestart, "Restart Service", "Stops then starts the Windows Time Service.") },
                { _btnRefresh.Name, new TipInfo(_btnRefresh, "Refresh Settings", "Reloads the settings from the registry.") },
                { _btnApply.Name, new TipInfo(_btnApply, "Apply Changes", "Applies the current changes to the Windows Time Service.") },
                { _chkClientEnabled.Name, new TipInfo(_chkClientEnabled, "Toggle Client", "Toggles the Windows Time Service client feature.") },
                { _chkServerEnabled.Name, new TipInfo(_chkServerEnabled, "Toggle Server", "Toggles the Windows Time Service server feature.") },
            };

            // Only the text is registered here. The matching title is applied later by tips_Popup.
            foreach (var tooltip in tipText.Values)
                tooltip.UseToolTip(tips);
        }

        #endregion


        #region Methods

        /// <summary>
        /// Rules for the server list. _maxServers below 1 means no upper limit. For example, with
        /// min 1, max 0 and 5 servers, add stays enabled and apply is enabled. With max 5, add
        /// turns off at 5 servers.
        /// </summary>
        private void UpdateServerListStatus()
        {
            // Called after each list edit and each limit change, and uses the live item count.
            // Remove also needs exactly one selected item, and it stays off at or below the
            // minimum. Example: with min 1 and a single server, remove is disabled even when that
            // server is selected.
            int cnt = _lvServers.Items.Count;

            // Disable the add button if we're at the max number of servers.
            _btnAddTimeServer.Enabled = _maxServers < 1 || cnt < _maxServers;

            // Disable the remove button if we're at the min number of servers.
            _btnRmTimeServer.Enabled = _lvServers.SelectedItems.Count == 1 && cnt > _minServers;

            // Only enable the apply button if we're equal or between the min and max servers.
            _btnApply.Enabled = cnt >= _minServers && (_maxServers < 1 || cnt <= _maxServers);
        }

        /// <summary>
        /// The control stays disabled until MileRiaStarted runs on the UI thread after a
        /// session is opened. Startup runs on the thread pool so the form can show without waiting
        /// for the helper process.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Load subscribers run inside base.OnLoad, before the control is disabled below. The
            // DesignMode check keeps the designer from launching the helper.
            base.OnLoad(e);

            // Initially disable the control until we're notified the connection is up.
            Enabled = false;

            // Start the ELLEDOR Time process after we load.
            if (!DesignMode && AutoStartMileRia)
                ThreadPool.QueueUserWorkItem(StartMileRia);
        }

        /// <summary>
        /// Both toggles get the larger of their two measured sizes, and so do Apply and Refresh, so
        /// each pair lines up after a font change.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);

            // Every measurement uses this control's new Font rather than the child's own font, so
            // children are sized for the font that was just applied.
            Size clientSize;
            GetHoverToggleButtonSize(_chkClientEnabled, Font, out clientSize);

            Size serverSize;
            GetHoverToggleButtonSize(_chkServerEnabled, Font, out serverSize);

            // Now check the text on the classic buttons.
            Size buttonSize;
            GetHoverButtonSize(_btnApply, Font, out buttonSize);

            Size refreshSize;
            GetHoverButtonSize(_btnRefresh, Font, out refreshSize);

            var maxChkSize = new Size(
                Math.Max(clientSize.Width, serverSize.Width),
                Math.Max(clientSize.Height, serverSize.Height));

            var maxBtnSize = new Size(
                Math.Max(buttonSize.Width, refreshSize.Width),
                Math.Max(buttonSize.Height, refreshSize.Height));

            // The shared sizes replace the designer sizes. Example: client 87x24 and server 80x26
            // give both toggles 87x26.
            _chkClientEnabled.Size = maxChkSize;
            _chkServerEnabled.Size = maxChkSize;
            _btnApply.Size = maxBtnSize;
            _btnRefresh.Size = maxBtnSize;
        }

        /// <summary>
        /// Width is 16 px padding plus text width plus image width. Height is 8 px plus the taller
        /// of text and image. Example: text 40x13 with a 16x16 image gives 72x24.
        /// </summary>
        private void GetHoverButtonSize(HoverButton button, Font font, out Size size)
        {
            Size textSize;
            // The Graphics is disposed as soon as the text is measured. MeasureString returns a
            // SizeF, and ToSize drops the fractional part.
            using (var g = button.CreateGraphics())
                textSize = g.MeasureString(button.Text, font).ToSize();

            // The button's Image must be set, because its size is added beside the text and used
            // in the height.
            var imageSize = button.Image.Size;
            size = new Size(16 + textSize.Width + imageSize.Width,
                8 + Math.Max(textSize.Height, imageSize.Height));
        }

        /// <summary>
        /// Measures both the checked and unchecked captions and uses the wider one, so the button
        /// does not resize when toggled. Example: texts 50x13 and 55x13 with a 16x16 image give
        /// 87x24.
        /// </summary>
        private void GetHoverToggleButtonSize(HoverToggleButton button, Font font, 
            out Size size)
        {
            Size checkSize;
            Size unCheckSize;
            // One Graphics measures both captions, so only one device context is created for the
            // pair.
            using (var g = button.CreateGraphics())
            {
                checkSize = g.MeasureString(button.CheckedText, font).ToSize();
                unCheckSize = g.MeasureString(button.UnCheckedText, font).ToSize();
            }
            var imageSize = button.Image.Size;
            // Width and height are maximised separately. A wide, short caption and a narrow, tall
            // one therefore combine into one box that fits both.
            size = new Size(16 + Math.Max(checkSize.Width, unCheckSize.Width) + imageSize.Width,
                            8 + Math.Max(Math.Max(checkSize.Height, unCheckSize.Height), imageSize.Height));
        }

        // Bring up the ELLEDOR Time process.
        private void StartMileRia(object data)
        {
            // Without an ApplicationId no session is begun, and the control stays disabled.
            if (string.IsNullOrEmpty(ApplicationId))
            {
                Trace.WriteLine(string.Format("({0:yyyy-MM-dd HH:mm:ss K}) " +
                    "Application has not selected an ID for MileRia.", DateTime.UtcNow));
                return;
            }

            // The failure paths before BeginSession write only to Trace. The status label keeps
            // its text and the control stays disabled, because MileRiaStarted is never reached.
            try
            {
                // Milliseconds passed to StartWinTime. If it reports failure, no service instance
                // is requested.
                const int timeout = 2000;
                if (!ServiceHelper.StartWinTime(timeout, MileRiaPath))
                {
                    Trace.WriteLine(string.Format("({0:yyyy-MM-dd HH:mm:ss K}) " +
                        "Failed to start MileRia background process.", DateTime.UtcNow));
                    return;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("({0:yyyy-MM-dd HH:mm:ss K}) " +
                    "Error starting MileRia: {1}.", DateTime.UtcNow, ex));
                return;
            }

            // Now try to start a session.
            IMileRiaService service;
            try
            {
                // A null instance is treated like an exception: it is traced and the method
                // returns before any session exists.
                service = ServiceHelper.GetServiceInstance();
                if (service == null)
                {
                    Trace.WriteLine(string.Format("({0:yyyy-MM-dd HH:mm:ss K}) " +
                        "No well-known client has been registered.", DateTime.UtcNow));
                    return;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("({0:yyyy-MM-dd HH:mm:ss K}) Unable to " +
                    "get MileRia service instance: {1}", DateTime.UtcNow, ex));
                return;
            }

            // Try to begin a WinTime session with the application.
            Guid id;
            try
            {
                 // Any exception here leaves _sessionId at Guid.Empty and _service null. Every
                 // later session call then returns early or is skipped.
                 id = service.BeginSession(ApplicationId);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("({0:yyyy-MM-dd HH:mm:ss K}) Error beginning " +
                    "MileRia session: {1}", DateTime.UtcNow, ex));
                // This is the only failure in this method that shows a message in the status
                // label.
                SetProcessMessage("Could not start a session.");
                return;
            }

            // The session id and service are stored before the UI is enabled, so the first refresh
            // started by MileRiaStarted finds them set.
            _sessionId = id;
            _service = service;

            MileRiaStarted();
        }

        // Close a session, close the proxy and kill the process.
        public void CloseAndShutdown()
        {
            // Taken under _comLock so no ping, refresh or command runs against the session while
            // it is being torn down.
            lock (_comLock)
            {
                // The timer is stopped first so no further ping is queued during teardown.
                _keepAliveTimer.Stop();
                // EndSession is tried only when an id is set. If it throws, the failure is traced
                // and shutdown goes on.
                if (_sessionId != Guid.Empty)
                {
                    try
                    {
                        _service.EndSession(_sessionId);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(string.Format("{0}: Error during " +
                            "CloseAndShutdown() - {1}", DateTime.UtcNow, ex));
                    }
                    // The id is cleared even if EndSession threw, so later calls treat the session
                    // as closed.
                    _sessionId = Guid.Empty;
                }

                // ShutdownService runs whenever a proxy exists, even if no session was open or
                // EndSession threw.
                if (_service != null)
                {
                    try
                    {
                        _service.ShutdownService();
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(string.Format("{0}: Error during " +
                            "CloseAndShutdown() - {1}", DateTime.UtcNow, ex));
                    }
                    // Cleared so that KeepAliveElapsed and the other callers find no service from
                    // now on.
                    _service = null;
                }
                // Disabling the control turns the public Refresh and Save methods into no-ops.
                Enabled = false;
            }
        }

        /// <summary>
        /// Called from a pool thread; re-posts itself to the UI thread. The Forms timer and Enabled
        /// must be set there.
        /// </summary>
        private void MileRiaStarted()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(MileRiaStarted));
                return;
            }
            _keepAliveTimer.Start();
            // Enabled must be true before the refresh call below, because RefreshTimeSettingsAsync
            // does nothing while the control is disabled.
            Enabled = true;

            // Get updates for the time.
            _btnRefresh_Click(this, EventArgs.Empty); 
        }

        /// <summary>
        /// Runs on a pool thread under _comLock. It returns at once when no session is open.
        /// </summary>
        private void UpdateFromProcess(object data)
        {
            lock (_comLock)
            {
                // When RefreshTimeSettings calls this on the UI thread, UpdateTimeSettings runs
                // inline, while the Dirty reset below is still queued with BeginInvoke.
                if (_sessionId == Guid.Empty)
                    return;

                try
                {
                    // Update the service status.
                    TimeServiceStatus tss;
                    OpResult retVal = _service.GetTimeServiceStatus(_sessionId, out tss);
                    // A failed status query leaves the service status display unchanged and does
                    // not stop the settings refresh.
                    if (retVal == OpResult.Success)
                        SetWindowsTimeServiceStatus(tss);

                    // Update the settings.
                    retVal = _service.RefreshConfiguration(_sessionId);
                    // GetConfiguration is tried only after RefreshConfiguration succeeds. A
                    // failure at either step leaves the editors as they are.
                    if (retVal == OpResult.Success)
                    {
                        // Update the time settings.
                        MileRiaSettings settings;
                        // The status message comes from the last call's result: GetConfiguration's
                        // if RefreshConfiguration succeeded, otherwise RefreshConfiguration's.
                        // Example: Success then Success shows "Refreshed:" followed by the local
                        // time.
                        retVal = _service.GetConfiguration(_sessionId, out settings);
                        if (retVal == OpResult.Success)
                            UpdateTimeSettings(settings);

                        // Dirty is cleared only when RefreshConfiguration succeeded, even if
                        // GetConfiguration then failed.
                        BeginInvoke(new Action<bool>(value => Dirty = value), false);
                    }

                    // Update from IPC.
                    UpdateFromIpc(retVal, "The settings could not be refreshed.",
                        "There was an error refreshing the settings.",
                        string.Format("Refreshed: {0:yyyy/MM/dd HH:mm:ss}",
                        DateTime.Now));
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(string.Format("{0}: Error while refreshing the " +
                        "time settings - {1}", DateTime.Now, ex));
                    // An exception leaves _sessionId and _service as they were, unlike a
                    // session-ended result, so the next refresh or ping tries the same session
                    // again.
                    SetProcessMessage("There was an error refreshing the settings.");
                }
            }
        }

        /// <summary>
        /// Copies a configuration from the helper into the editors on the UI thread, and posts
        /// itself there when called from another thread.
        /// </summary>
        private void UpdateTimeSettings(MileRiaSettings settings)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<MileRiaSettings>(UpdateTimeSettings), settings);
                return;
            }

            // Suppresses dirty tracking while server values are copied into the editors, whose
            // change events call HandleItemChanged.
            _isDirtyEnabled = false;

            _chkClientEnabled.Checked = settings.IsClient;
            _chkServerEnabled.Checked = settings.IsServer;
            _cboSyncMethod.SelectedItem = settings.Synchronization;

            // The phase corrections are either the correct times
            // or a term that signifies to always apply the correction,
            // called Always Phase Correct.
            if (settings.MaxNegativePhaseCorrection == uint.MaxValue ||
                settings.MaxPositivePhaseCorrection == uint.MaxValue)
            {
                // Checking the box runs its handler, which greys out both limits. The up-down
                // values keep whatever they held before.
                _chkAlwaysPhaseCorrect.Checked = true;
            }
            else
            {
                _chkAlwaysPhaseCorrect.Checked = false;
                // The uint values widen to decimal. A value above an editor's Maximum makes the
                // assignment throw ArgumentOutOfRangeException.
                _nudMaxNegPhase.Value = settings.MaxNegativePhaseCorrection;
                _nudMaxPosPhase.Value = settings.MaxPositivePhaseCorrection;
            }

            _nudPollInterval.Value = settings.SpecialPollInterval;

            // BeginUpdate and EndUpdate hold repainting while the list is rebuilt in the order
            // received from the helper.
            _lvServers.BeginUpdate();
            _lvServers.Items.Clear();
            foreach (TimeServer server in settings.TimeServers)
                _lvServers.Items.Add(server.Address);
            _lvServers.EndUpdate();

            // Recomputed here because the list was replaced. The add and apply rules are the same
            // as in UpdateServerListStatus.
            _btnAddTimeServer.Enabled = _maxServers < 1 || _lvServers.Items.Count < _maxServers;
            _btnRmTimeServer.Enabled = _lvServers.Items.Count > _minServers;
            _btnApply.Enabled = _lvServers.Items.Count >= _minServers &&
                (_maxServers < 1 || _lvServers.Items.Count <= _maxServers);

            // Tracking is switched back on last. Dirty itself is not touched here, because
            // UpdateFromProcess resets it separately.
            _isDirtyEnabled = true;
        }

        /// <summary>
        /// Forms timer tick on the UI thread. It waits on _comLock while a background call holds
        /// it.
        /// </summary>
        private void KeepAliveElapsed(object sender, EventArgs e)
        {
            // Runs every PingInterval milliseconds while the timer is on. A session-ended result
            // leaves the timer running, and each later tick returns at the check below.
            lock (_comLock)
            {
                if (_service == null || _sessionId == Guid.Empty)
                    return;

                // A thrown ping is reported as Error, so an unreachable helper is handled like a
                // failed call.
                OpResult result = OpResult.Error;
                try
                {
                    result = _service.Ping(_sessionId);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(string.Format("{0}: WinTime ping failed - {1}",
                        DateTime.Now, ex));
                }

                // Empty messages keep the status label unchanged for routine pings. Only
                // session-ended results still update it.
                UpdateFromIpc(result, string.Empty, string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// One handler serves all three buttons and picks the command from the sender.
        /// </summary>
        private void ControlWindowsTimeServiceHandler(object sender, EventArgs e)
        {
            // Each click queues its own work item, so quick repeated clicks queue separate
            // commands that then run one after another on _comLock.
            if (sender == _btnStart)
                ThreadPool.QueueUserWorkItem(ControlWindowsTimeService, ServiceCommand.Start);
            else if (sender == _btnStop)
                ThreadPool.QueueUserWorkItem(ControlWindowsTimeService, ServiceCommand.Stop);
            else if (sender == _btnRestart)
                ThreadPool.QueueUserWorkItem(ControlWindowsTimeService, ServiceCommand.Restart);
        }

        /// <summary>
        /// Runs on a pool thread. tss stays Unknown if anything throws, which leaves all three
        /// service buttons enabled.
        /// </summary>
        private void ControlWindowsTimeService(object data)
        {
            // The state is the boxed ServiceCommand queued by ControlWindowsTimeServiceHandler.
            var serviceCmd = (ServiceCommand)data;
            TimeServiceStatus tss = TimeServiceStatus.Unknown;

            lock (_comLock)
            {
                try
                {
                    OpResult opResult;
                    switch (serviceCmd)
                    {
                        case ServiceCommand.Start:
                            opResult = _service.StartTimeService(_sessionId);
                            break;
                        case ServiceCommand.Stop:
                            opResult = _service.StopTimeService(_sessionId);
                            break;
                        default:
                            opResult = _service.RestartTimeService(_sessionId);
                            break;
                    }

                    // Update the time service status for failures.
                    if (opResult == OpResult.Success ||
                        opResult == OpResult.Failed ||
                        opResult == OpResult.Error)
                    {
                        // For these three results the actual service state is read back into tss.
                        // Session-ended results skip this, and tss stays Unknown.
                        opResult = _service.GetTimeServiceStatus(_sessionId, out tss);
                    }

                    // A null success message clears the status label after a good command.
                    UpdateFromIpc(opResult, string.Format(
                        "The '{0}' operation failed.",
                        serviceCmd),
                        string.Format("The '{0}' operation failed because " +
                        "of an error.", serviceCmd),
                        null);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(string.Format("{0}: Error while attempting to " +
                        "{1} the Windows Time Service - {2}", DateTime.Now, serviceCmd, ex));
                }
            }

            // Called after the lock is released. The button and label update is posted to the UI
            // thread.
            SetWindowsTimeServiceStatus(tss);
        }

        /// <summary>
        /// For each message, null selects a default text and string.Empty suppresses the update.
        /// Any session-ended result clears the session id. ShutdownPending also drops the service
        /// reference, so later calls find no service.
        /// </summary>
        private void UpdateFromIpc(OpResult result, string failMsg, string errMsg, 
            string successMsg)
        {
            // A result outside the listed cases leaves both the label and the session unchanged.
            switch (result)
            {
                case OpResult.SessionEnded:
                case OpResult.SessionTimedOut:
                case OpResult.NotInitialized:
                case OpResult.ShutdownPending:
                    // For the first three results only the id is cleared. Later calls then return
                    // early on Guid.Empty, while _service stays available for CloseAndShutdown.
                    _sessionId = Guid.Empty;
                    if (result == OpResult.ShutdownPending)
                        _service = null;
                    SetProcessMessage("The session has been ended.");
                    break;

                case OpResult.Error:
                    // Example: a ping passes string.Empty, so an Error ping writes nothing, while
                    // a service command passes its own text naming the operation.
                    if (errMsg == null)
                        SetProcessMessage("The operation failed because of an error.");
                    else if (errMsg != string.Empty)
                        SetProcessMessage(errMsg);
                    break;

                case OpResult.Failed:
                    if (failMsg == null)
                        SetProcessMessage("The operation failed.");
                    else if (errMsg != string.Empty)
                        SetProcessMessage(failMsg);
                    break;

                case OpResult.Success:
                    // Null clears the label, as after a service command; string.Empty keeps it, as
                    // after a ping.
                    if (successMsg == null)
                        SetProcessMessage(string.Empty);
                    else if (successMsg != string.Empty)
                        SetProcessMessage(successMsg);
                    break;
            }
        }

        /// <summary>
        /// Reflects the service state reported by the helper in the status label and in the start,
        /// stop and restart buttons.
        /// </summary>
        private void SetWindowsTimeServiceStatus(TimeServiceStatus status)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<TimeServiceStatus>(SetWindowsTimeServiceStatus),
                    status);
                return;
            }

            // Running allows only Stop and Restart, and Stopped allows only Start. Any other
            // status enables all three, because the actual state cannot be told.
            _lblServiceStatus.Text = status.ToString();
            switch (status)
            {
                case TimeServiceStatus.Running:
                    _btnStart.Enabled = false;
                    _btnStop.Enabled = true;
                    _btnRestart.Enabled = true;
                    break;

                case TimeServiceStatus.Stopped:
                    _btnStart.Enabled = true;
                    _btnStop.Enabled = false;
                    _btnRestart.Enabled = false;
                    break;

                default:
                    // Failed, Unknown and Paused.
                    _btnStart.Enabled = true;
                    _btnStop.Enabled = true;
                    _btnRestart.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Writes the bottom status label. From other threads the update is posted with
        /// BeginInvoke, so the caller does not wait and messages keep their call order.
        /// </summary>
        private void SetProcessMessage(string msg)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(SetProcessMessage), msg);
                return;
            }
            _lblProcStatus.Text = msg;
        }

        /// <summary>
        /// The manual limits are greyed out while "always" is checked. GetTimeSettings then sends
        /// uint.MaxValue instead of their values.
        /// </summary>
        private void _chkAlwaysPhaseCorrect_CheckedChanged(object sender, EventArgs e)
        {
            bool chk = _chkAlwaysPhaseCorrect.Checked;
            _lblMaxNegPhase.Enabled = !chk;
            _lblMaxPosPhase.Enabled = !chk;
            _nudMaxNegPhase.Enabled = !chk;
            _nudMaxPosPhase.Enabled = !chk;

            // Dirty is set here rather than through HandleItemChanged. During UpdateTimeSettings,
            // _isDirtyEnabled turns this into a no-op.
            Dirty = true;
        }

        #endregion


        #region Event Handlers

        private void _btnRefresh_Click(object sender, EventArgs e)
        {
            // MileRiaStarted also calls this for the first load. The refresh is dropped if the
            // control is disabled.
            RefreshTimeSettingsAsync();
        }

        /// <summary>
        /// Retrieves the time settings via the time process.
        /// If the control is disabled, this method does nothing.
        /// </summary>
        public void RefreshTimeSettings()
        {
            // Runs on the caller's thread and blocks until _comLock is free and every call to the
            // helper has returned.
            if (Enabled)
                UpdateFromProcess(null);
        }

        /// <summary>
        /// Asynchronously retrieves the time settings via the time process.
        /// If the control is disabled, this method does nothing.
        /// </summary>
        public void RefreshTimeSettingsAsync()
        {
            // Enabled is checked on the calling thread when the work is queued. The queued work
            // checks the session id again under the lock.
            if (Enabled)
                ThreadPool.QueueUserWorkItem(UpdateFromProcess);
        }

        // Restart and apply settings.
        private void _btnApply_Click(object sender, EventArgs e)
        {
            // The System look-and-feel passes Size.Empty so the message box keeps its own button
            // size. Otherwise it uses ButtonSize.
            if (_laf == LookAndFeel.System)
                MessageForm.ApplicationButtonSize = Size.Empty;
            else
                MessageForm.ApplicationButtonSize = ButtonSize;
            
            // MessageForm's font and button size are static settings, so they are set again just
            // before each Show.
            MessageForm.ApplicationFont = Font;
            // Button1, which is Yes, is the default button, so pressing Enter confirms the
            // restart.
            var result = MessageForm.Show(this,
                "The Windows Time Service must be restarted, are you sure you want to continue?",
                "Confirm Service Restart", MessageBoxButtons.YesNo,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

            // Saving restarts the service, so it runs only after an explicit Yes.
            if (result == DialogResult.Yes)
                SaveTimeSettingsAsync();
        }

        /// <summary>
        /// Assigns the current settings to the out parameter.
        /// </summary>
        /// <param name="settings">The out instance where the current
        /// settings will be stored.</param>
        public void GetTimeSettings(out MileRiaSettings settings)
        {
            // Create instance of settings object.
            settings = new MileRiaSettings
            {
                IsClient = _chkClientEnabled.Checked,
                IsServer = _chkServerEnabled.Checked,
                Announce = AnnounceFlags.AlwaysTimeServer | AnnounceFlags.AlwaysReliable,
                SpecialPollInterval = (uint)_nudPollInterval.Value,
                Synchronization = _cboSyncMethod.Enabled ?
                    (SyncType)_cboSyncMethod.SelectedItem : SyncType.NoSync,
                TimeServers = new TimeServer[_lvServers.Items.Count]

            };

            // uint.MaxValue in both limits is the value UpdateTimeSettings reads back as "always
            // apply phase correction".
            if (_chkAlwaysPhaseCorrect.Checked)
            {
                settings.MaxNegativePhaseCorrection = uint.MaxValue;
                settings.MaxPositivePhaseCorrection = uint.MaxValue;
            }
            else
            {
                // The decimal editor values are cast to uint. The editors set no decimal places,
                // so they hold whole seconds.
                settings.MaxNegativePhaseCorrection = (uint)_nudMaxNegPhase.Value;
                settings.MaxPositivePhaseCorrection = (uint)_nudMaxPosPhase.Value;
            }

            // Set up time servers.
            for (int i = 0; i < settings.TimeServers.Length; i++)
            {
                // Every server is sent with the same flags, in list order. The list order is the
                // order the service receives.
                settings.TimeServers[i] = new TimeServer
                {
                    ServerType = NtpServerType.SpecialInterval | NtpServerType.Client,
                    Address = _lvServers.Items[i].Text
                };
            }
        }

        /// <summary>
        /// Saves the current settings via the time process.
        /// If the control is disabled, this method does nothing.
        /// </summary>
        public void SaveTimeSettingsAsync()
        {
            // The settings are gathered on the calling thread, where the controls can be read, and
            // only SendSettings moves to the pool.
            if (!Enabled)
                return;

            MileRiaSettings settings;
            GetTimeSettings(out settings);
            // The callback's EndInvoke completes the asynchronous call. SendSettings catches
            // exceptions from its own helper calls.
            Action<MileRiaSettings> callback = SendSettings;
            // Runs SendSettings on a pool thread. The delegate is passed as state so the callback
            // can call EndInvoke on it and complete the call.
            callback.BeginInvoke(settings, result =>
                ((Action<MileRiaSettings>)result.AsyncState).EndInvoke(result), callback);
        }

        /// <summary>
        /// Saves the current settings via the time process.
        /// If the control is disabled, this method does nothing.
        /// </summary>
        public void SaveTimeSettings()
        {
            if (!Enabled)
                return;

            MileRiaSettings settings;
            GetTimeSettings(out settings);
            // Blocks the caller until the set, commit and restart calls have returned.
            SendSettings(settings);
        }

        /// <summary>
        /// Sends settings to the helper, commits them, restarts the service and reports the outcome
        /// in the status label.
        /// </summary>
        private void SendSettings(MileRiaSettings settings)
        {
            OpResult result;
            try
            {
                // Both save paths end here, so saves never interleave with refreshes, pings or
                // service commands on the session.
                lock (_comLock)
                {
                    // Set, commit and restart stop at the first result that is not Success. That
                    // result is then reported.
                    result = _service.SetConfiguration(_sessionId, settings);
                    if (result == OpResult.Success)
                    {
                        result = _service.CommitConfiguration(_sessionId);
                        if (result == OpResult.Success)
                            result = _service.RestartTimeService(_sessionId);
                    }
                    // Dirty is cleared whenever the calls return without throwing, even if one
                    // reported a failure.
                    BeginInvoke(new Action<bool>(value => Dirty = value), false);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from a missing service after a ShutdownPending
                // result, is reported as Error and shows "There was an error while saving the
                // settings." A full run of Success results shows "Settings saved."
                result = OpResult.Error;
                Trace.WriteLine(string.Format("{0}: An exception occurred while " +
                    "attempting to apply time settings - {1}", DateTime.Now, ex));
            }

            // Instead of updating anything until the service restarts, just babble a little.
            UpdateFromIpc(result, "Your settings were not saved.",
                "There was an error while saving the settings.", "Settings saved.");
        }

        #endregion


        #region GUI Event Handlers

        /// <summary>
        /// Dirty only if something was actually removed. The Apply state is recomputed afterwards.
        /// </summary>
        private void _btnClearServers_Click(object sender, EventArgs e)
        {
            if (_lvServers.Items.Count > 0)
            {
                _lvServers.Items.Clear();
                Dirty = true;
            }
            UpdateServerListStatus();
        }

        private void _btnAddTimeServer_Click(object sender, EventArgs e)
        {
            // The dialog takes this control's font, look-and-feel and button size, so it matches
            // the panel.
            using (var dlg = new TimeServerEditForm
            {
                HeaderImage = Resources.ImgTitleNewServer,
                Font = Font,
                Text = Resources.StrAddTimeServer,
                LookAndFeel = LookAndFeel,
                ButtonSize = _buttonSize
            })
            {
                // The dialog is modal and owned by ParentForm, and only OK changes the list.
                // Example: with three servers and index 1 selected, the new address goes in at
                // index 2; with nothing selected, it goes last.
                if (dlg.ShowDialog(ParentForm) == DialogResult.OK)
                {
                    // Get the selected item index.
                    int index = _lvServers.SelectedIndices.Count > 0
                        ? _lvServers.SelectedIndices[0] : -1;

                    // If the index lies between the items, add the new server after it. Otherwise
                    // we can just add it to the end.
                    if (index >= 0 && index < _lvServers.Items.Count + 1)
                        _lvServers.Items.Insert(index + 1, dlg.Address);
                    else
                        _lvServers.Items.Add(dlg.Address);

                    Dirty = true;
                }
            }
            // Recomputed after the dialog even when cancelled, so the add and apply limits stay
            // current.
            UpdateServerListStatus();
        }

        private void _btnEditTimeServer_Click(object sender, EventArgs e)
        {
            // With nothing selected there is nothing to edit. The selection handler also disables
            // the edit button in that case.
            if (_lvServers.SelectedIndices.Count < 1)
                return;

            // Get the selected item.
            int index = _lvServers.SelectedIndices[0];
            // The dialog opens with the current address so the user edits it rather than retyping
            // it.
            using (var dlg = new TimeServerEditForm
            {
                LookAndFeel = LookAndFeel,
                HeaderImage = Resources.ImgTitleEditServer,
                Font = Font,
                Text = Resources.StrEditTimeServer,
                Address = _lvServers.Items[index].Text,
                ButtonSize = _buttonSize
            })
            {
                if (dlg.ShowDialog(ParentForm) == DialogResult.OK)
                {
                    // Only the address text is replaced. Position and selection stay as they were.
                    _lvServers.Items[index].Text = dlg.Address;
                    Dirty = true;
                }
            }
        }

        private void _btnRmTimeServer_Click(object sender, EventArgs e)
        {
            // Remove the selected item.
            if (_lvServers.SelectedIndices.Count > 0)
            {
                // Removes the first selected item. MultiSelect is off in the designer, so that is
                // the only one.
                _lvServers.Items[_lvServers.SelectedIndices[0]].Remove();
                Dirty = true;
            }

            // Check the buttons status after removing the item.
            UpdateServerListStatus();
        }

        /// <summary>
        /// Shared by the up and down buttons; the direction comes from the sender.
        /// </summary>
        private void MoveServerHandler(object sender, EventArgs e)
        {
            // Check if a server is selected.
            if (_lvServers.SelectedIndices.Count < 1)
                return;

            // Switch the selected server index and the index before or after
            // it in the display (depending on which direction was being moved).
            int oldIndex = _lvServers.SelectedIndices[0];
            // Down moves to the next index and Up to the previous one. Out-of-range targets do
            // nothing, so the first and last items cannot move past the ends.
            int newIndex = oldIndex + (sender == _btnMoveServerDown ? 1 : -1);
            // Example: moving index 0 up gives -1 and does nothing. Moving index 2 down in a list
            // of 4 swaps the texts of items 2 and 3.
            if (0 <= newIndex && newIndex < _lvServers.Items.Count)
            {
                // Move the text.
                ListViewItem oldItem = _lvServers.Items[oldIndex];
                ListViewItem newItem = _lvServers.Items[newIndex];

                // The two items swap text and keep their places. The selection then moves to the
                // item that now holds the moved address.
                var text = oldItem.Text;
                oldItem.Text = newItem.Text;
                newItem.Text = text;

                // Move the selection to the moved item.
                newItem.Selected = true;
                // The order of the list changed, and that order is what gets sent, so the move
                // counts as an edit.
                Dirty = true;
            }
        }

        /// <summary>
        /// Wired in InitializeComponent to the three up-down editors' ValueChanged, both toggles'
        /// CheckedChanged and the sync combo's SelectedIndexChanged.
        /// </summary>
        private void HandleItemChanged(object sender, EventArgs e)
        {
            Dirty = true;
        }

        private void tips_Popup(object sender, PopupEventArgs e)
        {
            // The sender is tips, the only ToolTip whose Popup event is wired to this handler.
            string name = e.AssociatedControl.Name;
            // Only controls registered in tipText set a title. Others show whatever title was set
            // last.
            if (tipText.ContainsKey(name))
                tipText[name].SetToolTipTitle((ToolTip)sender);
        }

        private void _lvServers_SelectedIndexChanged(object sender, EventArgs e)
        {
            // MultiSelect is off, so only one selection or none is possible here.
            if (_lvServers.SelectedIndices.Count == 1)
            {
                _btnRmTimeServer.Enabled = true;
                _btnEditTimeServer.Enabled = true;

                // Example: in a list of 3, index 0 enables down, index 2 enables up, and index 1
                // enables both.
                if (_lvServers.SelectedIndices[0] < _lvServers.Items.Count - 1)
                    _btnMoveServerDown.Enabled = true;

                if (_lvServers.SelectedIndices[0] > 0)
                    _btnMoveServerUp.Enabled = true;
            }
            else
            {
                _btnRmTimeServer.Enabled = false;
                _btnMoveServerDown.Enabled = false;
                _btnMoveServerUp.Enabled = false;
                _btnEditTimeServer.Enabled = false;
            }
        }
        #endregion


        #region Designer

        /// <summary>
        /// Owns the keep-alive timer and the ToolTip. Dispose releases it after CloseAndShutdown.
        /// </summary>
        private IContainer components;
        private GroupBox _grpServiceControls;
        private TableLayoutPanel _tableServiceControlsLayout;
        private Label _lblServiceStatusText;
        private NumericUpDown _nudPollInterval;
        private NumericUpDown _nudMaxPosPhase;
        private NumericUpDown _nudMaxNegPhase;
        private Label _lblPollInterval;
        private Label _lblMaxPosPhase;
        private Label _lblMaxNegPhase;
        private CheckBox _chkAlwaysPhaseCorrect;
        private GroupBox _grpSettings;
        private TableLayoutPanel _tableServersLayout;
        private TableLayoutPanel _tableSettingsLayout;
        private Label _lblServiceStatus;
        private TableLayoutPanel _tableMainLayout;
        /// <summary>
        /// A Forms timer, so KeepAliveElapsed runs on the UI thread and waits there while a
        /// background call holds _comLock.
        /// </summary>
        private System.Windows.Forms.Timer _keepAliveTimer;
        private ListView _lvServers;
        private Label _lblSyncMethod;
        private Panel _pnlSyncMethod;
        private ComboBox _cboSyncMethod;
        private FlowLayoutPanel _pnlToggles;
        private Label _lblProcStatus;
        private GroupBox _grpServers;
        private HoverButton _btnAddTimeServer;
        private HoverButton _btnRmTimeServer;
        private HoverButton _btnEditTimeServer;
        private HoverButton _btnMoveServerUp;
        private HoverButton _btnMoveServerDown;
        private HoverButton _btnClearServers;
        private HoverButton _btnStart;
        private HoverButton _btnStop;
        private HoverButton _btnRestart;
        private HoverButton _btnRefresh;
        private HoverToggleButton _chkClientEnabled;
        private HoverToggleButton _chkServerEnabled;
        private TableLayoutPanel _tableStatusLayout;
        private HoverButton _btnApply;
        private ToolTip tips;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposing ends the session and shuts the helper down before the designer
                // components are released.
                CloseAndShutdown();
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a one-column main table with rows for settings, servers, service controls and the
        /// status row; the server row takes any spare height. The editor, button, timer and tooltip
        /// handlers are wired here. Each initial value is assigned before its handler is attached,
        /// so building the control does not set Dirty.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            _grpServiceControls = new GroupBox();
            _tableServiceControlsLayout = new TableLayoutPanel();
            _lblServiceStatusText = new Label();
            _lblServiceStatus = new Label();
            _btnStart = new HoverButton();
            _btnStop = new HoverButton();
            _btnRestart = new HoverButton();
            _nudPollInterval = new NumericUpDown();
            _nudMaxPosPhase = new NumericUpDown();
            _nudMaxNegPhase = new NumericUpDown();
            _lblPollInterval = new Label();
            _lblMaxPosPhase = new Label();
            _lblMaxNegPhase = new Label();
            _chkAlwaysPhaseCorrect = new CheckBox();
            _grpSettings = new GroupBox();
            _tableSettingsLayout = new TableLayoutPanel();
            _pnlToggles = new FlowLayoutPanel();
            _chkClientEnabled = new HoverToggleButton();
            _chkServerEnabled = new HoverToggleButton();
            _pnlSyncMethod = new Panel();
            _cboSyncMethod = new ComboBox();
            _lblSyncMethod = new Label();
            _btnRefresh = new HoverButton();
            _tableServersLayout = new TableLayoutPanel();
            _lvServers = new ListView();
            _btnAddTimeServer = new HoverButton();
            _btnRmTimeServer = new HoverButton();
            _btnEditTimeServer = new HoverButton();
            _btnMoveServerUp = new HoverButton();
            _btnMoveServerDown = new HoverButton();
            _btnClearServers = new HoverButton();
            _tableMainLayout = new TableLayoutPanel();
            _grpServers = new GroupBox();
            _tableStatusLayout = new TableLayoutPanel();
            _lblProcStatus = new Label();
            _btnApply = new HoverButton();
            _keepAliveTimer = new System.Windows.Forms.Timer(components);
            tips = new ToolTip(components);
            _grpServiceControls.SuspendLayout();
            _tableServiceControlsLayout.SuspendLayout();
            ((ISupportInitialize)_nudPollInterval).BeginInit();
            ((ISupportInitialize)_nudMaxPosPhase).BeginInit();
            ((ISupportInitialize)_nudMaxNegPhase).BeginInit();
            _grpSettings.SuspendLayout();
            _tableSettingsLayout.SuspendLayout();
            _pnlToggles.SuspendLayout();
            _pnlSyncMethod.SuspendLayout();
            _tableServersLayout.SuspendLayout();
            _tableMainLayout.SuspendLayout();
            _grpServers.SuspendLayout();
            _tableStatusLayout.SuspendLayout();
            SuspendLayout();
            // 
            // _grpServiceControls
            // 
            _grpServiceControls.AutoSize = true;
            _grpServiceControls.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _grpServiceControls.Controls.Add(_tableServiceControlsLayout);
            _grpServiceControls.Dock = DockStyle.Fill;
            _grpServiceControls.Location = new Point(3, 331);
            _grpServiceControls.Name = "_grpServiceControls";
            _grpServiceControls.Size = new Size(498, 63);
            _grpServiceControls.TabIndex = 0;
            _grpServiceControls.TabStop = false;
            _grpServiceControls.Text = "Windows Time Service";
            // 
            // _tableServiceControlsLayout
            // 
            _tableServiceControlsLayout.AutoSize = true;
            _tableServiceControlsLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _tableServiceControlsLayout.ColumnCount = 5;
            _tableServiceControlsLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 44F));
            _tableServiceControlsLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 44F));
            _tableServiceControlsLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 44F));
            _tableServiceControlsLayout.ColumnStyles.Add(new ColumnStyle());
            _tableServiceControlsLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _tableServiceControlsLayout.Controls.Add(_lblServiceStatusText, 3, 0);
            _tableServiceControlsLayout.Controls.Add(_lblServiceStatus, 4, 0);
            _tableServiceControlsLayout.Controls.Add(_btnStart, 0, 0);
            _tableServiceControlsLayout.Controls.Add(_btnStop, 1, 0);
            _tableServiceControlsLayout.Controls.Add(_btnRestart, 2, 0);
            // Top, not Fill: under Mono a filling table in an auto-sized group box grows the box
            // on every layout pass and squeezes the server list to nothing.
            _tableServiceControlsLayout.Dock = DockStyle.Top;
            _tableServiceControlsLayout.Location = new Point(3, 16);
            _tableServiceControlsLayout.Name = "_tableServiceControlsLayout";
            _tableServiceControlsLayout.RowCount = 1;
            _tableServiceControlsLayout.RowStyles.Add(new RowStyle());
            _tableServiceControlsLayout.Size = new Size(492, 44);
            _tableServiceControlsLayout.TabIndex = 0;
            // 
            // _lblServiceStatusText
            // 
            _lblServiceStatusText.Anchor = AnchorStyles.Left;
            _lblServiceStatusText.AutoSize = true;
            _lblServiceStatusText.Location = new Point(135, 15);
            _lblServiceStatusText.Name = "_lblServiceStatusText";
            _lblServiceStatusText.Size = new Size(79, 13);
            _lblServiceStatusText.TabIndex = 3;
            _lblServiceStatusText.Text = "Service Status:";
            // 
            // _lblServiceStatus
            // 
            _lblServiceStatus.Anchor = AnchorStyles.Left;
            _lblServiceStatus.AutoSize = true;
            _lblServiceStatus.Location = new Point(220, 15);
            _lblServiceStatus.Name = "_lblServiceStatus";
            _lblServiceStatus.Size = new Size(53, 13);
            _lblServiceStatus.TabIndex = 6;
            _lblServiceStatus.Text = "Unknown";
            // 
            // _btnStart
            // 
            _btnStart.Location = new Point(3, 3);
            _btnStart.MouseOutImage = Resources.ImgStartOff;
            _btnStart.MouseOverImage = Resources.ImgStartOn;
            _btnStart.Name = "_btnStart";
            _btnStart.Size = new Size(38, 38);
            _btnStart.TabIndex = 7;
            _btnStart.UseVisualStyleBackColor = true;
            _btnStart.Click += ControlWindowsTimeServiceHandler;
            // 
            // _btnStop
            // 
            _btnStop.Location = new Point(47, 3);
            _btnStop.MouseOutImage = Resources.ImgStopOff;
            _btnStop.MouseOverImage = Resources.ImgStopOn;
            _btnStop.Name = "_btnStop";
            _btnStop.Size = new Size(38, 38);
            _btnStop.TabIndex = 8;
            _btnStop.UseVisualStyleBackColor = true;
            _btnStop.Click += ControlWindowsTimeServiceHandler;
            // 
            // _btnRestart
            // 
            _btnRestart.Location = new Point(91, 3);
            _btnRestart.MouseOutImage = Resources.ImgRestartOff;
            _btnRestart.MouseOverImage = Resources.ImgRestartOn;
            _btnRestart.Name = "_btnRestart";
            _btnRestart.Size = new Size(38, 38);
            _btnRestart.TabIndex = 9;
            _btnRestart.UseVisualStyleBackColor = true;
            _btnRestart.Click += ControlWindowsTimeServiceHandler;
            // 
            // _nudPollInterval
            // 
            _nudPollInterval.Dock = DockStyle.Fill;
            _nudPollInterval.Location = new Point(239, 3);
            _nudPollInterval.Maximum = new decimal(new int[] { -1, 0, 0, 0 });
            _nudPollInterval.MinimumSize = new Size(64, 0);
            _nudPollInterval.Name = "_nudPollInterval";
            _nudPollInterval.Size = new Size(76, 20);
            _nudPollInterval.TabIndex = 2;
            _nudPollInterval.Value = new decimal(new int[] { 3600, 0, 0, 0 });
            _nudPollInterval.ValueChanged += HandleItemChanged;
            // 
            // _nudMaxPosPhase
            // 
            _nudMaxPosPhase.Dock = DockStyle.Fill;
            _nudMaxPosPhase.Location = new Point(239, 53);
            _nudMaxPosPhase.Maximum = new decimal(new int[] { -1, 0, 0, 0 });
            _nudMaxPosPhase.MinimumSize = new Size(64, 0);
            _nudMaxPosPhase.Name = "_nudMaxPosPhase";
            _nudMaxPosPhase.Size = new Size(76, 20);
            _nudMaxPosPhase.TabIndex = 3;
            _nudMaxPosPhase.Value = new decimal(new int[] { 3600, 0, 0, 0 });
            _nudMaxPosPhase.ValueChanged += HandleItemChanged;
            // 
            // _nudMaxNegPhase
            // 
            _nudMaxNegPhase.Dock = DockStyle.Fill;
            _nudMaxNegPhase.Location = new Point(239, 79);
            _nudMaxNegPhase.Maximum = new decimal(new int[] { -1, 0, 0, 0 });
            _nudMaxNegPhase.MinimumSize = new Size(64, 0);
            _nudMaxNegPhase.Name = "_nudMaxNegPhase";
            _nudMaxNegPhase.Size = new Size(76, 20);
            _nudMaxNegPhase.TabIndex = 4;
            _nudMaxNegPhase.Value = new decimal(new int[] { 3600, 0, 0, 0 });
            _nudMaxNegPhase.ValueChanged += HandleItemChanged;
            // 
            // _lblPollInterval
            // 
            _lblPollInterval.Anchor = AnchorStyles.Left;
            _lblPollInterval.AutoSize = true;
            _lblPollInterval.Location = new Point(3, 7);
            _lblPollInterval.Name = "_lblPollInterval";
            _lblPollInterval.Size = new Size(111, 13);
            _lblPollInterval.TabIndex = 5;
            _lblPollInterval.Text = "Poll Interval (seconds)";
            // 
            // _lblMaxPosPhase
            // 
            _lblMaxPosPhase.Anchor = AnchorStyles.Left;
            _lblMaxPosPhase.AutoSize = true;
            _lblMaxPosPhase.Location = new Point(3, 56);
            _lblMaxPosPhase.Name = "_lblMaxPosPhase";
            _lblMaxPosPhase.Size = new Size(224, 13);
            _lblMaxPosPhase.TabIndex = 6;
            _lblMaxPosPhase.Text = "Maximum Positive Phase Correction (seconds)";
            // 
            // _lblMaxNegPhase
            // 
            _lblMaxNegPhase.Anchor = AnchorStyles.Left;
            _lblMaxNegPhase.AutoSize = true;
            _lblMaxNegPhase.Location = new Point(3, 82);
            _lblMaxNegPhase.Name = "_lblMaxNegPhase";
            _lblMaxNegPhase.Size = new Size(230, 13);
            _lblMaxNegPhase.TabIndex = 7;
            _lblMaxNegPhase.Text = "Maximum Negative Phase Correction (seconds)";
            // 
            // _chkAlwaysPhaseCorrect
            // 
            _chkAlwaysPhaseCorrect.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _chkAlwaysPhaseCorrect.AutoSize = true;
            _chkAlwaysPhaseCorrect.Location = new Point(3, 30);
            _chkAlwaysPhaseCorrect.Name = "_chkAlwaysPhaseCorrect";
            _chkAlwaysPhaseCorrect.Size = new Size(169, 17);
            _chkAlwaysPhaseCorrect.TabIndex = 8;
            _chkAlwaysPhaseCorrect.Text = "Always apply phase correction";
            _chkAlwaysPhaseCorrect.UseVisualStyleBackColor = true;
            _chkAlwaysPhaseCorrect.CheckedChanged += _chkAlwaysPhaseCorrect_CheckedChanged;
            // 
            // _grpSettings
            // 
            _grpSettings.AutoSize = true;
            _grpSettings.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _grpSettings.Controls.Add(_tableSettingsLayout);
            _grpSettings.Dock = DockStyle.Fill;
            _grpSettings.Location = new Point(3, 3);
            _grpSettings.Name = "_grpSettings";
            _grpSettings.Size = new Size(498, 167);
            _grpSettings.TabIndex = 9;
            _grpSettings.TabStop = false;
            _grpSettings.Text = "Settings";
            // 
            // _tableSettingsLayout
            // 
            _tableSettingsLayout.AutoSize = true;
            _tableSettingsLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _tableSettingsLayout.ColumnCount = 4;
            _tableSettingsLayout.ColumnStyles.Add(new ColumnStyle());
            _tableSettingsLayout.ColumnStyles.Add(new ColumnStyle());
            _tableSettingsLayout.ColumnStyles.Add(new ColumnStyle());
            _tableSettingsLayout.ColumnStyles.Add(new ColumnStyle());
            _tableSettingsLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            _tableSettingsLayout.Controls.Add(_pnlToggles, 0, 4);
            _tableSettingsLayout.Controls.Add(_nudPollInterval, 1, 0);
            _tableSettingsLayout.Controls.Add(_chkAlwaysPhaseCorrect, 0, 1);
            _tableSettingsLayout.Controls.Add(_lblMaxPosPhase, 0, 2);
            _tableSettingsLayout.Controls.Add(_lblMaxNegPhase, 0, 3);
            _tableSettingsLayout.Controls.Add(_nudMaxPosPhase, 1, 2);
            _tableSettingsLayout.Controls.Add(_nudMaxNegPhase, 1, 3);
            _tableSettingsLayout.Controls.Add(_lblPollInterval, 0, 0);
            _tableSettingsLayout.Controls.Add(_pnlSyncMethod, 3, 0);
            _tableSettingsLayout.Controls.Add(_lblSyncMethod, 2, 0);
            _tableSettingsLayout.Controls.Add(_btnRefresh, 3, 4);
            // Top, not Fill: under Mono a filling table in an auto-sized group box grows the box
            // on every layout pass and squeezes the server list to nothing.
            _tableSettingsLayout.Dock = DockStyle.Top;
            _tableSettingsLayout.Location = new Point(3, 16);
            _tableSettingsLayout.Name = "_tableSettingsLayout";
            _tableSettingsLayout.RowCount = 5;
            _tableSettingsLayout.RowStyles.Add(new RowStyle());
            _tableSettingsLayout.RowStyles.Add(new RowStyle());
            _tableSettingsLayout.RowStyles.Add(new RowStyle());
            _tableSettingsLayout.RowStyles.Add(new RowStyle());
            _tableSettingsLayout.RowStyles.Add(new RowStyle());
            _tableSettingsLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            _tableSettingsLayout.Size = new Size(492, 148);
            _tableSettingsLayout.TabIndex = 0;
            // 
            // _pnlToggles
            // 
            _pnlToggles.AutoSize = true;
            _pnlToggles.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _tableSettingsLayout.SetColumnSpan(_pnlToggles, 3);
            _pnlToggles.Controls.Add(_chkClientEnabled);
            _pnlToggles.Controls.Add(_chkServerEnabled);
            _pnlToggles.Dock = DockStyle.Fill;
            _pnlToggles.Location = new Point(0, 102);
            _pnlToggles.Margin = new Padding(0);
            _pnlToggles.Name = "_pnlToggles";
            _pnlToggles.Size = new Size(394, 46);
            _pnlToggles.TabIndex = 11;
            // 
            // _chkClientEnabled
            // 
            _chkClientEnabled.Checked = true;
            _chkClientEnabled.CheckedImage = Resources.ImgEnabledOff;
            _chkClientEnabled.CheckedMouseOverImage = Resources.ImgEnabledOn;
            _chkClientEnabled.CheckedText = "Client On";
            _chkClientEnabled.CheckState = CheckState.Checked;
            _chkClientEnabled.ImageAlign = ContentAlignment.MiddleLeft;
            _chkClientEnabled.Location = new Point(3, 3);
            _chkClientEnabled.Name = "_chkClientEnabled";
            _chkClientEnabled.Size = new Size(100, 40);
            _chkClientEnabled.TabIndex = 13;
            _chkClientEnabled.TextAlign = ContentAlignment.MiddleRight;
            _chkClientEnabled.TextImageRelation = TextImageRelation.ImageBeforeText;
            _chkClientEnabled.UnCheckedImage = Resources.ImgDisabledOff;
            _chkClientEnabled.UnCheckedMouseOverImage = Resources.ImgDisabledOn;
            _chkClientEnabled.UnCheckedText = "Client Off";
            _chkClientEnabled.UseVisualStyleBackColor = true;
            _chkClientEnabled.CheckedChanged += HandleItemChanged;
            // 
            // _chkServerEnabled
            // 
            _chkServerEnabled.CheckedImage = Resources.ImgEnabledOff;
            _chkServerEnabled.CheckedMouseOverImage = Resources.ImgEnabledOn;
            _chkServerEnabled.CheckedText = "Server On";
            _chkServerEnabled.ImageAlign = ContentAlignment.MiddleLeft;
            _chkServerEnabled.Location = new Point(109, 3);
            _chkServerEnabled.Name = "_chkServerEnabled";
            _chkServerEnabled.Size = new Size(100, 40);
            _chkServerEnabled.TabIndex = 14;
            _chkServerEnabled.TextAlign = ContentAlignment.MiddleRight;
            _chkServerEnabled.TextImageRelation = TextImageRelation.ImageBeforeText;
            _chkServerEnabled.UnCheckedImage = Resources.ImgDisabledOff;
            _chkServerEnabled.UnCheckedMouseOverImage = Resources.ImgDisabledOn;
            _chkServerEnabled.UnCheckedText = "Server Off";
            _chkServerEnabled.UseVisualStyleBackColor = true;
            _chkServerEnabled.CheckedChanged += HandleItemChanged;
            // 
            // _pnlSyncMethod
            // 
            _pnlSyncMethod.AutoSize = true;
            _pnlSyncMethod.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _pnlSyncMethod.Controls.Add(_cboSyncMethod);
            _pnlSyncMethod.Dock = DockStyle.Fill;
            _pnlSyncMethod.Location = new Point(397, 3);
            _pnlSyncMethod.MinimumSize = new Size(75, 0);
            _pnlSyncMethod.Name = "_pnlSyncMethod";
            _pnlSyncMethod.Size = new Size(92, 21);
            _pnlSyncMethod.TabIndex = 14;
            // 
            // _cboSyncMethod
            // 
            _cboSyncMethod.Dock = DockStyle.Top;
            _cboSyncMethod.DropDownStyle = ComboBoxStyle.DropDownList;
            _cboSyncMethod.FormattingEnabled = true;
            _cboSyncMethod.Location = new Point(0, 0);
            _cboSyncMethod.MinimumSize = new Size(75, 0);
            _cboSyncMethod.Name = "_cboSyncMethod";
            _cboSyncMethod.Size = new Size(92, 21);
            _cboSyncMethod.TabIndex = 0;
            _cboSyncMethod.SelectedIndexChanged += HandleItemChanged;
            // 
            // _lblSyncMethod
            // 
            _lblSyncMethod.Anchor = AnchorStyles.Right;
            _lblSyncMethod.AutoSize = true;
            _lblSyncMethod.Location = new Point(321, 7);
            _lblSyncMethod.Name = "_lblSyncMethod";
            _lblSyncMethod.Size = new Size(70, 13);
            _lblSyncMethod.TabIndex = 13;
            _lblSyncMethod.Text = "Sync Method";
            // 
            // _btnRefresh
            // 
            _btnRefresh.Anchor = AnchorStyles.Right;
            _btnRefresh.Location = new Point(403, 105);
            _btnRefresh.MinimumSize = new Size(0, 40);
            _btnRefresh.MouseOutImage = Resources.ImgRefreshOff;
            _btnRefresh.MouseOverImage = Resources.ImgRefreshOn;
            _btnRefresh.Name = "_btnRefresh";
            _btnRefresh.Size = new Size(86, 40);
            _btnRefresh.TabIndex = 15;
            _btnRefresh.Text = "Refresh";
            _btnRefresh.TextImageRelation = TextImageRelation.ImageBeforeText;
            _btnRefresh.UseVisualStyleBackColor = true;
            _btnRefresh.Click += _btnRefresh_Click;
            // 
            // _tableServersLayout
            // 
            _tableServersLayout.AutoSize = true;
            _tableServersLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _tableServersLayout.ColumnCount = 7;
            _tableServersLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 44F));
            _tableServersLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 44F));
            _tableServersLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 44F));
            _tableServersLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 44F));
            _tableServersLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 44F));
            _tableServersLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 44F));
            _tableServersLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _tableServersLayout.Controls.Add(_lvServers, 0, 1);
            _tableServersLayout.Controls.Add(_btnAddTimeServer, 0, 0);
            _tableServersLayout.Controls.Add(_btnRmTimeServer, 1, 0);
            _tableServersLayout.Controls.Add(_btnEditTimeServer, 2, 0);
            _tableServersLayout.Controls.Add(_btnMoveServerUp, 3, 0);
            _tableServersLayout.Controls.Add(_btnMoveServerDown, 4, 0);
            _tableServersLayout.Controls.Add(_btnClearServers, 5, 0);
            _tableServersLayout.Dock = DockStyle.Fill;
            _tableServersLayout.Location = new Point(3, 16);
            _tableServersLayout.Margin = new Padding(0);
            _tableServersLayout.Name = "_tableServersLayout";
            _tableServersLayout.RowCount = 2;
            _tableServersLayout.RowStyles.Add(new RowStyle());
            _tableServersLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            _tableServersLayout.Size = new Size(492, 130);
            _tableServersLayout.TabIndex = 10;
            // 
            // _lvServers
            // 
            _tableServersLayout.SetColumnSpan(_lvServers, 7);
            _lvServers.Dock = DockStyle.Fill;
            _lvServers.FullRowSelect = true;
            _lvServers.HideSelection = false;
            _lvServers.LabelEdit = true;
            _lvServers.Location = new Point(3, 47);
            _lvServers.MinimumSize = new Size(150, 50);
            _lvServers.MultiSelect = false;
            _lvServers.Name = "_lvServers";
            _lvServers.ShowGroups = false;
            _lvServers.Size = new Size(486, 80);
            _lvServers.TabIndex = 10;
            _lvServers.UseCompatibleStateImageBehavior = false;
            _lvServers.View = View.List;
            _lvServers.SelectedIndexChanged += _lvServers_SelectedIndexChanged;
            // 
            // _btnAddTimeServer
            // 
            _btnAddTimeServer.Location = new Point(3, 3);
            _btnAddTimeServer.MouseOutImage = Resources.ImgAddOff;
            _btnAddTimeServer.MouseOverImage = Resources.ImgAddOn;
            _btnAddTimeServer.Name = "_btnAddTimeServer";
            _btnAddTimeServer.Size = new Size(38, 38);
            _btnAddTimeServer.TabIndex = 11;
            _btnAddTimeServer.UseVisualStyleBackColor = true;
            _btnAddTimeServer.Click += _btnAddTimeServer_Click;
            // 
            // _btnRmTimeServer
            // 
            _btnRmTimeServer.Enabled = false;
            _btnRmTimeServer.Location = new Point(47, 3);
            _btnRmTimeServer.MouseOutImage = Resources.ImgDeleteOff;
            _btnRmTimeServer.MouseOverImage = Resources.ImgDeleteOn;
            _btnRmTimeServer.Name = "_btnRmTimeServer";
            _btnRmTimeServer.Size = new Size(38, 38);
            _btnRmTimeServer.TabIndex = 12;
            _btnRmTimeServer.UseVisualStyleBackColor = true;
            _btnRmTimeServer.Click += _btnRmTimeServer_Click;
            // 
            // _btnEditTimeServer
            // 
            _btnEditTimeServer.Enabled = false;
            _btnEditTimeServer.Location = new Point(91, 3);
            _btnEditTimeServer.MouseOutImage = Resources.ImgConfigureOff;
            _btnEditTimeServer.MouseOverImage = Resources.ImgConfigureOn;
            _btnEditTimeServer.Name = "_btnEditTimeServer";
            _btnEditTimeServer.Size = new Size(38, 38);
            _btnEditTimeServer.TabIndex = 13;
            _btnEditTimeServer.UseVisualStyleBackColor = true;
            _btnEditTimeServer.Click += _btnEditTimeServer_Click;
            // 
            // _btnMoveServerUp
            // 
            _btnMoveServerUp.Enabled = false;
            _btnMoveServerUp.Location = new Point(135, 3);
            _btnMoveServerUp.MouseOutImage = Resources.ImgUpOff;
            _btnMoveServerUp.MouseOverImage = Resources.ImgUpOn;
            _btnMoveServerUp.Name = "_btnMoveServerUp";
            _btnMoveServerUp.Size = new Size(38, 38);
            _btnMoveServerUp.TabIndex = 14;
            _btnMoveServerUp.UseVisualStyleBackColor = true;
            _btnMoveServerUp.Click += MoveServerHandler;
            // 
            // _btnMoveServerDown
            // 
            _btnMoveServerDown.Enabled = false;
            _btnMoveServerDown.Location = new Point(179, 3);
            _btnMoveServerDown.MouseOutImage = Resources.ImgDownOff;
            _btnMoveServerDown.MouseOverImage = Resources.ImgDownOn;
            _btnMoveServerDown.Name = "_btnMoveServerDown";
            _btnMoveServerDown.Size = new Size(38, 38);
            _btnMoveServerDown.TabIndex = 15;
            _btnMoveServerDown.UseVisualStyleBackColor = true;
            _btnMoveServerDown.Click += MoveServerHandler;
            // 
            // _btnClearServers
            // 
            _btnClearServers.Location = new Point(223, 3);
            _btnClearServers.MouseOutImage = Resources.ImgClearOff;
            _btnClearServers.MouseOverImage = Resources.ImgClearOn;
            _btnClearServers.Name = "_btnClearServers";
            _btnClearServers.Size = new Size(38, 38);
            _btnClearServers.TabIndex = 16;
            _btnClearServers.UseVisualStyleBackColor = true;
            _btnClearServers.Click += _btnClearServers_Click;
            // 
            // _tableMainLayout
            // 
            _tableMainLayout.AutoSize = true;
            _tableMainLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _tableMainLayout.ColumnCount = 1;
            _tableMainLayout.ColumnStyles.Add(new ColumnStyle());
            _tableMainLayout.Controls.Add(_grpServers, 0, 1);
            _tableMainLayout.Controls.Add(_grpSettings, 0, 0);
            _tableMainLayout.Controls.Add(_grpServiceControls, 0, 2);
            _tableMainLayout.Controls.Add(_tableStatusLayout, 0, 3);
            _tableMainLayout.Dock = DockStyle.Fill;
            _tableMainLayout.Location = new Point(0, 0);
            _tableMainLayout.Name = "_tableMainLayout";
            _tableMainLayout.RowCount = 4;
            _tableMainLayout.RowStyles.Add(new RowStyle());
            _tableMainLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            _tableMainLayout.RowStyles.Add(new RowStyle());
            _tableMainLayout.RowStyles.Add(new RowStyle());
            _tableMainLayout.Size = new Size(504, 441);
            _tableMainLayout.TabIndex = 10;
            // 
            // _grpServers
            // 
            _grpServers.AutoSize = true;
            _grpServers.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _grpServers.Controls.Add(_tableServersLayout);
            _grpServers.Dock = DockStyle.Fill;
            _grpServers.Location = new Point(3, 176);
            _grpServers.Name = "_grpServers";
            _grpServers.Size = new Size(498, 149);
            _grpServers.TabIndex = 11;
            _grpServers.TabStop = false;
            _grpServers.Text = "NTP Servers";
            // 
            // _tableStatusLayout
            // 
            _tableStatusLayout.AutoSize = true;
            _tableStatusLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _tableStatusLayout.ColumnCount = 2;
            _tableStatusLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _tableStatusLayout.ColumnStyles.Add(new ColumnStyle());
            _tableStatusLayout.Controls.Add(_lblProcStatus, 0, 0);
            _tableStatusLayout.Controls.Add(_btnApply, 1, 0);
            _tableStatusLayout.Dock = DockStyle.Fill;
            _tableStatusLayout.Location = new Point(0, 397);
            _tableStatusLayout.Margin = new Padding(0);
            _tableStatusLayout.Name = "_tableStatusLayout";
            _tableStatusLayout.RowCount = 1;
            _tableStatusLayout.RowStyles.Add(new RowStyle());
            _tableStatusLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            _tableStatusLayout.Size = new Size(504, 44);
            _tableStatusLayout.TabIndex = 12;
            // 
            // _lblProcStatus
            // 
            _lblProcStatus.Anchor = AnchorStyles.Left;
            _lblProcStatus.AutoSize = true;
            _lblProcStatus.Location = new Point(3, 15);
            _lblProcStatus.Name = "_lblProcStatus";
            _lblProcStatus.Size = new Size(46, 13);
            _lblProcStatus.TabIndex = 2;
            _lblProcStatus.Text = "Loaded.";
            // 
            // _btnApply
            // 
            _btnApply.Location = new Point(426, 3);
            _btnApply.MouseOutImage = Resources.ImgApplyOff;
            _btnApply.MouseOverImage = Resources.ImgApplyOn;
            _btnApply.Name = "_btnApply";
            _btnApply.Size = new Size(75, 38);
            _btnApply.TabIndex = 3;
            _btnApply.Text = "Apply";
            _btnApply.TextImageRelation = TextImageRelation.ImageBeforeText;
            _btnApply.UseVisualStyleBackColor = true;
            _btnApply.Click += _btnApply_Click;
            // 
            // _keepAliveTimer
            // 
            _keepAliveTimer.Interval = 10000;
            _keepAliveTimer.Tick += KeepAliveElapsed;
            // 
            // tips
            // 
            tips.ToolTipIcon = ToolTipIcon.Info;
            tips.Popup += tips_Popup;
            // 
            // TimeSettingsControl
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(_tableMainLayout);
            Name = "TimeSettingsControl";
            Size = new Size(504, 441);
            _grpServiceControls.ResumeLayout(false);
            _grpServiceControls.PerformLayout();
            _tableServiceControlsLayout.ResumeLayout(false);
            _tableServiceControlsLayout.PerformLayout();
            ((ISupportInitialize)_nudPollInterval).EndInit();
            ((ISupportInitialize)_nudMaxPosPhase).EndInit();
            ((ISupportInitialize)_nudMaxNegPhase).EndInit();
            _grpSettings.ResumeLayout(false);
            _grpSettings.PerformLayout();
            _tableSettingsLayout.ResumeLayout(false);
            _tableSettingsLayout.PerformLayout();
            _pnlToggles.ResumeLayout(false);
            _pnlSyncMethod.ResumeLayout(false);
            _tableServersLayout.ResumeLayout(false);
            _tableMainLayout.ResumeLayout(false);
            _tableMainLayout.PerformLayout();
            _grpServers.ResumeLayout(false);
            _grpServers.PerformLayout();
            _tableStatusLayout.ResumeLayout(false);
            _tableStatusLayout.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
