/*
 * Builds two SQL Server reports over the medical-history entries of people in incidents linked
 * under a parent incident: a per-person detail list and a count grouped by destination, transport
 * organisation and unit. Both views build almost the same statement in a private CommandText
 * method, which the public Fill methods call first to set SelectCommandText. The Fill methods then
 * bind @IncidentID, and the detail view also appends filters after the statement's own WHERE.
 * ROW_NUMBER partitions on TraxID reduce each person to their newest medical entry, newest
 * assignment, newest assigned location and newest transport equipment. MedicalTransportRecord
 * wraps rows of the grouped view and maps database nulls to int.MinValue or an empty string.
 */
namespace Elledor.DataAccess.Views.Incident
{
    using System;
    using System.Data;
    using System.Text;
    using System.Linq;
    using Elledor.DataAccess.Common;
    using Elledor.DataAccess.Model.Incident;

    /// <summary>
    /// Per-person detail of the newest medical-history entry in incidents linked to a parent
    /// incident, with address, birth date and age read from the stored personal-data XML.
    /// </summary>
    public class MedicalTransportDetailView : View
    {
        public MedicalTransportDetailView() : base("Incident", "MedicalTransportDetailView") {}

        private void CommandText(int incidentID)
        {
            // BirthDate and Age come from the PII XML, read as yyyymmdd text (style 112);
            // BirthDate is returned as mm/dd/yyyy text (style 101). Age takes DATEDIFF in years,
            // which counts the calendar-year boundaries crossed, and subtracts 1 when the
            // birthday's mm/dd text sorts after today's, meaning this year's birthday has not come
            // yet. Because the text is zero-padded, that string comparison follows calendar order.
            // A missing BirthDate gives null for both columns.
            StringBuilder mySB = new StringBuilder(); 
            // Each derived table numbers rows per person, newest first, and only row 1 is kept;
            // that gives one row per person, with their latest assignment, assigned location and
            // transport unit.
            mySB.Append(@"select IncidentID,
               Destination, 
               IdentityCode, 
               FirstName, 
               LastName, 
               TransportName, 
               TransportUnit, 
               ActivityDate, 
               TriagePriorityCode, 
               TriagePriority, 
               Assignment, 
               encrypteddata.value('(//PII/Address/AddressLine1)[1]', 'nvarchar(50)') as Address1, 
               encrypteddata.value('(//PII/Address/AddressLine2)[1]', 'nvarchar(50)') as Address2, 
               encrypteddata.value('(//PII/Address/City)[1]', 'nvarchar(50)') as City, 
               encrypteddata.value('(//PII/Address/StateTerritoryCode)[1]', 'nvarchar(50)') as State, 
               encrypteddata.value('(//PII/Address/PostalCode)[1]', 'nvarchar(50)') as PostalCode, 
               encrypteddata.value('(//PII/Address/CountryCode)[1]', 'nvarchar(50)') as CountryCode, 
               CASE 
       	          WHEN encrypteddata.value('(//PII/BirthDate)[1]', 'nvarchar(50)') is not null THEN Convert(nvarchar(10),Convert(DateTime,encrypteddata.value('(//PII/BirthDate)[1]', 'nvarchar(50)'),112),101) 
       	          ELSE null 
               END as BirthDate,
               CASE 
       	          WHEN encrypteddata.value('(//PII/BirthDate)[1]', 'nvarchar(50)') is not null THEN DATEDIFF(YY,Convert(DateTime,encrypteddata.value('(//PII/BirthDate)[1]', 'nvarchar(50)'),112),getdate()) 
       	             - CASE WHEN Convert(nvarchar(5),Convert(DateTime,encrypteddata.value('(//PII/BirthDate)[1]', 'nvarchar(50)'),112),101) > Convert(nvarchar(5),getdate(),101) THEN 1 ELSE 0 END 
       	          ELSE null 
               END as Age 
            from ( 
            select
               l.ParentIncidentID as IncidentID, 
               ta.Description as Assignment, 
               al.Name as Destination, 
               o.Name as TransportName, 
               e.IdentityCode as TransportUnit, 
               mh.ActivityDate, 
               tp.IdentityCode, 
               it.TraxID, 
               tp.FirstName, 
               tp.LastName, 
               mh.TriagePriorityCode,
               mh.TriagePriority, 
               cast(pii.encrypteddata as xml) as encrypteddata, 
               ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY mh.activitydate desc ) 
            from incidenttraxmedicalhistory mh 
            inner join IncidentTrax it on mh.incidenttraxid = it.incidenttraxid 
            inner join Incident i on it.incidentID = i.incidentID 
            inner join IncidentLink l on i.incidentid = l.incidentid 
            inner join Trax t on it.traxid = t.traxid 
            inner join TraxPII pii on t.traxid = pii.traxid 
            inner join TraxPerson tp on t.traxid = tp.traxid 
			inner join (select it.traxid, h.*, ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY h.activitydate desc ) 
                          from IncidentTraxHistory h
                          inner join IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID and h.ToIncidentAssignmentID is not null
                        ) as hv on it.traxid = hv.traxid and hv.ROW_NUMBER = 1
            inner join IncidentAssignment ia on hv.toincidentassignmentid = ia.incidentassignmentid 
            inner join TraxAssignment ta on ia.assignmenttraxid = ta.traxid 
			left outer join (select it.traxid, h.*, ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY h.activitydate desc ) 
                          from IncidentTraxHistory h
                          inner join IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID and h.AssignedLocationID is not null
                        ) as hl on it.traxid = hl.traxid and hl.ROW_NUMBER = 1
            left outer join Location al on hl.assignedlocationid = al.locationid 
			left outer join (select it.traxid, m.*, ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY m.activitydate desc ) 
                          from IncidentTraxMedicalHistory m
                          inner join IncidentTrax it on m.IncidentTraxID = it.IncidentTraxID and m.transportequipmenttraxid is not null
                          left outer join incidentlink l on it.incidentid = l.incidentid and l.parentincidentid = ");
            // The incident ID is an int, so adding it straight into the SQL text cannot bring in
            // quotes.
            mySB.Append(incidentID);
            // The outer ROW_NUMBER numbers all of a person's linked medical entries before the
            // outer WHERE and the IncidentID clause from Fill are applied, so a person is listed
            // only when their newest such entry lies under the requested parent. The inner joins
            // drop anyone without a TraxPII row, a TraxPerson row, a parent link, or a history
            // entry that targets an assignment. The outer joins leave Destination, TransportName
            // and TransportUnit null when no location or transport equipment is recorded.
            mySB.Append(@") as mv on it.traxid = mv.traxid and mv.ROW_NUMBER = 1
            left outer join TraxEquipment e on mv.transportequipmenttraxid = e.traxid 
            left outer join TraxOrganization o on e.orgtraxid = o.traxid 
            ) as v WHERE ROW_NUMBER = 1");
            this.SelectCommandText = mySB.ToString();
        }

