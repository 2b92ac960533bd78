/*
 * Defines a filterable list of issuers, each joined to its demo organization, that organization's
 * type and state descriptions, and the current user's aggregated permissions, with a typed row
 * class to read the results. The constructor registers display labels, default columns,
 * source-column mappings and filters, then calls PostConstructor. BuildFromSelectionString
 * supplies the FROM clause with all joins, and CustomSelection supplies the computed ResourceMgr
 * column. Fill(field, userID, startsWith) reuses the same FROM clause to fetch the distinct values
 * of one column. UserID must be set before any query text is built, since the permission join
 * writes it into the SQL.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
	public class IssuerViewList2 : IViewBaseClass
	{
		/// <summary>
		/// Returns a new read-only typed wrapper on each call. It indexes the current DataTable, so
		/// it reflects the latest Fill.
		/// </summary>
		public IList<IssuerViewList2Row> Rows
		{
			get { return new TypedReadOnlyTableWrapper(this); }
		}
		public IssuerViewList2Row this[int index]
		{
			get
			{
				// Checks the range here so that a bad index gives ArgumentOutOfRangeException.
				// Each call builds a new row object over the same DataRow.
				if (0 <= index && index < DataTable.Rows.Count)
					return new IssuerViewList2Row(this, DataTable.Rows[index]);
				else
					throw new ArgumentOutOfRangeException();
			}
		}
		/// <summary>
		/// Chains to the parameterless constructor first, so all registration is done before
		/// AllowCreate is set.
		/// </summary>
		public IssuerViewList2(bool allowCreate) : this() 
		{
			this.AllowCreate = allowCreate;
		}
		public IssuerViewList2() : base("Incident", "IssuerViewList2", IssuerViewList2Row.C_PK, "IssuerViewList2Row") 
		{
			IdentityColumn = IssuerViewList2Row.C_PK;

			// Display labels, keyed by result column name.
			TableFields.Add(IssuerViewList2Row.C_PK, "Primary Key");
            TableFields.Add(IssuerViewList2Row.C_IsOwningIssuer, "Is Owner");
            TableFields.Add(IssuerViewList2Row.C_Name, "Issuer");
            TableFields.Add(IssuerViewList2Row.C_DemoOrgPK, "Demo Org PK");
            TableFields.Add(IssuerViewList2Row.C_DemoOrgName, "Demo Org Name");
            TableFields.Add(IssuerViewList2Row.C_DemoOrgTypeCode, "Demo Org Type Code");
            TableFields.Add(IssuerViewList2Row.C_DemoOrgType, "Demo Org Type");
            TableFields.Add(IssuerViewList2Row.C_DemoOrgState, "Demo Org State");
            TableFields.Add(IssuerViewList2Row.C_DemoOrgIdentityCode, "Demo Org Identity");
            TableFields.Add(IssuerViewList2Row.C_ResourceMgr, "Service Endpoint");
			TableFields.Add(IssuerViewList2Row.C_AllowUpdate.ToString(), "Allow Update");
			TableFields.Add(IssuerViewList2Row.C_AllowDelete.ToString(), "Allow Delete");
			TableFields.Add(IssuerViewList2Row.C_RowID, "Row ID");
			TableFields.Add(IssuerViewList2Row.C_RowCreated, "Row Created");
			TableFields.Add(IssuerViewList2Row.C_RowVersion, "Modified");
			TableFields.Add(IssuerViewList2Row.C_RowStatus, "Row Status");

            // Name and ResourceMgr are the only columns registered as defaults.
            DefaultColumns.Add(IssuerViewList2Row.C_Name);
			DefaultColumns.Add(IssuerViewList2Row.C_ResourceMgr);

			// Maps each result column to a source table and column. The table names must match the
			// names and aliases in BuildFromSelectionString; for example, 'rstatename' is the
			// second Reference join. Fill turns each mapping into a 'Table.Column' expression.
			TableFieldNamesAdd("Issuer", IssuerTable.IssuerIDCol, IssuerViewList2Row.C_PK);
			TableFieldNamesAdd("Issuer", IssuerTable.OwningIssuerCol, IssuerViewList2Row.C_IsOwningIssuer);
			TableFieldNamesAdd("Issuer", IssuerTable.NameCol, IssuerViewList2Row.C_Name);
			TableFieldNamesAdd("Issuer", IssuerTable.DemoOrgTraxIDCol, IssuerViewList2Row.C_DemoOrgPK);
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.NameCol, IssuerViewList2Row.C_DemoOrgName);
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.TypeCodeCol, IssuerViewList2Row.C_DemoOrgTypeCode);
			TableFieldNamesAdd("Reference", ReferenceTable.DescriptionCol, IssuerViewList2Row.C_DemoOrgType);
			TableFieldNamesAdd("rstatename", ReferenceTable.DescriptionCol, IssuerViewList2Row.C_DemoOrgState);
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.IdentityCodeCol, IssuerViewList2Row.C_DemoOrgIdentityCode);
			// ResourceMgr has no source table because it comes from the CustomSelection subquery,
			// so Fill returns an empty list for it.
			TableFieldNamesAdd( null, ServiceEndPointTable.ServiceURLCol, IssuerViewList2Row.C_ResourceMgr);
			TableFieldNamesAdd("UserPermissions", UserPermissionsTable.ItemUpdateCol, IssuerViewList2Row.C_AllowUpdate);
			TableFieldNamesAdd("UserPermissions", UserPermissionsTable.ItemDeleteCol, IssuerViewList2Row.C_AllowDelete);
			TableFieldNamesAdd("Issuer", IssuerTable.RowIDCol, IssuerViewList2Row.C_RowID);
			TableFieldNamesAdd("Issuer", IssuerTable.RowCreatedCol, IssuerViewList2Row.C_RowCreated);
			TableFieldNamesAdd("Issuer", IssuerTable.RowVersionCol, IssuerViewList2Row.C_RowVersion);
			TableFieldNamesAdd("Issuer", IssuerTable.RowStatusCol, IssuerViewList2Row.C_RowStatus);

			// Registers a filter for each data column: numeric ones with "0", text ones with an
			// empty string, and equality filters for the owner and permission flags.
			AddFilterNumber(IssuerViewList2Row.C_PK, "0");
			AddFilterEqual(IssuerViewList2Row.C_IsOwningIssuer, null);
			AddFilterLikeIn(IssuerViewList2Row.C_Name, "");
			AddFilterNumber(IssuerViewList2Row.C_DemoOrgPK, "0");
			AddFilterLikeIn(IssuerViewList2Row.C_DemoOrgName, "");
			AddFilterLikeIn(IssuerViewList2Row.C_DemoOrgTypeCode, "");
			AddFilterLikeIn(IssuerViewList2Row.C_DemoOrgType, "");
			AddFilterLikeIn(IssuerViewList2Row.C_DemoOrgState, "");
			AddFilterLikeIn(IssuerViewList2Row.C_DemoOrgIdentityCode, "");
			AddFilterLikeIn(IssuerViewList2Row.C_ResourceMgr, "");
			AddFilterEqual(IssuerViewList2Row.C_AllowUpdate, null);
			AddFilterEqual(IssuerViewList2Row.C_AllowDelete, null);
			
			// Runs after all registrations, so the field, column and filter sets are complete when
			// it is called.
			PostConstructor();
		}

		/// <summary>
		/// Returns the distinct, sorted values of one mapped column, optionally limited to those
		/// starting with startsWith. For example, field C_Name with startsWith 'Ab' selects
		/// Issuer's name column with a LIKE 'Ab%' condition. The query uses this view's joins, so
		/// it searches only issuers that pass the user's permission join.
		/// </summary>
		public List<string> Fill(string field, int userID, string startsWith)
		{
			// Set before BuildFromSelectionString, which writes UserID into the permission
			// subquery.
			UserID = userID;
			List<string> items = new List<string>();

			string sourceField = null;
			string sourceTable = null;
			if(TableFieldNames.ContainsKey(field))
				if(! String.IsNullOrEmpty(TableFieldNames[field].SourceTable))
					sourceTable = String.Format("{0}.{1}", TableFieldNames[field].SourceTable, TableFieldNames[field].SourceField.Name);
			// Unknown fields, and fields with no source table such as ResourceMgr, yield an empty
			// list without running a query.
			if(String.IsNullOrEmpty(sourceTable)) return items;

			if(sourceField == null) sourceField = sourceTable;

			Recycle();
			StringBuilder selectCommandText = new StringBuilder();
			// DISTINCT on the single ItemValue column collapses repeated values, such as one
			// issuer returned once per account relationship.
			selectCommandText.Append(String.Format("SELECT Distinct {0} AS ItemValue", sourceField));
			selectCommandText.Append(BuildFromSelectionString());
			this.SelectCommandText = selectCommandText.ToString();
			StringBuilder selectWhere = new StringBuilder();
			if(!String.IsNullOrEmpty(startsWith))
			{
				if(FilterFields.ContainsKey(field))
				{
					// The LIKE condition is added only when the field's registered filter lists a
					// STARTWITH operation. Otherwise startsWith is ignored and all values are
					// returned.
					if(Array.IndexOf<string>(FilterFields[field].Operations, "STARTWITH") >= 0)
					{
						// Appending '%' makes this a prefix match: 'Ab' matches 'Abbot' but not
						// 'Cab'.
						Parameter filterParam = new Parameter(sourceTable, Parameter.DataType.String, startsWith + "%", "@ItemValue", Parameter.Operator.LIKE);
						AddSelectParameter(filterParam);
						selectWhere.Append(" Where ");
						selectWhere.Append(filterParam.Clause);
					}
				}
			}
			// ORDER BY uses the same expression as the selected value, which a DISTINCT select
			// needs in SQL Server.
			selectWhere.Append(String.Format(" ORDER BY {0}", sourceTable));
			this.SelectWhereText = selectWhere.ToString();

			// Runs the base Fill with the text set above, then reads each result row's first
			// column as a string.
			this.Fill();
			if(DataTable.Rows.Count > 0)
				foreach(DataRow row in DataTable.Rows)
					items.Add(DataUtility.ReadString(row[0]));

			return items;
		}

		/// <summary>
		/// Supplies ResourceMgr as a correlated subquery: the ServiceURL of the ServiceEndPoint row
		/// for the same issuer whose type is 'ResourceMgr'. Every other field gets null.
		/// </summary>
		protected override string CustomSelection(string field)
		{
			if ( field == IssuerViewList2Row.C_ResourceMgr )
			{
				return String.Format(" (select {0} from ServiceEndPoint where ServiceEndPoint.{1} = Issuer.{2} and ServiceEndPoint.{3} = 'ResourceMgr') as {4}",
					ServiceEndPoint.C_SERVICEURL,
					ServiceEndPoint.C_ISSUERID,
					Issuer.C_ISSUERID,
					ServiceEndPoint.C_SERVICEENDPOINTTYPE,
					IssuerViewList2Row.C_ResourceMgr);
			}
			return null;
		}

		protected override string BuildFromSelectionString()
		{
			// Builds the FROM clause. The first three joins are LEFT JOINs, so an issuer with no
			// matching organization or Reference code still appears, with null descriptions.
			StringBuilder buffer = new StringBuilder();
			buffer.Append(" FROM");
			buffer.Append(" Issuer");
			buffer.Append(" LEFT JOIN TraxOrganization ON");
			buffer.Append(String.Format(" TraxOrganization.{0}", TraxOrganization.C_TRAXID));
			buffer.Append(" =");
			buffer.Append(String.Format(" Issuer.{0}", Issuer.C_DEMOORGTRAXID));
			// The category condition sits in the ON clause, so the LEFT JOIN keeps issuers whose
			// type code has no reference row. Reference is joined a second time, aliased
			// rstatename, for the state description.
			buffer.Append(" LEFT JOIN Reference ON");
			buffer.Append(String.Format(" TraxOrganization.{0}", TraxOrganization.C_TYPECODE));
			buffer.Append(" =");
			buffer.Append(String.Format(" Reference.{0}", Reference.C_CODE));
			buffer.Append(" AND");
			buffer.Append(String.Format(" Reference.{0}", Reference.C_REFERENCECATEGORYID));
			buffer.Append(String.Format(" = {0}", ((int)(ReferenceTable.CategoryIDs.TraxOrganizationTypeCode)).ToString()));
            buffer.Append(" LEFT JOIN Reference rstatename ON");
            buffer.Append(String.Format(" TraxOrganization.{0}", TraxOrganization.C_STATETERRITORYCODE));
            buffer.Append(" =");
            buffer.Append(String.Format(" rstatename.{0}", Reference.C_CODE));
            buffer.Append(" AND");
            buffer.Append(String.Format(" rstatename.{0}", Reference.C_REFERENCECATEGORYID));
            buffer.Append(String.Format(" = {0}", ((int)(ReferenceTable.CategoryIDs.FederalStateTerritoryCode)).ToString()));
            // An INNER JOIN to the user's permissions per organization. It keeps only rows for
            // this UserID, the TraxOrganization item type and ItemRead = 1, so issuers whose demo
            // organization the user cannot read are dropped.
            buffer.Append(" INNER JOIN");
			buffer.Append(String.Format(" (select {0}", UserPermissions.C_USERID));
			buffer.Append(String.Format(", {0}", UserPermissions.C_ORGTRAXID));
            buffer.Append(String.Format(", {0}", UserPermissions.C_ACCOUNTRELATIONSHIP));
            buffer.Append(String.Format(", {0}", UserPermissions.C_TYPECODE));
			// Flags are cast to INT so that MAX can aggregate them. MAX over the group gives 1 if
			// any of the user's grants for that organization sets the flag; for example, grants
			// with ItemUpdate 0 and 1 yield 1.
			buffer.Append(String.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMREAD));
			buffer.Append(String.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMUPDATE));
			buffer.Append(String.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMDELETE));
			buffer.Append(String.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMPRINT));
            
			buffer.Append(" from UserPermissions ");
            buffer.Append(String.Format(" where {0} = {1} and {2} = {3} and {4} = {5}",
                UserPermissions.C_USERID, UserID,
                UserPermissions.C_TYPECODE, (int)FederalItemTypes.TraxOrganization,
                UserPermissions.C_ITEMREAD, 1));
			// The grouping includes AccountRelationship, so an organization reached through two
			// relationships gives two permission rows and its issuer appears twice.
			buffer.Append(String.Format("  group by  {0}, {1}, {2}, {3}", 
				UserPermissions.C_USERID, UserPermissions.C_ORGTRAXID, UserPermissions.C_ACCOUNTRELATIONSHIP, UserPermissions.C_TYPECODE));
			buffer.Append(") UserPermissions");
			buffer.Append(" ON");
			buffer.Append(String.Format(" UserPermissions.{0}", UserPermissions.C_ORGTRAXID));

            buffer.Append(" =");
            buffer.Append(String.Format(" Issuer.{0}", Issuer.C_DEMOORGTRAXID));

			return buffer.ToString();
		}

		/// <summary>
		/// Typed list over the DataTable. Each access wraps the row anew, and assignment is
		/// rejected through NotSupported.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IssuerViewList2Row>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table) { }
			public override IssuerViewList2Row this[int index]
			{
				get { return new IssuerViewList2Row(Table, Table.DataTable.Rows[index]); }
				set { NotSupported(); }
			}
		}
	}

	/// <summary>
	/// Typed reader for one result row. Its constants are the column aliases used by
	/// TableFieldNamesAdd and CustomSelection.
	/// </summary>
	public class IssuerViewList2Row : Elledor.DataAccess.Common.Row
	{
		public static readonly string
			C_PK = "PK",
			C_IsOwningIssuer = "IsOwningIssuer",
			C_Name = "Name",
			C_DemoOrgPK = "DemoOrgPK",
			C_DemoOrgName = "DemoOrgName",
			C_DemoOrgTypeCode = "DemoOrgTypeCode",
			C_DemoOrgType = "DemoOrgType",
			C_DemoOrgState = "DemoOrgState",
			C_DemoOrgIdentityCode = "DemoOrgIdentityCode",
			C_ResourceMgr = "ResourceMgr";

		public static readonly string
			C_AllowUpdate = "AllowUpdate",
			C_AllowDelete = "AllowDelete";

		public static readonly string
			C_RowID = "RowID",
			C_RowCreated = "RowCreated",
			C_RowVersion = "RowVersion",
			C_RowStatus = "RowStatus";

		public IssuerViewList2Row(Table view, DataRow row) : base(view, row) { }
		//field access
		public int PK { get { return GetField<int>(C_PK, int.MinValue); } }
        /// <summary>
        /// IsOwningIssuer is read directly as a bool with false as the fallback. The permission
        /// flags below are read as int and compared to 1, because the permission subquery casts
        /// them to INT.
        /// </summary>
        public bool IsOwningIssuer { get { return GetField<bool>(C_IsOwningIssuer, false); } }
        public string Name { get { return GetField<string>(C_Name, string.Empty); } }
        public int DemoOrgPK { get { return GetField<int>(C_DemoOrgPK, int.MinValue); } }
        public string DemoOrgName { get { return GetField<string>(C_DemoOrgName, string.Empty); } }
        public string DemoOrgTypeCode { get { return GetField<string>(C_DemoOrgTypeCode, string.Empty); } }
        public string DemoOrgType { get { return GetField<string>(C_DemoOrgType, string.Empty); } }
        public string DemoOrgState { get { return GetField<string>(C_DemoOrgState, string.Empty); } }
        public string DemoOrgIdentityCode { get { return GetField<string>(C_DemoOrgIdentityCode, string.Empty); } }
        public string ResourceMgr { get { return GetField<string>(C_ResourceMgr, string.Empty); } }
        public bool AllowUpdate { get { return GetField<int>(C_AllowUpdate, 0) == 1; } }
		public bool AllowDelete { get { return GetField<int>(C_AllowDelete, 0) == 1; } }
		//ToString
		public override string ToString() {
			StringBuilder buffer = new StringBuilder();
			buffer.Append("IssuerViewList2 Row");
			// Only the PK is included.
			buffer.Append(" | " + IssuerViewList2Row.C_PK + "="); buffer.Append(this.PK.ToString());
			return buffer.ToString();
		}
	}
}
