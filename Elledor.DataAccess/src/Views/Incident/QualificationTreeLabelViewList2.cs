/*
 * Defines a permission-filtered list of qualification tree labels. The constructor records a
 * caption, a source table and column, and a filter for each view column. BuildFromSelectionString
 * joins the labels to their account, to one user's aggregated permissions, to that user's primary
 * organization and to two Reference lookups. Fill(field, userID, startsWith) reuses that FROM
 * clause to return distinct values of one column. After the base resolves permissions,
 * ResolvePermissions clears update and delete rights on locked rows. UserID must be set before the
 * FROM clause is built, because its value is written straight into the SQL text.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Data.SqlClient;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model;
using Elledor.DataAccess.Model.Incident;
using Elledor.DataAccess.Interface;

namespace Elledor.DataAccess.Views.Incident {
    /// <summary>
    /// This is the representation of the QualificationTreeLabelViewList2 within the database. OldStyle
    /// </summary>
    public class QualificationTreeLabelViewList2 : IViewBaseClass, IViewList, IViewBase, ITable, IViewUserOrganization {

        /// <summary>
        /// Chains to the parameterless constructor first so all column, mapping and filter setup
        /// runs before AllowCreate is assigned.
        /// </summary>
        public QualificationTreeLabelViewList2(bool allowCreate): this() {
            AllowCreate = allowCreate;
        }

        public QualificationTreeLabelViewList2(): base("Incident", "QualificationTreeLabelViewList2", string.Empty, "QualificationTreeLabelViewList2Row") {
            // PK is the identity column; every other column is registered below against the same
            // QualificationTreeLabelViewList2Row keys.
            IdentityColumn = QualificationTreeLabelViewList2Row.C_PK;
            //TableFields
            TableFields.Add(QualificationTreeLabelViewList2Row.C_PK, "PK");
            TableFields.Add(QualificationTreeLabelViewList2Row.C_TYPECODE, "Label Type Code");
            TableFields.Add(QualificationTreeLabelViewList2Row.C_TreeLabelType, "Label Type");
            TableFields.Add(QualificationTreeLabelViewList2Row.C_DESCRIPTION, "Description");
            TableFields.Add(QualificationTreeLabelViewList2Row.C_LOCKED, "Locked");
            TableFields.Add(QualificationTreeLabelViewList2Row.C_AccountName, "Account Name");
            TableFields.Add(QualificationTreeLabelViewList2Row.C_AccountRelationship, "Account Relationship");
            TableFields.Add(QualificationTreeLabelViewList2Row.C_AllowUpdate, "Allow Update");
            TableFields.Add(QualificationTreeLabelViewList2Row.C_AllowDelete, "Allow Delete");
            TableFields.Add(QualificationTreeLabelViewList2Row.C_ROWID, "Row ID");
            TableFields.Add(QualificationTreeLabelViewList2Row.C_ROWCREATED, "Row Created");
            TableFields.Add(QualificationTreeLabelViewList2Row.C_ROWVERSION, "Row Version");
            TableFields.Add(QualificationTreeLabelViewList2Row.C_ROWSTATUS, "Row Status");
            // Description is the only column registered as a default column.
            DefaultColumns.Add(QualificationTreeLabelViewList2Row.C_DESCRIPTION);

            //FieldNamesFrom
            TableFieldNamesAdd("QualificationTreeLabel", QualificationTreeLabelTable.QualificationTreeLabelIDCol, QualificationTreeLabelViewList2Row.C_PK);
            // The first argument must match a table name or alias used in
            // BuildFromSelectionString, because Fill turns these entries into "Table.Column" text.
            // For example, C_TreeLabelType maps to the unaliased Reference join, while
            // C_AccountRelationship maps to the same Reference column under the AccountRef alias.
            TableFieldNamesAdd("QualificationTreeLabel", QualificationTreeLabelTable.TypeCodeCol, QualificationTreeLabelViewList2Row.C_TYPECODE);
            TableFieldNamesAdd("Reference", ReferenceTable.DescriptionCol, QualificationTreeLabelViewList2Row.C_TreeLabelType);
            TableFieldNamesAdd("QualificationTreeLabel", QualificationTreeLabelTable.DescriptionCol, QualificationTreeLabelViewList2Row.C_DESCRIPTION);
            TableFieldNamesAdd("QualificationTreeLabel", QualificationTreeLabelTable.LockedCol, QualificationTreeLabelViewList2Row.C_LOCKED);
            TableFieldNamesAdd("QualificationTreeLabel", QualificationTreeLabelTable.RowIDCol, QualificationTreeLabelViewList2Row.C_ROWID);
            TableFieldNamesAdd("QualificationTreeLabel", QualificationTreeLabelTable.RowCreatedCol, QualificationTreeLabelViewList2Row.C_ROWCREATED);
            TableFieldNamesAdd("QualificationTreeLabel", QualificationTreeLabelTable.RowVersionCol, QualificationTreeLabelViewList2Row.C_ROWVERSION);
            TableFieldNamesAdd("QualificationTreeLabel", QualificationTreeLabelTable.RowStatusCol, QualificationTreeLabelViewList2Row.C_ROWSTATUS);
            TableFieldNamesAdd("Account", AccountTable.NameCol, QualificationTreeLabelViewList2Row.C_AccountName);
            TableFieldNamesAdd("AccountRef", ReferenceTable.DescriptionCol, QualificationTreeLabelViewList2Row.C_AccountRelationship);
            // These resolve to the derived UserPermissions table, whose permission columns are
            // MAX(CAST(... AS INT)) results, so they are integers.
            // QualificationTreeLabelViewList2Row.AllowUpdate and AllowDelete treat only the value
            // 1 as true.
            TableFieldNamesAdd("UserPermissions", UserPermissionsTable.ItemUpdateCol, QualificationTreeLabelViewList2Row.C_AllowUpdate);
            TableFieldNamesAdd("UserPermissions", UserPermissionsTable.ItemDeleteCol, QualificationTreeLabelViewList2Row.C_AllowDelete);

            // Numeric columns get number filters, text columns get like/in filters and flag
            // columns get equality filters with no value. Fill adds a starts-with clause only when
            // the registered filter's Operations contain "STARTWITH".
            AddFilterNumber(QualificationTreeLabelViewList2Row.C_PK, "0");
            AddFilterNumber(QualificationTreeLabelViewList2Row.C_TYPECODE, "0");
            AddFilterLikeIn(QualificationTreeLabelViewList2Row.C_TreeLabelType, string.Empty);
            AddFilterLikeIn(QualificationTreeLabelViewList2Row.C_DESCRIPTION, string.Empty);
            AddFilterEqual(QualificationTreeLabelViewList2Row.C_LOCKED, null);
            AddFilterLikeIn(QualificationTreeLabelViewList2Row.C_AccountName, string.Empty);
            AddFilterLikeIn(QualificationTreeLabelViewList2Row.C_AccountRelationship, string.Empty);
            AddFilterEqual(QualificationTreeLabelViewList2Row.C_AllowUpdate, null);
            AddFilterEqual(QualificationTreeLabelViewList2Row.C_AllowDelete, null);

            // Runs after every TableFields, TableFieldNamesAdd and filter registration is in
            // place.
            PostConstructor();
        }

        /// <summary>
        /// This uses the SelectCommandText and SelectWhereText to fill the list, but only the column specfied by field
        /// </summary>
        /// <param name="field">Columns</param>
        /// <param name="userID">The userID that performs the selection</param>
        /// <param name="startsWith">Used for the where as a starts with</param>
        /// <returns>A list of distinct values for the column specfied in the view, filtered by the user's permissions.</returns>
        public List<String> Fill(string field, int userID, string startsWith) {
            // Set before anything else because BuildFromSelectionString, called a few lines below,
            // writes this value into the permissions subquery.
            UserID = userID;
            List<String> list = new List<string>();
            string sourceField = null;
            string sourceTable = null;
            string fieldText = null;

            // An unknown field, or a mapping with no source table, returns an empty list without
            // querying. For example, C_PK maps to QualificationTreeLabel, so fieldText becomes
            // "QualificationTreeLabel." plus that table's ID column name.
            if (TableFieldNames.ContainsKey(field)) {
                if (string.IsNullOrEmpty(TableFieldNames[field].SourceTable)) {
                    return list;
                } else {
                    sourceTable = TableFieldNames[field].SourceTable;
                    sourceField = TableFieldNames[field].SourceField.Name;
                    fieldText = string.Format("{0}.{1}", sourceTable, sourceField);
                    if (string.IsNullOrEmpty(fieldText))
                        return list;
                }
            } else
                return list;

            // Runs before the command texts are replaced for this one-column query.
            Recycle();
            StringBuilder sbSelectCommandText = new StringBuilder();
            // ItemValue is only an alias; rows are read back by position 0. Because the FROM
            // clause is shared with the full view, only values the user may read are returned.
            sbSelectCommandText.Append(string.Format("SELECT Distinct {0} AS ItemValue", fieldText));
            sbSelectCommandText.Append(BuildFromSelectionString());
            SelectCommandText = sbSelectCommandText.ToString();
            StringBuilder sbSelectWhereText = new StringBuilder();
            // The WHERE clause is added only when startsWith is non-empty, the field has a filter
            // and that filter allows STARTWITH. Otherwise only ORDER BY follows. For example,
            // startsWith "Ab" becomes the parameter value "Ab%", bound as @ItemValue with LIKE.
            if (!string.IsNullOrEmpty(startsWith)) {
                if (FilterFields.ContainsKey(field)) {
                    if (Array.IndexOf(FilterFields[field].Operations, "STARTWITH") >= 0) {
                        Elledor.DataAccess.Common.Parameter prm = new Common.Parameter(fieldText, Elledor.DataAccess.Common.Parameter.DataType.String, startsWith + "%", "@ItemValue", Elledor.DataAccess.Common.Parameter.Operator.LIKE);
                        base.AddSelectParameter(prm);
                        sbSelectWhereText.Append(" Where ");
                        // This clause is the only WHERE condition, since the permission limits
                        // already sit in the joins.
                        sbSelectWhereText.Append(prm.Clause);
                    }
                }
            }
            // ORDER BY is appended in every case, so SelectWhereText is never empty and the values
            // come back sorted.
            sbSelectWhereText.Append(string.Format(" ORDER BY {0}", fieldText));
            SelectWhereText = sbSelectWhereText.ToString();
            // Runs the inherited parameterless Fill with the texts set above. Each row's first
            // column is then read as a string, in query order.
            Fill();
            if (DataTable.Rows.Count > 0) {
                foreach (DataRow dr in base.DataTable.Rows) {
                    list.Add((DataUtility.ReadString(dr[0])));
                }
            }
            return list;
        }

        /// <summary>
        /// This uses the FromSelection
        /// </summary>
        /// <returns>A string that can be placed in a sql statement that can be used to select and joins views</returns>
        protected override string BuildFromSelectionString() {
            // Every join starts from QualificationTreeLabel. The INNER JOINs drop any label whose
            // account, permission group, user or organization link is missing; the two LEFT JOINs
            // only add lookup text.
            StringBuilder sb = new StringBuilder();
            sb.Append(" FROM");
            sb.Append(" QualificationTreeLabel");
            sb.Append(" INNER JOIN Account ON");
            sb.Append(string.Format(" Account.{0}", Account.C_ACCOUNTID));
            sb.Append(" =");
            sb.Append(string.Format(" QualificationTreeLabel.{0}", QualificationTreeLabel.C_ACCOUNTID));
            // The derived table keeps this user's UserPermissions rows with type code 10 and
            // ItemRead = 1. It groups them by user, organization, relationship and type code, and
            // MAX merges the flags within each group. For example, two rows for one group with
            // ItemUpdate 0 and 1 yield ItemUpdate 1.
            sb.Append(" INNER JOIN");
            sb.Append(string.Format(" (select {0}", UserPermissions.C_USERID));
            sb.Append(string.Format(", {0}", UserPermissions.C_ORGTRAXID));
            sb.Append(string.Format(", {0}", UserPermissions.C_ACCOUNTRELATIONSHIP));
            sb.Append(string.Format(", {0}", UserPermissions.C_TYPECODE));
            sb.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMREAD));
            sb.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMUPDATE));
            sb.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMDELETE));
            sb.Append(string.Format(", MAX(CAST({0} AS INT)) as {0}", UserPermissions.C_ITEMPRINT));
            sb.Append(string.Format(" from UserPermissions "));
            // UserID is an int, so its text is digits only. A label can still appear once per
            // relationship group the user holds for the account's organization.
            sb.Append(" where " + UserPermissions.C_USERID + " = " + UserID.ToString() + " and " + UserPermissions.C_TYPECODE + " = " + 10 + " and " + UserPermissions.C_ITEMREAD + " = " + 1);
            sb.Append("  group by  " + string.Join(", ", new string[] { 
                               UserPermissions.C_USERID,  
                               UserPermissions.C_ORGTRAXID,  
                               UserPermissions.C_ACCOUNTRELATIONSHIP,  
                               UserPermissions.C_TYPECODE})); 

            // The derived table is aliased UserPermissions so that the outer joins and the
            // "UserPermissions" mappings in the constructor resolve to its merged columns.
            sb.Append(") UserPermissions");
            sb.Append(" ON");
            sb.Append(string.Format(" UserPermissions.{0}", UserPermissions.C_ORGTRAXID));
            sb.Append(" =");
            sb.Append(string.Format(" Account.{0}", Account.C_ORGTRAXID));
            // These two joins keep only accounts linked, through TraxOrganizationAccount, to the
            // primary organization of the user found in the permissions subquery.
            sb.Append(" INNER JOIN [User] ON");
            sb.Append(string.Format(" [User].{0}", User.C_USERID));
            sb.Append(" =");
            sb.Append(string.Format(" UserPermissions.{0}", UserPermissions.C_USERID));
            sb.Append(" INNER JOIN TraxOrganizationAccount ON");
            sb.Append(string.Format(" TraxOrganizationAccount.{0}", TraxOrganizationAccount.C_TRAXID));
            sb.Append(" =");
            sb.Append(string.Format(" [User].{0}", User.C_PRIMARYORG));
            sb.Append(" AND");
            sb.Append(string.Format(" TraxOrganizationAccount.{0}", TraxOrganizationAccount.C_ACCOUNTID));
            sb.Append(" =");
            sb.Append(string.Format(" Account.{0}", Account.C_ACCOUNTID));
            // This is a LEFT JOIN, so a relationship code with no text in the
            // AccountRelationshipType category still keeps its row, with a null
            // AccountRelationship.
            sb.Append(" LEFT JOIN Reference AccountRef ON");
            sb.Append(string.Format(" UserPermissions.{0}", UserPermissions.C_ACCOUNTRELATIONSHIP));
            sb.Append(" =");
            sb.Append(string.Format(" AccountRef.{0}", Reference.C_CODE));
            sb.Append(" AND");
            sb.Append(string.Format(" AccountRef.{0}", Reference.C_REFERENCECATEGORYID));
            sb.Append(string.Format(" = {0}", ((int)Enumerations.ReferenceCategory.AccountRelationshipType).ToString()));
  // The category test sits in the ON clause, so labels without a matching type description are
  // kept rather than dropped.
  sb.Append(" LEFT JOIN Reference ON");
            sb.Append(string.Format(" QualificationTreeLabel.{0}", QualificationTreeLabel.C_TYPECODE));
            sb.Append(" =");
            sb.Append(string.Format(" Reference.{0}", Reference.C_CODE));
            sb.Append(" AND");
            sb.Append(string.Format(" Reference.{0}", Reference.C_REFERENCECATEGORYID));
            sb.Append(string.Format(" = {0}", ((int)Enumerations.ReferenceCategory.QualificationTreeLabelType).ToString()));
  return sb.ToString();
        }
        
        /// <summary>
        /// This performs resolve permissions
        /// </summary>
        protected override void ResolvePermissions() {
            // The base pass runs first, so the zeroing below is the last write to the permission
            // columns.
            base.ResolvePermissions();
            if (DataTable.Rows.Count > 0) {
                bool clear = false;                
                if (DataTable != null)
                {
                    if (DataTable.Rows != null)
                    {
                        if (DataTable.Rows.Count > 0)
                        {
                            if (DataTable.Columns != null)
                            {
                                // Nothing changes unless the Locked column is present in the
                                // loaded table.
                                if (DataTable.Columns.Contains(QualificationTreeLabelViewList2Row.C_LOCKED))
                                {
                                    int ordLocked = DataTable.Columns[QualificationTreeLabelViewList2Row.C_LOCKED].Ordinal;
                                    // int.MinValue marks a missing column; the later >= 0 tests
                                    // rely on real ordinals never being negative.
                                    int ordAllowUpdate = int.MinValue;
                                    int ordAllowDelete = int.MinValue;
                                    if (DataTable.Columns.Contains(QualificationTreeLabelViewList2Row.C_AllowUpdate))
                                        ordAllowUpdate = DataTable.Columns[QualificationTreeLabelViewList2Row.C_AllowUpdate].Ordinal;
                                    if (DataTable.Columns.Contains(QualificationTreeLabelViewList2Row.C_AllowDelete))
                                        ordAllowDelete = DataTable.Columns[QualificationTreeLabelViewList2Row.C_AllowDelete].Ordinal;

                                    if (ordAllowUpdate >= 0 || ordAllowDelete >=0) {
                                        for (int i = 0; i < DataTable.Rows.Count; i++)
                                        {
                                            // For a locked row, each permission column present is
                                            // set to 0, so the row's AllowUpdate and AllowDelete
                                            // then read false.
                                            if (DataUtility.Readbool(DataTable.Rows[i][ordLocked]))
                                            {
                                                if (ordAllowUpdate >= 0)
                                                {
                                                    clear = true;
                                                    DataTable.Rows[i][ordAllowUpdate] = 0;
                                                }
                                                if (ordAllowDelete >= 0)
                                                {
                                                    clear = true;
                                                    DataTable.Rows[i][ordAllowDelete] = 0;
                                                }
                                            }
                                        }
                                    }
                                    // AcceptChanges runs only after at least one write, so the
                                    // overrides become the rows' current values instead of pending
                                    // edits. For example, with three rows and one locked, that
                                    // row's two columns become 0 and AcceptChanges runs once.
                                    if (clear) {
                                        DataTable.AcceptChanges();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #region IViewUserOrganization Members

        /// <summary>
        /// Starts at int.MinValue until a caller assigns it.
        /// </summary>
        private int _UserOrgTraxID = int.MinValue;

        public int UserOrgTraxID {
            get { return _UserOrgTraxID; }
            set { _UserOrgTraxID = value; }
        }

        /// <summary>
        /// This uses the DataTable to resolve the Locked collumn to see which will be locked
        /// </summary>
        /// <returns>A list of item pk's</returns>
        public IList<int> LockedItems() {
            // Returns the PK of every loaded row whose Locked value reads true. It returns an
            // empty list when there is no table or no rows. A label loaded in several rows is
            // listed once per row.
            List<int> list = new List<int>();
            if (DataTable != null && DataTable.Rows.Count > 0)
                foreach (DataRow dr in DataTable.Rows)
                    if (DataUtility.Readbool(dr[QualificationTreeLabelViewList2Row.C_LOCKED]).Equals(true))
                        list.Add(DataUtility.ReadInt32(dr[QualificationTreeLabelViewList2Row.C_PK]));
            return list;
        }


        #endregion

        /// <summary>
        /// This provides a 'typed' list of view list (QualificationTreeLabelViewList2Row)
        /// </summary>
        public IList<QualificationTreeLabelViewList2Row> Rows {
            // Each access returns a new wrapper that reads the current DataTable rows on demand;
            // assigning through it is not supported.
            get { return new TypedReadOnlyTableWrapper(this); }
        }


        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<QualificationTreeLabelViewList2Row>
        {
            public TypedReadOnlyTableWrapper(Table table) : base (table) { }
            public override QualificationTreeLabelViewList2Row this[int index] { 
                // Builds a new row object on each read. It does no bounds check of its own, so a
                // bad index fails in the DataTable row collection.
                get {return new QualificationTreeLabelViewList2Row(Table, Table.DataTable.Rows[index]); }
                set { NotSupported(); }
            }
        }

        public QualificationTreeLabelViewList2Row this[int index]
        {
            get
            {
                // Unlike the Rows wrapper, this checks the range itself and throws
                // ArgumentOutOfRangeException for a negative index or one at or beyond Rows.Count.
                if (0 <= index && index < DataTable.Rows.Count)
                    return new QualificationTreeLabelViewList2Row(this, DataTable.Rows[index]);
                else
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

}
