/*
 * Runs the main window of an evacuee tracking program: it starts, restores and ends an incident
 * through the incident info control, and keeps a list view of evacuees plus a dictionary keyed by
 * TraxID in step with the database. Scans, register and edit commands all go through EditEvacuee,
 * which opens the evacuee dialog and merges its changes back into the list. The scan handler is
 * attached while an incident is active, detached while an edit dialog is open and when the
 * incident ends. Server test, sync and external data requests go to a ServerManager, whose events
 * may come from another thread and are re-posted onto the UI thread before they touch controls.
 */
using Elledor.App.evacTRAX.Controls;
using Elledor.App.evacTRAX.Data;
using Elledor.App.evacTRAX.Properties;
using Elledor.App.evacTRAX.Scanning;
using Elledor.Common.BadgePrinting;
using Elledor.Common.Configuration;
using Elledor.Common.IDecode;
using Elledor.Common.ScanHandling;
using Elledor.Common.Startup;
using Elledor.Common.WebServices;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.DataAccess.Views.Incident;
using Elledor.UIControls.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace Elledor.App.evacTRAX.Forms
{
    internal sealed partial class MainForm : Form, IEvacueeScanDestination, IScanDestination
    {
        #region Private Fields

        /// <summary>
        /// A new GUID for each form instance, returned as ScanDestinationID, so every MainForm gets
        /// its own identity toward the scan handler.
        /// </summary>
        private readonly string _scanDestID = Guid.NewGuid().ToString(); // Unique ID for this scan destination form
        /// <summary>
        /// Backing value for IsAttached; only that property's setter writes it.
        /// </summary>
        private bool _hookedToScanner;
        /// <summary>
        /// Maps each TraxID to its row in _lvwEvac so that UpdateEvacueeList can refresh an
        /// existing row instead of adding a second one. It is cleared together with _lvwEvac.Items,
        /// both in LoadIncident and when an incident ends, so the two always hold the same
        /// evacuees.
        /// </summary>
        private Dictionary<int, EvacueeSummaryItem> _evacuees = new Dictionary<int, EvacueeSummaryItem>();
        /// <summary>
        /// Environment settings shared with the options, evacuee and badge dialogs: server name and
        /// address, scan handler, program path and license key. OptionsForm can change the server
        /// address, which is why OptionHandler compares it before and after the dialog.
        /// </summary>
        private EnvironmentConfig _envConfig;
        /// <summary>
        /// Performs the server test, data sync and external data download, and reports progress
        /// through the four events wired in the constructor.
        /// </summary>
        private ServerManager _serverMgr = new ServerManager();

        #endregion
        #region Public Properties

        public ServerManager ServerManager
        {
            get { return _serverMgr; }
        }

        #region IEvacueeScanDestination Members

        public bool IsAttached
        {
            get { return _hookedToScanner; }
            set { _hookedToScanner = value; }
        }

        #endregion
        #region IScanDestination Members

        public string ScanDestinationID
        {
            get { return _scanDestID; }
        }

        #endregion

        #endregion
        #region Constructors

        /// <summary>
        /// A null envConfig is replaced by a default EnvironmentConfig. InitializeComponent has to
        /// run before UpdatePrintText and the event wiring, because both of them use the
        /// designer-created controls.
        /// </summary>
        public MainForm(EnvironmentConfig envConfig)
        {
            _envConfig = envConfig ?? new EnvironmentConfig();
            // Static format that EvacueeInfo uses for generated IDs; it is set here, before any
            // evacuee can be created.
            Data.EvacueeInfo.GeneratedIDFormat = Settings.Default.GeneratedIDFormat;

            // -1 marks that no incident is loaded yet. LoadIncident or IncidentStarted replace it
            // with a real incident ID, and ending an incident sets it to int.MinValue.
            _envConfig.ScanHandler.CurrentIncidentID = -1;

            InitializeComponent();

            UpdatePrintText();
            Icon = Resources.ApplicationIcon;

            _serverMgr.Organization = Program.Config;
            // The XSD files for the server exchange are read from the "xml" folder under the
            // program path.
            _serverMgr.XsdRootPath = Path.Combine(_envConfig.ProgramPath, "xml");

            // ColumnClick casts ListViewItemSorter back to EvacueeSummaryComparer and changes it
            // in place, so the sorter has to stay this type.
            _lvwEvac.ListViewItemSorter = new EvacueeSummaryComparer();
            _lvwEvac.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);

            // The machine's MAC address serves as the device ID until an incident device record
            // supplies a code.
            _serverMgr.DeviceUID = ApplicationStartup.MacAddress;
            _ctrlIncidentInfo.Organization = Program.Config;

            _ctrlIncidentInfo.IncidentEnded += _ctrlIncidentInfo_IncidentEnded;
            _ctrlIncidentInfo.IncidentStarted += _ctrlIncidentInfo_IncidentStarted;
            _ctrlIncidentInfo.IncidentInfoChanged += _ctrlIncidentInfo_IncidentInfoChanged;
            // Register and Edit share one handler, which uses the sender to decide between a new
            // evacuee and the selected one.
            _btnUpdate.Click += EvacueeEditHandler;
            _btnRegister.Click += EvacueeEditHandler;
            _btnPrint.Click += PrintEvacueeHandler;
            // Send, Send to Server and Get External Data share StartContactServerThread. It syncs
            // only when the sender is the Send button or the Send menu item, and every other
            // sender fetches external data.
            _btnSend.Click += StartContactServerThread;
            _mitemHelpAbout.Click += ShowAboutForm;
            // The Start menu item clicks the control's own button, so both start and end go
            // through the control's IncidentStarted and IncidentEnded events. ToggleControls
            // switches this item's text between start and end.
            _mitemStart.Click += (sender, e) => _ctrlIncidentInfo.ClickButton();
            _mitemFileExit.Click += (sender, e) => Close();
            _mitemActionsGetConfig.Click += StartContactServerThread;
            _mitemRefresh.Click += LoadIncident;
            _mitemActionsEdit.Click += EvacueeEditHandler;
            _mitemRegister.Click += EvacueeEditHandler;
            _mitemEditOpts.Click += OptionHandler;
            _mitemEditTestServer.Click += TestServer;
            _mitemPrint.Click += PrintEvacueeHandler;
            _mitemSend.Click += StartContactServerThread;
            _statBar.ServerItemClick += ChangeServerHandler;
            _lvwEvac.SelectedIndexChanged += _lvwEvac_SelectedIndexChanged;
            _lvwEvac.ColumnClick += _lvwEvac_ColumnClick;
            // These four subscriptions are removed again in OnClosed.
            _serverMgr.ServerContactStarted += ServerContactStarted;
            _serverMgr.ServerContactFinished += ServerContactFinished;
            _serverMgr.ServerManagerUpdate += ServerManagerUpdate;
            _serverMgr.ServerManagerError += ServerManagerError;
            FormClosing += MainForm_FormClosing;
        }

        /// <summary>
        /// Public way to reload the open incident from the database; it does the same work as
        /// Refresh Display.
        /// </summary>
        public void LoadIncident()
        {
            LoadIncident(this, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// The server is tested once the window is visible, so the result shows up in the status
        /// bar of a form already on screen.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            TestServer(this, EventArgs.Empty);
        }

        /// <summary>
        /// For a Registered or Trial ID parser, the about text shows the parser's live registration
        /// key. Otherwise it shows the key from the license when that key is non-empty, and "None"
        /// when it is not.
        /// </summary>
        private void ShowAboutForm(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder("Version ");
            sb.AppendLine(Application.ProductVersion);
            sb.Append("Key: ");
            sb.AppendLine(_envConfig.LicenseKey);
            IDecodeLicenseStatus idpLicenseStatus = IDecodeManager.Instance.LicenseStatus;
            sb.Append("ID Parser Status: ");
            sb.AppendLine(idpLicenseStatus.ToString());
            sb.Append("ID Parser Key: ");
            if (idpLicenseStatus == IDecodeLicenseStatus.Registered || idpLicenseStatus == IDecodeLicenseStatus.Trial)
            {
                sb.Append(IDecodeManager.Instance.RegistrationKey);
            }
            else if (!string.IsNullOrEmpty(IDecodeManager.RegistrationKeyFromLicense))
            {
                sb.Append(IDecodeManager.RegistrationKeyFromLicense);
            }
            else
            {
                sb.Append("None");
            }

            // A SplashForm carrying the version text serves as the about box, centred on this form
            // and disposed once the modal dialog closes.
            using (SplashForm sf = new SplashForm(0, true, sb.ToString()))
            {
                sf.Font = Settings.Default.SplashFont;
                sf.MessageColor = Settings.Default.SplashFontColor;
                sf.BackgroundImage = Resources.SplashImage;
                sf.MessageBoxPlacement = Settings.Default.SplashConfig;
                sf.StartPosition = FormStartPosition.CenterParent;
                sf.ShowDialog(this);
            }
        }

        /// <summary>
        /// After the base close, badge print settings are cleaned up and the scanner is detached
        /// and stopped. The ServerManager subscriptions are then removed so no later event can post
        /// work to this closed form.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            PrintSettingsControl.CleanUp();

            _envConfig.ScanHandler.Detach(this);
            EvacueeScanHandler.StopScanHandler(_envConfig.ScanHandler);

            _serverMgr.ServerContactStarted -= ServerContactStarted;
            _serverMgr.ServerContactFinished -= ServerContactFinished;
            _serverMgr.ServerManagerUpdate -= ServerManagerUpdate;
            _serverMgr.ServerManagerError -= ServerManagerError;
        }

        /// <summary>
        /// Only an exactly empty address counts as no server: the status bar then shows
        /// NoneSelected and no contact is made. Otherwise the result of the test arrives later
        /// through ServerContactFinished.
        /// </summary>
        private void TestServer(object sender, EventArgs e)
        {
            if (_envConfig.ServerAddress == string.Empty)
            {
                _statBar.SetServerMessage(null, ETStatusBar.ServerStatus.NoneSelected);
                return;
            }

            _serverMgr.TestServer(_envConfig.ServerName, _envConfig.ServerAddress);
        }

        /// <summary>
        /// Turns off every control that could start another server contact or change the server
        /// settings. It is called with false when a contact starts and with true when it finishes.
        /// </summary>
        private void ToggleServerEditControls(bool enabled)
        {
            _statBar.EnableServerItem(enabled);
            _btnSend.Enabled = enabled;
            _mitemSend.Enabled = enabled;
            _mitemEditTestServer.Enabled = enabled;
            _mitemEditOpts.Enabled = enabled;
            _mitemActionsGetConfig.Enabled = enabled;
        }

        private void ServerContactStarted(ServerManager sender, ServerContactStatusEventArgs e)
        {
            // Always posted with BeginInvoke, even on the UI thread, so the toggle runs later on
            // the UI thread.
            BeginInvoke(new Action<bool>(ToggleServerEditControls), false);
        }

        /// <summary>
        /// When called from another thread it re-posts itself through BeginInvoke and returns.
        /// Program.Config is reloaded after each finished contact, whether or not the server was
        /// reached.
        /// </summary>
        private void ServerContactFinished(ServerManager sender, ServerContactStatusEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ServerManagerEventHandler<ServerContactStatusEventArgs>(ServerContactFinished), sender, e);
                return;
            }

            Program.Config.Load();

            ToggleServerEditControls(true);

            // If the server was actually contacted, the status shows Online or Offline. Otherwise
            // only the server name is shown.
            if (e.AttemptedContact)
            {
                _statBar.SetServerMessage(e.Name, e.IsServerOnline ? ETStatusBar.ServerStatus.Online : ETStatusBar.ServerStatus.Offline);
            }
            else
            {
                _statBar.SetServerMessage(e.Name);
            }
        }

        /// <summary>
        /// Re-posted to the UI thread if needed. Each state maps to one status bar text, several of
        /// them formatted with the server name, and unknown states clear the text. The color is
        /// reset to black on every update.
        /// </summary>
        private void ServerManagerUpdate(ServerManager sender, ManagerUpdateEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ServerManagerEventHandler<ManagerUpdateEventArgs>(ServerManagerUpdate), sender, e);
                return;
            }

            _statBar.ServerMessageColor = Color.Black;
            switch (e.State)
            {
                case ManagerUpdateState.SendPrep:
                    _statBar.ServerMessage = string.Format(Resources.MsgServerSendPrep, e.ServerName);
                    break;

                case ManagerUpdateState.Send:
                    _statBar.ServerMessage = string.Format(Resources.MsgServerSend, e.ServerName);
                    break;

                case ManagerUpdateState.SendMark:
                    _statBar.ServerMessage = Resources.MsgServerSendMark;
                    break;

                case ManagerUpdateState.Receive:
                    _statBar.ServerMessage = string.Format(Resources.MsgServerReceive, e.ServerName);
                    break;

                case ManagerUpdateState.ReceiveMerge:
                    _statBar.ServerMessage = Resources.MsgServerReceiveMerge;
                    break;

                case ManagerUpdateState.ExternalData:
                    _statBar.ServerMessage = string.Format(Resources.MsgServerExternalData, e.ServerName);
                    break;

                case ManagerUpdateState.ExternalDataMerge:
                    _statBar.ServerMessage = Resources.MsgServerExternalDataMerge;
                    break;

                case ManagerUpdateState.Test:
                    _statBar.ServerMessage = string.Format(Resources.MsgServerTest, e.ServerName);
                    break;

                default:
                    _statBar.ServerMessage = string.Empty;
                    break;
            }
        }

        private void ServerManagerError(ServerManager sender, ManagerErrorEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ServerManagerEventHandler<ManagerErrorEventArgs>(ServerManagerError), sender, e);
                return;
            }

            // A timeout is recognised only when it is the inner exception. A null inner exception,
            // or any other kind, falls through to the general error form with the outer message.
            Exception ex = e.Error.InnerException;

            if (ex is WebException && ((WebException)ex).Status == WebExceptionStatus.Timeout)
            {
                MessageForm.ShowMessage(this, string.Format(Resources.MsgServerTimedOut, _envConfig.ServerName), Resources.CapServerTimedOut,
                    MessageBoxIcon.Exclamation);
                return;
            }

            ErrorForm.ShowError(this, e.Error.Message, e.Error);
        }

        /// <summary>
        /// Builds "Product - Incident" and appends " - External" only when the external incident ID
        /// is positive. An incident ID below 1 shows NoIncidentName instead. The capacity adds 6
        /// for the two three-character separators, e.g. "evac" + "Flood" + "" + 6 = 15. Both names
        /// are read for that capacity before the ID checks run.
        /// </summary>
        private void UpdateTitle(IIncidentData data)
        {
            StringBuilder sbTitle = new StringBuilder(ProductName.Length + data.Incident.Name.Length + data.ExternalIncident.Name.Length + 6);
            sbTitle.Append(ProductName);
            sbTitle.Append(" - ");

            if (data.Incident.ID < 1)
            {
                sbTitle.Append(Resources.NoIncidentName);
            }
            else
            {
                sbTitle.Append(data.Incident.Name);
                if (data.ExternalIncident.ID > 0)
                {
                    sbTitle.Append(" - ");
                    sbTitle.Append(data.ExternalIncident.Name);
                }
            }

            Text = sbTitle.ToString();
        }

        /// <summary>
        /// Enables the list and the register commands while an incident is active. Edit and Print
        /// are not set here; they follow the list selection in _lvwEvac_SelectedIndexChanged.
        /// </summary>
        private void ToggleControls(bool enabled)
        {
            _lvwEvac.Enabled = enabled;
            _btnRegister.Enabled = enabled;
            _mitemRegister.Enabled = enabled;

            _mitemStart.Text = enabled ? Resources.LblEndIncident : Resources.LblStartIncident;
        }

        #region Control Events

        private void _ctrlIncidentInfo_IncidentInfoChanged(object sender, IncidentEventArgs e)
        {
            // The incident row is written only when the old and new Incident values compare
            // unequal. If the write fails, Cancel is set and the assignment and device steps below
            // are skipped.
            if (e.OldValues.Incident != e.NewValues.Incident)
            {
                try
                {
                    IncidentTable tab = new IncidentTable();
                    tab.UpdateIncident(e.NewValues.Incident.ID, e.NewValues.Incident.Name, e.NewValues.Incident.Code);
                    UpdateTitle(e.NewValues);
                }
                catch (Exception ex)
                {
                    ErrorForm.ShowError(this, Resources.ErrIncidentNotUpdated, ex);
                    e.Cancel = true;
                    return;
                }
            }

            // If there is neither an external incident nor an assignment, the previous assignment
            // is carried over into the new values.
            if (e.NewValues.ExternalIncident.ID < 1 && e.NewValues.IncidentAssignment.ID < 1)
            {
                e.NewValues.IncidentAssignment.Set(e.OldValues.IncidentAssignment);
            }

            if (!e.NewValues.IncidentAssignment.IsEmpty)
            {
                SaveDefaultAssignment(e.NewValues.IncidentAssignment.Name);
            }

            // A non-empty device whose code differs from the current one becomes the device ID
            // that ServerManager sends.
            if (!e.NewValues.Device.IsEmpty && e.NewValues.Device.Code != _serverMgr.DeviceUID)
            {
                _serverMgr.DeviceUID = e.NewValues.Device.Code;
            }
        }

        /// <summary>
        /// The user is asked to confirm, and No cancels the end. On Yes the incident is closed in
        /// the database first, and a failure there is shown, traced and cancelled, leaving the
        /// list, the scanner and the title unchanged.
        /// </summary>
        private void _ctrlIncidentInfo_IncidentEnded(object sender, IncidentEventArgs e)
        {
            DialogResult result = MessageForm.Show(this, Resources.MsgVerifyEndIncident, Resources.CapVerifyEndIncident,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                try
                {
                    IncidentTable.EndIncident(_ctrlIncidentInfo.Incident.ID);
                }
                catch (Exception ex)
                {
                    ErrorForm.ShowError(this, Resources.ErrIncidentNotEnded, ex);
                    Trace.WriteLine(string.Format("{0}: {1} - {2}", DateTime.Now, Resources.ErrIncidentNotEnded, ex));
                    e.Cancel = true;
                    return;
                }

                if (_lvwEvac.SelectedItems.Count > 0)
                {
                    // Clearing the selection first raises SelectedIndexChanged, which disables
                    // Edit and Print before the rows go away.
                    _lvwEvac.SelectedItems.Clear();
                }

                _evacuees.Clear();
                _lvwEvac.Items.Clear();

                // int.MinValue marks an ended incident, apart from the -1 used at startup;
                // FormClosing treats both as no incident.
                _envConfig.ScanHandler.CurrentIncidentID = int.MinValue;

                _serverMgr.DeviceUID = ApplicationStartup.MacAddress;

                // Detached so that scans are no longer handled once there is no incident.
                _envConfig.ScanHandler.Detach(this);

                UpdateTitle(e.NewValues);
                ToggleControls(false);
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Inside one transaction it inserts the incident row and its device row. When there is no
        /// external incident, it also finds or creates the default assignment and links it to the
        /// incident. On any exception it rolls back, shows the error and cancels. The finally block
        /// disposes the transaction and returns the connection in every case.
        /// </summary>
        private void _ctrlIncidentInfo_IncidentStarted(object sender, IncidentEventArgs e)
        {
            ConnectionFactory factory = null;
            DbConnection conn = null;
            DbTransaction tran = null;

            try
            {
                factory = new ConnectionFactory("Incident");
                conn = factory.Open();
                tran = conn.BeginTransaction();

                IncidentTable tabIncident = new IncidentTable();
                tabIncident.Transaction = tran;

                IncidentDeviceTable tabDevice = new IncidentDeviceTable();
                tabDevice.Transaction = tran;

                Elledor.DataAccess.Model.Incident.Incident newInc = tabIncident.AddNewRow();
                // LoadIncident looks only for open incidents with application code "E", so this
                // value has to match that filter.
                newInc.ApplicationCode = "E";
                if (e.NewValues.ExternalIncident.ID > 0)
                {
                    newInc.ExternalIncidentID = e.NewValues.ExternalIncident.ID;
                }
                newInc.InProgress = true;
                newInc.Name = e.NewValues.Incident.Name;
                newInc.OrgTraxID = Program.Config.OrgID;
                newInc.RunNumber = e.NewValues.Incident.Code;
                newInc.StartDate = DateTime.UtcNow;
                newInc.TypeID = 0;
                // The device row and the assignment link both read newInc.IncidentID after this
                // Update.
                tabIncident.Update();

                IncidentDevice devInc = tabDevice.AddNewRow();
                devInc.DeviceName = Environment.MachineName;
                devInc.DeviceUID = ApplicationStartup.MacAddress;
                devInc.IncidentID = newInc.IncidentID;
                tabDevice.Update();

                // Only an incident without an external incident gets the default assignment here.
                if (newInc.ExternalIncidentID < 1)
                {
                    TraxAssignment ta;

                    TraxAssignmentTable tabAssign = new TraxAssignmentTable();
                    tabAssign.Transaction = tran;
                    // Looks up the assignment by Settings.Default.DefaultAssignment. If none
                    // exists, a Trax row of the Assignment type is inserted first, because the new
                    // assignment needs its TraxID.
                    tabAssign.FillByDescription(Settings.Default.DefaultAssignment, null);

                    if (tabAssign.DataTable.Rows.Count > 0)
                    {
                        ta = tabAssign[0];
                    }
                    else
                    {
                        TraxTable tabTrax = new TraxTable();
                        tabTrax.Transaction = tran;
                        Trax trax = tabTrax.AddNewRow();
                        trax.ReferenceTraxTypeID = (int)TraxType.Assignment;
                        tabTrax.Update();

                        ta = tabAssign.AddNewRow();
                        ta.Description = Settings.Default.DefaultAssignment;
                        ta.IdentityCode = Settings.Default.DefaultAssignment;
                        ta.Level = 1;
                        ta.TraxID = trax.TraxID;
                        tabAssign.Update();
                    }

                    IncidentAssignment incAssign;
                    IncidentAssignmentTable tabIncAssign = new IncidentAssignmentTable();
                    tabIncAssign.Transaction = tran;
                    // If a link between this incident and this assignment already exists it is
                    // reused; otherwise one row is inserted, so the pair is never stored twice.
                    tabIncAssign.FillByUniqueID(newInc.IncidentID, ta.TraxID);
                    if (tabIncAssign.DataTable.Rows.Count > 0)
                    {
                        incAssign = tabIncAssign[0];
                    }
                    else
                    {
                        incAssign = tabIncAssign.AddNewRow();
                        incAssign.AssignmentTraxID = ta.TraxID;
                        incAssign.IncidentID = newInc.IncidentID;
                        tabIncAssign.Update();
                    }

                    e.NewValues.IncidentAssignment.ID = incAssign.IncidentAssignmentID;
                    e.NewValues.IncidentAssignment.Name = ta.Description;
                }

                // The database IDs are written back into e.NewValues so that the control and the
                // later steps see the stored incident, device and assignment.
                e.NewValues.Incident.ID = newInc.IncidentID;
                e.NewValues.Device.ID = devInc.IncidentDeviceID;
                e.NewValues.Device.Name = devInc.DeviceName;
                e.NewValues.Device.Code = devInc.DeviceUID;
                _serverMgr.DeviceUID = e.NewValues.Device.Code;
                _envConfig.ScanHandler.CurrentIncidentID = e.NewValues.Incident.ID;

                tran.Commit();
            }
            catch (Exception ex)
            {
                if (tran != null)
                {
                    tran.Rollback();
                }
                ErrorForm.ShowError(this, Resources.ErrIncidentNotStarted, ex);
                e.Cancel = true;
                return;
            }
            finally
            {
                if (tran != null)
                {
                    tran.Dispose();
                }

                if (conn != null)
                {
                    // conn is non-null only after factory.Open succeeded, so factory is also set
                    // whenever this runs.
                    factory.ReturnConnection(conn);
                }

                factory = null;
            }

            // These steps run only after a successful commit, because the catch block returns.
            // They save the default assignment, attach the scanner, and update the title and
            // controls.
            SaveDefaultAssignment(e.NewValues.IncidentAssignment.Name);
            _envConfig.ScanHandler.Attach(this);
            UpdateTitle(e.NewValues);
            ToggleControls(true);
        }

        /// <summary>
        /// Saves only a non-empty name that differs from the current default. The in-memory
        /// DefaultAssignmentName is set before Save is called, so it keeps the new value even when
        /// Save fails and the error is shown and traced.
        /// </summary>
        private void SaveDefaultAssignment(string assignmentName)
        {
            if (!string.IsNullOrEmpty(assignmentName) && assignmentName != Program.Config.DefaultAssignmentName)
            {
                Program.Config.DefaultAssignmentName = assignmentName;
                try
                {
                    Program.Config.Save();
                }
                catch (Exception ex)
                {
                    ErrorForm.ShowError(this, "The new default incident assignment could not be saved to the database.", ex);

                    StringBuilder tmpSb = new StringBuilder();
                    tmpSb.Append(DateTime.Now);
                    tmpSb.AppendLine(": Error persisting a change in the default incident assignment to the database.");
                    tmpSb.Append("    Assignment Name = '");
                    tmpSb.AppendLine(assignmentName);
                    tmpSb.Append("    Exception = ");
                    tmpSb.Append(ex);
                    tmpSb.AppendLine();
                    Trace.WriteLine(tmpSb.ToString());
                }
            }
        }

        private void _lvwEvac_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            EvacueeSummaryComparer comp = (EvacueeSummaryComparer)_lvwEvac.ListViewItemSorter;
            // The column index is cast directly to EvacueeSummaryComparerColumn, so that enum's
            // order must match the designer's column order: Last Name, First Name, Location, ID,
            // Class.
            EvacueeSummaryComparerColumn col = (EvacueeSummaryComparerColumn)e.Column;

            // Clicking the sorted column again reverses the direction. A different column keeps
            // the current direction, e.g. descending by Location followed by a click on ID gives
            // descending by ID.
            if (comp.Column == col)
            {
                comp.IsAscending = !comp.IsAscending;
            }
            else
            {
                comp.Column = col;
            }
            _lvwEvac.Sort();
        }

        private void OptionHandler(object sender, EventArgs e)
        {
            string savedServerAddress = _envConfig.ServerAddress;

            string tmpDeviceUID;
            // An empty device code falls back to the machine's MAC address.
            if (_ctrlIncidentInfo.Device.Code == string.Empty)
            {
                tmpDeviceUID = ApplicationStartup.MacAddress;
            }
            else
            {
                tmpDeviceUID = _ctrlIncidentInfo.Device.Code;
            }

            // The first argument is true when no incident is loaded (ID below 1). With the status
            // bar as sender, the dialog opens on the Scanner tab.
            using (OptionsForm frm = new OptionsForm(_ctrlIncidentInfo.Incident.ID < 1, tmpDeviceUID, _envConfig))
            {
                if (sender == _statBar)
                {
                    frm.SelectedTab = OptionsTab.Scanner;
                }

                frm.ShowDialog(this);
            }

            // The output type may have changed in the dialog, so the print labels are refreshed;
            // the server is retested only if its address changed.
            UpdatePrintText();

            // Check server address for changes
            if (savedServerAddress != _envConfig.ServerAddress)
            {
                TestServer(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The SmartCard output type gets the encode labels on both the button and the menu item;
        /// every other output type gets the print labels.
        /// </summary>
        private void UpdatePrintText()
        {
            var type = Program.Config.OutputConfig.OutputType;

            if (type == TagOutputType.SmartCard)
            {
                _btnPrint.Text = Resources.LblEncodeButton;
                _mitemPrint.Text = Resources.LblEncodeMenu;
            }
            else
            {
                _btnPrint.Text = Resources.LblPrintButton;
                _mitemPrint.Text = Resources.LblPrintMenu;
            }
        }

        private void PrintEvacueeHandler(object sender, EventArgs e)
        {
            // Nothing happens without a selected row.
            if (_lvwEvac.SelectedIndices.Count < 1)
            {
                return;
            }

            try
            {
                // The reader is stopped while the badge dialog is open so that no scans arrive.
                // The finally block restarts it even if the dialog throws. The selected row's Tag
                // is passed as the evacuee's ID.
                if (_envConfig.ScanHandler != null && _envConfig.ScanHandler.ReaderManager != null)
                {
                    _envConfig.ScanHandler.ReaderManager.ReaderStop();
                }

                using (PrintBadgeForm pbfDlg = new PrintBadgeForm(_ctrlIncidentInfo.Incident.ID, (int)_lvwEvac.SelectedItems[0].Tag, _envConfig))
                {
                    pbfDlg.IncidentName = _ctrlIncidentInfo.Incident.Name;
                    pbfDlg.ShowDialog(this);
                }
            }
            finally
            {
                if (_envConfig.ScanHandler != null && _envConfig.ScanHandler.ReaderManager != null)
                {
                    _envConfig.ScanHandler.ReaderManager.ReaderStart();
                }
            }
        }

        private void _lvwEvac_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Edit and Print follow the selection. The list allows at most one selected row, so
            // "selected" means exactly one.
            bool selected = _lvwEvac.SelectedIndices.Count > 0;
            _mitemActionsEdit.Enabled = selected;
            _mitemPrint.Enabled = selected;
            _btnUpdate.Enabled = selected;
            _btnPrint.Enabled = _mitemPrint.Enabled;
        }

        /// <summary>
        /// Reads the first open incident with code "E" and rebuilds the control, device ID,
        /// assignment, evacuee list and scanner attachment from it. The transaction is only used
        /// for reading, is never committed, and is disposed in finally. The title is updated from
        /// the control on every path.
        /// </summary>
        private void LoadIncident(object sender, EventArgs e)
        {
            ConnectionFactory factory = new ConnectionFactory("Incident");
            DbConnection conn = factory.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                /* Load open incidents for the evac app.
                 * A list of evac open incidents will be returned even if there are no open incidents. */
                IncidentTable tabIncident = new IncidentTable();
                tabIncident.Transaction = tran;
                tabIncident.FillWithOpenIncidents(null, null, false, new string[] { "E" });

                // When there is no incident to be restarted just update the title
                if (tabIncident.DataTable.Rows.Count < 1)
                {
                    // With no open incident the control is cleared and the device ID falls back to
                    // the MAC address.
                    _ctrlIncidentInfo.UpdateIncident(null, null, null);
                    _serverMgr.DeviceUID = ApplicationStartup.MacAddress;
                }
                else
                {
                    Incident incident = tabIncident[0];
                    Incident extIncident = null;
                    IncidentDevice device = null;

                    // The external incident is resolved only when its ID is positive and the row
                    // exists; otherwise extIncident stays null.
                    if (incident.ExternalIncidentID > 0)
                    {
                        IncidentTable extTab = new IncidentTable();
                        extTab.Transaction = tran;
                        extTab.FillByPk(incident.ExternalIncidentID);
                        if (extTab.DataTable.Rows.Count > 0)
                        {
                            extIncident = extTab[0];
                        }
                    }

                    IncidentDeviceTable tabDevice = new IncidentDeviceTable();
                    tabDevice.Transaction = tran;
                    tabDevice.FillByIncidentID(incident.IncidentID);

                    // The device row for this machine's MAC address is preferred. Otherwise the
                    // first device of the incident is used, and with no devices device stays null.
                    IncidentDevice[] arrDevices = tabDevice.SelectByDeviceUid(ApplicationStartup.MacAddress);
                    if (arrDevices.Length > 0)
                    {
                        device = arrDevices[0];
                    }
                    else if (tabDevice.DataTable.Rows.Count > 0)
                    {
                        device = tabDevice[0];
                    }

                    _ctrlIncidentInfo.UpdateIncident(incident, extIncident, device);
                    _envConfig.ScanHandler.CurrentIncidentID = incident.IncidentID;

                    if (device != null)
                    {
                        _serverMgr.DeviceUID = device.DeviceUID;
                    }

                    IncidentAssignmentByNameView incAssignView = new IncidentAssignmentByNameView();
                    incAssignView.Transaction = tran;
                    // With an external incident present, the assignment is looked up under that
                    // incident, not under the local one.
                    if (extIncident != null)
                    {
                        incAssignView.Fill(extIncident.IncidentID, Program.Config.DefaultAssignmentName);
                    }
                    else
                    {
                        incAssignView.Fill(incident.IncidentID, Program.Config.DefaultAssignmentName);
                    }

                    IncidentAssignment incAssign;
                    // If no assignment with the default name is found, the control keeps whatever
                    // assignment it already had.
                    if (incAssignView.DataTable.Rows.Count > 0)
                    {
                        incAssign = incAssignView[0];
                        _ctrlIncidentInfo.IncidentAssignment.ID = incAssign.IncidentAssignmentID;
                        _ctrlIncidentInfo.IncidentAssignment.Name = Program.Config.DefaultAssignmentName;
                    }

                    ToggleControls(true);

                    IncidentVictimSummary vicSum = new IncidentVictimSummary();
                    vicSum.Transaction = tran;
                    vicSum.Fill(incident.IncidentID);

                    // Maps patient class codes to named entries and is used below to turn each
                    // row's class code into a display name.
                    IDictionary<string, NamedID> classNames = NamedID.GetPatientClasses(tran);

                    _ctrlIncidentInfo.Par = vicSum.DataTable.Rows.Count;

                    // BeginUpdate and EndUpdate hold off redrawing during the bulk add. The list
                    // and the dictionary are cleared together so they start out identical.
                    _lvwEvac.BeginUpdate();
                    _lvwEvac.Items.Clear();
                    _evacuees.Clear();

                    // Initialize list with retrieved records
                    for (int i = 0; i < vicSum.DataTable.Rows.Count; i++)
                    {
                        EvacueeSummaryItem esi = new EvacueeSummaryItem();
                        IncidentVictimSummaryRow vicRow = vicSum[i];

                        esi.FirstName = vicRow.FirstName;
                        esi.LastName = vicRow.LastName;
                        esi.Location = vicRow.Location;
                        esi.TraxID = vicRow.TraxID;
                        esi.IdentityCode = vicRow.IdentityCode;
                        // A class code missing from the lookup shows as an empty Class column.
                        if (classNames.ContainsKey(vicRow.Class))
                        {
                            esi.Class = classNames[vicRow.Class].Name;
                        }
                        else
                        {
                            esi.Class = string.Empty;
                        }

                        _lvwEvac.Items.Add(esi);
                        // Dictionary.Add throws if two summary rows share a TraxID; the exception
                        // leaves through the finally block.
                        _evacuees.Add(esi.TraxID, esi);
                    }

                    _lvwEvac.EndUpdate();

                    UIHelper.AutoResizeListViewColumns(_lvwEvac);
                    _lvwEvac.Sort();

                    // The scanner is attached only when an open incident was found.
                    _envConfig.ScanHandler.Attach(this);
                }
            }
            finally
            {
                tran.Dispose();
                factory.ReturnConnection(conn);
            }

            // The incident info control itself serves as the IIncidentData for the title.
            UpdateTitle(_ctrlIncidentInfo);
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Startup (-1) and ended (int.MinValue) both close without asking, while any ID of 0
            // or more asks first, and No keeps the form open.
            if (_ctrlIncidentInfo.Incident.ID < 0)
            {
                return;
            }

            DialogResult result = MessageForm.Show(this,
                string.Format(Resources.MsgOnCloseIncidentStarted, Environment.NewLine), Resources.CapOnCloseIncidentStarted,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            e.Cancel = result == DialogResult.No;
        }

        private void EvacueeEditHandler(object sender, EventArgs e)
        {
            // Register always creates a new evacuee (traxID -1, no scanned data). Edit uses the
            // selected row's Tag and does nothing without a selection.
            if (sender == _btnRegister || sender == _mitemRegister)
            {
                EditEvacuee(-1, null);
                return;
            }

            if (_lvwEvac.SelectedItems.Count > 0)
            {
                EditEvacuee((int)_lvwEvac.SelectedItems[0].Tag, null);
            }
        }

        #endregion
        #region List View Updates

        /// <summary>
        /// Each change with a known TraxID updates its existing row in place, and an unknown TraxID
        /// gets a new row in both the list and the dictionary. Par becomes the total row count. No
        /// sorting happens here; EditEvacuee sorts afterwards.
        /// </summary>
        private void UpdateEvacueeList(EvacueeInfo[] changes)
        {
            _lvwEvac.BeginUpdate();

            foreach (EvacueeInfo info in changes)
            {
                if (_evacuees.ContainsKey(info.TraxID))
                {
                    _evacuees[info.TraxID].Set(info);
                }
                else
                {
                    _evacuees[info.TraxID] = new EvacueeSummaryItem(info);
                    _lvwEvac.Items.Add(_evacuees[info.TraxID]);
                }
            }

            _lvwEvac.EndUpdate();

            _ctrlIncidentInfo.Par = _lvwEvac.Items.Count;

            UIHelper.AutoResizeListViewColumns(_lvwEvac);
        }

        #endregion
        #region Scanning

        #region IEvacueeScanDestination Implementation

        /// <summary>
        /// Lets EditEvacuee re-post itself to the UI thread through BeginInvoke.
        /// </summary>
        private delegate void EditEvacueeDelegate(int traxID, EvacueeInfo evacuee);

        /// <summary>
        /// The scan handler may call this from another thread. Errors are re-posted to the UI
        /// thread, traced when an exception is present, and shown. A successful scan goes to
        /// EditEvacuee, which does its own marshalling.
        /// </summary>
        public void EvacueeScanned(object sender, EvacueeScannedEventArgs e)
        {
            if (e.IsError)
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action<object, EvacueeScannedEventArgs>(EvacueeScanned), sender, e);
                    return;
                }

                if (e.Error != null)
                {
                    Trace.WriteLine(string.Format("{0}: Barcode parsing error - {1}", DateTime.Now, e.Error));
                }

                MessageForm.ShowMessage(this, e.ErrorMessage, e.ErrorCaption, MessageBoxIcon.Exclamation);
                return;
            }

            EditEvacuee(e.Evacuee.TraxID, e.Evacuee);
        }

        /// <summary>
        /// Runs on the UI thread, re-posting itself if needed. The scanner is detached while the
        /// modal evacuee dialog is open so that a scan cannot start a second edit, and it is
        /// reattached at the end. Changes, the print flag and the parent evacuee are taken only
        /// when the dialog returns OK.
        /// </summary>
        private void EditEvacuee(int traxID, EvacueeInfo evacuee)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EditEvacueeDelegate(EditEvacuee), traxID, evacuee);
                return;
            }

            _envConfig.ScanHandler.Detach(this);

            EvacueeInfo[] changes = null;
            EvacueeInfo parent = null;
            bool alsoPrint = false;
            using (EvacueeForm ef = new EvacueeForm(
                _ctrlIncidentInfo.Incident.ID,
                _ctrlIncidentInfo.Device.ID,
                _ctrlIncidentInfo.ExternalIncident.ID,
                _ctrlIncidentInfo.IncidentAssignment.ID,
                traxID, evacuee,
                _envConfig.ScanHandler))
            {
                if (ef.ShowDialog(this) == DialogResult.OK)
                {
                    changes = ef.Changes;
                    alsoPrint = ef.PrintWhenComplete;
                    parent = ef.ParentEvacuee;
                }
            }

            if (changes != null && changes.Length > 0)
            {
                UpdateEvacueeList(changes);
            }

            // A badge is printed only when the dialog asked for it and returned a parent evacuee.
            // The reader is stopped during printing and restarted in finally, as in
            // PrintEvacueeHandler.
            if (alsoPrint && parent != null)
            {
                try
                {
                    if (_envConfig.ScanHandler != null && _envConfig.ScanHandler.ReaderManager != null)
                    {
                        _envConfig.ScanHandler.ReaderManager.ReaderStop();
                    }

                    using (PrintBadgeForm pbfDlg = new PrintBadgeForm(_envConfig)
                        {
                            Evacuee = parent,
                            IncidentID = _ctrlIncidentInfo.Incident.ID,
                            IncidentName = _ctrlIncidentInfo.Incident.Name
                        })
                    {
                        pbfDlg.SelectAll();
                        pbfDlg.ShowDialog(this);
                    }
                }
                finally
                {
                    if (_envConfig.ScanHandler != null && _envConfig.ScanHandler.ReaderManager != null)
                    {
                        _envConfig.ScanHandler.ReaderManager.ReaderStart();
                    }
                }
            }

            // The list is sorted again because UpdateEvacueeList appends rows without sorting.
            _lvwEvac.Sort();
            _envConfig.ScanHandler.Attach(this);
        }

        #endregion

        #endregion
        #region Sever Interaction Routines

        private void ChangeServerHandler(object sender, EventArgs e)
        {
            Server newServer = null;

            string tmpDeviceUID;
            // An empty device code falls back to the MAC address, as in OptionHandler.
            if (_ctrlIncidentInfo.Device.Code == string.Empty)
            {
                tmpDeviceUID = ApplicationStartup.MacAddress;
            }
            else
            {
                tmpDeviceUID = _ctrlIncidentInfo.Device.Code;
            }

            using (EditServersForm dlgServers = new EditServersForm(tmpDeviceUID)
                {
                    ButtonSize = Settings.Default.ButtonSize,
                    Font = Font
                })
            {
                if (dlgServers.ShowDialog(this) == DialogResult.OK)
                {
                    newServer = dlgServers.ActiveServer;
                }
            }

            // Cancelling the dialog, or OK without an active server, leaves the settings
            // unchanged.
            if (newServer == null)
            {
                return;
            }

            _envConfig.ServerName = newServer.Name;

            string newAddress = newServer.Url;
            // The name is always taken from the new server, but the address step runs only when
            // the URL differs. Yes then fetches external data, because this form is the sender and
            // StartContactServerThread syncs only for the Send controls. No just tests the new
            // server.
            if (_envConfig.ServerAddress != newAddress)
            {
                _envConfig.ServerAddress = newAddress;

                DialogResult result = MessageForm.Show(this, Resources.MsgDoConfigUpdate, Resources.CapDoConfigUpdate, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    StartContactServerThread(this, EventArgs.Empty);
                }
                else
                {
                    TestServer(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Needs a non-empty server address, which otherwise silently returns, and an OrgID of at
        /// least 1, which otherwise shows a message. The Send button and menu item sync the current
        /// incident; every other sender downloads external reference data.
        /// </summary>
        private void StartContactServerThread(object sender, EventArgs e)
        {
            if (_envConfig.ServerAddress == string.Empty)
            {
                return;
            }

            if (Program.Config.OrgID < 1)
            {
                MessageForm.Show(this, string.Format(Resources.MsgInvalidOrgInfo, Environment.NewLine), Resources.CapInvalidOrgInfo, MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return;
            }

            if (sender == _btnSend || sender == _mitemSend)
            {
                _serverMgr.SyncData(_envConfig.ServerName, _envConfig.ServerAddress, _ctrlIncidentInfo.Incident.ID, true);
            }
            else
            {
                _serverMgr.GetExternalReferenceData(_envConfig.ServerName, _envConfig.ServerAddress);
            }
        }

        #endregion
    }
}
