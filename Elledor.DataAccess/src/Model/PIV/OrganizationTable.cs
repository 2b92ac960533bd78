namespace Elledor.DataAccess.Model.PIV
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Collections;
    using System.Text;
    using Elledor.DataAccess.Common;

    /// <remarks/>
    public class OrganizationTable : Table
    {
        /// <summary>
        /// The name of the model. 
        /// </summary>
        private static readonly string _model = "PIV";
        /// <summary>
        /// The name of the table in the database.
        /// </summary>
        private static readonly string _tableName = "Organization";
        /// <summary>
        /// The name of the identity column for the table.
        /// </summary>
        private static readonly string _identityColumn = Organization.C_ORGANIZATIONID;

        private static readonly string[] _primaryKeyColumns = { Organization.C_ORGANIZATIONID };

        /// <summary><para>The column definition for the column containing the OrganizationID in the table.</para></summary>
        internal static readonly Column OrganizationIDCol = new Column(Organization.C_ORGANIZATIONID, "Int32", "@" + Organization.C_ORGANIZATIONID, false, 0, false);
        /// <summary>
        /// The column definition for the column containing the StateTerritoryCode for the table.
        /// </summary>
        internal static readonly Column StateTerritoryCodeCol = new Column(Organization.C_STATETERRITORYCODE, "String", "@" + Organization.C_STATETERRITORYCODE, true, 3, false);
        /// <summary>
        /// The column definition for the column containing the TypeCode for the table.
        /// </summary>
        internal static readonly Column TypeCodeCol = new Column(Organization.C_TYPECODE, "String", "@" + Organization.C_TYPECODE, true, 1, false);
        /// <summary>
        /// The column definition for the column containing the IdentityCode for the table.
        /// </summary>
        internal static readonly Column IdentityCodeCol = new Column(Organization.C_IDENTITYCODE, "String", "@" + Organization.C_IDENTITYCODE, true, 15, false);
        /// <summary>
        /// The column definition for the column containing the Name for the table.
        /// </summary>
        internal static readonly Column NameCol = new Column(Organization.C_NAME, "String", "@" + Organization.C_NAME, true, 50, false);
        /// <summary><para>The column definition for the column containing the RowID in the table.</para></summary>
        internal static readonly Column RowIDCol = new Column(Organization.C_ROWID, "Guid", "@" + Organization.C_ROWID, true, 0, false);
        /// <summary><para>The column definition for the column containing the RowCreated in the table.</para></summary>
        internal static readonly Column RowCreatedCol = new Column(Organization.C_ROWCREATED, "DateTime", "@" + Organization.C_ROWCREATED, true, 0, false);
        /// <summary><para>The column definition for the column containing the RowVersion in the table.</para></summary>
        internal static readonly Column RowVersionCol = new Column(Organization.C_ROWVERSION, "DateTime", "@" + Organization.C_ROWVERSION, true, 0, false);
        /// <summary><para>The column definition for the column containing the RowStatus in the table.</para></summary>
        internal static readonly Column RowStatusCol = new Column(Organization.C_ROWSTATUS, "String", "@" + Organization.C_ROWSTATUS, false, 1, false);

        /// <summary><para>Collection of columns.</para></summary>
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();


        /// <summary><para>The select command of the OrganizationTable object.</para></summary>
        private static readonly string _selectCommandText
            = "SELECT OrganizationID, StateTerritoryCode, TypeCode, IdentityCode, Name, RowID, RowCreated, RowVersion, RowStatus"
            + " FROM Organization";

        /// <summary><para>The insert command of the OrganizationTable object.</para></summary>
        private static readonly string _insertCommandText
            = "INSERT INTO Organization(StateTerritoryCode, TypeCode, IdentityCode, Name, RowID, RowCreated, RowVersion, RowStatus)"
            + " VALUES (@StateTerritoryCode, @TypeCode, @IdentityCode, @Name, @RowID, @RowCreated, @RowVersion, @RowStatus)";

        /// <summary><para>The update command of the Organization table.</para></summary>
        private static readonly string _updateCommandText
            = "UPDATE Organization SET StateTerritoryCode = @StateTerritoryCode, TypeCode = @TypeCode, IdentityCode = @IdentityCode, Name = @Name"
            + ", RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus"
            + " WHERE OrganizationID = @OrganizationID";

        /// <summary><para>The delete command of the Organization table.</para></summary>
        private static readonly string _deleteCommandText
            = "DELETE FROM Organization WHERE OrganizationID = @OrganizationID";

        /// <summary>
        /// Clears first and then loads the organizations that match all three codes. The order of
        /// the parameters here differs from Fill below but gives the same filter.
        /// </summary>
        public void FillByUniqueID(string identityCode, string stateTerritoryCode, string typeCode) {
            Clear();
            var identityCodeParam = new Parameter(IdentityCodeCol, identityCode);
            var stateCodeParam = new Parameter(StateTerritoryCodeCol, stateTerritoryCode);
            var typeCodeParam = new Parameter(TypeCodeCol, typeCode);
            AddSelectParameter(identityCodeParam);
            AddSelectParameter(stateCodeParam);
            AddSelectParameter(typeCodeParam);

            // The clauses are joined with AND, so every code must match. A null value passed in
            // goes into the parameter as it is.
            StringBuilder buf = new StringBuilder(" WHERE ");
            buf.Append(identityCodeParam.Clause);
            buf.Append(" AND ");
            buf.Append(stateCodeParam.Clause);
            buf.Append(" AND ");
            buf.Append(typeCodeParam.Clause);

            SelectWhereText = buf.ToString();
            Fill();
        }

        /// <summary>
        /// Searches only the rows already loaded, with no database query. The values are written
        /// into the filter as SQL string literals through AppendSqlString.
        /// </summary>
        public Organization SelectByLk(string stateCode, string typeCode, string identityCode) {
            StringBuilder buf = new StringBuilder();
            buf.Append(Organization.C_STATETERRITORYCODE);
            buf.Append(" = ");
            DataUtility.AppendSqlString(buf, stateCode);
            buf.Append(" AND ");
            buf.Append(Organization.C_TYPECODE);
            buf.Append(" = ");
            DataUtility.AppendSqlString(buf, typeCode);
            buf.Append(" AND ");
            buf.Append(Organization.C_IDENTITYCODE);
            buf.Append(" = ");
            DataUtility.AppendSqlString(buf, identityCode);

            var rows = DataTable.Select(buf.ToString());
            // Returns null when no row matches and also when more than one does, so an ambiguous
            // match is never returned.
            return rows.Length == 1 ? new Organization(this, rows[0]) : null;
        }

        /// <summary>
        /// Unlike FillByUniqueID, this method does not call Clear, so earlier rows and select
        /// parameters stay in place.
        /// </summary>
        public void Fill(string stateTerritoryCode, string typeCode, string identityCode) {
            Parameter selectParam_StateTerritoryCode = new Parameter(StateTerritoryCodeCol, stateTerritoryCode);
            Parameter selectParam_TypeCode = new Parameter(TypeCodeCol, typeCode);
            Parameter selectParam_IdentityCode = new Parameter(IdentityCodeCol, identityCode);
            AddSelectParameter(selectParam_StateTerritoryCode);
            AddSelectParameter(selectParam_TypeCode);
            AddSelectParameter(selectParam_IdentityCode);

            StringBuilder bldr = new StringBuilder(" WHERE ");
            bldr.Append(selectParam_StateTerritoryCode.Clause);
            bldr.Append(" AND ");
            bldr.Append(selectParam_TypeCode.Clause);
            bldr.Append(" AND ");
            bldr.Append(selectParam_IdentityCode.Clause);

            SelectWhereText = bldr.ToString();
            Fill();
        }

        /// <summary>
        /// Fills the shared column map once per type, before any instance reads it through Columns.
        /// </summary>
        static OrganizationTable() {
            ColumnsDict[Organization.C_ORGANIZATIONID] = OrganizationIDCol;
            ColumnsDict[Organization.C_STATETERRITORYCODE] = StateTerritoryCodeCol;
            ColumnsDict[Organization.C_TYPECODE] = TypeCodeCol;
            ColumnsDict[Organization.C_IDENTITYCODE] = IdentityCodeCol;
            ColumnsDict[Organization.C_NAME] = NameCol;
            ColumnsDict[Organization.C_ROWID] = RowIDCol;
            ColumnsDict[Organization.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[Organization.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[Organization.C_ROWSTATUS] = RowStatusCol;
        }

        /// <summary>
        /// Returns null for an unknown column name instead of throwing.
        /// </summary>
        public static Column GetColumn(string name) {
            ColumnsDict.TryGetValue(name, out Column result);
            return result;
        }


        /// <summary><para>Indexes of the columns.</para></summary>
        public enum ColumnIndex
        {
            ///<summary>The index of the OrganizationID column.</summary> 
            OrganizationID = 0,
            ///<summary>The index of the StateTerritoryCode column.</summary> 
            StateTerritoryCode = 1,
            ///<summary>The index of the TypeCode column.</summary> 
            TypeCode = 2,
            ///<summary>The index of the IdentityCode column.</summary> 
            IdentityCode = 3,
            ///<summary>The index of the Name column.</summary> 
            Name = 4,
            ///<summary>The index of the RowID column.</summary> 
            RowID = 5,
            ///<summary>The index of the RowCreated column.</summary> 
            RowCreated = 6,
            ///<summary>The index of the RowVersion column.</summary> 
            RowVersion = 7,
            ///<summary>The index of the RowStatus column.</summary> 
            RowStatus = 8
        }

        /// <summary><para>Initializes a new object based of the OrganizationTable object.</para></summary>
        public OrganizationTable()
            : base(_model, _tableName) {
            // OrganizationID is the identity column, so it is absent from the insert command and
            // is filled in by the database.
            IdentityColumn = _identityColumn;
            PrimaryKeyColumns = _primaryKeyColumns;
            Columns = ColumnsDict;
            SelectCommandText = _selectCommandText;
            InsertCommandText = _insertCommandText;
            UpdateCommandText = _updateCommandText;
            DeleteCommandText = _deleteCommandText;
            // The order of these columns must match the ColumnIndex values, for example
            // IdentityCode at index 3.
            _table.Columns.Add(new DataColumn(Organization.C_ORGANIZATIONID, typeof(Int32)));
            _table.Columns.Add(new DataColumn(Organization.C_STATETERRITORYCODE, typeof(string)));
            _table.Columns.Add(new DataColumn(Organization.C_TYPECODE, typeof(string)));
            _table.Columns.Add(new DataColumn(Organization.C_IDENTITYCODE, typeof(string)));
            _table.Columns.Add(new DataColumn(Organization.C_NAME, typeof(string)));
            _table.Columns.Add(new DataColumn(Organization.C_ROWID, typeof(System.Guid)));
            // The timestamps are marked UTC, so their values are handled as UTC inside the
            // DataTable.
            _table.Columns.Add(new DataColumn(Organization.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(Organization.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(Organization.C_ROWSTATUS, typeof(string)));
        }

        /// <summary>
        /// <para>Returns a new Organization object based of a new row.</para>
        /// </summary>
        public new Organization NewRow() {
            DataRow row = _table.NewRow();
            return new Organization(this, row);
        }

        /// <summary>
        /// <para>Returns a new Organization object based of a new row added to the DataRowCollection.</para>
        /// </summary>
        public new Organization AddNewRow() {
            // NewRow only creates a detached row. This method also attaches it, so Update will
            // insert it.
            Organization typedRow = NewRow();
            Add(typedRow);
            return typedRow;
        }

        /// <summary>
        /// <para>Gets an Organization object based on the index of a record in the
        /// DataRowCollection.</para>
        /// </summary>
        public new Organization this[int idx] {
            get {
                DataRow row = DataTable.Rows[idx];
                Organization typedRow = new Organization(this, row);
                return typedRow;
            }
        }

        /// <summary>
        /// <para>Selects an Organization object based based on the OrganizationID column.</para>
        /// </summary> 
        public Organization SelectByPk(Int32 OrganizationID) {
            Organization row = null;
            // Filters only the loaded rows, and the ID is compared as a quoted literal.
            DataRow[] rows = DataTable.Select($"OrganizationID = '{OrganizationID}'");
            // Returns null when there is no match and also when there are duplicate matches.
            if (rows != null && rows.Length == 1) {
                row = new Organization(this, rows[0]);
            }
            return row;
        }
        /// <summary><para>Gets DbCommand object for inserting data.</para></summary>
        protected override void AddInsertParameters(DbCommand command, DbConnection conn) {
            // Parameters follow the column order of the insert text and leave out the identity
            // column.
            AddParameter(command, StateTerritoryCodeCol);
            AddParameter(command, TypeCodeCol);
            AddParameter(command, IdentityCodeCol);
            AddParameter(command, NameCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
        }
        /// <summary><para>Gets DbCommand object for updating data.</para></summary>
        protected override void AddUpdateParameters(DbCommand command, DbConnection conn) {
            AddParameter(command, StateTerritoryCodeCol);
            AddParameter(command, TypeCodeCol);
            AddParameter(command, IdentityCodeCol);
            AddParameter(command, NameCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            // The key parameter comes last, matching its place in the WHERE clause of the update
            // text.
            AddParameter(command, OrganizationIDCol);
        }
        /// <summary><para>Gets DbCommand object for deleting data.</para></summary>
        protected override void AddDeleteParameters(DbCommand command, DbConnection conn) {
            AddParameter(command, OrganizationIDCol);
        }

        /// <summary>
        /// An IList of 'Organization' elements which match the underlying data rows.
        /// </summary>
        public new IList<Organization> Rows {
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        /// <summary>
        /// Fills an OrganizationTable object based on a primary key.
        /// </summary> 
        /// <param name="OrganizationID">The primary key value to select.</param>
        public void FillByPk(Int32 OrganizationID) {
            // Adds a select parameter without calling Clear, so rows and parameters from an
            // earlier fill may still be present.
            Parameter OrganizationIDParam = new Parameter(OrganizationIDCol, OrganizationID);
            AddSelectParameter(OrganizationIDParam);
            SelectWhereText = " WHERE " + OrganizationIDParam.Clause;
            Fill();
        }

        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<Organization>
        {
            public TypedReadOnlyTableWrapper(Table table)
                : base(table) {

            }

            /// <summary>
            /// Builds a new typed wrapper on every read. The wrapper refers to the live DataRow
            /// rather than a copy of it.
            /// </summary>
            public override Organization this[int index] {
                get {
                    return new Organization(Table, Table.DataTable.Rows[index]);
                }
                // The list is read-only, and any attempt to set an item is refused.
                set => NotSupported();
            }
        }
    }
}
