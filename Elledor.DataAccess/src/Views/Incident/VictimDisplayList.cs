/*
 * Builds a list of people with their incidenttraxmedicalhistory entries, triage priority and
 * assignment, for one incident and one organization. Fill settles the ORDER BY text, registers the
 * incident and organization parameters, assembles a join query around their clauses and runs the
 * base Fill. The enumerator then turns each DataRow into a read-only VictimDisplayListRecord.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
	public sealed class VictimDisplayListRecord
	{
		private readonly DateTime? activityDate;
		private readonly string assignmentName;
		private readonly string identityCode;
		private readonly string priority;
		private readonly string priorityCode;
		private readonly string rowStatus;
		private readonly int? traxId;

		/// <summary>
		/// Each value is read with an as cast, so a DBNull column, or one of another type, yields
		/// null instead of throwing. A column name missing from the row's table still throws.
		/// </summary>
		internal VictimDisplayListRecord(DataRow row)
		{
			this.activityDate = (row[IncidentTraxMedicalHistory.C_ACTIVITYDATE] as DateTime?);
			this.assignmentName = (row["Assignment"] as string);
			this.identityCode = (row[TraxPerson.C_IDENTITYCODE] as string);
			this.priority = (row["TriagePriority"] as string);
			this.priorityCode = (row[ExternalReference.C_CODE] as string);
			this.rowStatus = (row[IncidentTraxMedicalHistory.C_ROWSTATUS] as string);
			this.traxId = (row[TraxPerson.C_TRAXID] as int?);
		}

		public DateTime? ActivityDate
		{
			get { return this.activityDate; }
		}
		public string AssignmentName
		{
			get { return this.assignmentName; }
		}
		public string IdentityCode
		{
			get { return this.identityCode; }
		}
		public string Priority
		{
			get { return this.priority; }
		}
		public string PriorityCode
		{
			get { return this.priorityCode; }
		}
		public string RowStatus
		{
			get { return this.rowStatus; }
		}
		public int? TraxID
		{
			get { return this.traxId; }
		}
	}
	
	public class VictimDisplayList : View, IEnumerable<VictimDisplayListRecord>
	{
		public VictimDisplayList() : base("Incident", "VictimDisplay")
		{
		}

		public void Fill(int incidentID, int orgID, string orderby)
		{
			string _OrderBy = string.Empty;

			// A caller-supplied order is used only if it is non-empty and every character passes
			// IsSafeOrderBy. Otherwise rows sort by identity code, then by newest activity date
			// first.
			if(!string.IsNullOrEmpty(orderby) && IsSafeOrderBy(orderby)) _OrderBy = orderby;
			else _OrderBy = ("tp.identitycode, mh.activitydate desc");

			// The last argument matches the it and er aliases used in the query below.
			Parameter incident = new Parameter(IncidentTraxTable.IncidentIDCol, incidentID, Parameter.Operator.EQ, "it");
			Parameter org = new Parameter(ExternalReferenceTable.OrgTraxIDCol, orgID, Parameter.Operator.EQ, "er");
			AddSelectParameter(incident);
			AddSelectParameter(org);

			StringBuilder ssql = new StringBuilder();

			ssql.Append("select tp.TraxID, tp.identitycode, er.description as TriagePriority, er.code, ta.description as Assignment, ");
			ssql.Append(" mh.activitydate, l.name as Destination, org.name as EquipmentOrg, te.description as Equipment, mh.rowstatus ");
			ssql.Append(" from incidenttraxmedicalhistory mh  ");
			// The incident and organization clauses sit in inner-join ON conditions rather than a
			// WHERE; for inner joins this removes the same rows.
			ssql.Append(" inner join incidenttrax it on mh.incidenttraxid = it.incidenttraxid and ");
			ssql.Append(incident.Clause);
			ssql.Append(" inner join incidentassignment ia on it.incidentassignmentid = ia.incidentassignmentid ");
			ssql.Append(" inner join traxassignment ta on ia.assignmenttraxid = ta.traxid ");
			ssql.Append(" inner join traxperson tp on tp.traxid = it.traxid ");
			ssql.Append(" inner join trax t on t.traxid = tp.traxid and t.referencetraxtypeid = 5 ");
			ssql.Append(" left outer join location l on it.locationid = l.locationid ");
			ssql.Append(" left outer join traxequipment te on mh.transportequipmenttraxid = te.traxid  ");
			ssql.Append(" left outer join traxorganization org on org.traxid = te.orgtraxid ");
			ssql.Append(" inner join externalreference er on er.code = mh.triageprioritycode and referencecategoryid = 13 and ");
			ssql.Append(org.Clause);
			ssql.Append(" order by ");
			ssql.Append(_OrderBy);

			SelectCommandText = ssql.ToString();
			
			Fill();
		}

		/// <summary>
		/// Accepts only letters, digits, underscore, dot, comma, space and square brackets. For
		/// example, "tp.identitycode desc" passes, while "name;x" fails on ';' and falls back to
		/// the default order.
		/// </summary>
		private static bool IsSafeOrderBy(string orderby)
		{
			foreach(char c in orderby)
			{
				if(!(char.IsLetterOrDigit(c) || c == '_' || c == '.' || c == ',' || c == ' ' || c == '[' || c == ']'))
					return false;
			}
			return true;
		}

		/// <summary>
		/// Records are not cached; each enumeration wraps the DataTable's current rows afresh.
		/// </summary>
		IEnumerator<VictimDisplayListRecord> IEnumerable<VictimDisplayListRecord>.GetEnumerator()
		{
			foreach(DataRow row in this.DataTable.Rows)
				yield return new VictimDisplayListRecord(row);
		}
	}
}
