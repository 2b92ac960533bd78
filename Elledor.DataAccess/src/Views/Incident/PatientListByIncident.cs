/*
 * Builds and runs SQL Server queries that list patients of incidents, one row per tracked person,
 * with the latest triage, assignment, destination, transport and personal details read from XML.
 * Each public Fill method first calls a CommandText overload, which writes SelectCommandText; some
 * then set select parameters and SelectWhereText before calling the inherited parameterless Fill,
 * so CommandText must run first. Every query has one shape: an inner select joins the medical
 * history to person, incident and latest-history subqueries and numbers the rows per TraxID,
 * newest first. The outer select keeps row 1 and derives address, BirthDate and Age from the PII
 * XML. The overloads differ in which incidents they cover and in a few extra columns.
 */
using System;
using System.Text.RegularExpressions;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using System.Text;

namespace Elledor.DataAccess.Views.Incident
{
    /// <summary>
    /// View over the Incident and TraxPerson names given to the base constructor. Its state between
    /// calls lives in the inherited SelectCommandText, SelectWhereText and select parameters, which
    /// the Fill overloads set before querying.
    /// </summary>
    public class PatientListByIncident : View
    {
		/// <summary>
		///  Create new instance of PatientListByIncident
		/// </summary>
		public PatientListByIncident() : base("Incident","TraxPerson")
		{
		} //end constructor

        #region private stuff...

        /// <summary>
        /// Accepts an ORDER BY list only when every character is a letter, digit, underscore,
        /// space, comma, dot or square bracket. For example, 'LastName, FirstName desc' passes,
        /// while text with a semicolon, quote, dash or parenthesis fails and the caller leaves it
        /// out. Callers check for null or empty before calling, so the regex never sees null.
        /// </summary>
        private static bool IsSafeOrderBy(string orderBy)
        {
            return Regex.IsMatch(orderBy, @"^[A-Za-z0-9_ ,\.\[\]]+$");
        }

        /// <summary>
        /// Writes the query used by FillIncident, covering patients of exactly one incident.
        /// incidentID is written into the text as an integer in the Incident join, in each
        /// latest-history subquery and in the outer WHERE. The result is ordered by assignment,
        /// then triage rank, so this text already ends in its own ORDER BY clause.
        /// </summary>
        private void CommandText(bool isLinked, int incidentID)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select IncidentID,\r\n");
            sql.Append("               ExternalIncidentID,\r\n");
            sql.Append("               OrgTraxID,\r\n");
            sql.Append("               IsObsolete,\r\n");
            sql.Append("               TraxID,\r\n");
            sql.Append("               IdentityCode, \r\n");
            sql.Append("               FirstName, \r\n");
            sql.Append("               LastName, \r\n");
            sql.Append("               ActivityDate, \r\n");
            sql.Append("               Assignment, \r\n");
            sql.Append("               AssignmentTraxID, \r\n");
            sql.Append("               Destination,             \r\n");
            sql.Append("               TransportName, \r\n");
            sql.Append("               TransportUnit, \r\n");
            sql.Append("               TriagePriorityCode,\r\n");
            sql.Append("               TriagePriority,\r\n");
            // TriagePrioritySort maps code 1 to 0, 2 to 1, 3 to 2, 4 to 3 and 0 to 4. With the
            // ascending sort at the end, code 1 comes first and code 0 last. Any other code gets
            // NULL, which SQL Server sorts before 0.
            sql.Append("               CASE \r\n");
            sql.Append("                 WHEN TriagePriorityCode = 0 THEN 4\r\n");
            sql.Append("                 WHEN TriagePriorityCode = 1 THEN 0\r\n");
            sql.Append("                 WHEN TriagePriorityCode = 2 THEN 1\r\n");
            sql.Append("                 WHEN TriagePriorityCode = 3 THEN 2\r\n");
            sql.Append("                 WHEN TriagePriorityCode = 4 THEN 3\r\n");
            sql.Append("               END as TriagePrioritySort,\r\n");
            // Each .value call needs the [1] to return a single value. Each address field is NULL
            // when the person has no TraxPII row or the element is missing from the XML.
            sql.Append("               encrypteddata.value('(//PII/Address/AddressLine1)[1]', 'nvarchar(50)') as Address1, \r\n");
            sql.Append("               encrypteddata.value('(//PII/Address/AddressLine2)[1]', 'nvarchar(50)') as Address2, \r\n");
            sql.Append("               encrypteddata.value('(//PII/Address/City)[1]', 'nvarchar(50)') as City, \r\n");
            sql.Append("               encrypteddata.value('(//PII/Address/StateTerritoryCode)[1]', 'nvarchar(50)') as State, \r\n");
            sql.Append("               encrypteddata.value('(//PII/Address/PostalCode)[1]', 'nvarchar(50)') as PostalCode, \r\n");
            sql.Append("               encrypteddata.value('(//PII/Address/CountryCode)[1]', 'nvarchar(50)') as CountryCode, \r\n");
            sql.Append("               CASE \r\n");
            // BirthDate is parsed with style 112 (yyyymmdd) and returned with style 101 as
            // mm/dd/yyyy text. When the element is missing, .value returns NULL and the CASE
            // yields NULL instead of attempting the conversion.
            sql.Append("       \t          WHEN encrypteddata.value('(//PII/BirthDate)[1]', 'nvarchar(50)') is not null THEN Convert(nvarchar(10),Convert(DateTime,encrypteddata.value('(//PII/BirthDate)[1]', 'nvarchar(50)'),112),101) \r\n");
            sql.Append("       \t          ELSE null \r\n");
            sql.Append("               END as BirthDate,\r\n");
            sql.Append("               CASE \r\n");
            // DATEDIFF(YY) counts year boundaries crossed; one is taken off while this year's
            // birthday (month and day) is still ahead, so Age is the whole years lived.
            sql.Append("       \t          WHEN encrypteddata.value('(//PII/BirthDate)[1]', 'nvarchar(50)') is not null THEN DATEDIFF(YY,Convert(DateTime,encrypteddata.value('(//PII/BirthDate)[1]', 'nvarchar(50)'),112),getdate()) \r\n");
            // Style 101 cut to five characters gives mm/dd strings, which are compared as text.
            // With a birthday of 08/15 and today 03/10, '08/15' > '03/10', so 30 year boundaries
            // crossed becomes Age 29. On the birthday itself the strings are equal and nothing is
            // subtracted.
            sql.Append("       \t             - CASE WHEN Convert(nvarchar(5),Convert(DateTime,encrypteddata.value('(//PII/BirthDate)[1]', 'nvarchar(50)'),112),101) > Convert(nvarchar(5),getdate(),101) THEN 1 ELSE 0 END \r\n");
            sql.Append("       \t          ELSE null \r\n");
            sql.Append("               END as Age \r\n");