        /// <summary>
        /// IncidentID is compared with the ParentIncidentID that the derived table exposes as
        /// IncidentID, so child incidents are found through their link to this parent; rows come
        /// sorted by last name, then first name.
        /// </summary>
        public void Fill(int IncidentID)
        {
            CommandText(IncidentID);

            Parameter selectParameter = new Parameter("IncidentID", Parameter.DataType.Int32, (object)IncidentID, "@IncidentID", Parameter.Operator.EQ);
            this.AddSelectParameter(selectParameter);

            // The command already ends in a WHERE clause, so the extra filters are joined with "
            // AND ".
            this.SelectWhereText = " AND " + selectParameter.Clause + " Order By LastName, FirstName";
            this.Fill();
        }

        /// <summary>
        /// Narrows the detail list to one destination, transport organisation and unit.
        /// TransportAgency is compared with the TransportName column, which holds the
        /// organisation's name, and all four clauses are joined with AND.
        /// </summary>
        public void Fill(int IncidentID, string Destination, string TransportAgency, string TransportUnit)
        {
            CommandText(IncidentID);
            
            Parameter selectParameter = new Parameter("IncidentID", Parameter.DataType.Int32, (object)IncidentID, "@IncidentID", Parameter.Operator.EQ);
            this.AddSelectParameter(selectParameter);

            // An empty destination is turned into null before it is bound; how the clause treats a
            // null value depends on the Parameter class.
            Parameter parameter = new Parameter("Destination", Parameter.DataType.String, (object)(string.IsNullOrEmpty(Destination) ? (string) null : Destination), "@Destination", Parameter.Operator.EQ);
            this.AddSelectParameter(parameter);

            // Unlike Destination, an empty TransportAgency or TransportUnit is bound as given and
            // is not turned into null.
            Parameter parameter2 = new Parameter("TransportName", Parameter.DataType.String, (object)TransportAgency, "@TransportAgency", Parameter.Operator.EQ);
            this.AddSelectParameter(parameter2);

            Parameter parameter3 = new Parameter("TransportUnit", Parameter.DataType.String, (object)TransportUnit, "@TransportUnit", Parameter.Operator.EQ);
            this.AddSelectParameter(parameter3);

            this.SelectWhereText = " AND " + selectParameter.Clause + " AND " + parameter.Clause + " AND " + parameter2.Clause + " AND " + parameter3.Clause + " Order By LastName, FirstName";
           
            this.Fill();
        }
    }

    /// <summary>
    /// Row over the grouped transport summary; null columns read as int.MinValue or an empty
    /// string.
    /// </summary>
    public class MedicalTransportRecord : Row
    {
        public MedicalTransportRecord(Table table, DataRow row) : base(table, row) { }

        public int IncidentID
        {
            get
            {
                // Holds the parent incident ID from the grouped query, not the ID of a child
                // incident.
                object incidentID = this._row["IncidentID"];
                return Convert.IsDBNull(incidentID) ? int.MinValue : (int)incidentID;
            }
        }

        public string Destination
        {
            get
            {
                object destination = this._row["Destination"];
                // The as cast gives null instead of throwing if the column holds something other
                // than a string.
                return Convert.IsDBNull(destination) ? string.Empty : destination as string;
            }
        }

        public string TransportName
        {
            get
            {
                object transportName = this._row["TransportName"];
                return Convert.IsDBNull(transportName) ? string.Empty : transportName as string;
            }
        }

        public string TransportUnit
        {
            get
            {
                object transportUnit = this._row["TransportUnit"];
                return Convert.IsDBNull(transportUnit) ? string.Empty : transportUnit as string;
            }
        }

        /// <summary>
        /// Convert.ToString formats the date with the current culture, so the text depends on the
        /// machine's settings.
        /// </summary>
        public string LastActivityDate
        {
            get
            {
                object activityDate = this._row["ActivityDate"];
                // The column value is converted to its text form.
                return Convert.IsDBNull(activityDate) ? string.Empty : Convert.ToString(activityDate);
            }
        }

        public int Count
        {
            get
            {
                object count = this._row["Count"];
                // Count is the number of people in the group, taken from count(*), which SQL
                // Server returns as int, so the direct cast fits.
                return Convert.IsDBNull(count) ? int.MinValue : (int)count;
            }
        }
    }

    /// <summary>
    /// Counts people by destination, transport organisation and unit, using the same
    /// latest-entry-per-person rules as the detail view.
    /// </summary>
    public class MedicalTransportView : View
    {
        public MedicalTransportView() : base("Incident", "MedicalTransportView") { }

        private void CommandText(int incidentID)
        {
            StringBuilder mySB = new StringBuilder();
            mySB.Append(@"SELECT IncidentID
            , Destination
            , TransportName
            , TransportUnit
            , max(ActivityDate) as ActivityDate
            , count(*) as Count
            FROM ( 
            select
               l.ParentIncidentID as IncidentID, 
               al.Name as Destination, 
               o.Name as TransportName, 
               e.IdentityCode as TransportUnit, 
               mh.ActivityDate, 
               it.TraxID, 
               ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY mh.activitydate desc ) 
            from incidenttraxmedicalhistory mh 
            inner join IncidentTrax it on mh.incidenttraxid = it.incidenttraxid 
            inner join Incident i on it.incidentID = i.incidentID 
            inner join IncidentLink l on i.incidentid = l.incidentid 
            inner join Trax t on it.traxid = t.traxid 
            inner join TraxPII pii on t.traxid = pii.traxid 
            inner join TraxPerson tp on t.traxid = tp.traxid 
			inner join (select it.traxid, h.*, ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY h.activitydate desc ) 
                          from IncidentTraxHistory h
                          inner join IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID and h.ToIncidentAssignmentID is not null
                        ) as hv on it.traxid = hv.traxid and hv.ROW_NUMBER = 1
            inner join IncidentAssignment ia on hv.toincidentassignmentid = ia.incidentassignmentid 
            inner join TraxAssignment ta on ia.assignmenttraxid = ta.traxid 
			left outer join (select it.traxid, h.*, ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY h.activitydate desc ) 
                          from IncidentTraxHistory h
                          inner join IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID and h.AssignedLocationID is not null
                        ) as hl on it.traxid = hl.traxid and hl.ROW_NUMBER = 1
            left outer join Location al on hl.assignedlocationid = al.locationid 
			left outer join (select it.traxid, m.*, ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY m.activitydate desc ) 
                          from IncidentTraxMedicalHistory m
                          inner join IncidentTrax it on m.IncidentTraxID = it.IncidentTraxID and m.transportequipmenttraxid is not null
                          left outer join incidentlink l on it.incidentid = l.incidentid and l.parentincidentid = ");
            // The number written into the text is used only by the transport subquery's link join;
            // the outer filter uses the bound @IncidentID.
            mySB.Append(incidentID);
            mySB.Append(@") as mv on it.traxid = mv.traxid and mv.ROW_NUMBER = 1
            left outer join TraxEquipment e on mv.transportequipmenttraxid = e.traxid 
            left outer join TraxOrganization o on e.orgtraxid = o.traxid 
            ) as v WHERE ROW_NUMBER = 1 AND IncidentID = @IncidentID
            GROUP BY IncidentID, Destination, TransportName, TransportUnit
            ORDER BY Destination, TransportName, TransportUnit");
            this.SelectCommandText = mySB.ToString();
        }

        public void Fill(int IncidentID)
        {
            CommandText(IncidentID);

            // The statement already contains IncidentID = @IncidentID, so only the parameter
            // binding is added here and SelectWhereText is left unset.
            Parameter incidentIDSelectParameter = new Parameter("IncidentID", Parameter.DataType.Int32, (object)IncidentID, "@IncidentID", Parameter.Operator.EQ);
            this.AddSelectParameter(incidentIDSelectParameter);

            this.Fill();
        }

        /// <summary>
        /// Each access wraps the current DataTable row in a new record, so an index refers to the
        /// rows of the last Fill.
        /// </summary>
        public MedicalTransportRecord this[int index] { get { return new MedicalTransportRecord(this, _table.Rows[index]); } }
    }
}
