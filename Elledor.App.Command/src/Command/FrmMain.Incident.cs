using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml.Linq;
using Elledor.App.Command.Conduit;
using Elledor.App.GraceInterface;
using Elledor.App.Command.Properties;
using Elledor.Common;
using Elledor.Common.Configuration;
using Elledor.Common.Interfaces.Data;
using Elledor.Common.ScanHandling;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.DataAccess.Replication;
using Elledor.UIControls.Diagram;
using Elledor.UIControls.Diagram.WinGo;
using Elledor.UIControls.Map;
using Elledor.UIControls.Windows.Forms;
using Elledor.UIControls.Windows.UserControls.Incident;

namespace Elledor.App.Command
{
	public partial class FrmMain : System.Windows.Forms.Form,
		IUIDestination, IUISource, ICommonScanDestination, IScanDestination
	{
		private void SelectIncident(FrmIncidentTab selectedTab)
		{
			Incident inc = null;
			DialogResult dr = DialogResult.None;
			bool IsTemplate = false;
			string sTemplateFilename = string.Empty;
			
			using (FrmIncident f = new FrmIncident())
			{
				f.AddEditLocation += new EventHandler<Elledor.UIControls.Windows.UserControls.Incident.LocationEditEventArgs>(AddEditLocation);
				f.AddTemplateFile += new EventHandler<Elledor.UIControls.Windows.UserControls.Incident.TemplateFileEventArgs>(AddTemplateFile);
				f.StartPosition = FormStartPosition.CenterParent;
				f.SelectedTab = selectedTab;
				dr = f.ShowDialog(this);
				f.AddEditLocation -= new EventHandler<Elledor.UIControls.Windows.UserControls.Incident.LocationEditEventArgs>(AddEditLocation);
				f.AddTemplateFile -= new EventHandler<Elledor.UIControls.Windows.UserControls.Incident.TemplateFileEventArgs>(AddTemplateFile);
				inc = f.Values;
				IsTemplate = f.IsTemplate;
				sTemplateFilename = f.TemplateFilename;
			}

			if (dr == DialogResult.OK)
			{
				// New incident?
				try
				{
					if (frmExpiredTimers.Visible == true)
					{
						frmExpiredTimers.Close();
					}

					if (inc != null && inc.IncidentID <= 0)
					{
						IncidentTable tbl = new IncidentTable();
						// incidentDeviceID is filled in through the ref argument and is used by
						// the log entries below.
						incident = tbl.StartIncident(inc.Name, inc.RunNumber, Enum_ApplicationCode.COMMAND, inc.StartDate,
							inc.IsTraining, inc.TypeID, Program.CommandSettings.OrgID, Program.DeviceUID, Program.DeviceName, false, out incidentDeviceID, int.MinValue);
						// The location is set on the returned row and saved separately.
						incident.LocationID = inc.LocationID;
                        tbl.Update();

						// Note that an incident always has a link to itself.
						IncidentLinkTable incidentlink = new IncidentLinkTable();
						incidentlink.UpdateIncidentLink(incident.IncidentID, incident.IncidentID, true, false);

						LoadLog();
						AddLogEntry("Started " + (string.IsNullOrEmpty(incident.Name) ? "Incident" : "Incident Name:" + incident.Name),
							Enum_LogEntryTypes.Add_Log_Entry, incidentDeviceID);

                        bool isTemplateErrorLoading = false;

                        XmlDocument template = null;
						if (IsTemplate)
						{
							try
							{
								TemplateDataHandler dh = new TemplateDataHandler();
								// The template is loaded against the new incident's ID, so the
								// incident must already exist at this point.
								template = dh.LoadTemplate(incident.IncidentID, sTemplateFilename);
								LoadLog();
							}
							catch(Exception ex)
							{
								MessageForm.Show(this, "Error Loading Template File, Invalid Format", "File Format Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
								Trace.WriteLine(string.Format("({0:yyyy/MM/dd HH:mm:ss K}) Error loading template file: {1}", DateTime.UtcNow, ex), "ERROR");
                                isTemplateErrorLoading = true;
                            }
						}

                        // The default checklist and assignments are built only when no template
                        // was requested or it failed to load, so a bad template file falls back to
                        // a normal start.
                        if (!IsTemplate || isTemplateErrorLoading)
						{
							CreateCheckList();
						}

						// This runs before the template items are added, whether or not a template
						// loaded.
						CommandIncidentLoad(); // Initialize the conduit and the Diagram Tool

						if (!IsTemplate || isTemplateErrorLoading)
						{
							CreateInitialAssignments();
						}
						// Ranks are created in every case, with or without a template.
						CreateInitialRanks();
						// Update template
						if (template != null)
						{
							XmlNamespaceManager mgr = new XmlNamespaceManager(new NameTable());
							mgr.AddNamespace("t", "urn:salamander-technologies:template");
							// Get organization information...
							XmlNodeList organizations = template.SelectNodes("//t:Organization", mgr);

							Dictionary<string, OrgInfo> orgDict = new Dictionary<string, OrgInfo>();

							foreach (XmlNode node in organizations)
							{
								OrgInfo oi = new OrgInfo();
								oi.OrgState = node.Attributes["StateTerritory"].Value;
								oi.OrgType = node.Attributes["Type"].Value;
								oi.OrgCode = node.Attributes["ID"].Value;
								oi.OrgName = node.Attributes["Name"].Value;
								// Organizations are keyed by the template's OrgID attribute, and a
								// repeated OrgID replaces the earlier entry. A missing attribute
								// throws here, and the outer catch stops the rest of the template
								// while the incident stays started.
								orgDict[node.Attributes["OrgID"].Value] = oi;
							}

							// Select all "team" nodes.
							XmlNodeList nodes = template.SelectNodes("//t:Page/t:Node", mgr);

							foreach (XmlNode n in nodes)
							{
								TraxAssignmentTable tat = new TraxAssignmentTable();
								// Each template page node is matched to an existing assignment by
								// its Description text. Its TraxID becomes the parent of
								// everything nested under it.
								TraxAssignment ta = tat.FillByDescription(n.Attributes["Description"].Value, null);

								XmlNodeList people = n.SelectNodes("t:Person", mgr);
								foreach (XmlNode c in people)
								{
									AddTemplateResponder(c, orgDict, ta.TraxID, false, mgr);
								}
								XmlNodeList cards = n.SelectNodes("t:Card", mgr);
								foreach (XmlNode c in cards)
								{
									AddTemplateCard(c, orgDict, ta.TraxID, mgr);
								}
								XmlNodeList equip = n.SelectNodes("t:Equipment", mgr);
								foreach (XmlNode e in equip)
								{
									AddTemplateEquipment(e, orgDict, ta.TraxID, mgr);
								}
								XmlNodeList teams = n.SelectNodes("t:Team", mgr);
								foreach (XmlNode tm in teams)
								{
									AddTemplateTeam(tm, orgDict, ta.TraxID, mgr);
								}
							}
						}
					}
					else if ((incident == null || inc.IncidentID != incident.IncidentID))
					{
						// An existing incident is reopened only when it differs from the current
						// one. Choosing the incident already open skips this block, and the UI is
						// still refreshed below.
						incident = inc;
						IncidentDeviceTable idt = new IncidentDeviceTable();
						idt.FillByIncidentID(inc.IncidentID);
						//Only set the deviceID if we have a device with exactly one instance in this incident
						if (idt.Rows.Count == 1)
						{
							// When the device count is not exactly one, the previous
							// incidentDeviceID is kept.
							incidentDeviceID = idt[0].IncidentDeviceID;
						}

						LoadLog();
						AddLogEntry("Opened " + (string.IsNullOrEmpty(incident.Name) ? "Incident" : "Incident Name:" + incident.Name),
							Enum_LogEntryTypes.Incident_Open, incidentDeviceID);
						CommandIncidentLoad();
					}
				}
				catch (Exception err)
				{
					MessageBox.Show(string.Format("SelectIncident Error {0}", err.Message));
					Trace.WriteLine(string.Format("{0}: SelectIncident() - {1}", DateTime.Now, err));
				}

				// The Grace interface is created once and kept across incidents. Only its list
				// view is cleared for each selection.
				if (Settings.Default.GraceCommunication == true)
				{
					if (graceInterface == null)
					{
						graceInterface = new GraceInterfaceManager(this);
						graceInterface.Init();
						// Errors from status messages are logged here instead of escaping the
						// handler.
						graceInterface.HandleDeviceStatusMessage = message =>
						{
							try
							{
								HandleDeviceStatusMessage(message);
							}
							catch (Exception exception)
							{
								Trace.WriteLine("[" + exception.GetType() + "]: " + exception.Message);
							}
						};
					}
					//Clear current state of Grace
					graceUC.ListView.Items.Clear();
				}
			}

			// This runs even when the dialog was cancelled, so the current incident's organization
			// is still applied.
			LoadOrgFromIncident();

			//If we are currently in an incident show device tree panel
			if (incident != null && incident.IncidentID > 0)
			{
				pnlIncident.Visible = true;

				//Update our list and checklist if displaying in same device
				ConduitManager.SimulateSignal(this);

			}
			else
				pnlIncident.Visible = false;

			//Update our UI
			Text = "COMMAND";
			if (incident == null)
			{
				endIncidenttoolStripMenuItem.Enabled = false;
				return;
			}
			else
			{
				// Ending is only offered for a saved incident that is still in progress.
				endIncidenttoolStripMenuItem.Enabled = (incident.IncidentID > 0 && incident.InProgress);
				if (!string.IsNullOrEmpty(incident.Name))
					Text += " - " + incident.Name;
			}
		}
		
		private void AddTemplateEquipment(XmlNode e, Dictionary<string, OrgInfo> orgDict, int parentTraxID, XmlNamespaceManager mgr)
		{
			//Get Equipments
			//<Equipment ID="P1-23" OrgID="E2ED58A6-182B-4653-8564-B0C72F130593" Type="FAAEM" Description="Helicopter" Position="0">
			//     <Qual>CHF</Qual>
			//     <Qual>82-RESCUE</Qual>
			//     <Qual>Pilot</Qual>
			//</Equipment>
			EquipmentInfo eqp = new EquipmentInfo();
			eqp.IdentityCode = e.Attributes["ID"].Value;
			eqp.Description = e.Attributes["Description"].Value;
			eqp.ParentTraxID = parentTraxID;
			IEquipmentInfo ieqp = eqp;
			// The OrgID must appear among the template's Organization elements, otherwise the
			// dictionary lookup throws KeyNotFoundException.
			ieqp.Organization.CopyFrom(orgDict[e.Attributes["OrgID"].Value]);
			if (e.Attributes["MfgMake"] != null)
			{
				ieqp.Make = e.Attributes["MfgMake"].Value;
			}
			if (e.Attributes["Model"] != null)
			{
				ieqp.Model = e.Attributes["Model"].Value;
			}
			if (e.Attributes["Type"] != null)
			{
				ieqp.Type = e.Attributes["Type"].Value;
			}
			if (e.Attributes["MfgDate"] != null)
			{
				// MfgDate is read as an unsigned integer, not a date. Non-numeric text throws
				// FormatException.
				ieqp.MfgDate = Convert.ToUInt32(e.Attributes["MfgDate"].Value);
			}
			if (e.Attributes["InServiceDate"] != null)
			{
				// Date text is parsed with the current culture.
				ieqp.InServiceDate = Convert.ToDateTime(e.Attributes["InServiceDate"].Value);
			}
			XmlNodeList qualist = e.SelectNodes("t:Qual", mgr);
			if (qualist != null && qualist.Count > 0)
			{
				foreach (XmlNode q in qualist)
				{
					ieqp.Qualifications.Add(q.InnerText);
				}
			}
			AddNewEquipment(ieqp);
		}
		
		private void AddTemplateTeam(XmlNode t, Dictionary<string, OrgInfo> orgDict, int parentTraxID, XmlNamespaceManager mgr)
		{
			string teamID = t.Attributes["ID"].Value;
			string teamName = t.Attributes["Name"].Value;

			TeamInfo tm = new TeamInfo();
			tm.IdentityCode = teamID;
			tm.Level = Enum_CommandLevel.Personnel;
			tm.Name = teamName;
			tm.ParentTraxID = parentTraxID;
			TeamInfo itm = tm;
			itm.Organization.CopyFrom(orgDict[t.Attributes["OrgID"].Value]);
			if (t.Attributes["SubKind"] != null)
			{
				itm.SubKind = t.Attributes["SubKind"].Value;
			}
			if (t.Attributes["Designation"] != null)
			{
				itm.Designation = t.Attributes["Designation"].Value;
			}
			// When NIMSType is missing, the lookup is done for "None". A value is assigned only
			// when exactly one reference row matches.
			string nimsTypeStr = t.Attributes["NIMSType"] != null ? t.Attributes["NIMSType"].Value : "None";
			ReferenceTable rt = new ReferenceTable();
			rt.FillByDescription((int)Enum_ReferenceCategory.ResourceType, nimsTypeStr);
			if (rt.Rows.Count == 1)
			{
				itm.NIMSType = Convert.ToInt32(rt[0].Code);
			}
		
			// Members below use itm.TraxID as their parent, so the team is added before them.
			AddNewAssignment(itm);
			XmlNodeList people = t.SelectNodes("t:Person", mgr);
			foreach (XmlNode p in people)
			{
				AddTemplateResponder(p, orgDict, itm.TraxID, true, mgr);
			}
			XmlNodeList cards = t.SelectNodes("t:Card", mgr);
			foreach (XmlNode c in cards)
			{
				AddTemplateCard(c, orgDict, itm.TraxID, mgr);
			}
			XmlNodeList equip = t.SelectNodes("t:Equipment", mgr);
			foreach (XmlNode e in equip)
			{
				AddTemplateEquipment(e, orgDict, itm.TraxID, mgr);
			}
			// Nested teams use the TeamCrew element name and recurse into this method with this
			// team as their parent.
			XmlNodeList teams = t.SelectNodes("t:TeamCrew", mgr);
			foreach (XmlNode tmt in teams)
			{
				AddTemplateTeam(tmt, orgDict, itm.TraxID, mgr);
			}
		}
		
		private void AddTemplateResponder(XmlNode p, Dictionary<string, OrgInfo> orgDict, int parentTraxID, bool isTeam, XmlNamespaceManager mgr)
		{
			PersonInfo pi = new PersonInfo();
			pi.FirstName = p.Attributes["FirstName"].Value;
			pi.IdentityCode = p.Attributes["ID"].Value;
			pi.LastName = p.Attributes["LastName"].Value;
			pi.ParentTraxID = parentTraxID;
			pi.PersonType = ItemType.Responder;
			IPersonInfo ip = pi;
			ip.Organization.CopyFrom(orgDict[p.Attributes["OrgID"].Value]);
			if (p.Attributes["BirthDate"] != null)
			{
				ip.Pii.BirthDate = Convert.ToDateTime(p.Attributes["BirthDate"].Value);
			}
			XmlNodeList qualist = p.SelectNodes("t:Qual", mgr);
			if (qualist != null && qualist.Count > 0)
			{
				foreach (XmlNode q in qualist)
				{
					ip.Qualifications.Add(q.InnerText);
				}
			}
			// Leader and role attributes are read only for people inside a team, not for people
			// directly on a page node.
			if (isTeam)
			{
				if (p.Attributes["IsLeader"] != null)
				{
					ip.IsLeader = Convert.ToBoolean(p.Attributes["IsLeader"].Value);
				}
				if (p.Attributes["AssignmentRole"] != null)
				{
					ip.AssignmentRole = p.Attributes["AssignmentRole"].Value;
				}
				if (p.Attributes["SeatPosition"] != null)
				{
					ip.AssignmentRole = p.Attributes["SeatPosition"].Value;
				}
			}
			AddNewPerson(ip);
		}
		
		private void AddTemplateCard(XmlNode c, Dictionary<string, OrgInfo> orgDict, int parentTraxID, XmlNamespaceManager mgr)
		{
			CardInfo card = new CardInfo();
			card.IssuerName = c.Attributes["Issuer"].Value;
			card.SerialNumber = c.Attributes["SerialNumber"].Value;
			card.CardholderName = c.Attributes["Name"].Value;
			card.CardType = c.Attributes["CardType"].Value;
			if (c.Attributes["ExpireDate"] != null)
			{
				// Parsed with the current culture. Text it cannot read throws and stops the
				// template load.
				card.ExpireDate = DateTime.Parse(c.Attributes["ExpireDate"].Value);
			}
			card.ParentTraxID = parentTraxID;
			AddNewCard(card);
		}
		
		private void AddTemplateFile(object sender, Elledor.UIControls.Windows.UserControls.Incident.TemplateFileEventArgs e)
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.Title = "Open Template";
				dlg.Filter = "Template Files|*.xml|All Files|*.*";
				dlg.InitialDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Northbridge\Command\Template");
				DialogResult dr = dlg.ShowDialog();
				// A cancelled dialog, or a file that no longer exists, reports an empty file name.
				if (dr == DialogResult.OK && File.Exists(dlg.FileName))
				{
					e.FileName = dlg.FileName;
				}
				else
				{
					e.FileName = string.Empty;
				}
			}
		}

