/*
 * Handles the main form's chart-tab context menu, its menu commands (export, import, find,
 * templates, timers, transport manifest, ICS forms, legend) and incoming Grace device status
 * messages. A status message is parsed into a GraceDeviceState, matched to a responder through the
 * proxy XML file by FindPerson, shown in graceUC and stored in graceInterface.GraceDevices. The
 * responder is then placed under an Off, Rehab or existing assignment, and the message is logged
 * once per device status ID. The context menu handler stores the clicked tab page in
 * ctxDiagramPage.Tag, and the remove handler reads it back from there, so the two depend on each
 * other. GraceConfig and the legend window are kept in fields and created on first use.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Elledor.App.Command.Conduit;
using Elledor.Common.Startup;
using Elledor.Common.Configuration;
using Elledor.UIControls.Diagram;
using Elledor.UIControls.Diagram.WinGo;
using Elledor.UIControls.Windows.Forms;
using Elledor.UIControls.Windows.Controls;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Views.Incident;
using Elledor.DataAccess.Replication;
using Elledor.DataAccess.Model.Incident;
using Elledor.Common.ScanHandling;
using Elledor.Report.ReportObjects;
using Elledor.App.GraceInterface;

namespace Elledor.App.Command
{
    public partial class FrmMain : Form, IUIDestination, IUISource, ICommonScanDestination, IScanDestination
    {
        #region "Event Handlers"
        /// <summary>
        /// Finds the tab under the mouse pointer. The menu is cancelled for the first tab, for
        /// pages without a Tag, and for pages whose view holds content, so only empty chart pages
        /// can be removed.
        /// </summary>
        private void ctxDiagramPage_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                TabPage tmpPage = GetTabPageByTab(this.tabControl1, new Point(Control.MousePosition.X, Control.MousePosition.Y));
                // ReferenceEquals against TabPages[0] keeps the first tab from ever being offered
                // for removal, even when its Tag is set.
                if (tmpPage != null && tmpPage.Tag != null && object.ReferenceEquals(this.tabControl1.TabPages[0], tmpPage) != true)
                {
                    GoCommandView tmpView = tmpPage.Controls[0] as GoCommandView;

                    if (IsViewEmpty(tmpView) == false)
                        e.Cancel = true;

                    // removeChartToolStripMenuItem_Click reads the target page from this Tag
                    // instead of looking at the mouse position again.
                    this.ctxDiagramPage.Tag = tmpPage;
                }
                else
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Deletes the diagram's database row by its key and then closes its tab. If no row or more
        /// than one row matches, only the tab is removed. If the delete throws, the rethrow sends
        /// control to the outer catch, which shows the message, and the tab stays open.
        /// </summary>
        private void removeChartToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this.ctxDiagramPage.Tag != null)
                {
                    TabPage tmpPage = this.ctxDiagramPage.Tag as TabPage;
                    GoCommandView tmpView = tmpPage.Controls[0] as GoCommandView;

                    IncidentDiagramTable table = new IncidentDiagramTable();
                    // The primary key comes from the GoCommandView hosted as the page's first
                    // control.
                    table.FillByPk(tmpView.IncidentDiagramID);

                    if (table.DataTable.Rows.Count == 1)
                    {
                        try
                        {
                            IncidentDiagram row = table[0];
                            table.Remove(row);
                            table.Update();
                        }
                        catch
                        {
                            throw;
                        }
                    }


                    // This runs whether or not a database row was found, so a chart with no stored
                    // row can still be closed.
                    this.tabControl1.TabPages.Remove(tmpPage);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        private void exportToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            using (FrmExport frm = new FrmExport())
            {
                // The format selector and its default both come from user settings, so they can
                // change without touching this handler.
                frm.UseFormatSelector = Properties.Settings.Default.AllowExportFormatSelection;
                frm.ExportFormat = Properties.Settings.Default.DefaultExportFormat;
                frm.ShowDialog(this);
            }
        }
        private void importToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            using (FrmImport frm = new FrmImport())
            {
                frm.ShowDialog(this);
            }
        }
        private void findToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // int.MinValue acts as the "nothing chosen" marker; the check below only accepts
            // positive IDs, so a cancelled dialog selects nothing.
            int traxID = int.MinValue;

            using (FrmFind frmFind = new FrmFind(incident.IncidentID, viewManager))
            {
                frmFind.ItemSelected += new EventHandler(f_ItemSelected);
                DialogResult dr = frmFind.ShowDialog(this);

                if (dr == DialogResult.OK)
                {
                    traxID = frmFind.SelectedTraxID;
                }

                // Removing a newly built delegate works because delegates compare equal by target
                // and method, so this detaches the handler added above.
                frmFind.ItemSelected -= new EventHandler(f_ItemSelected);
            }

            if (traxID > 0)
                viewManager.SelectResource(traxID);
        }

        private void f_ItemSelected(object sender, System.EventArgs e)
        {
        }

        private void saveTemplateResourcesToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            saveTemplate(true);
        }
        private void saveTemplateToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            saveTemplate(false);
        }
        /// <summary>
        /// Writes the current incident's template XML, with or without resources, to a file the
        /// user picks. The default folder under common application data is created first if it does
        /// not exist. The template is fetched only after the user confirms, and an existing file at
        /// that path is deleted before the text is written.
        /// </summary>
        private void saveTemplate(bool includeResources)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Template Files|*.xml|All Files|*.*";
            dlg.Title = "Save Template";
            dlg.CheckFileExists = false;
            dlg.InitialDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Northbridge\Command\Template");
            if (Directory.Exists(dlg.InitialDirectory) == false)
                Directory.CreateDirectory(dlg.InitialDirectory);

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                TemplateDataHandler tmpHandler = new TemplateDataHandler();
                string tmpTemplate = tmpHandler.GetTemplate(incident.IncidentID, includeResources);

                if (File.Exists(dlg.FileName) == true)
                    File.Delete(dlg.FileName);

                if (string.IsNullOrEmpty(dlg.FileName) == false)
                    File.WriteAllText(dlg.FileName, tmpTemplate);
            }
        }

        private void lvCheckList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Every selection is undone at once, so the checklist never keeps a selected item. The
            // loop reads SelectedItems again on each pass because clearing one item shrinks the
            // collection.
            while (this.lvCheckList.SelectedItems.Count > 0)
            {
                this.lvCheckList.Items[this.lvCheckList.SelectedItems[0].Index].Selected = false;
            }
        }
        #endregion

        private void timersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The timers form is a kept instance shown modally, so it is reused on each click
            // rather than recreated.
            this.frmActiveTimers.ShowDialog(this);
        }

        /// <summary>
        /// Lists the incident's medical transports in a checked dialog, lets the user pick one, and
        /// runs the patient transport report for that row's destination, agency and unit. Errors go
        /// to Trace only, so a failure here shows nothing to the user.
        /// </summary>
        private void transportManifestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                List<string> tmpResult = null;

                MedicalTransportView view = new MedicalTransportView();
                using (FrmGenericChecked dlg = new FrmGenericChecked())
                {
                    dlg.StartPosition = FormStartPosition.CenterParent;
                    dlg.ShowSelectAll = false;
                    dlg.ShowDeselectAll = false;
                    dlg.UsePrintMode = true;
                    dlg.HeaderImage = Properties.Resources.FormTitles_TransportManifestReport;

                    // Reserving capacity before the five Add calls leaves room for every column
                    // header without the list growing.
                    if (dlg.Values.ColumnHeaders.Capacity < 5)
                        dlg.Values.ColumnHeaders.Capacity = 5;

                    dlg.Values.ColumnHeaders.Add("Transport Agency");
                    dlg.Values.ColumnHeaders.Add("Transport Unit");
                    dlg.Values.ColumnHeaders.Add("Destination");
                    dlg.Values.ColumnHeaders.Add("Last Activity Date");
                    dlg.Values.ColumnHeaders.Add("Count");

                    view.Fill(this.incident.IncidentID);
                    for (int index = 0; index < view.DataTable.Rows.Count; index++)
                    {
                        MedicalTransportRecord record = view[index];
                        // Rows missing either the transport name or the unit are not listed,
                        // because the report needs both.
                        if (record.DataRow["TransportName"] != System.DBNull.Value && record.DataRow["TransportUnit"] != System.DBNull.Value)
                        {
                            List<string> row = new List<string>();
                            row.Add(record.TransportName);
                            row.Add(record.TransportUnit);
                            row.Add(record.Destination);
                            row.Add(record.LastActivityDate);
                            row.Add(record.Count.ToString());
                            // Each item is keyed by its row index in the view. For example, view
                            // row 3 is stored under "3", and skipped rows leave gaps in the keys.
                            dlg.Values.Items[index.ToString()] = row;
                        }
                    }

                    dlg.Values.ColumnAutoSize = true;
                    dlg.Values.SortMember = 0;
                    // CheckedMin and CheckedMax of 1 ask the dialog for exactly one checked row.
                    dlg.Values.CheckedMin = 1;
                    dlg.Values.CheckedMax = 1;
                    dlg.Values.SupportFiltering = true;

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        tmpResult = dlg.Values.CheckedItems;
                    }
                }

                if (tmpResult != null)
                {
                    // The first checked key is parsed back to the view's row index. For example,
                    // "3" selects view[3], which is the same record that was listed.
                    MedicalTransportRecord row = view[DataUtility.ReadInt32(tmpResult[0])];

                    CommandReport report = new CommandReport();
                    report.RunPatientTransport(this.incident.IncidentID, row.Destination, row.TransportName, row.TransportUnit);
                    report.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("{0}: FrmMain.transportManifestToolStripMenuItem_Click(int) - {1}", DateTime.Now, ex));
            }
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.MedicalScannedShow(null);
        }

        /// <summary>
        /// Processes one device status XML element. It builds the device state, names it from the
        /// proxy file when a responder matches, updates the Grace view and device map, assigns the
        /// responder, logs the status and flags a pending update. Every exception is traced and
        /// swallowed, so one bad message does not stop later ones.
        /// </summary>
        public void HandleDeviceStatusMessage(XElement log)
        {
            try
            {
                GraceDeviceState device = new GraceDeviceState();
                device.ApplyUpdate(log);

                IPersonInfo person = FindPerson("Grace", device.GroupID, device.UserID);

                if (person != null)
                    device.Name = person.LastName + ", " + person.FirstName;

                this.graceUC.Update(device);

                // The map key joins group and user with a pipe. For example, group "7" and user
                // "12" give "7|12". An existing entry is replaced and a new key is added.
                string key = device.GroupID + "|" + device.UserID;
                if (graceInterface.GraceDevices.ContainsKey(key) == true)
                    graceInterface.GraceDevices[key] = device;
                else
                    graceInterface.GraceDevices[key] = device;

                // The Grace configuration file is read once, on the first message, and reused for
                // all later messages.
                if (gConfig == null)
                    gConfig = new GraceConfig(GRACE_CONFIG_FILE);

                if (person != null)
                {
                    // Online is the default assignment name. The Off and Rehab flags below
                    // override it.
                    string tmpAssignmentName = gConfig.Online;
                    Int32 tmpAssignmentTraxID = 0;

                    // Grace Assignment Handling
                    if ((device.Flags.Online & OnlineStatus.Off) == OnlineStatus.Off)
                    {
                        // Off is tested before Rehab, so a device reporting both flags is sent to
                        // the Off assignment.
                        tmpAssignmentName = gConfig.Off;
                    }
                    else if ((device.Flags.Online & OnlineStatus.Rehab) == OnlineStatus.Rehab)
                    {
                        tmpAssignmentName = gConfig.Rehab;
                    }
                    else
                    {
                        // Not AT Scene nor Rehab

                        TraxPersonTable tmpPerson = new TraxPersonTable();
                        // Follows person to incident trax record to incident assignment to trax
                        // assignment, and each step needs exactly one row. The person keeps their
                        // current assignment only if it is neither the Off nor the Rehab
                        // assignment (compared case-insensitively), so a responder coming back
                        // from rehab is moved to the Online assignment.
                        tmpPerson.FillByUniqueID(person.Organization.OrgState,
                            person.Organization.OrgType,
                            person.Organization.OrgCode,
                            person.IdentityCode);

                        if (tmpPerson.DataTable.Rows.Count == 1)
                        {
                            IncidentTraxTable tmpTrax = new IncidentTraxTable();
                            tmpTrax.FillByUniqueID(tmpPerson[0].TraxID, this.incident.IncidentID);

                            if (tmpTrax.DataTable.Rows.Count == 1)
                            {
                                IncidentAssignmentTable tmpIncidentAssignment = new IncidentAssignmentTable();
                                tmpIncidentAssignment.FillByPk(tmpTrax[0].IncidentAssignmentID);

                                if (tmpIncidentAssignment.DataTable.Rows.Count == 1)
                                {
                                    TraxAssignmentTable tmpAssignment = new TraxAssignmentTable();
                                    tmpAssignment.FillByPk(tmpIncidentAssignment[0].AssignmentTraxID);

                                    if (tmpAssignment.DataTable.Rows.Count == 1 &&
                                    tmpAssignment[0].Description.Equals(gConfig.Off, StringComparison.CurrentCultureIgnoreCase) == false &&
                                    tmpAssignment[0].Description.Equals(gConfig.Rehab, StringComparison.CurrentCultureIgnoreCase) == false)
                                    {
                                        tmpAssignmentTraxID = tmpIncidentAssignment[0].AssignmentTraxID;
                                    }
                                }
                            }
                        }
                    }

                    // A zero ID means no assignment could be kept, so an assignment named Off,
                    // Rehab or Online is added at level 0. Its TraxID is read back from the object
                    // after AddNewAssignment.
                    if (tmpAssignmentTraxID == 0)
                    {
                        // Wasn't already assigned, so we need to
                        // add this assignment to the current incident

                        AssignmentInfo tmpNewAssignment = new AssignmentInfo() { IdentityCode = tmpAssignmentName, Level = 0, Name = tmpAssignmentName };

                        AddNewAssignment(tmpNewAssignment);

                        tmpAssignmentTraxID = tmpNewAssignment.TraxID;
                    }

                    // The responder is parented to the chosen assignment before being added, so
                    // they appear under it.
                    person.ParentTraxID = tmpAssignmentTraxID;

                    AddNewPerson(person);
                }

                // The log is written even when no responder matched; the trax ID is then
                // Int32.MinValue.
                this.WriteGraceLog(device, this.incident.IncidentID, person == null ? Int32.MinValue : person.TraxID);
                this.SetGraceUpdatePending();
            }
            catch(Exception ex)
            {
                Trace.WriteLine("[" + ex.GetType() + "]: " + ex.Message);
            }
        }
        /// <summary>
        /// Inserts a log row only when none exists yet for this incident and device status ID, so a
        /// repeated status message is stored once. Flag enums are stored as bytes, and LastUpdate
        /// is converted to UTC.
        /// </summary>
        private void WriteGraceLog(Elledor.App.GraceInterface.GraceDeviceState state, int incidentID, int traxID)
        {
            GraceLogTable table = new GraceLogTable();
            table.Fill(incidentID, state.DeviceStatusID);
            if (table.DataTable.Rows.Count == 0)
            {
                GraceLog row = table.AddNewRow();

                row.GroupID = state.GroupID;
                row.UserID = state.UserID;
                row.Name = state.Name;

                row.OnlineStatus = (byte)state.Flags.Online;
                row.AlarmStatus = (byte)state.Flags.Alarm;
                row.ParStatus = (byte)state.Flags.Par;
                row.EvacStatus = (byte)state.Flags.Evac;
                row.RollCallStatus = (byte)state.Flags.RollCall;
                row.AutoParStatus = (byte)state.Flags.AutoPar;
                row.TemperatureAlarmStatus = (byte)state.Flags.TemperatureAlarm;
                row.PressureAlarmStatus = (byte)state.Flags.PressureAlarm;

                row.Pressure = state.Pressure;
                row.PressureTimeLeft = state.PressureTimeLeft;
                row.Temperature = state.Temperature;
                row.Location = state.Location;
                row.LocationName = state.LocationName;
                row.LocationDescription = state.LocationDescription;
                row.LastUpdate = state.LastUpdate.ToUniversalTime();

                row.TraxID = traxID;
                row.IncidentID = incidentID;
                row.GraceDeviceStatusID = state.DeviceStatusID;
                table.Update();
            }
        }

        private void iCSFormsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FrmViewReport manager = new FrmViewReport();
            manager.ICSForms();
            manager.ShowDialog();
        }
        private void legendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only one legend window exists at a time. The close callback clears the field, so the
            // next click creates a new window instead of showing a closed one.
            if (this._legend == null)
                _legend = new FrmLegend(new FrmLegend.FrmLegend_FrmClosed(this.legendWindowClosedCallback));

            this._legend.Show();
            this._legend.BringToFront();
        }
        public void legendWindowClosedCallback()
        {
            this._legend = null;
        }
        private void tabControl1_DragLeave(object sender, EventArgs e)
        {
            // Hot tracking is refreshed while a drag moves over the tabs and when it leaves them.
            this.UpdateHotTrack();
        }

        private void tabControl1_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            this.UpdateHotTrack();
        }

        /// <summary>
        /// Reloads PROXY_FILE on every call and returns the first Proxy whose Source, GroupID and
        /// UserID attributes match. Setting XmlResolver to null stops external references in the
        /// file from being resolved. Any failure, including a missing child element, is swallowed
        /// and returns null, the same as no match.
        /// </summary>
        private IPersonInfo FindPerson(string Source, string GroupID, string UserID)
        {
            IPersonInfo result = null;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(PROXY_FILE);
                XmlNode match = null;
                foreach (XmlNode proxy in doc.SelectNodes("//ProxySet/Proxy"))
                {
                    XmlElement element = proxy as XmlElement;
                    // Null arguments are compared as empty strings, and GetAttribute returns an
                    // empty string for a missing attribute, so a null argument matches a proxy
                    // that lacks that attribute.
                    if (element != null && element.GetAttribute("Source") == (Source ?? string.Empty) && element.GetAttribute("GroupID") == (GroupID ?? string.Empty) && element.GetAttribute("UserID") == (UserID ?? string.Empty))
                    {
                        match = proxy;
                        break;
                    }
                }
                if (match != null)
                {
                    string IdentityCode = match.SelectSingleNode("IdentityCode").InnerText;
                    // Matched proxies are always built as machine-read responders, with name, rank
                    // and organization copied from the child elements.
                    result = new PersonInfo() { IdentityCode = IdentityCode, IsAssignmentMachineRead = true, IsItemMachineRead = true, FirstName = match.SelectSingleNode("FirstName").InnerText, LastName = match.SelectSingleNode("LastName").InnerText, Rank = match.SelectSingleNode("Rank").InnerText, PersonType = Elledor.App.Command.Conduit.ItemType.Responder };
                    result.Organization.OrgState = match.SelectSingleNode("Organization/StateTerritoryCode").InnerText;
                    result.Organization.OrgType = match.SelectSingleNode("Organization/TypeCode").InnerText;
                    result.Organization.OrgCode = match.SelectSingleNode("Organization/IdentityCode").InnerText;
                    result.Organization.OrgName = match.SelectSingleNode("Organization/Name").InnerText;
                }
            }
            catch
            {
            }
            return result;
        }



        private void FrmMain_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyCode == Keys.F12)
            {
                // F12 sets both zoom boxes to Fit to Page and applies the zoom. The text is set
                // again after ValidateZoom so both boxes show Fit to Page, and Handled stops the
                // key from being processed further.
                this.cboZoom.Text = "Fit to Page";
                this.cboZoomStatus.Text = "Fit to Page";
                this.ValidateZoom(this.cboZoomStatus.Text);

                this.cboZoom.Text = "Fit to Page";
                this.cboZoomStatus.Text = "Fit to Page";
                e.Handled = true;
            }
        }

        #region User Interface Framework Designer
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion User Interface Framework Designer
    }
}