            // The inner select v yields one row per medical-history entry per person, multiplied
            // by its joins. The outer WHERE ROW_NUMBER = 1 keeps only the newest row per TraxID,
            // so every column reflects the latest triage entry.
            sql.Append("            from ( \r\n");
            sql.Append("            select\r\n");
            sql.Append("               i.IncidentID,\r\n");
            sql.Append("               i.ExternalIncidentID,\r\n");
            sql.Append("               i.OrgTraxID,\r\n");
            sql.Append("               i.IsObsolete,\r\n");
            sql.Append("               ta.Description as Assignment,\r\n");
            sql.Append("               ta.TraxID as AssignmentTraxID,\r\n");
            sql.Append("               o.Name as TransportName, \r\n");
            sql.Append("               e.IdentityCode as TransportUnit, \r\n");
            sql.Append("               al.Name as Destination,\r\n");

            sql.Append("               mh.ActivityDate, \r\n");
            sql.Append("               tp.IdentityCode, \r\n");
            sql.Append("               it.TraxID, \r\n");
            sql.Append("               tp.FirstName, \r\n");
            sql.Append("               tp.LastName, \r\n");
            sql.Append("               mh.TriagePriorityCode, \r\n");
            sql.Append("               mh.TriagePriority, \r\n");
            // The PII is cast to xml here so the outer select can call .value on it. Through the
            // left outer join to TraxPII, this is NULL for persons without a PII row, which leaves
            // their address, BirthDate and Age NULL instead of dropping them.
            sql.Append("               cast(pii.encrypteddata as xml) as encrypteddata, \r\n");
            // Numbers the joined rows per TraxID, starting from the newest medical-history
            // ActivityDate. This is the ROW_NUMBER the outer WHERE tests; the subqueries' own
            // ROW_NUMBER columns stay inside their aliases.
            sql.Append("               ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY mh.activitydate desc ) \r\n");
            sql.Append("            from incidenttraxmedicalhistory mh \r\n");
            sql.Append("            inner join IncidentTrax it on mh.incidenttraxid = it.incidenttraxid \r\n");
            // The incident filter sits in the join condition, with incidentID written as an
            // integer literal. No line break is appended after it, so the next fragment starts
            // with a space.
            sql.Append("            inner join Incident i on it.incidentID = i.incidentID and i.IncidentID = ");
            sql.Append(incidentID);
            sql.Append(" inner join Trax t on it.traxid = t.traxid \r\n");
            // The inner join to TraxPerson limits the list to trax that have a person row, while
            // the following left join keeps persons without PII.
            sql.Append("            inner join TraxPerson tp on t.traxid = tp.traxid \r\n");
            sql.Append("            left outer join TraxPII pii on t.traxid = pii.traxid\r\n");
            // hv takes, per TraxID, the newest IncidentTraxHistory row with a
            // ToIncidentAssignmentID in this incident. Because it is an inner join, a person with
            // no such row is left out of the list entirely.
            sql.Append("\t\t\tinner join (select it.traxid, h.*, ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY h.activitydate desc ) \r\n");
            sql.Append("                          from IncidentTraxHistory h\r\n");
            sql.Append("                          inner join IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID and h.ToIncidentAssignmentID is not null ");
            sql.Append(" and it.IncidentID = ");
            sql.Append(incidentID);
            sql.Append("            ) as hv on it.traxid = hv.traxid and hv.ROW_NUMBER = 1\r\n");
            // The assignment row leads to the TraxAssignment whose Description becomes Assignment
            // and whose TraxID becomes AssignmentTraxID.
            sql.Append("            inner join IncidentAssignment ia on hv.toincidentassignmentid = ia.incidentassignmentid \r\n");
            sql.Append("            inner join TraxAssignment ta on ia.assignmenttraxid = ta.traxid ");
            // hl is the newest history row per person that has an AssignedLocationID. As a left
            // join, it leaves Destination NULL when no such row exists.
            sql.Append("left outer join (select it.traxid, h.*, ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY h.activitydate desc ) from IncidentTraxHistory h\r\n");
            sql.Append("            inner join IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID \r\n");
            sql.Append("            and it.IncidentID = ");
            sql.Append(incidentID);
            sql.Append(" and h.AssignedLocationID is not null) as hl on it.traxid = hl.traxid and hl.ROW_NUMBER = 1\r\n                left outer join Location al on hl.assignedlocationid = al.locationid ");
            // mv is the newest medical-history row per person that names transport equipment. The
            // equipment gives TransportUnit and its organization gives TransportName; both are
            // NULL through the left joins when no transport was recorded.
            sql.Append("left outer join (select it.traxid, m.*, ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY m.activitydate desc ) from IncidentTraxMedicalHistory m\r\n");
            sql.Append("            inner join IncidentTrax it on m.IncidentTraxID = it.IncidentTraxID \r\n");
            sql.Append("            and it.IncidentID = ");
            sql.Append(incidentID);
            sql.Append("and m.transportequipmenttraxid is not null ) as mv on it.traxid = mv.traxid and mv.ROW_NUMBER = 1\r\n");
            sql.Append("            left outer join TraxEquipment e on mv.transportequipmenttraxid = e.traxid \r\n");
            sql.Append("            left outer join TraxOrganization o on e.orgtraxid = o.traxid ");
            // The outer WHERE repeats the incident filter on the IncidentID column that v exposes.
            sql.Append(") as v WHERE ROW_NUMBER = 1 AND IncidentID = ");
            sql.Append(incidentID);
            // Sorting by Assignment, then TriagePrioritySort, groups patients by assignment and
            // ranks them inside each group by the mapped triage code.
            sql.Append(" Order By Assignment, TriagePrioritySort");
            this.SelectCommandText = sql.ToString();
        }//end CommandText