		private void LoadOrgFromIncident()
		{
			//If we initialized an incident and it has different org traxID from the program settings, lookup and 
			//update the org info from the Incident
			if (incident != null && incident.IncidentID > 0 && incident.OrgTraxID != Program.CommandSettings.OrgID)
			{
				try
				{
					//Find trax org traxID
					TraxOrganizationTable oTable = new TraxOrganizationTable();
					oTable.FillByPk(incident.OrgTraxID);

					//If found update our program settings
					if (oTable.Rows.Count > 0)
					{
						TraxOrganization orgTrax = oTable[0];

						//Update Program installed (well this incident) organization to match trax data
						Program.CommandSettings.OrgID = orgTrax.TraxID;
						Program.CommandSettings.OrgName = orgTrax.Name;
						Program.CommandSettings.OrgCode = orgTrax.IdentityCode;
						Program.CommandSettings.OrgType = orgTrax.TypeCode;
						Program.CommandSettings.OrgState = orgTrax.StateTerritoryCode;

						//Now get our country information from the reference table and update that if found.
						ReferenceTable rTable = new ReferenceTable();
						// The state row's parent reference is its country. When either lookup
						// finds nothing, OrgCountry keeps its old value.
						rTable.FillByCode((int)Enum_ReferenceCategory.State, Program.CommandSettings.OrgState);

						if (rTable.Rows.Count > 0)
						{
							//Find Country from state
							int countryID = rTable[0].ParentReferenceID;

							//Get actual country information
							rTable.FillByPk(countryID);

							if (rTable.Rows.Count > 0)
								Program.CommandSettings.OrgCountry = rTable[0].Code;
						}

						//Save program settings to apply org changes globally to all devices in incident
						Program.CommandSettings.Save();
					}
				}
				catch (Exception exception)
				{
					Trace.WriteLine(string.Format("{0}: LoadOrgFromIncident() - {1}", DateTime.Now, exception));
				}
			}
		}

