/*
 * Builds and reads incident template XML, all of it in one fixed namespace. GetTemplate walks an
 * incident's diagram view rows and writes pages, nodes and the checklist. When resources are asked
 * for, it also writes personnel, cards, equipment, teams and organizations through private Write
 * helpers that share one XmlWriter. LoadTemplate(string, string) parses such XML and updates or
 * inserts the organization, incident, device, location, assignments, responders and teams through
 * the shared table cache, inside one transaction opened on the transaction manager, and disposes
 * that cache at the end. LoadTemplate(int, string) checks a file against an embedded XSD, then
 * adds diagram pages, nodes, parent links and checklist items to an existing incident on its own
 * connection and transaction.
 */
using System;
using System.Linq;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Timers;
using System.Xml.Linq;
using System.Xml.Schema;
using Elledor.Common;
using Elledor.Common.Pii;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.DataAccess.Views.Incident;

namespace Elledor.DataAccess.Replication
{
    /// <summary>
    /// This class offers all methods required to properly handle templates for
    /// Incidents
    /// </summary>
    public class TemplateDataHandler
    {
        #region Member Variables

        /// <summary>
        /// Transaction manager to get the current connection
        /// </summary>
        private readonly TransactionManager tm;

        /// <summary>
        /// The table cache that will be used for all table handling
        /// </summary>
        private readonly TableCache tc;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public TemplateDataHandler()
        {
            // The transaction manager is handed to the table cache, so tables fetched from the
            // cache can reach the connection that LoadTemplate(string, string) opens through tm.
            tm = new TransactionManager();
            tc = new TableCache(tm);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets a template for an incident
        /// </summary>
        /// <param name="incidentID">the incident ID to get a template for</param>
        /// <param name="includeResources">if true, also include all resources</param>
        /// <returns>the incident template</returns>
        public string GetTemplate(int incidentID, bool includeResources)
        {
            // The loop below starts a new Page whenever Ordinal differs from the previous row, so
            // rows of one page must sit next to each other to land in a single Page element.
            IncidentDiagramView iv = new IncidentDiagramView();
            iv.Fill(incidentID);

            // These are declared outside the try so the finally block can close them and the
            // return statement can still read sw.
            StringWriter sw = null;
            XmlWriter w = null;
            try
            {
                // set XML Write Settings
                XmlWriterSettings settings = new XmlWriterSettings();
                // With no declaration, the returned string starts directly with the Template
                // element.
                settings.OmitXmlDeclaration = true;
                settings.Indent = true;

                // namespace for template
                string ns = "urn:salamander-technologies:template";

                // set up a new string writer and create new writer from the settings above
                sw = new StringWriter();
                w = XmlWriter.Create(sw, settings);

                // open document
                w.WriteStartDocument();

                // root document
                w.WriteStartElement("Template", ns);
                // The template Name attribute is written empty here.
                w.WriteAttributeString("Name", "");

                // temp vars used to check for change of page
                short pageOrdinal = 0;

                // process incident diagram page
                for (int i = 0; i < iv.DataTable.Rows.Count; i++)
                {
                    // current row pointer
                    DataRow r = iv.DataTable.Rows[i];

                    // Ordinal must hold an Int16. Any other type throws InvalidCastException,
                    // which the catch below wraps.
                    short o = (short)r["Ordinal"];

                    // write page if current row number is 0 or the page number changes
                    if (i == 0 || pageOrdinal != o)
                    {
                        // No page is open for the first row, so only later page changes close the
                        // previous Page. Example: ordinals 1,1,2 open Page 1 at i=0 and close it
                        // at i=2 before Page 2 opens; Page 2 is closed after the loop.
                        if (i > 0)
                        {
                            // at change of page, must end previous tag
                            w.WriteEndElement();
                        }

                        // write out page
                        w.WriteStartElement("Page", ns);

                        // write page attributes

                        w.WriteAttributeString("Name",
                            r["PageName"] == DBNull.Value ? string.Empty : (string)r["PageName"]);

                        w.WriteAttributeString("Ordinal", o.ToString());
                        
                        // set the page to the current number
                        pageOrdinal = o;
                    }

                    // row values
                    int? nodeID = (r["IncidentDiagramNodeID"] == DBNull.Value ? (int?)null : (int)r["IncidentDiagramNodeID"]);
                    // Each column is mapped from DBNull to null, so the rest of the loop can test
                    // with null checks and the ?? operator.
                    int? parentID = (r["IncidentDiagramParentNodeID"] == DBNull.Value ? (int?)null : (int)r["IncidentDiagramParentNodeID"]);
                    string desc = (r["Description"] == DBNull.Value ? null : (string)r["Description"]);
                    int? level = (r["Level"] == DBNull.Value ? (int?)null : (int)r["Level"]);
                    int? traxID = (r["AssignmentTraxID"] == DBNull.Value ? (int?)null : (int)r["AssignmentTraxID"]);

                    // A row with no node ID adds nothing beyond its Page element, so a Page can be
                    // written with no Node children.
                    if (nodeID != null)
                    {
                        // write node
                        w.WriteStartElement("Node", ns);
                        w.WriteAttributeString("ID", nodeID.ToString());
                        // ToString on a null Nullable<int> returns an empty string, so ParentID is
                        // left out for nodes without a parent. Example: null gives "" and is
                        // skipped; 7 gives "7" and is written.
                        if (!string.IsNullOrEmpty(parentID.ToString())) // be sure it is not null
                        {
                            w.WriteAttributeString("ParentID", parentID.ToString());
                        }
                        w.WriteAttributeString("Description", desc);
                        // A missing level is written as 0, and the loaders always read a Level
                        // attribute.
                        w.WriteAttributeString("Level", (level ?? 0).ToString());

                        // Resources are written only for nodes tied to an assignment ID, and they
                        // go inside the open Node element, so they must come before its end tag.
                        if (includeResources && traxID != null)
                        {
                            // write personnel
                            WritePersonnel(w, ns, incidentID, traxID.Value, false);

                            // write cards
                            WriteCards(w, ns, incidentID, traxID.Value);

                            // write equipment
                            WriteEquipment(w, ns, incidentID, traxID.Value);

                            // write teams
                            WriteTeams(w, ns, incidentID, traxID.Value, false);
                        }

                        // end node
                        w.WriteEndElement();
                    }
                }

                // end page/diagram
                if (iv.DataTable.Rows.Count > 0) w.WriteEndElement();

                // handle incident checklist
                IncidentChecklistTable ict = new IncidentChecklistTable();
                // The checklist is read separately from the diagram view. The Checklist element is
                // written only when at least one item exists.
                ict.FillByIncident(incidentID);

                if (ict.DataTable.Rows.Count > 0)
                {
                    w.WriteStartElement("Checklist", ns);
                    foreach (IncidentChecklist ck in ict.Rows)
                    {
                        w.WriteStartElement("Item", ns);
                        w.WriteAttributeString("Name", ck.Name);
                        w.WriteAttributeString("Ordinal", ck.Ordinal.ToString());
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }

                // Organization elements become direct children of Template, placed after the pages
                // and the checklist.
                if (includeResources)
                {
                    // write organization resources
                    WriteOrganizations(w, ns, incidentID);
                }

                // end root element
                w.WriteEndElement();
                // WriteEndDocument also closes any element that is still open.
                w.WriteEndDocument();
            }
            catch (Exception ex)
            {
                // Any failure, including cast errors on row values, is rethrown with the original
                // exception kept as the inner exception.
                throw new Exception("The Template Could not be created", ex);
            }
            finally
            {
                // w is closed before sw because closing w flushes its buffered output into sw.
                // StringWriter keeps its text after Close, so sw.ToString below still returns the
                // full document.
                if (w != null) w.Close();
                if (sw != null) sw.Close();
            }

            // This line runs only when no exception occurred, because the catch always rethrows.
            return sw.ToString();
        }

        /// <summary>
        /// Writes one Person element for each person tied to the incident and assignment. All
        /// attributes have to be written before WriteQualifications adds Qual children, since
        /// XmlWriter cannot add attributes to an element once it has content.
        /// </summary>
        private void WritePersonnel(XmlWriter w, string ns, int incidentId, int assignmentTraxId, bool isTeam)
        {
            TraxPersonTable tpt = new TraxPersonTable();
            tpt.FillByIncidentAssignment(incidentId, assignmentTraxId);

            foreach (TraxPerson tp in tpt.Rows)
            {
                w.WriteStartElement("Person", ns);
                w.WriteAttributeString("ID", tp.IdentityCode);
                w.WriteAttributeString("LastName", tp.LastName);
                w.WriteAttributeString("FirstName", tp.FirstName);

                // Optional attributes are left out when null or empty. AddTemplateResponder treats
                // a missing MiddleName or Rank as an empty string.
                if (!string.IsNullOrEmpty(tp.MiddleName))
                    w.WriteAttributeString("MiddleName", tp.MiddleName);

                if (!string.IsNullOrEmpty(tp.OrgRank))
                    w.WriteAttributeString("Rank", tp.OrgRank);

                // Pii data
                TraxPII tPII = tp.TraxPII;
                if (tPII != null)
                {
                    // Only a PII object that implements IPersonPii gives a birth date. Other PII
                    // kinds add nothing here.
                    PiiObject pii = tPII.ReadPiiObject();
                    if (pii is IPersonPii)
                    {
                        IPersonPii p = (IPersonPii)pii;

                        // DateTime.MinValue marks an unset birth date. The yyyy-MM-dd format
                        // matches the ParseExact in AddTemplateResponder.
                        if (p.BirthDate > DateTime.MinValue)
                            w.WriteAttributeString("BirthDate", p.BirthDate.ToString("yyyy-MM-dd"));
                    }
                }

                w.WriteAttributeString("OrgID", tp.OrgTraxID.ToString());

                // isTeam is true only when called from WriteTeams, so leader, role and seat
                // details appear on team members and never on personnel assigned directly to a
                // node.
                if (isTeam)
                {
                    // only fill once...Otherwise, if a team is assigned to
                    // multiple assignments, the first record will be retrieved
                    // each time.
                    IncidentTraxTable ittl = new IncidentTraxTable();
                    ittl.FillByUniqueID(tp.TraxID, incidentId);

                    // should only be one row
                    if (ittl.DataTable.Rows.Count == 1)
                    {
                        // bool.ToString gives "True" or "False". Lowering it gives the lowercase
                        // form used for XML boolean values.
                        w.WriteAttributeString("IsLeader", ittl[0].IsLeader.ToString().ToLower());

                        if (!string.IsNullOrEmpty(ittl[0].AssignmentRole))
                            w.WriteAttributeString("AssignmentRole", ittl[0].AssignmentRole);

                        if (!string.IsNullOrEmpty(ittl[0].SeatPosition))
                            w.WriteAttributeString("SeatPosition", ittl[0].SeatPosition);
                    }
                }

                // write qualifications
                WriteQualifications(w, ns, tp.TraxID);
                // This closes the Person element after its Qual children.
                w.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes one Card element for each card tied to the incident and assignment.
        /// </summary>
        private void WriteCards(XmlWriter w, string ns, int incidentId, int assignmentTraxId)
        {
            TraxCardTable tct = new TraxCardTable();
            tct.FillByIncidentAssignment(incidentId, assignmentTraxId);

            // Inside this loop tc is the card row, which hides the table cache field of the same
            // name.
            foreach (TraxCard tc in tct.Rows)
            {
                w.WriteStartElement("Card", ns);
                w.WriteAttributeString("Issuer", tc.Issuer);
                w.WriteAttributeString("SerialNumber", tc.SerialNumber);
                w.WriteAttributeString("Name", tc.Name);

                if (tc.ExpireDate != DateTime.MinValue)
                    w.WriteAttributeString("ExpireDate", tc.ExpireDate.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss.fffffffZ"));

                w.WriteAttributeString("CardType", tc.CardType);
                w.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes one Equipment element per item tied to the incident and assignment. Its
        /// attributes come first, then its Qual children.
        /// </summary>
        private void WriteEquipment(XmlWriter w, string ns, int incidentId, int assignmentTraxId)
        {
            TraxEquipmentTable tet = new TraxEquipmentTable();
            tet.FillByIncidentAssignment(incidentId, assignmentTraxId);

            foreach (TraxEquipment te in tet.Rows)
            {
                w.WriteStartElement("Equipment", ns);
                w.WriteAttributeString("ID", te.IdentityCode);
                w.WriteAttributeString("Description", te.Description);

                if (!string.IsNullOrEmpty(te.MfgMake))
                    w.WriteAttributeString("MfgMake", te.MfgMake);

                if (!string.IsNullOrEmpty(te.Model))
                    w.WriteAttributeString("Model", te.Model);

                // Int32.MinValue marks a missing manufacture date. Otherwise the integer is
                // written as it is.
                if (te.MfgDate != Int32.MinValue) w.WriteAttributeString("MfgDate", te.MfgDate.ToString());

                if (!string.IsNullOrEmpty(te.Type))
                    w.WriteAttributeString("Type", te.Type);

                // DateTime.MinValue marks a missing in-service date. Otherwise only the date part
                // is written.
                if (te.InServiceDate != DateTime.MinValue)
                    w.WriteAttributeString("InServiceDate", te.InServiceDate.ToString("yyyy-MM-dd"));

                w.WriteAttributeString("OrgID", te.OrgTraxID.ToString());

                // write qualifications
                WriteQualifications(w, ns, te.TraxID);
                w.WriteEndElement();
            }
        }

        /// <summary>
        /// Appends one Qual text element to the currently open element for each qualification of
        /// the given ID that has a non-empty IdentityCode. The other qualifications are skipped.
        /// </summary>
        private void WriteQualifications(XmlWriter w, string ns, int traxId)
        {
            TraxQualificationTable tqt = new TraxQualificationTable();
            tqt.FillByTraxID(traxId, false);

            foreach (TraxQualification tq in tqt.Rows)
            {
                if (!string.IsNullOrEmpty(tq.IdentityCode))
                    w.WriteElementString("Qual", ns, tq.IdentityCode);
            }
        }
        
        /// <summary>
        /// Writes Team elements for teams tied to the assignment. Each team writes its own
        /// personnel, cards and equipment, looked up with the team's TraxID as the assignment, and
        /// then its sub-teams as TeamCrew elements. The recursive call passes isCrew true, which
        /// stops further recursion, so nesting goes at most two levels deep.
        /// </summary>
        private void WriteTeams(XmlWriter w, string ns, int incidentId, int assignmentTraxId, bool isCrew)
        {
            // team
            TraxTeamTable ttt = new TraxTeamTable();
            ttt.FillByIncidentAssignment(incidentId, assignmentTraxId);

            foreach (TraxTeam tt in ttt.Rows)
            {
                // The element name is the only thing that tells a top-level team from a crew
                // nested inside it.
                w.WriteStartElement((isCrew ? "TeamCrew" : "Team"), ns);

                w.WriteAttributeString("ID", tt.IdentityCode);
                w.WriteAttributeString("Name", tt.Name);

                w.WriteAttributeString("OrgID", tt.OrgTraxID.ToString());

                // SubKind
                if (!string.IsNullOrEmpty(tt.SubKind))
                    w.WriteAttributeString("SubKind", tt.SubKind);

                // NIMS Type - handled differently
                if (tt.NIMSType != Int32.MinValue)
                {
                    // The NIMS type is stored as a resource-type code and written as its reference
                    // description, and only when exactly one reference row matches.
                    // AddTemplateTeam turns the description back into a code.
                    ReferenceTable rt = new ReferenceTable();
                    rt.FillByCode(Enum_ReferenceCategory.ResourceType, tt.NIMSType);
                    if (rt.DataTable.Rows.Count == 1)
                        w.WriteAttributeString("NIMSType", rt[0].Description);
                }

                // Designation
                if (!string.IsNullOrEmpty(tt.Designation))
                    w.WriteAttributeString("Designation", tt.Designation);
                
                // add team personnel
                WritePersonnel(w, ns, incidentId, tt.TraxID, true);

                // cards
                WriteCards(w, ns, incidentId, tt.TraxID);

                // equipment
                WriteEquipment(w, ns, incidentId, tt.TraxID);

                // sub teams
                if (!isCrew) WriteTeams(w, ns, incidentId, tt.TraxID, true);
                
                // This closes the Team or TeamCrew element after all of its nested content.
                w.WriteEndElement();   
            }
        }

        /// <summary>
        /// Writes one Organization element for each organization tied to the incident.
        /// LoadTemplate(string, string) reads only the first one.
        /// </summary>
        private void WriteOrganizations(XmlWriter w, string ns, int incidentId)
        {
            TraxOrganizationTable tot = new TraxOrganizationTable();
            tot.FillByIncidentTrax(incidentId);
            foreach (TraxOrganization to in tot.Rows)
            {
                w.WriteStartElement("Organization", ns);
                w.WriteAttributeString("OrgID", to.TraxID.ToString());
                w.WriteAttributeString("StateTerritory", to.StateTerritoryCode);
                w.WriteAttributeString("Type", to.TypeCode);
                w.WriteAttributeString("ID", to.IdentityCode);
                w.WriteAttributeString("Name", to.Name);
                w.WriteEndElement();
            }
        }

        /// <summary>
        /// Both errors and warnings throw. Warnings reach this handler only because
        /// ReportValidationWarnings is set, so any schema warning stops the file load. The handler
        /// is also used while the schema itself is read.
        /// </summary>
        private static void reader_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            switch (e.Severity)
            {
                case XmlSeverityType.Error:
                case XmlSeverityType.Warning:
                    throw new Exception("Invalid Xml Document Exception.  Xsd cannot validate");
                default:
                    break;
            }
        }

        /// <summary>
        /// Imports a template string into the database. Later steps depend on earlier ones:
        /// Incident needs the organization from the Organization element, and Location and the
        /// pages need the incident and device from the Incident element.
        /// </summary>
        public void LoadTemplate(string xml, string timeZone)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources referenced by the document are not fetched
            // while it loads.
            doc.XmlResolver = null;
            doc.LoadXml(xml);

            // XPath 1.0 has no default namespace, so every query must use the t prefix to match
            // elements in the template namespace.
            XmlNamespaceManager mgr = new XmlNamespaceManager(new NameTable());
            mgr.AddNamespace("t", "urn:salamander-technologies:template");

            // Every update until Commit runs inside this transaction. The catch rolls it back and
            // the finally closes it.
            tm.Open("Incident");
            try
            {
                XmlNodeList pages = doc.SelectNodes("//t:Template/t:Page", mgr);

                // org
                XmlNode orgNode = doc.SelectSingleNode("//t:Template/t:Organization", mgr);
                TraxOrganization to = null;
                if (orgNode != null)
                {
                    string st = orgNode.Attributes["StateTerritory"].Value;
                    string ot = orgNode.Attributes["Type"].Value;
                    string oid = orgNode.Attributes["ID"].Value;
                    string oName = orgNode.Attributes["Name"].Value;

                    TraxOrganizationTable tot = tc.GetTable<TraxOrganizationTable>(false);
                    to = tot.AddUpdateTraxOrganizationRow(st, ot, oid, oName, int.MinValue, false);
                }

                // incident
                XmlNode incNode = doc.SelectSingleNode("//t:Template/t:Incident", mgr);
                Incident i = null;
                IncidentDevice id = null;
                if (incNode != null)
                {
                    string runNumber = incNode.Attributes["RunNumber"].Value;

                    IncidentTable it = tc.GetTable<IncidentTable>(false);
                    // The incident is matched by organization and run number, so reloading the
                    // same run updates the existing incident rather than adding a second one.
                    it.FillByOrgAndRunNumber(to.TraxID, runNumber);

                    if (it.Rows.Count > 0) i = it[0]; else i = tc.GetTable<IncidentTable>(false).AddNewRow();
                    
                    i.TypeID = Convert.ToInt32(incNode.Attributes["TypeID"].Value);
                    i.Name = incNode.Attributes["Name"].Value;
                    i.RunNumber = runNumber;
                    i.InProgress = Convert.ToBoolean(incNode.Attributes["InProgress"].Value);

                    // StartDate must be in 24-hour time followed by month/day/year. ParseExact
                    // throws on any other layout.
                    DateTime dt = DateTime.ParseExact(incNode.Attributes["StartDate"].Value, "HH:mm:ss MM/dd/yyyy", CultureInfo.InvariantCulture);
                    try
                    {
                        // The parsed time is read as wall-clock time in the zone named by
                        // timeZone, a system time-zone ID, and stored as UTC.
                        TimeZoneInfo toZone = TimeZoneInfo.FindSystemTimeZoneById(timeZone);
                        i.StartDate = TimeZoneInfo.ConvertTimeToUtc(dt, toZone);
                    }
                    catch (TimeZoneNotFoundException)
                    {
                        // An unknown or corrupt zone is only written to the console. StartDate is
                        // left unchanged and the load continues.
                        Console.WriteLine("Unable to find the {0} zone in the registry.", timeZone);
                    }
                    catch (InvalidTimeZoneException)
                    {
                        Console.WriteLine("Registry data on the {0} zone has been corrupted.", timeZone);
                    }
                    
                    // DateTime.MinValue is the value this code uses elsewhere for an unset date.
                    i.EndDate = DateTime.MinValue;
                    i.ApplicationCode = incNode.Attributes["ApplicationCode"].Value;
                    i.OrgTraxID = to.TraxID;
                    // The incident is saved before the device lookup below, which filters by
                    // i.IncidentID.
                    i.Table.Update();

                    // device
                    IncidentDeviceTable itid = tc.GetTable<IncidentDeviceTable>(false);
                    itid.FillByIncidentID(i.IncidentID);
                    // The first existing device for the incident is reused. A new one with fixed
                    // names is created only when none exists.
                    if (itid.Rows.Count == 0)
                    {
                        id = tc.GetTable<IncidentDeviceTable>(true).AddNewIncidentDevice(i.IncidentID, "Harbor Point CAD", "HarborPointCAD");
                    }
                    else
                    {
                        id = itid[0];
                    }
                }

                // location
                XmlNode locNode = doc.SelectSingleNode("//t:Template/t:Location", mgr);
                if (locNode != null)
                {
                    LocationTable lt = tc.GetTable<LocationTable>(true);
                    // The lookup uses i.LocationID, so a Location element needs an Incident
                    // element too. When no location matches, a new row is added.
                    lt.FillByPk(i.LocationID);

                    Location l = null;
                    if (lt.Rows.Count > 0) l = lt[0]; else l = tc.GetTable<LocationTable>(false).AddNewRow();

                    l.TypeCode = "I";
                    l.Name = locNode.Attributes["Name"].Value;
                    l.AddressLine1 = locNode.Attributes["AddressLine1"].Value;
                    l.AddressLine2 = locNode.Attributes["AddressLine2"].Value;
                    l.City = locNode.Attributes["City"].Value;
                    l.StateTerritoryCode = locNode.Attributes["StateTerritoryCode"].Value;
                    l.PostalCode = locNode.Attributes["PostalCode"].Value;
                    l.OrgTraxID = to.TraxID;
                    l.Table.Update();

                    // The location is saved first, then linked to the incident, and the incident
                    // is saved again.
                    i.LocationID = l.LocationID;
                    i.Table.Update();
                }

                // Each child of a Page is read as an assignment node and must carry Description
                // and Level attributes.
                foreach (XmlNode p in pages)
                {
                    foreach (XmlNode n in p.ChildNodes)
                    {
                        string desc = n.Attributes["Description"].Value;
                        int level = Convert.ToInt32(n.Attributes["Level"].Value);

                        // A new assignment row is added for every node. The incident-assignment
                        // link and its log entry are created only when no link for this incident
                        // and assignment exists yet.
                        TraxAssignment ta = tc.GetTable<TraxAssignmentTable>(false).AddTraxAssignment(int.MinValue, desc, desc, level, false, false);

                        IncidentAssignmentTable iat = tc.GetTable<IncidentAssignmentTable>(false);
                        iat.FillByUniqueID(i.IncidentID, ta.TraxID);
                        IncidentAssignment ia = null;
                        if (iat.Rows.Count == 0)
                        {
                            ia = tc.GetTable<IncidentAssignmentTable>(false).AddUpdateIncidentAssignment(i.IncidentID, ta.TraxID);
                            tc.GetTable<IncidentLogTable>(true).AddIncidentLog(i.IncidentID, desc, Enum_LogEntryTypes.User_Add_Assignment);
                        }
                        else
                            ia = iat[0];

                        // Responders and teams under this node are attached to this incident
                        // assignment.
                        int assignmentID = ia.IncidentAssignmentID;

                        // personnel
                        XmlNodeList personnel = n.SelectNodes("t:Person", mgr);
                        foreach (XmlNode pt in personnel)
                        {
                            // This uses id and to from the Incident and Organization steps.
                            AddTemplateResponder(pt, assignmentID, i.IncidentID, id.IncidentDeviceID, to.TraxID, i.StartDate, mgr);
                        }

                        // teams
                        XmlNodeList teams = n.SelectNodes("t:Team", mgr);
                        foreach (XmlNode t in teams)
                        {
                            AddTemplateTeam(t, assignmentID, i.IncidentID, id.IncidentDeviceID, to.TraxID, i.StartDate, mgr);
                        }

                    }
                }

                // Pending incident log entries are saved just before the commit.
                tc.GetTable<IncidentLogTable>(false).Update();

                tm.Commit();
                
            } catch
            {
                // Any failure undoes all the writes above and rethrows the original exception with
                // its stack trace.
                tm.Rollback();
                throw;
            }
            finally
            {
                tm.Close();
                // This disposes the table cache the constructor created for this handler.
                tc.Dispose();
            }
        }

        /// <summary>
        /// Updates or inserts the responder described by a Person element, together with its
        /// qualifications and PII, and then links the responder to the incident. ID, FirstName and
        /// LastName are required. MiddleName and Rank default to empty strings.
        /// </summary>
        private void AddTemplateResponder(XmlNode p, int assignmentID, int incidentID, int deviceID, int orgID, DateTime activityDate, XmlNamespaceManager mgr)
        {
            string code = p.Attributes["ID"].Value;
            string first = p.Attributes["FirstName"].Value;
            string last = p.Attributes["LastName"].Value;

            string middle = (p.Attributes["MiddleName"] != null ? p.Attributes["MiddleName"].Value : "");
            string rank = (p.Attributes["Rank"] != null ? p.Attributes["Rank"].Value : "");

            List<string> quals = new List<string>();
            XmlNodeList qualNodes = p.SelectNodes("t:Qual", mgr);
            // Each Qual element's inner XML becomes one qualification code.
            foreach (XmlNode qt in qualNodes) quals.Add(qt.InnerXml);

            TraxPerson tp = tc.GetTable<TraxPersonTable>(true).AddUpdateTraxPerson(TraxType.Responder, null, orgID, code,
                last, first, middle, null, null, rank, null, quals, false);

            // Pii Data
            DateTime d = DateTime.MinValue;
            if (p.Attributes["BirthDate"] != null)
            {
                d = DateTime.ParseExact(p.Attributes["BirthDate"].Value, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            }

            // d stays DateTime.MinValue when BirthDate is absent, the same unset value GetTemplate
            // skips.
            TraxPII tPII = tc.GetTable<TraxPIITable>(true).AddUpdateTraxPII(tp.TraxID, null, null, null, null, null,
                null, null, null, DateTime.MinValue, DateTime.MinValue, null, null, null, null, d);

            // The cast needs the PII record of a responder to read back as PersonPii. Anything
            // else throws and the load is rolled back.
            PersonPii tpp = (PersonPii)tPII.ReadPiiObject();

            // GetTemplate does not write Mobile, Home, Work or Fax, so these are set only when the
            // incoming XML carries them.
            if (p.Attributes["Mobile"] != null) tpp.MobilePhone = new PhoneNumber(p.Attributes["Mobile"].Value);
            if (p.Attributes["Home"] != null) tpp.HomePhone = new PhoneNumber(p.Attributes["Home"].Value);
            if (p.Attributes["Work"] != null) tpp.WorkPhone = new PhoneNumber(p.Attributes["Work"].Value);
            if (p.Attributes["Fax"] != null) tpp.FaxPhone = new PhoneNumber(p.Attributes["Fax"].Value);

            // The updated PII object is turned back into its stored string form and saved.
            tPII.EncryptedData = PiiHelper.GetPiiString(tpp);
            tPII.Table.Update();

            IncidentTraxTable ittt = tc.GetTable<IncidentTraxTable>(false);
            ittt.FillByTraxIDAndIncidentID(tp.TraxID, incidentID);

            // The responder is added and logged only when no link to this incident exists yet, so
            // loading the same template twice does not add it again.
            if (ittt.Rows.Count == 0)
            {
                tp.AddToIncident(incidentID, deviceID, assignmentID, tc, null, null, false, false, activityDate);
                tc.GetTable<IncidentLogTable>(true).AddIncidentLog(incidentID, last + ", " + first, Enum_LogEntryTypes.User_Add_Responder);
            }
        }

        /// <summary>
        /// Updates or inserts the team from a Team element, with its own assignment at level 0,
        /// then links it to the incident unless a link already exists. A missing NIMSType is looked
        /// up as "None", and resourceType stays 0 when no reference description matches.
        /// </summary>
        private void AddTemplateTeam(XmlNode t, int assignmentID, int incidentID, int deviceID, int orgID, DateTime activityDate, XmlNamespaceManager mgr)
        {
            string tCode = t.Attributes["ID"].Value;
            string tName = t.Attributes["Name"].Value;
            string nims = (t.Attributes["NIMSType"] != null ? t.Attributes["NIMSType"].Value : "None");

            ReferenceTable rt = tc.GetTable<ReferenceTable>(true);
            rt.FillByDescription(Convert.ToInt32(Enum_ReferenceCategory.ResourceType), nims);
            int resourceType = 0;
            // Code is converted to an integer for AddUpdateTraxTeam.
            if (rt.DataTable.Rows.Count > 0) resourceType = Convert.ToInt32(rt[0].Code);

            // The team's assignment uses its name for both text arguments.
            TraxAssignment ta = tc.GetTable<TraxAssignmentTable>(true).AddTraxAssignment(orgID, tName, tName, 0, true, false);
            TraxTeam tt = tc.GetTable<TraxTeamTable>(true).AddUpdateTraxTeam(ta.TraxID, orgID, tCode, tName, 0, true, false, resourceType, null, null);

            IncidentTraxTable ittt = tc.GetTable<IncidentTraxTable>(false);
            ittt.FillByTraxIDAndIncidentID(tt.TraxID, incidentID);

            // This check matches AddTemplateResponder: the team is linked and logged only when
            // this incident has no link to it yet.
            if (ittt.Rows.Count == 0)
            {
                tt.AddToIncident(incidentID, deviceID, assignmentID, tc, null, null, false, false, activityDate);
                tc.GetTable<IncidentLogTable>(true).AddIncidentLog(incidentID, tName, Enum_LogEntryTypes.User_Add_Company);
            }
        }
        
        /// <summary>
        /// Loads the incident template from the file system
        /// </summary>
        /// <param name="incidentID">the incident ID to load the template for</param>
        /// <param name="templatePath">the full path to the incident template</param>
        /// <returns> returns the xmldocument created from the incident template </returns>
        public XmlDocument LoadTemplate(int incidentID, string templatePath)
        {
            // This overload works on its own connection and transaction, not on tm or tc. Every
            // table below has tran assigned so its updates are part of the one commit.
            ConnectionFactory factory = new ConnectionFactory("Incident");
            var con = factory.Open();
            var tran = con.BeginTransaction();

            XmlDocument doc = null;

            try
            {
                XmlNamespaceManager mgr = new XmlNamespaceManager(new NameTable());
                mgr.AddNamespace("t", "urn:salamander-technologies:template");

                XmlReader reader = null;
                XmlReaderSettings settings = null;
                // The file is opened read-only and stays open until the document has been fully
                // loaded.
                using (var rdr = new FileStream(templatePath, FileMode.Open, FileAccess.Read))
                {
                    settings = new XmlReaderSettings();
                    // Validation covers the schema, warnings and identity constraints.
                    // reader_ValidationEventHandler throws on any error or warning.
                    settings.ValidationType = ValidationType.Schema;
                    settings.ValidationFlags = System.Xml.Schema.XmlSchemaValidationFlags.ReportValidationWarnings |
                        System.Xml.Schema.XmlSchemaValidationFlags.ProcessIdentityConstraints;
                    settings.ValidationEventHandler += new ValidationEventHandler(reader_ValidationEventHandler);

                    // Get the XSD resource.
                    using (var s = typeof(Table).Assembly
                            .GetManifestResourceStream("Elledor.DataAccess.xml.TemplateData.xsd"))
                    {
                        // Load the XSD schema from the stream.
                        XmlSchema schema = XmlSchema.Read(s, reader_ValidationEventHandler);
                        // XmlSchema.Read parses the whole stream, so the resource stream can be
                        // disposed once the schema has been added.
                        settings.Schemas.Add(schema);

                        reader = XmlReader.Create(rdr, settings);
                    }

                    doc = new XmlDocument();
                    // Validation runs while Load reads, so an invalid file throws here, before any
                    // database write.
                    doc.Load(reader);
                }

                // pages
                XmlNodeList pages = doc.SelectNodes("//t:Template/t:Page", mgr);

                // These tables are reused for every page and node, so later Updates save only the
                // rows added since the last one.
                IncidentDiagramTable idt = new IncidentDiagramTable();
                idt.Transaction = tran;

                IncidentDiagramNodeTable idnt = new IncidentDiagramNodeTable();
                idnt.Transaction = tran;

                TraxAssignmentTable tat = new TraxAssignmentTable();
                tat.Transaction = tran;

                IncidentAssignmentTable iat = new IncidentAssignmentTable();
                iat.Transaction = tran;

                // key: template id, value: database id
                Hashtable ht = new Hashtable();

                IncidentLogTable ilt = new IncidentLogTable();
                ilt.Transaction = tran;

                foreach (XmlNode p in pages)
                {
                    // Each page becomes a new diagram row. It is saved at once so its
                    // IncidentDiagramID is set before nodes refer to it.
                    IncidentDiagram id = idt.AddNewRow();
                    id.IncidentID = incidentID;
                    id.Ordinal = Convert.ToInt16(p.Attributes["Ordinal"].Value);
                    id.PageName = p.Attributes["Name"].Value;
                    id.Zoom = 0;
                    idt.Update();
                                        
                    foreach (XmlNode n in p.ChildNodes)
                    {
                        string desc = n.Attributes["Description"].Value;
                        int level = Convert.ToInt32(n.Attributes["Level"].Value);

                        // Every node gets a new assignment row, and the incident assignment is
                        // added or updated for it.
                        TraxAssignment ta = tat.AddTraxAssignment(int.MinValue, desc, desc, level, false, false);

                        // assignment
                        iat.AddUpdateIncidentAssignment(incidentID, ta.TraxID);

                        // This holds the node's template ID attribute, used only as the key in ht.
                        int incidentAssignmentID = Convert.ToInt32(n.Attributes["ID"].Value);

                        // Nodes start at the origin, not expanded, and with no parent. Parents are
                        // set in the second pass below.
                        IncidentDiagramNode idn = idnt.AddNewRow();

                        idn.IncidentDiagramID = id.IncidentDiagramID;
                        idn.IsExpanded = false;
                        idn.IsNote = false;
                        idn.IsVisible = true;
                        idn.TraxID = ta.TraxID;
                        idn.X = 0;
                        idn.Y = 0;

                        // Each node is saved on its own so its IncidentDiagramNodeID exists before
                        // it goes into ht.
                        idnt.Update();

                        ilt.AddIncidentLog(incidentID, desc, Enum_LogEntryTypes.User_Add_Assignment);
                        
                        // Hashtable.Add throws on a duplicate template ID, which rolls back the
                        // whole load.
                        ht.Add(incidentAssignmentID, idn.IncidentDiagramNodeID);
                    }
                }

                // Assignment log entries for all pages are saved together.
                ilt.Update();
               
                // change the parent id to the new parent id
                XmlNodeList assignments = doc.SelectNodes("//t:Template/t:Page/t:Node[@ParentID]", mgr);
                foreach (XmlNode a in assignments)
                {
                    int nId = Convert.ToInt32(a.Attributes["ID"].Value);
                    int pId = Convert.ToInt32(a.Attributes["ParentID"].Value);

                    int diagramNodeID = (int)ht[nId];
                    int parentDiagramNodeID = (int)ht[pId];

                    // Clear then FillByPk leaves only the node being edited in the table, so
                    // idnt[0] is that node.
                    idnt.Clear();
                    idnt.FillByPk(diagramNodeID);
                    if (idnt.DataTable.Rows.Count == 1)
                    {
                        idnt[0].IncidentDiagramParentNodeID = parentDiagramNodeID;
                        idnt.Update();
                    }
                }

                // add in checklist if one
                XmlNodeList checklistItems = doc.SelectNodes("//t:Template/t:Checklist/t:Item", mgr);
                if (checklistItems.Count > 0)
                {
                    // send checklist items
                    IncidentChecklistTable ict = new IncidentChecklistTable();
                    ict.Transaction = tran;

                    // The assignment log entries were already saved above. Clearing leaves only
                    // the checklist entries for the next Update.
                    ilt.Clear();

                    foreach (XmlNode cl in checklistItems)
                    {
                        string name = cl.Attributes["Name"].Value;
                        short ordinal = Convert.ToInt16(cl.Attributes["Ordinal"].Value);

                        IncidentChecklist ic = ict.AddNewRow();
                        ic.IncidentID = incidentID;
                        ic.IsChecked = false;
                        // Loaded checklist items start unchecked and are marked protected.
                        ic.IsProtected = true;
                        ic.Name = name;
                        ic.Ordinal = ordinal;

                        ilt.AddIncidentLog(incidentID, name, Enum_LogEntryTypes.Checklist_Item_Added);
                    }

                    // All checklist items are saved in one update, followed by their log entries.
                    ict.Update();
                    ilt.Update();
                }

                // Pages, nodes, parent links and the checklist are committed together.
                tran.Commit();
            }
            catch(Exception ex)
            {
                // Any failure, including a validation exception, undoes every write above before
                // rethrowing.
                tran.Rollback();
                throw ex;
            }
            finally
            {
                // The connection goes back to the factory whether the load committed or rolled
                // back.
                factory.ReturnConnection(con);
                tran = null;
            }

            // This returns the validated document, which is reached only after a successful
            // commit.
            return doc;
        }
        #endregion
    }
}
