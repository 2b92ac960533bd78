/*
 * Builds a read-only list of assignments joined to their organization, assignment level text,
 * state and organization-type text, linked accounts, and the current user's aggregated
 * permissions, and exposes each result row through typed accessors. The constructor registers
 * column labels, default columns, a map from each view column to its source table alias and
 * column, and the available filters, then calls PostConstructor once all of those exist.
 * BuildFromSelectionString supplies the FROM and JOIN text used by Fill and by the base class's
 * selects. It embeds UserID, so UserID has to be set before a select is built. Fill returns
 * distinct values of one column for a drop-down, optionally narrowed by a prefix, and
 * OverrideFilter swaps in an organization-hierarchy clause for filters that ask to include
 * children.
 */
namespace Elledor.DataAccess.Views.Incident
{
    using System.Collections.Generic; // Provides generic classes and interfaces.
    using System.Text; // Provides classes and abstract base classes to encode and decode characters.

    using Elledor.DataAccess.Common; // Provides generalized classes and interfaces that support data access.
    using Elledor.DataAccess.Interface; // Provides classes and interfaces for data access.
    using Elledor.DataAccess.Model.Incident; // Provides classes and interfaces to map database data to object data.

    /// <summary>
    /// TraxAssignmentViewList2 table class implementation
    /// </summary>
    public class TraxAssignmentViewList2 : IViewBaseClass
    {
        /// <summary>The <see cref="IList{TraxAssignmentViewList2Row}"/> for the <see cref="TraxAssignmentViewList2"/>.</summary>
        public IList<TraxAssignmentViewList2Row> Rows
        {
            // Each read builds a new wrapper around this view, and its indexer reads DataTable at
            // call time, so rows loaded by a later fill are visible through a wrapper obtained
            // earlier.
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        /// <summary>Indexer for the <see cref="TraxAssignmentViewList2"/>.</summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public new TraxAssignmentViewList2Row this[int index]
        {
            get
            {
                // Checks bounds so that -1 or Count raises ArgumentOutOfRangeException; with 3
                // rows, only indices 0, 1 and 2 are valid, and each call returns a new row object
                // over the same DataRow.
                if ((0 <= index) && (index < base.DataTable.Rows.Count))
                    return new TraxAssignmentViewList2Row(this, base.DataTable.Rows[index]);
                else
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        /// <summary>Constructor for <see cref="TraxAssignmentViewList2"/>.</summary>
        public TraxAssignmentViewList2(bool allowCreate)
            : this()
        {
            // The chained parameterless constructor runs first, so all field, filter and
            // PostConstructor setup is finished before AllowCreate is assigned.
            AllowCreate = allowCreate;
        }
        
 		/// <summary>Constructor for <see cref="TraxAssignmentViewList2"/>.</summary>
		public TraxAssignmentViewList2() : 
			base("Incident", "TraxAssignmentViewList2", TraxAssignmentViewList2Row.C_OrganizationPK, 
                "TraxAssignmentViewList2Row")
			{
				// The base call passes the schema name, the view name, the organization key column
				// and the row type name; the view's own PK column is then marked as the identity
				// column.
				IdentityColumn = TraxAssignmentViewList2Row.C_PK;

                // Maps each view column name to a human-readable label; Dictionary.Add throws
                // ArgumentException on a repeated key, so each column constant can be added only
                // once.
                TableFields = new Dictionary<string, string>(); 
				TableFields.Add(TraxAssignmentViewList2Row.C_PK, "Primary Key");
				TableFields.Add(TraxAssignmentViewList2Row.C_IdentityCode, "Identity");
				TableFields.Add(TraxAssignmentViewList2Row.C_Level, "Level");
				TableFields.Add(TraxAssignmentViewList2Row.C_Description, "Description");
				TableFields.Add(TraxAssignmentViewList2Row.C_OrganizationPK, "Organization PK");
				TableFields.Add(TraxAssignmentViewList2Row.C_OrganizationIdentityCode, "Organization Identity");
				TableFields.Add(TraxAssignmentViewList2Row.C_OrganizationName, "Organization Name");
				TableFields.Add(TraxAssignmentViewList2Row.C_OrganizationStateTerritoryCode, "Organization State Code");
				TableFields.Add(TraxAssignmentViewList2Row.C_OrganizationStateTerritoryName, "Organization State");
				TableFields.Add(TraxAssignmentViewList2Row.C_OrganizationTypeCode, "Organization Type Code");
				TableFields.Add(TraxAssignmentViewList2Row.C_OrganizationType, "Organization Type");
				TableFields.Add(TraxAssignmentViewList2Row.C_AllowUpdate, "Allow Update");
				TableFields.Add(TraxAssignmentViewList2Row.C_AllowDelete, "Allow Delete");
                 TableFields.Add(TraxAssignmentViewList2Row.C_AllowPrint, "Allow Print");
				TableFields.Add(TraxAssignmentViewList2Row.C_RowID, "RowID");
				TableFields.Add(TraxAssignmentViewList2Row.C_RowCreated, "RowCreated");
				TableFields.Add(TraxAssignmentViewList2Row.C_RowVersion, "RowVersion");
				TableFields.Add(TraxAssignmentViewList2Row.C_RowStatus, "RowStatus");
				TableFields.Add(TraxAssignmentViewList2Row.C_AccountName, "Account Name");
				TableFields.Add(TraxAssignmentViewList2Row.C_AccountRelationship, "Account Relationship");
		
                // Adds the default columns in this order: Description, then Level, then
                // OrganizationName.
                this.DefaultColumns.Add(TraxAssignmentViewList2Row.C_Description);
                this.DefaultColumns.Add(TraxAssignmentViewList2Row.C_Level);
                this.DefaultColumns.Add(TraxAssignmentViewList2Row.C_OrganizationName);

				// Links each view column to a source alias and column; Fill builds its select
				// expression as alias.column from these entries, so each alias string here must
				// match an alias that BuildFromSelectionString declares.
				this.TableFieldNamesAdd("TraxAssignment", TraxAssignmentTable.TraxIDCol, 
					TraxAssignmentViewList2Row.C_PK);
				this.TableFieldNamesAdd("TraxAssignment", TraxAssignmentTable.IdentityCodeCol, 
					TraxAssignmentViewList2Row.C_IdentityCode);
				// Level comes from the unaliased Reference join, which BuildFromSelectionString
				// restricts to the assignment-level category, so the view shows the reference
				// description rather than the raw level code.
				this.TableFieldNamesAdd("Reference", ReferenceTable.DescriptionCol, 
					TraxAssignmentViewList2Row.C_Level);
				this.TableFieldNamesAdd("TraxAssignment", TraxAssignmentTable.DescriptionCol, 
					TraxAssignmentViewList2Row.C_Description);
				this.TableFieldNamesAdd("TraxAssignment", TraxAssignmentTable.OrgTraxIDCol, 
					TraxAssignmentViewList2Row.C_OrganizationPK);
				this.TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.IdentityCodeCol, 
					TraxAssignmentViewList2Row.C_OrganizationIdentityCode);
				this.TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.NameCol, 
					TraxAssignmentViewList2Row.C_OrganizationName);
				this.TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.StateTerritoryCodeCol, 
					TraxAssignmentViewList2Row.C_OrganizationStateTerritoryCode);
				// stateReference and otypeReference are both the Reference table under other
				// aliases, each joined with its own category, so the same DescriptionCol gives the
				// state name here and the organization type name below.
				this.TableFieldNamesAdd("stateReference", ReferenceTable.DescriptionCol, 
					TraxAssignmentViewList2Row.C_OrganizationStateTerritoryName);
				this.TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.TypeCodeCol, 
					TraxAssignmentViewList2Row.C_OrganizationTypeCode);
				this.TableFieldNamesAdd("otypeReference", ReferenceTable.DescriptionCol, 
					TraxAssignmentViewList2Row.C_OrganizationType);
				this.TableFieldNamesAdd("TraxAssignment", TraxAssignmentTable.RowIDCol, 
					TraxAssignmentViewList2Row.C_RowID);
				this.TableFieldNamesAdd("TraxAssignment", TraxAssignmentTable.RowCreatedCol, 
					TraxAssignmentViewList2Row.C_RowCreated);
				this.TableFieldNamesAdd("TraxAssignment", TraxAssignmentTable.RowVersionCol, 
					TraxAssignmentViewList2Row.C_RowVersion);
				this.TableFieldNamesAdd("TraxAssignment", TraxAssignmentTable.RowStatusCol, 
					TraxAssignmentViewList2Row.C_RowStatus);
				// Account name and relationship come from the Account and AccountRef joins, which
				// reach the organization through the permission subquery.
				this.TableFieldNamesAdd("Account", AccountTable.NameCol, 
					TraxAssignmentViewList2Row.C_AccountName);
				this.TableFieldNamesAdd("AccountRef", ReferenceTable.DescriptionCol, 
					TraxAssignmentViewList2Row.C_AccountRelationship);
                // These three columns come from the grouped UserPermissions subquery, where each
                // is MAX of a value cast to INT; that is why the row properties read them as int.
                this.TableFieldNamesAdd("UserPermissions", UserPermissionsTable.ItemUpdateCol, 
					TraxAssignmentViewList2Row.C_AllowUpdate);
                this.TableFieldNamesAdd("UserPermissions", UserPermissionsTable.ItemDeleteCol, 
					TraxAssignmentViewList2Row.C_AllowDelete);
                this.TableFieldNamesAdd("UserPermissions", UserPermissionsTable.ItemPrintCol, 
					TraxAssignmentViewList2Row.C_AllowPrint);
	
