/*
 * Handles events from the diagram view manager and the command map inside the main form. It turns
 * them into map navigation, detail reports, badge printing or smart-card encoding, saved diagram
 * nodes, incident log entries and saved map locations. Diagram nodes are written to
 * IncidentDiagramNode rows as they are created, changed or deleted. Moves and additions become
 * descriptive text that is passed to AddLogEntry. Map drags and incident-region edits are written
 * back to Location rows. PrintBadge stops the scan reader before printing or encoding and restarts
 * it in a finally block, while several handlers read the form's incident field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media.Animation;
using Elledor.App.Command.Conduit;
using Elledor.Common.BadgePrinting;
using Elledor.Common.Configuration;
using Elledor.Common.ScanHandling;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.UIControls.Diagram.Events;
using Elledor.UIControls.Map;

namespace Elledor.App.Command {
    public partial class FrmMain : Form, IUIDestination, IUISource, ICommonScanDestination {
        #region viewManager_

        /// <summary>
        /// Selects the map tab first, then sends the TraxID to the map method that matches the
        /// resource type. Any other type (for example Assignment, Note or Timer) only switches the
        /// tab and moves nothing.
        /// </summary>
        void viewManager_ChangeEntityMapLocation(object sender, UIControls.Diagram.Events.TraxEntityEventArgs args) {
            tabControl1.SelectedTab = tabMap;

            switch (args.Type) {
                case UIControls.Diagram.CommandResourceType.Team:
                    elledorCommandMap1.ChangeCompanyLocation(args.TraxID);
                    break;

                case UIControls.Diagram.CommandResourceType.Equipment:
                    elledorCommandMap1.ChangeEquipmentLocation(args.TraxID);
                    break;

                case UIControls.Diagram.CommandResourceType.Person:
                    elledorCommandMap1.ChangeResponderLocation(args.TraxID);
                    break;

                case UIControls.Diagram.CommandResourceType.Patient:
                    elledorCommandMap1.ChangePatientLocation(args.TraxID);
                    break;
            }
        }


        /// <summary>
        /// Looks up the entity's position under the map entity type that matches its resource type.
        /// The tab switch and zoom happen only when IsEmpty() returns false, so an unhandled type
        /// or an empty position leaves the current tab and map view as they are.
        /// </summary>
        void viewManager_FindEntityOnMap(object sender, UIControls.Diagram.Events.TraxEntityEventArgs args) {
            VELatLong latLong = new VELatLong();

            switch (args.Type) {
                case UIControls.Diagram.CommandResourceType.Team:
                    // Companies are looked up under MapEntityType.Company. A company located under any
                    // other type will not be found here.
                    latLong = elledorCommandMap1.GetEntityLocation(MapEntityType.Company, args.TraxID);
                    break;

                case UIControls.Diagram.CommandResourceType.Equipment:
                    latLong = elledorCommandMap1.GetEntityLocation(MapEntityType.Equipment, args.TraxID);
                    break;

                case UIControls.Diagram.CommandResourceType.Person:
                    latLong = elledorCommandMap1.GetEntityLocation(MapEntityType.Responder, args.TraxID);
                    break;

                case UIControls.Diagram.CommandResourceType.Patient:
                    latLong = elledorCommandMap1.GetEntityLocation(MapEntityType.Patient, args.TraxID);
                    break;
            }

            if (latLong.IsEmpty() == false) {
                tabControl1.SelectedTab = tabMap;
                elledorCommandMap1.CenterAndZoom(latLong);
            }
        }


        /// <summary>
        /// Passes the assignment id from the diagram straight to the assignment details report.
        /// </summary>
        void viewManager_ShowAssignmentDetails(object sender, UIControls.Diagram.Events.TraxAssignmentEventArgs args) {
            AssignmentDetailsReport(args.IncidentAssignmentID);
        }


        /// <summary>
        /// Entity print requests share PrintBadge with assignment print requests, passing the
        /// entity's TraxID.
        /// </summary>
        void viewManager_EntityPrint(object sender, UIControls.Diagram.Events.TraxEntityEventArgs args) {
            PrintBadge(args.TraxID);
        }


        /// <summary>
        /// Asks the _requestInfo handler for the item's data, then picks a print configuration, a
        /// project filter and a badge template by item type. It then either encodes a smart card or
        /// opens the print dialog. Errors and missing data are reported and return before the scan
        /// reader is touched, so nothing needs restarting on those paths.
        /// </summary>
        void PrintBadge(int traxId) {
            // int.MinValue is passed as the incident id when the form has no incident loaded.
            RequestInfoUIEventArgs args = new RequestInfoUIEventArgs(traxId, (incident != null) ? incident.IncidentID : int.MinValue);

            // The handler is invoked synchronously with the same args object, and its Error and
            // Result properties are read back from that object right after the call.
            _requestInfo.Invoke(this, args);

            // A failed request is traced with the current time and the TraxID, then shown to the
            // user as a generic print error.
            if (args.Error != null) {
                System.Diagnostics.Trace.WriteLine(String.Format(
                    "{0}: Attempt to print TraxID {1} failed - {2}", DateTime.Now, args.TraxId, args.Error));

                UIControls.Windows.Forms.MessageForm.ShowMessage(this,
                    "The selected entity could not be printed.", "Print Error", 
                    MessageBoxIcon.Exclamation);
                return;
            }
            
            if (args.Result == null) {
                UIControls.Windows.Forms.MessageForm.ShowMessage(this,
                    "The selected entity's data was incomplete or missing.", "Print Error", 
                    MessageBoxIcon.Exclamation);
                return;
            }

            // printConfig is used only by the print-dialog path below, while projectFilterName and
            // defaultTemplateName are used only by the encode path.
            IPrintConfig printConfig;
            string projectFilterName;
            string defaultTemplateName;
            IItemInfo itemInfo = args.Result;

            // The type tests run in order, so an item that implements more than one of these
            // interfaces takes the first match. For example, equipment is tested before person.
            if (itemInfo is IEquipmentInfo) {
                printConfig = Program.CommandSettings.GetPrintConfig("Equipment");
                projectFilterName = "Equipment Encoding";
                defaultTemplateName = "Equipment";
            }
            else if (itemInfo is IPersonInfo) {
                // Only responders use the Responders settings; a person with any other PersonType
                // uses the Patients settings and the evacuee project and template.
                if (((IPersonInfo)itemInfo).PersonType == ItemType.Responder) {
                    printConfig = Program.CommandSettings.GetPrintConfig("Responders");
                    projectFilterName = "Person Encoding";
                    defaultTemplateName = "Personnel";
                }
                else {
                    printConfig = Program.CommandSettings.GetPrintConfig("Patients");
                    projectFilterName = "Evacuee Encoding";
                    defaultTemplateName = "Evacuees";
                }
            }
            else if (itemInfo is IAssignmentInfo) {
                printConfig = Program.CommandSettings.GetPrintConfig("Assignments");
                projectFilterName = "Assignment Encoding";
                defaultTemplateName = "Assignment";
            }
            else if (itemInfo is ITeamInfo) {
                printConfig = Program.CommandSettings.GetPrintConfig("Company");
                projectFilterName = "Company Encoding";
                defaultTemplateName = "Company";
            }
            else {
                // An unsupported type is only traced, with no message to the user, and the method
                // returns before the reader is stopped.
                System.Diagnostics.Trace.WriteLine(String.Format("{0}: Attempted to print unsupported type '{1}'.", DateTime.Now, args.Result.GetType().FullName));
                return;
            }

            // Stops the scan reader for the whole print or encode. The finally block restarts it
            // on every exit from the try, including the early returns and the caught exceptions.
            if (Program.ScanHandler != null && Program.ScanHandler.ReaderManager != null) {
                Program.ScanHandler.ReaderManager.ReaderStop();
            }

            try {
                // Encoding needs both OutputType equal to "Encode" and SupportSmartCard. If either
                // is missing, the normal print dialog in the else branch is used.
                if ("Encode" == Program.CommandSettings.OutputType && Program.SupportSmartCard) {
                    // Encoding also needs the smart-card reader option turned on and a non-empty
                    // settings string; otherwise the user is asked to choose a device and nothing
                    // is encoded.
                    if (!Program.CommandSettings.UseSmartCardReader || string.IsNullOrEmpty(Program.CommandSettings.SmartCardSettings)) {
                        UIControls.Windows.Forms.MessageForm.ShowMessage(this,
                        "Please select a SmartCard Reader/Encoder.", "Print Error",
                        MessageBoxIcon.Exclamation);
                        return;
                    }

                    try {
                        CIBadgePrinting badgePrinting = new CIBadgePrinting {
                            CardIdentityPersonnelBarcodeComparer = Program.ScanHandler
                        };

                        // The || short-circuits, so the badge template is not tried when the
                        // project cannot be selected. Either failure shows the same message.
                        if (badgePrinting.SelectProject(projectFilterName) == false || badgePrinting.SelectBadge(defaultTemplateName) == false) {
                            UIControls.Windows.Forms.MessageForm.Show(this,
                                "Either the project or the design could not be loaded.", "Encode Error",
                                System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }

                        // The settings string is turned into a dictionary, and its "Name" entry
                        // must exactly equal one of the printer names. Null or empty printer names
                        // are skipped, and the first match becomes the encoding device.
                        var smartCardSettings = Common.Validate.Conversion.ConvertToDictionary(Program.CommandSettings.SmartCardSettings);
                        var encIcmDevice = badgePrinting.Printers().Where(p => !string.IsNullOrEmpty(p) && smartCardSettings["Name"].Equals(p)).FirstOrDefault();
                        if (encIcmDevice == null) {
                            UIControls.Windows.Forms.MessageForm.Show(this,
                                "Failed to load a driver.", "Encode Error",
                                System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }

                        // The bytes of the item's tag go into the "Barcode" byte field, and
                        // IdentityCode goes into the "IdentityCode" text field of the single
                        // record to encode.
                        var encodeBarcodeData = itemInfo.MakeTag();
                        Common.Validate.CPrintData printData = new Common.Validate.CPrintData() {
                            TextData = new Dictionary<string, Common.Validate.CTextData>() {
                                { "IdentityCode", new Common.Validate.CTextData(itemInfo.IdentityCode) } },
                            ByteData = new Dictionary<string, Common.Validate.CByteData>() {
                                { "Barcode", new Common.Validate.CByteData("Barcode", string.Empty, encodeBarcodeData.Raw) } }
                        };

                        // Adds the organization name unless the item is a person whose PersonType
                        // is Victim. Equipment, assignments, teams and responders with an
                        // Organization all get it.
                        if (itemInfo.Organization != null && (!(itemInfo is IPersonInfo) || ((IPersonInfo)itemInfo).PersonType != ItemType.Victim)) {
                            printData.TextData["Organization.Name"] = new Common.Validate.CTextData(itemInfo.Organization.OrgName);
                        }

                        // Name fields depend on type, tested in this order. An IResourceParentInfo
                        // puts Name in "LastName". A person fills first, middle and last name.
                        // Equipment puts its Description in "LastName".
                        if (itemInfo is IResourceParentInfo) {
                            printData.TextData["LastName"] = new Common.Validate.CTextData(((IResourceParentInfo)itemInfo).Name);
                        }
                        else if (itemInfo is IPersonInfo) {
                            var pi = (IPersonInfo)itemInfo;
                            printData.TextData["FirstName"] = new Common.Validate.CTextData(pi.FirstName);
                            printData.TextData["MiddleName"] = new Common.Validate.CTextData(pi.MiddleName);
                            printData.TextData["LastName"] = new Common.Validate.CTextData(pi.LastName);
                        }
                        else if (itemInfo is IEquipmentInfo) {
                            printData.TextData["LastName"] = new Common.Validate.CTextData(((IEquipmentInfo)itemInfo).Description);
                        }
                        else {
                            // Any other item returns here without encoding and without a message;
                            // the finally block still restarts the reader.
                            return;
                        }

                        // Sends the one record to the matched device. Any non-zero return code is
                        // reported as a failed encode.
                        var iRet = badgePrinting.ManagedPrintProcessData(string.Empty, 1, 1, false, encIcmDevice,
                            new List<Common.Validate.CPrintData> { printData }, this);

                        if (iRet != 0) {
                            UIControls.Windows.Forms.MessageForm.Show(this,
                                "Failed to Encode", "Encode Error",
                                System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                    catch (Exception ex) {
                        // Any exception from the encode steps is shown in the error form, and the
                        // method returns with the reader restarted by finally.
                        UIControls.Windows.Forms.ErrorForm.ShowError(this, "Encode Error", ex);
                        return;
                    }
                }
                else {
                    // Opens the print dialog modally and disposes it with using. The stored
                    // configuration is overwritten and the settings saved only when Printed is
                    // true, so a dialog closed without printing leaves the saved settings
                    // unchanged.
                    using (FrmPrint frmPrint = new FrmPrint(printConfig, args.Result, incident)) {
                        frmPrint.ShowDialog(this);

                        if (frmPrint.Printed) {
                            printConfig.CopyPrintConfig(frmPrint.Config);
                            Program.CommandSettings.Save();
                        }
                    }
                }
            }
            finally {
                // Runs on every exit from the try block, so the reader stopped above is always
                // started again.
                if (Program.ScanHandler != null && Program.ScanHandler.ReaderManager != null) {
                    Program.ScanHandler.ReaderManager.ReaderStart();
                }
            }
        }


        /// <summary>
        /// Only equipment, patient and person entities have detail reports; teams, assignments and
        /// other types are ignored here.
        /// </summary>
        void viewManager_ShowTraxEntityDetails(object sender, UIControls.Diagram.Events.TraxEntityEventArgs args) {
            switch (args.Type) {
                case UIControls.Diagram.CommandResourceType.Equipment:
                    EquipmentDetailsReport(args.TraxID);
                    break;

                case UIControls.Diagram.CommandResourceType.Patient:
                    PatientDetailsReport(args.TraxID);
                    break;

                case UIControls.Diagram.CommandResourceType.Person:
                    PersonDetailsReport(args.TraxID);
                    break;
            }
        }


        /// <summary>
        /// Assignment print passes IncidentAssignmentID to PrintBadge, where it is used as the
        /// TraxID for the info request.
        /// </summary>
        void viewManager_AssignmentPrint(object sender, UIControls.Diagram.Events.TraxAssignmentEventArgs args) {
            PrintBadge(args.IncidentAssignmentID);
        }


        /// <summary>
        /// Reloads the stored node by its primary key and either deletes it or copies the node's
        /// diagram state from the event onto it. If no row is found, neither branch changes
        /// anything.
        /// </summary>
        void viewManager_NodeChanged(object sender, NodeChangedEventArgs e) {
            IncidentDiagramNodeTable incidentDiagramNodeTable = new IncidentDiagramNodeTable();
            incidentDiagramNodeTable.FillByPk(e.IncidentDiagramNodeID);

            if (e.Deleted) {
                // A row is deleted only when exactly one row was loaded for the key.
                if (incidentDiagramNodeTable.DataTable.Rows.Count == 1) {
                    incidentDiagramNodeTable.DataTable.Rows[0].Delete();
                    incidentDiagramNodeTable.Update();
                }
            }
            else {
                if (incidentDiagramNodeTable.DataTable.Rows.Count == 0) {
                    return;
                }

                IncidentDiagramNode incidentDiagramNode = incidentDiagramNodeTable[0];

                // An IncidentDiagramID of -1 means the event carries no diagram. The node is then
                // tied to the incident's diagram, and this lookup needs the incident field to be
                // set.
                if (e.IncidentDiagramID != -1) {
                    incidentDiagramNode.IncidentDiagramID = e.IncidentDiagramID;
                }
                else {
                    IncidentDiagramTable incidentDiagramTable = new IncidentDiagramTable();
                    incidentDiagramTable.FillByIncidentID(incident.IncidentID, 0);
                    
                    // The node's diagram is changed only when the incident has exactly one
                    // diagram. With none, or more than one, the node keeps its stored
                    // IncidentDiagramID.
                    if (incidentDiagramTable.DataTable.Rows.Count == 1) {
                        incidentDiagramNode.IncidentDiagramID = incidentDiagramTable[0].IncidentDiagramID;
                    }
                }

                incidentDiagramNode.IncidentDiagramParentNodeID = e.IncidentDiagramParentNodeID;
                incidentDiagramNode.IsExpanded = e.IsExpanded;
                incidentDiagramNode.IsNote = e.IsNote;
                incidentDiagramNode.IsVisible = e.IsVisible;
                // The diagram's X and Y are converted to decimal for storage.
                incidentDiagramNode.X = (decimal)e.X;
                incidentDiagramNode.Y = (decimal)e.Y;
                incidentDiagramNode.NoteText = e.NoteText;

                // All field changes are written in one Update after they have all been set.
                incidentDiagramNodeTable.Update();
            }
        }


        /// <summary>
        /// Adds a row for the new node with its diagram, parent, TraxID, position and display
        /// flags.
        /// </summary>
        void viewManager_NodeCreated(object sender, NodeCreatedEventArgs e) {
            IncidentDiagramNodeTable incidentDiagramNodeTable = new IncidentDiagramNodeTable();
            IncidentDiagramNode incidentDiagramNode = incidentDiagramNodeTable.AddIncidentDiagramNode(
                e.IncidentDiagramID,
                e.IncidentDiagramParentNodeID,
                e.TraxID,
                (decimal)e.X, 
                (decimal)e.Y,
                e.IsExpanded,
                e.IsVisible,
                e.IsNote,
                e.NoteText);
            // Writes the new row's IncidentDiagramNodeID back onto the event args, so the sender
            // can read the key from the args once this handler returns.
            e.IncidentDiagramNodeID = incidentDiagramNode.IncidentDiagramNodeID;
        }


        /// <summary>
        /// Each palette item is created under the parent assignment it was dropped on. Patients
        /// also receive a timestamp from DateTimeStamp15 and false. Notes receive the parent's name
        /// and whether the parent is a team.
        /// </summary>
        void viewManager_PaletteItemAdded(object sender, UIControls.Diagram.Events.PaletteItemAddedEventArgs e) {
            switch (e.Type) {
                case UIControls.Diagram.CommandResourceType.Assignment:
                    AddNewAssignment(e.ParentIncidentAssignmentID);
                    break;

                case UIControls.Diagram.CommandResourceType.Team:
                    AddNewTeam(e.ParentIncidentAssignmentID);
                    break;

                case UIControls.Diagram.CommandResourceType.Person:
                    AddNewPerson(e.ParentIncidentAssignmentID);
                    break;

                case UIControls.Diagram.CommandResourceType.Equipment:
                    AddNewEquipment(e.ParentIncidentAssignmentID);
                    break;

                case UIControls.Diagram.CommandResourceType.Patient:
                    AddNewPatient(e.ParentIncidentAssignmentID, UIControls.CommonMethods.DateTimeStamp15(), false);
                    break;

                case UIControls.Diagram.CommandResourceType.Note:
                    AddNewNote(e.ParentIncidentAssignmentID, e.ParentAssignmentName, e.ParentIsTeam);
                    break;

                case UIControls.Diagram.CommandResourceType.Timer:
                    AddNewTimer(e.ParentIncidentAssignmentID);
                    break;
            }
        }


        /// <summary>Enters the movement of the resource into the incident log.</summary>
        /// <param name="userPrompted">true if the user initiated the action; false if it was a scan.</param>
        void LogMovedItem(bool userPrompted, int itemTraxId, int fromTraxId, int toTraxId, int incidentDeviceId) {
            // Nothing is logged for a TraxID below 1 or when the source and target parents are the
            // same. For example, item 42 moved from 5 to 5 writes no entry.
            if (itemTraxId < 1 || fromTraxId == toTraxId) {
                return;
            }

            // The Trax row's ReferenceTraxTypeID chooses which detail table supplies the
            // description. If the Trax row or its detail row is not found exactly once, nothing is
            // logged.
            TraxTable traxTable = new TraxTable();
            traxTable.FillByPk(itemTraxId);

            if (traxTable.DataTable.Rows.Count != 1) {
                return;
            }

            Trax traxRow = traxTable[0];

            TraxAssignmentTable traxAssignmentTable = new TraxAssignmentTable();
            string itemDescription = null;
            string itemCode = null;
            // Every branch of the switch that does not return assigns logEntryType, which is what
            // lets the AddLogEntry call below compile.
            Enum_LogEntryTypes logEntryType;

            switch (traxRow.ReferenceTraxTypeID) {
                // Assignment.
                case 10:
                // Complete Assignment.
                case 12:
                    traxAssignmentTable.FillByPk(traxRow.TraxID);

                    if (traxAssignmentTable.DataTable.Rows.Count != 1) {
                        return;
                    }

                    TraxAssignment traxAssignmentRow = traxAssignmentTable[0];

                    // Assignment text has the form "Description [IdentityCode]".
                    itemDescription = traxAssignmentRow.Description + " [" + traxAssignmentRow.IdentityCode + ']';

                    if (traxRow.ReferenceTraxTypeID == 12) {
                        logEntryType = (userPrompted) ? Enum_LogEntryTypes.User_Move_Assignment : Enum_LogEntryTypes.Device_Move_Assignment;
                    }
                    else {
                        logEntryType = (userPrompted) ? Enum_LogEntryTypes.User_Move_Assignment : Enum_LogEntryTypes.Device_Move_Assignment;
                    }
                    break;

                // Equipment.
                case (int)Enum_ReferenceTraxType.Equipment:
                    TraxEquipmentTable traxEquipmentTable = new TraxEquipmentTable();
                    traxEquipmentTable.FillByPk(traxRow.TraxID);

                    if (traxEquipmentTable.DataTable.Rows.Count != 1) {
                        return;
                    }

                    TraxEquipment traxEquipmentRow = traxEquipmentTable[0];

                    itemDescription = traxEquipmentRow.Description + " [" + traxEquipmentRow.IdentityCode + ']';

                    logEntryType = (userPrompted) ? Enum_LogEntryTypes.User_Move_Equipment : Enum_LogEntryTypes.Device_Move_Equipment;
                    break;

                // Patient, Personnel.
                case (int)Enum_ReferenceTraxType.Responder:
                case (int)Enum_ReferenceTraxType.Victim:
                    // Responders and victims share the person table and differ only in the log
                    // entry type chosen below.
                    TraxPersonTable traxPersonTable = new TraxPersonTable();
                    traxPersonTable.FillByPk(traxRow.TraxID);

                    if (traxPersonTable.DataTable.Rows.Count != 1) {
                        return;
                    }

                    TraxPerson traxPersonRow = traxPersonTable[0];

                    // The text is "LastName, FirstName [IdentityCode]", or "LastName
                    // [IdentityCode]" when FirstName is null or empty. For example, "Smith, Ann
                    // [R12]".
                    itemDescription = traxPersonRow.LastName;

                    if (!string.IsNullOrEmpty(traxPersonRow.FirstName)) {
                        itemDescription += ", " + traxPersonRow.FirstName;
                    }

                    itemDescription += " [" + traxPersonRow.IdentityCode + ']';

                    if (traxRow.ReferenceTraxTypeID == (int)Enum_ReferenceTraxType.Responder) {
                        logEntryType = (userPrompted) ? Enum_LogEntryTypes.User_Move_Responder : Enum_LogEntryTypes.Device_Move_Responder;
                    }
                    else {
                        logEntryType = (userPrompted) ? Enum_LogEntryTypes.User_Move_Patient : Enum_LogEntryTypes.Device_Move_Patient;
                    }

                    break;

                // Card.
                case (int)Enum_ReferenceTraxType.Card:
                    TraxCardTable traxCardTable = new TraxCardTable();
                    traxCardTable.FillByPk(traxRow.TraxID);

                    if (traxCardTable.DataTable.Rows.Count != 1) {
                        return;
                    }

                    TraxCard traxCardRow = traxCardTable[0];

                    // The card type "elledor.id.dl" is shown as "Driver's License". Any other type
                    // is shown by its raw type string followed by " card". The same rule appears
                    // in LogAddedItem, so keep the two in step.
                    if (traxCardRow.CardType.Equals("elledor.id.dl")) {
                        itemDescription = "Driver's License [";
                    }
                    else {
                        itemDescription = traxCardRow.CardType + " card [";
                    }

                    itemDescription += traxCardRow.Name + ']';

                    logEntryType = (userPrompted) ? Enum_LogEntryTypes.User_Move_Card : Enum_LogEntryTypes.Device_Move_Card;
                    break;

                // These type ids, and any id not handled above, produce no log entry.
                case 7:
                case 8:
                case 9:
                case 11:
                case 13:
                default:
                    return;
            }

            // The table is cleared before it is reused because the assignment branch may already
            // have loaded the moved item's row into it. Both parents are then loaded with one
            // fill.
            traxAssignmentTable.Clear();
            traxAssignmentTable.FillByPk(new[] { fromTraxId, toTraxId });

            // A parent whose key is not found as an assignment gets null here and is left out of
            // the text. For example, "Smith, Ann [R12] From A1 To A2" becomes "Smith, Ann [R12] To
            // A2" when the old parent is not an assignment.
            TraxAssignment oldParentAssignment = traxAssignmentTable.SelectByPk(fromTraxId);

            if (oldParentAssignment != null) {
                itemDescription += " From " + oldParentAssignment.IdentityCode;
            }

            TraxAssignment newParentAssignment = traxAssignmentTable.SelectByPk(toTraxId);

            if (newParentAssignment != null) {
                itemDescription += " To " + newParentAssignment.IdentityCode;
            }

            // The entry is written with the device id from the move, and userPrompted has already
            // chosen between the User_ and Device_ entry types.
            AddLogEntry(itemDescription, logEntryType, incidentDeviceId);
        }


        /// <summary>Enters the addition/creation of the item (assignment, personnel, company, equipment, patient) in the incident log.</summary>
        void LogAddedItem(IItemInfo item) {
            // A null item throws ArgumentNullException, unlike an unsupported item type, which
            // returns without logging.
            if (item == null) {
                throw new ArgumentNullException("item");
            }

            StringBuilder itemDescription = new StringBuilder();
            Enum_LogEntryTypes logEntryType;

            // The type tests run in this order: assignment, team, card, equipment, person. An item
            // matching none of them writes no log entry.
            if (item is IAssignmentInfo) {
                // Assignments and teams are described only by their IdentityCode.
                itemDescription.Append(item.IdentityCode);
                logEntryType = (item.IsItemMachineRead) ? Enum_LogEntryTypes.User_Add_Assignment : Enum_LogEntryTypes.User_Add_Assignment;
            }
            else if (item is ITeamInfo) {
                itemDescription.Append(item.IdentityCode);
                logEntryType = (item.IsItemMachineRead) ? Enum_LogEntryTypes.User_Add_Company : Enum_LogEntryTypes.User_Add_Company;
            }
            else if (item is ICardInfo) {
                ICardInfo cardInfo = (ICardInfo)item;

                if (cardInfo.CardType.Equals("elledor.id.dl")) {
                    itemDescription.Append("Driver's License [");
                }
                else {
                    itemDescription.Append(cardInfo.CardType);
                    itemDescription.Append(" card [");
                }

                // Card text ends with the cardholder's name in brackets, for example "Driver's
                // License [Name]".
                itemDescription.Append(cardInfo.CardholderName);
                itemDescription.Append(']');

                logEntryType = (item.IsItemMachineRead) ? Enum_LogEntryTypes.User_Add_Card : Enum_LogEntryTypes.User_Add_Card;
            }
            else if (item is IEquipmentInfo) {
                IEquipmentInfo equipmentInfo = (IEquipmentInfo)item;

                itemDescription.Append(equipmentInfo.Description);
                itemDescription.Append(" [");
                itemDescription.Append(equipmentInfo.IdentityCode);
                itemDescription.Append(']');

                logEntryType = (item.IsItemMachineRead) ? Enum_LogEntryTypes.User_Add_Equipment : Enum_LogEntryTypes.User_Add_Equipment;
            }
            else if (item is IPersonInfo) {
                IPersonInfo personInfo = (IPersonInfo)item;

                itemDescription.Append(personInfo.LastName);

                // Persons are written as "LastName, FirstName [IdentityCode]", and the comma part
                // is left out when FirstName is null or empty.
                if (string.IsNullOrEmpty(personInfo.FirstName) == false) {
                    itemDescription.Append(", ");
                    itemDescription.Append(personInfo.FirstName);
                }

                itemDescription.Append(" [");
                itemDescription.Append(personInfo.IdentityCode);
                itemDescription.Append(']');

                if (personInfo.PersonType == ItemType.Responder) {
                    logEntryType = (item.IsItemMachineRead) ? Enum_LogEntryTypes.User_Add_Responder : Enum_LogEntryTypes.User_Add_Responder;
                }
                else {
                    logEntryType = (item.IsItemMachineRead) ? Enum_LogEntryTypes.User_Add_Patient : Enum_LogEntryTypes.User_Add_Patient;
                }
            }
            else {
                return;
            }

            // The parent is added only when ParentTraxID is positive and exactly one assignment
            // row matches. Unlike move entries, which use the parents' IdentityCode, this appends
            // the parent's Description.
            if (item.ParentTraxID > 0) {
                TraxAssignmentTable traxAssignmentTable = new TraxAssignmentTable();
                traxAssignmentTable.FillByPk(item.ParentTraxID);

                if (traxAssignmentTable.DataTable.Rows.Count == 1) {
                    itemDescription.Append(" To ");
                    itemDescription.Append(traxAssignmentTable[0].Description);
                }
            }

            // The entry is written with the device id carried by the item.
            AddLogEntry(itemDescription.ToString(), logEntryType, item.IncidentDeviceID);
        }


        /// <summary>
        /// Assignment moves and resource moves use the same logging; OldParentTraxID is the source
        /// and ParentTraxID is the target.
        /// </summary>
        void viewManager_DiagramAssignmentMoved(object sender, UIControls.Diagram.Events.ResourceMovedEventArgs e) {
            LogMovedItem(e.UserPrompted, e.TraxID, e.OldParentTraxID, e.ParentTraxID, e.IncidentDeviceID);
        }


        void viewManager_ResourceMoved(object sender, UIControls.Diagram.Events.ResourceMovedEventArgs e) {
            LogMovedItem(e.UserPrompted, e.TraxID, e.OldParentTraxID, e.ParentTraxID, e.IncidentDeviceID);
        }


        /// <summary>
        /// Passes the added item to LogAddedItem, which throws if e.Item is null.
        /// </summary>
        void viewManager_ResourceAdded(object sender, AddedUIEventArgs e) {
            LogAddedItem(e.Item);
        }

        #endregion viewManager_


        /// <summary>
        /// Saves a dragged map item's position for the current incident. If no IncidentTrax row
        /// links the item to the incident, nothing is saved. Otherwise the linked Location row is
        /// reused, or a new one named "&lt;id&gt; Location" is added (for example "42 Location").
        /// </summary>
        private void elledorCommandMap1_MapItemMoved(int id, VELatLong latLong) {
            IncidentTraxTable incidentTraxTable = new IncidentTraxTable();
            incidentTraxTable.FillByIncident(incident.IncidentID, id);
            if (incidentTraxTable.Rows.Count > 0) {
                IncidentTrax incidentTrax = incidentTraxTable[0];

                LocationTable locationTable = new LocationTable();
                locationTable.FillByPk(incidentTrax.LocationID);
                Location location;
                if (locationTable.Rows.Count > 0) {
                    location = locationTable[0];
                }
                else {
                    location = locationTable.AddNewRow();
                    location.Name = id + " Location";

                }

                // Directions are stored as signs: 1 for north or east and -1 for south or west, so
                // a southern point has LatitudeDirection -1. Each component is then cast to short.
                location.TypeCode = "M";
                location.LatitudeDirection = (short)(latLong.LatNorth ? 1 : -1);
                location.LatitudeDegrees = (short)latLong.LatDeg;
                location.LatitudeMinutes = (short)latLong.LatMin;
                location.LatitudeSeconds = (short)latLong.LatSec;
                location.LatitudeSecondFractions = (short)latLong.LatSecThous;
                location.LongitudeDirection = (short)(latLong.LongEast ? 1 : -1);
                location.LongitudeDegrees = (short)latLong.LongDeg;
                location.LongitudeMinutes = (short)latLong.LongMin;
                location.LongitudeSeconds = (short)latLong.LongSec;
                location.LongitudeSecondFractions = (short)latLong.LongSecThous;

                // The location row is saved before its LocationID is copied onto the IncidentTrax
                // row and that row is saved. Keep this order, since a newly added location's key
                // is read after its save.
                locationTable.Update();

                incidentTrax.LocationID = location.LocationID;

                incidentTraxTable.Update();
            }
        }

        /// <summary>
        /// Updates the incident's own location row with the new centre and radius. If no row exists
        /// for incident.LocationID, nothing is created or saved.
        /// </summary>
        private void elledorCommandMap1_MapIncidentRegionChanged(VELatLong latLong, double radius) {
            LocationTable locationTable = new LocationTable();
            locationTable.FillByPk(incident.LocationID);
            if (locationTable.Rows.Count > 0) {
                Location location = locationTable[0];

                location.TypeCode = "I";
                location.LatitudeDirection = (short)(latLong.LatNorth ? 1 : -1);
                location.LatitudeDegrees = (short)latLong.LatDeg;
                location.LatitudeMinutes = (short)latLong.LatMin;
                location.LatitudeSeconds = (short)latLong.LatSec;
                location.LatitudeSecondFractions = (short)latLong.LatSecThous;
                location.LongitudeDirection = (short)(latLong.LongEast ? 1 : -1);
                location.LongitudeDegrees = (short)latLong.LongDeg;
                location.LongitudeMinutes = (short)latLong.LongMin;
                location.LongitudeSeconds = (short)latLong.LongSec;
                location.LongitudeSecondFractions = (short)latLong.LongSecThous;

                // The radius is stored as a decimal, and its unit is recorded as "km".
                location.Radius = (decimal)radius;
                location.RadiusUnit = "km";


                locationTable.Update();
            }
        }

        /// <summary>
        /// Reloads the stored location once the map reports that it has loaded.
        /// </summary>
        private void elledorCommandMap1_MapLoaded(object sender, EventArgs e)
        {
            LoadLocation();
        }

    }
}