        /// <summary>
        /// Writes the query for the two Fill overloads that take orderBy. With IsExternal false, it
        /// lists patients of incidents linked under parent incidentID through incidentlink. With
        /// IsExternal true, it selects incidents whose ExternalIncidentID equals incidentID, or,
        /// when incidentID is int.MinValue, incidents with no ExternalIncidentID whose OrgTraxID is
        /// orgTraxID. orgTraxID is read only in that last case. The text ends at WHERE ROW_NUMBER =
        /// 1 with no ORDER BY; the callers' where text, starting with AND, completes it.
        /// </summary>
        private void CommandText(bool IsExternal, int incidentID, int orgTraxID)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select IncidentID,\r\n");
            sql.Append("               ExternalIncidentID,\r\n");
            sql.Append("               OrgTraxID,\r\n");
            sql.Append("               IsObsolete,\r\n");
            sql.Append("               TraxID,\r\n");
            sql.Append("               Destination, \r\n");
            sql.Append("               IdentityCode, \r\n");
            sql.Append("               FirstName, \r\n");
            sql.Append("               LastName, \r\n");
            sql.Append("               TransportName, \r\n");
            sql.Append("               TransportUnit, \r\n");
            sql.Append("               ActivityDate, \r\n");
            sql.Append("               TriagePriorityCode, \r\n");
            sql.Append("               TriagePriority, \r\n");
            sql.Append("               TriageComplaintCode,\r\n");
            sql.Append("               Assignment, \r\n");
            sql.Append("               AssignmentTraxID, \r\n");
            sql.Append("               encrypteddata.value('(//PII/Address/AddressLine1)[1]', 'nvarchar(50)') as Address1, \r\n");
            sql.Append("               encrypteddata.value('(//PII/Address/AddressLine2)[1]', 'nvarchar(50)') as Address2, \r\n");
            sql.Append("               encrypteddata.value('(//PII/Address/City)[1]', 'nvarchar(50)') as City, \r\n");
            sql.Append("               encrypteddata.value('(//PII/Address/StateTerritoryCode)[1]', 'nvarchar(50)') as State, \r\n");
            sql.Append("               encrypteddata.value('(//PII/Address/PostalCode)[1]', 'nvarchar(50)') as PostalCode, \r\n");
            sql.Append("               encrypteddata.value('(//PII/Address/CountryCode)[1]', 'nvarchar(50)') as CountryCode, \r\n");
            sql.Append("               CASE \r\n");
            sql.Append("       \t          WHEN encrypteddata.value('(//PII/BirthDate)[1]', 'nvarchar(50)') is not null THEN Convert(nvarchar(10),Convert(DateTime,encrypteddata.value('(//PII/BirthDate)[1]', 'nvarchar(50)'),112),101) \r\n");
            sql.Append("       \t          ELSE null \r\n");
            sql.Append("               END as BirthDate,\r\n");
            sql.Append("               CASE \r\n");
            sql.Append("       \t          WHEN encrypteddata.value('(//PII/BirthDate)[1]', 'nvarchar(50)') is not null THEN DATEDIFF(YY,Convert(DateTime,encrypteddata.value('(//PII/BirthDate)[1]', 'nvarchar(50)'),112),getdate()) \r\n");
            sql.Append("       \t             - CASE WHEN Convert(nvarchar(5),Convert(DateTime,encrypteddata.value('(//PII/BirthDate)[1]', 'nvarchar(50)'),112),101) > Convert(nvarchar(5),getdate(),101) THEN 1 ELSE 0 END \r\n");
            sql.Append("       \t          ELSE null \r\n");
            sql.Append("               END as Age \r\n");

            sql.Append("            from ( \r\n");
            sql.Append("            select\r\n");
            // In the linked case IncidentID is the parent id from incidentlink. An outer condition
            // on IncidentID therefore matches the parent the caller passed, even though the rows
            // belong to child incidents.
            sql.Append(IsExternal ? "               i.IncidentID,\r\n" : "               l.ParentIncidentID as IncidentID,\r\n");
            sql.Append("               i.ExternalIncidentID,\r\n");
            sql.Append("               i.OrgTraxID,\r\n");
            sql.Append("               i.IsObsolete,\r\n");
            sql.Append("               ta.Description as Assignment, \r\n");
            sql.Append("               ta.TraxID as AssignmentTraxID, \r\n");
            sql.Append("               al.Name as Destination, \r\n");
            sql.Append("               o.Name as TransportName, \r\n");
            sql.Append("               e.IdentityCode as TransportUnit, \r\n");

            sql.Append("               mh.ActivityDate, \r\n");
            sql.Append("               tp.IdentityCode, \r\n");
            sql.Append("               it.TraxID, \r\n");
            sql.Append("               tp.FirstName, \r\n");
            sql.Append("               tp.LastName, \r\n");
            sql.Append("               mh.TriagePriorityCode, \r\n");
            sql.Append("               mh.TriagePriority, \r\n");
            sql.Append("               mt.TriageComplaintCode,\r\n");
            sql.Append("               cast(pii.encrypteddata as xml) as encrypteddata, \r\n");
            sql.Append("               ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY mh.activitydate desc ) \r\n");
            sql.Append("            from incidenttraxmedicalhistory mh \r\n");
            sql.Append("            inner join IncidentTrax it on mh.incidenttraxid = it.incidenttraxid \r\n");
            sql.Append("            inner join Incident i on it.incidentID = i.incidentID ");
            // The main Incident join carries no filter. In the linked case, the incidentlink join
            // added here restricts rows to children of the given parent; in the external case,
            // rows are narrowed only through the inner join to hv below.
            if (!IsExternal)
            {
                sql.Append("inner join incidentlink l on it.incidentid = l.incidentid and l.parentincidentid = ");
                sql.Append(incidentID);
            }
            sql.Append("inner join Trax t on it.traxid = t.traxid \r\n");
            sql.Append("            inner join TraxPerson tp on t.traxid = tp.traxid \r\n");
            sql.Append("            left outer join TraxPII pii on t.traxid = pii.traxid \r\n");
            // hv is an inner join, so the incident filter inside its subquery decides which
            // persons appear. The same filter is repeated in hl, mv and mt, which are left joins
            // and only supply columns.
            sql.Append("\t\t\tinner join (select it.traxid, h.*, ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY h.activitydate desc ) \r\n");
            sql.Append("                          from IncidentTraxHistory h\r\n");
            sql.Append("                          inner join IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID and h.ToIncidentAssignmentID is not null\r\n            ");
            if (IsExternal)
            {
                // int.MinValue selects the branch for incidents without an external incident. For
                // example, Fill(int.MinValue, 42, null) reads incidents with NULL
                // ExternalIncidentID and OrgTraxID 42.
                if (incidentID != int.MinValue)
                {
                    sql.Append("inner join incident i on it.incidentid = i.incidentid and i.externalincidentid = ");
                    sql.Append(incidentID);
                }
                else
                {
                    sql.Append("inner join incident i on it.incidentid = i.incidentid and i.externalincidentid is null and i.orgTraxID = ");
                    sql.Append(orgTraxID);
                }
            }

