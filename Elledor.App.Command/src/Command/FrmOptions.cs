/*
 * Edits the command application's options on tabs for servers, organization, scanners, printing
 * and time, and shows the state of the CommandTimer Windows service. The constructor fills each
 * tab from the CommandSettings passed in and from Program.CommandSettings. It also routes the
 * child controls' dirty events into a per-control map that enables the header Apply button, and
 * checks the service status once before the form is shown. After that, a System.Timers.Timer polls
 * the service every five seconds on a pool thread and marshals label changes to the UI thread.
 * Closing with OK or Yes validates the organization tab and calls Save, while the reader
 * checkboxes start or stop readers at once and record the choice in Program.CommandSettings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.ServiceProcess;
using System.Timers;
using System.Windows.Forms;
using Elledor.App.Command.Properties;
using Elledor.Common.BadgePrinting;
using Elledor.Common.Configuration;
using Elledor.Common.Interfaces.Data;
using Elledor.Common.ScanHandling;
using Elledor.Scanner.Reader;
using Elledor.UIControls.Windows.Controls;
using Elledor.UIControls.Windows.Forms;
using Timer = System.Timers.Timer;

namespace Elledor.App.Command
{
    public partial class FrmOptions : FrmGeneric
    {
        #region - Fields -
        /// <summary>
        /// Settings object received by the constructor; Save copies the organization input and
        /// print configs into it before persisting it.
        /// </summary>
        private CommandSettings _settings;
        /// <summary>
        /// Last known dirty flag for each editing control; the Apply button is enabled while any
        /// entry is true.
        /// </summary>
        private readonly Dictionary<Control, bool> dirtyStates;
        /// <summary>
        /// The interval is in milliseconds, so once OnShown starts it the service status is polled
        /// every 5 seconds.
        /// </summary>
        private Timer _timerCmdTimerRefresh = new Timer(5000d);
        #endregion - Fields -

        #region - Constructors -
        public FrmOptions(CommandSettings settings)
        {
            _settings = settings;

            // This call is required by the Windows Form Designer.
            InitializeComponent();
            // Must come after InitializeComponent because the keys are the designer-created
            // controls; every entry starts clean.
            dirtyStates = new Dictionary<Control, bool>
            {
                {_ctrlOrgInfo, false},
                {_ctrlPrintSettings, false},
                {_ctrlServers, false},
                {_ctrlTimeSettings, false}
            };

            // "Print" is always offered, and "Encode" is added only with smart card support.
            cboOutputType.Items.Add("Print");

            if (Program.SupportSmartCard && Program.SupportSmartCard)
            {
                cboOutputType.Items.Add("Encode");
            }

            // An empty stored output type is replaced with "Print" so that the selection below
            // matches an existing item.
            if (string.IsNullOrEmpty(Program.CommandSettings.OutputType))
            {
                Program.CommandSettings.OutputType = "Print";
            }
            cboOutputType.SelectedItem = Program.CommandSettings.OutputType;

            // The container can be null when the designer made none; creating one lets Dispose
            // release the timer and service controller with the form.
            if (components == null)
            {
                components = new Container();
            }

            components.Add(_timerCmdTimerRefresh);
            components.Add(_cmdTimerController);

            _timerCmdTimerRefresh.AutoReset = true;
            _timerCmdTimerRefresh.Elapsed += _timerCmdTimerRefresh_Elapsed;
            // Runs one status check on the UI thread before polling starts, so the label is
            // current and its Tag is set if the service exists; OnShown uses that Tag to decide
            // whether to poll.
            _timerCmdTimerRefresh_Elapsed(this, null);

            _tabsOptions.Font = LabelFont;

            _ctrlTimeSettings.ApplicationId = typeof(Program).Assembly.FullName;
            _ctrlTimeSettings.Font = Font;

            _ctrlServers.Font = Font;
            _ctrlServers.Populate();

            // Organization
            _ctrlOrgInfo.LabelFont = LabelFont;
            _ctrlOrgInfo.Font = Font;
            _ctrlOrgInfo.Init();
            // Init runs before CopyFrom so the control is prepared before the stored organization
            // values are loaded into it.
            _ctrlOrgInfo.CopyFrom(settings);

            // Printing
            _ctrlPrintSettings.Font = Font;
            _ctrlPrintSettings.LabelFont = LabelFont;
            _ctrlPrintSettings.AddImage("Assignments", Resources.ImgPrintAssignment);
            _ctrlPrintSettings.AddImage("Responders", Resources.ImgPrintResponder);
            _ctrlPrintSettings.AddImage("Equipment", Resources.ImgPrintEquipment);
            _ctrlPrintSettings.AddImage("Patients", Resources.ImgPrintPatient);
            _ctrlPrintSettings.AddImage("Company", Resources.ImgPrintAssignment);
            _ctrlPrintSettings.AddPrintConfigs(settings.GetPrintConfigs());

            // Scanners
            _btnSerialCfg.Font = Font;
            _btnSerialCfg.Click += ConfigureScanners;
            _btnUsbCfg.Font = Font;
            _btnUsbCfg.Click += ConfigureScanners;
            _lblCmdTimerStatus.Font = Font;
            // Setting Checked raises cbUse_CheckedChanged, but the value equals the saved flag, so
            // the handler sees no change and leaves the readers alone.
            cbUseSerialReader.Checked = Program.CommandSettings.UseSerialReader;
            cbUseUSBReader.Checked = Program.CommandSettings.UseUSBReader;

            // With smart card support the SmartCard tile is usable while the SmartCard Serial tile
            // and checkbox stay hidden and unchecked; without it all four smart card controls are
            // hidden.
            if (Program.SupportSmartCard)
            {
                _btnSmartCardCfg.Font = Font;
                _btnSmartCardCfg.Click += ConfigureScanners;
                cbUseSmartCardReader.Checked = Program.CommandSettings.UseSmartCardReader;
                _btnSmartCardSerialCfg.Font = Font;
                _btnSmartCardSerialCfg.Click += ConfigureScanners;
                cbUseSmartCardSerialReader.Visible = false;
                _btnSmartCardSerialCfg.Visible = false;
                cbUseSmartCardSerialReader.Checked = false;
            }
            else
            {
                cbUseSmartCardReader.Visible = false;
                _btnSmartCardCfg.Visible = false;
                cbUseSmartCardSerialReader.Visible = false;
                _btnSmartCardSerialCfg.Visible = false;
            }

            // Check dirty status and enable/disable the Apply button accordingly
            _ctrlServers.DirtyStateChanged += _ctrls_DirtyStateChanged;
            // The print, time and organization controls report dirty and clean through separate
            // events, whereas the server control's one event carries the new state in its Result.
            _ctrlPrintSettings.IsDirty += _ctrls_IsDirty;
            _ctrlTimeSettings.IsDirty += _ctrls_IsDirty;
            _ctrlOrgInfo.IsDirty += _ctrls_IsDirty;

            _ctrlPrintSettings.IsClean += _ctrls_IsClean;
            _ctrlTimeSettings.IsClean += _ctrls_IsClean;
            _ctrlOrgInfo.IsClean += _ctrls_IsClean;

            Header.ApplyButton.Visible = true;
        }
        #endregion - Constructors -

        #region - Properties -
        /// <summary>
        /// Disabling the organization control also makes OnClosing skip its input check.
        /// </summary>
        public bool AllowOrganizationChanges
        {
            get { return _ctrlOrgInfo.Enabled; }
            set { _ctrlOrgInfo.Enabled = value; }
        }
        /// <summary>
        /// The casts assume OptionsTab values follow the order in which the tab pages were added to
        /// _tabsOptions.
        /// </summary>
        public OptionsTab SelectedTab
        {
            get { return (OptionsTab)_tabsOptions.SelectedIndex; }
            set { _tabsOptions.SelectedIndex = (int)value; }
        }
        #endregion - Properties -

        #region - Methods -
        #region - DirtyState Event Handlers -
        private void _ctrls_DirtyStateChanged(object sender, ResultEventArgs<bool> e)
        {
            DirtyStateUpdated(e.Result, sender as Control);
        }
        private void _ctrls_IsDirty(object sender, EventArgs e)
        {
            DirtyStateUpdated(true, sender as Control);
        }
        private void _ctrls_IsClean(object sender, EventArgs e)
        {
            DirtyStateUpdated(false, sender as Control);
        }
        /// <summary>
        /// Records the sender's state, then ORs all entries. Example: organization turns dirty, so
        /// Apply is enabled; print turns dirty and organization turns clean, and Apply stays
        /// enabled; print turns clean, and Apply is disabled. A sender that is not a Control is
        /// ignored, and a Control missing from the map is added by the indexer.
        /// </summary>
        private void DirtyStateUpdated(bool controlIsDirty, Control c)
        {
            if (c != null)
            {
                dirtyStates[c] = controlIsDirty;

                bool formIsDirty = false;
                foreach (bool isDirty in dirtyStates.Values)
                    formIsDirty |= isDirty;

                Header.ApplyButton.Enabled = formIsDirty;
            }
        }
        #endregion - DirtyState Event Handlers -

        /// <summary>
        /// A failure saving servers is logged and shown but does not stop the rest. The output
        /// type, organization data and print configs go into the settings before they are saved,
        /// and time settings are written only after the user confirms a service restart.
        /// </summary>
        public void Save()
        {
            try
            {
                _ctrlServers.Save();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("{0}: Save servers - {1}", DateTime.Now, ex));
                MessageForm.ShowMessage(ParentForm, "Server changes could not be saved.", "Servers Error", MessageBoxIcon.Warning);
            }
            // The cast yields null when nothing is selected, which the check below turns into
            // "Print".
            Program.CommandSettings.OutputType = (string)cboOutputType.SelectedItem;
            if (string.IsNullOrEmpty(Program.CommandSettings.OutputType))
            {
                Program.CommandSettings.OutputType = "Print";
            }
            _settings.CopyFrom(_ctrlOrgInfo);
            _ctrlPrintSettings.UpdatePrintConfigs(_settings.GetPrintConfigs());

            try
            {
                _settings.Save();

                // If the user answers No, the time control stays dirty and its changes stay
                // pending.
                if (_ctrlTimeSettings.Dirty)
                {
                    var dr = MessageForm.Show(this,
                        "The Windows Time Service must be restarted, are you sure you want to continue?",
                        "Confirm Service Restart", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dr == DialogResult.Yes)
                    {
                        _ctrlTimeSettings.SaveTimeSettingsAsync();
                        _ctrlTimeSettings.Dirty = false;
                    }
                }

                // Reached only when _settings.Save did not throw; the server control's dirty state
                // is not reset here.
                _ctrlPrintSettings.Dirty = false;
                _ctrlOrgInfo.Dirty = false;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("{0}: Save settings - {1}", DateTime.Now, ex));
                MessageForm.ShowMessage(ParentForm, "Settings could not be saved.", "Settings Error", MessageBoxIcon.Warning);
            }
        }

        #region - Overrides -
        /// <summary>
        /// Keeps the tab headers and organization labels in step with the form's LabelFont.
        /// </summary>
        protected override void OnLabelFontChanged(EventArgs e)
        {
            _tabsOptions.Font = LabelFont;
            _ctrlOrgInfo.LabelFont = LabelFont;

            base.OnLabelFontChanged(e);
        }
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Tag is non-null only after a successful status read in the constructor, so polling
            // never starts when the service was missing then.
            if (_lblCmdTimerStatus.Tag != null)
            {
                _timerCmdTimerRefresh.Start();
            }

            _ctrlOrgInfo.Focus();
        }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            var dr = DialogResult;
            // OK and Yes both save; Yes also sets Cancel, so the form stays open after saving.
            if (dr == DialogResult.OK || dr == DialogResult.Yes)
            {
                if (dr == DialogResult.Yes)
                {
                    e.Cancel = true;
                }

                // The check runs only when the organization is editable. On failure it shows the
                // Organization tab, cancels the close and resets DialogResult to None, so a later
                // close is not taken as OK.
                if (_ctrlOrgInfo.Enabled)
                {
                    var orgVerified = _ctrlOrgInfo.VerifyInput();
                    if (orgVerified == false)
                    {
                        SelectedTab = OptionsTab.Organization;

                        e.Cancel = true;
                        DialogResult = DialogResult.None;
                        return;
                    }
                }
                Save();
            }

            // An enabled Apply button serves as the unsaved-changes flag here.
            if (dr == DialogResult.Cancel && Header.ApplyButton.Enabled)
            {
                DialogResult choice = MessageForm.Show(this,
                    "You have unsaved changes, are you sure you want to exit?", "Confirm Close",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (choice == DialogResult.No)
                {
                    e.Cancel = true;
                }
            }

            // Resources are released only when the form really closes, because a cancelled close
            // keeps using the timer and the controller.
            if (e.Cancel == false)
            {
                _timerCmdTimerRefresh.Stop();
                _timerCmdTimerRefresh.Close();
                _cmdTimerController.Dispose(); // Dispose closes it; Mono's Close is not implemented
            }
        }
        #endregion - Overrides -

        #region - Scanners -
        /// <summary>
        /// Maps the clicked tile to a reader type, turns that reader on, opens its settings dialog
        /// and stores smart card settings; any other sender returns without action.
        /// </summary>
        private void ConfigureScanners(object sender, EventArgs e)
        {
            Enum_ReaderSourceObject ReaderType;

            if (sender == _btnSerialCfg)
            {
                ReaderType = Enum_ReaderSourceObject.PCSerial;
                // Ticking the box raises cbUse_CheckedChanged, which loads and starts the reader
                // if it was not enabled, before the settings dialog opens.
                cbUseSerialReader.Checked = true;
            }
            else if (sender == _btnSmartCardCfg)
            {
                ReaderType = Enum_ReaderSourceObject.SmartCard;
                cbUseSmartCardReader.Checked = true;
            }
            else if (sender == _btnSmartCardSerialCfg)
            {
                ReaderType = Enum_ReaderSourceObject.SmartCardSerial;
                cbUseSmartCardSerialReader.Checked = true;
            }
            else if (sender == _btnUsbCfg)
            {
                ReaderType = Enum_ReaderSourceObject.PCUSB;
                cbUseUSBReader.Checked = true;
            }
            else
            {
                return;
            }
            // The reader source is reloaded after the dialog so new values take effect.
            Program.ScanHandler.ShowSettings(ReaderType);
            Program.ScanHandler.ReloadReaderSourceObject(ReaderType);
            // Only the smart card readers keep their settings in CommandSettings, as a string
            // built with the reader type's name; cbUse_CheckedChanged turns it back into a
            // dictionary when it loads that reader.
            switch (ReaderType)
            {
                case Enum_ReaderSourceObject.SmartCard:
                    Program.CommandSettings.SmartCardSettings = Elledor.App.Common.Validate.Conversion.ConvertToString(Program.ScanHandler.ReaderManager.ReaderSettingsGet(ReaderType), ReaderType.ToString());
                    break;
                case Enum_ReaderSourceObject.SmartCardSerial:
                    Program.CommandSettings.SmartCardSerialSettings = Elledor.App.Common.Validate.Conversion.ConvertToString(Program.ScanHandler.ReaderManager.ReaderSettingsGet(ReaderType), ReaderType.ToString());
                    break;
            }

        }
        #endregion - Scanners -

        #region - Command Service -
        /// <summary>
        /// Runs on a thread-pool thread when the timer fires, and on the UI thread for the
        /// constructor's first call.
        /// </summary>
        private void _timerCmdTimerRefresh_Elapsed(object sender, ElapsedEventArgs e)
        {
            ServiceControllerStatus status;
            bool installed = true;

            try
            {
                // Refresh drops the cached status so that Status queries the service again.
                _cmdTimerController.Refresh();
                status = _cmdTimerController.Status;
            }
            catch(Exception ex) when (ex is InvalidOperationException || ex is NotImplementedException)
            {
                // An InvalidOperationException from the controller is taken to mean the service is
                // not installed. Polling stops for good, and the label shows "Not installed".
                // Mono has no service control manager: its controller throws NotImplementedException.
                _timerCmdTimerRefresh.Stop();
                
                status = ServiceControllerStatus.Stopped;
                installed = false;
            }

            RefreshCmdTimerStatus(installed, status);
        }

        private void RefreshCmdTimerStatus(bool installed, ServiceControllerStatus status)
        {
            // Off the UI thread it compares against the label's Tag and posts with BeginInvoke
            // only when something changed, so unchanged polls do no UI work.
            if (InvokeRequired)
            {
                var currentlyInstalled = _lblCmdTimerStatus != null;
                var currentStatus = currentlyInstalled
                    ? (ServiceControllerStatus)_lblCmdTimerStatus.Tag
                    : status;

                if (installed != currentlyInstalled || status != currentStatus)
                {
                    var method = new ServiceStatusMethod(RefreshCmdTimerStatus);
                    BeginInvoke(method, new object[] { installed, status });
                }
            }
            else
            {
                if (installed)
                {
                    // Tag keeps the last displayed status for the off-thread comparison.
                    _lblCmdTimerStatus.Tag = status;
                    switch (status)
                    {
                        case ServiceControllerStatus.ContinuePending:
                            _lblCmdTimerStatus.Text = "Continue pending...";
                            break;
                        case ServiceControllerStatus.Paused:
                        case ServiceControllerStatus.Running:
                        case ServiceControllerStatus.Stopped:
                            _lblCmdTimerStatus.Text = status.ToString();
                            break;
                        case ServiceControllerStatus.PausePending:
                            _lblCmdTimerStatus.Text = "Pause pending...";
                            break;
                        case ServiceControllerStatus.StartPending:
                            _lblCmdTimerStatus.Text = "Start pending...";
                            break;
                        case ServiceControllerStatus.StopPending:
                            _lblCmdTimerStatus.Text = "Stop pending...";
                            break;
                        default:
                            _lblCmdTimerStatus.Text = "Unknown";
                            break;
                    }
                }
                else
                {
                    // A null Tag marks the service as absent.
                    _lblCmdTimerStatus.Tag = null;
                    _lblCmdTimerStatus.Text = "Not installed";
                }
            }
        }
        #endregion - Command Service -

        private void cbUse_CheckedChanged(object sender, EventArgs e)
        {
            // The wait cursor is set while this handler works, so Checked changes raised meanwhile
            // return here at once.
            if (Cursor.Current == Cursors.WaitCursor)
            {
                return;
            }

            var cb = sender as CheckBox;
            if (cb != null)
            {
                // Any checkbox other than the three named maps to PCUSB.
                Enum_ReaderSourceObject ReaderType = 
                    cb == cbUseSerialReader? Enum_ReaderSourceObject.PCSerial :
                    cb == cbUseSmartCardReader? Enum_ReaderSourceObject.SmartCard:     
                    cb == cbUseSmartCardSerialReader ? Enum_ReaderSourceObject.SmartCardSerial :
                        Enum_ReaderSourceObject.PCUSB;

                // Holds the saved enabled flag; the reader is touched only when the box differs
                // from it. Example: UseUSBReader is false and the box is ticked, so the reader is
                // stopped, terminated, loaded and started, and the flag becomes true.
                bool restartReader = false;
                switch (ReaderType)
                {
                    case Enum_ReaderSourceObject.PCSerial:
                        restartReader = Program.CommandSettings.UseSerialReader;
                        break;
                    case Enum_ReaderSourceObject.PCUSB:
                        restartReader = Program.CommandSettings.UseUSBReader;
                        break;
                    case Enum_ReaderSourceObject.SmartCard:
                        restartReader = Program.CommandSettings.UseSmartCardReader;
                        break;
                    case Enum_ReaderSourceObject.SmartCardSerial:
                        restartReader = Program.CommandSettings.UseSmartCardSerialReader;
                        break;
                }

                try
                {
                    //only if check state change
                    if (cb.Checked != restartReader)
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        // Without a reader manager no reader is touched and the saved flag is left
                        // unchanged.
                        if (Program.ScanHandler.ReaderManager != null)
                        {
                            // The reader is always stopped and terminated first, so enabling
                            // reloads it from scratch and disabling leaves it unloaded.
                            Program.ScanHandler.ReaderManager.ReaderStop(ReaderType);
                            Program.ScanHandler.ReaderManager.ReaderTerminate(ReaderType);
                            if (cb.Checked)
                            {
                                Program.ScanHandler.ReaderManager.ReaderLoad(ReaderType);
                                switch (ReaderType)
                                {
                                    case Enum_ReaderSourceObject.SmartCard:
                                        // Stored settings are applied after ReaderLoad and before
                                        // ReaderStart, so the reader starts with them.
                                        Program.ScanHandler.ReaderManager.ReaderSettingsSet(ReaderType, Elledor.App.Common.Validate.Conversion.ConvertToDictionary(Program.CommandSettings.SmartCardSettings));
                                        break;
                                    case Enum_ReaderSourceObject.SmartCardSerial:
                                        Program.ScanHandler.ReaderManager.ReaderSettingsSet(ReaderType, Elledor.App.Common.Validate.Conversion.ConvertToDictionary(Program.CommandSettings.SmartCardSerialSettings));
                                        break;
                                }
                                Program.ScanHandler.ReaderManager.ReaderStart(ReaderType);
                            }
                            switch (ReaderType)
                            {
                                case Enum_ReaderSourceObject.PCSerial:
                                    Program.CommandSettings.UseSerialReader = cb.Checked;
                                    break;
                                case Enum_ReaderSourceObject.PCUSB:
                                    Program.CommandSettings.UseUSBReader = cb.Checked;
                                    break;
                                case Enum_ReaderSourceObject.SmartCard:
                                    Program.CommandSettings.UseSmartCardReader = cb.Checked;
                                    break;
                                case Enum_ReaderSourceObject.SmartCardSerial:
                                    Program.CommandSettings.UseSmartCardSerialReader = cb.Checked;
                                    break;
                            }
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    // Restoring the cursor in finally keeps the guard at the top from blocking
                    // later clicks after an exception.
                    Cursor.Current = Cursors.Default;
                }
            }
        }
        #endregion - Methods -

        #region - Delegates -
        /// <summary>
        /// Matches RefreshCmdTimerStatus so that BeginInvoke can re-enter it on the UI thread.
        /// </summary>
        private delegate void ServiceStatusMethod(bool installed, ServiceControllerStatus status);
        #endregion - Delegates -

    }
}