		private DialogResult EndIncident()
		{
			// IDs below 1 mean no incident has been saved yet.
			if (incident == null || incident.IncidentID < 1)
			{
				MessageForm.ShowMessage(this, "An incident has not been opened.",
					"End Incident", MessageBoxIcon.Warning);
				return DialogResult.None;
			}

			if (incident.InProgress == false)
			{
				MessageForm.ShowMessage(this, "The incident was already ended on " +
					incident.EndDate.ToString(), "End Incident", MessageBoxIcon.Information);
				return DialogResult.None;
			}

			FrmEditText.ModelInformation modelinfo = new FrmEditText.ModelInformation(new IncidentLogTable());
			modelinfo.ModelName = "Incident";
			modelinfo.TableName = "IncidentLog";
			modelinfo.TableFieldName = IncidentLog.C_ENTRY;
			modelinfo.TableInstance = new IncidentLogTable();

			DialogResult dr = DialogResult.None;
			string sEndText = null;
			using (FrmEditText f = new FrmEditText(modelinfo))
			{
				f.Text = "COMMAND";
				f.LabelText = "Comments";
				f.HeaderImage = Elledor.App.Command.Properties.Resources.FormTitles_endincidnet;
				dr = f.ShowDialog(this);
				sEndText = f.SourceText;
			}

			if (dr == DialogResult.OK)
			{
				// EndDate is stored in UTC. The "already ended" message above prints this value as
				// it is.
				incident.InProgress = false;
				incident.EndDate = DateTime.UtcNow;

				incident.Table.Update();

				// The closing comment is logged after the incident row is saved as ended.
				AddLogEntry(sEndText, Enum_LogEntryTypes.Incident_Ended, incidentDeviceID);

				// Unload all lists.
				if(ConduitManager.Initialized)
				{
					ConduitManager.UnregisterSource(this);
					ConduitManager.UnregisterDestination(this);

					ConduitManager.UnregisterSource((IUISource)viewManager);
					ConduitManager.UnregisterDestination((IUIDestination)viewManager);

					if (Program.MapLicensed)
					{
						ConduitManager.UnregisterDestination((IUIDestination)elledorCommandMap1);
					}

					// Release the connection to the incident we previously had.
					ConduitManager.Terminate();
				}
				// Clearing the incident and device UID lets the next selection initialize the
				// conduit from scratch.
				incident = null;
				_incidentDeviceUID = null;
				ResetDiagramAndMap();
				lvLog.Items.Clear();
				lvCheckList.Items.Clear();
                endIncidenttoolStripMenuItem.Enabled = false;
				pnlIncident.Visible = false;

				if (graceInterface != null)
				{
					graceInterface.Close();
					graceInterface = null;
				}
			}
			return dr;
		}