				// Registers the filters the base class can apply, each with its default value; key
				// columns use number filters with "0", and text columns use like/in filters with
				// an empty string.
				AddFilterNumber(TraxAssignmentViewList2Row.C_PK, 
                    "0");
				AddFilterLikeIn(TraxAssignmentViewList2Row.C_IdentityCode, 
                    "");
				AddFilterLikeIn(TraxAssignmentViewList2Row.C_Level, 
                    "");
				AddFilterLikeIn(TraxAssignmentViewList2Row.C_Description, 
                    "");
				// OrganizationPK and OrganizationName are registered with an extra true argument,
				// and they are the two fields that OverrideFilter replaces with a hierarchy clause
				// when a filter has IncludeChildren set.
				AddFilterNumber(TraxAssignmentViewList2Row.C_OrganizationPK, 
                    "0",
                    true);
				AddFilterLikeIn(TraxAssignmentViewList2Row.C_OrganizationIdentityCode, 
                    "");
				AddFilterLikeIn(TraxAssignmentViewList2Row.C_OrganizationName,
                     "",
                     true);
				AddFilterLikeIn(TraxAssignmentViewList2Row.C_OrganizationStateTerritoryCode, 
                    "");
				AddFilterLikeIn(TraxAssignmentViewList2Row.C_OrganizationStateTerritoryName, 
                    "");
				AddFilterLikeIn(TraxAssignmentViewList2Row.C_OrganizationTypeCode, 
                    "");
				AddFilterLikeIn(TraxAssignmentViewList2Row.C_OrganizationType, 
                    "");
				AddFilterLikeIn(TraxAssignmentViewList2Row.C_AccountName, 
                    "");
				AddFilterLikeIn(TraxAssignmentViewList2Row.C_AccountRelationship, 
                    "");
				// The permission flags use equality filters with a null default.
				AddFilterEqual(TraxAssignmentViewList2Row.C_AllowDelete, 
                    null);
				AddFilterEqual(TraxAssignmentViewList2Row.C_AllowUpdate, 
                    null);
				AddFilterEqual(TraxAssignmentViewList2Row.C_AllowPrint, 
                    null);

