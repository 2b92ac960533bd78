/*
 * Describes a read-only view of organizations joined with their Trax records, the current user's
 * combined permissions, linked accounts, reference descriptions, resource state and an optional
 * parent organization, and turns each result row into a TraxOrganizationViewList2Row. The
 * constructor registers display labels, default columns, the mapping from view columns to source
 * aliases and columns, and the filters each column accepts, and BuildFromSelectionString supplies
 * the shared FROM clause. Fill(field, userID, startsWith) reuses that FROM clause to fetch the
 * distinct values of one column, for example to populate a pick list. UserID must be set before
 * the FROM clause is built, because the permissions subquery writes it directly into the SQL text.
 * OverrideFilter replaces the normal clause with an organization-hierarchy clause when a filter
 * asks to include children.
 */
#pragma warning disable 1591

namespace Elledor.DataAccess.Views.Incident
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;
    using Elledor.DataAccess.Common;
    using Elledor.DataAccess.Interface;
    using Elledor.DataAccess.Model.Incident;

    public class TraxOrganizationViewList2 : IViewBaseClass, IViewList
    {
        /// <summary>
        /// Each get returns a new wrapper that reads through to DataTable, so the list shows
        /// whatever the most recent Fill loaded rather than a snapshot.
        /// </summary>
        public IList<TraxOrganizationViewList2Row> Rows
        {
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        /// <summary>
        /// Valid indexes run from 0 to DataTable.Rows.Count - 1. Any other index, including every
        /// index on an empty result, throws ArgumentOutOfRangeException. Each call wraps the same
        /// DataRow in a new row object.
        /// </summary>
        public TraxOrganizationViewList2Row this[int index]
        {
            get
            {
                if (index >= 0 && index < DataTable.Rows.Count)
                    return new TraxOrganizationViewList2Row(this, DataTable.Rows[index]);
                throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Presents the table's rows as an IList of typed rows for Rows; the setter calls
        /// NotSupported, so callers cannot replace elements through the list.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxOrganizationViewList2Row>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }

            public override TraxOrganizationViewList2Row this[int index]
            {
                // This indexer has no range check of its own, so an out-of-range index is rejected
                // by DataTable.Rows.
                get { return new TraxOrganizationViewList2Row(this.Table, this.Table.DataTable.Rows[index]); }
                set { NotSupported(); }
            }
        }

        /// <summary>
        /// Chains to the parameterless constructor so that every label, mapping and filter is
        /// registered before AllowCreate is set.
        /// </summary>
        public TraxOrganizationViewList2 (bool allowCreate) : this()
        {
             this.AllowCreate = allowCreate;
        }

        /// <summary>
        /// Passes the schema name, view name, key column and row type name to the base class, then
        /// makes PK the identity column.
        /// </summary>
        public TraxOrganizationViewList2 () : base("Incident", "TraxOrganizationViewList2", TraxOrganizationViewList2Row.C_PK, "TraxOrganizationViewList2Row")
        {
            this.IdentityColumn = TraxOrganizationViewList2Row.C_PK;
            // TableFields maps each view column name to its display label. Dictionary.Add throws
            // on a duplicate key, so each column constant may appear only once in this list.
            this.TableFields = new Dictionary<string, string>();
            TableFields.Add(TraxOrganizationViewList2Row.C_PK, "Primary Key");
            TableFields.Add(TraxOrganizationViewList2Row.C_IdentityCode, "ID");
            TableFields.Add(TraxOrganizationViewList2Row.C_Name, "Name");
            TableFields.Add(TraxOrganizationViewList2Row.C_ParentOrganizationPK, "Parent Organization PK");
            TableFields.Add(TraxOrganizationViewList2Row.C_ParentOrganizationName, "Parent Organization Name");
            TableFields.Add(TraxOrganizationViewList2Row.C_StateTerritoryCode, "State Territory Code");
            TableFields.Add(TraxOrganizationViewList2Row.C_StateTerritoryName, "State Territory");
            TableFields.Add(TraxOrganizationViewList2Row.C_OrganizationTypeCode, "Organization Type Code");
            TableFields.Add(TraxOrganizationViewList2Row.C_ReferenceTraxTypeID, "Reference Trax Type ID");
            TableFields.Add(TraxOrganizationViewList2Row.C_TraxDecodeType, "Trax Decode Type");
            TableFields.Add(TraxOrganizationViewList2Row.C_TraxIsMachineRead, "Trax IsMachineRead");
            TableFields.Add(TraxOrganizationViewList2Row.C_TraxCategory, "Trax Category");
            TableFields.Add(TraxOrganizationViewList2Row.C_TraxKind, "Trax Kind");
            TableFields.Add(TraxOrganizationViewList2Row.C_TraxType, "Trax Type");
            TableFields.Add(TraxOrganizationViewList2Row.C_OrganizationType, "Organization Type");
            TableFields.Add(TraxOrganizationViewList2Row.C_ResourceStateCode, "Resource State");
            TableFields.Add(TraxOrganizationViewList2Row.C_ResourceStateDescription, "Resource State");
            TableFields.Add(TraxOrganizationViewList2Row.C_AllowUpdate, "Allow Update");
            TableFields.Add(TraxOrganizationViewList2Row.C_AllowDelete, "Allow Delete");
            TableFields.Add(TraxOrganizationViewList2Row.C_AccountName, "Account Name");
            TableFields.Add(TraxOrganizationViewList2Row.C_AccountRelationship, "Account Relationship");
            TableFields.Add(TraxOrganizationViewList2Row.C_RowID, "Row ID");
            TableFields.Add(TraxOrganizationViewList2Row.C_RowCreated, "Row Created");
            TableFields.Add(TraxOrganizationViewList2Row.C_RowVersion, "Modified");
            TableFields.Add(TraxOrganizationViewList2Row.C_RowStatus, "Row Status");

            DefaultColumns.Add(TraxOrganizationViewList2Row.C_Name);
            DefaultColumns.Add(TraxOrganizationViewList2Row.C_IdentityCode);
            DefaultColumns.Add(TraxOrganizationViewList2Row.C_OrganizationType);
            DefaultColumns.Add(TraxOrganizationViewList2Row.C_StateTerritoryCode);

            // Each entry links a view column to a table name or alias and a source column. The
            // first argument must match a name or alias used in BuildFromSelectionString. Fill
            // reads SourceTable and SourceField.Name from these entries to build the qualified
            // column it selects and orders by.
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.TraxIDCol, TraxOrganizationViewList2Row.C_PK);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.IdentityCodeCol, TraxOrganizationViewList2Row.C_IdentityCode);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.IsExternalCol, TraxOrganizationViewList2Row.C_IsExternal);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.IsObsoleteCol, TraxOrganizationViewList2Row.C_IsObsolete);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.NameCol, TraxOrganizationViewList2Row.C_Name);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.ParentOrgTraxIDCol, TraxOrganizationViewList2Row.C_ParentOrganizationPK);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.StateTerritoryCodeCol, TraxOrganizationViewList2Row.C_StateTerritoryCode);
            // too is the parent-organization self-join. Because that join is a LEFT JOIN,
            // ParentOrganizationName is null for organizations with no parent instead of removing
            // those rows.
            TableFieldNamesAdd("too", TraxOrganizationTable.NameCol, TraxOrganizationViewList2Row.C_ParentOrganizationName);
            // rstatename, rresourcestate and AccountRef are aliases of Reference, and the
            // unaliased Reference join resolves the organization type code. Each alias is tied to
            // its own category in the FROM clause.
            TableFieldNamesAdd("rstatename", ReferenceTable.DescriptionCol, TraxOrganizationViewList2Row.C_StateTerritoryName);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.TypeCodeCol, TraxOrganizationViewList2Row.C_OrganizationTypeCode);
            TableFieldNamesAdd("Reference", ReferenceTable.DescriptionCol, TraxOrganizationViewList2Row.C_OrganizationType);
            TableFieldNamesAdd("Trax", TraxTable.ReferenceTraxTypeIDCol, TraxOrganizationViewList2Row.C_ReferenceTraxTypeID);
            TableFieldNamesAdd("Trax", TraxTable.DecodeTypeCol, TraxOrganizationViewList2Row.C_TraxDecodeType);
            TableFieldNamesAdd("Trax", TraxTable.IsMachineReadCol, TraxOrganizationViewList2Row.C_TraxIsMachineRead);
            TableFieldNamesAdd("Trax", TraxTable.CategoryCol, TraxOrganizationViewList2Row.C_TraxCategory);
            TableFieldNamesAdd("Trax", TraxTable.KindCol, TraxOrganizationViewList2Row.C_TraxKind);
            TableFieldNamesAdd("Trax", TraxTable.TypeCol, TraxOrganizationViewList2Row.C_TraxType);
            TableFieldNamesAdd("ResourceState", ResourceStateTable.ResourceStateCodeCol, TraxOrganizationViewList2Row.C_ResourceStateCode);
            TableFieldNamesAdd("rresourcestate", ReferenceTable.DescriptionCol, TraxOrganizationViewList2Row.C_ResourceStateDescription);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.RowIDCol, TraxOrganizationViewList2Row.C_RowID);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.RowCreatedCol, TraxOrganizationViewList2Row.C_RowCreated);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.RowVersionCol, TraxOrganizationViewList2Row.C_RowVersion);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.RowStatusCol, TraxOrganizationViewList2Row.C_RowStatus);
            TableFieldNamesAdd("Account", AccountTable.NameCol, TraxOrganizationViewList2Row.C_AccountName);
            TableFieldNamesAdd("AccountRef", ReferenceTable.DescriptionCol, TraxOrganizationViewList2Row.C_AccountRelationship);
            // These columns come from the grouped permissions subquery, where MAX over the
            // integer-cast flags gives 1 when any matching permission row grants the right.
            TableFieldNamesAdd("UserPermissions", UserPermissionsTable.ItemUpdateCol, TraxOrganizationViewList2Row.C_AllowUpdate);
            TableFieldNamesAdd("UserPermissions", UserPermissionsTable.ItemDeleteCol, TraxOrganizationViewList2Row.C_AllowDelete);

            // Registers the operations each column can be filtered with. Fill applies a prefix
            // search only to columns whose registered Operations contain "STARTWITH".
            AddFilterNumber(TraxOrganizationViewList2Row.C_PK, "0", true);
            AddFilterLikeIn(TraxOrganizationViewList2Row.C_IdentityCode, "");
            AddFilterLikeIn(TraxOrganizationViewList2Row.C_Name, "", true);
            AddFilterNumber(TraxOrganizationViewList2Row.C_ParentOrganizationPK, "0", true);
            AddFilterLikeIn(TraxOrganizationViewList2Row.C_ParentOrganizationName, "", true);
            AddFilterLikeIn(TraxOrganizationViewList2Row.C_StateTerritoryCode, "");
            AddFilterLikeIn(TraxOrganizationViewList2Row.C_StateTerritoryName, "");
            AddFilterLikeIn(TraxOrganizationViewList2Row.C_OrganizationTypeCode, "");
            AddFilterNumber(TraxOrganizationViewList2Row.C_ReferenceTraxTypeID, "");
            AddFilterLikeIn(TraxOrganizationViewList2Row.C_TraxDecodeType, "");
            AddFilterLikeIn(TraxOrganizationViewList2Row.C_TraxCategory, "");
            AddFilterLikeIn(TraxOrganizationViewList2Row.C_TraxKind, "");
            AddFilterLikeIn(TraxOrganizationViewList2Row.C_TraxType, "");
            AddFilterLikeIn(TraxOrganizationViewList2Row.C_OrganizationType, "");
            AddFilterNumber(TraxOrganizationViewList2Row.C_ResourceStateCode, "");
            AddFilterLikeIn(TraxOrganizationViewList2Row.C_ResourceStateDescription, "");
            AddFilterLikeIn(TraxOrganizationViewList2Row.C_AccountName, "");
            AddFilterLikeIn(TraxOrganizationViewList2Row.C_AccountRelationship, "");
            // The two permission columns take equality filters with a null starting value.
            AddFilterEqual(TraxOrganizationViewList2Row.C_AllowUpdate, null);
            AddFilterEqual(TraxOrganizationViewList2Row.C_AllowDelete, null);

            // Runs last, after every label, default column, mapping and filter has been
            // registered.
            this.PostConstructor();
        }

        /// <summary>
        /// Returns the distinct values of one view column in ascending order, optionally limited to
        /// values beginning with startsWith. For field Name with startsWith "Ab", the text is
        /// SELECT Distinct plus the TraxOrganization name column AS ItemValue, then the shared FROM
        /// clause, then Where and the LIKE parameter's clause with value "Ab%", then ORDER BY that
        /// same column. A field that has no mapping or no source table returns an empty list
        /// without running a query.
        /// </summary>
        public List<string> Fill(string field, int userID, string startsWith)
        {
            // Set first because BuildFromSelectionString, called below, embeds UserID in the
            // permissions subquery.
            UserID = userID;
            List<string> list = new List<string>();
            string tableQualifiedName = null;
            string alias = null;
            // The qualified name is the mapped alias plus the source column name, so
            // ParentOrganizationName resolves to a column on too rather than on TraxOrganization.
            if (this.TableFieldNames.ContainsKey(field))
            {
                if (!String.IsNullOrEmpty(this.TableFieldNames[field].SourceTable))
                    tableQualifiedName = String.Format("{0}.{1}", this.TableFieldNames[field].SourceTable, this.TableFieldNames[field].SourceField.Name);
            }
            if (String.IsNullOrEmpty(tableQualifiedName))
                return list;

            // alias is still null at this point, so the selected expression is always the same
            // qualified column used for ORDER BY.
            if (alias == null)
                alias = tableQualifiedName;

            this.Recycle();

            StringBuilder sql = new StringBuilder();
            sql.Append(String.Format("SELECT Distinct {0} AS ItemValue", alias));
            sql.Append(this.BuildFromSelectionString());
            this.SelectCommandText = sql.ToString();

            StringBuilder parameter = new StringBuilder();
            // The prefix condition is added only when startsWith is non-empty, the field has a
            // registered filter, and that filter lists "STARTWITH". In every other case startsWith
            // is ignored and all distinct values come back.
            if (!String.IsNullOrEmpty(startsWith))
            {
                if( this.FilterFields.ContainsKey(field) )
                {
                    if( Array.IndexOf(this.FilterFields[field].Operations, "STARTWITH" ) >= 0 )
                    {
                        // The trailing % turns LIKE into a prefix match. The value travels as the
                        // @ItemValue parameter rather than as literal SQL text.
                        var itemValueParameter = new Parameter(tableQualifiedName, Parameter.DataType.String, startsWith + "%", "@ItemValue", Parameter.Operator.LIKE);
                        AddSelectParameter(itemValueParameter);
                        parameter.Append(" Where ");
                        parameter.Append(itemValueParameter.Clause);
                    }
                }
            }
            // ORDER BY is appended whether or not a WHERE clause was added, so the result is
            // always sorted by the source column.
            parameter.Append(String.Format(" ORDER BY {0}", tableQualifiedName));
            this.SelectWhereText = parameter.ToString();

            // This is the parameterless inherited Fill, not a recursive call to this overload.
            this.Fill();

            if (this.DataTable.Rows.Count > 0)
            {
                foreach (DataRow row in DataTable.Rows)
                {
                    // Only the first column, ItemValue, is read, and each value is converted
                    // through DataUtility.ReadString.
                    list.Add(DataUtility.ReadString(row[0]));
                }
            }

            return list;
        }

        /// <summary>
        /// Every join is INNER except the parent join. An organization therefore appears only if it
        /// has a Trax row, a permissions row for UserID, at least one account link, matching
        /// reference rows and a resource state whose reference trax type ID is 1. An organization
        /// with several accounts, or several account relationships, produces one row per
        /// combination, which is why Fill uses DISTINCT.
        /// </summary>
        protected override string BuildFromSelectionString()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(" FROM");
            sql.Append(" TraxOrganization");
            sql.Append(" INNER JOIN Trax ON");
            sql.Append($" TraxOrganization.{Elledor.DataAccess.Model.Incident.TraxOrganization.C_TRAXID}");
            sql.Append(" =");
            sql.Append($" Trax.{Elledor.DataAccess.Model.Incident.Trax.C_TRAXID}");
            sql.Append(" INNER JOIN");
            // The subquery keeps the user's rows with type code 0, read permission 1 and a
            // security group ID above 0. It groups them by user, organization, account
            // relationship and type code. MAX of each flag cast to INT merges the groups: if one
            // group has update 0 and another has update 1, the result is 1.
            sql.Append($" (select {Elledor.DataAccess.Model.Incident.UserPermissions.C_USERID}");
            sql.Append($", {Elledor.DataAccess.Model.Incident.UserPermissions.C_ORGTRAXID}");
            sql.Append($", {Elledor.DataAccess.Model.Incident.UserPermissions.C_ACCOUNTRELATIONSHIP}");
            sql.Append($", {Elledor.DataAccess.Model.Incident.UserPermissions.C_TYPECODE}");
            sql.Append($", MAX(CAST({Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMREAD} AS INT)) as {Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMREAD}");
            sql.Append($", MAX(CAST({Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMUPDATE} AS INT)) as {Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMUPDATE}");
            sql.Append($", MAX(CAST({Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMDELETE} AS INT)) as {Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMDELETE}");
            sql.Append($", MAX(CAST({Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMPRINT} AS INT)) as {Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMPRINT}");
            sql.Append(" from UserPermissions ");
            sql.Append($" where {Elledor.DataAccess.Model.Incident.UserPermissions.C_USERID} = {UserID} and {Elledor.DataAccess.Model.Incident.UserPermissions.C_TYPECODE} = 0 and {Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMREAD} = 1 and {Elledor.DataAccess.Model.Incident.UserPermissions.C_SECURITYGROUPID} > 0");
            sql.Append($"  group by  {Elledor.DataAccess.Model.Incident.UserPermissions.C_USERID}, {Elledor.DataAccess.Model.Incident.UserPermissions.C_ORGTRAXID}, {Elledor.DataAccess.Model.Incident.UserPermissions.C_ACCOUNTRELATIONSHIP}, {Elledor.DataAccess.Model.Incident.UserPermissions.C_TYPECODE}");
            sql.Append(") UserPermissions");
            sql.Append(" ON");
            sql.Append($" UserPermissions.{Elledor.DataAccess.Model.Incident.UserPermissions.C_ORGTRAXID}");
            sql.Append(" =");
            sql.Append($" Trax.{Elledor.DataAccess.Model.Incident.Trax.C_TRAXID}");
            // Links accounts through the permission row's organization ID, which the previous join
            // has already equated with the organization's Trax ID.
            sql.Append(" INNER JOIN TraxOrganizationAccount ON");
            sql.Append($" TraxOrganizationAccount.{Elledor.DataAccess.Model.Incident.TraxOrganizationAccount.C_TRAXID}");
            sql.Append(" =");
            sql.Append($" UserPermissions.{Elledor.DataAccess.Model.Incident.UserPermissions.C_ORGTRAXID}");
            sql.Append(" INNER JOIN Account ON");
            sql.Append($" Account.{Elledor.DataAccess.Model.Incident.Account.C_ACCOUNTID}");
            sql.Append(" =");
            sql.Append($" TraxOrganizationAccount.{Elledor.DataAccess.Model.Incident.TraxOrganizationAccount.C_ACCOUNTID}");
            // Every join to Reference also pins a fixed category number, so a code is matched only
            // against descriptions in its own category.
            sql.Append(" INNER JOIN Reference AccountRef ON");
            sql.Append($" UserPermissions.{Elledor.DataAccess.Model.Incident.UserPermissions.C_ACCOUNTRELATIONSHIP}");
            sql.Append(" =");
            sql.Append($" AccountRef.{Elledor.DataAccess.Model.Incident.Reference.C_CODE}");
            sql.Append(" AND");
            sql.Append($" AccountRef.{Elledor.DataAccess.Model.Incident.Reference.C_REFERENCECATEGORYID}");
            sql.Append(" = 48");
            sql.Append(" INNER JOIN Reference ON");
            sql.Append($" TraxOrganization.{Elledor.DataAccess.Model.Incident.TraxOrganization.C_TYPECODE}");
            sql.Append(" =");
            sql.Append($" Reference.{Elledor.DataAccess.Model.Incident.Reference.C_CODE}");
            sql.Append(" AND");
            sql.Append($" Reference.{Elledor.DataAccess.Model.Incident.Reference.C_REFERENCECATEGORYID}");
            sql.Append(" = 3");
            sql.Append(" INNER JOIN ResourceState ON");
            sql.Append($" TraxOrganization.{Elledor.DataAccess.Model.Incident.TraxOrganization.C_TRAXID}");
            sql.Append(" =");
            sql.Append($" ResourceState.{Elledor.DataAccess.Model.Incident.ResourceState.C_RESOURCEPK}");
            sql.Append(" AND");
            sql.Append($" ResourceState.{Elledor.DataAccess.Model.Incident.ResourceState.C_REFERENCETRAXTYPEID}");
            sql.Append(" = 1");
            sql.Append(" INNER JOIN Reference rstatename ON");
            sql.Append($" TraxOrganization.{Elledor.DataAccess.Model.Incident.TraxOrganization.C_STATETERRITORYCODE}");
            sql.Append(" =");
            sql.Append($" rstatename.{Elledor.DataAccess.Model.Incident.Reference.C_CODE}");
            sql.Append(" AND");
            sql.Append($" rstatename.{Elledor.DataAccess.Model.Incident.Reference.C_REFERENCECATEGORYID}");
            sql.Append(" = 2");
            sql.Append(" INNER JOIN Reference rresourcestate ON");
            sql.Append($" ResourceState.{Elledor.DataAccess.Model.Incident.ResourceState.C_RESOURCESTATECODE}");
            sql.Append(" =");
            sql.Append($" rresourcestate.{Elledor.DataAccess.Model.Incident.Reference.C_CODE}");
            sql.Append(" AND");
            sql.Append($" rresourcestate.{Elledor.DataAccess.Model.Incident.Reference.C_REFERENCECATEGORYID}");
            sql.Append(" = 41");
            // LEFT JOIN keeps organizations whose parent ID matches no organization; for those
            // rows, every too column is null.
            sql.Append(" LEFT JOIN TraxOrganization too ON");
            sql.Append($" TraxOrganization.{Elledor.DataAccess.Model.Incident.TraxOrganization.C_PARENTORGTRAXID}");
            sql.Append(" =");
            sql.Append($" too.{Elledor.DataAccess.Model.Incident.TraxOrganization.C_TRAXID}");
            return sql.ToString();
        }

        /// <summary>
        /// Returns null when f is null or IncludeChildren is false. Otherwise it returns the
        /// hierarchy clause from BuildOrgChildrenFilterString. The second argument is PK when the
        /// filter is on PK or Name, and ParentOrganizationPK for any other field.
        /// </summary>
        protected override string OverrideFilter(IFilterData f, int parmfiltercount)
        {
            string filterClause = null;
            if (f != null)
            {
                if (f.IncludeChildren)
                {
                        if (f.Field == TraxOrganizationViewList2Row.C_PK || f.Field == TraxOrganizationViewList2Row.C_Name) //allow to search all nested children for specified organization
                        {
                            filterClause  = BuildOrgChildrenFilterString(f.Field, TraxOrganizationViewList2Row.C_PK, f, parmfiltercount);
                        }
                        else
                        {
                        //just get one level for other selections, but allow to filter out children
                        filterClause = BuildOrgChildrenFilterString(f.Field, TraxOrganizationViewList2Row.C_ParentOrganizationPK, f, parmfiltercount);
                        }
                }
            }
            return filterClause;
        }
    }
}
#pragma warning restore 1591