            // Only one of the blocks above and below adds a join, since IsExternal picks one
            // branch. The linked case repeats the incidentlink restriction inside each subquery.
            if (!IsExternal)
            {
                sql.Append("inner join incidentlink l on it.incidentid = l.incidentid and l.parentincidentid = ");
                sql.Append(incidentID);
            }


            sql.Append("            ) as hv on it.traxid = hv.traxid and hv.ROW_NUMBER = 1\r\n");
            sql.Append("            inner join IncidentAssignment ia on hv.toincidentassignmentid = ia.incidentassignmentid \r\n");
            sql.Append("            inner join TraxAssignment ta on ia.assignmenttraxid = ta.traxid \r\n");

            // hl is the newest history row per person with an assigned location, under the same
            // incident filter, and it supplies Destination.
            sql.Append("\t\t\tleft outer join (select it.traxid, h.*, ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY h.activitydate desc ) \r\n");
            sql.Append("                          from IncidentTraxHistory h\r\n");
            sql.Append("                          inner join IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID and h.AssignedLocationID is not null\r\n            ");
            if (IsExternal)
            {
                if (incidentID != int.MinValue)
                {
                    sql.Append("inner join incident i on it.incidentid = i.incidentid and i.externalincidentid = ");
                    sql.Append(incidentID);
                }
                else
                {
                    sql.Append("inner join incident i on it.incidentid = i.incidentid and i.externalincidentid is null and i.orgTraxID = ");
                    sql.Append(orgTraxID);
                }
            }

            if (!IsExternal)
            {
                sql.Append("inner join incidentlink l on it.incidentid = l.incidentid and l.parentincidentid = ");
                sql.Append(incidentID);
            }

            sql.Append("            ) as hl on it.traxid = hl.traxid and hl.ROW_NUMBER = 1\r\n");
            sql.Append("            left outer join Location al on hl.assignedlocationid = al.locationid \r\n");

            // mv is the newest medical-history row per person with transport equipment.
            // TransportUnit and TransportName come from it through the left joins that follow.
            sql.Append("\t\t\tleft outer join (select it.traxid, m.*, ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY m.activitydate desc ) \r\n");
            sql.Append("                          from IncidentTraxMedicalHistory m\r\n");
            sql.Append("                          inner join IncidentTrax it on m.IncidentTraxID = it.IncidentTraxID and m.transportequipmenttraxid is not null\r\n            ");
            if (IsExternal)
            {
                if (incidentID != int.MinValue)
                {
                    sql.Append("inner join incident i on it.incidentid = i.incidentid and i.externalincidentid = ");
                    sql.Append(incidentID);
                }
                else
                {
                    sql.Append("inner join incident i on it.incidentid = i.incidentid and i.externalincidentid is null and i.orgTraxID = ");
                    sql.Append(orgTraxID);
                }
            }

            if (!IsExternal)
            {
                sql.Append("inner join incidentlink l on it.incidentid = l.incidentid and l.parentincidentid = ");
                sql.Append(incidentID);
            }
            sql.Append(") as mv on it.traxid = mv.traxid and mv.ROW_NUMBER = 1\r\n");
            sql.Append("            left outer join TraxEquipment e on mv.transportequipmenttraxid = e.traxid \r\n");
            sql.Append("            left outer join TraxOrganization o on e.orgtraxid = o.traxid \r\n");

            sql.Append("\r\n");
            // mt is the newest medical-history row whose TriageComplaintCode is neither NULL nor
            // empty. TriageComplaintCode is therefore the last recorded complaint even when later
            // triage rows left it blank.
            sql.Append("\t\t\tleft outer join (select it.traxid, m.*, ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY m.activitydate desc ) \r\n");
            sql.Append("                          from IncidentTraxMedicalHistory m\r\n");
            sql.Append("                          inner join IncidentTrax it on m.IncidentTraxID = it.IncidentTraxID and m.TriageComplaintCode is not null and m.TriageComplaintCode != ''\r\n            ");
            if (IsExternal)
            {
                if (incidentID != int.MinValue)
                {
                    sql.Append("inner join incident i on it.incidentid = i.incidentid and i.externalincidentid = ");
                    sql.Append(incidentID);
                }
                else
                {
                    sql.Append("inner join incident i on it.incidentid = i.incidentid and i.externalincidentid is null and i.orgTraxID = ");
                    sql.Append(orgTraxID);
                }
            }

            if (!IsExternal)
            {
                sql.Append("inner join incidentlink l on it.incidentid = l.incidentid and l.parentincidentid = ");
                sql.Append(incidentID);
            }
            sql.Append(") as mt on it.traxid = mt.traxid and mt.ROW_NUMBER = 1\r\n");
            sql.Append("\r\n");
            // The query ends here without ORDER BY. Both callers append their own conditions and
            // Order By through SelectWhereText.
            sql.Append("            ) as v WHERE ROW_NUMBER = 1");

