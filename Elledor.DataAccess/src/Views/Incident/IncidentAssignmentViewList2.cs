/*
 * Exposes incident assignments as a read-only list view built from one SQL join across
 * IncidentAssignment, Incident, Trax, TraxAssignment, TraxTeam, TraxOrganization and two Reference
 * lookups. The constructor registers each view column with the base view: its name, the source
 * table and column it comes from, and a filter kind. PostConstructor runs after all of that.
 * FillByIncidentID loads one incident's assignments. Fill(field, userID, startsWith) reuses the
 * same FROM clause to fetch the distinct values of a single column. Each loaded DataRow is handed
 * out wrapped in an IncidentAssignmentViewList2Row.
 */
namespace Elledor.DataAccess.Views.Incident
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	using Elledor.DataAccess.Common;
	using Elledor.DataAccess.Interface;
	using Elledor.DataAccess.Model.Incident;

	public class IncidentAssignmentViewList2 : IViewBaseClass , IViewList
	{
		/// <summary>
		/// Builds a new read-only wrapper on every get, and the wrapper creates row objects only
		/// when they are indexed; writing through it is rejected.
		/// </summary>
		public IList<IncidentAssignmentViewList2Row> Rows {
			get { return new TypedReadOnlyTableWrapper(this); }
		}

		public IncidentAssignmentViewList2Row this[int index] {
			get {
				// Checks the bounds here, so an index below 0 or at or past the row count throws
				// ArgumentOutOfRangeException; every access wraps the same DataRow in a new row
				// object.
				if (0 <= index && index < DataTable.Rows.Count)
					return new IncidentAssignmentViewList2Row(this, DataTable.Rows[index]);
				else
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Registers the columns, then the source fields, then the filters, so that all of them are
		/// in place before PostConstructor runs at the end.
		/// </summary>
		public IncidentAssignmentViewList2() : base("Incident", "IncidentAssignmentViewList2", IncidentAssignmentViewList2Row.C_IncidentOrgTraxID, "IncidentAssignmentViewList2Row") {
			// Identity.
			IdentityColumn = IncidentAssignmentViewList2Row.C_IncidentAssignmentID;

			// Fields.
			TableFields = new Dictionary<string, string>();
			// Each key is one of the row class's C_ constants, and AddRow takes its values in this
			// same column order.
			TableFields.Add(IncidentAssignmentViewList2Row.C_IncidentAssignmentID, "IncidentAssignmentID");
			TableFields.Add(IncidentAssignmentViewList2Row.C_ParentID, "ParentID");
			TableFields.Add(IncidentAssignmentViewList2Row.C_IncidentID, "IncidentID");
			TableFields.Add(IncidentAssignmentViewList2Row.C_IncidentOrgTraxID, "IncidentOrgTraxID");
			TableFields.Add(IncidentAssignmentViewList2Row.C_TraxID, "TraxID");
			TableFields.Add(IncidentAssignmentViewList2Row.C_ReferenceTraxTypeID, "ReferenceTraxTypeID");
			TableFields.Add(IncidentAssignmentViewList2Row.C_AssignmentIdentityCode, "AssignmentIdentityCode");
			TableFields.Add(IncidentAssignmentViewList2Row.C_AssignmentLevel, "AssignmentLevel");
			TableFields.Add(IncidentAssignmentViewList2Row.C_AssignmentDescription, "AssignmentDescription");
			TableFields.Add(IncidentAssignmentViewList2Row.C_TeamIdentityCode, "TeamIdentityCode");
			TableFields.Add(IncidentAssignmentViewList2Row.C_TeamName, "TeamName");
			TableFields.Add(IncidentAssignmentViewList2Row.C_NIMSType, "NIMSType");
			TableFields.Add(IncidentAssignmentViewList2Row.C_Designation, "Designation");
			TableFields.Add(IncidentAssignmentViewList2Row.C_SubKind, "SubKind");
			TableFields.Add(IncidentAssignmentViewList2Row.C_TeamLevel, "TeamLevel");
			TableFields.Add(IncidentAssignmentViewList2Row.C_TeamOrgTraxID, "TeamOrgTraxID");
			TableFields.Add(IncidentAssignmentViewList2Row.C_TeamOrgStateTerritoryCode, "TeamOrgStateTerritoryCode");
			TableFields.Add(IncidentAssignmentViewList2Row.C_TeamOrgTypeCode, "TeamOrgTypeCode");
			TableFields.Add(IncidentAssignmentViewList2Row.C_TeamOrgIdentityCode, "TeamOrgIdentityCode");
			TableFields.Add(IncidentAssignmentViewList2Row.C_TeamOrgName, "TeamOrgName");
			TableFields.Add(IncidentAssignmentViewList2Row.C_Identity, "Identity");
			TableFields.Add(IncidentAssignmentViewList2Row.C_ROWID, "ROWID");
			TableFields.Add(IncidentAssignmentViewList2Row.C_ROWCREATED, "ROWCREATED");
			TableFields.Add(IncidentAssignmentViewList2Row.C_ROWVERSION, "ROWVERSION");
			TableFields.Add(IncidentAssignmentViewList2Row.C_ROWSTATUS, "ROWSTATUS");
			DefaultColumns.Add(IncidentAssignmentViewList2Row.C_IncidentAssignmentID);
			DefaultColumns.Add(IncidentAssignmentViewList2Row.C_ParentID);
			DefaultColumns.Add(IncidentAssignmentViewList2Row.C_IncidentID);
			DefaultColumns.Add(IncidentAssignmentViewList2Row.C_TraxID);
			DefaultColumns.Add(IncidentAssignmentViewList2Row.C_Identity);

			// FieldNames.
			TableFieldNamesAdd("IncidentAssignment", IncidentAssignmentTable.IncidentAssignmentIDCol, IncidentAssignmentViewList2Row.C_IncidentAssignmentID);
			// Each call ties a view column to the table and column it is selected from. The table
			// names match the tables joined in BuildFromSelectionString. Fill(string, int, string)
			// reads these entries back through TableFieldNames to build a Table.Column reference.
			TableFieldNamesAdd("IncidentAssignment", IncidentAssignmentTable.ParentIDCol, IncidentAssignmentViewList2Row.C_ParentID);
			TableFieldNamesAdd("IncidentAssignment", IncidentAssignmentTable.IncidentIDCol, IncidentAssignmentViewList2Row.C_IncidentID);
			TableFieldNamesAdd("Incident", IncidentTable.OrgTraxIDCol, IncidentAssignmentViewList2Row.C_IncidentOrgTraxID);
			// TraxID comes from the Trax row, which the FROM clause joins on
			// IncidentAssignment.AssignmentTraxID.
			TableFieldNamesAdd("Trax", TraxTable.TraxIDCol, IncidentAssignmentViewList2Row.C_TraxID);
			TableFieldNamesAdd("Trax", TraxTable.ReferenceTraxTypeIDCol, IncidentAssignmentViewList2Row.C_ReferenceTraxTypeID);
			TableFieldNamesAdd("TraxAssignment", TraxAssignmentTable.IdentityCodeCol, IncidentAssignmentViewList2Row.C_AssignmentIdentityCode);
			TableFieldNamesAdd("TraxAssignment", TraxAssignmentTable.LevelCol, IncidentAssignmentViewList2Row.C_AssignmentLevel);
			TableFieldNamesAdd("TraxAssignment", TraxAssignmentTable.DescriptionCol, IncidentAssignmentViewList2Row.C_AssignmentDescription);
			TableFieldNamesAdd("TraxTeam", TraxTeamTable.IdentityCodeCol, IncidentAssignmentViewList2Row.C_TeamIdentityCode);
			TableFieldNamesAdd("TraxTeam", TraxTeamTable.NameCol, IncidentAssignmentViewList2Row.C_TeamName);
			TableFieldNamesAdd("TraxTeam", TraxTeamTable.NIMSTypeCol, IncidentAssignmentViewList2Row.C_NIMSType);
			TableFieldNamesAdd("TraxTeam", TraxTeamTable.DesignationCol, IncidentAssignmentViewList2Row.C_Designation);
			TableFieldNamesAdd("TraxTeam", TraxTeamTable.SubKindCol, IncidentAssignmentViewList2Row.C_SubKind);
			TableFieldNamesAdd("TraxTeam", TraxTeamTable.LevelCol, IncidentAssignmentViewList2Row.C_TeamLevel);
			TableFieldNamesAdd("TraxTeam", TraxTeamTable.OrgTraxIDCol, IncidentAssignmentViewList2Row.C_TeamOrgTraxID);
			// The TeamOrg columns come through the left joins via TraxTeam.OrgTraxID, so they are
			// NULL when an assignment has no team or organization.
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.StateTerritoryCodeCol, IncidentAssignmentViewList2Row.C_TeamOrgStateTerritoryCode);
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.TypeCodeCol, IncidentAssignmentViewList2Row.C_TeamOrgTypeCode);
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.IdentityCodeCol, IncidentAssignmentViewList2Row.C_TeamOrgIdentityCode);
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.NameCol, IncidentAssignmentViewList2Row.C_TeamOrgName);
			// Identity is not tied to a real source column; its SQL is produced by
			// CustomSelection.
			TableFieldNamesAdd("", TraxOrganizationTable.NameCol, IncidentAssignmentViewList2Row.C_Identity);
			TableFieldNamesAdd("IncidentAssignment", IncidentAssignmentTable.RowIDCol, IncidentAssignmentViewList2Row.C_ROWID);
			TableFieldNamesAdd("IncidentAssignment", IncidentAssignmentTable.RowCreatedCol, IncidentAssignmentViewList2Row.C_ROWCREATED);
			TableFieldNamesAdd("IncidentAssignment", IncidentAssignmentTable.RowVersionCol, IncidentAssignmentViewList2Row.C_ROWVERSION);
			TableFieldNamesAdd("IncidentAssignment", IncidentAssignmentTable.RowStatusCol, IncidentAssignmentViewList2Row.C_ROWSTATUS);

			// Filters.
			AddFilterNumber(IncidentAssignmentViewList2Row.C_IncidentAssignmentID, "0");
			// Only columns registered here can get the starts-with WHERE clause in Fill(string,
			// int, string), and only when their filter's operations include STARTWITH.
			AddFilterNumber(IncidentAssignmentViewList2Row.C_ParentID, "0");
			AddFilterNumber(IncidentAssignmentViewList2Row.C_IncidentID, "0");
			AddFilterNumber(IncidentAssignmentViewList2Row.C_IncidentOrgTraxID, "0");
			AddFilterNumber(IncidentAssignmentViewList2Row.C_TraxID, "0");
			AddFilterNumber(IncidentAssignmentViewList2Row.C_ReferenceTraxTypeID, "0");
			AddFilterLikeIn(IncidentAssignmentViewList2Row.C_AssignmentIdentityCode, "");
			AddFilterNumber(IncidentAssignmentViewList2Row.C_AssignmentLevel, "0");
			AddFilterLikeIn(IncidentAssignmentViewList2Row.C_AssignmentDescription, "");
			AddFilterLikeIn(IncidentAssignmentViewList2Row.C_TeamIdentityCode, "");
			AddFilterLikeIn(IncidentAssignmentViewList2Row.C_TeamName, "");
			AddFilterNumber(IncidentAssignmentViewList2Row.C_NIMSType, "0");
			AddFilterLikeIn(IncidentAssignmentViewList2Row.C_Designation, "");
			AddFilterLikeIn(IncidentAssignmentViewList2Row.C_SubKind, "");
			AddFilterNumber(IncidentAssignmentViewList2Row.C_TeamLevel, "0");
			AddFilterNumber(IncidentAssignmentViewList2Row.C_TeamOrgTraxID, "0");
			AddFilterLikeIn(IncidentAssignmentViewList2Row.C_TeamOrgStateTerritoryCode, "");
			AddFilterLikeIn(IncidentAssignmentViewList2Row.C_TeamOrgTypeCode, "");
			AddFilterLikeIn(IncidentAssignmentViewList2Row.C_TeamOrgIdentityCode, "");
			AddFilterLikeIn(IncidentAssignmentViewList2Row.C_TeamOrgName, "");
			AddFilterLikeIn(IncidentAssignmentViewList2Row.C_Identity, "");
			PostConstructor();
		}

		/// <summary>
		/// The values are positional: DataTable.Rows.Add(object[]) assigns them to columns by
		/// index, so the array order has to match the DataTable's column order.
		/// </summary>
		public IncidentAssignmentViewList2Row AddRow(int _IncidentAssignmentID, int _ParentID, int _IncidentID, int _IncidentOrgTraxID, int _TraxID, int _ReferenceTraxTypeID, string _AssignmentIdentityCode, int _AssignmentLevel, string _AssignmentDescription, string _TeamIdentityCode, string _TeamName, int _NIMSType, string _Designation, string _SubKind, int _TeamLevel, int _TeamOrgTraxID, string _TeamOrgStateTerritoryCode, string _TeamOrgTypeCode, string _TeamOrgIdentityCode, string _TeamOrgName, string _Identity, Guid _RowID, DateTime _RowCreated, DateTime _RowVersion, string _RowStatus) {
			object[] _r = new object[]{_IncidentAssignmentID,_ParentID,_IncidentID,_IncidentOrgTraxID,_TraxID,_ReferenceTraxTypeID,_AssignmentIdentityCode,_AssignmentLevel,_AssignmentDescription,_TeamIdentityCode,_TeamName,_NIMSType,_Designation,_SubKind,_TeamLevel,_TeamOrgTraxID,_TeamOrgStateTerritoryCode,_TeamOrgTypeCode,_TeamOrgIdentityCode,_TeamOrgName,_Identity,_RowID,_RowCreated,_RowVersion,_RowStatus};
			return new IncidentAssignmentViewList2Row(this, DataTable.Rows.Add(_r));
		}

		public void FillByIncidentID(Model.Incident.Incident incident) {
			// A null incident throws NullReferenceException before any filter is built; the rows
			// are sorted by the computed Identity.
			Fill(new FilterDataObject[]{new FilterDataObject(IncidentAssignmentViewList2Row.C_IncidentID, incident.IncidentID.ToString(), "EQ", false)}, new SortObject[]{new SortObject(IncidentAssignmentViewList2Row.C_Identity)}, int.MinValue, null);
		}

		/// <summary>
		/// Returns the distinct values of one view column, optionally limited to values that start
		/// with startsWith, and returns an empty list without running a query when the field has no
		/// source table.
		/// </summary>
		public List<string> Fill(string field, int userID, string startsWith) {
			UserID = userID;
			List<string> results = new List<string>();
			string sourceField = null;
			string fieldName = null;
			if (TableFieldNames.ContainsKey(field)) {
				// A field registered without a source table has no single column to select from,
				// so nothing is queried.
				if (string.IsNullOrEmpty(TableFieldNames[field].SourceTable))
				    // No real world properties to reference db
				    return results;
				else
				    // Get it by a simple field name or func that results in single field.
				    sourceField = string.Format("{0}.{1}", TableFieldNames[field].SourceTable, TableFieldNames[field].SourceField.Name);
			}
			// Also catches a field missing from TableFieldNames, because sourceField is still null
			// in that case.
			if (string.IsNullOrEmpty(sourceField))
			    // No real world properties to reference db
			    return results;

			// Where.
			if (fieldName == null)
			    fieldName = sourceField;

			// Select.
			Recycle();
			StringBuilder sb = new StringBuilder();
			// Produces SELECT Distinct Table.Column AS ItemValue followed by the view's joins, so
			// the inner joins still limit which values appear.
			sb.Append(string.Format("SELECT Distinct {0} AS ItemValue", fieldName));
			sb.Append(BuildFromSelectionString());
			SelectCommandText = sb.ToString();

			// Where.
			StringBuilder wsb = new StringBuilder();
			// The WHERE clause is written only for a non-empty startsWith whose column filter
			// allows STARTWITH. The prefix is passed as @ItemValue with % appended, so "AB"
			// becomes "AB%", and any % or _ inside it also acts as a LIKE wildcard.
			if (!string.IsNullOrEmpty(startsWith)) {
				if (FilterFields.ContainsKey(field)) {
					if(Array.IndexOf(FilterFields[field].Operations, "STARTWITH") >= 0) {
						Parameter parameter = new Parameter(sourceField, Parameter.DataType.String, startsWith + "%", "@ItemValue", Parameter.Operator.LIKE);
						AddSelectParameter(parameter);
						wsb.Append(" Where ");
						wsb.Append(parameter.Clause);
					}
				}
			}
			// Sort.
			wsb.Append(string.Format(" ORDER BY {0}", sourceField));

			// SelectWhereText holds the optional WHERE clause plus an ORDER BY on the same column,
			// which is always present.
			SelectWhereText = wsb.ToString();
			Fill();
			if (DataTable.Rows.Count > 0) {
				foreach (System.Data.DataRow _r in DataTable.Rows)
					results.Add(DataUtility.ReadString(_r[0]));
			}
			return results;
		}

		#region CustomSelection.

		protected override string CustomSelection(string field) {
		     // For Trax.ReferenceTraxTypeID 12, Identity joins '0', 'C' and
		     // TraxAssignment.IdentityCode with CHAR(9) separators. For 10 it joins '0', 'A',
		     // Reference.Code, the organization's StateTerritoryCode, TypeCode and IdentityCode,
		     // and TraxTeam.IdentityCode. Any other type gives NULL. For example, type 12 with
		     // IdentityCode X1 gives 0, C and X1 separated by CHAR(9). Under SQL Server's default
		     // + concatenation, a NULL part such as a missing Reference row makes the whole value
		     // NULL.
		     if (field == IncidentAssignmentViewList2Row.C_Identity)
		          return string.Format("(case when Trax.ReferenceTraxTypeID = 12 then ('0' + CHAR(9) + 'C' + CHAR(9) + TraxAssignment.IdentityCode) else (case when Trax.ReferenceTraxTypeID = 10 then ('0' + CHAR(9) + 'A' + CHAR(9) + Reference.Code + CHAR(9) + TraxOrganization.StateTerritoryCode + CHAR(9) + TraxOrganization.TypeCode + CHAR(9) + TraxOrganization.IdentityCode + CHAR(9) + TraxTeam.IdentityCode) else null end) end) AS [Identity]");
		     // All other fields get null, meaning no custom expression.
		     return null;
		}

		#endregion

		/// <summary>
		/// Each fragment starts with a space because Fill appends the text straight after the
		/// SELECT list. The inner joins drop assignments whose Incident or Trax row is missing. The
		/// left joins keep assignments that have no TraxAssignment, TraxTeam, organization or
		/// Reference match.
		/// </summary>
		protected override string BuildFromSelectionString() {
			StringBuilder sb = new StringBuilder();
			sb.Append(" from IncidentAssignment");
			sb.Append(" inner join Incident on Incident.IncidentID = IncidentAssignment.IncidentID");
			sb.Append(" inner join Trax on Trax.TraxID = IncidentAssignment.AssignmentTraxID");
			sb.Append(" left join TraxAssignment on TraxAssignment.TraxID = IncidentAssignment.AssignmentTraxID");
			sb.Append(" left join TraxTeam on TraxTeam.TraxID = IncidentAssignment.AssignmentTraxID");
			sb.Append(" left join TraxOrganization on TraxOrganization.TraxID = TraxTeam.OrgTraxID");
			// Reference is joined twice. The alias rtot matches the organization's
			// StateTerritoryCode against Code within ReferenceCategoryID 2, and the unaliased
			// Reference row is rtot's parent, whose Code feeds the Identity expression.
			sb.Append(" left join Reference rtot on TraxOrganization.StateTerritoryCode = rtot.Code and rtot.ReferenceCategoryID = 2");
			sb.Append(" left join Reference on rtot.ParentReferenceID = Reference.ReferenceID");
			return sb.ToString();
		}
		#region Helper Classes.

		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IncidentAssignmentViewList2Row> {
			public TypedReadOnlyTableWrapper(Table table) : base(table) {
			}

			public override IncidentAssignmentViewList2Row this[int index] {
				// There is no bounds check of its own here, so a bad index is left to
				// DataTable.Rows[index] to reject.
				get { return new IncidentAssignmentViewList2Row(Table, Table.DataTable.Rows[index]); }
				set { NotSupported(); }
			}
		}
		#endregion

	}
}