            // Runs only after every label, mapping and filter above is registered.
            PostConstructor();
		}

        /// <summary>Drop down tables.</summary>
        /// <param name="field"></param>
        /// <param name="userID"></param>
        /// <param name="startsWith"></param>
        /// <returns></returns>
        public List<string> Fill(string field, int userID, string startsWith)
        {
            // Set first because BuildFromSelectionString writes UserID into the permission
            // subquery; the value stays on this instance for any later query.
            this.UserID = userID;

            List<string> retList = new List<string>();

            string sourceField = null;
            string matchField = null;
            // Only a field mapped through TableFieldNamesAdd with a non-empty source table yields
            // a column; for an unknown or unmapped field the empty list is returned without a
            // query. Example: "OrganizationName" gives "TraxOrganization." followed by the
            // organization name column.
            if (TableFieldNames.ContainsKey(field))
            {
                if (!string.IsNullOrEmpty(TableFieldNames[field].SourceTable))
                    sourceField = string.Format("{0}.{1}", TableFieldNames[field].SourceTable, TableFieldNames[field].SourceField.Name);
            }

            if (string.IsNullOrEmpty(sourceField))
                return retList;

            // With no separate match expression, the selected value and the ORDER BY column are
            // the same expression.
            if (matchField == null) matchField = sourceField;

            this.Recycle();
            StringBuilder sbBuffer = new StringBuilder();
            // DISTINCT removes repeats that the joins produce, such as one row per linked account,
            // and the single output column is read back by position below.
            sbBuffer.Append(string.Format("SELECT Distinct {0} AS ItemValue", matchField));
            sbBuffer.Append(this.BuildFromSelectionString());
            SelectCommandText = sbBuffer.ToString();

            StringBuilder sbWhere = new StringBuilder();
            // The prefix is applied only when startsWith is non-empty, the field has a registered
            // filter and that filter lists STARTWITH; otherwise startsWith is ignored and every
            // distinct value comes back. Example: "Ab" becomes the LIKE value "Ab%" bound to
            // @ItemValue.
            if (!string.IsNullOrEmpty(startsWith))
            {
                if (FilterFields.ContainsKey(field))
                {
                    if (System.Array.IndexOf(FilterFields[field].Operations, "STARTWITH") >= 0)
                    {
                        Parameter startsWithParm = new Parameter(sourceField, Parameter.DataType.String, startsWith + "%", "@ItemValue", Parameter.Operator.LIKE);
                        this.AddSelectParameter(startsWithParm);
                        sbWhere.Append(" Where ");
                        sbWhere.Append(startsWithParm.Clause);
                    }
                }
            }

            // ORDER BY is appended after the optional Where, so SelectWhereText carries both the
            // filter and the sort on the source column.
            sbWhere.Append(string.Format(" ORDER BY {0}", sourceField));
            SelectWhereText = sbWhere.ToString();
            this.Fill();

            // Each row's first column is read with DataUtility.ReadString; an empty result leaves
            // the list empty.
            if (DataTable.Rows.Count > 0)
            {
                foreach (System.Data.DataRow dr in base.DataTable.Rows)
                {
                    retList.Add(DataUtility.ReadString(dr[0]));
                }
            }

            return retList;
        }

