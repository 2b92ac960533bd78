/*
 * Defines a read-only list view of person records with no linked user account, along with a typed
 * row class for reading the view's columns. The constructor registers the view's columns, display
 * labels, default columns, source-column mappings and filters, and then calls PostConstructor. The
 * base class assembles queries by calling the overrides here: BuildFromSelectionString for the
 * joins, CustomSelection for the computed full name, CustomFilter for the extra condition, and
 * OverrideFilter for organization-children filters. Fill(field, userID, startsWith) reuses the
 * same joins to return the distinct values of one column. UserID must be set before any FROM
 * clause is built, because the permission subquery embeds it.
 */
namespace Elledor.DataAccess.Views.Incident
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
	using Elledor.DataAccess.Interface;
    using Elledor.DataAccess.Common;
	
	/// <summary>
	/// Generated Table Data Access Classes
	/// </summary>
    public class TraxPersonNonUsersViewList2 : IViewBaseClass, IViewList
    {
        /// <summary>
        /// Get an enumerator for the list of datatable rows.
        /// </summary>
        /// <returns>Returns a list of row objects.</returns>
        public IList<TraxPersonNonUsersViewList2Row> Rows { get { return new TypedReadOnlyTableWrapper(this); } }
         
        /// <summary>
        /// Get a table row by index.
        /// </summary>
        /// <param name="index">A row index.</param>
        /// <returns>Returns a row object.</returns>
        public TraxPersonNonUsersViewList2Row this[int index] { get { if (0 <= index && index < DataTable.Rows.Count) return new TraxPersonNonUsersViewList2Row(this, DataTable.Rows[index]); else throw new System.ArgumentOutOfRangeException(); } }

        /// <summary>
        /// Initializes a new instance of the view.
        /// </summary>
        /// <param name="allowCreate">Whether to allow adding rows to underlying data object.</param>
        public TraxPersonNonUsersViewList2(bool allowCreate): this()
        {
            // this() runs first, so every column, mapping and filter is registered before
            // AllowCreate is set.
            AllowCreate = allowCreate;
        }
        
        /// <summary>
        /// Initializes a new instance of the view.
        /// </summary>
        public TraxPersonNonUsersViewList2(): base("Incident", "TraxPersonNonUsersViewList2", TraxPersonNonUsersViewList2Row.C_OrganizationPK, "TraxPersonNonUsersViewList2Row")
        {
            // Row identity uses the PK column; the base constructor receives the organization key
            // column separately.
            IdentityColumn = TraxPersonNonUsersViewList2Row.C_PK;
			
			// Maps each view column name to a display label. The account name and relationship
			// keys come from TraxResponderViewList2Row's constants rather than from this row
			// class's own ones.
			TableFields = new Dictionary<string, string>();
			TableFields.Add(TraxPersonNonUsersViewList2Row.C_PK, "Primary Key");
            TableFields.Add(TraxPersonNonUsersViewList2Row.C_IDENTITYCODE, "Identity Code");
            TableFields.Add(TraxPersonNonUsersViewList2Row.C_FullName, "Full Name");
            TableFields.Add(TraxPersonNonUsersViewList2Row.C_OrganizationPK, "Organization PK");
            TableFields.Add(TraxPersonNonUsersViewList2Row.C_OrganizationName, "Organization");
            TableFields.Add(TraxPersonNonUsersViewList2Row.C_OrganizationSTATETERRITORYCODE, "Organization State Code");
            TableFields.Add(TraxPersonNonUsersViewList2Row.C_OrganizationTYPECODE, "Organization Type Code");
            TableFields.Add(TraxPersonNonUsersViewList2Row.C_OrganizationIDENTITYCODE, "Organization Identity Code");
            TableFields.Add(TraxPersonNonUsersViewList2Row.C_UserPK, "User PK");
            TableFields.Add(TraxResponderViewList2Row.C_AccountName, "Account Name");
            TableFields.Add(TraxResponderViewList2Row.C_AccountRelationship, "Account Relationship");
			
			// add default columns
            DefaultColumns.Add(TraxPersonNonUsersViewList2Row.C_FullName);
            // The default columns are full name, identity code and organization name, in that
            // order.
            DefaultColumns.Add(TraxPersonNonUsersViewList2Row.C_IDENTITYCODE);
            DefaultColumns.Add(TraxPersonNonUsersViewList2Row.C_OrganizationName);
			 			
            // view table field names
            TableFieldNamesAdd("TraxPerson", Elledor.DataAccess.Model.Incident.TraxPersonTable.TraxIDCol, TraxPersonNonUsersViewList2Row.C_PK);
            // Each call maps a view column to a source table alias and a source column. The alias
            // must match one used in BuildFromSelectionString, for example "TraxOrganization",
            // "[User]", "Account" or "AccountRef".
            TableFieldNamesAdd("TraxPerson", Elledor.DataAccess.Model.Incident.TraxPersonTable.IdentityCodeCol, TraxPersonNonUsersViewList2Row.C_IDENTITYCODE);
            // FullName has a null source table because it is computed, not read from one column.
            // Fill and CustomSelection both test for this and build the first-name plus last-name
            // expression instead.
            TableFieldNamesAdd(null, Elledor.DataAccess.Model.Incident.TraxPersonTable.FirstNameCol, TraxPersonNonUsersViewList2Row.C_FullName);
            TableFieldNamesAdd("TraxPerson", Elledor.DataAccess.Model.Incident.TraxPersonTable.OrgTraxIDCol, TraxPersonNonUsersViewList2Row.C_OrganizationPK);
            TableFieldNamesAdd("TraxOrganization", Elledor.DataAccess.Model.Incident.TraxOrganizationTable.NameCol, TraxPersonNonUsersViewList2Row.C_OrganizationName);
            TableFieldNamesAdd("TraxOrganization", Elledor.DataAccess.Model.Incident.TraxOrganizationTable.StateTerritoryCodeCol, TraxPersonNonUsersViewList2Row.C_OrganizationSTATETERRITORYCODE);
            TableFieldNamesAdd("TraxOrganization", Elledor.DataAccess.Model.Incident.TraxOrganizationTable.TypeCodeCol, TraxPersonNonUsersViewList2Row.C_OrganizationTYPECODE);
            TableFieldNamesAdd("TraxOrganization", Elledor.DataAccess.Model.Incident.TraxOrganizationTable.IdentityCodeCol, TraxPersonNonUsersViewList2Row.C_OrganizationIDENTITYCODE);
            TableFieldNamesAdd("[User]", Elledor.DataAccess.Model.Incident.UserTable.TraxIDCol, TraxPersonNonUsersViewList2Row.C_UserPK);
            TableFieldNamesAdd("Account", Elledor.DataAccess.Model.Incident.AccountTable.NameCol, TraxResponderViewList2Row.C_AccountName);
            TableFieldNamesAdd("AccountRef", Elledor.DataAccess.Model.Incident.ReferenceTable.DescriptionCol, TraxResponderViewList2Row.C_AccountRelationship);

			// create filter fields
            AddFilterNumber(TraxPersonNonUsersViewList2Row.C_PK, "0"); 
            // The PK filter is numeric with the default "0", and the text columns get like/in
            // filters with empty defaults. Only the organization key and organization name filters
            // pass true as the third argument; they are also the two fields OverrideFilter
            // handles.
            AddFilterLikeIn(TraxPersonNonUsersViewList2Row.C_IDENTITYCODE, ""); 
            AddFilterLikeIn(TraxPersonNonUsersViewList2Row.C_FullName, ""); 
            AddFilterNumber(TraxPersonNonUsersViewList2Row.C_OrganizationPK, "", true); 
            AddFilterLikeIn(TraxPersonNonUsersViewList2Row.C_OrganizationName, "", true); 
            AddFilterLikeIn(TraxPersonNonUsersViewList2Row.C_OrganizationSTATETERRITORYCODE, ""); 
            AddFilterLikeIn(TraxPersonNonUsersViewList2Row.C_OrganizationTYPECODE, ""); 
            AddFilterLikeIn(TraxPersonNonUsersViewList2Row.C_OrganizationIDENTITYCODE, ""); 
            AddFilterLikeIn(TraxResponderViewList2Row.C_AccountName, ""); 
            AddFilterLikeIn(TraxResponderViewList2Row.C_AccountRelationship, ""); 
			
			// Called last, after every column, mapping and filter has been registered.
			PostConstructor();
        }

        /// <summary>
        /// Fill lists with User Field Data
        /// </summary>
        /// <param name="field">The view field whose distinct values are read.</param>
        /// <param name="userID">The user whose permissions restrict the rows.</param>
        /// <param name="startsWith">Optional prefix the values must start with.</param>
        /// <returns>Returns the distinct field values.</returns>
        public List<string> Fill(string field, int userID, string startsWith)
        {
            // Set before the FROM clause is built, because BuildFromSelectionString writes UserID
            // directly into the permission subquery.
            UserID = userID;

            List<string> returnvalues = new List<string>();

            // whereValue is never assigned before the null check below, so it always ends up equal
            // to selectValue and serves as both the LIKE target and the ORDER BY expression.
            string selectValue = null;
            string whereValue = null;

            // A field with no mapping leaves selectValue null, and the method returns an empty
            // list without running a query.
            if (TableFieldNames.ContainsKey(field))
            {
                // A null or empty source table marks a computed column. Only "FullName" is
                // handled, and it yields "TraxPerson.<first> + ' ' + TraxPerson.<last>". Any other
                // computed field leaves selectValue null.
                if (string.IsNullOrEmpty(TableFieldNames[field].SourceTable))
                {
                    switch (field)
                    {
                        case "FullName":
                            selectValue = string.Format("TraxPerson.{0} + ' ' + TraxPerson.{1}", Elledor.DataAccess.Model.Incident.TraxPerson.C_FIRSTNAME, Elledor.DataAccess.Model.Incident.TraxPerson.C_LASTNAME);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // For a mapped column this gives "alias.column". For example, OrgName becomes
                    // "TraxOrganization." followed by the name column's Name.
                    selectValue = string.Format("{0}.{1}", TableFieldNames[field].SourceTable, TableFieldNames[field].SourceField.Name);
                }
            }
            
            if (string.IsNullOrEmpty(selectValue))
                return returnvalues;
 
            if (whereValue == null)
            {
                whereValue = selectValue;
            }
 
            // build sql
            Recycle();
             
            StringBuilder sql = new StringBuilder();
            // Every returned value comes from the single ItemValue column; DISTINCT removes
            // duplicates, such as an organization name shared by many persons.
            sql.Append(string.Format("SELECT Distinct {0} AS ItemValue", selectValue));
            sql.Append(BuildFromSelectionString());
            SelectCommandText = sql.ToString();

            StringBuilder where = new StringBuilder();
            // The prefix filter applies only when startsWith is non-empty, the field has a
            // registered filter, and that filter's Operations include "STARTWITH". Otherwise the
            // prefix is silently ignored and all values are returned.
            if (!string.IsNullOrEmpty(startsWith))
            {
                if (FilterFields.ContainsKey(field))
                {
                    if (Array.IndexOf(FilterFields[field].Operations, "STARTWITH") >= 0)
                    {
                        // The "%" is appended to the prefix, so "Sm" becomes the LIKE pattern
                        // "Sm%" bound to @ItemValue, not concatenated into the SQL.
                        Parameter p = new Parameter(whereValue, Parameter.DataType.String, startsWith + "%", "@ItemValue", Parameter.Operator.LIKE);
                        AddSelectParameter(p);
                        where.Append(" Where ");
                        where.Append(p.Clause);
                    }
                }
            }

            // The user condition is joined with AND after a prefix clause, or opens the WHERE
            // clause itself. Either way, only persons whose left join to [User] found no row are
            // kept.
            if (where.Length > 0)
            {
                where.Append(" AND");
            }
            else
            {
                where.Append("Where");
            }
            where.Append(" [User].TraxID IS NULL");
            where.Append(string.Format(" ORDER BY {0}", whereValue));
            // The ORDER BY goes into the WHERE text, so the values come back sorted by the
            // selected expression.
            SelectWhereText = where.ToString();

            // Runs the query built above. The command text and WHERE text must both be set before
            // this call.
            Fill();
             
            // The first column of each row is read through DataUtility.ReadString, in query order.
            if (DataTable.Rows.Count > 0)
            {
                foreach (System.Data.DataRow row in DataTable.Rows)
                {
                    returnvalues.Add(Elledor.DataAccess.Common.DataUtility.ReadString(row[0]));
                }
            }

            return returnvalues;
        }

        /// <summary>
        /// Ignores the filters passed in and always returns the same condition on the user key
        /// column.
        /// </summary>
        protected override string CustomFilter(IFilterData[] filters)
        {
            return string.Format(" TraxPersonNonUsersViewList2Row.{0} IS NULL", TraxPersonNonUsersViewList2Row.C_UserPK);
        }
        
        /// <summary>
        /// Only FullName gets a custom select expression, concatenating first and last name with a
        /// space and aliasing it as FullName. Every other field returns null.
        /// </summary>
        protected override string CustomSelection(string field)
        {
            if (field == TraxPersonNonUsersViewList2Row.C_FullName)
            {
                return string.Format(" TraxPerson.{0} + ' ' + TraxPerson.{1} AS {2}", Elledor.DataAccess.Model.Incident.TraxPerson.C_FIRSTNAME, Elledor.DataAccess.Model.Incident.TraxPerson.C_LASTNAME, TraxPersonNonUsersViewList2Row.C_FullName);
            }
            else
                return null;
        }
        
        /// <summary>
        /// Builds the shared FROM clause for the view's queries and for Fill. The inner joins drop
        /// any person lacking an organization, a matching permission row, an organization account,
        /// an account, or a qualifying resource state.
        /// </summary>
        protected override string BuildFromSelectionString()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(" FROM");
            sql.Append(" TraxPerson");
            sql.Append(" INNER JOIN TraxOrganization ON");
            sql.Append(string.Format(" TraxPerson.{0}", Elledor.DataAccess.Model.Incident.TraxPerson.C_ORGTRAXID));
            sql.Append(" =");
            sql.Append(string.Format(" TraxOrganization.{0}", Elledor.DataAccess.Model.Incident.TraxOrganization.C_TRAXID));
            sql.Append(" INNER JOIN");
            // The derived table keeps only permission rows for UserID with type code 1 and item
            // read 1, grouped by user, organization, relationship and type code. Casting the flags
            // to INT and taking MAX folds several rows into one per group, so a flag is 1 if any
            // grouped row has it set.
            sql.Append(string.Format(" (select {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_USERID));
            sql.Append(string.Format(", {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ORGTRAXID));
            sql.Append(string.Format(", {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ACCOUNTRELATIONSHIP));
            sql.Append(string.Format(", {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_TYPECODE));
            sql.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMREAD));
            sql.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMUPDATE));
            sql.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMDELETE));
            sql.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMPRINT));
            sql.Append(" from UserPermissions ");   
            // UserID is formatted into the SQL text as a number, not passed as a parameter.
            sql.Append(string.Format(" where {0} = {1} and {2} = {3} and {4} = {5}", Elledor.DataAccess.Model.Incident.UserPermissions.C_USERID, UserID, Elledor.DataAccess.Model.Incident.UserPermissions.C_TYPECODE, 1, Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMREAD, 1));
            sql.Append(string.Format("  group by  {0}, {1}, {2}, {3}", Elledor.DataAccess.Model.Incident.UserPermissions.C_USERID, Elledor.DataAccess.Model.Incident.UserPermissions.C_ORGTRAXID, Elledor.DataAccess.Model.Incident.UserPermissions.C_ACCOUNTRELATIONSHIP, Elledor.DataAccess.Model.Incident.UserPermissions.C_TYPECODE));
            sql.Append(") UserPermissions");
            sql.Append(" ON");
            sql.Append(string.Format(" UserPermissions.{0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ORGTRAXID));
            sql.Append(" =");
            sql.Append(string.Format(" TraxOrganization.{0}", Elledor.DataAccess.Model.Incident.TraxOrganization.C_TRAXID));
            // The organization account is matched on the permission row's organization key, so a
            // person is reached only through an organization the user can read.
            sql.Append(" INNER JOIN TraxOrganizationAccount ON");
            sql.Append(string.Format(" TraxOrganizationAccount.{0}", Elledor.DataAccess.Model.Incident.TraxOrganizationAccount.C_TRAXID));
            sql.Append(" =");
            sql.Append(string.Format(" UserPermissions.{0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ORGTRAXID));
            sql.Append(" INNER JOIN Account ON");
            sql.Append(string.Format(" Account.{0}", Elledor.DataAccess.Model.Incident.Account.C_ACCOUNTID));
            sql.Append(" =");
            sql.Append(string.Format(" TraxOrganizationAccount.{0}", Elledor.DataAccess.Model.Incident.TraxOrganizationAccount.C_ACCOUNTID));
            // The relationship description is a left join restricted to the account-relationship
            // reference category, so persons with no matching reference still appear and
            // AccountRelationship is null.
            sql.Append(" LEFT JOIN Reference AccountRef ON");
            sql.Append(string.Format(" UserPermissions.{0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ACCOUNTRELATIONSHIP));
            sql.Append(" =");
            sql.Append(string.Format(" AccountRef.{0}", Elledor.DataAccess.Model.Incident.Reference.C_CODE));
            sql.Append(" AND");
            sql.Append(string.Format(" AccountRef.{0}", Elledor.DataAccess.Model.Incident.Reference.C_REFERENCECATEGORYID));
            sql.Append(string.Format(" = {0}", ((int) Elledor.DataAccess.Model.ReferenceCategoryId.AccountRelationshipClassification).ToString()));
            // Only responder-type resource states with a state code of 5 or more qualify. A person
            // without such a state is dropped by the inner join.
            sql.Append(" INNER JOIN ResourceState ON");
            sql.Append(string.Format(" TraxPerson.{0}", Elledor.DataAccess.Model.Incident.TraxPerson.C_TRAXID));
            sql.Append(" =");
            sql.Append(string.Format(" ResourceState.{0}", Elledor.DataAccess.Model.Incident.ResourceState.C_RESOURCEPK));
            sql.Append(" AND");
            sql.Append(string.Format(" ResourceState.{0}", Elledor.DataAccess.Model.Incident.ResourceState.C_REFERENCETRAXTYPEID));
            sql.Append(string.Format(" = {0}", ((int) Elledor.DataAccess.Model.RTLSDefinedType.Responder).ToString()));
            sql.Append(" AND");
            sql.Append(string.Format(" ResourceState.{0}", Elledor.DataAccess.Model.Incident.ResourceState.C_RESOURCESTATECODE));
            sql.Append(" >= 5");
            // A left join, so persons with no user row keep null [User] columns, which is what the
            // "[User].TraxID IS NULL" test in Fill relies on.
            sql.Append(" LEFT JOIN [User] ON");
            sql.Append(string.Format(" [User].{0}", Elledor.DataAccess.Model.Incident.User.C_TRAXID));
            sql.Append(" =");
            sql.Append(string.Format(" TraxPerson.{0}", Elledor.DataAccess.Model.Incident.TraxPerson.C_TRAXID));
            
            return sql.ToString();
        }

        /// <summary>
        /// Builds a filter that includes child organizations when the organization
        /// key or organization name filter asks for children.
        /// </summary>
        /// <param name="f">Current Filter entry</param>
        /// <param name="parmfiltercount">The current, updated filter count</param>
        /// <returns>Returns the filter string, or null when no override applies.</returns>
        protected override string OverrideFilter(IFilterData f, int parmfiltercount)
        {

            // Stays null unless the filter is non-null, asks for children, and targets either the
            // organization key or the organization name.
            string filter = null;

            if (f != null)
            {
                if (f.IncludeChildren)
                {
                    if (f.Field == TraxPersonNonUsersViewList2Row.C_OrganizationPK)
                    {
                        // A key filter is matched against the organization view's PK column; the
                        // result is tied to this view's OrgPK column.
                        filter = BuildOrgChildrenFilterString(TraxOrganizationViewList2Row.C_PK, TraxPersonNonUsersViewList2Row.C_OrganizationPK, f, parmfiltercount);
                    }
                    else if (f.Field == TraxPersonNonUsersViewList2Row.C_OrganizationName)
                    {
                        // A name filter is matched against the organization view's Name column,
                        // but the result is still tied to OrgPK, so children are found by key.
                        filter = BuildOrgChildrenFilterString(TraxOrganizationViewList2Row.C_Name, TraxPersonNonUsersViewList2Row.C_OrganizationPK, f, parmfiltercount);
                    }
                }
            }

            // Null is returned for any filter that did not match the cases above.
            return filter;
        }

        /// <summary>
        /// Read-only typed list wrapper over the view's rows.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : Elledor.DataAccess.Common.ReadOnlyTableWrapper<TraxPersonNonUsersViewList2Row>
        {
            /// <summary>
            /// Wraps the view's table so that Rows can expose typed rows.
            /// </summary>
            public TypedReadOnlyTableWrapper(Elledor.DataAccess.Common.Table table) : base(table)
            { }

            /// <summary>
            /// Each read builds a new row object over the current DataRow. Unlike the view's own
            /// indexer, there is no range check here, so the DataRowCollection's exception applies.
            /// </summary>
            public override TraxPersonNonUsersViewList2Row this[int index]
            {
                get { return new TraxPersonNonUsersViewList2Row(Table, Table.DataTable.Rows[index]); }
                // Writes are refused, which keeps the list read-only.
                set { NotSupported(); }
            }
        }
    }

    /// <summary>
	/// Generated View Data Access Classes
	/// </summary>
	public class TraxPersonNonUsersViewList2Row : Elledor.DataAccess.Common.Row
	{
        /// <summary>
        /// These strings are the result column names that the getters read and that the view
        /// registers for mappings and filters.
        /// </summary>
        public static readonly string C_PK = "PK";
        public static readonly string C_IDENTITYCODE = "IDCode";
        public static readonly string C_FullName = "FullName";
        public static readonly string C_OrganizationPK = "OrgPK";
        public static readonly string C_OrganizationName = "OrgName";
        public static readonly string C_OrganizationSTATETERRITORYCODE = "OrgStateCode";
        public static readonly string C_OrganizationTYPECODE = "OrgTypeCode";
        public static readonly string C_OrganizationIDENTITYCODE = "OrgIDCode";
        public static readonly string C_AccountName = "AccountName";
        public static readonly string C_AccountRelationship = "AccountRelationship";
        public static readonly string C_UserPK = "UserPK";
		
        /// <summary>
        /// The getters pass int.MinValue as the default for integer columns and string.Empty for
        /// text columns.
        /// </summary>
        public int PK { get { return GetField<int>(C_PK, int.MinValue); } }
        public string IDCode { get { return GetField<string>(C_IDENTITYCODE, string.Empty); } }
        public string FullName { get { return GetField<string>(C_FullName, string.Empty); } }
        public int OrgPK { get { return GetField<int>(C_OrganizationPK, int.MinValue); } }
        public string OrgName { get { return GetField<string>(C_OrganizationName, string.Empty); } }
        public string OrgStateCode { get { return GetField<string>(C_OrganizationSTATETERRITORYCODE, string.Empty); } }
        public string OrgTypeCode { get { return GetField<string>(C_OrganizationTYPECODE, string.Empty); } }
        public string OrgIDCode { get { return GetField<string>(C_OrganizationIDENTITYCODE, string.Empty); } }
        public int UserPK { get { return GetField<int>(C_UserPK, int.MinValue); } }
        public string AccountName { get { return GetField<string>(C_AccountName, string.Empty); } }
        public string AccountRelationship { get { return GetField<string>(C_AccountRelationship, string.Empty); } }
        
        /// <summary>
        /// Constructor for Row Class.
        /// </summary>
        /// <param name="view">Datatable</param>
        /// <param name="row">Datarow</param>
		public TraxPersonNonUsersViewList2Row(Elledor.DataAccess.Common.Table view, System.Data.DataRow row):  base(view, row)
		{ }
		
		/// <summary>
		/// Convert all row values to a delimited string.
		/// </summary>
		/// <returns>Returns a delimited string of all row values.</returns>
        public override string ToString()
        {
            // Builds a pipe-separated "name=value" list in a fixed order, for example
            // "TraxPersonNonUsersViewList2Row Row | PK=7 | IDCode=A1 | ...".
            StringBuilder output = new StringBuilder();

            output.Append("TraxPersonNonUsersViewList2Row Row");
            // Each value comes through its property getter, so any defaults supplied to GetField
            // also show up in this output.
            output.Append(" | " + C_PK + "=");
            output.Append(PK);
            output.Append(" | " + C_IDENTITYCODE + "=");
            output.Append(IDCode);
            output.Append(" | " + C_FullName + "=");
            output.Append(FullName);
            output.Append(" | " + C_OrganizationPK + "=");
            output.Append(OrgPK);
            output.Append(" | " + C_OrganizationName + "=");
            output.Append(OrgName);
            output.Append(" | " + C_OrganizationSTATETERRITORYCODE + "=");
            output.Append(OrgStateCode);
            output.Append(" | " + C_OrganizationTYPECODE + "=");
            output.Append(OrgTypeCode);
            output.Append(" | " + C_OrganizationIDENTITYCODE + "=");
            output.Append(OrgIDCode);
            output.Append(" | " + C_UserPK + "=");
            output.Append(UserPK);
            output.Append(" | " + C_AccountName + "=");
            output.Append(AccountName);
            output.Append(" | " + C_AccountRelationship + "=");
            output.Append(AccountRelationship);

            // The string has no trailing separator; AccountRelationship is always the last pair.
            return output.ToString();
        }
	}
}
