/*
 * Adds and edits the records of the current incident from the main command form: the incident
 * itself, its locations and checklist, and the assignments, teams, people, cards and patients
 * shown in the diagram. Each path opens a modal dialog, returns early if the user cancels, and
 * writes changes only after OK. Incident, location and checklist edits go straight through table
 * classes. Resource additions are handed on by raising _itemAdded or _resourcesMoved with the
 * incident ID and _incidentDeviceUID, then mirrored into viewManager's diagram, and into the map
 * for teams. Most failures are caught, traced or shown in a message box, and not rethrown.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;

using Elledor.App.Command.Conduit;
using Elledor.Common.ScanHandling;
using Elledor.UIControls;
using Elledor.UIControls.Diagram;
using Elledor.UIControls.Map;
using Elledor.UIControls.Windows.Forms;
using Elledor.UIControls.Windows.UserControls.Incident;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using ICSharpCode.SharpZipLib.Zip;
using Elledor.Common.Pii;
using Elledor.Common.Interfaces.Data;
using Elledor.DataAccess.Views.Incident;


namespace Elledor.App.Command
{
    public partial class FrmMain : Form, IUIDestination, IUISource,
        ICommonScanDestination
    {
        

        #region Instance Methods


        #region FrmMain

        

        #endregion

        #region Button Handling

        #region Reports

        /// <summary>
        /// Edits the current incident on a working copy, so the in-memory incident changes only
        /// after the database update commits. The dialog can ask for location edits through
        /// AddEditLocation while it is open.
        /// </summary>
        private void EditIncident()
        {
            // Subscribed before ShowDialog so the dialog can raise location requests while modal;
            // the handler is removed at the end whether or not the user pressed OK.
            FrmEditIncident frmEdit = new FrmEditIncident();
            frmEdit.AddEditLocation += AddEditLocation;

            // A new detached row from the same table gives the dialog its own copy, so cancelling
            // leaves the incident untouched.
            frmEdit.Values = new Incident(incident.Table, incident.Table.DataTable.NewRow());
            incident.Table.Copy(incident.DataRow, frmEdit.Values.DataRow);
            
            // The explicit assignments after the row copy set each edited field on the copy
            // directly through the Incident properties.
            frmEdit.Values.ApplicationCode = incident.ApplicationCode;
            frmEdit.Values.EndDate = incident.EndDate;
            frmEdit.Values.ExternalIncidentID = incident.ExternalIncidentID;
            frmEdit.Values.IncidentID = incident.IncidentID;
            frmEdit.Values.InProgress = incident.InProgress;
            frmEdit.Values.IsExternal = incident.IsExternal;
            frmEdit.Values.IsTraining = incident.IsTraining;
            frmEdit.Values.LocationID = incident.LocationID;
            frmEdit.Values.Name = incident.Name;
            frmEdit.Values.OrgTraxID = incident.OrgTraxID;
            frmEdit.Values.RunNumber = incident.RunNumber;
            frmEdit.Values.StartDate = incident.StartDate;
            frmEdit.Values.TypeID = incident.TypeID;

            if (frmEdit.ShowDialog() == DialogResult.OK)
            {
                // End-date rules: a cleared end date (DateTime.MinValue) on an incident that had
                // one means it was reopened, so it is marked in progress and logged as restarted.
                // For example, an incident ended earlier whose end date the user blanks becomes
                // InProgress = true. If both dates were already MinValue, InProgress keeps
                // whatever the dialog set.
                if (frmEdit.Values.EndDate.Equals(DateTime.MinValue))
                {
                    if (!incident.EndDate.Equals(DateTime.MinValue))
                    {
                        frmEdit.Values.InProgress = true;
                        AddLogEntry(string.Format("Edit {0}", string.IsNullOrEmpty(incident.Name) ? "Incident" : "Incident Name:" + incident.Name), Enum_LogEntryTypes.Incident_Restarted, incidentDeviceID);
                    }
                }

                // Any real end date forces InProgress to false, whatever the dialog's check box
                // held.
                if (!frmEdit.Values.EndDate.Equals(DateTime.MinValue))
                {
                    frmEdit.Values.InProgress = false;
                }

                // The connection comes from the factory and goes back to it in the finally block,
                // so it is returned on success and on failure alike.
                ConnectionFactory incidentFactory = new ConnectionFactory("Incident");
                System.Data.Common.DbConnection dbConnection = incidentFactory.Open();
                System.Data.Common.DbTransaction dbTransaction = dbConnection.BeginTransaction();

                try
                {
                    IncidentTable table = new IncidentTable();
                    // The update must run inside this transaction so that Commit or Rollback
                    // covers it.
                    table.Transaction = dbTransaction;

                    table.UpdateCommandIncident(frmEdit.Values);

                    dbTransaction.Commit();

                    // The in-memory incident is updated only after Commit succeeds.
                    // ApplicationCode, ExternalIncidentID and IncidentID are not copied back.
                    incident.RunNumber = frmEdit.Values.RunNumber;
                    incident.OrgTraxID = frmEdit.Values.OrgTraxID;
                    incident.LocationID = frmEdit.Values.LocationID;
                    incident.Name = frmEdit.Values.Name;
                    incident.TypeID = frmEdit.Values.TypeID;
                    incident.StartDate = frmEdit.Values.StartDate;
                    incident.EndDate = frmEdit.Values.EndDate;
                    incident.InProgress = frmEdit.Values.InProgress;
                    incident.IsTraining = frmEdit.Values.IsTraining;
                    incident.IsExternal = frmEdit.Values.IsExternal;

                    // The window title follows the saved name, e.g. "Flood" gives "COMMAND -
                    // Flood"; an empty name gives plain "COMMAND".
                    if (!string.IsNullOrEmpty(incident.Name))
                    {
                        Text = "COMMAND - " + incident.Name;
                    }
                    else
                    {
                        Text = "COMMAND";
                    }                        
                }
                catch (Exception ex)
                {
                    // A failed update or commit is rolled back and reported; the in-memory
                    // incident keeps its old values.
                    dbTransaction.Rollback();

                    MessageBox.Show(string.Format("EditIncident: {0}", ex.Message));
                }
                finally
                {
                    dbTransaction.Dispose();
                    incidentFactory.ReturnConnection(dbConnection);
                }

                // Runs after success or failure, so the End Incident menu item matches the
                // incident's InProgress value as it now stands.
                endIncidenttoolStripMenuItem.Enabled = incident.InProgress;

            }

            frmEdit.AddEditLocation -= AddEditLocation;
        }

        /// <summary>
        /// Handles a location request from the incident dialog. It edits the existing location when
        /// e.LocationID names one in the organisation, and otherwise creates one, then reports the
        /// result back through e.
        /// </summary>
        private void AddEditLocation(object sender, LocationEditEventArgs e)
        {
            LocationTable table = new LocationTable();
            Location row = null;

            // Loads only the locations of e.OrgTraxID, so SelectByPk can find a location only if
            // it belongs to that organisation.
            table.FillByOrg(e.OrgTraxID);

            if (e.LocationID > 0)
            {
                row = table.SelectByPk(e.LocationID);
            }

            // Covers both a LocationID of zero or less and an ID not found in that organisation;
            // the new row is tied to the requesting organisation.
            if (row == null)
            {
                row = table.NewRow();
                row.OrgTraxID = e.OrgTraxID;
            }

            using (FrmAddLocation dialog = new FrmAddLocation())
            {
                dialog.StartPosition = FormStartPosition.CenterParent;

                dialog.Values = row;

                Form parent;

                // The dialog is parented to the form that raised the request: the sender itself if
                // it is a form, the form holding it if it is a control, otherwise this main form.
                if (sender is Form)
                {
                    parent = (Form)sender;
                }
                else if (sender is Control)
                {
                    parent = ((Control)sender).FindForm();
                }
                else
                {
                    parent = this;
                }

                if (dialog.ShowDialog(parent) == DialogResult.OK)
                {
                    try
                    {
                        // Only a new row (LocationID zero or less) is added to the table; an
                        // existing row was edited in place by the dialog, and Update saves either
                        // kind.
                        if (row.LocationID <= 0)
                        {
                            table.Add(row);
                        }

                        table.Update();

                        // e is filled only after Update succeeds. The ID and name are read from
                        // the row after saving so the caller sees the values it now holds. On an
                        // error e.Changed is left as it was.
                        e.Changed = true;
                        e.LocationID = row.LocationID;
                        e.LocationName = row.Name;

                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(string.Format("AddEditLocation Error {0}", ex.Message));
                    }
                }
            }
        }

        #endregion

        #region Incidents

        #region EditCheckList

        /// <summary>
        /// Reconciles the incident's saved checklist with the list edited in the dialog. It runs
        /// three passes: delete the rows the user removed, update the names and ordinals of the
        /// ones kept, and add the new ones. It then saves once and reloads the checklist. For
        /// example, saved items {1,2,3} against edited items {1,3,new} delete 2, update 1 and 3,
        /// and insert the new item.
        /// </summary>
        private void EditCheckList()
        {
            FrmCheckListEdit frmEdit = new FrmCheckListEdit(incident);

            // The user has finished updating the checked off values and has handed them back.
            // 
            if (frmEdit.ShowDialog() == DialogResult.OK)
            {
                // A fresh copy of the saved rows is the baseline the user's table is compared
                // against.
                IncidentChecklistTable fromDatabase = new IncidentChecklistTable();
                fromDatabase.FillByIncident(incident.IncidentID);

                IncidentChecklistTable fromUserInput = frmEdit.Values;

                int index;

                // Walks backwards so indexes stay valid if a deleted row is taken out of the
                // collection while the loop runs.
                for (index = fromDatabase.DataTable.Rows.Count - 1; index >= 0; index--)
                {
                    // The filter matches the user's current rows with the same checklist ID; an
                    // empty result means the user removed that item.
                    DataView view = new DataView(
                        fromUserInput.DataTable,
                        string.Format("{0} = {1}",
                            IncidentChecklist.C_INCIDENTCHECKLISTID,
                            fromDatabase.DataTable.Rows[index][IncidentChecklist.C_INCIDENTCHECKLISTID].ReadInt32()),
                            "",
                        DataViewRowState.CurrentRows);

                    if (view.Count <= 0)
                    {
                        // The name is read and logged before Delete, because the current values of
                        // a deleted DataRow can no longer be read.
                        AddLogEntry(fromDatabase[index].Name, Enum_LogEntryTypes.Checklist_Item_Removed, incidentDeviceID);
                        // This entry has been removed by the user.
                        // 
                        fromDatabase.DataTable.Rows[index].Delete();
                    }
                }

                foreach (DataRow row in fromUserInput.DataTable.Rows)
                {
                    // Rows with a positive ID came from the database; new items from the dialog
                    // carry an ID of zero or less.
                    if (row[IncidentChecklist.C_INCIDENTCHECKLISTID].ReadInt32() > 0)
                    {
                        // This is an item that already exists in the table.
                        // 
                        IncidentChecklist database =
                            fromDatabase.SelectByPk(
                                row[IncidentChecklist.C_INCIDENTCHECKLISTID].ReadInt32());

                        // When the saved row matches, its name and ordinal take the user's values.
                        // A row whose ID does not match gets int.MinValue so the next pass adds it
                        // as new.
                        if (database.IncidentChecklistID == row[IncidentChecklist.C_INCIDENTCHECKLISTID].ReadInt32())
                        {
                            database.Name = row[IncidentChecklist.C_NAME].ReadString();
                            database.Ordinal = row[IncidentChecklist.C_ORDINAL].ReadInt16();
                        }
                        else
                        {
                            // This is a new item.
                            // 
                            row[IncidentChecklist.C_INCIDENTCHECKLISTID] = int.MinValue;
                        }
                    }
                }

                // Second pass: every row still marked with an ID of zero or less becomes a new
                // checklist entry for this incident, unchecked and unprotected, and is logged as
                // added.
                foreach (DataRow row in fromUserInput.DataTable.Rows)
                {
                    if (row[IncidentChecklist.C_INCIDENTCHECKLISTID].ReadInt32() <= 0)
                    {
                        IncidentChecklist entry = fromDatabase.NewRow();

                        entry.IncidentID = incident.IncidentID;
                        entry.IsChecked = false;
                        entry.IsProtected = false;
                        entry.Name = row[IncidentChecklist.C_NAME].ReadString();
                        entry.Ordinal = row[IncidentChecklist.C_ORDINAL].ReadInt16();

                        fromDatabase.Add(entry);

                        AddLogEntry(entry.Name, Enum_LogEntryTypes.Checklist_Item_Added, incidentDeviceID);
                    }
                }

                // One Update writes the deletes, edits and inserts gathered above; LoadCheckList
                // then refreshes the display from the saved data.
                fromDatabase.Update();

                LoadCheckList();
            }
        }

        #endregion 

        #endregion 

        #endregion 

        #region Resources

        #region Assignments

        /// <summary>Add's a new Assignment to the database and the diagram.  The user is asked for addition information.</summary>
        /// 
        private void AddNewAssignment(int parentID)
        {
            // Asks for the assignment details, seeding the dialog with the level chosen last time.
            TraxAssignment assignment;

            using (FrmAssignment dlg = new FrmAssignment(incident, _LastAssignmentLevel))
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                assignment = dlg.Values;
            }

            // Remembered so the next assignment dialog opens at the same level.
            _LastAssignmentLevel = assignment.Level;

            // The parent TraxID is passed through unchanged, and the organisation details come
            // from Program.CommandSettings.
            IAssignmentInfo info = new AssignmentInfo(assignment) { ParentTraxID = parentID };

            info.Organization.CopyFrom(Program.CommandSettings);

            AddNewAssignment(info);
        }

        /// <param name="info">Contains the info to use in dataConduit database functions.</param>
        private void AddNewAssignment(IResourceParentInfo info)
        {
            // Event arguments tie the item to the current incident and this command device.
            var e = new AddedUIEventArgs
            {
                Item = info,
                DeviceUID = _incidentDeviceUID,
                IncidentID = incident.IncidentID,
            };

            try
            {
                // The database step is done by whoever handles _itemAdded. A failure there is
                // traced and shown, but the diagram step below still runs.
                _itemAdded(this, e);
            }
            catch (Exception exc)
            {
                Trace.WriteLine(string.Format("{0}: The assignment '{1}' could not be added to the database - {2}.", DateTime.Now, info.Name, exc));
                MessageForm.Show(this, string.Format("There was a database error adding '{0}': {1}", info.Name, exc.Message), "Database Error");
            }

            try
            {
                // Added to the diagram in its own try block, so a diagram failure is reported
                // apart from the database outcome. The team path passes false here instead of
                // true.
                viewManager.AddParentType(info, true);
            }
            catch (Exception exc)
            {
                Trace.WriteLine(string.Format("{0}: The assignment '{1}' could not be added to the diagram - {2}.", DateTime.Now, info.Name, exc));
                MessageForm.Show(this, string.Format("There was a diagram error adding '{0}': {1}", info.Name, exc.Message), "Diagram Error");
            }
        }


        /// <summary>Add's a new Team to the database and the diagram.  The user is asked for additional information.</summary>
        /// 
        private void AddNewTeam(int parentID)
        {
            // Get the traxID for the parent assignment.
            // If it isn't supplied, use the 'On Scene' assignment.
            // 
            int assignmentTraxId = parentID > 0 ? parentID : int.MinValue;

            // Parent resolution when no parent was given: use the "On Scene" assignment, or "Off
            // Scene" if no "On Scene" exists. Take its TraxID on this incident, attaching it to
            // the incident first if needed. For example, parentID 0 becomes int.MinValue and
            // starts this lookup.
            if (assignmentTraxId <= 0)
            {
                TraxAssignmentTable assignments = new TraxAssignmentTable();
                assignments.FillByDescription("On Scene", null);

                // If there isn't an 'On Scene' assignment, try to use 'Off Scene'.
                // 
                if (assignments.Rows.Count <= 0)
                {
                    assignments.FillByDescription("Off Scene", null);
                }

                // If an 'On Scene' or 'Off Scene' assignment exists,
                // use it if attached to the incident.
                // 
                if (assignments.Rows.Count > 0)
                {
                    // Checks whether the chosen assignment is already attached to this incident.
                    IncidentAssignmentTable incidentAssignments = new IncidentAssignmentTable();
                    incidentAssignments.FillByUniqueID(incident.IncidentID, assignments[0].TraxID);

                    if (incidentAssignments.Rows.Count > 0)
                    {
                        assignmentTraxId = incidentAssignments[0].AssignmentTraxID;
                    }

                    // If the assignment isn't attached to the incident,
                    // then add it.
                    // 
                    else
                    {
                        // Attaches the assignment through the same path as a user-added one, with
                        // Command's organisation, then re-queries by the info's TraxID to get its
                        // ID on this incident.
                        IAssignmentInfo assignmentInfo = new AssignmentInfo(assignments[0]);

                        assignmentInfo.Organization.CopyFrom(Program.CommandSettings);

                        AddNewAssignment(assignmentInfo);

                        incidentAssignments.FillByUniqueID(incident.IncidentID, assignmentInfo.TraxID);

                        if (incidentAssignments.Rows.Count > 0)
                        {
                            assignmentTraxId = incidentAssignments[0].AssignmentTraxID;
                        }
                    }
                }

            }

            // Still unresolved here means no parent was given and neither assignment could be
            // found or attached; the user is told and no dialog opens.
            if (assignmentTraxId <= 0)
            {
                MessageForm.Show(this, "Companies must be added to an assignment or another company.", "Add Team");
                return;
            }

            // Get the company from the user.
            // 
            TraxTeam team;

            // The team dialog opens only after a parent is known, and is seeded with the last
            // company level chosen.
            using (FrmTeams dlg = new FrmTeams(incident, _LastCompanyLevel))
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                team = dlg.Values;
            }

            // Remembered so the next team dialog opens at the same level.
            _LastCompanyLevel = team.Level;


            TeamInfo info = new TeamInfo(team) { ParentTraxID = assignmentTraxId };

            // Retrieve what we know about the company's organization.
            // 
            TraxOrganizationTable table = new TraxOrganizationTable();
            // Looks up the team's own organisation; if it is not found, Command's settings are
            // used instead.
            table.FillByPk(team.OrgTraxID);

            if (table.DataTable.Rows.Count > 0)
                ((OrgInfo)info.Organization).CopyFrom(table[0]);

            // No organization info was available, so use Command's
            // organization info instead.
            // 
            else
                info.Organization.CopyFrom(Program.CommandSettings);


            // Add the company to the database.
            // 
            try
            {
                // The database add, diagram, map and log steps share one try, so the first failure
                // skips every later step and is reported as a single company error.
                _itemAdded(this, new AddedUIEventArgs
                {
                    Item = info,
                    DeviceUID = _incidentDeviceUID,
                    IncidentID = incident.IncidentID,
                });

                viewManager.AddParentType(info, false);

                // The map entry uses the TraxID held by info after the add step, with its position
                // taken from GetLatLongFromTraxID.
                elledorCommandMap1.AddNewCompany(new MapEntity(info.TraxID, info.Name, "Company", GetLatLongFromTraxID(info.TraxID)));

                LogAddedItem(info);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("{0}: An error occurred while adding company '{1}' to the incident - {2}", DateTime.Now, info.Name, ex));
                MessageForm.Show(this, string.Format("An error occurred while adding company '{0}' to the incident.", info.Name), "Company Error");
            }


        }


        #endregion

        #region People

        /// <summary>Add's a new person to the database and the diagram.  The user is asked for addition information.</summary>
        private void AddNewPerson(int parentID)
        {
            // Get the personnel info from the user.
            // 
            PersonnelEditValues personnelInfo;

            // Gets the person, qualifications, birth date and rank details from the personnel
            // dialog; cancelling adds nothing.
            using (FrmPersonnel dlg = new FrmPersonnel(incident))
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                personnelInfo = dlg.PersonnelInfo;
            }

            TraxPerson person = personnelInfo.traxPerson;

            // Added as a responder; a parentID of zero or less becomes int.MinValue, meaning no
            // parent.
            IPersonInfo info = new PersonInfo(person, ItemType.Responder)
            {
                ParentTraxID = parentID > 0 ? parentID : int.MinValue,
                Qualifications = personnelInfo.QualificationCodes
            };


            // Add birthdate and organization
            // They are all linked to the update of trax person
            // and determined by the form. 
            //
            info.Pii.BirthDate = personnelInfo.BirthDate;
            // The organisation is resolved from the person's OrgTraxID using the person table's
            // transaction. If none is found, Command's organisation settings are used.
            info.SetItemOrganization(person.OrgTraxID, person.Table.Transaction);

            if (!info.HasOrganization())
                info.Organization.CopyFrom(Program.CommandSettings);

            // The person is added or moved, and placed in the diagram, before any new rank is
            // recorded.
            AddNewPerson(info);

            // A rank typed in as new is saved as an incident reference for later use. The code is
            // cut to 15 characters while the full text is kept as the second value, e.g.
            // "Battalion Chief Officer" gets the code "Battalion Chief".
            if (personnelInfo.RankIsNew && !string.IsNullOrEmpty(person.OrgRank))
            {
                IncidentReferenceTable rankReference = new IncidentReferenceTable();
                rankReference.AddUpdate(Enum_ReferenceCategory.PersonRank, person.OrgRank.Length <= 15 ? person.OrgRank : person.OrgRank.Substring(0, 15), person.OrgRank, 0, incident.IncidentID);
            }
        }

        /// <param name="person">Contains the info to use in data conduit functions.</param>
        private void AddNewPerson(IPersonInfo person)
        {
            // Move the resource only if it already exists in the diagram.
            bool isTraxIdSet = (person.TraxID >= 1);

            // A person is moved only when they have a real TraxID (1 or more) and already appear
            // in the diagram. For example, TraxID 0 is added, while TraxID 42 already on the
            // diagram is moved under ParentTraxID.
            bool shouldMove = isTraxIdSet && viewManager.ContainsResource(person.TraxID);


            if (!shouldMove)
            {
                // Add the person to the database.
                // 
                try
                {
                    // New people go to the database through the _itemAdded handlers.
                    _itemAdded(this, new AddedUIEventArgs
                    {
                        DeviceUID = _incidentDeviceUID,
                        IncidentID = incident.IncidentID,
                        Item = person,
                    });

                }
                catch (Exception exc)
                {
                    Trace.WriteLine(string.Format("{0}: DataConduit failed adding person '{1} {2}, {3}' to the database - {4}",
                        DateTime.Now, person.IdentityCode, person.LastName, person.FirstName, exc));
                    MessageForm.Show(this, "The person could not be added to the database: " + exc.Message, "Person Error");
                }
            }
            else
            {
                // Existing people are re-parented by raising _resourcesMoved with a single TraxID
                // and the person's ParentTraxID as the destination.
                var e = new ResourcesMovedUIEventArgs(incident.IncidentID, _incidentDeviceUID, person.ParentTraxID);
                e.AddTraxIDs(new[] { person.TraxID });

                try
                {
                    _resourcesMoved(this, e);
                }
                catch (Exception exc)
                {
                    Trace.WriteLine(string.Format("{0}: DataConduit failed moving person '{1} {2}, {3}' in the database - {4}",
                        DateTime.Now, person.IdentityCode, person.LastName, person.FirstName, exc));
                    MessageForm.Show(this, "The person could not be moved in the database: " + exc.Message, "Person Error");
                }
            }

            // Add the person to the diagram.
            // 
            try
            {
                // The second argument is true only for a new addition and false for a move.
                AddResourceToDiagram(person, !shouldMove);
            }
            catch (Exception exc)
            {
                Trace.WriteLine(string.Format("{0}: The person '{1} {2}, {3}' could not be updated in the diagram - {4}",
                    DateTime.Now, person.IdentityCode, person.LastName, person.FirstName, exc));
                MessageForm.Show(this, "The diagram could not be updated: " + exc.Message, "Diagram Error");
            }
        }
        #endregion

        #region Equipment

        /// <summary>Add's a new card to the database and the diagram.</summary>
        private void AddNewCard(ICardInfo card)
        {
            // Add the card to the database.
            // 
            try
            {
                // Database and diagram steps are in separate try blocks, so a database failure is
                // shown but the card is still placed in the diagram.
                _itemAdded(this, new AddedUIEventArgs
                {
                    DeviceUID = _incidentDeviceUID,
                    IncidentID = incident.IncidentID,
                    Item = card,
                });
            }
            catch (Exception exc)
            {
                Trace.WriteLine(string.Format("{0}: DataConduit failed adding card '{1} {2}' to the database - {3}",
                    DateTime.Now, card.IssuerName, card.SerialNumber, exc));
                MessageForm.Show(this, "The card could not be added to the database: " + exc.Message, "Card Error");
            }

            // Add the card to the diagram.
            // 
            try
            {
                // Cards are always placed as new items (true), unlike moved people.
                AddResourceToDiagram(card, true);
            }
            catch (Exception exc)
            {
                Trace.WriteLine(string.Format("{0}: The person '{1} {2}' could not be updated in the diagram - {3}",
                    DateTime.Now, card.IssuerName, card.SerialNumber, exc));
                MessageForm.Show(this, "The diagram could not be updated: " + exc.Message, "Diagram Error");
            }
        }

        #endregion

        #region Patients

        /// <summary>Add's a new patient to the database and the diagram.  The user is asked for additional information.</summary>
        private void AddNewPatient(int parentID, string identityCode, bool isMachineRead)
        {
            
            /*
             
            Alpha Tags            : Team
            Custom Tags           : Team
            Travel Tags           : Team
            Command Incident Tags : Patient

            Assumptions:
            Only patient tags are scanned at Command.
            
            */

            IncidentAssignmentTable assignments = new IncidentAssignmentTable();
            // A scan onto a parent that is a team attached to this incident is ignored without any
            // message. Only a single matching assignment row that resolves to a team triggers this
            // early return.
            assignments.FillByUniqueID(incident.IncidentID, parentID);

            if (assignments.Rows.Count == 1)
            {
                TraxTeamTable team = new TraxTeamTable();
                team.FillByPk(assignments[0].AssignmentTraxID);

                if (team.Rows.Count > 0)
                {
                    return;
                }
            }

            // Reject identity codes that contain anything other than letters and digits.
            //
            foreach (char ch in identityCode)
            {
                // Only ASCII letters and digits pass; e.g. "AB-12" is rejected at the '-'. An
                // empty code passes this loop.
                if (!(((ch >= '0') && (ch <= '9')) || ((ch >= 'A') && (ch <= 'Z')) || ((ch >= 'a') && (ch <= 'z'))))
                {
                    MessageBox.Show("Invalid Tag Scanned!.  Tag contains invalid characters.", "Scan Error");
                    return;
                }
            }

            // If the identity code is too long for the database field, truncate it.
            // 
            if (identityCode.Length > 15)
                identityCode = identityCode.Substring(0, 15);


            // Get the person's information.
            // 
            TraxPersonTable table = new TraxPersonTable();
            // Looks the person up by identity code alone; int.MinValue is passed as the first key.
            TraxPerson person = table.FillByUniqueID(int.MinValue, identityCode);

            // Check to see if the person is already on the incident.
            // If they are, move them to the newly assigned resource.
            // 
            if (person != null)
            {
                IncidentTraxTable check = new IncidentTraxTable();
                // Checks whether this person is already attached to the current incident.
                check.FillByUniqueID(person.TraxID, incident.IncidentID);

                // The patient is part of this incident already.
                // 
                if (check.DataTable.Rows.Count > 0)
                {
                    // A patient already on the incident and shown in the diagram is moved under
                    // the scanned parent rather than added again. If the move event fails, the
                    // scan ends without further changes.
                    if (viewManager.ContainsResource(person.TraxID))
                    {
                        var eventArgs = new ResourcesMovedUIEventArgs(incident.IncidentID, _incidentDeviceUID, parentID);
                        eventArgs.AddTraxIDs(new[] { person.TraxID });

                        try
                        {
                            _resourcesMoved(this, eventArgs);
                        }
                        catch (Exception exc)
                        {
                            Trace.WriteLine(string.Format("{0}: Unable to move resource with ID {1} - {2}", DateTime.Now, person.TraxID, exc));
                            return;
                        }

                        // Rebuilt as a victim under the new parent, with both machine-read flags
                        // set from how the tag was entered.
                        var info = new PersonInfo(person, ItemType.Victim) { ParentTraxID = parentID };

                        info.IsItemMachineRead = isMachineRead;
                        info.IsAssignmentMachineRead = isMachineRead;

                        #region set priority

                        try
                        {
                            // Triage starts from the patient's latest medical history row when one
                            // exists. A failure here is only traced, and the patient is still
                            // placed without it.
                            OrderedMedicalHistoryView orderedMedicalHistoryView = new OrderedMedicalHistoryView();
                            IncidentTraxMedicalHistory patientRow = orderedMedicalHistoryView.Fill(incident.IncidentID, person.TraxID);

                            if (null != patientRow)
                            {
                                info.InitTriage(patientRow);
                            }
                        }
                        catch (Exception excPriorityCode)
                        {
                            Trace.WriteLine(string.Format("{0}: Unable to determine most recent priority code for {1} - {2}.", DateTime.Now, person.TraxID, excPriorityCode));
                        }

                        #endregion 

                        try
                        {
                            // false places the existing resource under its new parent; it is then
                            // selected so the user sees where the patient went.
                            AddResourceToDiagram(info, false);
                            viewManager.SelectResource(person.TraxID);
                        }
                        catch (Exception exc)
                        {
                            Trace.WriteLine(string.Format("{0}: Patient {1} could not be added to the diagram - {2}", DateTime.Now, person.TraxID, exc));
                        }

                        return;
                    }

                    else
                    {
                        // The patient is on the incident in the database but missing from the
                        // diagram; nothing is changed and the mismatch is reported and traced.
                        MessageBox.Show(this, "The diagram appears to be out of sync with the database.\nThe patient cannot be moved.", "Patient Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        Trace.WriteLine(string.Format("{0}: The patient {1}-'{2}' is attached to the current Command incident in the database, but could not be found in the diagram.", DateTime.Now, person.TraxID, person.IdentityCode));
                        return;
                    }
                }
            }

            // The person is not yet on this incident if this code is reached.
            // Prompt the user to enter the person's information.
            // 

            person = table.NewRow();

            person.IdentityCode = identityCode;

            DialogResult result = DialogResult.Cancel;

            PatientEditValues userEntries = null;

            // The result and entered values are read before the dialog is disposed at the end of
            // the using block.
            using (FrmAddPatient dlg = new FrmAddPatient())
            {
                dlg.Values.traxPerson = person;
                dlg.Values.OrgTraxID = incident.OrgTraxID;

                result = dlg.ShowDialog(this);
                userEntries = dlg.Values;
            }

            if (result == DialogResult.OK)
            {
                // Builds a victim from the dialog's entries. The birth date and gender go into the
                // Pii fields, with the gender code parsed by PiiHelper, and the parent defaults to
                // int.MinValue when none was given.
                IPersonInfo info = new PersonInfo(userEntries.traxPerson, ItemType.Victim)
                {
                    IsItemMachineRead = isMachineRead,
                    IsAssignmentMachineRead = isMachineRead,

                    ParentTraxID = parentID > 0 ? parentID : int.MinValue,
                    Pii =
                    {
                        BirthDate = userEntries.BirthDate,
                        GenderCode = PiiHelper.ParseGenderCode(userEntries.GenderCode),
                        Gender = userEntries.GenderName,
                    },
                };

                // Triage is initialised empty, then given the priority chosen in the dialog.
                info.InitTriage();

                info.Triage.PriorityCode = userEntries.TriagePriorityCode;
                info.Triage.PriorityName = userEntries.TriagePriorityName;

                try
                {
                    // Added to the database only if it has no real TraxID or is not yet in the
                    // diagram.
                    bool mustAdd = info.TraxID < 1 || !viewManager.ContainsResource(info.TraxID);

                    if (mustAdd)
                    {
                        // A known birth date sets the triage age in years from it; an unset date
                        // (MinValue) leaves the age alone.
                        if (info.Pii.BirthDate > DateTime.MinValue)
                        {
                            info.Triage.AgeUnit = "Years";
                            info.Triage.SetAgeFromDOB(info.Pii.BirthDate);
                        }

                        _itemAdded(this, new AddedUIEventArgs 
                        {
                            DeviceUID = _incidentDeviceUID,
                            IncidentID = incident.IncidentID,
                            Item = info,
                        });
                    }

                    // Placed in the diagram whether or not the database add above ran; any
                    // exception in this block stops the remaining steps and shows one patient
                    // error.
                    AddResourceToDiagram(info, false);

                    // Logged under the patient's identity code with the info's device ID.
                    AddLogEntry(info.IdentityCode, isMachineRead ? Enum_LogEntryTypes.User_Add_Patient : Enum_LogEntryTypes.User_Add_Patient, info.IncidentDeviceID);

                }
                catch (Exception ex)
                {
                    Trace.WriteLine(string.Format("{0}: An error occurred adding '{1} {2}, {3}' to the incident - {4}", DateTime.Now, info.IdentityCode, info.LastName, info.FirstName, ex));
                    MessageForm.Show(this, "The patient could not be added.", "Patient Error");
                }

            }
        }

        #endregion 

        #endregion
        #endregion 
    }
}