		private void CommandIncidentLoad()
		{
			// Incidents without a saved ID (zero or negative) load nothing.
			if (incident.IncidentID > 0)
			{
				_incidentDeviceUID = GetIncidentDeviceUID(incident.IncidentID);

				if (ConduitManager.Initialized == false)
				{
                    // The first load creates the conduit and registers the views. Later loads only
                    // switch the incident through ResetIncident.
                    ConduitManager.Initialize(incident.IncidentID, _incidentDeviceUID);
					ConduitManager.RegisterDestination((IUIDestination)viewManager);
					ConduitManager.RegisterSource((IUISource)viewManager);
					ConduitManager.RegisterDestination(this); // For printing
					ConduitManager.RegisterSource(this); // To receive errors from the list views.

					ResetDiagramAndMap();

					//If they have map licensed, then register map tool as a destination and load it
					if (Program.MapLicensed)
					{
						//Register map to the program
						ConduitManager.RegisterDestination((IUIDestination)elledorCommandMap1);

						//If the rego worked, then load our map
						if (elledorCommandMap1.IsMapLoaded == false)
						{
							elledorCommandMap1.LoadMap();
						}
					}
				}
				else
				{
					// Release the old connection and make the new one.
					ResetDiagramAndMap();
					ConduitManager.ResetIncident(incident.IncidentID, _incidentDeviceUID);
				}

				LoadCheckList();
				PopulateDiagram();

				// Without a map license, the map tab is taken out of the tab control.
				if (!Program.MapLicensed && tabMap != null)
				{
					tabControl1.TabPages.Remove(tabMap);
				}
			}
		}

