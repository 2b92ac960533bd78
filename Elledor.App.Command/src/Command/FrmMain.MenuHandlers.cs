/*
 * Runs the main command window's menus, tabs, zoom controls, log filter and checklist, and adds
 * equipment, notes and timers to the open incident. New items come from modal dialogs. Equipment
 * is raised through the _itemAdded or _resourcesMoved events and then placed on both the diagram
 * (through viewManager) and the map control. Notes go through viewManager and are logged with
 * AddLogEntry. Tab handlers keep viewManager.ActiveView matched to the selected diagram tab and
 * show diagram-only tools just for those tabs. The drop-down handlers enable most incident and
 * report items only when incident is set with an IncidentID above zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Elledor.Common.ScanHandling;
using Elledor.DataAccess;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.UIControls;
using Elledor.UIControls.Diagram;
using Elledor.UIControls.Diagram.WinGo;
using Elledor.UIControls.Map;
using Elledor.UIControls.Windows.Forms;

using Elledor.App.Command.Conduit;
using Elledor.App.Command.Timers;

namespace Elledor.App.Command
{
    public partial class FrmMain : Form, IUIDestination, IUISource, ICommonScanDestination
    {
        #region Overridable Methods
        /// <summary>
        /// Looks up the map position for the resource's TraxID through GetLatLongFromTraxID, then
        /// hands off to the overload that also takes a position.
        /// </summary>
        private void AddResourceToDiagram(IResourceInfo resource, bool createLogEntry)
        {
            VELatLong latLong = GetLatLongFromTraxID(resource.TraxID);
            AddResourceToDiagram(resource, latLong, createLogEntry);
        }
        /// <summary>
        /// Adds the resource to the diagram through viewManager first, then places a map entity
        /// chosen by runtime type: equipment, a person whose PersonType is Responder, or any other
        /// person as a patient. A resource that is neither IEquipmentInfo nor IPersonInfo reaches
        /// only the diagram.
        /// </summary>
        private void AddResourceToDiagram(IResourceInfo resource, VELatLong latLong, bool createLogEntry)
        {
            // The diagram label is used as map text for equipment and responders; patients are
            // labelled with their IdentityCode instead.
            string nodeLabel = GoCommandViewManager.CreateNodeLabel(resource);
            viewManager.AddResource(resource, createLogEntry);
            if (resource is IEquipmentInfo)
            {
                elledorCommandMap1.AddNewEquipment(new MapEntity(resource.TraxID, nodeLabel, "Equipment", latLong));
            }
            else if (resource is IPersonInfo)
            {
                IPersonInfo person = (IPersonInfo)resource;
                if (person.PersonType == ItemType.Responder)
                {
                    MapEntity me = new MapEntity(resource.TraxID, nodeLabel, "Responder", latLong)
                    {
                        OrgType = ElledorCommandMap.GetResourceOrgTypeFromCode(resource.Organization.OrgType)
                    };
                    elledorCommandMap1.AddNewResponder(me);
                }
                else
                {
                    MapEntity me = new MapEntity(resource.TraxID, resource.IdentityCode, "Patient", latLong)
                    {
                        Triage = ElledorCommandMap.GetResourceTriageFromCode(person.Triage != null ? person.Triage.PriorityCode : null)
                    };
                    elledorCommandMap1.AddNewPatient(me);
                }
            }
        }

        /// <summary>
        /// Opens FrmEquipment preset to the last equipment type used; on anything but OK nothing is
        /// created. The values are copied out before the using block disposes the form.
        /// </summary>
        private void AddNewEquipment(int parentID)
        {
            TraxEquipment equipment;
            string[] QualificationCodes;
            using (FrmEquipment form = new FrmEquipment(incident, _LastEquipmentType))
            {
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                equipment = form.Values.EquipmentValues.traxEquipment;
                QualificationCodes = form.Values.EquipmentValues.QualificationCodes;
            }

            // Remembered so the next FrmEquipment dialog opens on the same type.
            _LastEquipmentType = equipment.Type;

            // A parentID of zero or below is stored as Int32.MinValue, the value this code uses
            // for "no parent": parentID 0 gives Int32.MinValue, parentID 42 stays 42.
            IEquipmentInfo info = new EquipmentInfo(equipment)
            {
                ParentTraxID = parentID > 0 ? parentID : Int32.MinValue,
                Qualifications = QualificationCodes
            };
            // The organization is resolved from OrgTraxID within the equipment table's
            // transaction; when none is found, the organization from Program.CommandSettings is
            // copied in.
            info.SetItemOrganization(equipment.OrgTraxID, equipment.Table.Transaction);
            if (!info.HasOrganization())
            {
                info.Organization.CopyFrom(Program.CommandSettings);
            }

            AddNewEquipment(info);
        }
        /// <summary>
        /// Decides between a database add and a move. TraxID below 1 means the item is not stored
        /// yet, and a stored item not already held by viewManager is also added; only a stored item
        /// already on the diagram is moved to its ParentTraxID. Example: TraxID 0 is added; TraxID
        /// 17 already in viewManager is moved.
        /// </summary>
        private void AddNewEquipment(IEquipmentInfo equipment)
        {
            bool databaseAdd = equipment.TraxID < 1 || !viewManager.ContainsResource(equipment.TraxID);
            if (databaseAdd)
            {
                AddedUIEventArgs uiea = new AddedUIEventArgs()
                {
                    DeviceUID = _incidentDeviceUID,
                    IncidentID = incident.IncidentID,
                    Item = equipment
                };

                // Failures from the event handlers are traced and shown, then the method carries
                // on to the diagram step.
                try
                {
                    _itemAdded(this, uiea);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(String.Format("{0}: DataConduit failed adding equipment '{1}: {2} {3}' to the database - {4}", DateTime.Now, equipment.IdentityCode, equipment.Make, equipment.Model, ex));
                    MessageForm.Show(this, "The equipment could not be added to the database: " + ex.Message, "Equipment Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            else
            {
                // The move event carries the incident, the device UID and the new parent, with
                // this item's TraxID as the only moved id.
                ResourcesMovedUIEventArgs uiea = new ResourcesMovedUIEventArgs(incident.IncidentID, _incidentDeviceUID, equipment.ParentTraxID);
                uiea.AddTraxIDs(new int[] { equipment.TraxID });

                try
                {
                    _resourcesMoved(this, uiea);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(String.Format("{0}: DataConduit failed adding equipment '{1}: {2} {3}' to the database - {4}", DateTime.Now, equipment.IdentityCode, equipment.Make, equipment.Model, ex));
                    MessageForm.Show(this, "The equipment could not be moved in the database: " + ex.Message, "Equipment Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }

            // The diagram and map are updated even when the database step failed. databaseAdd is
            // passed as createLogEntry, so only the add path asks viewManager for a log entry.
            try
            {
                AddResourceToDiagram(equipment, databaseAdd);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("{0}: The equipment '{1}: {2} {3}' could not be updated in the diagram - {4}", DateTime.Now, equipment.IdentityCode, equipment.Make, equipment.Model, ex));
                MessageForm.Show(this, "The diagram could not be updated: " + ex.Message, "Diagram Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Asks for note text, then builds a log line of "Company" or "Assignment", the assignment
        /// name if any, ": " and the text. Example: ParentIsTeam false, name "Alpha", note "Hose
        /// laid" gives "Assignment Alpha: Hose laid"; an empty name gives "Assignment: Hose laid".
        /// </summary>
        private void AddNewNote(int parentID, string ParentAssignmentName, bool ParentIsTeam)
        {
            string noteText = null;
            using (FrmNote form = new FrmNote())
            {
                if (form.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                noteText = form.NoteText;
            }

            // 13 covers "Assignment" (10), the space (1) and ": " (2). ParentAssignmentName must
            // not be null, since its Length is read here and below.
            StringBuilder logEntry = new StringBuilder(13 + ParentAssignmentName.Length + noteText.Length);
            logEntry.Append(ParentIsTeam ? "Company" : "Assignment");
            if (ParentAssignmentName.Length > 0)
            {
                logEntry.Append(' ');
                logEntry.Append(ParentAssignmentName);
            }
            logEntry.Append(": ");
            logEntry.Append(noteText);

            try
            {
                // The note is added before the log entry, so if AddNote throws, nothing is logged.
                viewManager.AddNote(noteText, parentID > 0 ? parentID : Int32.MinValue);
                AddLogEntry(logEntry.ToString(), Enum_LogEntryTypes.User_Add_Note, incidentDeviceID);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("{0}: An error occurred while adding a new note - {1}", DateTime.Now, ex));
                MessageForm.Show(this, "The note could not be added: " + ex.Message, "Note Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Opens FrmNote prefilled with the current text and logs the change as User_Edit_Note with
        /// the same "Company/Assignment name: text" format as AddNewNote.
        /// </summary>
        private void EditNote(int parentID, string value, int incidentNodeID, string ParentAssignmentName, bool ParentIsTeam)
        {
            string noteText;
            using (FrmNote form = new FrmNote(value))
            {
                if (form.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                noteText = form.NoteText;
            }

            StringBuilder logEntry = new StringBuilder(13 + ParentAssignmentName.Length + noteText.Length);
            logEntry.Append(ParentIsTeam ? "Company" : "Assignment");
            if (ParentAssignmentName.Length > 0)
            {
                logEntry.Append(' ');
                logEntry.Append(ParentAssignmentName);
            }
            logEntry.Append(": ");
            logEntry.Append(noteText);

            try
            {
                // Int32.MinValue as incidentNodeID means there is no stored node, so the text is
                // added as a new note under the parent; otherwise RecreateNote receives the node
                // id.
                if (incidentNodeID != Int32.MinValue)
                {
                    viewManager.RecreateNote(noteText, parentID, incidentNodeID, true);
                }
                else
                {
                    viewManager.AddNote(noteText, parentID > 0 ? parentID : Int32.MinValue);
                }
                AddLogEntry(logEntry.ToString(), Enum_LogEntryTypes.User_Edit_Note, incidentDeviceID);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("{0}: An error occurred while editing a note - {1}", DateTime.Now, ex));
                MessageForm.Show(this, "There was an error while editing the note: " + ex.Message, "Note Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
           
        }

        /// <summary>
        /// Timers are keyed by parentID, and Int32.MinValue is the master timer. If a timer already
        /// exists for the key, the user must confirm replacing it; the two branches differ only in
        /// the prompt text.
        /// </summary>
        private void AddNewTimer(int parentID)
        {
            if (parentID != Int32.MinValue && _commandTimers.Contains(parentID))
            {
                if (MessageBox.Show("A timer exists for this assignment. Would you like to replace it?", "Replace Timer?", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
            }
            else if (parentID == Int32.MinValue && _commandTimers.Contains(parentID))
            {
                if (MessageBox.Show("A Master Timer exists. Would you like to replace it?", "Replace Timer?", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
            }

            CommandTimer result = null;
            // The dialog receives the parent id and its assignment name from viewManager.
            using (FrmAddTimer form = new FrmAddTimer(parentID, viewManager.GetAssignmentName(parentID)))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    result = form.Timer;
                }
            }

            if (result != null)
            {
                // The old timer is removed only after a new one comes back from the dialog, so
                // cancelling the dialog keeps the existing timer even after the user agreed to
                // replace it.
                _commandTimers.Remove(parentID);
                _commandTimers.Add(result);
                result.Start();
            }
        }

        /// <summary>
        /// Hooked to each chart view created in newChartToolStripMenuItem_Click, so finishing a
        /// zoom on any of those views runs ProcessZoom.
        /// </summary>
        private void newView_ZoomComplete(object sender, EventArgs e)
        {
            ProcessZoom();
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Always offers a Move effect whatever is dragged; tabControl1_DragDrop decides whether
        /// the data is usable.
        /// </summary>
        private void tabControl1_DragEnter(object sender, DragEventArgs e)
        {
            UpdateHotTrack();
        
            e.Effect = DragDropEffects.Move;
        }
        /// <summary>
        /// Accepts only a Northwoods Go selection. The tab under the drop point (e.X, e.Y) receives
        /// the selection, becomes the active view and is selected. Any exception is swallowed, so a
        /// failed drop is never shown to the user.
        /// </summary>
        private void tabControl1_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent("Northwoods.Go.GoSelection"))
                {
                    TabPage page = GetTabPageByTab(tabControl1, new Point(e.X, e.Y));
                    // Only tabs that carry a Tag are drop targets; new chart tabs are given one.
                    if (page.Tag != null)
                    {
                        viewManager.MoveActiveSelectionToView(page.Controls[0] as IElledorView, e);
                        viewManager.ActiveView = page.Controls[0] as IElledorView;
                        tabControl1.SelectTab(page);
                        viewManager.Refresh();
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Asks for a chart name, inserts a tab just before the log tab, and stores a diagram row
        /// using that tab index as its position. Example: tabs [Chart1, Map, Log] give index 2, so
        /// the new tab goes at 2 and is saved with 2. Nothing happens unless the dialog returns OK.
        /// </summary>
        private void newChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult result = DialogResult.None;
            string chartName = null;
            using (FrmNewChart form = new FrmNewChart())
            {
                result = form.ShowDialog(this);
                chartName = form.SavedPageName;
            }

            if (result == DialogResult.OK)
            {
                int tabIndex = tabControl1.TabPages.IndexOf(tabLog);
                TabPage shownPage = tabControl1.SelectedTab;
                TabPage newTab = new TabPage(chartName);
                // This Tag string is what tabControl1_SelectedIndexChanged and the View menu check
                // to recognise diagram tabs.
                newTab.Tag = "Diagram Page";
                tabControl1.TabPages.Insert(tabIndex, newTab);

                IncidentDiagramTable diagramTable = new IncidentDiagramTable();
                IncidentDiagram diagram = diagramTable.AddIncidentDiagram(incident.IncidentID, chartName, (short)tabIndex, 1);

                // The view is bound to the stored diagram's id and page name, and its ZoomComplete
                // event is hooked before the view is placed on the tab.
                GoCommandView newView = viewManager.CreateNewCommandView(diagram.IncidentDiagramID, diagram.PageName) as GoCommandView;
                newView.ZoomComplete += new EventHandler(newView_ZoomComplete);
                newTab.Controls.Add(newView);

                viewManager.ActiveView = newTab.Controls[0] as IElledorView;
                // Inserted where the selected page was, the new tab may hold the selected index already: that page
                // is selected first.
                tabControl1.SelectedTab = shownPage;
                tabControl1.SelectTab(newTab);
                viewManager.Refresh();
            }
        }

        public Boolean IsGraceUpdatePending { get; set; }
        /// <summary>
        /// Marks a grace update as pending and shows the red tab icon unless the grace tab is
        /// already showing. The next tab change resets the icon to orange or gray.
        /// </summary>
        public void SetGraceUpdatePending()
        {
            IsGraceUpdatePending = true;
            if (tabControl1.SelectedTab != tabGrace)
                tabGrace.ImageKey = "tab_grace_red.png";
        }
        /// <summary>
        /// Sets on/off icons for the log, map and grace tabs, shows the diagram tools and zoom
        /// controls only on diagram tabs, and makes the selected diagram tab the active view.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Log Tab
            if (tabControl1.SelectedTab == tabLog)
            {
                tabLog.ImageKey = "log-on.png";
            }
            else
            {
                tabLog.ImageKey = "log-off.png";
            }

            //Map Tab
            if (tabControl1.SelectedTab == tabMap)
            {
                tabMap.ImageKey = "map-on.png";
            }
            else
            {
                tabMap.ImageKey = "map-off.png";
            }

            //Grace Tab
            if (tabControl1.SelectedTab == tabGrace)
            {
                tabGrace.ImageKey = "tab_grace_orange.png";
            }
            else
            {
                tabGrace.ImageKey = "tab_grace_gray.png";
            }

            //Diagram Tab(s)
            TabPage page = tabControl1.TabPages[0];
            if (page.Tag as string == "Diagram Page")
            {
                if (tabControl1.SelectedTab == page)
                { page.ImageKey = "post-on.png"; }
                else
                { page.ImageKey = "post-off.png"; }
            }

            if ((string)tabControl1.SelectedTab.Tag == "Diagram Page")
            {
                // A diagram tab with no control yet keeps the current active view.
                if (tabControl1.SelectedTab.Controls.Count > 0)
                {
                    viewManager.ActiveView = tabControl1.SelectedTab.Controls[0] as IElledorView;
                    viewManager.Refresh();
                }

                pnlDiagramTools.Show();

                zoomToolStripDropDownButton1.Visible = true;
                cboZoomStatus.Visible = true;
                toolStripSeparator5.Visible = true;
            }
            else
            {
                pnlDiagramTools.Hide();

                zoomToolStripDropDownButton1.Visible = false;
                cboZoomStatus.Visible = false;
                toolStripSeparator5.Visible = false;

                Refresh();
            }

            // Runs for every tab, so on a non-diagram tab it acts on whichever view was last
            // active. With ScrollSmallChange at 1x1, ScrollLine(0, 1) moves the view by one pixel,
            // and then the previous step size is restored.
            Northwoods.Go.GoView view = viewManager.ActiveView as Northwoods.Go.GoView;
            Size oldSize = view.ScrollSmallChange;
			// set to a smaller size to ensure minor changes are kept on redraw
            view.ScrollSmallChange = new Size(1, 1);
            view.ScrollLine(0, 1);
            view.ScrollSmallChange = oldSize;
		}
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            viewManager.Refresh();
        }
        private void cboZoom_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Return true to set the cancel property to false
            // Return false to set the cancel property to true which
            // will keep the focus on this control so they can
            // input a correct value.
            e.Cancel = !(ValidateZoom(cboZoom.Text));
        }
        /// <summary>
        /// Selecting an entry or pressing Return applies the zoom text at once; the result is used
        /// only in the Validating handlers, where a false result keeps focus on the box.
        /// </summary>
        private void cboZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            ValidateZoom(cboZoom.Text);
        }
        private void cboZoomStatus_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = !(ValidateZoom(cboZoomStatus.Text));
        }
        private void cboZoomStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            ValidateZoom(cboZoomStatus.Text);
        }
        private void cboZoom_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                ValidateZoom(cboZoom.Text);
            }
        }
        private void cboZoomStatus_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                ValidateZoom(cboZoomStatus.Text);
            }
        }
        /// <summary>
        /// The menu item's checked state is copied to viewManager after the click.
        /// </summary>
        private void autolayoutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            viewManager.AutoTreeLayout = autolayoutToolStripMenuItem.Checked;
        }
        private void zoomInToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each click changes DocScale by 0.2, e.g. 1.0 to 1.2 to 1.4; no bound is applied
            // here.
            viewManager.ActiveView.DocScale += 0.2f;
        }
        private void zoomOutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            viewManager.ActiveView.DocScale -= 0.2f;
        }
        private void zoomBoxToolStripMenuItem_Click(object sender, EventArgs e)
        {
            viewManager.ActiveView.DoZoomBox();
        }
        /// <summary>
        /// These items only record the chosen mode as the drop-down button's image;
        /// zoomToolStripDropDownButton1_Click later reads that image to decide what to do. The zoom
        /// box item also starts a zoom box at once.
        /// </summary>
        private void zoomInToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.zoomToolStripDropDownButton1.Image = this.zoomInToolStripMenuItem1.Image;
        }
        private void zoomOutToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.zoomToolStripDropDownButton1.Image = this.zoomOutToolStripMenuItem1.Image;
        }
        private void zoomBoxToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.zoomToolStripDropDownButton1.Image = this.zoomBoxToolStripMenuItem1.Image;
            viewManager.ActiveView.DoZoomBox();
        }
        /// <summary>
        /// The images are compared by reference, so the button acts only when its image is one of
        /// the three menu items' images; otherwise a click does nothing.
        /// </summary>
        private void zoomToolStripDropDownButton1_Click(object sender, EventArgs e)
        {
            Image zoomType = this.zoomToolStripDropDownButton1.Image;

            if (zoomType == zoomInToolStripMenuItem1.Image)
            {
                viewManager.ActiveView.DocScale += 0.2f;
            }
            else if (zoomType == zoomOutToolStripMenuItem1.Image)
            {
                viewManager.ActiveView.DocScale -= 0.2f;
            }
            else if (zoomType == zoomBoxToolStripMenuItem1.Image)
            {
                viewManager.ActiveView.DoZoomBox();
            }
        }
        private void editIncidentDetailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EditIncident();
        }
        /// <summary>
        /// Lists every log entry type by Code, with the currently allowed ones checked; CheckedMin
        /// 0 allows checking none. On OK the filter is cleared and rebuilt from the checked codes,
        /// then the log is reloaded; cancelling leaves the filter as it was.
        /// </summary>
        private void btnLogFilter_Click(object sender, EventArgs e)
        {
            IList<string> result;
            using (FrmGenericChecked form = new FrmGenericChecked())
            {
                form.HeaderImage = Properties.Resources.FormTitles_setlogfilter;
                form.Values.ColumnHeaders = CommonMethods.elledorStringArrayToListString(new string[] { "Log Types" });
                form.Values.SortMember = 0;
                form.Values.CheckedMin = 0;

                List<string> values;
                foreach (LogEntryType entryType in _logEntryTypeManager)
                {
                    values = new List<string>(1);
                    values.Add(entryType.Description);
                    form.Values.Items.Add(entryType.Code, values);

                    if (_logEntryTypeManager.IsAllowed(entryType.EntryType))
                    {
                        form.Values.CheckedItems.Add(entryType.Code);
                    }
                }

                if (form.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                result = form.Values.CheckedItems;
            }

            _logEntryTypeManager.ResetFilter();
            foreach (string item in result)
            {
                _logEntryTypeManager.AddAllowedType(item);
            }

            LoadLog();
        }
        /// <summary>
        /// Opens a free-text editor tied to the IncidentLog entry field and logs the text only when
        /// the dialog returns OK.
        /// </summary>
        private void btnLogAdd_Click(object sender, EventArgs e)
        {
            FrmEditText.ModelInformation modelInfo = new FrmEditText.ModelInformation(new IncidentLogTable());
            modelInfo.ModelName = "Incident";
            modelInfo.TableName = "IncidentLog";
            modelInfo.TableFieldName = IncidentLog.C_ENTRY;
            modelInfo.TableInstance = new IncidentLogTable();

            DialogResult result = DialogResult.None;
            string sourceText = null;
            using (FrmEditText form = new FrmEditText(modelInfo))
            {
                form.Text = "COMMAND";
                form.LabelText = "Log Text";
                form.HeaderImage = Properties.Resources.FormTitles_addlogentry;

                result = form.ShowDialog(this);
                sourceText = form.SourceText;
            }


            if (result == DialogResult.OK)
            {
                // Free text typed by the user is logged as Add_Log_Entry.
                AddLogEntry(sourceText, Enum_LogEntryTypes.Add_Log_Entry, incidentDeviceID);
            }
        }

        private void btnCheckListEdit_Click(object sender, EventArgs e)
        {
            EditCheckList();
        }
        /// <summary>
        /// While true, lvCheckList_ItemChecked returns at once, so check changes made during that
        /// time are neither saved nor logged.
        /// </summary>
        bool lvCheckList_Loading = false;
        /// <summary>
        /// Reloads the checklist row by key, writes the new checked state, saves it, then logs the
        /// item name as Checklist_Item_Checked or Checklist_Item_Uncheck.
        /// </summary>
        private void lvCheckList_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (lvCheckList_Loading) return;

            try
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    IncidentChecklistTable table = new IncidentChecklistTable();
                    // The ListView item's Name holds the checklist row key. Errors are traced and
                    // shown to the user, and no log entry is written.
                    table.FillByPk(CommonMethods.ReadInt32(e.Item.Name));
                    // If no row matches the key, nothing is saved or logged.
                    if (table.Rows.Count > 0)
                    {
                        IncidentChecklist ic = new IncidentChecklist(table, table.DataTable.Rows[0]);
                        ic.IsChecked = e.Item.Checked;
                        table.Update();

                        if (ic.IsChecked)
                        {
                            AddLogEntry(ic.Name, Enum_LogEntryTypes.Checklist_Item_Checked, incidentDeviceID);
                        }
                        else
                        {
                            AddLogEntry(ic.Name, Enum_LogEntryTypes.Checklist_Item_Uncheck, incidentDeviceID);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(String.Format("{0}: An error occurred while saving a checklist item - {1}", DateTime.Now, ex));
                    MessageForm.Show(this, "The checklist item could not be saved: " + ex.Message, "Checklist Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            finally
            {
                // The cursor is reset in finally, so it returns to normal after an error too.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Shared by several menu items: the New and Open items pick their tabs, and any other
        /// sender opens the dialog on the Auto tab.
        /// </summary>
        private void OpenIncidentHandler(object sender, EventArgs e)
        {
            if (sender == newIncidentToolStripMenuItem)
            {
                SelectIncident(FrmIncidentTab.New);
                return;
            }
            else if (sender == openIncidentToolStripMenuItem)
            {
                SelectIncident(FrmIncidentTab.Find);
                return;
            }

            SelectIncident(FrmIncidentTab.Auto);
        }
        private void endIncidenttoolStripMenuItem_Click(object sender, EventArgs e)
        {
            // After ending the incident the window title goes back to plain "COMMAND".
            EndIncident();
            this.Text = "COMMAND";
        }
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void assignRemotesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Devices are looked up starting one year before the incident row was created.
            ConduitManager.AttachNewDevices(incident.RowCreated.AddYears(-1), true, true);
        }
        /// <summary>
        /// Every item in the incident menu is enabled only when an incident with an IncidentID
        /// above zero is loaded; expiredTimers drives both timer items.
        /// </summary>
        private void incidentToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            bool deviceManagement = false;
            bool editIncidentDetails = false;
            bool newChart = false;
            bool expiredTimers = false;
            bool changeOverview = false;
            bool find = false;
            bool integrations = false;
            bool saveTemplate = false;

            if (incident != null && incident.IncidentID > 0)
            {
                deviceManagement = true;
                editIncidentDetails = true;
                newChart = true;
                expiredTimers = true;
                changeOverview = true;
                find = true;
                saveTemplate = true;
                integrations = true;
            }

            assignRemotesToolStripMenuItem.Enabled = deviceManagement;
            editIncidentDetailsToolStripMenuItem.Enabled = editIncidentDetails;
            newChartToolStripMenuItem.Enabled = newChart;
            expiredTimersToolStripMenuItem.Enabled = expiredTimers;
            timersToolStripMenuItem.Enabled = expiredTimers;
            pARReportToolStripMenuItem.Enabled = changeOverview;
            findToolStripMenuItem.Enabled = find;
            toolStripMenuItem1.Enabled = integrations;
            saveTemplateToolStripMenuItem.Enabled = saveTemplate;
        }
        /// <summary>
        /// Report items follow the same rule as the incident menu: all are disabled and
        /// patientReports enables two items.
        /// </summary>
        private void reportToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            bool responder = false;
            bool equipment = false;
            bool company = false;
            bool patientReports = false;
            bool byhospital = false;
            bool transportmanifest = false;
            bool identityVerificationPeople = false;
            bool PIV = false;
            bool ICSForms = false;
            bool GraceStatus = false;
            if (incident != null && incident.IncidentID > 0)
            {
                responder = true;
                equipment = true;
                company = true;
                patientReports = true;
                byhospital = true;
                transportmanifest = true;
                identityVerificationPeople = true;
                PIV = true;
                ICSForms = true;
                // The grace status report also depends on the GraceCommunication setting. The
                // item is hidden whenever the report is unavailable.
                GraceStatus = Properties.Settings.Default.GraceCommunication;
            }

            responderQualificationsToolStripMenuItem.Enabled = responder;
            equipmentQualificationsToolStripMenuItem.Enabled = equipment;
            companyQualificationsToolStripMenuItem.Enabled = company;
            patientReportByAssignedLocationToolStripMenuItem.Enabled = patientReports;
            patientReportByHospitalToolStripMenuItem.Enabled = byhospital;
            patientReportToolStripMenuItem.Enabled = patientReports;
            transportManifestToolStripMenuItem.Enabled = transportmanifest;
            identityVerificationToolStripMenuItem.Enabled = identityVerificationPeople;
            pivToolStripMenuItem.Enabled = PIV;
            iCSFormsToolStripMenuItem.Enabled = ICSForms;
            graceStatusToolStripMenuItem.Enabled = GraceStatus;
            // Visibility mirrors GraceStatus, so the item is shown only when it is enabled.
            if (GraceStatus == false)
            {
                graceStatusToolStripMenuItem.Visible = false;
            }
            else
            {
                graceStatusToolStripMenuItem.Visible = true;
            }
        }
        /// <summary>
        /// Needs a loaded incident and at least one tab. The map tab allows only refresh, a diagram
        /// tab allows zoom, auto layout and refresh, and any other tab leaves all three disabled.
        /// </summary>
        private void viewToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            bool isZoomMode = false;
            bool isAutoLayout = false;
            bool isRefresh = false;

            if (incident != null && incident.IncidentID > 0 && tabControl1.TabCount > 0)
            {
                if (tabControl1.SelectedTab == tabMap)
                {
                    isRefresh = true;
                }
                else if (tabControl1.SelectedTab.Tag as string == "Diagram Page")
                {
                    isZoomMode = true;
                    isAutoLayout = true;
                    isRefresh = true;
                }
            }

            zoomToolStripMenuItem.Enabled = isZoomMode;
            autolayoutToolStripMenuItem.Enabled = isAutoLayout;
            refreshToolStripMenuItem.Enabled = isRefresh;
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The splash message has two lines, the product version and the license key.
            StringBuilder sb = new StringBuilder("Version ");
            sb.AppendLine(Application.ProductVersion);
            sb.Append("Key: ");
            sb.AppendLine(Program.LicenseKey);
            using (Elledor.Common.Startup.SplashForm splashForm = new Elledor.Common.Startup.SplashForm(0, true, sb.ToString()))
            {
                splashForm.Font = Command.Properties.Settings.Default.SplashFont;
                splashForm.MessageColor = Command.Properties.Settings.Default.SplashFontColor;
                splashForm.BackgroundImage = global::Elledor.App.Command.Properties.Resources.CommandSplash;
                splashForm.MessageBoxPlacement = Command.Properties.Settings.Default.SplashMsgBox;
                splashForm.StartPosition = FormStartPosition.CenterParent;
                splashForm.ShowDialog(this);
            }
        }
        #endregion

        /// <summary>
        /// Reuses the form held in frmExpiredTimers: if hidden it is shown with this window as
        /// owner, otherwise it is given focus, and in both cases a minimized window is restored.
        /// Exceptions are ignored.
        /// </summary>
        private void expiredTimersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (!(frmExpiredTimers.Visible))
                {
                    frmExpiredTimers.Show(this);
                    if (frmExpiredTimers.WindowState == FormWindowState.Minimized)
                        frmExpiredTimers.WindowState = FormWindowState.Normal;

                }
                else
                {
                    if (frmExpiredTimers.WindowState == FormWindowState.Minimized)
                        frmExpiredTimers.WindowState = FormWindowState.Normal;
                    frmExpiredTimers.Focus();
                }
            }
            catch { }
        }

        /// <summary>
        /// Lists the responder qualifications found for the incident, requires at least one to be
        /// checked (CheckedMin 1), and on OK runs the responder qualifications report for the
        /// checked codes.
        /// </summary>
        private void personnelQualificationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (FrmGenericChecked frm = new FrmGenericChecked())
            {
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.ShowSelectAll = false;
                frm.ShowDeselectAll = false;
                frm.UsePrintMode = true;

                frm.HeaderImage = Properties.Resources.FormTitles_respqualreport;
                frm.Values.ColumnHeaders = CommonMethods.elledorStringArrayToListString(new string[] { "Qualification" });

                Dictionary<String, List<string>> items = new Dictionary<String, List<string>>();
                TraxQualificationTable table = new TraxQualificationTable();
                table.FillResponderQualsByIncident(incident.IncidentID);

                for(int r = 0;r < table.Rows.Count;r++)
                {
                    TraxQualification tq = table[r];
                    // Each IdentityCode is both the item key and its only column; Dictionary.Add
                    // throws an ArgumentException if a code repeats.
                    items.Add(tq.IdentityCode, CommonMethods.elledorStringArrayToListString(new string[] { tq.IdentityCode }));
                }

                frm.Values.ColumnAutoSize = false;
                // Auto sizing is off, so the single column is fixed at 300 pixels.
                frm.Values.ColumnWidths = new List<int>(new int[] { 300 });
                frm.Values.Items = items;
                frm.Values.SortMember = 0;
                frm.Values.CheckedMin = 1;

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    List<string> identityCodesToInclude = frm.Values.CheckedItems;

                    Elledor.Report.ReportObjects.CommandReport report = new Elledor.Report.ReportObjects.CommandReport();
                    report.RunResponderQuals(this.incident.IncidentID, identityCodesToInclude);
                    report.ShowDialog();
                }
            }
        }
    }
}
