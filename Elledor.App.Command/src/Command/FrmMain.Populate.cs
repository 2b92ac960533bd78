/*
 * Rebuilds an incident's command screen from the database and seeds a new incident's checklist,
 * ranks and assignments from default templates. PopulateDiagram first rebuilds each saved diagram
 * page with its assignment nodes and notes. It then adds any incident assignments not yet placed,
 * and finally puts every assigned resource on the diagram or, for teams, on the map.
 * ResetDiagramAndMap undoes the page and view state, and the location helpers turn stored degree,
 * minute and second rows into map points. The log methods share _logEntryTypeManager and
 * lvLogContents: the shown code creates the manager only in LoadLog, AddLogEntry and
 * DisplayLogEntry both read it, and DisplayLogEntry keeps lvLog sorted by time with no duplicate
 * log IDs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.Windows.Forms;

using Elledor.App.Command.Conduit;
using Elledor.App.Command.Timers;

using Elledor.Common.ScanHandling;

using Elledor.UIControls;
using Elledor.UIControls.Diagram;
using Elledor.UIControls.Diagram.WinGo;
using Elledor.UIControls.Map;

using Elledor.Common.Interfaces.Data;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.DataAccess.Views.Incident;

namespace Elledor.App.Command
{
	public partial class FrmMain : Form, IUIDestination, IUISource, ICommonScanDestination, IScanDestination
	{
        #region Populate
        #region Populate Diagram
        /// <summary>
        /// Works in three passes over incident data: saved diagram pages and their nodes, then
        /// incident assignments not yet on any page, then the incident's resources placed under
        /// their assignments. It ends by resolving node links and moving focus to the first diagram
        /// tab. Reads incident.IncidentID throughout, so incident must be set.
        /// </summary>
        private void PopulateDiagram()
        {
            #region Table Variables
            // Most of these tables are reused inside loops, and each is cleared before it is
            // refilled, so that [0] reads the row from the latest fill.
            IncidentDiagramTable incidentDiagramTable = new IncidentDiagramTable();
            // A separate node table for parent lookups, so refilling it inside the node loop does
            // not touch incidentDiagramNodeTable, whose rows are being enumerated through
            // SequenceIncidentDiagramNodes.
            IncidentDiagramNodeTable incidentDiagramNodeTable_sub = new IncidentDiagramNodeTable();
            IncidentDiagramNodeTable incidentDiagramNodeTable = new IncidentDiagramNodeTable();
            TraxAssignmentTable traxAssignmentTable = new TraxAssignmentTable();
            TraxTeamTable traxTeamTable = new TraxTeamTable();
            IncidentAssignmentTable incidentAssignmentTable_sub = new IncidentAssignmentTable();
            IncidentAssignmentTable incidentAssignmentTable = new IncidentAssignmentTable();
            IncidentTraxTable incidentTraxTable = new IncidentTraxTable();
            TraxTable traxTable = new TraxTable();
            TraxCardTable traxCardTable = new TraxCardTable();
            TraxPersonTable traxPersonTable = new TraxPersonTable();
            TraxEquipmentTable traxEquipmentTable = new TraxEquipmentTable();
            IncidentTraxMedicalHistoryTable incidentTraxMedicalHistoryTable = new IncidentTraxMedicalHistoryTable();
            LocationTable locationTable = new LocationTable();
            #endregion

            #region Populate Diagram and Map
            incidentDiagramTable.FillByIncidentID(incident.IncidentID);

            // Trax IDs of assignments already rebuilt from saved nodes; the second pass skips
            // these so an assignment is not added twice.
            List<int> addedTraxIDs = new List<int>();
            // Notes are held back until every page's assignment nodes exist, because a note is
            // attached to its parent node's trax. Each entry is object[] { text, node ID, parent
            // node ID }.
            ArrayList notes = new ArrayList();
            // Remembered for the focus step at the end.
            TabPage shownPage = tabControl1.SelectedTab;

            // Create the "Hidden" View (implied index 0)
            viewManager.CreateNewCommandView(-1, "Hidden View");

            // One tab and one command view per saved diagram row; the first row's tab is left
            // without a title.
            for (int diagram = 0; diagram < incidentDiagramTable.Rows.Count; diagram++)
            {
                IncidentDiagram incidentDiagram = incidentDiagramTable[diagram];
                // The "Diagram Page" tag is how ResetDiagramAndMap later finds these tabs to
                // remove them.
                TabPage cDTabPage = new TabPage(diagram == 0 ? string.Empty : incidentDiagram.PageName) { Tag = "Diagram Page" };

                GoCommandView newView = viewManager.CreateNewCommandView(incidentDiagram.IncidentDiagramID, incidentDiagram.PageName) as GoCommandView;
                newView.ZoomComplete += new EventHandler(newView_ZoomComplete);

                viewManager.ActiveView = newView;
                cDTabPage.Controls.Add(newView);

                // Views already holds the hidden view plus the view just created, so Count - 2 is
                // this diagram's own position. For example, the first diagram gives Count 2 and
                // index 0, and the second gives Count 3 and index 1, so diagram tabs stay in order
                // ahead of the other tabs.
                tabControl1.TabPages.Insert(viewManager.Views.Count - 2, cDTabPage);

                incidentDiagramNodeTable.Clear();
                incidentDiagramNodeTable.FillByIncidentDiagramID(incidentDiagram.IncidentDiagramID);

                // Nodes are taken in the order SequenceIncidentDiagramNodes returns, not in raw
                // table order.
                IEnumerable<IncidentDiagramNode> incidentDiagramNodes = SequenceIncidentDiagramNodes(incidentDiagramNodeTable);

                foreach (IncidentDiagramNode incidentDiagramNode in incidentDiagramNodes)
                {
                    if (!incidentDiagramNode.IsNote)
                    {
                        traxAssignmentTable.Clear();
                        // A non-note node carries the assignment's trax ID; [0] expects that
                        // assignment row to exist.
                        traxAssignmentTable.FillByPk(incidentDiagramNode.TraxID);
                        TraxAssignment traxAssignment = traxAssignmentTable[0];
                        addedTraxIDs.Add(traxAssignment.TraxID);
                        traxTeamTable.Clear();
                        traxTeamTable.FillByPk(incidentDiagramNode.TraxID);

                        IResourceParentInfo resourceParentInfo;
                        // A trax that has a team row is rebuilt as a team; any other is rebuilt as
                        // a plain assignment.
                        if (traxTeamTable.DataTable.Rows.Count > 0)
                            resourceParentInfo = new TeamInfo(traxTeamTable[0]);
                        else
                            resourceParentInfo = new AssignmentInfo(traxAssignment);

                        // int.MinValue marks a node with no parent; otherwise the parent node's
                        // trax becomes the parent.
                        if (incidentDiagramNode.IncidentDiagramParentNodeID != int.MinValue)
                        {
                            incidentDiagramNodeTable_sub.Clear();
                            incidentDiagramNodeTable_sub.FillByPk(incidentDiagramNode.IncidentDiagramParentNodeID);
                            resourceParentInfo.ParentTraxID = incidentDiagramNodeTable_sub[0].TraxID;
                        }

                        // A team with exactly one team row and an organization may be re-parented.
                        // If the team has one incident trax row that is linked to an incident
                        // assignment, that assignment's trax replaces the parent set from the node
                        // above. For example, a node parented under trax 40 but linked to an
                        // assignment with trax 55 ends up under 55.
                        if (resourceParentInfo is ITeamInfo && traxTeamTable.DataTable.Rows.Count == 1)
                        {
                            TraxTeam traxTeam = traxTeamTable[0];
                            if (traxTeam.OrgTraxID != int.MinValue)
                            {
                                resourceParentInfo.SetItemOrganization(traxTeam.OrgTraxID, traxTeam.Table.Transaction);
                                IncidentTraxTable teamTraxTable = new IncidentTraxTable();
                                teamTraxTable.FillByIncident(incident.IncidentID, incidentDiagramNode.TraxID);
                                if (teamTraxTable.DataTable.Rows.Count == 1)
                                {
                                    IncidentTrax teamTrax = teamTraxTable[0];
                                    if (teamTrax.IncidentAssignmentID != int.MinValue)
                                    {
                                        IncidentAssignmentTable teamAssignmentTable = new IncidentAssignmentTable();
                                        teamAssignmentTable.FillByPk(teamTrax.IncidentAssignmentID);
                                        IncidentAssignment teamAssignment = teamAssignmentTable[0];

                                        resourceParentInfo.ParentTraxID = teamAssignment.AssignmentTraxID;
                                    }
                                }
                            }
                        }

                        // Recreated with the saved diagram and node IDs and the saved visibility,
                        // so the node maps back to its existing row.
                        viewManager.RecreateAssignmentNode(resourceParentInfo, incidentDiagramNode.IncidentDiagramID, incidentDiagramNode.IncidentDiagramNodeID, incidentDiagramNode.IsVisible);
                    }
                    else
                    {
                        // Only the text and IDs are kept here; the note is created after all pages
                        // are built.
                        notes.Add(new object[] { incidentDiagramNode.NoteText, incidentDiagramNode.IncidentDiagramNodeID, incidentDiagramNode.IncidentDiagramParentNodeID });
                    }
                }
            }

            foreach (object[] note in notes)
            {
                // A note with a parent is recreated on that parent node's trax; one without a
                // parent is passed int.MinValue as its trax.
                if ((int)note[2] != int.MinValue)
                {
                    string noteText = (string)note[0];
                    int incidentDiagramNoteID = (int)note[1];
                    incidentDiagramNodeTable.Clear();
                    incidentDiagramNodeTable.FillByPk((int)note[2]);
                    viewManager.RecreateNote(noteText, incidentDiagramNodeTable[0].TraxID, incidentDiagramNoteID, false);
                }
                else
                {
                    viewManager.RecreateNote((string)note[0], int.MinValue, (int)note[1], false);
                }
            }

            // Only the hidden view exists when the incident has no saved diagram rows, so a
            // starting view is created instead.
            if (viewManager.Views.Count == 1)
                CreateInitialCommandView();

            incidentAssignmentTable_sub.FillByIncident(incident.IncidentID);

            for (int i = 0; i < incidentAssignmentTable_sub.Rows.Count; i++)
            {
                IncidentAssignment iA = incidentAssignmentTable_sub[i];
                // Off Scene is matched without regard to case. It is checked before the skip
                // below, so offSceneTraxID is set even when that assignment already came from a
                // saved node.
                if ("Off Scene".Equals(iA.TraxAssignment.Description, StringComparison.InvariantCultureIgnoreCase))
                    offSceneTraxID = iA.TraxAssignment.TraxID;

                if (addedTraxIDs.Contains(iA.TraxAssignment.TraxID))
                {
                    // already been added, this is a fail safe for the parent that has Parent set to Chiefs.
                    continue;
                }

                traxTeamTable.Clear();
                traxTeamTable.FillByPk(iA.TraxAssignment.TraxID);

                IResourceParentInfo resourceParentInfo;
                if (traxTeamTable.DataTable.Rows.Count > 0)
                {
                    TraxTeam tT = traxTeamTable[0];
                    resourceParentInfo = new TeamInfo(tT);
                    // Unlike the saved-node pass, this pass sets the team organization without
                    // checking OrgTraxID for int.MinValue.
                    resourceParentInfo.SetItemOrganization(tT.OrgTraxID, tT.Table.Transaction);
                }
                else
                    resourceParentInfo = new AssignmentInfo(iA.TraxAssignment);

                // Both flags are set on every assignment added in this pass.
                resourceParentInfo.IsItemMachineRead = true;
                resourceParentInfo.IsAssignmentMachineRead = true;
                viewManager.AddParentType(resourceParentInfo, false);
            }

            incidentTraxTable.Clear();
            incidentTraxTable.FillByIncident(incident.IncidentID);

            // Only incident trax rows with a positive assignment ID are placed; unassigned rows,
            // including those holding int.MinValue, are skipped.
            foreach (IncidentTrax incidentTrax in incidentTraxTable.Rows.Where(i => i.IncidentAssignmentID > 0))
            {
                incidentAssignmentTable.Clear();
                incidentAssignmentTable.FillByPk(incidentTrax.IncidentAssignmentID);

                // Anything other than exactly one assignment row is traced with the row count and
                // the incident trax ID, and the resource is skipped.
                if (incidentAssignmentTable.DataTable.Rows.Count != 1)
                {
                    Trace.WriteLine(string.Format("[{0:yyyy/MM/dd HH:mm:ss K}, PopulateDiagram] Unexpected row count ({1}) in IncidentAssignmentTable: IncidentTraxID={3}", DateTime.UtcNow, incidentAssignmentTable.DataTable.Rows.Count, incidentTrax.TraxID, incidentTrax.IncidentTraxID));
                    continue;
                }

                int traxID = incidentTrax.TraxID;
                // The assignment's own trax ID becomes the parent of whatever resource is created
                // below.
                int iAtraxID = incidentAssignmentTable[0].TraxAssignment.TraxID;

                traxTable.Clear();
                traxTable.FillByPk(traxID);

                // The cleared table is passed in and refilled by GetLatLongFromLocID; a missing
                // location gives a default point.
                locationTable.Clear();
                VELatLong newPoint = GetLatLongFromLocID(locationTable, incidentTrax.LocationID);

                // Chooses by the trax's reference type. Teams go only to the map as companies,
                // cards, equipment, responders and victims go to the diagram, and types with no
                // case are skipped.
                switch (traxTable[0].ReferenceTraxTypeID)
                {
                    case 7: // Off Scene
                        // Off Scene entries are not real resources, so we don't need to create a Resource and call CreateResourceNode().
                        break;
                    case 8: // On Scene
                        // On Scene entries are not real resources, so we don't need to create a Resource and call CreateResourceNode().
                        break;
                    case 9: // End Assignment
                        // End Assignment entries are not real resources, so we don't need to create a Resource and call CreateResourceNode().
                        break;
                    case (int)Enum_ReferenceTraxType.Card:
                        traxCardTable.Clear();
                        traxCardTable.FillByPk(traxID);
                        ICardInfo card = new CardInfo(traxCardTable[0]);
                        card.ParentTraxID = iAtraxID;
                        card.IsItemMachineRead = true;
                        AddResourceToDiagram(card, newPoint, false);
                        break;
                    case (int)Enum_ReferenceTraxType.Team:
                        traxTeamTable.Clear();
                        traxTeamTable.FillByPk(traxID);
                        elledorCommandMap1.AddNewCompany(new MapEntity(traxID, traxTeamTable[0].Name, "Company", newPoint));
                        break;
                    case (int)Enum_ReferenceTraxType.Equipment:
                        traxEquipmentTable.Clear();
                        traxEquipmentTable.FillByPk(traxID);
                        IEquipmentInfo equipment = new EquipmentInfo(traxEquipmentTable[0]);
                        equipment.ParentTraxID = iAtraxID;
                        equipment.IsItemMachineRead = true;
                        AddResourceToDiagram(equipment, newPoint, false);
                        break;
                    case (int)Enum_ReferenceTraxType.Responder:

                        traxPersonTable.Clear();
                        traxPersonTable.FillByPk(traxID);
                        TraxPerson tpR = traxPersonTable[0];
                        // A responder keeps the leader flag from its incident trax row.
                        PersonInfo personInfo = new PersonInfo(tpR, ItemType.Responder, incidentTrax.IsLeader);
                        personInfo.ParentTraxID = iAtraxID;
                        personInfo.IsItemMachineRead = true;
                        // The organization is set only when the person row has one.
                        if (tpR.TraxOrganization != null)
                            personInfo.SetItemOrganization(tpR.OrgTraxID, tpR.Table.Transaction);
                        #region Determine Trust Level
                        // Any error while reading the latest verify history is traced, and the
                        // responder is still added with the trust it had.
                        try
                        {
                            IncidentTraxVerifyHistory verifyInfo = new LatestVerifyHistoryView().Fill(personInfo.TraxID, incident.IncidentID);
                            if (verifyInfo != null)
                                personInfo.UpdateTrust(verifyInfo);
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(string.Format("Unable to determine trust level for responder '{0}': {1}", personInfo.IdentityCode, ex));
                        }
                        #endregion
                        AddResourceToDiagram(personInfo, newPoint, false);
                        break;
                    case (int)Enum_ReferenceTraxType.Victim:
                        traxPersonTable.Clear();
                        traxPersonTable.FillByPk(traxID);
                        TraxPerson tpV = traxPersonTable[0];
                        IPersonInfo victimInfo = new PersonInfo(tpV, ItemType.Victim);
                        victimInfo.IsItemMachineRead = true;
                        victimInfo.ParentTraxID = iAtraxID;
                        // Triage is set up before the newest medical history row is read. Any
                        // exception from that lookup or from copying the priority is traced, and
                        // the victim is added with the triage InitTriage left.
                        victimInfo.InitTriage();
                        #region Determine Victim Trust Level
                        incidentTraxMedicalHistoryTable.Clear();
                        try
                        {
                            IncidentTraxMedicalHistoryTable incidentTraxMedicalHistory = new IncidentTraxMedicalHistoryTable();
                            IncidentTraxMedicalHistory med = incidentTraxMedicalHistory.GetMaxByIncidentIDAndTraxID(incident.IncidentID, traxID);
                            victimInfo.Triage.PriorityCode = med.TriagePriorityCode;
                            victimInfo.Triage.PriorityName = med.TriagePriority;
                        }
                        catch(Exception ex)
                        {
                            Trace.WriteLine(string.Format("PopulateDiagram error for victim: {0}", ex));
                        }
                        #endregion
                        AddResourceToDiagram(victimInfo, newPoint, false);
                        break;
                }
            }

            // All locations and nodes have been added, now resolve all the relationships
            viewManager.ResolveNodeRelationships();

            #region Focus --> Personnel Diagram page
            // Where inserting pages ahead of the selected page left the selected index as it was (index 0 then names
            // the first diagram page while the old page stays shown), selecting the old page first makes index 0 show.
            tabControl1.SelectedTab = shownPage;
            tabControl1.SelectedIndex = 0;
            #endregion
            // Runs after the diagram tab is selected and all resources are placed.
            LoadLocation();
            
            #endregion
        }
        #endregion
        /// <summary>
        /// Finds this trax's row in the current incident and returns its location; with no row it
        /// returns a default point.
        /// </summary>
        VELatLong GetLatLongFromTraxID(int traxID)
        {
            IncidentTraxTable incidentTraxTable = new IncidentTraxTable();
            incidentTraxTable.FillByUniqueID(traxID, incident.IncidentID);

            if (incidentTraxTable.Rows.Count > 0)
            {
                return GetLatLongFromLocID(incidentTraxTable[0].LocationID);
            }
            return new VELatLong();
        }

        /// <summary>
        /// Uses a fresh LocationTable so that callers without one of their own do not need to
        /// manage it.
        /// </summary>
        VELatLong GetLatLongFromLocID(int locationID)
        {
            return GetLatLongFromLocID(new LocationTable(), locationID);
        }

        /// <summary>
        /// The given table is filled but not cleared here, so callers pass a new or cleared table
        /// for [0] to be this location's row. int.MinValue means no location and gives a default
        /// point.
        /// </summary>
        VELatLong GetLatLongFromLocID(LocationTable locTable, int locationID)
        {
            VELatLong vePoint = new VELatLong();
            if (locationID != int.MinValue)
            {
                locTable.FillByPk(locationID);
                Location location = locTable[0];
                // Degrees, minutes, seconds and second fractions are passed as floats for latitude
                // and then longitude; a direction value of zero or more passes true.
                vePoint.SetDMST((float)location.LatitudeDegrees,
                                (float)location.LatitudeMinutes,
                                (float)location.LatitudeSeconds,
                                (float)location.LatitudeSecondFractions,
                                (location.LatitudeDirection >= 0),
                                (float)location.LongitudeDegrees,
                                (float)location.LongitudeMinutes,
                                (float)location.LongitudeSeconds,
                                (float)location.LongitudeSecondFractions,
                                (location.LongitudeDirection >= 0));
            }
            return vePoint;
        }

        /// <summary>
        /// Clears everything PopulateDiagram built so that it can run again. Other tabs are left in
        /// place.
        /// </summary>
        void ResetDiagramAndMap()
        {
            for (int i = 0; i < tabControl1.TabPages.Count; i++)
            {
                if ((string)tabControl1.TabPages[i].Tag == "Diagram Page")
                {
                    // Stepping i back after RemoveAt rechecks the tab that moved into slot i. With
                    // tabs [D, D, X], both diagram tabs go and X stays.
                    tabControl1.TabPages.RemoveAt(i--);
                    continue;
                }
            }
            if (null == incident)
            {
                // With no incident loaded, the view manager is reset with int.MinValue as the
                // incident ID.
                viewManager.Reset(int.MinValue, _incidentDeviceUID);
            }
            else
            {
                viewManager.Reset(incident.IncidentID, _incidentDeviceUID);
            }

            // The map is touched only when it is licensed.
            if (Program.MapLicensed)
            {
                elledorCommandMap1.ResetMap();
            }

            // Command timers are cleared along with the diagram.
            _commandTimers.Clear();
        }

        #region Create Checklist
        /// <summary>
        /// Seeds the checklist only when the incident has none yet, copying every item of the first
        /// default checklist template. Each item added is logged, and one Update writes the whole
        /// batch at the end. With no default template or no items, nothing is created.
        /// </summary>
        private void CreateCheckList()
        {
            IncidentChecklistTable incidentChecklistTable = new IncidentChecklistTable();
            incidentChecklistTable.FillByIncident(incident.IncidentID);
            if (incidentChecklistTable.Rows.Count <= 0)
            {
                TemplateTable templateTable = new TemplateTable();
                templateTable.FillByDefault(Enum_TemplateTypeCode.Checklist);
                if (templateTable.Rows.Count > 0)
                {
                    TemplateItemTable templateItemTable = new TemplateItemTable();
                    templateItemTable.FillByType(Enum_TemplateTypeCode.Checklist, templateTable[0].TemplateID);
                    if (templateItemTable.Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow dr in templateItemTable.DataTable.Rows)
                        {
                            IncidentChecklist newRow = incidentChecklistTable.NewRow();
                            newRow.IncidentID = incident.IncidentID;
                            newRow.IsChecked = false;
                            // Protection, name and ordinal come from the template item row; every
                            // new item starts unchecked.
                            newRow.IsProtected = CommonMethods.Readbool(dr[TemplateItem.C_ISPROTECTED]);
                            newRow.Name = CommonMethods.ReadString(dr[TemplateItem.C_NAME]);
                            newRow.Ordinal = CommonMethods.ReadInt16(dr[TemplateItem.C_ORDINAL]);
                            incidentChecklistTable.Add(newRow);

                            // AddLogEntry returns at once while the incident ID is below 1, so
                            // these items are logged only for a saved incident.
                            AddLogEntry(newRow.Name, Enum_LogEntryTypes.Checklist_Item_Added, this.incidentDeviceID);
                        }
                        incidentChecklistTable.Update();
                    }
                }
            }
        }
        #endregion
        #region Create Initial Ranks
        /// <summary>
        /// ttcArr and rcArr are parallel: index i pairs a template type with the reference category
        /// its items are stored under, and today there is one pair. Each item of the default rank
        /// template is added or updated as an incident reference with its code, name and ordinal.
        /// </summary>
        private void CreateInitialRanks()
        {
            Enum_TemplateTypeCode[] ttcArr = new Enum_TemplateTypeCode[] { Enum_TemplateTypeCode.Rank };
            Enum_ReferenceCategory[] rcArr = new Enum_ReferenceCategory[] { Enum_ReferenceCategory.PersonRank };
            for (int i = 0; i < ttcArr.Length; i++)
            {
                TemplateItemTable tit = new TemplateItemTable();
                tit.FillByDefault(ttcArr[i]);
                if (tit != null && tit.Rows.Count > 0)
                {
                    IncidentReferenceTable irt = new IncidentReferenceTable();
                    foreach (TemplateItem ti in tit.Rows)
                    {
                        irt.AddUpdate(rcArr[i], ti.Code, ti.Name, ti.Ordinal, incident.IncidentID);
                    }
                }
            }
        }
        #endregion
        #region CreateInitialAssignments
        /// <summary>
        /// Returns early when there is no default assignment template or the template has no items.
        /// Otherwise each item is matched to an existing assignment by description, or a new level
        /// 1 row is built with the item's code and the configured organization.
        /// </summary>
        private void CreateInitialAssignments()
        {
            TemplateTable templateT = new TemplateTable();
            templateT.FillByDefault(Enum_TemplateTypeCode.Assignment);
            if (templateT.DataTable.Rows.Count < 1)
                return;

            TemplateItemTable templateITable = new TemplateItemTable();
            templateITable.FillByType(Enum_TemplateTypeCode.Assignment, templateT[0].TemplateID);
            if (templateITable.DataTable.Rows.Count < 1)
                return;

            TraxAssignmentTable traxAssignmentTable = new TraxAssignmentTable();
            for (int i = 0; i < templateITable.DataTable.Rows.Count; i++)
            {
                TemplateItem templateItem = templateITable[i];
                TraxAssignment traxAssignment = traxAssignmentTable.FillByDescription(templateItem.Name, null);

                if (traxAssignment == null)
                {
                    traxAssignment = traxAssignmentTable.NewRow();
                    traxAssignment.Description = templateItem.Name;
                    traxAssignment.IdentityCode = templateItem.Code;
                    traxAssignment.Level = 1;
                    traxAssignment.OrgTraxID = Program.CommandSettings.OrgID;
                }

                IAssignmentInfo iaInfo = new AssignmentInfo(traxAssignment);
                // The organization details are copied from the command settings for both found and
                // new assignments before the assignment is added.
                iaInfo.Organization.CopyFrom(Program.CommandSettings);
                AddNewAssignment(iaInfo);

                // Checked after AddNewAssignment, so offSceneTraxID takes whatever TraxID the row
                // holds at that point.
                if ("Off Scene".Equals(traxAssignment.Description, StringComparison.InvariantCultureIgnoreCase))
                    offSceneTraxID = traxAssignment.TraxID;
            }
        }
        #endregion
        #region Load Checklist
        /// <summary>
        /// Binds the incident's checklist rows to lvCheckList, with names shown and checklist IDs
        /// as values, then checks the stored checked items. lvCheckList_Loading is true for the
        /// whole binding and checking and false afterwards.
        /// </summary>
        private void LoadCheckList()
        {
            IncidentChecklistTable incidentChecklistTable = new IncidentChecklistTable();
            incidentChecklistTable.FillByIncident(incident.IncidentID);

            lvCheckList_Loading = true;
            lvCheckList.View = System.Windows.Forms.View.Details;
            lvCheckList.CheckBoxes = true;
            lvCheckList.MultiSelect = false;
            lvCheckList.elledorColumnAutoSize = false;
            // The single column fills the list's width less 4.
            lvCheckList.Columns.Add("Description", lvCheckList.Width - 4);
            lvCheckList.DisplayMember = new string[] { IncidentChecklist.C_NAME };
            lvCheckList.ValueMember = IncidentChecklist.C_INCIDENTCHECKLISTID;
            lvCheckList.DataSource = incidentChecklistTable.DataTable;

            List<string> checkedItems = new List<string>();
            foreach (System.Data.DataRow dr in incidentChecklistTable.DataTable.Rows)
            {
                if (CommonMethods.Readbool(dr[IncidentChecklist.C_ISCHECKED]))
                {
                    // IDs are collected as strings to match the value member used to check items.
                    checkedItems.Add(CommonMethods.ReadString(dr[IncidentChecklist.C_INCIDENTCHECKLISTID]));
                }
            }
            if (checkedItems.Count > 0)
                lvCheckList.elledorCheckedValues = checkedItems.ToArray();
            lvCheckList_Loading = false;
        }
        #endregion
        #region Load Log
        /// <summary>
        /// Clears the items, columns and lvLogContents first, so the ID check in DisplayLogEntry
        /// starts empty. Entries are read only for incidents listed in link rows whose parent is
        /// this incident, so with no link rows the log stays empty.
        /// </summary>
        private void LoadLog()
        {
            lvLog.Items.Clear();
            lvLog.Columns.Clear();
            lvLogContents.Clear();

            lvLog.View = System.Windows.Forms.View.Details;
            lvLog.CheckBoxes = false;
            lvLog.MultiSelect = false;
            lvLog.elledorColumnAutoSize = true;
            lvLog.Columns.Add("Log Type", 170);
            // 440 is the sum of the other three fixed columns (170 + 170 + 100), so Log Entry
            // takes the remaining width.
            lvLog.Columns.Add("Log Entry", lvLog.Width - 440);
            lvLog.Columns.Add("Time", 170);
            lvLog.Columns.Add("Device", 100);

            if (_logEntryTypeManager == null)
            {
                // The manager is created once and kept; AddLogEntry and DisplayLogEntry read it.
                _logEntryTypeManager = new LogEntryTypeManager();
            }

            IncidentLinkTable incidentLinkTable = new IncidentLinkTable();
            incidentLinkTable.FillByParentIncidentID(incident.IncidentID);
            if (incidentLinkTable.DataTable.Rows.Count > 0)
            {
                List<int> incidentIdCollection = new List<int>(incidentLinkTable.DataTable.Rows.Count);
                foreach (IncidentLink ilRow in incidentLinkTable.Rows)
                {
                    incidentIdCollection.Add(ilRow.IncidentID);
                }
                IncidentLogView incidentLogView = new IncidentLogView();
                incidentLogView.Fill(incidentIdCollection);

                foreach (System.Data.DataRow dr in incidentLogView.DataTable.Rows)
                {
                    DisplayLogEntry(dr);
                }
            }
        }
        #endregion
        #region Add Log Entry
        /// <summary>
        /// Writes one incident log row and shows it if its type passes the filter. Nothing is
        /// written when no incident is loaded or its ID is below 1.
        /// </summary>
        private void AddLogEntry(string entry, Enum_LogEntryTypes typecode, int incidentDeviceID)
        {
            if (incident == null || incident.IncidentID < 1)
            {
                // No incident record to associate log entries with (yet)...
                return;
            }

            string deviceName = string.Empty;
            int incidentId = incident.IncidentID;
            // Given a device, its name is shown and the entry goes to that device's incident.
            // Without one, the name is filled only when the current incident has exactly one
            // device.
            if (incidentDeviceID != int.MinValue)
            {
                IncidentDeviceTable incidentDeviceTable = new IncidentDeviceTable();
                incidentDeviceTable.FillByPk(incidentDeviceID);
                if (incidentDeviceTable.DataTable.Rows.Count == 1)
                {
                    deviceName = incidentDeviceTable[0].DeviceName;
                    incidentId = incidentDeviceTable[0].IncidentID;
                }
            }
            else
            {
                IncidentDeviceTable incidentDeviceTable = new IncidentDeviceTable();
                incidentDeviceTable.FillByIncidentID(incident.IncidentID);
                if (incidentDeviceTable.DataTable.Rows.Count == 1)
                {
                    deviceName = incidentDeviceTable[0].DeviceName;
                }
            }

            #region Update Times
            IncidentLogTable incidentLogTable = new IncidentLogTable();
            Column entryColumn = incidentLogTable.Columns[IncidentLog.C_ENTRY];
            // The entry is trimmed and cut to the column's maximum length; with a limit of 10, "
            // hello world!  " becomes "hello worl".
            string s = entry.Trim();
            if (s.Length > entryColumn.MaximumLength)
            {
                s = s.Substring(0, entryColumn.MaximumLength);
            }
            incidentLogTable.AddIncidentLog(incidentId, s, _logEntryTypeManager[typecode].Code);
            #endregion

            if (_logEntryTypeManager.IsAllowed(typecode))
            {
                // Reads row [0] of the log table just used to add the entry.
                IncidentLog logRow = incidentLogTable[0];
                DisplayLogEntry(logRow.IncidentLogID, _logEntryTypeManager.GetFiltered(logRow.TypeCode), logRow.Entry, logRow.RowCreated, deviceName);
            }
        }
        /// <summary>
        /// Turns a log view row into a display call; the RowVersion column supplies the timestamp.
        /// </summary>
        private void DisplayLogEntry(System.Data.DataRow logRecord)
        {
            if (null == logRecord)
                throw new ArgumentNullException("logRecord");

            DisplayLogEntry((int)logRecord["IncidentLogID"],
                             _logEntryTypeManager.GetFiltered((string)logRecord["TypeCode"]),
                             (string)logRecord["Entry"],
                             (DateTime)logRecord["RowVersion"],
                             (string)logRecord["DeviceName"]);
        }
        /// <summary>
        /// Adds one entry to lvLog in time order. An ID already shown, or a type the filter
        /// returned as null, is ignored.
        /// </summary>
        private void DisplayLogEntry(int incidentLogId, LogEntryType logEntryType, string entry, DateTime timestamp, string DeviceName)
        {
            if (lvLogContents.ContainsKey(incidentLogId))
                return;

            if (null == logEntryType)
                return;

            //Display local time in log.  RowVersion and Entry row to be in Local time 
            ListViewItem lvi = new ListViewItem(logEntryType.Description);
            // The raw timestamp is kept in Tag for the ordering checks below.
            lvi.Tag = timestamp;
            lvi.SubItems.Add(entry);
            // Local times are shown as they are; Utc and Unspecified values are converted with
            // ToLocalTime.
            lvi.SubItems.Add(timestamp.Kind == DateTimeKind.Local ? timestamp.ToString() : timestamp.ToLocalTime().ToString());
            lvi.SubItems.Add(DeviceName);
            // A timestamp equal to or later than the last item is appended. Otherwise the entry
            // goes before the first item that is strictly later, so with 10:00 and 10:05 shown,
            // 10:02 lands at index 1, and equal times keep the order they arrived in.
            if (lvLog.Items.Count == 0 || (DateTime)lvLog.Items[lvLog.Items.Count - 1].Tag <= timestamp)
            {
                lvLog.Items.Add(lvi);
            }
            else
            {
                int i;
                for (i = 0; i < lvLog.Items.Count; i++)
                {
                    if ((DateTime)lvLog.Items[i].Tag > timestamp)
                    {
                        break;
                    }
                }
                lvLog.Items.Insert(i, lvi);
            }
            // Records the ID so that a later reload or repeat call does not add the entry twice.
            lvLogContents[incidentLogId] = incidentLogId;
            // The view jumps to the new entry only when lvLogScrollToNew is set.
            if (this.lvLogScrollToNew)
            {
                this.lvLog.TopItem = lvi;
            }
        }
        #endregion
		#endregion
	}
}
