/*
 * Shows the application's options dialog, with tabs for servers, organization details, scanners,
 * printing and time, loaded from Program.Config and the given EnvironmentConfig. Each tracked
 * control reports dirty or clean into one dictionary, and the Apply button stays enabled while any
 * flag is set. Scanner checkboxes act at once: they stop, load or start readers through the
 * ReaderManager and update Program.Config flags without marking the form dirty. Save copies
 * control values into Program.Config and the environment, persists them, and restores the config
 * if anything throws. OnClosing sends OK and Yes through organization checks and Save, and asks
 * before Cancel discards changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Elledor.App.Common.Validate;
using Elledor.App.evacTRAX.Data;
using Elledor.App.evacTRAX.Properties;
using Elledor.UIControls.Windows.Forms;

namespace Elledor.App.evacTRAX.Forms
{
    /// <summary>
    /// Apply in Header is the dialog's only unsaved-changes signal, and its Enabled state is driven
    /// solely by DirtyStateUpdated.
    /// </summary>
    internal class OptionsForm : FrmGeneric
    {
        #region FIELDS

        /// <summary>
        /// Not null once the constructor has run, because a null argument is replaced with a new
        /// EnvironmentConfig; it supplies ScanHandler and receives the active server's name and
        /// address in Save.
        /// </summary>
        private EnvironmentConfig _envConfig;
        /// <summary>
        /// One flag per tracked control, OR-ed together to enable Apply. It starts with six
        /// entries, all false, including one for the form itself.
        /// </summary>
        private readonly Dictionary<Control, bool> dirtyStates;

        #endregion FIELDS

        #region PROPERTIES

        /// <summary>
        /// The enum value must match the tab page order in _tabs, since it is cast straight to
        /// SelectedIndex.
        /// </summary>
        public OptionsTab SelectedTab
        {
            // With no tab selected, SelectedIndex is -1, which casts to an OptionsTab value that
            // has no name.
            get { return (OptionsTab)_tabs.SelectedIndex; }
            set { _tabs.SelectedIndex = (int)value; }
        }

        /// <summary>
        /// OnClosing runs organization input checks only while this is true.
        /// </summary>
        public bool AllowOrgEdit
        {
            get { return _ctrlOrgInfo.Enabled; }
            set { _ctrlOrgInfo.Enabled = value; }
        }

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// InitializeComponent must run before dirtyStates is built, because the dictionary keys
        /// are the designer-created controls and a null key would throw.
        /// </summary>
        public OptionsForm(bool allowOrgEdit, string deviceUid, EnvironmentConfig envConfig)
        {
            // A substitute config is used when the caller passes null, so later reads of
            // _envConfig.ScanHandler do not fail on _envConfig itself.
            _envConfig = envConfig ?? new EnvironmentConfig();

            InitializeComponent();

            // The form's own entry stays false unless DirtyStateUpdated is called with the form as
            // a control.
            dirtyStates = new Dictionary<Control, bool>
            {
                { this, false },
                { _ctrlOrgInfo, false },
                { _ctrlServers, false },
                { _ctrlPrintSettings, false },
                { _ctrlTimeSettings, false },
                { _cboOutputType, false },
            };

            Icon = Resources.ApplicationIcon;

            // Add available output type options
            _cboOutputType.BeginUpdate();
            // The print options are added first, so the fallback index 0 below always selects
            // AutoPrint.
            _cboOutputType.Items.AddRange(new Object[] { TagOutputConfig.AutoPrint, TagOutputConfig.ManualPrint });
            if(Program.SupportSmartCard)
            {
                _cboOutputType.Items.AddRange(new Object[] { TagOutputConfig.AutoEncode, TagOutputConfig.ManualEncode, });
            }
            // When the saved output type is not in the list, for example an encode type with smart
            // card support off, the first print option is chosen instead.
            _cboOutputType.SelectedItem = Program.Config.OutputConfig;
            if (_cboOutputType.SelectedItem == null)
                _cboOutputType.SelectedIndex = 0;
            _cboOutputType.EndUpdate();

            // Filling the list and picking the saved value raises SelectedIndexChanged, which
            // marks the combo dirty; this clears that so a freshly opened form starts with Apply
            // disabled.
            DirtyStateUpdated(false, _cboOutputType);

            // The time settings control is identified by the running assembly's full name.
            _ctrlTimeSettings.ApplicationId = typeof(Program).Assembly.FullName;

            // The control is enabled before Init and CopyFrom run; Save later reverses this copy
            // through Program.Config.CopyFrom(_ctrlOrgInfo).
            _ctrlOrgInfo.Enabled = allowOrgEdit;
            _ctrlOrgInfo.Init();
            _ctrlOrgInfo.CopyFrom(Program.Config);

            // The device UID must be set before Populate so the server list is filled for this
            // device.
            _ctrlServers.DeviceUID = deviceUid;
            _ctrlServers.Populate();

            // The saved print config is added and then selected by name, so SelectedConfig returns
            // it in Save unless the user picks another.
            _ctrlPrintSettings.InitializeData();
            _ctrlPrintSettings.AddPrintConfig(Program.Config.PrintConfig);
            _ctrlPrintSettings.SelectPrintConfig(Program.Config.PrintConfig.PrintConfigName);

            // Both scanner buttons share ConfigureScanners, which tells them apart by comparing
            // the sender.
            _btnSerialCfg.Click += ConfigureScanners;
            _btnUsbCfg.Click += ConfigureScanners;
            _cbCOM.CheckedChanged += _cb_CheckedChanged;
            _cbUSB.CheckedChanged += _cb_CheckedChanged;

            // The handlers are already attached, so these assignments raise _cb_CheckedChanged. It
            // returns early because each box now matches its Program.Config flag.
            _cbCOM.Checked = Program.Config.UseSerialReader;
            _cbUSB.Checked = Program.Config.UseUSBReader;

            // Without smart card support the smart card controls are hidden and never wired, so
            // their handlers only ever run when support is on.
            if (Program.SupportSmartCard)
            {
                _btnSmartCardCfg.Click += ConfigureScanners;
                _cbSmartCard.CheckedChanged += _cb_CheckedChanged;
                _cbSmartCard.Checked = Program.Config.UseSmartCardReader;
            }
            else
            {
                _btnSmartCardCfg.Visible = false;
                _cbSmartCard.Visible = false;
            }

            // Replaces the designer title "Options" with the product name.
            Text = ProductName + " Options";

            // The servers control reports both states through one event, while the others raise
            // separate dirty and clean events.
            _ctrlServers.DirtyStateChanged += _ctrls_DirtyStateChanged;
            // These handlers are attached only after every control is filled, so any dirty events
            // raised while loading are never recorded.
            _ctrlPrintSettings.IsDirty += _ctrls_IsDirty;
            _ctrlTimeSettings.IsDirty += _ctrls_IsDirty;
            _ctrlOrgInfo.IsDirty += _ctrls_IsDirty;

            _ctrlPrintSettings.IsClean += _ctrls_IsClean;
            _ctrlTimeSettings.IsClean += _ctrls_IsClean;
            _ctrlOrgInfo.IsClean += _ctrls_IsClean;

            // Only visibility is set here. Apply starts disabled only if every flag is false,
            // which the combo reset above ensures for the combo.
            Header.ApplyButton.Visible = true;
        }

        #endregion CONSTRUCTORS

        #region EVENTS

        /// <summary>
        /// The servers control sends its dirty or clean state as e.Result, and that value is stored
        /// directly.
        /// </summary>
        void _ctrls_DirtyStateChanged(object sender, ResultEventArgs<Boolean> e)
        {
            DirtyStateUpdated(e.Result, sender as Control);
        }

        protected virtual void DirtyStateUpdated(Boolean controlIsDirty, params Control[] controls)
        {
            // A null or empty array changes nothing, and Apply keeps its current state.
            if (controls != null && controls.Length > 0)
            {
                // Each control keeps its own flag; Apply is enabled while any one of them,
                // including the form itself, is dirty. Unknown controls are added as new keys, and
                // a null control would throw.
                foreach (Control c in controls) { dirtyStates[c] = controlIsDirty; }

                // Example: if the org flag is true and all others are false, the OR gives true and
                // Apply is enabled. When the org control later reports clean, every flag is false
                // and Apply is disabled.
                Boolean currentState = false;
                foreach (bool b in dirtyStates.Values) { currentState |= b; }

                Header.ApplyButton.Enabled = currentState;
            }
        }

        void _ctrls_IsDirty(object sender, EventArgs e)
        {
            DirtyStateUpdated(true, sender as Control);
        }

        void _ctrls_IsClean(object sender, EventArgs e)
        {
            DirtyStateUpdated(false, sender as Control);
        }
        
        /// <summary>
        /// Reader changes take effect immediately rather than on Save. They never touch dirtyStates
        /// and are not undone when the dialog is cancelled.
        /// </summary>
        void _cb_CheckedChanged(object sender, EventArgs e)
        {
            // Don't firebomb the modification code if we're the ones making the modifications, or if there's no ReaderManager
            if (Cursor.Current == Cursors.WaitCursor || !(sender is CheckBox) || _envConfig.ScanHandler.ReaderManager == null)
                return;


            // This is the state last recorded in Program.Config, not a query of the hardware.
            Boolean readerWasRunning = false;
            Elledor.Scanner.Reader.Enum_ReaderSourceObject readerType;
            if (sender == _cbCOM)
            {
                readerType = Elledor.Scanner.Reader.Enum_ReaderSourceObject.PCSerial;
                readerWasRunning = Program.Config.UseSerialReader;
            }
            else if (sender == _cbUSB)
            {
                readerType = Elledor.Scanner.Reader.Enum_ReaderSourceObject.PCUSB;
                readerWasRunning = Program.Config.UseUSBReader;
            }
            else if (sender == _cbSmartCard)
            {
                readerType = Elledor.Scanner.Reader.Enum_ReaderSourceObject.SmartCard;
                readerWasRunning = Program.Config.UseSmartCardReader;
            }
            else
                return;

            var cb = sender as CheckBox;
            // Program.Config holds the last applied reader state, so a box set to match it (as in
            // the constructor, where the boxes are loaded from that same config) needs no restart.
            if (cb.Checked == readerWasRunning)
                return;         // User selected a button that isn't active, and didn't change the state

            // The wait cursor is also the guard checked at the top, so checkbox events raised
            // while the reader calls run are ignored.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Stop the reader
                _envConfig.ScanHandler.ReaderManager.ReaderStop(readerType);
                _envConfig.ScanHandler.ReaderManager.ReaderTerminate(readerType);

                if (cb.Checked)
                {
                    // Start the newly selected reader
                    _envConfig.ScanHandler.ReaderManager.ReaderLoad(readerType);
                    
                    // Only the smart card reader needs its stored settings pushed after loading
                    // and before starting; the other reader types are started with whatever they
                    // already hold.
                    if (readerType == Elledor.Scanner.Reader.Enum_ReaderSourceObject.SmartCard)
                    {
                        _envConfig.ScanHandler.ReaderManager.ReaderSettingsSet(readerType, Program.Config.SmartCardSettings.ConvertToDictionary());
                    }

                    _envConfig.ScanHandler.ReaderManager.ReaderStart(readerType);
                }
            }
            // no error in UI; may have just plugged in a new scanner, etc.
            catch (Exception ex) { System.Diagnostics.Trace.WriteLine(string.Format("An error occurred while modifying the state of reader '{0}': {1}", readerType, ex)); }
            finally { Cursor.Current = Cursors.Default; }

            // The config flag is updated even when the reader calls above threw, so the stored
            // choice follows the checkbox, not whether the hardware came up.
            switch (readerType)
            {
                // Every branch above assigns a reader type or returns, so exactly one of these
                // cases always applies.
                case Elledor.Scanner.Reader.Enum_ReaderSourceObject.PCSerial:
                    Program.Config.UseSerialReader = cb.Checked;
                    break;

                case Elledor.Scanner.Reader.Enum_ReaderSourceObject.PCUSB:
                    Program.Config.UseUSBReader = cb.Checked;
                    break;

                case Elledor.Scanner.Reader.Enum_ReaderSourceObject.SmartCard:
                    Program.Config.UseSmartCardReader = cb.Checked;
                    break;
            }
        }

        #endregion EVENTS

        #region METHODS

        /// <summary>
        /// Called from OnClosing for OK and Yes. The time settings prompt comes after
        /// Program.Config.Save, so answering No still keeps every other change.
        /// </summary>
        public void Save()
        {
            try
            {
                // Servers are saved first so ActiveServer reflects the current selection; with no
                // active server the environment keeps its previous name and address.
                _ctrlServers.Save();
                Server svr = _ctrlServers.ActiveServer;
                if (svr != null)
                {
                    _envConfig.ServerName = svr.Name;
                    _envConfig.ServerAddress = svr.Url;
                }

                // Organization values are copied even when editing was disabled; the control then
                // still holds what the constructor copied in.
                Program.Config.CopyFrom(_ctrlOrgInfo);
                Program.Config.PrintConfig.CopyPrintConfig(_ctrlPrintSettings.SelectedConfig);

                // SelectedItem is not null here, because the list always holds at least the two
                // print options and the constructor selects one of them.
                Program.Config.OutputConfig = (TagOutputConfig)_cboOutputType.SelectedItem;

                Program.Config.Save();

                // Time settings are applied separately from Program.Config and only after the user
                // agrees to restart the time service; declining leaves that control dirty.
                if (_ctrlTimeSettings.Dirty)
                {
                    DialogResult result = MessageForm.Show(this, "The Windows Time Service must be restarted, are you sure you want to continue?", "Confirm Service Restart", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Yes)
                    {
                        // The time settings save is called without waiting for its result, and the
                        // dirty flag is cleared straight after.
                        _ctrlTimeSettings.SaveTimeSettingsAsync();
                        _ctrlTimeSettings.Dirty = false;
                    }
                }

                _ctrlOrgInfo.Dirty = false;
                _ctrlPrintSettings.Dirty = false;

                // Only the combo's flag is cleared here; the other controls clear theirs through
                // their own clean events when Dirty is reset.
                DirtyStateUpdated(false, _cboOutputType);
            }
            catch (Exception ex)
            {
                // On any failure the config is restored so the in-memory settings do not drift
                // from what was last saved.
                Program.Config.Restore();
                ErrorForm.ShowError(ParentForm, Resources.ErrOptionsNotSaved, ex);
            }
        }

        #endregion METHODS

        #region OVERRIDDEN METHODS

        /// <summary>
        /// If Save fails after OK, it shows an error but does not set e.Cancel, so the form still
        /// closes. After Yes, the form stays open either way.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Yes means Apply and OK means save and close; both save, but Yes keeps the form open.
            if (DialogResult == DialogResult.OK || DialogResult == DialogResult.Yes)
            {
                // Don't close the form if they're prompting for services to be restarted,
                // but go ahead and save the options if they press Yes
                if (DialogResult == DialogResult.Yes)
                    e.Cancel = true;

                // Verify Organization Input
                if (_ctrlOrgInfo.Enabled && !_ctrlOrgInfo.VerifyInput())
                {
                    // The dialog jumps to the Organization tab through the OptionsTab cast, so it
                    // relies on the tab order set in InitializeComponent.
                    SelectedTab = OptionsTab.Organization;
                    e.Cancel = true;

                    // Make sure that we don't do anything funky in the calling code
                    DialogResult = System.Windows.Forms.DialogResult.None;
                }
                else
                    Save();
            }

            // A successful Save clears the flags it manages first, so OK never reaches this prompt
            // with those changes still marked unsaved.
            if (DialogResult == DialogResult.Cancel)
            {
                // Apply being enabled is the only unsaved-changes signal used here.
                if (Header.ApplyButton.Enabled)
                {
                    DialogResult result = MessageForm.Show(this, "You have unsaved changes, are you sure you want to exit?", "Confirm Close", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.No)
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Opening a scanner's settings also enables that scanner; any sender other than the serial
        /// or smart card button is treated as USB.
        /// </summary>
        void ConfigureScanners(object sender, EventArgs e)
        {
            // Without a ReaderManager there is no reader to configure, as in _cb_CheckedChanged
            if (_envConfig.ScanHandler.ReaderManager == null)
                return;

            Elledor.Scanner.Reader.Enum_ReaderSourceObject readerType;
            if (sender == _btnSerialCfg)
            {
                readerType = Elledor.Scanner.Reader.Enum_ReaderSourceObject.PCSerial;
                // Setting Checked raises _cb_CheckedChanged. If the config had this reader off,
                // the reader is loaded and started before its settings dialog opens.
                _cbCOM.Checked = true;
            }
            else if (sender == _btnSmartCardCfg)
            {
                readerType = Elledor.Scanner.Reader.Enum_ReaderSourceObject.SmartCard;
                _cbSmartCard.Checked = true;
            }
            else
            {
                readerType = Elledor.Scanner.Reader.Enum_ReaderSourceObject.PCUSB;
                _cbUSB.Checked = true;
            }

            // Opens the scanner handler's settings UI for the chosen reader type.
            _envConfig.ScanHandler.ShowSettings(readerType);

            // The reader is reloaded only when it is listed in the configured scanners, so new
            // settings take effect without a restart.
            if (Settings.Default.Scanners.Contains(readerType.ToString()))
            {
                _envConfig.ScanHandler.ReloadReaderSourceObject(readerType);
            }

            // Only the smart card reader's settings are copied back into Program.Config. The other
            // types keep whatever the scan handler holds.
            if (readerType == Elledor.Scanner.Reader.Enum_ReaderSourceObject.SmartCard)
            {
                // Smart card settings are read back and stored as a string so later reader loads
                // can apply them through ReaderSettingsSet.
                Program.Config.SmartCardSettings = _envConfig.ScanHandler.ReaderManager.ReaderSettingsGet(readerType).ConvertToString(readerType.ToString());
            }
        }

        /// <summary>
        /// Raised by user picks and also while the constructor fills the list. Print settings are
        /// enabled only for printer outputs, so an encode type disables them.
        /// </summary>
        private void _cboOutputType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only enable print settings if selected
            _ctrlPrintSettings.Enabled = ((TagOutputConfig)_cboOutputType.SelectedItem).OutputType == TagOutputType.Printer;
            
            DirtyStateUpdated(true, sender as Control);
        }

        #endregion

        #region Windows Designer Stuff

        #region Dispose Method

        /// <summary>
        /// Disposes the designer container when disposing, then lets the base form release the
        /// rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._flowButtonLayout = new System.Windows.Forms.FlowLayoutPanel();
            this._pnlContent = new System.Windows.Forms.Panel();
            this._tabs = new System.Windows.Forms.TabControl();
            this._tpgServers = new System.Windows.Forms.TabPage();
            this._ctrlServers = new Elledor.UIControls.Windows.Forms.CtrlServers();
            this._tpgOrgInfo = new System.Windows.Forms.TabPage();
            this._ctrlOrgInfo = new Elledor.UIControls.Windows.Forms.OrgInfoControl();
            this._tpgScanners = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._cbUSB = new System.Windows.Forms.CheckBox();
            this._cbCOM = new System.Windows.Forms.CheckBox();
            this._cbSmartCard = new System.Windows.Forms.CheckBox();
            this._btnSmartCardCfg = new Elledor.UIControls.Windows.Controls.HoverButton();
            this._btnSerialCfg = new Elledor.UIControls.Windows.Controls.HoverButton();
            this._btnUsbCfg = new Elledor.UIControls.Windows.Controls.HoverButton();
            this._tpgPrinters = new System.Windows.Forms.TabPage();
            this._ctrlPrintSettings = new Elledor.Common.BadgePrinting.PrintSettingsControl();
            this.outputTypeLayout = new System.Windows.Forms.TableLayoutPanel();
            this._lblOutputType = new System.Windows.Forms.Label();
            this._cboOutputType = new System.Windows.Forms.ComboBox();
            this._tpgTime = new System.Windows.Forms.TabPage();
            this._ctrlTimeSettings = new Elledor.Common.Time.Desktop.Ui.TimeSettingsControl();
            this._pnlContent.SuspendLayout();
            this._tabs.SuspendLayout();
            this._tpgServers.SuspendLayout();
            this._tpgOrgInfo.SuspendLayout();
            this._tpgScanners.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this._tpgPrinters.SuspendLayout();
            this.outputTypeLayout.SuspendLayout();
            this._tpgTime.SuspendLayout();
            this.SuspendLayout();
            // 
            // _flowButtonLayout
            // 
            this._flowButtonLayout.AutoSize = true;
            this._flowButtonLayout.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._flowButtonLayout.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._flowButtonLayout.Location = new System.Drawing.Point(5, 507);
            this._flowButtonLayout.Name = "_flowButtonLayout";
            this._flowButtonLayout.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this._flowButtonLayout.Size = new System.Drawing.Size(636, 3);
            this._flowButtonLayout.TabIndex = 0;
            // 
            // _pnlContent
            // 
            this._pnlContent.AutoSize = true;
            this._pnlContent.Controls.Add(this._tabs);
            this._pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pnlContent.Location = new System.Drawing.Point(5, 65);
            this._pnlContent.Name = "_pnlContent";
            this._pnlContent.Size = new System.Drawing.Size(636, 442);
            this._pnlContent.TabIndex = 1;
            // 
            // _tabs
            // 
            this._tabs.Controls.Add(this._tpgServers);
            this._tabs.Controls.Add(this._tpgOrgInfo);
            this._tabs.Controls.Add(this._tpgScanners);
            this._tabs.Controls.Add(this._tpgPrinters);
            this._tabs.Controls.Add(this._tpgTime);
            this._tabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabs.Location = new System.Drawing.Point(0, 0);
            this._tabs.Name = "_tabs";
            this._tabs.SelectedIndex = 0;
            this._tabs.Size = new System.Drawing.Size(636, 442);
            this._tabs.TabIndex = 0;
            // 
            // _tpgServers
            // 
            this._tpgServers.Controls.Add(this._ctrlServers);
            this._tpgServers.Location = new System.Drawing.Point(4, 27);
            this._tpgServers.Name = "_tpgServers";
            this._tpgServers.Padding = new System.Windows.Forms.Padding(3);
            this._tpgServers.Size = new System.Drawing.Size(628, 411);
            this._tpgServers.TabIndex = 0;
            this._tpgServers.Text = "Servers";
            this._tpgServers.UseVisualStyleBackColor = true;
            // 
            // _ctrlServers
            // 
            this._ctrlServers.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrlServers.Location = new System.Drawing.Point(3, 3);
            this._ctrlServers.Name = "_ctrlServers";
            this._ctrlServers.Size = new System.Drawing.Size(622, 405);
            this._ctrlServers.TabIndex = 0;
            // 
            // _tpgOrgInfo
            // 
            this._tpgOrgInfo.Controls.Add(this._ctrlOrgInfo);
            this._tpgOrgInfo.Location = new System.Drawing.Point(4, 22);
            this._tpgOrgInfo.Name = "_tpgOrgInfo";
            this._tpgOrgInfo.Size = new System.Drawing.Size(192, 74);
            this._tpgOrgInfo.TabIndex = 4;
            this._tpgOrgInfo.Text = "Organization";
            this._tpgOrgInfo.UseVisualStyleBackColor = true;
            // 
            // _ctrlOrgInfo
            // 
            this._ctrlOrgInfo.AutoSize = true;
            this._ctrlOrgInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ctrlOrgInfo.Dirty = false;
            this._ctrlOrgInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrlOrgInfo.LabelFont = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold);
            this._ctrlOrgInfo.Location = new System.Drawing.Point(0, 0);
            this._ctrlOrgInfo.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._ctrlOrgInfo.Name = "_ctrlOrgInfo";
            this._ctrlOrgInfo.OrgCountry = null;
            this._ctrlOrgInfo.OrgState = null;
            this._ctrlOrgInfo.OrgType = null;
            this._ctrlOrgInfo.Size = new System.Drawing.Size(192, 74);
            this._ctrlOrgInfo.TabIndex = 0;
            // 
            // _tpgScanners
            // 
            this._tpgScanners.Controls.Add(this.tableLayoutPanel1);
            this._tpgScanners.Location = new System.Drawing.Point(4, 22);
            this._tpgScanners.Name = "_tpgScanners";
            this._tpgScanners.Padding = new System.Windows.Forms.Padding(3);
            this._tpgScanners.Size = new System.Drawing.Size(192, 74);
            this._tpgScanners.TabIndex = 1;
            this._tpgScanners.Text = "Scanners";
            this._tpgScanners.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this._cbUSB, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this._cbCOM, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this._cbSmartCard, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this._btnSmartCardCfg, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this._btnSerialCfg, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this._btnUsbCfg, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(186, 68);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _cbUSB
            // 
            this._cbUSB.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._cbUSB.AutoSize = true;
            this._cbUSB.Location = new System.Drawing.Point(-52, 70);
            this._cbUSB.Name = "_cbUSB";
            this._cbUSB.Size = new System.Drawing.Size(77, 22);
            this._cbUSB.TabIndex = 3;
            this._cbUSB.Text = "Enabled";
            this._cbUSB.UseVisualStyleBackColor = true;
            // 
            // _cbCOM
            // 
            this._cbCOM.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._cbCOM.AutoSize = true;
            this._cbCOM.Location = new System.Drawing.Point(66, 70);
            this._cbCOM.Name = "_cbCOM";
            this._cbCOM.Size = new System.Drawing.Size(77, 22);
            this._cbCOM.TabIndex = 4;
            this._cbCOM.Text = "Enabled";
            this._cbCOM.UseVisualStyleBackColor = true;
            // 
            // _cbSmartCard
            // 
            this._cbSmartCard.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._cbSmartCard.AutoSize = true;
            this._cbSmartCard.Location = new System.Drawing.Point(173, 70);
            this._cbSmartCard.Name = "_cbSmartCard";
            this._cbSmartCard.Size = new System.Drawing.Size(77, 22);
            this._cbSmartCard.TabIndex = 5;
            this._cbSmartCard.Text = "Enabled";
            this._cbSmartCard.UseVisualStyleBackColor = true;
            // 
            // _btnSmartCardCfg
            // 
            this._btnSmartCardCfg.AutoSize = true;
            this._btnSmartCardCfg.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._btnSmartCardCfg.Location = new System.Drawing.Point(168, -24);
            this._btnSmartCardCfg.LookAndFeel = Elledor.UIControls.Windows.Controls.LookAndFeel.Office2003;
            this._btnSmartCardCfg.MouseOutImage = global::Elledor.App.evacTRAX.Properties.Resources.ImgScanCfgOff;
            this._btnSmartCardCfg.MouseOverImage = global::Elledor.App.evacTRAX.Properties.Resources.ImgScanCfgOn;
            this._btnSmartCardCfg.Name = "_btnSmartCardCfg";
            this._btnSmartCardCfg.PreventNotifyDefaultChanges = true;
            this._btnSmartCardCfg.Size = new System.Drawing.Size(87, 88);
            this._btnSmartCardCfg.TabIndex = 9;
            this._btnSmartCardCfg.Text = "SmartCard";
            this._btnSmartCardCfg.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._btnSmartCardCfg.UseVisualStyleBackColor = true;
            // 
            // _btnSerialCfg
            // 
            this._btnSerialCfg.AutoSize = true;
            this._btnSerialCfg.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._btnSerialCfg.Location = new System.Drawing.Point(47, -24);
            this._btnSerialCfg.LookAndFeel = Elledor.UIControls.Windows.Controls.LookAndFeel.Office2003;
            this._btnSerialCfg.MouseOutImage = global::Elledor.App.evacTRAX.Properties.Resources.ImgScanCfgOff;
            this._btnSerialCfg.MouseOverImage = global::Elledor.App.evacTRAX.Properties.Resources.ImgScanCfgOn;
            this._btnSerialCfg.Name = "_btnSerialCfg";
            this._btnSerialCfg.PreventNotifyDefaultChanges = true;
            this._btnSerialCfg.Size = new System.Drawing.Size(115, 88);
            this._btnSerialCfg.TabIndex = 11;
            this._btnSerialCfg.Text = "Serial Scanners";
            this._btnSerialCfg.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._btnSerialCfg.UseVisualStyleBackColor = true;
            // 
            // _btnUsbCfg
            // 
            this._btnUsbCfg.AutoSize = true;
            this._btnUsbCfg.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._btnUsbCfg.Location = new System.Drawing.Point(-68, -24);
            this._btnUsbCfg.LookAndFeel = Elledor.UIControls.Windows.Controls.LookAndFeel.Office2003;
            this._btnUsbCfg.MouseOutImage = global::Elledor.App.evacTRAX.Properties.Resources.ImgScanCfgOff;
            this._btnUsbCfg.MouseOverImage = global::Elledor.App.evacTRAX.Properties.Resources.ImgScanCfgOn;
            this._btnUsbCfg.Name = "_btnUsbCfg";
            this._btnUsbCfg.PreventNotifyDefaultChanges = true;
            this._btnUsbCfg.Size = new System.Drawing.Size(109, 88);
            this._btnUsbCfg.TabIndex = 10;
            this._btnUsbCfg.Text = "USB Scanners";
            this._btnUsbCfg.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._btnUsbCfg.UseVisualStyleBackColor = true;
            // 
            // _tpgPrinters
            // 
            this._tpgPrinters.Controls.Add(this._ctrlPrintSettings);
            this._tpgPrinters.Controls.Add(this.outputTypeLayout);
            this._tpgPrinters.Location = new System.Drawing.Point(4, 27);
            this._tpgPrinters.Name = "_tpgPrinters";
            this._tpgPrinters.Padding = new System.Windows.Forms.Padding(3);
            this._tpgPrinters.Size = new System.Drawing.Size(628, 411);
            this._tpgPrinters.TabIndex = 3;
            this._tpgPrinters.Text = "Printing";
            this._tpgPrinters.UseVisualStyleBackColor = true;
            // 
            // _ctrlPrintSettings
            // 
            this._ctrlPrintSettings.AutoSize = true;
            this._ctrlPrintSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ctrlPrintSettings.Dirty = false;
            this._ctrlPrintSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this._ctrlPrintSettings.EnableConfigChooser = false;
            this._ctrlPrintSettings.EnablePrintingCheckbox = false;
            this._ctrlPrintSettings.EnableProjectSelection = false;
            this._ctrlPrintSettings.LabelFont = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold);
            this._ctrlPrintSettings.Location = new System.Drawing.Point(3, 35);
            this._ctrlPrintSettings.ManagedOptions = "";
            this._ctrlPrintSettings.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._ctrlPrintSettings.MaxCopies = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this._ctrlPrintSettings.Name = "_ctrlPrintSettings";
            this._ctrlPrintSettings.Size = new System.Drawing.Size(622, 121);
            this._ctrlPrintSettings.SupportFargoEncoding = false;
            this._ctrlPrintSettings.SupportIDCentre = false;
            this._ctrlPrintSettings.SupportSmartCardEncoding = false;
            this._ctrlPrintSettings.TabIndex = 0;
            this._ctrlPrintSettings.Text = "Print Settings";
            // 
            // outputTypeLayout
            // 
            this.outputTypeLayout.AutoSize = true;
            this.outputTypeLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.outputTypeLayout.ColumnCount = 2;
            this.outputTypeLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.outputTypeLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.outputTypeLayout.Controls.Add(this._lblOutputType, 0, 0);
            this.outputTypeLayout.Controls.Add(this._cboOutputType, 1, 0);
            this.outputTypeLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this.outputTypeLayout.Location = new System.Drawing.Point(3, 3);
            this.outputTypeLayout.Name = "outputTypeLayout";
            this.outputTypeLayout.RowCount = 1;
            this.outputTypeLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.outputTypeLayout.Size = new System.Drawing.Size(622, 32);
            this.outputTypeLayout.TabIndex = 3;
            // 
            // _lblOutputType
            // 
            this._lblOutputType.AutoSize = true;
            this._lblOutputType.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblOutputType.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblOutputType.Location = new System.Drawing.Point(3, 0);
            this._lblOutputType.Name = "_lblOutputType";
            this._lblOutputType.Size = new System.Drawing.Size(99, 32);
            this._lblOutputType.TabIndex = 2;
            this._lblOutputType.Text = "Output Type";
            this._lblOutputType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cboOutputType
            // 
            this._cboOutputType.Dock = System.Windows.Forms.DockStyle.Fill;
            this._cboOutputType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboOutputType.Location = new System.Drawing.Point(108, 3);
            this._cboOutputType.Name = "_cboOutputType";
            this._cboOutputType.Size = new System.Drawing.Size(511, 26);
            this._cboOutputType.TabIndex = 1;
            this._cboOutputType.SelectedIndexChanged += new System.EventHandler(this._cboOutputType_SelectedIndexChanged);
            // 
            // _tpgTime
            // 
            this._tpgTime.Controls.Add(this._ctrlTimeSettings);
            this._tpgTime.Location = new System.Drawing.Point(4, 22);
            this._tpgTime.Name = "_tpgTime";
            this._tpgTime.Size = new System.Drawing.Size(192, 74);
            this._tpgTime.TabIndex = 5;
            this._tpgTime.Text = "Time";
            this._tpgTime.UseVisualStyleBackColor = true;
            // 
            // _ctrlTimeSettings
            // 
            this._ctrlTimeSettings.AutoSize = true;
            this._ctrlTimeSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ctrlTimeSettings.ButtonSize = global::Elledor.App.evacTRAX.Properties.Settings.Default.ButtonSize;
            this._ctrlTimeSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ctrlTimeSettings.EnableServerServiceToggle = false;
            this._ctrlTimeSettings.EnableSyncMethods = false;
            this._ctrlTimeSettings.EnableTimeServiceCommands = false;
            this._ctrlTimeSettings.Location = new System.Drawing.Point(0, 0);
            this._ctrlTimeSettings.Name = "_ctrlTimeSettings";
            this._ctrlTimeSettings.Size = new System.Drawing.Size(192, 74);
            this._ctrlTimeSettings.TabIndex = 0;
            // 
            // OptionsForm
            // 
            this.AcceptButton = null;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = null;
            this.ClientSize = new System.Drawing.Size(646, 515);
            this.Controls.Add(this._pnlContent);
            this.Controls.Add(this._flowButtonLayout);
            this.Font = global::Elledor.App.evacTRAX.Properties.Settings.Default.ApplicationFont;
            this.HeaderImage = global::Elledor.App.evacTRAX.Properties.Resources.form_options;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "OptionsForm";
            this.ShowIcon = true;
            this.Text = "Options";
            this.Controls.SetChildIndex(this._flowButtonLayout, 0);
            this.Controls.SetChildIndex(this._pnlContent, 0);
            this._pnlContent.ResumeLayout(false);
            this._tabs.ResumeLayout(false);
            this._tpgServers.ResumeLayout(false);
            this._tpgOrgInfo.ResumeLayout(false);
            this._tpgOrgInfo.PerformLayout();
            this._tpgScanners.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this._tpgPrinters.ResumeLayout(false);
            this._tpgPrinters.PerformLayout();
            this.outputTypeLayout.ResumeLayout(false);
            this.outputTypeLayout.PerformLayout();
            this._tpgTime.ResumeLayout(false);
            this._tpgTime.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Component Fields

        /// <summary>
        /// This is checked for null in Dispose before it is disposed.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.FlowLayoutPanel _flowButtonLayout;
        private System.Windows.Forms.Panel _pnlContent;
        /// <summary>
        /// Pages are added as Servers, Organization, Scanners, Printing, Time; the OptionsTab casts
        /// in SelectedTab depend on this index order.
        /// </summary>
        private System.Windows.Forms.TabControl _tabs;
        private System.Windows.Forms.TabPage _tpgServers;
        private System.Windows.Forms.TabPage _tpgScanners;
        private System.Windows.Forms.TabPage _tpgPrinters;
        private System.Windows.Forms.TabPage _tpgOrgInfo;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Elledor.Common.BadgePrinting.PrintSettingsControl _ctrlPrintSettings;
        private Elledor.UIControls.Windows.Forms.OrgInfoControl _ctrlOrgInfo;
        private System.Windows.Forms.TabPage _tpgTime;
        private Elledor.Common.Time.Desktop.Ui.TimeSettingsControl _ctrlTimeSettings;
        /// <summary>
        /// The USB, serial and smart card boxes share one CheckedChanged handler that maps each box
        /// to a reader type by reference.
        /// </summary>
        private System.Windows.Forms.CheckBox _cbUSB;
        private System.Windows.Forms.CheckBox _cbSmartCard;
        /// <summary>
        /// This box controls the PCSerial reader and mirrors Program.Config.UseSerialReader.
        /// </summary>
        private System.Windows.Forms.CheckBox _cbCOM;
        /// <summary>
        /// The smart card button and box are hidden and left unwired when smart card support is
        /// off.
        /// </summary>
        private UIControls.Windows.Controls.HoverButton _btnSmartCardCfg;
        /// <summary>
        /// The configure buttons also check their reader's box, which starts that reader through
        /// _cb_CheckedChanged.
        /// </summary>
        private UIControls.Windows.Controls.HoverButton _btnUsbCfg;
        private UIControls.Windows.Controls.HoverButton _btnSerialCfg;

        /// <summary>
        /// This is the only tracked control that reports its state through DirtyStateChanged rather
        /// than the IsDirty and IsClean events.
        /// </summary>
        private Elledor.UIControls.Windows.Forms.CtrlServers _ctrlServers;

		private System.Windows.Forms.Label _lblOutputType;
		/// <summary>
		/// Holds TagOutputConfig items. The selection enables or disables print settings and is
		/// written to Program.Config.OutputConfig on Save.
		/// </summary>
		private System.Windows.Forms.ComboBox _cboOutputType;
		private System.Windows.Forms.TableLayoutPanel outputTypeLayout;
        #endregion

        #endregion Windows Designer Stuff
    }
}
