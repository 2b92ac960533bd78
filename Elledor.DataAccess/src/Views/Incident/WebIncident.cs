/*
 * Builds read-only queries over the incident database for web screens: incident lists, the people,
 * equipment, cards and teams assigned within an incident, lookup lists, per-trax history and
 * transaction logs. Each View subclass has a Fill method that writes the full SQL text into
 * SelectCommandText and then calls the inherited parameterless Fill(). Where a Parameter is used,
 * the same object supplies its Clause text to the query and is registered through
 * AddSelectParameter, so the two steps must stay paired. WebIncidentSp is the one class outside
 * View: it runs a stored procedure on its own pooled connection.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using Elledor.DataAccess.Model;
using Elledor.DataAccess.Model.Incident;
using Elledor.DataAccess.Common;
 
 
namespace Elledor.DataAccess.Views.Incident
{
	/// <summary>
	/// Lists incidents for one organization, folding linked child incidents into their parent and
	/// counting the trax attached to each group by type.
	/// </summary>
	public class WebIncident : View
	{
		public WebIncident()
			: base("Incident", "WebIncident")
		{
		}

		public void Fill(int OrgTraxID)
		{
            // The inner query gives every non-external, non-obsolete incident a GroupID: its
            // parent's id when it has an Incidentlink row, otherwise its own id. It also sets
            // IsParentIncident to 1 for linked rows. DISTINCT keeps one row per group, trax, type
            // and flag. The outer query groups those rows and joins the Incident row whose id is
            // GroupID, which supplies the name, dates and OrgTraxID. Example: a group holding trax
            // of types 4, 4 and 6 gives Total 3, Responder 2, Equipment 1 and zeros elsewhere.
            SelectCommandText = string.Format(@"select * from (
                Select i.OrgTraxID, GroupID as IncidentID, Name, ApplicationCode, RunNumber, 
                IsTraining, InProgress, StartDate, EndDate, MAX(IsParentIncident) as IsParentIncident, IsObsolete,
                COUNT(referencetraxtypeid) as Total,
                                count(case when referencetraxtypeid = 4 then 4 else null end) as Responder,
                                count(case when referencetraxtypeid = 14 then 14 else null end) as Card,
                                count(case when referencetraxtypeid = 5 then 5 else null end) as Patient,
                                count(case when referencetraxtypeid = 6 then 6 else null end) as Equipment,
                                count(case when referencetraxtypeid = 10 then 10 else null end) as Team
                from (
                Select distinct 
				       CASE
                            WHEN l.IncidentID is NULL
                            THEN i.IncidentID
                            ELSE l.ParentIncidentID
                       END as GroupID, 
					   t.TraxID, 
					   ReferenceTraxTypeID,
				       CASE
                            WHEN l.IncidentID is NULL
                            THEN 0
                            ELSE 1
                       END as IsParentIncident						
                                From Incident i
				                left outer join Incidentlink l on i.IncidentID = l.IncidentID
                                left outer join incidenttrax it on i.incidentid = it.incidentid 
                                left join trax t on it.traxid = t.traxid
								where i.IsExternal = 0 and i.IsObsolete = 0
                ) x
                inner join Incident i on GroupID = i.IncidentID
                group by i.OrgTraxID, GroupID, Name, ApplicationCode, RunNumber, 
                                IsTraining, InProgress, StartDate, EndDate, IsObsolete
                ) y where OrgTraxID = {0} and IsObsolete = 0
				order by StartDate desc", OrgTraxID);
			// Runs the text just stored; the order matters because the base Fill reads
			// SelectCommandText.
			Fill();
		}
	}

    /// <summary>
    /// Loads the incident list through the stored procedure usp_query_Incident_List rather than
    /// through View.
    /// </summary>
    public class WebIncidentSp
    {
        /// <summary>
        /// Replaced by a new table on each call; it is only read after Fill returns.
        /// </summary>
        public DataTable DataTable;
        public void Fill(string accessToken)
        {
            // Both locals start as null so the finally block can tell how far setup got.
            ConnectionFactory f = null;
            SqlConnection c = null;
            try
            {
                f = new ConnectionFactory("Incident");
                // The factory hands out an already open connection. SqlDataAdapter.Fill leaves an
                // open connection open, so returning it to the factory is left to the finally
                // block.
                c = (SqlConnection)f.Open();

                SqlCommand cmd = new SqlCommand("usp_query_Incident_List", c);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;

                // The token is sent as NVarChar(36), so a longer value will not fit that size.
                cmd.Parameters.Add(new SqlParameter("@accessToken", SqlDbType.NVarChar, 36));
                cmd.Parameters["@accessToken"].Value = accessToken;

                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = cmd;

                // The new table is assigned before filling. If the adapter throws, DataTable is
                // left holding this new, possibly partly filled table. If an earlier step throws,
                // it keeps the previous table.
                DataTable = new DataTable();
                da.Fill(DataTable);

            }
            catch
            {
                // Rethrows with the original stack trace, so callers still see the database
                // exception.
                throw;
            }
            finally
            {
                // If Open threw, c is still null, and nothing is handed back to the factory.
                if (f != null && c != null)
                    f.ReturnConnection(c);
            }
        }
    }

	/// <summary>
	/// Lists the external incidents of one organization that are not obsolete, newest first.
	/// </summary>
	public class WebIncidentExt : View
	{
		public WebIncidentExt()
			: base("Incident", "WebIncidentExt")
		{
		}

		public void Fill(int OrgTraxID)
		{
            // The IsExternal filter comes from a Parameter set to true, while IsObsolete is
            // written into the SQL as a literal.
            Parameter p1 = new Parameter(IncidentTable.IsExternalCol, true);
            AddSelectParameter(p1);

			Parameter p2 = new Parameter(IncidentTable.OrgTraxIDCol, OrgTraxID);
			AddSelectParameter(p2);

			StringBuilder sb = new StringBuilder();
            // The query gives Incident the alias i, but the parameter clauses are built without an
            // alias argument.
            sb.Append("Select IncidentID, Name, ApplicationCode, RunNumber, IsTraining, InProgress, StartDate, EndDate From Incident i");
                        
            sb.Append(" WHERE ");
            sb.Append(p1.Clause);
			sb.Append(" AND ");
			sb.Append(p2.Clause);
			sb.Append(" AND IsObsolete = 0");            
			sb.Append(" Order By StartDate desc");

			SelectCommandText = sb.ToString();

			Fill();
		}
	}

    /// <summary>
    /// Lists the live assignments of one incident with their descriptions, alphabetically.
    /// </summary>
    public class WebIncidentAssignment : View
    {
        public WebIncidentAssignment()
			: base("Incident", "WebIncidentAssignment")
		{

        }

        public void Fill(int incidentID)
		{
			// The "ia" argument matches the alias the query gives to IncidentAssignment, whose
			// IncidentID column is being filtered.
			Parameter p1 = new Parameter(IncidentAssignmentTable.IncidentIDCol, incidentID, Parameter.Operator.EQ, "ia");
			AddSelectParameter(p1);
			
			StringBuilder sb = new StringBuilder();
			sb.Append("select ia.incidentassignmentid, ia.incidentid, a.Description from TraxAssignment a ");
            sb.Append("inner join IncidentAssignment ia on a.TraxID = ia.AssignmentTraxID ");
            // The text ends in "AND " so that the parameter clause appended next completes the
            // WHERE.
            sb.Append("where ia.IsObsolete = 0 AND ");
            sb.Append(p1.Clause);            
			sb.Append(" order by a.Description ");

			SelectCommandText = sb.ToString();

			Fill();
		}
    }

    /// <summary>
    /// Lists the responders (trax type 4 with a TraxPerson row) under their latest assignment in an
    /// incident and its linked child incidents.
    /// </summary>
    public class WebResponder : View
    {
        public WebResponder()
			: base("Incident", "WebResponder")
		{
        }

        public void Fill(int IncidentID)
		{
            StringBuilder sb = new StringBuilder();
            // The hv derived table numbers each trax's assignment moves newest first and is
            // partitioned by trax, not by IncidentTrax. A trax in both parent and child therefore
            // keeps only its single newest move. Example: moved to A at 10:00 and to B at 10:05,
            // it appears once, under B. Inner joins drop people lacking an organization or
            // assignment row. The incident set is the given id unioned with the children whose
            // parentincidentid is that id.
            sb.Append(@"select p.TraxID, p.IdentityCode, p.LastName, p.FirstName, o.IdentityCode as OrgIdentityCode, o.Name as OrgName, o.TypeCode, ta.Description as Assignment, ta.TraxID as AssignmentTraxID 
                from
                (select it.traxid, 
	                ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY h.activitydate desc ),
	                h.*
	                from IncidentTraxHistory h
	                inner join IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID 
		                and h.ToIncidentAssignmentID is not null 
		                and it.IncidentID in (select " + IncidentID + @"
union select incidentid from incidentlink where parentincidentid = " + IncidentID + @")
		            ) hv
	            inner join TraxPerson p on hv.TraxID = p.TraxID
	            inner join Trax t on p.TraxID = t.TraxID and t.ReferenceTraxTypeID = 4
	            inner join TraxOrganization o on o.TraxID = p.OrgTraxID
	            inner join IncidentAssignment ia on hv.toincidentassignmentid = ia.incidentassignmentid 
	            inner join TraxAssignment ta on ia.assignmenttraxid = ta.traxid 
                where hv.ROW_NUMBER = 1");
            // Sorting by assignment first groups people under each assignment heading, then by
            // name.
            sb.Append(" Order By ta.Description, p.LastName, p.FirstName ");
            
			SelectCommandText = sb.ToString();
			Fill();
		}
    }

    /// <summary>
    /// Same latest-assignment pattern as WebResponder, for trax type 6 with a TraxEquipment row and
    /// its owning organization.
    /// </summary>
    public class WebEquipment : View
    {
        public WebEquipment()
            : base("Incident", "WebEquipment")
        {
        }

        public void Fill(int IncidentID)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@"select e.TraxID, e.IdentityCode, e.MfgMake, e.Model, e.Description, e.Type, o.IdentityCode as OrgIdentityCode, 
                o.Name as OrgName, ta.Description as Assignment, ta.TraxID as AssignmentTraxID
                from
                (select it.traxid, 
	                ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY h.activitydate desc ),
	                h.*
	                from IncidentTraxHistory h
	                inner join IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID 
		                and h.ToIncidentAssignmentID is not null 
		                and it.IncidentID in (select " + IncidentID + @"
union select incidentid from incidentlink where parentincidentid = " + IncidentID + @")
		            ) hv
	            inner join TraxEquipment e on hv.TraxID = e.TraxID
	            inner join Trax t on e.TraxID = t.TraxID and t.ReferenceTraxTypeID = 6
	            inner join TraxOrganization o on o.TraxID = e.OrgTraxID
	            inner join IncidentAssignment ia on hv.toincidentassignmentid = ia.incidentassignmentid 
	            inner join TraxAssignment ta on ia.assignmenttraxid = ta.traxid 
                where hv.ROW_NUMBER = 1");
            // Equipment within an assignment is ordered by IdentityCode.
            sb.Append(" Order By ta.Description, e.IdentityCode ");

            SelectCommandText = sb.ToString();
            Fill();
        }
    }

    /// <summary>
    /// Same latest-assignment pattern for trax type 14 with a TraxCard row. No organization join is
    /// made, so cards are not dropped for lacking one.
    /// </summary>
    public class WebCard : View
    {
        public WebCard()
            : base("Incident", "WebCard")
        {
        }
        public void Fill(int IncidentID)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@"select c.TraxID, c.Name, c.CardType, ta.Description as Assignment, ta.TraxID as AssignmentTraxID
                from
                (select it.traxid, 
	                ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY h.activitydate desc ),
	                h.*
	                from IncidentTraxHistory h
	                inner join IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID 
		                and h.ToIncidentAssignmentID is not null 
		                and it.IncidentID in (select " + IncidentID + @"
union select incidentid from incidentlink where parentincidentid = " + IncidentID + @")
		            ) hv
	            inner join TraxCard c on hv.TraxID = c.TraxID
	            inner join Trax t on c.TraxID = t.TraxID and t.ReferenceTraxTypeID = 14
	            inner join IncidentAssignment ia on hv.toincidentassignmentid = ia.incidentassignmentid 
	            inner join TraxAssignment ta on ia.assignmenttraxid = ta.traxid 
                where hv.ROW_NUMBER = 1");
            // The order is assignment, then card type, then card name.
            sb.Append(" Order By ta.Description, c.CardType, c.Name ");

            SelectCommandText = sb.ToString();
          
            Fill();
        }
    }

    /// <summary>
    /// Lists the external, non-obsolete locations belonging to one organization, by name.
    /// </summary>
    public class WebLocation : View
	{
		public WebLocation()
			: base("Incident", "WebLocation")
		{
		}
       
        public void Fill(int OrgTraxID)
		{
			Parameter p3 = new Parameter(LocationTable.OrgTraxIDCol, OrgTraxID);
			AddSelectParameter(p3);

			StringBuilder sb = new StringBuilder();
            // The text ends in "and " so the appended parameter clause completes the WHERE.
            sb.Append(@"select LocationID, Name from Location l
                where IsExternal = 1 and IsObsolete = 0
                and ");
			sb.Append(p3.Clause);
			sb.Append(" Order By l.name ");

			SelectCommandText = sb.ToString();

			Fill();
		}
	}

    /// <summary>
    /// Lists the external, non-obsolete organizations whose ParentOrgTraxID is the given id, by
    /// name.
    /// </summary>
    public class WebMobileOrg : View
    {
        public WebMobileOrg()
            : base("Incident", "WebMobileOrg")
        {
        }

        public void Fill(int OrgTraxID)
        {
            // The filter is on the child organizations' parent column, so the given organization
            // itself is not returned.
            Parameter p3 = new Parameter(TraxOrganizationTable.ParentOrgTraxIDCol, OrgTraxID);
            AddSelectParameter(p3);

            StringBuilder sb = new StringBuilder();
            sb.Append(@"select TraxID, Name from TraxOrganization o
                where IsExternal = 1 and IsObsolete = 0
                and ");
            sb.Append(p3.Clause);
            sb.Append(" Order By o.Name ");

            SelectCommandText = sb.ToString();

            Fill();
        }
    }

    /// <summary>
    /// Returns code and description pairs from externalreference category 6 for one organization,
    /// in the table's sortorder.
    /// </summary>
    public class WebGender : View
	{
		public WebGender()
			: base("Incident", "WebGender")
		{
		}

        public void Fill(int OrgTraxID)
		{
            Parameter p1 = new Parameter(ExternalReferenceTable.OrgTraxIDCol, OrgTraxID);
            AddSelectParameter(p1);

			StringBuilder sb = new StringBuilder();
			sb.Append(@"select code, description from externalreference r
                where IsObsolete = 0 and referencecategoryid = 6
                and ");
            sb.Append(p1.Clause);
            sb.Append(" Order By r.sortorder ");

			SelectCommandText = sb.ToString();

			Fill();
		}
	}
    
	/// <summary>
	/// Same lookup as WebGender but for category 13.
	/// </summary>
	public class WebTriage : View
	{
		public WebTriage()
			: base("Incident", "WebTriage")
		{
		}

		public void Fill(int OrgTraxID)
		{
            Parameter p1 = new Parameter(ExternalReferenceTable.OrgTraxIDCol, OrgTraxID);
            AddSelectParameter(p1);

            StringBuilder sb = new StringBuilder();
            sb.Append(@"select code, description from externalreference r
                where IsObsolete = 0 and referencecategoryid = 13
                and ");
            sb.Append(p1.Clause);
            sb.Append(" Order By r.sortorder");

			SelectCommandText = sb.ToString();

			Fill();
		}
	}
    
	/// <summary>
	/// Lookup for category 16 that returns ExternalReferenceID together with Code under the name
	/// Description, ordered by code rather than sortorder.
	/// </summary>
	public class WebComplaint : View
	{
		public WebComplaint()
			: base("Incident", "WebComplaint")
		{
		}

        public void Fill(int OrgTraxID)
		{
            Parameter p1 = new Parameter(ExternalReferenceTable.OrgTraxIDCol, OrgTraxID);
            AddSelectParameter(p1);

			StringBuilder sb = new StringBuilder();
            // Aliasing Code as Description gives callers the same column name that the other
            // lookups return.
            sb.Append(@"select ExternalReferenceID, Code as Description from externalreference r
                where IsObsolete = 0 and ReferenceCategoryID = 16
                and ");
            sb.Append(p1.Clause);
            sb.Append(" Order By r.code ");

			SelectCommandText = sb.ToString();

			Fill();
		}
	}

	/// <summary>
	/// Returns the movement history of one trax, newest first, with the names of its from and to
	/// assignments and locations.
	/// </summary>
	public class WebPatientExtIncidentHistory : View
	{
		public WebPatientExtIncidentHistory()
			: base("Incident", "WebPatientExtIncidentHistory")
		{
		}

		public void Fill(int incidentID, int traxID)
		{
			// The only filter is the trax id, applied through the IncidentTrax alias "it". History
			// is therefore returned for every incident row that trax is linked to.
			Parameter p1 = new Parameter(IncidentTraxTable.TraxIDCol, traxID, Parameter.Operator.EQ, "it");
			AddSelectParameter(p1);

			StringBuilder sb = new StringBuilder();
			sb.Append("SELECT h.IncidentTraxHistoryID, h.TypeCode, ");
            sb.Append("h.ActivityDate, ");
			sb.Append("h.IncidentTraxID,  fl.Name AS Origin, tl.Name AS Destination, ");
			sb.Append("fta.Description  AS FromAssignment,  tta.Description AS ToAssignment ");
			sb.Append("FROM IncidentTraxHistory h ");
            sb.Append("INNER JOIN IncidentTrax it on h.incidenttraxid = it.incidenttraxid ");
			sb.Append("INNER JOIN Incident i on i.IncidentID = it.IncidentID ");
			// Left joins keep history rows that have no assignment or location, leaving those
			// columns null.
			sb.Append("left outer join incidentassignment fia on h.fromincidentassignmentid = fia.incidentassignmentid ");
			sb.Append("left outer join traxassignment fta on fia.assignmenttraxid = fta.traxid ");
			sb.Append("left outer join incidentassignment tia on h.toincidentassignmentid = tia.incidentassignmentid ");
			sb.Append("left outer join traxassignment tta on tia.assignmenttraxid = tta.traxid ");
			// AssignedLocationID supplies Destination and LocationID supplies Origin; the aliases
			// tl and fl are joined in that order.
			sb.Append("left outer join location tl on h.assignedlocationid = tl.locationid ");
			sb.Append("left outer join location fl on h.locationid = fl.locationid ");
			sb.Append("WHERE ");

			sb.Append(p1.Clause);
			sb.Append(" ORDER BY h.ActivityDate DESC ");

			SelectCommandText = sb.ToString();

			Fill();
		}
	}

	/// <summary>
	/// Returns the medical and triage history of one trax, newest first, along with any transport
	/// unit and its organization.
	/// </summary>
	public class WebPatientExtMedicalHistory : View
	{
		public WebPatientExtMedicalHistory()
			: base("Incident", "WebPatientExtMedicalHistory")
		{
		}

		public void Fill(int incidentID, int traxID)
		{
			// As in the incident history, the rows are selected by trax id through the "it" alias.
			Parameter p1 = new Parameter(IncidentTraxTable.TraxIDCol, traxID, Parameter.Operator.EQ, "it");
			AddSelectParameter(p1);

			StringBuilder sb = new StringBuilder();
			sb.Append("SELECT ActivityDate, TransportETAMinutes, TriageComplaintCode, TriagePriorityCode, ");
			sb.Append("TriagePriority, TriageLevelCode, TriageAge, TriageAgeUnit, it.IncidentTraxID, ");
            sb.Append("o.Name as TransportName, e.IdentityCode as TransportUnit ");
			sb.Append("FROM IncidentTraxMedicalHistory m ");
			sb.Append("INNER JOIN IncidentTrax it ON m.incidentTraxID = it.incidentTraxID ");
			sb.Append("INNER JOIN Incident i ON i.incidentID = it.incidentID ");
            // Left joins keep rows with no transport equipment, and the organization is reached
            // only through that equipment.
            sb.Append("left outer join TraxEquipment e on m.transportequipmenttraxid = e.traxid ");
            sb.Append("left outer join TraxOrganization o on e.orgtraxid = o.traxid ");

			sb.Append(" WHERE ");
			sb.Append(p1.Clause);
			sb.Append(" ORDER BY m.ActivityDate DESC ");

			SelectCommandText = sb.ToString();

			Fill();
		}
	}

	/// <summary>
	/// Lists one organization's incidents whose ApplicationCode is P or R, together with their
	/// devices, newest first.
	/// </summary>
	public class WebPivIncident : View
	{
		public WebPivIncident()
			: base("Incident", "WebPivIncident")
		{
		}

		public void Fill(int OrgTraxID)
		{
			Parameter p1 = new Parameter(IncidentTable.OrgTraxIDCol, OrgTraxID);
			AddSelectParameter(p1);

			StringBuilder sb = new StringBuilder();
            // The inner join to IncidentDevice yields one row per device, so an incident with two
            // devices appears twice and one with no device does not appear.
            sb.Append(@"select i.IncidentID, i.ApplicationCode, i.Name, i.StartDate, d.DeviceName, d.DeviceUID, i.OrgTraxID from incident i
                inner join IncidentDevice d on i.IncidentID = d.IncidentID
                where ApplicationCode in ('P', 'R') and ");
			sb.Append(p1.Clause);
			sb.Append(" Order By i.StartDate desc ");

			SelectCommandText = sb.ToString();

			Fill();
		}
	}

	/// <summary>
	/// Produces the card transaction log of an incident and its linked children, oldest first, with
	/// the assignment recorded at the same moment.
	/// </summary>
	public class WebPivTransactions : View
	{
		public WebPivTransactions()
			: base("Incident", "WebPivTransactions")
		{
		}

		public void Fill(int incidentID)
		{
			

            // Both parameters filter IncidentLink alias il on the parent id with the same value.
            // p1a carries the explicit name @INCIDENTID2 and is used inside the derived table; p1
            // is used in the outer WHERE.
            Parameter p1 = new Parameter(IncidentLinkTable.ParentIncidentIDCol, incidentID, Parameter.Operator.EQ, "il");
            Parameter p1a = new Parameter(IncidentLinkTable.ParentIncidentIDCol, incidentID, Parameter.Operator.EQ, "@INCIDENTID2", "il");
            AddSelectParameter(p1);
            AddSelectParameter(p1a);

            StringBuilder sb = new StringBuilder();
            // The derived table v lists assignment moves with their times. It is left-joined on
            // the same IncidentTrax and an equal ActivityDate, so Category is filled only when a
            // move has exactly the card history timestamp; otherwise it is null.
            sb.Append(@"select h.ActivityDate as Timestamp, c.Name as [Cardholder Name], c.Issuer as [Card Issuer], c.CardType as [ID Type], v.Description as [Category], h.CardResult, h.CardReason, 'ELLEDORUser' as [Operator], d.DeviceName as [Device Name], h.CertificateResult, h.PinResult, h.FingerprintResult, c.SerialNumber as [Card Serial]
              from IncidentTraxCardHistory h
              inner join IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID
              inner join Incident i on it.IncidentID = i.IncidentID
              inner join TraxCard c on it.TraxID = c.TraxID
              inner join IncidentDevice d on d.IncidentDeviceID = it.IncidentDeviceID
              left outer join (
                  select ith.ActivityDate, itr.IncidentTraxID, ta.Description,
                    ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY itr.IncidentTraxID ORDER BY ith.activitydate desc )
                    from IncidentTraxHistory ith
                    inner join IncidentAssignment ia on ia.IncidentAssignmentID = ith.ToIncidentAssignmentID
                    inner join TraxAssignment ta on ta.TraxID = ia.AssignmentTraxID
                    inner join IncidentTrax itr on ith.IncidentTraxID = itr.IncidentTraxID ");

            // The incident set is the linked children of the given id plus the id itself. Example:
            // for incident 7 with children 8 and 9, the set is 8, 9 and 7.
            sb.Append("WHERE itr.incidentID in (select incidentID from IncidentLink il WHERE ");
            sb.Append(p1a.Clause);

            sb.Append(" UNION select ");
            sb.Append(incidentID);
            sb.Append(" as incidentID )");
            // This closes v, whose join condition needs the IncidentTrax and ActivityDate columns
            // it selects.
            sb.Append(") v on v.IncidentTraxID = it.IncidentTraxID and v.ActivityDate = h.ActivityDate ");
            // The outer filter repeats the same incident set for the card history rows themselves.
            sb.Append("WHERE i.incidentID in (select incidentID from IncidentLink il WHERE ");
            sb.Append(p1.Clause);
			
			sb.Append(" UNION select ");
			sb.Append(incidentID);
			sb.Append(" as incidentID )");

            sb.Append(" order by h.ActivityDate asc");
            
			SelectCommandText = sb.ToString();

			Fill();
		}
	}

    /// <summary>
    /// Builds the driver's-license scan log of an incident and its linked children, oldest first,
    /// with fields read from the XML stored for each person.
    /// </summary>
    public class WebRapidTagTransactions : View
    {
        public WebRapidTagTransactions()
            : base("Incident", "WebRapidTagTransactions")
        {
        }

        public void Fill(int incidentID)
        {
            Parameter p1 = new Parameter(IncidentLinkTable.ParentIncidentIDCol, incidentID, Parameter.Operator.EQ, "il");
            Parameter p1a = new Parameter(IncidentLinkTable.ParentIncidentIDCol, incidentID, Parameter.Operator.EQ, "@INCIDENTID2", "il");
            AddSelectParameter(p1);
            AddSelectParameter(p1a);

            StringBuilder sb = new StringBuilder();
            // The inner query casts encrypteddata to xml so the outer query can call .value on it.
            // The [1] picks the first matching node. When no TraxPII row exists, the left join
            // gives null and both extracted columns are null.
            sb.Append(@"select Timestamp,
                   LastName,
                   NameSuffix,
                   FirstName,
                   MiddleName,
                   encrypteddata.value('(//PII/DriverLicense/StateCode)[1]', 'nvarchar(50)') as [Card Issuer],
                   [ID Type],
                   [Category],
                   [Operator],
                   [Device Name], 
                   encrypteddata.value('(//PII/DriverLicense/Number)[1]', 'nvarchar(50)') as [Card Serial]
                from (
                select h.ActivityDate as Timestamp, 
                   p.LastName,
                   NameSuffix,
                   p.FirstName,
                   p.MiddleName,
                   cast(pii.encrypteddata as xml) as encrypteddata,
                   'Driver''s License' as [ID Type], 
                   v.Description as [Category], 
                   'ELLEDORUser' as [Operator], 
                   d.DeviceName as [Device Name]
                          from IncidentTraxHistory h
                          inner join IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID
                          inner join Incident i on it.IncidentID = i.IncidentID
                          inner join TraxPerson p on it.TraxID = p.TraxID
                          left outer join TraxPII pii on it.TraxID = pii.TraxID
                          inner join IncidentDevice d on d.IncidentDeviceID = it.IncidentDeviceID
                          left outer join (
                              select ith.ActivityDate, itr.IncidentTraxID, ta.Description,
                                ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY itr.IncidentTraxID ORDER BY ith.activitydate desc )
                                from IncidentTraxHistory ith
                                inner join IncidentAssignment ia on ia.IncidentAssignmentID = ith.ToIncidentAssignmentID
                                inner join TraxAssignment ta on ta.TraxID = ia.AssignmentTraxID
                                inner join IncidentTrax itr on ith.IncidentTraxID = itr.IncidentTraxID ");

            // The incident set is built as in WebPivTransactions: the children of the given id
            // unioned with the id itself.
            sb.Append("WHERE itr.incidentID in (select incidentID from IncidentLink il WHERE ");
            sb.Append(p1a.Clause);

            sb.Append(" UNION select ");
            sb.Append(incidentID);
            sb.Append(" as incidentID )");
            // Because h here is IncidentTraxHistory, a history row picks up its own assignment
            // description when it has one, and null Category otherwise.
            sb.Append(") v on v.IncidentTraxID = it.IncidentTraxID and v.ActivityDate = h.ActivityDate ");
            sb.Append("WHERE i.incidentID in (select incidentID from IncidentLink il WHERE ");
            sb.Append(p1.Clause);

            sb.Append(" UNION select ");
            sb.Append(incidentID);
            sb.Append(" as incidentID )");
            // The closing parenthesis ends the inner select, aliased x, so the sort applies to the
            // extracted columns.
            sb.Append(") x order by Timestamp asc");
            
            SelectCommandText = sb.ToString();

            Fill();
        }
    }

    /// <summary>
    /// Lists the distinct assignments used by an incident, its linked children, and the incidents
    /// named in their ExternalIncidentID, by description.
    /// </summary>
    public class WebAssignment : View
    {
        public WebAssignment()
			: base("Incident", "WebAssignment")
		{

        }

        public void Fill(int IncidentID)
		{
			// This Parameter has no alias and is added once, but its Clause is written into both
			// halves of the union.
			Parameter p1 = new Parameter(IncidentLinkTable.ParentIncidentIDCol, IncidentID);
			AddSelectParameter(p1);
			
			StringBuilder sb = new StringBuilder();
            sb.Append(@"select distinct a.TraxID, a.Description from IncidentAssignment ia
                  inner join TraxAssignment a on ia.AssignmentTraxID = a.TraxID
                           AND ia.IncidentID in (select " + IncidentID + " union select IncidentID from IncidentLink where ");
            sb.Append(p1.Clause);
            // The second half reaches assignments through each incident's ExternalIncidentID.
            // UNION removes rows that appear in both halves.
            sb.Append(@") union 
            select distinct a.TraxID, a.Description from IncidentAssignment ia
            inner join TraxAssignment a on ia.AssignmentTraxID = a.TraxID
            AND ia.IncidentID in (select ExternalIncidentID from Incident i where i.IncidentID in (select " + IncidentID + " union select IncidentID from IncidentLink where ");
            sb.Append(p1.Clause);
            sb.Append("))");
			// The ORDER BY applies to the whole union result.
			sb.Append(" order by a.Description ");

			SelectCommandText = sb.ToString();

			Fill();
		}
    }

    /// <summary>
    /// Same latest-assignment pattern for trax type 10 with a TraxTeam row, returning the
    /// IncidentAssignmentID and the team organization's codes.
    /// </summary>
    public class WebTeam : View
    {
        public WebTeam()
			: base("Incident", "WebTeam")
		{
        }

        public void Fill(int IncidentID)
		{
            StringBuilder sb = new StringBuilder();
            // The inner join to TraxOrganization uses the team's OrgTraxID, so teams without a
            // matching organization are left out.
            sb.Append(@"select ia.IncidentAssignmentID, tt.traxid, tt.Name, ta.traxid as AssignmentTraxID, ta.Description, o.StateTerritoryCode, o.TypeCode, o.IdentityCode
                from
                (select it.traxid, 
	                ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY h.activitydate desc ),
	                h.*
	                from IncidentTraxHistory h
	                inner join IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID 
		                and h.ToIncidentAssignmentID is not null 
		                and it.IncidentID in (select " + IncidentID + @"
union select incidentid from incidentlink where parentincidentid = " + IncidentID + @")
		            ) hv
	            inner join TraxTeam tt on hv.TraxID = tt.TraxID
	            inner join Trax t on tt.TraxID = t.TraxID and t.ReferenceTraxTypeID = 10
	            inner join TraxOrganization o on o.TraxID = tt.OrgTraxID
	            inner join IncidentAssignment ia on hv.toincidentassignmentid = ia.incidentassignmentid 
	            inner join TraxAssignment ta on ia.assignmenttraxid = ta.traxid 
                where hv.ROW_NUMBER = 1");
            sb.Append(" order by ta.Description, tt.Name ");

			SelectCommandText = sb.ToString();
			Fill();
		}
    }
}
