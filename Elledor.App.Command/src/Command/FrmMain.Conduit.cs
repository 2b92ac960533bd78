/*
 * Connects the main Command form to the conduit layer: it receives incident log entries, sync
 * status and device incident lists from background threads and shows them, and it raises events
 * that hand user choices back out. Each public handler first re-invokes itself on the UI thread
 * when called from another thread, so every control access happens on the form's own thread. The
 * same partial class holds the report menu handlers, a tab hit-test helper and the zoom combo
 * logic. ValidateZoom applies a zoom to the active view and ProcessZoom then rewrites both zoom
 * combos from the view's resulting scale. A scanned assignment is added and then selected through
 * the view manager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using System.Windows.Forms.Integration;
using System.Diagnostics;
using System.Timers;
using System.IO.Ports;
using Microsoft.Win32;

using Northwoods.Go;
using Northwoods.Go.Tools;
using Northwoods.Go.Xml;

using Elledor.UIControls;
using Elledor.UIControls.Diagram;
using Elledor.DataAccess.Model.Incident;
using Elledor.Common.ScanHandling;
using Elledor.App.Command.Conduit;
using System.Windows.Threading;
using Elledor.Report.ReportObjects;

namespace Elledor.App.Command
{
    public partial class FrmMain : Form, IUIDestination, IUISource, ICommonScanDestination, IScanDestination
    {
        /// <summary>
        /// Explicit implementation, so the name is visible only through an IUIDestination
        /// reference; IUISource.SourceName returns the same text.
        /// </summary>
        string Elledor.App.Command.Conduit.IUIDestination.DestinationName { get { return "Command UI"; } }

        /// <summary>
        /// Shows each new log entry in the form's log display, tagged with the filtered entry type
        /// and the name of the incident's device.
        /// </summary>
        public void LogEntriesAdded(object sender, ListedEventArgs<IIncidentLogEntry> e)
        {
            // Marshals the whole call onto the UI thread and returns, so the rest of the method
            // only ever runs on the thread that owns the controls.
            if (InvokeRequired) { Invoke(new EventHandler<ListedEventArgs<IIncidentLogEntry>>(LogEntriesAdded), sender, e); return; }

            IncidentDeviceTable deviceTable;

            foreach (IIncidentLogEntry logEntry in e.Items)
            {
                // query database for device name since it isn't available anywhere else
                deviceTable = new IncidentDeviceTable();
                // One database query per entry: a batch of ten entries fills a fresh table ten
                // times, even if they share an incident.
                deviceTable.FillByIncidentID(logEntry.IncidentId);

                // Takes the device name from the first row returned for the incident.
                DisplayLogEntry(logEntry.IncidentLogId, _logEntryTypeManager.GetFiltered(logEntry.TypeCode), logEntry.Entry, logEntry.EntryTime, deviceTable[0].DeviceName);
            }
        }

        /// <summary>
        /// Called when a server sync starts; the label keeps this text until SyncInProgressEnd
        /// replaces it.
        /// </summary>
        public void SyncInProgressBegin(object sender, EventArgs e)
        {
            if (InvokeRequired) { Invoke(new EventHandler(SyncInProgressBegin), sender, e); return; }

            // Write Sync in Progress to Status Bar
            toolStripStatusLabel1.Text = "Sync in Progress";
        }

        /// <summary>
        /// Replaces the in-progress text with the local time at which the sync finished.
        /// </summary>
        public void SyncInProgressEnd(object sender, EventArgs e)
        {
            if (InvokeRequired) { Invoke(new EventHandler(SyncInProgressEnd), sender, e); return; }

            // Write DateTime to Status Bar
            toolStripStatusLabel1.Text = "Last Server Sync " + DateTime.Now.ToString();
        }

        /// <summary>
        /// Collects device incident lists into one selection dialog and, once it closes, raises
        /// DeviceIncidentsAttached with the incidents the user picked.
        /// </summary>
        public void AddDeviceIncidents(object sender, ListedEventArgs<IIncidentInfo> e)
        {
            // bounce back onto the main thread
            if (InvokeRequired) { Invoke(new EventHandler<ListedEventArgs<IIncidentInfo>>(AddDeviceIncidents), sender, e); return; }

            // The field doubles as an "a dialog is open" flag. ShowDialog runs a nested message
            // loop, so lists that arrive through Invoke while the dialog is up reach this method
            // again and take the else branch.
            if (frmDeviceIncidents == null)
            {
                // first list
                IList<IIncidentInfo> incidents;

                // The dialog is disposed when the using block ends, so the selection must be read
                // inside it.
                using (frmDeviceIncidents = new FrmDeviceIncidents(e.Items))
                {
                    frmDeviceIncidents.ShowDialog(this);
                    incidents = frmDeviceIncidents.GetSelectedIncidents();
                }

                // Cleared after disposal so the next list opens a new dialog instead of appending
                // to a closed one.
                frmDeviceIncidents = null;

                // Raised only after the dialog has closed, with whatever GetSelectedIncidents
                // returned.
                _deviceIncidentsAttached(this, new ListedEventArgs<IIncidentInfo>(incidents));
            }
            else
            {
                // subsequent list
                frmDeviceIncidents.Append(e.Items);
            }
        }

        /// <summary>
        /// The resource and equipment notifications below are accepted and ignored; this form takes
        /// no action on them.
        /// </summary>
        void IUIDestination.AddParentTypes(object sender, ListedEventArgs<IResourceParentInfo> e)
        {
            return;
        }

        void IUIDestination.UpdateParentTypes(object sender, ListedEventArgs<IResourceParentInfo> e)
        {
            return;
        }

        void IUIDestination.AddEquipment(object sender, ListedEventArgs<IEquipmentInfo> e)
        {

            return;
        }

        void IUIDestination.UpdateEquipment(object sender, ListedEventArgs<IEquipmentInfo> e)
        {
            return;
        }

        void IUIDestination.AddPeople(object sender, ListedEventArgs<IResourceInfo> e)
        {
            return;
        }

        void IUIDestination.UpdatePeople(object sender, ListedEventArgs<IResourceInfo> e)
        {
            return;
        }

        void IUIDestination.MoveResources(object sender, ListedEventArgs<IMovedItem> e)
        {
            return;
        }

        // Backing fields of the IUISource events below.
        private EventHandler<ListedEventArgs<IIncidentInfo>> _deviceIncidentsAttached;
        private EventHandler<AddedUIEventArgs> _itemAdded;
        private EventHandler<ResourcesMovedUIEventArgs> _resourcesMoved;
        private EventHandler<RequestInfoUIEventArgs> _requestInfo;

        /// <summary>
        /// Custom accessors add to and remove from the private backing delegates, so the class can
        /// invoke them directly, as AddDeviceIncidents does.
        /// </summary>
        public event EventHandler<ListedEventArgs<IIncidentInfo>> DeviceIncidentsAttached { add { _deviceIncidentsAttached += value; } remove { _deviceIncidentsAttached -= value; } }
        public event EventHandler<AddedUIEventArgs> ItemAdded { add { _itemAdded += value; } remove { _itemAdded -= value; } }
        public event EventHandler<ResourcesMovedUIEventArgs> ResourcesMoved { add { _resourcesMoved += value; } remove { _resourcesMoved -= value; } }
        public event EventHandler<RequestInfoUIEventArgs> RequestInfo { add { _requestInfo += value; } remove { _requestInfo -= value; } }

        /// <summary>
        /// Empty accessors discard every subscription, so handlers attached to these two events are
        /// never called.
        /// </summary>
        event EventHandler<AssignmentMovedUIEventArgs> IUISource.AssignmentMoved {add {} remove {}}
        event EventHandler<RequestTriageStringsUIEventArgs> IUISource.RequestTriageStrings {add {} remove {}}

        string IUISource.SourceName { get { return "Command UI"; } }
        #region Incident Report Methods
        /// <summary>
        /// Lets the user check which equipment qualifications of the current incident to include,
        /// then runs and shows the equipment qualification report for them.
        /// </summary>
        private void equipmentQualificationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //Display Equipment Qualifications
            using (FrmGenericChecked settings = new FrmGenericChecked())
            {
                settings.StartPosition = FormStartPosition.CenterParent;

                settings.ShowSelectAll = false;
                settings.ShowDeselectAll = false;

                settings.UsePrintMode = true;

                settings.HeaderImage = Elledor.App.Command.Properties.Resources.FormTitles_equpqualreport;
                settings.Values.ColumnHeaders = CommonMethods.elledorStringArrayToListString(new string[] { "Qualification" });

                // Keys are identity codes, so each code must appear once; Dictionary.Add throws if
                // a code repeats.
                Dictionary<string, List<string>> items = new Dictionary<string, List<string>>();
                TraxQualificationTable tblTraxQualifications = new TraxQualificationTable();

                tblTraxQualifications.FillEquipmentQualsByIncident(incident.IncidentID);

                for (int i = 0; i < tblTraxQualifications.Rows.Count; i++)
                {
                    TraxQualification Record = tblTraxQualifications[i];
                    // Each row becomes one checklist line whose single column is the identity
                    // code.
                    items.Add(Record.IdentityCode, CommonMethods.elledorStringArrayToListString(new string[] { Record.IdentityCode }));
                }

                settings.Values.ColumnAutoSize = false;
                settings.Values.ColumnWidths = new List<int>(new int[] { 300 });
                settings.Values.Items = items;
                // Sorts on the first and only column; CheckedMin of 1 requires at least one
                // checked item.
                settings.Values.SortMember = 0;
                settings.Values.CheckedMin = 1;

                // The report runs only when the dialog closes with OK, using the codes checked at
                // that moment.
                if (settings.ShowDialog() == DialogResult.OK)
                {
                    List<string> CheckedItems = settings.Values.CheckedItems;
                    CommandReport report = new CommandReport();

                    report.RunEquipmentQuals(incident.IncidentID, CheckedItems);
                    report.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Same flow as the equipment qualification handler, but it fills the list with company
        /// qualifications and runs the company report.
        /// </summary>
        private void companyQualificationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //Display Company Qualifications
            using (FrmGenericChecked settings = new FrmGenericChecked())
            {
                settings.StartPosition = FormStartPosition.CenterParent;

                settings.ShowSelectAll = false;
                settings.ShowDeselectAll = false;

                settings.UsePrintMode = true;

                settings.HeaderImage = Elledor.App.Command.Properties.Resources.FormTitles_cpnyqualreport;
                settings.Values.ColumnHeaders = CommonMethods.elledorStringArrayToListString(new string[] { "Qualification" });

                Dictionary<string, List<string>> items = new Dictionary<string, List<string>>();
                TraxQualificationTable tblTraxQualifications = new TraxQualificationTable();

                tblTraxQualifications.FillCompanyQualsByIncident(incident.IncidentID);

                for (int i = 0; i < tblTraxQualifications.Rows.Count; i++)
                {
                    TraxQualification Record = tblTraxQualifications[i];
                    // A repeated identity code makes Add throw here as well.
                    items.Add(Record.IdentityCode, CommonMethods.elledorStringArrayToListString(new string[] { Record.IdentityCode }));
                }

                settings.Values.ColumnAutoSize = false;
                settings.Values.ColumnWidths = new List<int>(new int[] { 300 });
                settings.Values.Items = items;
                settings.Values.SortMember = 0;
                settings.Values.CheckedMin = 1;

                if (settings.ShowDialog() == DialogResult.OK)
                {
                    List<string> CheckedItems = settings.Values.CheckedItems;
                    CommandReport report = new CommandReport();

                    report.RunCompanyQuals(incident.IncidentID, CheckedItems);
                    report.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Runs and shows the identity verification report for the current incident; any exception
        /// is caught and written to the trace output instead of reaching the user.
        /// </summary>
        private void identityVerifyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CommandReport report = new CommandReport();
                report.RunIdentityVerify(incident.IncidentID);
                report.ShowDialog();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("{0}: FrmMain.IdentityVerificationReport", DateTime.Now, ex));
            }
        }

        private void pivToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CommandReport report = new CommandReport();
                report.RunPIV(incident.IncidentID);
                report.ShowDialog();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("{0}: FrmMain.PIVReport", DateTime.Now, ex));
            }
        }

        /// <summary>
        /// Runs the per-responder report for one responder, selected by traxID, within the current
        /// incident.
        /// </summary>
        private void GraceResponderStatusReport(int traxID)
        {
            try
            {
                CommandReport report = new CommandReport();
                report.RunGraceResponderStatus(incident.IncidentID, traxID);
                report.ShowDialog();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("{0}: FrmMain.GraceResponderStatusReport", DateTime.Now, ex));
            }
        }

        private void graceStatusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CommandReport report = new CommandReport();
                report.RunGraceStatus(incident.IncidentID);
                report.ShowDialog();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("{0}: FrmMain.GraceStatusReport", DateTime.Now, ex));
            }
        }
        #endregion
        #region Tab Control Methods
        /// <summary>
        /// Returns the tab page whose tab header contains a screen point, or null when the point
        /// falls on no tab.
        /// </summary>
        private TabPage GetTabPageByTab(TabControl control, Point pt)
        {
            TabPage outpage = null;

            // Convert the location to a proper client point for the tab control
            pt = control.PointToClient(pt);

            // GetTabRect covers only each tab's header strip, so a point over a page's body
            // matches nothing and the method returns null.
            for (int i = 0; i < control.TabPages.Count; i++)
            {
                if (control.GetTabRect(i).Contains(pt)) { outpage = control.TabPages[i]; break; }
            }

            return outpage;
        }
        #endregion
        #region Miscellaneous Methods
        /// <summary>
        /// Applies the zoom text chosen in the zoom combo and reports whether it could be used;
        /// returns true without zooming while no incident is loaded (ID below 1).
        /// </summary>
        private bool ValidateZoom(string text)
        {
            // Disregard this event if setting the incident back to null (only use at startup)
            if (incident == null || incident.IncidentID < 1) return true;

            // Without an active view there is nothing to zoom, so the text is rejected.
            if (viewManager == null || viewManager.ActiveView == null) return false;

            bool result = true;

            try
            {
                // The two fit options are matched by exact text; any other text is parsed as a
                // percentage.
                if (text == "Fit to Width")
                {
                    viewManager.ActiveView.ZoomWidth();
                }
                else if (text == "Fit to Page")
                {
                    viewManager.ActiveView.ZoomFit();
                }
                else
                {
                    // The percent sign is stripped and the number is turned into a scale rounded
                    // to two decimals: "75%" gives 0.75 and "33.333%" gives 0.33. Text that is not
                    // a number makes Convert throw, which is caught below.
                    string zoom = text.Trim('%');
                    float newZoom = 1;

                    // Calculate Zoom level.
                    newZoom = (float)Math.Round(Convert.ToDouble(zoom) / 100, 2, MidpointRounding.AwayFromZero);

                    // Zoom scale.
                    viewManager.ActiveView.DocScale = newZoom;
                }
            }
            catch
            {
                // Any failure, including parse errors, only marks the text as invalid; the view
                // keeps its previous scale.
                result = false;
            }

            // Runs on success and on failure, so the combos always end up showing the scale the
            // view actually has, not the text the user typed.
            ProcessZoom();

            return result;
        }

        /// <summary>
        /// Rewrites both zoom combos from the active view's scale and gives focus back to the
        /// diagram; any failure, such as a missing view, is swallowed.
        /// </summary>
        private void ProcessZoom()
        {
            try
            {
                // The scale is converted to a whole percent padded to at least two digits: 0.75
                // gives "75%", 0.05 gives "05%", 1.5 gives "150%".
                cboZoom.Text = (Convert.ToInt32(viewManager.ActiveView.DocScale * 100).ToString("D2")) + "%";
                cboZoomStatus.Text = cboZoom.Text;
                (viewManager.ActiveView as GoView).Focus();
            }
            catch { }
        }

        /// <summary>
        /// Returns true when an assignment is selected. int.MinValue marks "none selected", and in
        /// that case the user is told to pick one and false is returned.
        /// </summary>
        private bool ShowSelectAssignmentError()
        {
            if (viewManager.SelectedAssignmentID == int.MinValue)
            {
                MessageBox.Show(this, "Please set an active assignment and rescan the tag.", "No Active Assignment", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return false;
            }
            return true;
        }
        #endregion


        /// <summary>
        /// Turns a scanned assignment tag into an assignment in the diagram and makes it the
        /// selected assignment.
        /// </summary>
        void ICommonScanDestination.AssignmentScanned(object sender, ScanEventArgs<AssignmentWrapper> e)
        {
            // Returns when InvokeHandler reports true or while a medical form is displayed, so a
            // scan made during that form changes nothing here.
            if (this.InvokeHandler<ScanEventArgs<AssignmentWrapper>>(((ICommonScanDestination)this).AssignmentScanned, sender, e) || IsMedicalFormDisplayed())
                return;

            // Both machine-read flags are set because the data came from a scan rather than manual
            // entry.
            AssignmentInfo assgnInfo = new AssignmentInfo() { IdentityCode = e.ScanData.IdentityCode, IsAssignmentMachineRead = true, IsItemMachineRead = true, Level = e.ScanData.Level, Name = e.ScanData.Name };
            assgnInfo.Organization.CopyFrom(Program.CommandSettings); // set ownership data so new read area gets placed under the correct org if the assignment is new

            AddNewAssignment(assgnInfo);

            // TraxID is read after AddNewAssignment, so the selection uses whatever ID that call
            // left on the object.
            viewManager.SelectedAssignmentID = assgnInfo.TraxID;
            viewManager.SelectResource(viewManager.SelectedAssignmentID);

            return;
        }

    }
}