            this.SelectCommandText = sql.ToString();
        }//end CommandText


		/// <summary>
		/// Writes the query for one tracked person across the incidents they appear in. traxID
		/// filters each latest-history subquery, but the main medical history is not filtered, so
		/// other persons drop out only through the inner join to hv. The per-TraxID numbering keeps
		/// the newest row for that person, whatever incident it belongs to.
		/// </summary>
		private void CommandText(int traxID)
		{
            StringBuilder sql = new StringBuilder();
            sql.Append("select IncidentID,\r\n");
            sql.Append("               ExternalIncidentID,\r\n");
            sql.Append("               OrgTraxID,\r\n");
            sql.Append("               IsObsolete,\r\n");
            sql.Append("               TraxID,\r\n");
            sql.Append("               Destination, \r\n");
            sql.Append("               IdentityCode, \r\n");
            sql.Append("               FirstName, \r\n");
            sql.Append("               LastName, \r\n");
            sql.Append("               TransportName, \r\n");
            sql.Append("               TransportUnit, \r\n");
            sql.Append("               ActivityDate, \r\n");
            sql.Append("               TriagePriority, \r\n");
            sql.Append("               TriageComplaintCode,\r\n");
            sql.Append("               IncidentName,\r\n");
            sql.Append("               Assignment, \r\n");
            sql.Append("               AssignmentTraxID, \r\n");
            sql.Append("               encrypteddata.value('(//PII/Address/AddressLine1)[1]', 'nvarchar(50)') as Address1, \r\n");
            sql.Append("               encrypteddata.value('(//PII/Address/AddressLine2)[1]', 'nvarchar(50)') as Address2, \r\n");
            sql.Append("               encrypteddata.value('(//PII/Address/City)[1]', 'nvarchar(50)') as City, \r\n");
            sql.Append("               encrypteddata.value('(//PII/Address/StateTerritoryCode)[1]', 'nvarchar(50)') as State, \r\n");
            sql.Append("               encrypteddata.value('(//PII/Address/PostalCode)[1]', 'nvarchar(50)') as PostalCode, \r\n");
            sql.Append("               encrypteddata.value('(//PII/Address/CountryCode)[1]', 'nvarchar(50)') as CountryCode, \r\n");
            sql.Append("               CASE \r\n");
            sql.Append("       \t          WHEN encrypteddata.value('(//PII/BirthDate)[1]', 'nvarchar(50)') is not null THEN Convert(nvarchar(10),Convert(DateTime,encrypteddata.value('(//PII/BirthDate)[1]', 'nvarchar(50)'),112),101) \r\n");
            sql.Append("       \t          ELSE null \r\n");
            sql.Append("               END as BirthDate,\r\n");
            sql.Append("               CASE \r\n");
            sql.Append("       \t          WHEN encrypteddata.value('(//PII/BirthDate)[1]', 'nvarchar(50)') is not null THEN DATEDIFF(YY,Convert(DateTime,encrypteddata.value('(//PII/BirthDate)[1]', 'nvarchar(50)'),112),getdate()) \r\n");
            sql.Append("       \t             - CASE WHEN Convert(nvarchar(5),Convert(DateTime,encrypteddata.value('(//PII/BirthDate)[1]', 'nvarchar(50)'),112),101) > Convert(nvarchar(5),getdate(),101) THEN 1 ELSE 0 END \r\n");
            sql.Append("       \t          ELSE null \r\n");
            sql.Append("               END as Age \r\n");
            sql.Append("            from ( \r\n");
            sql.Append("            select\r\n");
            sql.Append("               i.IncidentID,\r\n");
            sql.Append("               i.ExternalIncidentID,\r\n");
            sql.Append("               i.OrgTraxID,\r\n");
            sql.Append("               i.IsObsolete,\r\n");
            // IncidentName is the Name of the incident that this incident's ExternalIncidentID
            // points to, found through the self-join ei.
            sql.Append("               ei.Name as IncidentName,\r\n");
            sql.Append("               ta.Description as Assignment, \r\n");
            sql.Append("               ta.TraxID as AssignmentTraxID, \r\n");
            sql.Append("               al.Name as Destination, \r\n");
            sql.Append("               o.Name as TransportName, \r\n");
            sql.Append("               e.IdentityCode as TransportUnit, \r\n");
            sql.Append("               mh.ActivityDate, \r\n");
            sql.Append("               tp.IdentityCode, \r\n");
            sql.Append("               it.TraxID, \r\n");
            sql.Append("               tp.FirstName, \r\n");
            sql.Append("               tp.LastName, \r\n");
            sql.Append("               mh.TriagePriority, \r\n");
            sql.Append("               mt.TriageComplaintCode,\r\n");
            sql.Append("               cast(pii.encrypteddata as xml) as encrypteddata, \r\n");
            sql.Append("               ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY mh.activitydate desc ) \r\n");
            sql.Append("            from incidenttraxmedicalhistory mh \r\n");
            sql.Append("            inner join IncidentTrax it on mh.incidenttraxid = it.incidenttraxid \r\n");
            sql.Append("            inner join Incident i on it.incidentID = i.incidentID \r\n");
            sql.Append("            inner join Trax t on it.traxid = t.traxid \r\n");
            sql.Append("            inner join TraxPerson tp on t.traxid = tp.traxid \r\n");
            // This is a left join, so incidents without an ExternalIncidentID still yield rows,
            // with IncidentName NULL.
            sql.Append("            left outer join Incident ei on i.ExternalIncidentID = ei.IncidentID\r\n");
            sql.Append("            left outer join TraxPII pii on t.traxid = pii.traxid \r\n");
            sql.Append("\t\t\tinner join (select it.traxid, h.*, ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY h.activitydate desc ) \r\n");
            sql.Append("                          from IncidentTraxHistory h\r\n");
            sql.Append("                          inner join IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID and h.ToIncidentAssignmentID is not null\r\n            ");
            // traxID is written as an integer literal; the same condition is repeated in hl, mv
            // and mt below.
            sql.Append(" and it.TraxID = ");
            sql.Append(traxID);
            sql.Append("            ) as hv on it.traxid = hv.traxid and hv.ROW_NUMBER = 1\r\n");
            sql.Append("            inner join IncidentAssignment ia on hv.toincidentassignmentid = ia.incidentassignmentid \r\n");
            sql.Append("            inner join TraxAssignment ta on ia.assignmenttraxid = ta.traxid \r\n");
            sql.Append("\t\t\tleft outer join (select it.traxid, h.*, ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY h.activitydate desc ) \r\n");
            sql.Append("                          from IncidentTraxHistory h\r\n");
            sql.Append("                          inner join IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID and h.AssignedLocationID is not null\r\n            ");
            sql.Append(" and it.TraxID = ");
            sql.Append(traxID);
            sql.Append("            ) as hl on it.traxid = hl.traxid and hl.ROW_NUMBER = 1\r\n");
            sql.Append("            left outer join Location al on hl.assignedlocationid = al.locationid \r\n");
            sql.Append("\t\t\tleft outer join (select it.traxid, m.*, ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY m.activitydate desc ) \r\n");
            sql.Append("                          from IncidentTraxMedicalHistory m\r\n");
            sql.Append("                          inner join IncidentTrax it on m.IncidentTraxID = it.IncidentTraxID and m.transportequipmenttraxid is not null\r\n            ");
            sql.Append(" and it.TraxID = ");
            sql.Append(traxID);
            sql.Append(") as mv on it.traxid = mv.traxid and mv.ROW_NUMBER = 1\r\n");
            sql.Append("            left outer join TraxEquipment e on mv.transportequipmenttraxid = e.traxid \r\n");
            sql.Append("            left outer join TraxOrganization o on e.orgtraxid = o.traxid \r\n");
            sql.Append("\r\n");
            sql.Append("\t\t\tleft outer join (select it.traxid, m.*, ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY m.activitydate desc ) \r\n");
            sql.Append("                          from IncidentTraxMedicalHistory m\r\n");
            sql.Append("                          inner join IncidentTrax it on m.IncidentTraxID = it.IncidentTraxID and m.TriageComplaintCode is not null and m.TriageComplaintCode != ''\r\n            ");
            sql.Append(" and it.TraxID = ");
            sql.Append(traxID);
            sql.Append(") as mt on it.traxid = mt.traxid and mt.ROW_NUMBER = 1\r\n");
            sql.Append("\r\n");
            // No ORDER BY is added here. Since the numbering runs over all joined rows per TraxID
            // and hv allows only this traxID, ROW_NUMBER = 1 leaves at most one row.
            sql.Append("            ) as v WHERE ROW_NUMBER = 1");
            this.SelectCommandText = sql.ToString();

        }//end CommandText

        /// <summary>
        /// Writes the query behind the search Fill. It covers every listed person in incidents with
        /// inprogress = 1 and has no incident or person filter of its own, so the caller's where
        /// text does all the narrowing. It adds driver-license, social security number and mother's
        /// maiden name columns read from the PII XML.
        /// </summary>
        private void CommandText()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select IncidentID,\r\n");
            sql.Append("               ExternalIncidentID,\r\n");
            sql.Append("               OrgTraxID,\r\n");
            sql.Append("               IsObsolete,\r\n");
            sql.Append("               TraxID,\r\n");
            sql.Append("               Destination, \r\n");
            sql.Append("               IdentityCode, \r\n");
            sql.Append("               FirstName, \r\n");
            sql.Append("               LastName, \r\n");
            sql.Append("               TransportName, \r\n");
            sql.Append("               TransportUnit, \r\n");
            sql.Append("               ActivityDate, \r\n");
            sql.Append("               TriagePriority, \r\n");
            sql.Append("               TriageComplaintCode,\r\n");
            sql.Append("               IncidentName,\r\n");
            sql.Append("               Assignment,\r\n");
            sql.Append("               AssignmentTraxID,\r\n");
            sql.Append("               encrypteddata.value('(//PII/Address/AddressLine1)[1]', 'nvarchar(50)') as Address1, \r\n");
            sql.Append("               encrypteddata.value('(//PII/Address/AddressLine2)[1]', 'nvarchar(50)') as Address2, \r\n");
            sql.Append("               encrypteddata.value('(//PII/Address/City)[1]', 'nvarchar(50)') as City, \r\n");
            sql.Append("               encrypteddata.value('(//PII/Address/StateTerritoryCode)[1]', 'nvarchar(50)') as State, \r\n");
            sql.Append("               encrypteddata.value('(//PII/Address/PostalCode)[1]', 'nvarchar(50)') as PostalCode, \r\n");
            sql.Append("               encrypteddata.value('(//PII/Address/CountryCode)[1]', 'nvarchar(50)') as CountryCode,\r\n");
            // These extra PII columns are output only. The search conditions repeat the .value
            // expressions because the outer WHERE cannot use aliases defined in the same select
            // list.
            sql.Append("               encrypteddata.value('(//PII/DriverLicense/Number)[1]', 'nvarchar(50)') as DriverLicenseNumber,\r\n");
            sql.Append("               encrypteddata.value('(//PII/DriverLicense/StateCode)[1]', 'nvarchar(50)') as DLStateCode,\r\n");
            sql.Append("               encrypteddata.value('(//PII/SocialSecurityNumber)[1]', 'nvarchar(50)') as SocialSecurityNumber,\r\n");
            sql.Append("               encrypteddata.value('(//PII/MothersMaidenName)[1]', 'nvarchar(50)') as MothersMaidenName,\r\n");
            sql.Append("               CASE \r\n");
            sql.Append("       \t          WHEN encrypteddata.value('(//PII/BirthDate)[1]', 'nvarchar(50)') is not null THEN Convert(nvarchar(10),Convert(DateTime,encrypteddata.value('(//PII/BirthDate)[1]', 'nvarchar(50)'),112),101) \r\n");
            sql.Append("       \t          ELSE null \r\n");
            sql.Append("               END as BirthDate,\r\n");
            sql.Append("               CASE \r\n");
            sql.Append("       \t          WHEN encrypteddata.value('(//PII/BirthDate)[1]', 'nvarchar(50)') is not null THEN DATEDIFF(YY,Convert(DateTime,encrypteddata.value('(//PII/BirthDate)[1]', 'nvarchar(50)'),112),getdate()) \r\n");
            sql.Append("       \t             - CASE WHEN Convert(nvarchar(5),Convert(DateTime,encrypteddata.value('(//PII/BirthDate)[1]', 'nvarchar(50)'),112),101) > Convert(nvarchar(5),getdate(),101) THEN 1 ELSE 0 END \r\n");
            sql.Append("       \t          ELSE null \r\n");
            sql.Append("               END as Age \r\n");
            sql.Append("            from ( \r\n");
            sql.Append("            select\r\n");
            sql.Append("               i.IncidentID,\r\n");
            sql.Append("               i.ExternalIncidentID,\r\n");
            sql.Append("               i.OrgTraxID,\r\n");
            sql.Append("               i.IsObsolete,\r\n");
            sql.Append("               ei.Name as IncidentName,\r\n");
            sql.Append("               ta.Description as Assignment, \r\n");
            sql.Append("               ta.TraxID as AssignmentTraxID,\r\n");
            sql.Append("               al.Name as Destination, \r\n");
            sql.Append("               o.Name as TransportName, \r\n");
            sql.Append("               e.IdentityCode as TransportUnit, \r\n");
            sql.Append("               mh.ActivityDate, \r\n");
            sql.Append("               tp.IdentityCode, \r\n");
            sql.Append("               it.TraxID, \r\n");
            sql.Append("               tp.FirstName, \r\n");
            sql.Append("               tp.LastName, \r\n");
            sql.Append("               mh.TriagePriority, \r\n");
            sql.Append("               mt.TriageComplaintCode,\r\n");
            sql.Append("               cast(pii.encrypteddata as xml) as encrypteddata, \r\n");
            sql.Append("               ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY mh.activitydate desc ) \r\n");
            sql.Append("            from incidenttraxmedicalhistory mh \r\n");
            sql.Append("            inner join IncidentTrax it on mh.incidenttraxid = it.incidenttraxid \r\n");
            // The inprogress = 1 condition on the Incident join is the only incident restriction
            // in this query.
            sql.Append("            inner join Incident i on it.incidentID = i.incidentID AND i.inprogress = 1\r\n");
            sql.Append("            inner join Trax t on it.traxid = t.traxid \r\n");
            sql.Append("            inner join TraxPerson tp on t.traxid = tp.traxid \r\n");
            sql.Append("            left outer join Incident ei on i.ExternalIncidentID = ei.IncidentID\r\n");
            sql.Append("            left outer join TraxPII pii on t.traxid = pii.traxid \r\n");
            // hv, hl, mv and mt carry no filter here, so they number history rows for every
            // person. Only the joins on traxid tie them to the listed rows.
            sql.Append("\t\t\tinner join (select it.traxid, h.*, ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY h.activitydate desc ) \r\n");
            sql.Append("                          from IncidentTraxHistory h\r\n");
            sql.Append("                          inner join IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID and h.ToIncidentAssignmentID is not null\r\n            ");
            sql.Append("            ) as hv on it.traxid = hv.traxid and hv.ROW_NUMBER = 1\r\n");
            sql.Append("            inner join IncidentAssignment ia on hv.toincidentassignmentid = ia.incidentassignmentid \r\n");
            sql.Append("            inner join TraxAssignment ta on ia.assignmenttraxid = ta.traxid \r\n");
            sql.Append("\t\t\tleft outer join (select it.traxid, h.*, ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY h.activitydate desc ) \r\n");
            sql.Append("                          from IncidentTraxHistory h\r\n");
            sql.Append("                          inner join IncidentTrax it on h.IncidentTraxID = it.IncidentTraxID and h.AssignedLocationID is not null\r\n            ");
            sql.Append("            ) as hl on it.traxid = hl.traxid and hl.ROW_NUMBER = 1\r\n");
            sql.Append("            left outer join Location al on hl.assignedlocationid = al.locationid \r\n");
            sql.Append("\t\t\tleft outer join (select it.traxid, m.*, ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY m.activitydate desc ) \r\n");
            sql.Append("                          from IncidentTraxMedicalHistory m\r\n");
            sql.Append("                          inner join IncidentTrax it on m.IncidentTraxID = it.IncidentTraxID and m.transportequipmenttraxid is not null\r\n            ");
            sql.Append(") as mv on it.traxid = mv.traxid and mv.ROW_NUMBER = 1\r\n");
            sql.Append("            left outer join TraxEquipment e on mv.transportequipmenttraxid = e.traxid \r\n");
            sql.Append("            left outer join TraxOrganization o on e.orgtraxid = o.traxid \r\n");
            sql.Append("\r\n");
            sql.Append("\t\t\tleft outer join (select it.traxid, m.*, ROW_NUMBER = ROW_NUMBER() OVER ( PARTITION BY it.traxid ORDER BY m.activitydate desc ) \r\n");
            sql.Append("                          from IncidentTraxMedicalHistory m\r\n");
            sql.Append("                          inner join IncidentTrax it on m.IncidentTraxID = it.IncidentTraxID and m.TriageComplaintCode is not null and m.TriageComplaintCode != ''\r\n            ");
            sql.Append(") as mt on it.traxid = mt.traxid and mt.ROW_NUMBER = 1\r\n");
            sql.Append("\r\n");
            sql.Append("            ) as v WHERE ROW_NUMBER = 1");
            this.SelectCommandText = sql.ToString();

        }//end CommandText

        #endregion //end private stuff...

        #region public stuff...

		/// <summary>
		/// Lists patients of incidents linked under parent incidentID, using the linked branch of
		/// CommandText; int.MinValue fills the orgTraxID argument, which that branch never reads.
		/// Rows are ordered by orderBy when it is accepted, then by newest ActivityDate.
		/// </summary>
		public void Fill (int incidentID, string orderBy)
		{
			this.CommandText(false, incidentID, int.MinValue);

            //Add incident id to select parameter
            Parameter parIncident = new Parameter(
                "IncidentID",
                Parameter.DataType.Int32,
                incidentID,
                "@IncidentID",
                Parameter.Operator.EQ);
            // Registers the @IncidentID value with the view. Its Clause, appended below, is the
            // condition on IncidentID, which in this query is the parent id taken from
            // incidentlink.
            this.AddSelectParameter(parIncident);
            
            //Build select where string
            System.Text.StringBuilder textEmpl = new System.Text.StringBuilder();
            // The where text begins with AND because the command text already ends in WHERE
            // ROW_NUMBER = 1.
            textEmpl.Append(" AND ");
            textEmpl.Append(parIncident.Clause);

            textEmpl.Append(" Order By ");
            // orderBy is used only when it is non-empty, not exactly 'ActivityDate' and accepted
            // by IsSafeOrderBy. The 'ActivityDate' case is skipped because ActivityDate desc is
            // appended anyway, and SQL Server rejects a column listed twice in ORDER BY. Example:
            // 'LastName, FirstName' gives ' Order By LastName, FirstName, ActivityDate desc'; a
            // null or rejected value gives ' Order By ActivityDate desc'.
            if (!string.IsNullOrEmpty(orderBy) && orderBy != "ActivityDate" && IsSafeOrderBy(orderBy))
            {
                textEmpl.Append(orderBy); textEmpl.Append(", ");
            }
            textEmpl.Append("ActivityDate desc");
            this.SelectWhereText = textEmpl.ToString();
            // Runs the inherited Fill with the command text, parameter and where text set above,
            // in that order.
            this.Fill();
		}//end Fill

        /// <summary>
        /// Searches in-progress incidents for persons matching every non-empty argument. Each value
        /// is passed through DataUtility.SqlString and written into the where text as a condition
        /// joined with AND. Null or empty arguments add nothing, so with all of them empty the list
        /// is limited only by the query itself, newest activity first.
        /// </summary>
        public void Fill(string IDCode, string DLID, string DLST, string SSN, string MothersMaidenName, string FirstName, string LastName)
        {
            // The search query is written first, because the where text built below relies on its
            // columns and its closing WHERE ROW_NUMBER = 1.
            CommandText();

            StringBuilder sWhere = new StringBuilder();
            if (!string.IsNullOrEmpty(IDCode))
            {
                // IdentityCode, FirstName and LastName are plain columns of v and are compared
                // directly.
                sWhere.Append(string.Format(" AND IdentityCode = {0}", DataUtility.SqlString(IDCode)));
            }
            if (!string.IsNullOrEmpty(DLID))
            {
                // The PII fields are matched by repeating the .value expression on encrypteddata,
                // since the aliases from the select list cannot be used in WHERE.
                sWhere.Append(string.Format(" AND encrypteddata.value('(//PII/DriverLicense/Number)[1]', 'nvarchar(50)') = {0}", DataUtility.SqlString(DLID)));
            }
            if (!string.IsNullOrEmpty(DLST))
            {
                sWhere.Append(string.Format(" AND encrypteddata.value('(//PII/DriverLicense/StateCode)[1]', 'nvarchar(50)') = {0}", DataUtility.SqlString(DLST)));
            }
            if (!string.IsNullOrEmpty(SSN))
            {
                sWhere.Append(string.Format(" AND encrypteddata.value('(//PII/SocialSecurityNumber)[1]', 'nvarchar(50)') = {0}", DataUtility.SqlString(SSN)));
            }
            if (!string.IsNullOrEmpty(MothersMaidenName))
            {
                sWhere.Append(string.Format(" AND encrypteddata.value('(//PII/MothersMaidenName)[1]', 'nvarchar(50)') = {0}", DataUtility.SqlString(MothersMaidenName)));
            }
            if (!string.IsNullOrEmpty(FirstName))
            {
                sWhere.Append(string.Format(" AND FirstName = {0}", DataUtility.SqlString(FirstName)));
            }
            if (!string.IsNullOrEmpty(LastName))
            {
                sWhere.Append(string.Format(" AND LastName = {0}", DataUtility.SqlString(LastName)));
            }
            // Order By ActivityDate desc closes the where text, so any new condition has to be
            // added before this line.
            sWhere.Append(" Order By ActivityDate desc");
            this.SelectWhereText = sWhere.ToString();

            this.Fill();

        }//end Fill

        /// <summary>
        /// Lists patients of the incident whose ExternalIncidentID is incidentID or, with
        /// incidentID int.MinValue, of orgTraxID's incidents that have none. Rows are further
        /// limited by the IsObsolete parameter and sorted like the linked overload.
        /// </summary>
        public void Fill(int incidentID, int orgTraxID, string orderBy)
        {
            this.CommandText(true, incidentID, orgTraxID);

            // The parameter is built from the IsObsolete column and false; its Clause is what this
            // overload adds as the extra condition in the where text.
            Parameter parIncident = new Parameter(
                IncidentTable.IsObsoleteCol,
                false);
            this.AddSelectParameter(parIncident);

            //Build select where string
            System.Text.StringBuilder textEmpl = new System.Text.StringBuilder();
            textEmpl.Append(" AND ");
            textEmpl.Append(parIncident.Clause);

            textEmpl.Append(" Order By ");
            // Same orderBy rule as the linked overload: an accepted list goes before ActivityDate
            // desc, and anything else leaves only ActivityDate desc.
            if (!string.IsNullOrEmpty(orderBy) && orderBy != "ActivityDate" && IsSafeOrderBy(orderBy))
            {
                textEmpl.Append(orderBy); textEmpl.Append(", ");
            }
            textEmpl.Append("ActivityDate desc");
            this.SelectWhereText = textEmpl.ToString();
            this.Fill();
        }//end Fill


		/// <summary>
		/// Loads the latest row for one person across incidents. This overload sets only the
		/// command text before the inherited Fill.
		/// </summary>
		public void Fill (int traxID)
		{
			this.CommandText(traxID);
			this.Fill();
		}//end Fill

        /// <summary>
        /// Loads the patients of one incident, ordered by assignment and triage rank. The
        /// two-argument CommandText filters on incidentID itself and carries its own ORDER BY, and
        /// only the command text is set before the inherited Fill.
        /// </summary>
        public void FillIncident (int incidentID)
        {
            this.CommandText(false, incidentID);
            this.Fill();
        }//end Fill

        #endregion //end public stuff...

    }//end class
}//end namespace