		private string GetIncidentDeviceUID(int incidentID)
		{
			IncidentDeviceTable idt = new IncidentDeviceTable();
			string deviceUID = idt.GetDeviceUIDForIncident(incidentID);
			if (deviceUID != null)
			{
				return deviceUID;
			}
			// When no device is recorded for the incident, this machine's own device UID is used.
			return Program.DeviceUID;
		}

		private void LoadLocation()
		{
			if (incident == null)
			{
				Trace.WriteLine("FrmMain.LoadLocation() was invoked with no incident loaded.", "WARNING");
				return;
			}

			LocationTable t = new LocationTable();
			t.FillByPk(incident.LocationID);

			if (t.Rows.Count > 0)
			{
				Location row = t[0];
				VELatLong center = new VELatLong();

				// Already error checked on save. So, just set the corresponding degree decimal values.
				center.SetDMST(
					(float)row.LatitudeDegrees, (float)row.LatitudeMinutes, (float)row.LatitudeSeconds,
					(float)row.LatitudeSecondFractions, (row.LatitudeDirection >= 0),
					(float)row.LongitudeDegrees, (float)row.LongitudeMinutes, (float)row.LongitudeSeconds,
					(float)row.LongitudeSecondFractions, (row.LongitudeDirection >= 0)
				);

				// A latitude and longitude of zero together are taken as no coordinates. The
				// address parts are joined with spaces, so empty parts leave extra spaces.
				if (center.LatDeg == 0.0f && center.LongDeg == 0.0f)
				{
					// Didn't have proper coordinates. Use the address text.
					elledorCommandMap1.SetIncidentRegion(row.AddressLine1 + " " + row.AddressLine2 + " " + row.City + " " + row.StateTerritoryCode + " " + row.PostalCode);
					return;
				}

				// A negative radius is clamped to zero. For example, -5 becomes 0.
				decimal dIncidentRadius = (row.Radius < 0.0M) ? 0.0M : row.Radius;

				elledorCommandMap1.SetIncidentRegion(center, (double)dIncidentRadius);
				elledorCommandMap1.IncidentRadius = dIncidentRadius;
				elledorCommandMap1.CenterAndZoom(center);
			}
		}

