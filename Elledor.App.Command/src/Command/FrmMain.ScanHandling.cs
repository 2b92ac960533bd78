/*
 * Routes barcode and card scans into the open incident and diagram, and also holds the report,
 * options and PAR menu handlers. Each scan callback first re-posts itself to the UI thread through
 * InvokeHandler. All but the medical callback then hand the scan to an open medical window, if
 * there is one, and stop there. Handlers that add resources also stop unless an assignment is
 * selected. They build info objects from the scanned data and place them under that assignment. A
 * company scan pauses the reader while it writes, raises the item-added event, then draws the team
 * and its members. A medical scan shows a modal form, and its frmMedicalInfo field is the state
 * every other handler checks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using Elledor.Common.ReadParsing;
using Elledor.Common.ScanHandling;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.DataAccess.Views.Incident;
using Elledor.Report.ReportObjects;
using Elledor.Scanner.Reader;
using Elledor.Tags;
using Elledor.UIControls.Diagram;
using Elledor.UIControls.Diagram.WinGo;
using Elledor.UIControls.Windows.Forms;

namespace Elledor.App.Command
{
    using Elledor.App.Command.Conduit;
    using Elledor.App.Command.CompanyPAR.View;
    using Elledor.App.Command.CompanyPAR.ViewModel;
    using Elledor.App.Command.CompanyPAR.Container;

    using TeamInfo = Elledor.App.Command.Conduit.TeamInfo;

    /// <summary>
    /// This is the COMMAND tool. 
    /// </summary>	
    public partial class FrmMain : System.Windows.Forms.Form, IUIDestination, IUISource, ICommonScanDestination, IScanDestination
    {
        #region Scan Handling

        /// <summary>
        /// Stops the reader for the whole write. The finally block restarts it on every exit from
        /// the try, including early returns and cancels. Returns taken before the try leave the
        /// reader untouched.
        /// </summary>
        void ICommonScanDestination.CompanyScanned(object sender, ScanEventArgs<Elledor.Tags.Company> e)
        {
            // Off the UI thread, InvokeHandler queues this same handler with BeginInvoke and
            // returns true. This call then ends, and the queued call runs the rest of the method
            // on the UI thread.
            if (this.InvokeHandler(((ICommonScanDestination)this).CompanyScanned, sender, e))
            {
                return;
            }

            // If the response medical window is displayed then force refresh medical data
            if (IsMedicalFormDisplayed())
            {
                // While the medical window is open, the scan only refreshes it and nothing is
                // added to the incident.
                return;
            }

            // Leap out of here if trax assignment is not selected

            if (!ShowSelectAssignmentError())
            {
                // Processing continues only when ShowSelectAssignmentError returns true.
                return;
            }

            // Read once and reused below: it is checked against parent-child teams and compared
            // with the company's TraxID.
            int assignmentID = viewManager.SelectedAssignmentID;

            if (viewManager.IsParentChildTeam(assignmentID))
            {
                // A company is not added when IsParentChildTeam is true for the selected
                // assignment.
                return;
            }

            try
            {
                // Disable scanning while we write team to database
                if (Program.ScanHandler != null && Program.ScanHandler.ReaderManager != null)
                {
                    // No further scan events arrive from the reader until ReaderStart runs in the
                    // finally block.
                    Program.ScanHandler.ReaderManager.ReaderStop();
                }

                Elledor.Tags.Company company = e.ScanData;

                // The company becomes a Personnel-level team under the selected assignment, and
                // its resource type is converted to the NIMS type.
                var companyInfo = new TeamInfo()
                {
                    IdentityCode = company.IdentityCode,
                    IsAssignmentMachineRead = true,
                    IsItemMachineRead = true,
                    Level = Enum_CommandLevel.Personnel,
                    Name = company.Name,
                    Designation = company.Designation,
                    SubKind = company.SubKind,
                    NIMSType = Elledor.Tags.Conversion.FromNIMSType(company.ResourceType),
                    ParentTraxID = viewManager.SelectedAssignmentID
                };

                ((OrgInfo)companyInfo.Organization).CopyFrom(company.Organization);

                companyInfo.SetQualifications(company);

                // Is this company already in the incident
                bool companyInIncident = ConduitManager.Helper.IsResourceInIncident(companyInfo, incident.IncidentID);

                // Bail out if it is been added to the same location.
                if (companyInfo.TraxID == assignmentID)
                {
                    // Nothing is added if the team's TraxID already equals the selected
                    // assignment. The reader is still restarted by finally.
                    return;
                }

                // The PAR dialog is shown only for companies not yet in the incident. Any result
                // other than OK ends the handler without adding anything.
                if (!companyInIncident)
                {
                    // Sent the view to the UI
                    ElledorCompanyParView frmCompanyPAR = new ElledorCompanyParView();

                    // The `as` cast yields null if the DataContext is not this view model type.
                    ElledorCompanyParViewModel vm = frmCompanyPAR.LayoutRoot.DataContext as ElledorCompanyParViewModel;

                    // reference the company
                    vm.SetReference(e.ScanData);

                    // The WPF PAR view is hosted in a 600 by 400 WinForms container through
                    // elementHost1.
                    Container frmContainer = new Container();
                    frmContainer.Text = "Company PAR";
                    frmContainer.Width = 600;
                    frmContainer.Height = 400;
                    frmContainer.elementHost1.Child = frmCompanyPAR;

                    if (frmContainer.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    // The people and equipment loops below read from this returned company, so
                    // edits made in the dialog take effect. A company already in the incident
                    // keeps the scanned tag as is.
                    company = vm.GetCompany();
                }

                // Each member becomes a PersonInfo in companyInfo.Resources, carrying its role,
                // seat, rank, organization and qualifications.
                foreach (Personnel person in company.People)
                {
                    PersonInfo personInfo = new PersonInfo()
                    {
                        FirstName = person.FirstName,
                        IdentityCode = person.IdentityCode,
                        IsAssignmentMachineRead = true,
                        IsItemMachineRead = true,
                        LastName = person.LastName,
                        Rank = person.Rank,
                        AssignmentRole = person.Role, //Role is encode at the team/unit level but written at the personal level for some reason.
                        SeatPosition = person.SeatPosition,
                        PersonType = ItemType.Responder
                    };

                    ((OrgInfo)personInfo.Organization).CopyFrom(person.Organization);

                    personInfo.SetQualifications(person);

                    // A birth date is copied only when the tag has one. Otherwise Pii.BirthDate
                    // keeps its existing value.
                    if (person.BirthDate != null)
                    {
                        personInfo.Pii.BirthDate = (DateTime)person.BirthDate;
                    }
                    
                    // determine if this person should be the team leader
                    if (company.Leader == person && !ConduitManager.Helper.IsResourceInIncident(personInfo, incident.IncidentID))
                    {
                        // A person is made leader only if == matches them to the company's Leader
                        // and they are not already a resource in the incident.
                        personInfo.IsLeader = true;
                    }

                    companyInfo.Resources.Add(personInfo);
                }

                // Equipment on the tag is converted the same way and added to the same Resources
                // list as the people.
                foreach (Equipment equipment in company.Equipment)
                {
                    EquipmentInfo equipmentInfo = new EquipmentInfo()
                    {
                        Description = equipment.Description,
                        IdentityCode = equipment.IdentityCode,
                        IsAssignmentMachineRead = true,
                        IsItemMachineRead = true,
                        Make = equipment.Make,
                        Model = equipment.Model,
                        Type = equipment.ResourceType.ToString(),
                    };

                    ((OrgInfo)equipmentInfo.Organization).CopyFrom(equipment.Organization);

                    equipmentInfo.SetQualifications(equipment);

                    if (equipment.DateInService != null)
                    {
                        equipmentInfo.InServiceDate = (DateTime)equipment.DateInService;
                    }

                    if (equipment.DateOfManufacture != null)
                    {
                        // Only the year of manufacture is kept, as a uint. Month and day are
                        // dropped.
                        equipmentInfo.MfgDate = (uint)equipment.DateOfManufacture.Value.Year;
                    }

                    companyInfo.Resources.Add(equipmentInfo);
                }

				// The event carries the device UID, the incident ID and the fully assembled
				// company with all its resources.
				AddedUIEventArgs args = new AddedUIEventArgs
                {
					DeviceUID = _incidentDeviceUID,
					IncidentID = incident.IncidentID,
					Item = companyInfo
				};

                // Calling any client code as a result of this event can cause an error
                // Consumers of the event do not expect failure so we protect this section 
                // from failure wih a try/catch
                try
                {
				    // The item-added event is raised before any diagram change. If a handler
				    // throws, a Write Error is shown and the method returns, so nothing is drawn.
				    _itemAdded(this, args);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, "Write Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // if no exception occurred above this should not throw either
                try
                {
                    // The team shape goes on the diagram before its members. On failure the error
                    // is traced and shown, and no member is drawn.
                    viewManager.AddParentType(companyInfo, true);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(String.Format("{0:yyyy/MM/dd HH:mm:ss}: Error adding company ({1}) '{2}' to diagram. {3}", DateTime.Now, companyInfo.TraxID, companyInfo.IdentityCode, ex));
                    MessageBox.Show(this, "The company could not be added to the diagram.", "Diagram Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Assume we are clean
                bool hadError = false;

                // Only resources whose ParentTraxID is not Int32.MinValue are drawn. A failure on
                // one resource is traced and the loop moves on, so the rest are still attempted.
                foreach (IResourceInfo iResource in companyInfo.Resources)
                {
                    // Is this resource assigned
                    if (iResource.ParentTraxID != Int32.MinValue)
                    {
                        try
                        {
                            AddResourceToDiagram(iResource, true);
                        }
                        catch (Exception ex)
                        {
                            // set the flag just once
                            hadError = true;

                            // The item type only labels the trace line: the person's type,
                            // Equipment for equipment, otherwise Unknown.
                            ItemType itemType = ItemType.Unknown;

                            if (iResource is IPersonInfo)
                            {
                                itemType = ((IPersonInfo)iResource).PersonType;
                            }
                            else if (iResource is IEquipmentInfo)
                            {
                                itemType = ItemType.Equipment;
                            }

                            Trace.WriteLine(String.Format("{0:yyyy/MM/dd HH:mm:ss}: Error adding {1} ({2}) '{3}' to diagram. {4}", DateTime.Now, itemType, iResource.TraxID, iResource.IdentityCode, ex));
                        }
                    }
                }

                if (hadError)
                {
                    // One summary warning is shown however many resources failed.
                    MessageBox.Show(this, "One or more of the resources could not be added to the diagram.", "Diagram Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                // Any other failure in the company write is shown to the user. Finally still
                // restarts the reader.
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            finally
            {
                if (Program.ScanHandler != null && Program.ScanHandler.ReaderManager != null)
                {
                    // Uses the same null guard as ReaderStop, so the reader is started again
                    // whenever it could have been stopped.
                    Program.ScanHandler.ReaderManager.ReaderStart();
                }
            }
        }

        /// <summary>
        /// Builds an EquipmentInfo under the selected assignment from the scan, adds it through
        /// AddNewEquipment, then selects it in the view.
        /// </summary>
        void ICommonScanDestination.EquipmentScanned(object sender, ScanEventArgs<global::Elledor.Common.ScanHandling.EquipmentWrapper> e)
        {
            if (this.InvokeHandler(((ICommonScanDestination)this).EquipmentScanned, sender, e))
            {
                return;
            }

            // If the response medical window is displayed then force refresh medical data
            if (IsMedicalFormDisplayed())
            {
                return;
            }

            // Leap out of here if trax assignment is not selected

            if (!ShowSelectAssignmentError())
            {
                return;
            }

           	// Qualifications are reduced to their code strings. Type takes the scanned Kind.
           	EquipmentInfo equipmentInfo = new EquipmentInfo()
            {
		        Description = e.ScanData.Description,
                IdentityCode = e.ScanData.IdentityCode,
                IsAssignmentMachineRead = true,
                IsItemMachineRead = true,
                Make = e.ScanData.Make,
                Model = e.ScanData.Model,
                ParentTraxID = viewManager.SelectedAssignmentID,
		        Qualifications = new List<string>(from q in e.ScanData.Qualifications select q.Code),
                Type = e.ScanData.Kind
            };

            // The organization comes from the scanned wrapper's GetOrganization, not a direct
            // property.
            equipmentInfo.Organization.CopyFrom(e.ScanData.GetOrganization());
           
            if (e.ScanData.DateInService != null)
            {
                equipmentInfo.InServiceDate = (DateTime)e.ScanData.DateInService;
            }
            
            if (e.ScanData.DateOfManufacture != null)
            {
                // As for company equipment, only the year of manufacture is stored.
                equipmentInfo.MfgDate = (uint)e.ScanData.DateOfManufacture.Value.Year;
            }

		    AddNewEquipment(equipmentInfo);

            // TraxID is read after AddNewEquipment, so the add has to come first for the new item
            // to be selected.
            viewManager.SelectResource(equipmentInfo.TraxID);
        }

        /// <summary>
        /// Writes a detailed log entry for a scan that parsed but failed validation, then shows the
        /// user a short message naming the barcode kind.
        /// </summary>
        void ICommonScanDestination.InvalidBarcodeScanned(object sender, InvalidBarcodeScannedEventArgs e)
        {
            if (this.InvokeHandler(((ICommonScanDestination)this).InvalidBarcodeScanned, sender, e))
            {
                return;
            }

            // If the response medical window is displayed then force refresh medical data
            if (IsMedicalFormDisplayed())
            {
                return;
            }

            // The whole multi-line report is built first so it goes to Trace as one entry. Each
            // validation error gets its own indented line.
            using (StringWriter stringWriter = new StringWriter())
            {
                stringWriter.Write(DateTime.Now);
                stringWriter.Write(": An invalid item of type ");
                stringWriter.Write(e.BarcodeObject.GetType().Name);
                stringWriter.WriteLine(" was scanned, particulars follow.");
                stringWriter.Write("    Parsed as: ");
                stringWriter.WriteLine(e.ParseType);

                foreach (object err in e.ValidationErrors)
                {
                    stringWriter.Write("    ");
                    stringWriter.WriteLine(err);
                }

                stringWriter.Flush();
                Trace.WriteLine(stringWriter.ToString());
            }

            // create a simple message based upon the parse type
            String message;
            // Maps the parse type to a readable phrase, and any type not listed becomes "item".
            // For MilitaryID the user sees "An invalid military ID was scanned. Please see the log
            // for details."
            switch (e.ParseType)
            {
                case ReadParserResult.ParseType.AssignmentBarcode:
                    message = "assignment barcode";
                    break;
                case ReadParserResult.ParseType.CreditCard:
                    message = "credit card";
                    break;
                case ReadParserResult.ParseType.DriverLicense:
                    message = "driver license";
                    break;
                case ReadParserResult.ParseType.EquipmentBarcode:
                    message = "equipment barcode";
                    break;
                case ReadParserResult.ParseType.FDIC2007:
                    message = "FDIC2007 barcode";
                    break;
                case ReadParserResult.ParseType.INSEmployeeAuthCard:
                    message = "INS employee authorization card";
                    break;
                case ReadParserResult.ParseType.MedicalBarcode:
                    message = "medical barcode";
                    break;
                case ReadParserResult.ParseType.MilitaryID:
                    message = "military ID";
                    break;
                case ReadParserResult.ParseType.PatientBarcode:
                    message = "patient barcode";
                    break;
                case ReadParserResult.ParseType.PersonnelBarcode:
                    message = "personnel barcode";
                    break;
                default:
                    message = "item";
                    break;
            }

            MessageForm.ShowMessage(this, String.Format("An invalid {0} was scanned. Please see the log for details.", message), "Invalid Scan", MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Not a pure check. When the medical form is open it calls UpdateMedical(null) to refresh
        /// the form and returns true, and callers take that as a signal to drop the scan.
        /// </summary>
        private bool IsMedicalFormDisplayed()
        {
            if (frmMedicalInfo != null)
            {
                frmMedicalInfo.UpdateMedical(null); // null forces refresh
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unlike the other handlers, this one does not call IsMedicalFormDisplayed. A medical scan
        /// while the form is open reaches MedicalScannedShow, which updates the open form. An open
        /// incident is required.
        /// </summary>
        void ICommonScanDestination.MedicalScanned(object sender, ScanEventArgs<MedicalWrapper> e)
        {
            if (this.InvokeHandler(((ICommonScanDestination)this).MedicalScanned, sender, e))
            {
                return;
            }

			if (incident != null)
            {
                // The question is owned by the medical form when it is open, otherwise by this
                // form.
                DialogResult result = MessageBox.Show(frmMedicalInfo ?? (IWin32Window)this, "This barcode contains sensitive medical information. Are you authorized to view it?",
                    "Authorization", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                // Answering No returns without logging or showing anything.
                if (result == DialogResult.Yes)
                {
                    OrgInfo organization = e.ScanData.GetOrganization();
					
					try
                    {
						// The entry joins organization country, state, type and code, then a
						// hyphen and the identity code.
						string logEntry = "Medical barcode for " + organization.OrgCountry + organization.OrgState + organization.OrgType + organization.OrgCode + '-' + e.ScanData.IdentityCode + " was scanned.";

						AddLogEntry(logEntry, Enum_LogEntryTypes.Medical_Viewed, incidentDeviceID);
					}
					catch (Exception ex)
                    {
						// A logging failure is reported but does not stop the medical data from
						// being shown.
						MessageBox.Show(ex.Message);
					}

						MedicalScannedShow(e.ScanData);
					
                    return;
                }
            }
            else
            {
				MessageBox.Show("You must have an open incident to view this barcode", "Barcode Scan", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// If no form is open, smart-card sources that support it are set to read MedicalBC before
        /// PersonnelBC while the modal medical form is up. The default order is restored
        /// afterwards. If a form is already open, it just receives the new barcode.
        /// </summary>
        private void MedicalScannedShow(MedicalWrapper barcode)
        {
            if (frmMedicalInfo == null)
            {
                ReaderManager readerManager = Program.ScanHandler.ReaderManager;
                if (readerManager.ReaderSupportsContainerReadPriority(Enum_ReaderSourceObject.SmartCard))
                {
                    readerManager.ReaderContainerItemPrioritySet( Enum_ReaderSourceObject.SmartCard, new string[] { "MedicalBC", "PersonnelBC" });
                }

                if (readerManager.ReaderSupportsContainerReadPriority(Enum_ReaderSourceObject.SmartCardSerial))
                {
                    readerManager.ReaderContainerItemPrioritySet(Enum_ReaderSourceObject.SmartCardSerial, new string[] { "MedicalBC", "PersonnelBC" });
                }
                                             
                // The field is assigned inside the using statement, so other scan handlers see a
                // non-null frmMedicalInfo for as long as ShowDialog blocks.
                using (frmMedicalInfo = new FrmMedicalInfo(barcode))
                {
					frmMedicalInfo.ShowDialog(this);
                }
				
				// Cleared after disposal so later scans go back to normal handling instead of
				// refreshing a closed form.
				frmMedicalInfo = null;

                // Passing null resets the read priority, again only for sources that report
                // support for it.
                if (readerManager.ReaderSupportsContainerReadPriority(Enum_ReaderSourceObject.SmartCard))
                {
                    readerManager.ReaderContainerItemPrioritySet(Enum_ReaderSourceObject.SmartCard, null);
                }

                if (readerManager.ReaderSupportsContainerReadPriority(Enum_ReaderSourceObject.SmartCardSerial))
                {
                    readerManager.ReaderContainerItemPrioritySet(Enum_ReaderSourceObject.SmartCardSerial, null);
                }
            }
            else
            {
                frmMedicalInfo.UpdateMedical(barcode);
            }
        }
        
        /// <summary>
        /// Adds a scanned responder to the selected assignment. The person is added, their trust is
        /// updated from the latest verify history, and they are selected.
        /// </summary>
        void ICommonScanDestination.ResponderScanned(object sender, ScanEventArgs<global::Elledor.Common.ScanHandling.ResponderWrapper> e)
        {
            if (this.InvokeHandler(((ICommonScanDestination)this).ResponderScanned, sender, e))
            {
                return;
            }

            // If the response medical window is displayed then force refresh medical data
            if (IsMedicalFormDisplayed())
            {
                return;
            }

            // Leap out of here if trax assignment is not selected

            if (!ShowSelectAssignmentError())
            {
                return;
            }

            // Qualifications are reduced to code strings, and the person is typed as Responder
            // under the selected assignment.
            PersonInfo personInfo = new PersonInfo()
            {
                FirstName = e.ScanData.FirstName,
                IdentityCode = e.ScanData.IdentityCode,
                IsAssignmentMachineRead = true,
                IsItemMachineRead = true,
                LastName = e.ScanData.LastName,
                ParentTraxID = viewManager.SelectedAssignmentID,
                PersonType = ItemType.Responder,
                Qualifications = new List<string>(from q in e.ScanData.Qualifications select q.Code),
                Rank = e.ScanData.Rank
            };

            personInfo.Organization.CopyFrom(e.ScanData.GetOrganization());

            // Gender is set to "Unknown" for every scanned responder.
            personInfo.Pii.Gender = "Unknown";

            if (e.ScanData.BirthDate != null)
            {
                personInfo.Pii.BirthDate = (DateTime)e.ScanData.BirthDate;
            }

            // TraxID is used after this call for the trust lookup and selection, so the person
            // must be added first.
            AddNewPerson(personInfo);

            // update trust now because scan responders occur at an unknown frequency
            personInfo.UpdateTrust(new LatestVerifyHistoryView().Fill(personInfo.TraxID, incident.IncidentID));

            viewManager.SelectResource(personInfo.TraxID);
        }

        /// <summary>
        /// Traces the parse exception with a timestamp and shows a generic warning. Nothing is
        /// added.
        /// </summary>
        void ICommonScanDestination.ScanError(object sender, ScanEventArgs<Exception> e)
        {
            if (this.InvokeHandler(((ICommonScanDestination)this).ScanError, sender, e))
            {
                return;
            }

            // If the response medical window is displayed then force refresh medical data
            if (IsMedicalFormDisplayed())
            {
                return;
            }

            Trace.WriteLine(String.Format("{0}: Command encountered an error while parsing a barcode - {1}", DateTime.Now, e.ScanData));
            MessageForm.ShowMessage(this, "The barcode that was scanned could not be parsed.", "Barcode Error", MessageBoxIcon.Warning);
        }

        /// <summary>
        /// The raw unrecognized text is passed to AddNewPatient as a new patient under the selected
        /// assignment.
        /// </summary>
        void ICommonScanDestination.UnknownScanned(object sender, ScanEventArgs<string> e)
        {
            if (this.InvokeHandler(((ICommonScanDestination)this).UnknownScanned, sender, e))
            {
                return;
            }

            // If the response medical window is displayed then force refresh medical data
            if (IsMedicalFormDisplayed())
            {
                return;
            }

            // Leap out of here if trax assignment is not selected

            if (!ShowSelectAssignmentError())
            {
                return;
            }

            AddNewPatient(viewManager.SelectedAssignmentID, e.ScanData, true);
        }

        void ICommonScanDestination.PatientScanned(object sender, ScanEventArgs<global::Elledor.Common.ScanHandling.PatientWrapper> e)
        {
            if (this.InvokeHandler(((ICommonScanDestination)this).PatientScanned, sender, e))
            {
                return;
            }

            if (IsMedicalFormDisplayed())
            {
                return;
            }

            if (!ShowSelectAssignmentError())
            {
                return;
            }

            // A patient tag is added as a patient to the selected assignment, as an unknown code is.
            AddNewPatient(viewManager.SelectedAssignmentID, e.ScanData.IdentityCode, true);
        }

        /// <summary>
        /// Returns true after queueing the handler asynchronously with BeginInvoke, and the caller
        /// must then return at once. Returns false on the UI thread, where the caller handles the
        /// event itself.
        /// </summary>
        private bool InvokeHandler<T>(System.EventHandler<T> handler, object sender, T args)
            where T : System.EventArgs
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((System.Delegate)handler, sender, args);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Exposes the stored _scanDestID.
        /// </summary>
        public String ScanDestinationID
        {
            get { return _scanDestID; }
        }

        #endregion

        #region Scan Handling - Hook/Unhook

        /// <summary>
        /// Reads and writes _hookedToScanner directly. Setting it has no other effect here.
        /// </summary>
        public bool IsAttached
        {
            get
            {
                return _hookedToScanner;
            }
            set { _hookedToScanner = value; }
        }

        #endregion

        #region Events

        private void patientReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The patient summary is ordered by the name of an Enum_PatientState value.
            PatientReport(Enum_PatientState.TriagePriorityCode.ToString(), "Triage Priority");
        }

        private void patientReportByHospitalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PatientReport(Enum_PatientState.Destination.ToString(), "Destination");
        }

        private void patientReportByAssignedLocationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PatientReport(Enum_PatientState.Assignment.ToString(), "Assignment");
        }

        /// <summary>
        /// Runs the patient summary for the open incident. Any failure, including a missing
        /// incident, is only traced, so the user sees no report and no message.
        /// </summary>
        private void PatientReport(string orderBy, string title)
        {
            try
            {
                CommandReport rptCmd = new CommandReport();
                rptCmd.RunPatientSummary(incident.IncidentID, orderBy);
                rptCmd.ShowDialog();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("{0}: FrmMain.PatientReport(int) - {1}", DateTime.Now, ex));
            }
        }

        /// <summary>
        /// The detail reports below share this pattern: build a CommandReport, run it for the
        /// incident and item, show it modally, and only trace failures.
        /// </summary>
        private void PatientDetailsReport(int traxID)
        {
            try
            {
                CommandReport rptCmd = new CommandReport();
                rptCmd.RunPatientDetail(incident.IncidentID, traxID);
                rptCmd.ShowDialog();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("{0}: FrmMain.PatientDetailsReport(int) - {1}", DateTime.Now, ex));
            }
        }

        private void EquipmentDetailsReport(int traxID)
        {
            try
            {
                CommandReport rptCmd = new CommandReport();
                rptCmd.RunEquipmentDetail(incident.IncidentID, traxID);
                rptCmd.ShowDialog();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("{0}: FrmMain.EquipmentDetailsReport(int) - {1}", DateTime.Now, ex));
            }
        }

        private void PersonDetailsReport(int traxID)
        {
            try
            {
                CommandReport rptCmd = new CommandReport();
                rptCmd.RunResponderDetail(incident.IncidentID, traxID);
                rptCmd.ShowDialog();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("{0}: FrmMain.PersonDetailsReport(int) - {1}", DateTime.Now, ex));
            }
        }

        /// <summary>
        /// If the ID matches a row in the team table, the team details report is run. Otherwise the
        /// ID is treated as an assignment.
        /// </summary>
        private void AssignmentDetailsReport(int traxAssignmentID)
        {
            try
            {
                TraxTeamTable TeamTable = new TraxTeamTable();
                TeamTable.FillByPk(traxAssignmentID);

                if (TeamTable.Rows.Count > 0)
                {
                    CommandReport rptCmd = new CommandReport();
                    rptCmd.RunTeamDetails(incident.IncidentID, traxAssignmentID);
                    rptCmd.ShowDialog();
                }
                else
                {
                    CommandReport rptCmd = new CommandReport();
                    rptCmd.RunAssignmentDetails(incident.IncidentID, traxAssignmentID);
                    rptCmd.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("{0}: FrmMain.AssignmentDetailsReport(int) - {1}", DateTime.Now, ex));
            }
        }

        /// <summary>
        /// Scans are ignored while the options dialog is open. Organization settings can change
        /// only with no incident or one not in progress.
        /// </summary>
        private void _mitemFileOptions_Click(object sender, EventArgs e)
        {
            Program.ScanHandler.IgnoreScans = true;

            using (FrmOptions options = new FrmOptions(Program.CommandSettings))
            {
                options.AllowOrganizationChanges = (incident == null || !incident.InProgress);
                
                if (options.ShowDialog(this) == DialogResult.OK)
                {
                    options.Save();
                }
            }

            Program.ScanHandler.IgnoreScans = false;

            // A positive OrgID enables the incident menus. When the form itself is the sender,
            // incident selection is queued with BeginInvoke so it runs after this handler returns.
            if (Program.CommandSettings.OrgID > 0)
            {
                newIncidentToolStripMenuItem.Enabled = true;
                openIncidentToolStripMenuItem.Enabled = true;

                if (sender == this)
                {
                    this.BeginInvoke(new SelectIncidentDelegate(SelectIncident), FrmIncidentTab.Auto);
                }
            }
        }

        private void pARReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool result = false;

            // The PAR dialog is disposed when closed. Only an OK result is remembered.
            using (FrmPar parReport = new FrmPar(incident, incidentDeviceID))
            {
                result = parReport.ShowDialog() == DialogResult.OK;
            }

            if (result)
            {
                // The log is reloaded only after the PAR dialog closes with OK.
                LoadLog();
            }
        }

        // Check to see if the Command View is empty 
        private bool IsViewEmpty(GoCommandView view)
        {
            // Returns false as soon as any assignment in the view manager uses this view, and true
            // when none do. The view manager is cast to GoCommandViewManager to reach its
            // Assignments.
            foreach (IGoCommandParent commandParent in ((GoCommandViewManager)viewManager).Assignments.Values)
            {
                if (commandParent.Data.CommandView == view)
                {
                    return false;
                }
            }

            return true;
        }


        #endregion
    }
}