        /// <summary>Builds the base string for building selects.</summary>
        /// <returns></returns>
        protected override string BuildFromSelectionString()
        {
            // Every join is an INNER JOIN, so an assignment is listed only when it has a matching
            // Trax row, organization, permission group, account link, account, relationship
            // reference, level reference, state reference and organization-type reference; a
            // missing match in any of them drops the row.
            StringBuilder sbFromClause = new StringBuilder();
            sbFromClause.Append(" FROM");
            sbFromClause.Append(" TraxAssignment");
            sbFromClause.Append(" INNER JOIN Trax ON");
            sbFromClause.Append(string.Format(" TraxAssignment.{0}", TraxAssignment.C_TRAXID));
            sbFromClause.Append(" =");
            sbFromClause.Append(string.Format(" Trax.{0}", Trax.C_TRAXID));

            sbFromClause.Append(" INNER JOIN TraxOrganization ON");
            sbFromClause.Append(string.Format(" TraxAssignment.{0}", TraxAssignment.C_ORGTRAXID));
            sbFromClause.Append(" =");
            sbFromClause.Append(string.Format(" TraxOrganization.{0}", TraxOrganization.C_TRAXID));

            // User Permissions for User Organizations
            sbFromClause.Append(" INNER JOIN");
            // This derived table keeps only the current user's permission rows whose type code is
            // the organization type and whose ItemRead is 1, grouped by user, organization,
            // account relationship and type code.
            sbFromClause.Append(string.Format(" (select {0}", UserPermissions.C_USERID));
            sbFromClause.Append(string.Format(", {0}", UserPermissions.C_ORGTRAXID));
            sbFromClause.Append(string.Format(", {0}", UserPermissions.C_ACCOUNTRELATIONSHIP));
            sbFromClause.Append(string.Format(", {0}", UserPermissions.C_TYPECODE));
            // MAX over the value cast to INT merges the rows of one group, so a flag is 1 when any
            // row in the group grants it; rows with ItemUpdate 0 and 1 for the same organization
            // and relationship give ItemUpdate 1.
            sbFromClause.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMREAD));
            sbFromClause.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMUPDATE));
            sbFromClause.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMDELETE));
            sbFromClause.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMPRINT));
            sbFromClause.Append(" from UserPermissions ");
            // UserID and the two other values are written into the SQL text as literals, not
            // passed as parameters.
            sbFromClause.Append(string.Format(" where {0} = {1} and {2} = {3} and {4} = {5}", 
                                            UserPermissions.C_USERID, this.UserID, 
                                            UserPermissions.C_TYPECODE, (int)Reference.ReferenceType.ORGTYPE,
                                            UserPermissions.C_ITEMREAD, 1));
            sbFromClause.Append(string.Format("  group by  {0}, {1}, {2}, {3}", 
                                                                        UserPermissions.C_USERID,
                                                                        UserPermissions.C_ORGTRAXID, 
                                                                        UserPermissions.C_ACCOUNTRELATIONSHIP,
                                                                        UserPermissions.C_TYPECODE));
            // The derived table is aliased UserPermissions, so later UserPermissions.column
            // references read the grouped and aggregated columns rather than the base table.
            sbFromClause.Append(") UserPermissions");
            sbFromClause.Append(" ON");
            sbFromClause.Append(string.Format(" UserPermissions.{0}", UserPermissions.C_ORGTRAXID));
            sbFromClause.Append(" =");
            sbFromClause.Append(string.Format(" TraxOrganization.{0}", TraxOrganization.C_TRAXID));

            // User Organization Accounts
            sbFromClause.Append(" INNER JOIN TraxOrganizationAccount ON");
            sbFromClause.Append(string.Format(" TraxOrganizationAccount.{0}", TraxOrganizationAccount.C_TRAXID));
            sbFromClause.Append(" =");
            sbFromClause.Append(string.Format(" UserPermissions.{0}", UserPermissions.C_ORGTRAXID));

            sbFromClause.Append(" INNER JOIN Account ON");
            sbFromClause.Append(string.Format(" Account.{0}", Account.C_ACCOUNTID));
            sbFromClause.Append(" =");
            sbFromClause.Append(string.Format(" TraxOrganizationAccount.{0}", TraxOrganizationAccount.C_ACCOUNTID));

            // AccountRef turns the relationship code into its description; putting the category in
            // the ON clause keeps codes from other categories from matching.
            sbFromClause.Append(" INNER JOIN Reference AccountRef ON");
            sbFromClause.Append(string.Format(" UserPermissions.{0}", UserPermissions.C_ACCOUNTRELATIONSHIP));
            sbFromClause.Append(" =");
            sbFromClause.Append(string.Format(" AccountRef.{0}", Reference.C_CODE));
            sbFromClause.Append(" AND");
            sbFromClause.Append(string.Format(" AccountRef.{0}", Reference.C_REFERENCECATEGORYID));
            sbFromClause.Append(string.Format(" = {0}", ((int)Reference.ReferenceType.ACCOUNTTYPE).ToString()));

            // This join stays unaliased because the Level mapping in the constructor uses the
            // alias "Reference".
            sbFromClause.Append(" INNER JOIN Reference ON");
            sbFromClause.Append(string.Format(" TraxAssignment.{0}", TraxAssignment.C_LEVEL));
            sbFromClause.Append(" =");
            sbFromClause.Append(string.Format(" Reference.{0}", Reference.C_CODE));
            sbFromClause.Append(" AND");
            sbFromClause.Append(string.Format(" Reference.{0}", Reference.C_REFERENCECATEGORYID));
            sbFromClause.Append(string.Format(" = {0}", ((int)Reference.ReferenceType.TRAXASSIGNMENTLEVEL).ToString()));

            // Resolves the organization's state code within the state category; this alias feeds
            // OrganizationStateTerritoryName.
            sbFromClause.Append(" INNER JOIN Reference stateReference ON");
            sbFromClause.Append(string.Format(" TraxOrganization.{0}", TraxOrganization.C_STATETERRITORYCODE));
            sbFromClause.Append(" =");
            sbFromClause.Append(string.Format(" stateReference.{0}", Reference.C_CODE));
            sbFromClause.Append(" AND");
            sbFromClause.Append(string.Format(" stateReference.{0}", Reference.C_REFERENCECATEGORYID));
            sbFromClause.Append(string.Format(" = {0}", ((int)Reference.ReferenceType.STATE).ToString()));

            // Resolves the organization type code within the organization-type category, the same
            // category used in the permission subquery.
            sbFromClause.Append(" INNER JOIN Reference otypeReference ON");
            sbFromClause.Append(string.Format(" TraxOrganization.{0}", TraxOrganization.C_TYPECODE));
            sbFromClause.Append(" =");
            sbFromClause.Append(string.Format(" otypeReference.{0}", Reference.C_CODE));
            sbFromClause.Append(" AND");
            sbFromClause.Append(string.Format(" otypeReference.{0}", Reference.C_REFERENCECATEGORYID));
            sbFromClause.Append(string.Format(" = {0}", ((int)Reference.ReferenceType.ORGTYPE).ToString()));

            return sbFromClause.ToString();
        }

        /// <summary>Finds the view field based on the filter's field.</summary>
        /// <param name="f"></param>
        /// <param name="parmfiltercount"></param>
        /// <returns></returns>
        protected override string OverrideFilter(IFilterData f, int parmfiltercount)
        {
            // Returns null when f is null, when IncludeChildren is false, or when the field is
            // neither organization column.
            string clause = null;

            if (f != null)
            {
                if (f.IncludeChildren)
                {
                    // Both branches target this view's OrganizationPK column: a key filter matches
                    // on the organization view's PK, and a name filter matches on the organization
                    // view's Name, so a name filter ends up restricting rows by organization key.
                    // parmfiltercount is passed through unchanged.
                    if (f.Field == TraxAssignmentViewList2Row.C_OrganizationPK)
                    {   
                        clause = BuildOrgChildrenFilterString(TraxOrganizationViewList2Row.C_PK, TraxAssignmentViewList2Row.C_OrganizationPK, f, parmfiltercount);
                    }
                    else if (f.Field == TraxAssignmentViewList2Row.C_OrganizationName)
                    {   //  Get the ids of all from orgs that are orgs and then add the rest of them.
                        clause = BuildOrgChildrenFilterString(TraxOrganizationViewList2Row.C_Name, TraxAssignmentViewList2Row.C_OrganizationPK, f, parmfiltercount);
                    }
                }
            }

            return clause;
        }

        /// <summary>Strongly-typed and parameterized wrapper for the <see cref="Table.DataTable"/>.</summary>
        private sealed class TypedReadOnlyTableWrapper 
            : ReadOnlyTableWrapper<TraxAssignmentViewList2Row>
        {
            /// <summary>Constructor for TypedReadOnlyTableWrapper</summary>
            public TypedReadOnlyTableWrapper(Elledor.DataAccess.Common.Table table)
                : base(table)
            {
            }

            /// <summary>Indexer for the TypedReadOnlyTableWrapper</summary>
            /// <param name="index"></param>
            /// <returns></returns>
            public override TraxAssignmentViewList2Row this[int index]
            {
                // This indexer has no bounds check of its own, so an out-of-range index surfaces
                // as the IndexOutOfRangeException thrown by DataRowCollection.
                get { return new TraxAssignmentViewList2Row(this.Table, this.Table.DataTable.Rows[index]); }
                // Writes go to NotSupported, so the list returned by Rows cannot be used to
                // replace rows.
                set { NotSupported(); }
            }

        }
    }

    /// <summary>
    /// Wraps one DataRow of the view; each property reads its column by name through GetField,
    /// passing the type to read and a default value.
    /// </summary>
    public class TraxAssignmentViewList2Row: Elledor.DataAccess.Common.Row
    {
        /// <summary>Constructor for <see cref="TraxAssignmentViewList2Row"/></summary>
        /// <param name="view"></param>
        /// <param name="row"></param>
        public TraxAssignmentViewList2Row(Elledor.DataAccess.Common.Table view, System.Data.DataRow row) : base (view, row) {}

        //  Property domain members.

        /// <summary>Gets the value of PK Column.</summary>
		public int PK
        {
			// Keys are read as int with int.MinValue as the default value, and text columns use
			// string.Empty as their default.
			get { return GetField<int>(C_PK, int.MinValue); }
		}

        /// <summary>Gets the value of IdentityCode Column.</summary>
		public string IdentityCode
        {
			get { return GetField<string>(C_IdentityCode, string.Empty); }
		}

        /// <summary>Gets the value of Level Column.</summary>
		public string Level
        {
			get { return GetField<string>(C_Level, string.Empty); }
		}

        /// <summary>Gets the value of Description Column.</summary>
		public string Description
        {
			get { return GetField<string>(C_Description, string.Empty); }
		}

        /// <summary>Gets the value of OrganizationPK Column.</summary>
		public int OrganizationPK
        {
			// OrganizationPK is also the column that the constructor passes to the base class and
			// that the hierarchy filters in OverrideFilter target.
			get { return GetField<int>(C_OrganizationPK, int.MinValue); }
		}

        /// <summary>Gets the value of OrganizationIdentityCode Column.</summary>
		public string OrganizationIdentityCode
        {
			get { return GetField<string>(C_OrganizationIdentityCode, string.Empty); }
		}

        /// <summary>Gets the value of OrganizationStateTerritoryCode Column.</summary>
		public string OrganizationStateTerritoryCode
        {
			get { return GetField<string>(C_OrganizationStateTerritoryCode, string.Empty); }
		}

        /// <summary>Gets the value of OrganizationName Column.</summary>
		public string OrganizationName
        {
			get { return GetField<string>(C_OrganizationName, string.Empty); }
		}

        /// <summary>Gets the value of OrganizationStateTerritoryName Column.</summary>
		public string OrganizationStateTerritoryName
        {
			get { return GetField<string>(C_OrganizationStateTerritoryName, string.Empty); }
		}

        /// <summary>Gets the value of OrganizationTypeCode Column.</summary>
		public string OrganizationTypeCode
        {
			get { return GetField<string>(C_OrganizationTypeCode, string.Empty); }
		}

        /// <summary>Gets the value of OrganizationType Column.</summary>
		public string OrganizationType
        {
			get { return GetField<string>(C_OrganizationType, string.Empty); }
		}

        /// <summary>Gets the value of AccountName Column.</summary>
		public string AccountName
        {
			get { return GetField<string>(C_AccountName, string.Empty); }
		}

        /// <summary>Gets the value of AccountRelationship Column.</summary>
		public string AccountRelationship
        {
			get { return GetField<string>(C_AccountRelationship, string.Empty); }
		}

        /// <summary>Gets the value of AllowUpdate Column.</summary>
		public bool AllowUpdate
        {
            // The permission columns hold the int results of MAX(CAST(... AS INT)), so only
            // exactly 1 maps to true, and the default value 0 maps to false.
            get { return GetField<int>(C_AllowUpdate,0) == 1 ? true : false; }
		}

        /// <summary>Gets the value of AllowDelete Column.</summary>
		public bool AllowDelete
        {
            get { return GetField<int>(C_AllowDelete, 0) == 1 ? true : false; }
		}
 

        /// <summary>Gets the value of AllowPrint Column.</summary>
        public bool AllowPrint
        {
            get { return GetField<int>(C_AllowPrint, 0) == 1 ? true : false; }
        }
 
        /// <summary>Gets the value of RowID Column.</summary>
        public override System.Guid RowID
        {
            // These row metadata members override base Row members, with Guid.Empty and
            // DateTime.MinValue as default values.
            get { return GetField<System.Guid>(C_RowID, System.Guid.Empty);}
        }

        /// <summary>Gets the value of RowCreated Column.</summary>
		public override System.DateTime RowCreated 
        {
			get { return GetField<System.DateTime>(C_RowCreated, System.DateTime.MinValue); }
		}

        /// <summary>Gets the value of RowVersion Column.</summary>
        public override System.DateTime RowVersion 
		{
			get { return GetField<System.DateTime>(C_RowVersion, System.DateTime.MinValue); }
		}

        /// <summary>Gets the value of RowStatus Column.</summary>
        public override string RowStatus
		{
			get { return GetField<string>(C_RowStatus, string.Empty); }
		}

        #region Field domain members.

		/// <summary>
		/// These strings are the result column names; the same constants key TableFields,
		/// TableFieldNamesAdd, the filters and GetField, so renaming one changes every one of those
		/// lookups together.
		/// </summary>
		public static readonly string C_PK = "PK";
		public static readonly string C_IdentityCode = "IdentityCode";
		public static readonly string C_Level = "Level";
		public static readonly string C_Description = "Description";
		public static readonly string C_OrganizationPK = "OrganizationPK";
		public static readonly string C_OrganizationIdentityCode = "OrganizationIdentityCode";
		public static readonly string C_OrganizationName = "OrganizationName";
		public static readonly string C_OrganizationStateTerritoryCode = "OrganizationStateTerritoryCode";
		public static readonly string C_OrganizationStateTerritoryName = "OrganizationStateTerritoryName";
		public static readonly string C_OrganizationTypeCode = "OrganizationTypeCode";
		public static readonly string C_OrganizationType = "OrganizationType";
		public static readonly string C_AllowUpdate = "AllowUpdate";
		public static readonly string C_AllowDelete = "AllowDelete";
		public static readonly string C_AllowPrint = "AllowPrint";
		public static readonly string C_AccountName = "AccountName";
		public static readonly string C_AccountRelationship = "AccountRelationship";
		public static readonly string C_RowID = "RowID";
		public static readonly string C_RowCreated = "RowCreated";
 		public static readonly string C_RowVersion = "RowVersion";
		public static readonly string C_RowStatus = "RowStatus";
		#endregion
	
	    /// <summary>Returns a string representing the <see cref="TraxAssignmentViewList2Row"/>.</summary>
		public override string ToString()
		{
			// To simplify testing
			System.Text.StringBuilder buffer = new System.Text.StringBuilder();

			// Produces one line such as "TraxAssignmentViewList2Row Row | PK=12 |
			// IdentityCode=A1", with each further pair added as " | name=value" using the property
			// getters above.
			buffer.Append("TraxAssignmentViewList2Row Row");
				buffer.Append(" | " + C_PK + "=");
				buffer.Append(this.PK);
				buffer.Append(" | " + C_IdentityCode + "=");
				buffer.Append(this.IdentityCode);
				buffer.Append(" | " + C_Level + "=");
				buffer.Append(this.Level);
				buffer.Append(" | " + C_Description + "=");
				buffer.Append(this.Description);
				buffer.Append(" | " + C_OrganizationPK + "=");
				buffer.Append(this.OrganizationPK);
				buffer.Append(" | " + C_OrganizationName + "=");
				buffer.Append(this.OrganizationName);
				buffer.Append(" | " + C_AllowUpdate + "=");
			    buffer.Append(this.AllowUpdate);
				buffer.Append(" | " + C_AllowDelete + "=");
				buffer.Append(this.AllowDelete);
				buffer.Append(" | " + C_Description + "=");
				buffer.Append(this.Description);
				buffer.Append(" | " + C_OrganizationPK + "=");
				buffer.Append(this.OrganizationPK);
				buffer.Append(" | " + C_OrganizationIdentityCode + "=");
				buffer.Append(this.OrganizationIdentityCode);
				buffer.Append(" | " + C_OrganizationName + "=");
				buffer.Append(this.OrganizationName);
				buffer.Append(" | " + C_OrganizationStateTerritoryName + "=");
				buffer.Append(this.OrganizationStateTerritoryName);
				buffer.Append(" | " + C_OrganizationTypeCode + "=");
				buffer.Append(this.OrganizationTypeCode);
				buffer.Append(" | " + C_OrganizationType + "=");
				buffer.Append(this.OrganizationType);
				buffer.Append(" | " + C_AccountName + "=");
				buffer.Append(this.AccountName);
				buffer.Append(" | " + C_AccountRelationship + "=");
				buffer.Append(this.AccountRelationship);
				buffer.Append(" | " + C_AllowUpdate + "=");
			    buffer.Append(this.AllowUpdate);
				buffer.Append(" | " + C_AllowDelete + "=");
				buffer.Append(this.AllowDelete);
				buffer.Append(" | " + C_AllowPrint + "=");
				buffer.Append(this.AllowPrint);
				buffer.Append(" | " + C_RowID + "=");
				buffer.Append(this.RowID);
				buffer.Append(" | " + C_RowCreated + "=");
				buffer.Append(this.RowCreated);
				buffer.Append(" | " + C_RowVersion + "=");
				buffer.Append(this.RowVersion);
				buffer.Append(" | " + C_RowStatus + "=");
				buffer.Append(this.RowStatus);

			return buffer.ToString();
		}
    }
}
