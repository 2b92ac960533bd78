/*
 * Builds a read-only list of security groups joined with their organization, linked account,
 * account relationship and the current user's organization-level permissions, and answers
 * lookup-list requests for one column at a time. The constructor registers each view column with a
 * display label, a source table and field, and, for some columns, a filter. Fill(field, userID,
 * startsWith) uses those registrations to query the distinct values of one column. Both this
 * lookup and the view's own queries get their FROM clause from BuildFromSelectionString, which
 * reads the UserID property, so UserID has to be set before the command text is built. Rows and
 * the indexer wrap the loaded DataTable in typed row objects.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Elledor.ModelGenerator.Templates.IncidentViewList2;
using NCG = Elledor.NameCase.Generic;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Interface;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    #region SecurityGroupViewList2
    /// <summary>
    /// Column keys come from SecurityGroupViewList2Row. The organization key column is passed to
    /// the base class, and the primary key becomes the identity column.
    /// </summary>
    public class SecurityGroupViewList2 : IViewBaseClass, IViewList
    {
        #region Contructors
        /// <summary>
        /// Find constructor
        /// </summary>
        /// <param name="allowCreate">bool: Allow the find to Create</param>
        public SecurityGroupViewList2(bool allowCreate)
            : this()
        {
            // Only records the flag. All column, mapping and filter setup comes from the default
            // constructor, which runs first through this().
            AllowCreate = allowCreate;
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SecurityGroupViewList2()
            : base("Incident", "SecurityGroupViewList2", SecurityGroupViewList2Row.C_OrganizationPK, "SecurityGroupViewList2Row")
        {

            IdentityColumn = SecurityGroupViewList2Row.C_PK;
            // TableFields maps each column key to the label shown for it. Every column the row
            // type exposes is listed, including the permission flags and the row bookkeeping
            // columns.
            TableFields.Add(SecurityGroupViewList2Row.C_PK, "Primary Key");
            TableFields.Add(SecurityGroupViewList2Row.C_OrganizationPK, "Organization Primary Key");
            TableFields.Add(SecurityGroupViewList2Row.C_OrganizationName, "Organization");
            TableFields.Add(SecurityGroupViewList2Row.C_Description, "Description");
            TableFields.Add(SecurityGroupViewList2Row.C_AccountName, "Account Name");
            TableFields.Add(SecurityGroupViewList2Row.C_AccountRelationship, "Account Relationship");
            TableFields.Add(SecurityGroupViewList2Row.C_AllowUpdate, "Allow Update");
            TableFields.Add(SecurityGroupViewList2Row.C_AllowDelete, "Allow Delete");
            TableFields.Add(SecurityGroupViewList2Row.C_RowID, "Row ID");
            TableFields.Add(SecurityGroupViewList2Row.C_RowCreated, "Row Created");
            TableFields.Add(SecurityGroupViewList2Row.C_RowVersion, "Row Version");
            TableFields.Add(SecurityGroupViewList2Row.C_RowStatus, "Row Status");
            TableFields.Add(SecurityGroupViewList2Row.C_UserRole, "User Role");
            // Description and OrganizationName are the only columns registered as defaults.
            DefaultColumns.Add(SecurityGroupViewList2Row.C_Description);
            DefaultColumns.Add(SecurityGroupViewList2Row.C_OrganizationName);


            // Each mapping names the table or alias the value is read from. These names must match
            // the aliases in BuildFromSelectionString, because Fill builds its SELECT and ORDER BY
            // as SourceTable.SourceField, for example SecurityGroup followed by the description
            // column's name.
            TableFieldNamesAdd("SecurityGroup", SecurityGroupTable.SecurityGroupIDCol, SecurityGroupViewList2Row.C_PK);
            TableFieldNamesAdd("SecurityGroup", SecurityGroupTable.OrgTraxIDCol, SecurityGroupViewList2Row.C_OrganizationPK);
            TableFieldNamesAdd("SecurityGroup", SecurityGroupTable.DescriptionCol, SecurityGroupViewList2Row.C_Description);
            // UserPermissions is the alias of the grouped permissions subquery, not the base
            // table. TypeCode, ItemUpdate and ItemDelete therefore come from its grouped and
            // MAX-ed columns.
            TableFieldNamesAdd("UserPermissions", UserPermissionsTable.TypeCodeCol, SecurityGroupViewList2Row.C_UserRole);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.NameCol, SecurityGroupViewList2Row.C_OrganizationName);
            TableFieldNamesAdd("Account", AccountTable.NameCol, SecurityGroupViewList2Row.C_AccountName);
            // AccountRef is the alias given to the Reference table in the left join, so this
            // column is null when no reference row matches.
            TableFieldNamesAdd("AccountRef", Elledor.DataAccess.Model.Incident.ReferenceTable.DescriptionCol, SecurityGroupViewList2Row.C_AccountRelationship);

            TableFieldNamesAdd("UserPermissions", UserPermissionsTable.ItemUpdateCol, SecurityGroupViewList2Row.C_AllowUpdate);
            TableFieldNamesAdd("UserPermissions", UserPermissionsTable.ItemDeleteCol, SecurityGroupViewList2Row.C_AllowDelete);

            TableFieldNamesAdd("SecurityGroup", SecurityGroupTable.RowIDCol, SecurityGroupViewList2Row.C_RowID);
            TableFieldNamesAdd("SecurityGroup", SecurityGroupTable.RowCreatedCol, SecurityGroupViewList2Row.C_RowCreated);
            TableFieldNamesAdd("SecurityGroup", SecurityGroupTable.RowVersionCol, SecurityGroupViewList2Row.C_RowVersion);
            TableFieldNamesAdd("SecurityGroup", SecurityGroupTable.RowStatusCol, SecurityGroupViewList2Row.C_RowStatus);

            // Only the columns registered here have entries in FilterFields. Fill narrows by a
            // starting string only for such a column whose filter operations include STARTWITH.
            // RowID, RowCreated, RowVersion, RowStatus and UserRole get no filter.
            AddFilterNumber(SecurityGroupViewList2Row.C_PK, "0");
            AddFilterNumber(SecurityGroupViewList2Row.C_OrganizationPK, "0");
            AddFilterLikeIn(SecurityGroupViewList2Row.C_OrganizationName, "");
            AddFilterLikeIn(SecurityGroupViewList2Row.C_Description, "");
            AddFilterLikeIn(SecurityGroupViewList2Row.C_AccountName, "");
            AddFilterLikeIn(SecurityGroupViewList2Row.C_AccountRelationship, "");
            AddFilterEqual(SecurityGroupViewList2Row.C_AllowDelete, null);
            AddFilterEqual(SecurityGroupViewList2Row.C_AllowUpdate, null);


            // Called last, once every field, mapping and filter above is registered.
            PostConstructor();
        }


        #endregion

        #region Translation Page and SList Helpers

        /// <summary>
        /// Fills the SList and Translator and supports the paging feature
        /// </summary>
        /// <param name="field">List Item codes</param>
        /// <param name="userID">Current user's user id</param>
        /// <param name="startsWith">A string on the page to search start with</param>
        /// <returns>List of Strings</returns>
        public List<string> Fill(string field, int userID, string startsWith)
        {
            // Stored first because BuildFromSelectionString embeds UserID in the permissions
            // subquery. Building the query before this assignment would restrict it to whatever
            // user was set before.
            UserID = userID;
            List<string> lReturn = new List<string>();

            string strColumnName = null;
            string strListDisplayColumn = null;

            // An unknown field, or a field mapped with no source table, leaves the display column
            // null. The method then returns an empty list without running a query.
            if (TableFieldNames.ContainsKey(field))
            {
                if (string.IsNullOrEmpty(TableFieldNames[field].SourceTable))
                {
                }
                else
                {
                    strListDisplayColumn = string.Format("{0}.{1}", TableFieldNames[field].SourceTable, TableFieldNames[field].SourceField.Name);
                }
            }

            if (string.IsNullOrEmpty(strListDisplayColumn))
            {
                return lReturn;
            }

            // strColumnName is still null here, so the selected column is the same qualified name
            // used for filtering and ordering.
            if (strColumnName == null)
            {
                strColumnName = strListDisplayColumn;
            }

            // Recycle is called before the command text and the select parameter for this query
            // are assigned.
            Recycle();

            StringBuilder strSelect = new StringBuilder();
            // DISTINCT with the alias ItemValue yields one row per distinct value. The loop below
            // reads that value by position, as column 0.
            strSelect.Append(string.Format("SELECT Distinct {0} AS ItemValue", strColumnName));
            strSelect.Append(BuildFromSelectionString());
            SelectCommandText = strSelect.ToString();

            StringBuilder strSelectWhere = new StringBuilder();
            // The WHERE is added only when startsWith is non-empty, the field has a registered
            // filter, and that filter lists STARTWITH. Otherwise every distinct value is returned.
            if (!string.IsNullOrEmpty(startsWith))
            {
                if (FilterFields.ContainsKey(field))
                {
                    if (Array.IndexOf(FilterFields[field].Operations, "STARTWITH") >= 0)
                    {
                        // The value goes in as a LIKE parameter with % appended, so startsWith
                        // "Ab" matches "Ab", "Abbey" and so on. The clause text comes from the
                        // Parameter object, not from startsWith.
                        Parameter pa = new Parameter(strListDisplayColumn,
                            Parameter.DataType.String, startsWith + "%", "@ItemValue", Parameter.Operator.LIKE);

                        AddSelectParameter(pa);

                        strSelectWhere.Append(" Where ");
                        strSelectWhere.Append(pa.Clause);
                    }
                }
            }

            // ORDER BY is always appended, so the list is sorted by the display column with or
            // without the WHERE.
            strSelectWhere.Append(string.Format(" ORDER BY {0}", strListDisplayColumn));
            SelectWhereText = strSelectWhere.ToString();


            // Loads DataTable from the command text and where text set above.
            Fill();

            if (DataTable.Rows.Count > 0)
            {
                foreach (DataRow row in DataTable.Rows)
                {
                    // DataUtility.ReadString converts each ItemValue cell to a string.
                    lReturn.Add(DataUtility.ReadString(row[0]));
                }
            }
            return lReturn;
        }
        #endregion

        #region FROM Clause per view
        /// <summary>
        /// SecurityGroup joins to its organization, then to a grouped subquery of the current
        /// user's organization-level read permissions, then through TraxOrganizationAccount to
        /// Account, and finally left-joins the account relationship description. The inner joins
        /// drop any security group whose organization has no qualifying permission row or no linked
        /// account.
        /// </summary>
        protected override string BuildFromSelectionString()
        {
            StringBuilder strbFrom = new StringBuilder();
            strbFrom.Append(" FROM");
            strbFrom.Append(" SecurityGroup");
            strbFrom.Append(" INNER JOIN TraxOrganization ON");
            strbFrom.Append(string.Format(" SecurityGroup.{0}", Elledor.DataAccess.Model.Incident.SecurityGroup.C_ORGTRAXID));
            strbFrom.Append(" =");
            strbFrom.Append(string.Format(" TraxOrganization.{0}", Elledor.DataAccess.Model.Incident.TraxOrganization.C_TRAXID));
            strbFrom.Append(" INNER JOIN");
            // The subquery is aliased UserPermissions, so the outer joins and the field mappings
            // refer to it as if it were the real table.
            strbFrom.Append(string.Format(" (select {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_USERID));
            strbFrom.Append(string.Format(", {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ORGTRAXID));
            strbFrom.Append(string.Format(", {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ACCOUNTRELATIONSHIP));
            strbFrom.Append(string.Format(", {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_TYPECODE));
            // Casting to INT lets MAX combine the flag columns. After grouping, a flag is 1 if any
            // of the user's rows for that organization and relationship has it set; for example,
            // rows with ItemUpdate 0 and 1 give 1.
            strbFrom.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMREAD));
            strbFrom.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMUPDATE));
            strbFrom.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMDELETE));
            strbFrom.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMPRINT));
            strbFrom.Append(" from UserPermissions ");
            /* The user has to have read permission for each organization 
             * and it sohuld be at the organization's top level
             * meaning any uplink assignments will NOT be shown.
             */
            strbFrom.Append(string.Format(" where {0} = {1} and {2} = {3} and {4} = {5}",
                Elledor.DataAccess.Model.Incident.UserPermissions.C_USERID, this.UserID,
                Elledor.DataAccess.Model.Incident.UserPermissions.C_TYPECODE, 12, // Org
                Elledor.DataAccess.Model.Incident.UserPermissions.C_ITEMREAD, 1
                ));
            // Grouping by account relationship as well as organization means one organization can
            // yield one subquery row per distinct relationship. Each such row repeats the security
            // group in the result.
            strbFrom.Append(string.Format("  group by  {0}, {1}, {2}, {3}",
                                            Elledor.DataAccess.Model.Incident.UserPermissions.C_USERID,
                                            Elledor.DataAccess.Model.Incident.UserPermissions.C_ORGTRAXID,
                                            Elledor.DataAccess.Model.Incident.UserPermissions.C_ACCOUNTRELATIONSHIP,
                                            Elledor.DataAccess.Model.Incident.UserPermissions.C_TYPECODE
                                            ));
            strbFrom.Append(") UserPermissions");
            strbFrom.Append(" ON");
            strbFrom.Append(string.Format(" UserPermissions.{0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ORGTRAXID));
            strbFrom.Append(" =");
            strbFrom.Append(string.Format(" TraxOrganization.{0}", Elledor.DataAccess.Model.Incident.TraxOrganization.C_TRAXID));
            // Each account linked to the organization adds its own copy of every security group
            // row.
            strbFrom.Append(" INNER JOIN TraxOrganizationAccount ON");
            strbFrom.Append(string.Format(" TraxOrganizationAccount.{0}", Elledor.DataAccess.Model.Incident.TraxOrganizationAccount.C_TRAXID));
            strbFrom.Append(" =");
            strbFrom.Append(string.Format(" UserPermissions.{0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ORGTRAXID));
            strbFrom.Append(" INNER JOIN Account ON");
            strbFrom.Append(string.Format(" Account.{0}", Elledor.DataAccess.Model.Incident.Account.C_ACCOUNTID));
            strbFrom.Append(" =");
            strbFrom.Append(string.Format(" TraxOrganizationAccount.{0}", Elledor.DataAccess.Model.Incident.TraxOrganizationAccount.C_ACCOUNTID));
            // LEFT JOIN keeps rows whose relationship code has no matching Reference entry in that
            // category; AccountRelationship is then null.
            strbFrom.Append(" LEFT JOIN Reference AccountRef ON");
            strbFrom.Append(string.Format(" UserPermissions.{0}", Elledor.DataAccess.Model.Incident.UserPermissions.C_ACCOUNTRELATIONSHIP));
            strbFrom.Append(" =");
            strbFrom.Append(string.Format(" AccountRef.{0}", Elledor.DataAccess.Model.Incident.Reference.C_CODE));
            strbFrom.Append(" AND");
            strbFrom.Append(string.Format(" AccountRef.{0}", Elledor.DataAccess.Model.Incident.Reference.C_REFERENCECATEGORYID));
            strbFrom.Append(string.Format(" = {0}", 48)); // Account relationship category

            return strbFrom.ToString();
        }
        #endregion

        #region Row Accessor
        /// <summary>
        /// Returns a new read-only wrapper over DataTable on each call. Row objects are created on
        /// access, so they reflect whatever the last fill loaded.
        /// </summary>
        public IList<SecurityGroupViewList2Row> Rows
        {
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        public SecurityGroupViewList2Row this[int index]
        {
            get
            {
                // The index must be between 0 and Rows.Count - 1; any other value throws
                // ArgumentOutOfRangeException.
                if (0 <= index && index < DataTable.Rows.Count)
                    return new SecurityGroupViewList2Row(this, DataTable.Rows[index]);
                throw new ArgumentOutOfRangeException();
            }
        }
        #endregion Role Accessor

        #region Table Wrapper
        /// <summary>
        /// The setter calls NotSupported. The getter builds a new row object per access and leaves
        /// range checking to DataTable.Rows.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<SecurityGroupViewList2Row>
        {
            public TypedReadOnlyTableWrapper(Table table)
                : base(table)
            {
            }

            public override SecurityGroupViewList2Row this[int index]
            {
                get { return new SecurityGroupViewList2Row(Table, Table.DataTable.Rows[index]); }
                set { NotSupported(); }
            }
        }
        #endregion Table Wrapper
    }
    #endregion
}