		private void CreateInitialCommandView()
		{
			IncidentDiagramTable tbl = new IncidentDiagramTable();
			IncidentDiagram incidentDiagram = tbl.AddIncidentDiagram(incident.IncidentID ,TemplatePageName, 0, 1);

			// Create the tabPage
			TabPage newPage = new TabPage(TemplatePageName);
			newPage.ImageKey = "post-off.png";
			newPage.Tag = "Diagram Page";

			GoCommandView newView = viewManager.CreateNewCommandView(incidentDiagram.IncidentDiagramID,TemplatePageName) as GoCommandView;
			newView.ZoomComplete += new EventHandler(newView_ZoomComplete);
			viewManager.ActiveView = newView;
			
			newPage.Controls.Clear();
			newPage.Controls.Add(newView);
			// The new page is inserted first and selected, so it becomes the visible diagram.
			tabControl1.TabPages.Insert(0,newPage);

			tabControl1.SelectedIndex = 0;
		}

		/// <summary>
		/// This method returns an IEnumerable of IncidentDiagramNodes which are sorted in the order needed
		/// to hook up all parents and children in the correct order.  A parent must always be instatiated before
		/// its child.  This method will take a single table of disjointed Incident Diagram Nodes and return an 
		/// IEnumerable where the nodes are ordered so that they can be "inserted" one by one to a datatable and 
		/// no parents will be out of order.
		/// </summary>
		private IEnumerable<IncidentDiagramNode> SequenceIncidentDiagramNodes(IncidentDiagramNodeTable t)
		{
			//The resulting list which will be ordered Parent then its children...sorted by the first node of each chart
			LinkedList<IncidentDiagramNode> orderedList = new LinkedList<IncidentDiagramNode>();
			//This will track what nodes we have added to the orderedList and give constant 
			//time lookup if our parentNode hash (below) actually contains that node as a parent.
			Dictionary<int, int> addedNodesHash = new Dictionary<int, int>();

			//Whereas the ordered list will publish all parent nodes in the order of the first node of each chart
			//This list will just contain nodes which have a parent and will be processed over and over until we
			//make sure all parent nodes have been added to the orderedList
			LinkedList<IncidentDiagramNode> parentNodes = new LinkedList<IncidentDiagramNode>();
			//This hash will have constant time look-up to determine if a node in our parentNodes list has a 
			//parent (which has not already been added to our orderedList above).  This is achieved by checking
			//our addedNodesHash.
			Dictionary<int, int> parentNodeHash = new Dictionary<int, int>();

			//For every parent node add it to the ordered list and hash list (because it is in our ordered list
			//where we need our parents, then add all those nodes with a parent to our parentNodes list
			foreach (IncidentDiagramNode node in t.Rows)
			{
				// int.MinValue marks a node with no parent. These roots keep their table order at
				// the front of the result.
				if (node.IncidentDiagramParentNodeID == int.MinValue)
				{
					orderedList.AddLast(node);
					addedNodesHash[node.IncidentDiagramNodeID] = 0;
				}
				else
				{
					// Only the key is used, as a fast membership test for nodes still waiting to
					// be placed.
					parentNodeHash[node.IncidentDiagramNodeID] = node.IncidentDiagramNodeID;
					parentNodes.AddLast(node);
				}
			}

			//If we have parentNodes which have parents...they aren't ordered correctly, so this loop will
			//remove them one by one and science is that if they have parents, those parents must also be in the
			//parentNode list.  So, if the parent node hasn't been added to our final orderedList yet, we will add
			//the node at the end of the parentnodes list and then try it again.  Once we find a node which has a 
			//parent that has already been added to our final list the child will be added and the parent (already added)
			//will be removed from the temp list.  We will keep repeating this until all parent nodes are added to the
			//ordered list (which will contain all the parents (not modified) and the children which have had their parents
			//put into the correct ordered position.
			while (parentNodes.Count > 0)
			{
				LinkedListNode<IncidentDiagramNode> currentNode = parentNodes.First;
				parentNodes.RemoveFirst();

				// A pending node is placed once its parent is already in the ordered list, or when
				// its parent is not waiting in the pending set (for example, the parent row is not
				// in this table). For rows A (no parent), C (parent B) and B (parent A), C is
				// requeued once, then B is placed, then C, giving A, B, C.
				if (addedNodesHash.ContainsKey(currentNode.Value.IncidentDiagramParentNodeID) ||
					!parentNodeHash.ContainsKey(currentNode.Value.IncidentDiagramParentNodeID))
				{
					orderedList.AddLast(currentNode);
					addedNodesHash[currentNode.Value.IncidentDiagramNodeID] = 0;
					// Dropping the placed node from the pending set lets its own children pass the
					// second test above as well as the first.
					parentNodeHash.Remove(currentNode.Value.IncidentDiagramNodeID);
				}
				else
				{
					// The node goes to the back of the queue so its parent can be placed first.
					// The loop only ends once every pending node has been placed.
					parentNodes.AddLast(currentNode);
				}
			}

			return orderedList;
		}
	}
}
