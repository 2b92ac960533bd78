/*
 * Maps the Integration model's Organization table onto an in-memory DataTable and onto the SQL
 * texts used to read and write it. Static Column objects describe each column, and the static
 * constructor registers them in ColumnsDict, which every instance shares through its Columns
 * property. The instance constructor gives the base Table its command texts and builds the
 * matching DataTable schema. The Fill methods bind select parameters, set a WHERE suffix and then
 * call the base Fill, while SelectByPk and SelectByLk search rows already loaded in memory. Rows
 * are handed out as new Organization wrappers over the underlying DataRows, and the Add*Parameters
 * overrides bind Column values to the insert, update and delete commands.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Text;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Model.Integration
{
    // ***************************************************************************
    // *** Schema Table Data Access Layer class
    // ***************************************************************************
    public class OrganizationTable : Table
    {
        private static readonly string _model = "Integration";
        private static readonly string _tableName = "Organization";
        /// <summary>
        /// OrganizationID is both the identity column and the sole primary key, which is why the
        /// insert text leaves it out and the update and delete texts use it only in their WHERE
        /// clauses.
        /// </summary>
        private static readonly string _identityColumn = Organization.C_ORGANIZATIONID;
        private static readonly string[] _primaryKeyColumns = { Organization.C_ORGANIZATIONID };
        /// <summary>
        /// Each parameter name is '@' plus the column-name constant, and the command texts below
        /// refer to these same @ names, so a renamed constant must be matched in the SQL strings.
        /// </summary>
        internal static readonly Column OrganizationIDCol = new Column(Organization.C_ORGANIZATIONID, "Int32", "@" + Organization.C_ORGANIZATIONID, false, 0, false);
        internal static readonly Column StateTerritoryCodeCol = new Column(Organization.C_STATETERRITORYCODE, "String", "@" + Organization.C_STATETERRITORYCODE, true, 3, false);
        internal static readonly Column TypeCodeCol = new Column(Organization.C_TYPECODE, "String", "@" + Organization.C_TYPECODE, true, 1, false);
        internal static readonly Column IdentityCodeCol = new Column(Organization.C_IDENTITYCODE, "String", "@" + Organization.C_IDENTITYCODE, true, 15, false);
        internal static readonly Column NameCol = new Column(Organization.C_NAME, "String", "@" + Organization.C_NAME, true, 50, false);
        internal static readonly Column RowIDCol = new Column(Organization.C_ROWID, "Guid", "@" + Organization.C_ROWID, true, 0, false);
        internal static readonly Column RowCreatedCol = new Column(Organization.C_ROWCREATED, "DateTime", "@" + Organization.C_ROWCREATED, true, 0, false);
        internal static readonly Column RowVersionCol = new Column(Organization.C_ROWVERSION, "DateTime", "@" + Organization.C_ROWVERSION, true, 0, false);
        internal static readonly Column RowStatusCol = new Column(Organization.C_ROWSTATUS, "String", "@" + Organization.C_ROWSTATUS, false, 1, false);
        internal static readonly Column PrivilegeCol = new Column(Organization.C_PRIVILEGE, "Int32", "@" + Organization.C_PRIVILEGE, false, 0, false);
        internal static readonly Column IsObsoleteCol = new Column(Organization.C_ISOBSOLETE, "Boolean", "@" + Organization.C_ISOBSOLETE, false, 0, false);
        internal static readonly Column TimezoneCol = new Column(Organization.C_TIMEZONE, "String", "@" + Organization.C_TIMEZONE, true, 50, false);
        // Column lookup dictionary
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();
        // ---------------------------------------------------------------------
        private static readonly string _selectCommandText = "SELECT OrganizationID, StateTerritoryCode, TypeCode, IdentityCode, Name, RowID, RowCreated, RowVersion, RowStatus, Privilege, IsObsolete, Timezone FROM Organization";
        /// <summary>
        /// Eleven columns appear here without OrganizationID, in the same order that
        /// AddInsertParameters binds them.
        /// </summary>
        private static readonly string _insertCommandText = "INSERT INTO Organization(StateTerritoryCode, TypeCode, IdentityCode, Name, RowID, RowCreated, RowVersion, RowStatus, Privilege, IsObsolete, Timezone) VALUES (@StateTerritoryCode, @TypeCode, @IdentityCode, @Name, @RowID, @RowCreated, @RowVersion, @RowStatus, @Privilege, @IsObsolete, @Timezone)";
        private static readonly string _updateCommandText = "UPDATE Organization SET StateTerritoryCode = @StateTerritoryCode, TypeCode = @TypeCode, IdentityCode = @IdentityCode, Name = @Name, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus, Privilege = @Privilege, IsObsolete = @IsObsolete, Timezone = @Timezone WHERE OrganizationID = @OrganizationID";
        private static readonly string _deleteCommandText = "DELETE FROM Organization WHERE OrganizationID = @OrganizationID";

        /// <summary>
        /// Calls Recycle first, then binds the three codes as select parameters and joins their
        /// clauses with AND, so a row must match all three codes at once. The parameters are added
        /// before the WHERE text is set and before Fill runs.
        /// </summary>
        public void FillByUniqueID(string identityCode, string stateTerritoryCode, string typeCode) {
            this.Recycle();
            Parameter param1 = new Parameter(IdentityCodeCol, identityCode);
            Parameter param2 = new Parameter(StateTerritoryCodeCol, stateTerritoryCode);
            Parameter param3 = new Parameter(TypeCodeCol, typeCode);
            this.AddSelectParameter(param1);
            this.AddSelectParameter(param2);
            this.AddSelectParameter(param3);

            // The text takes the form ' WHERE <identity clause> AND <state clause> AND <type
            // clause>', in the same order the parameters were added above.
            StringBuilder builder = new StringBuilder(" WHERE ");
            builder.Append(param1.Clause);
            builder.Append(" AND ");
            builder.Append(param2.Clause);
            builder.Append(" AND ");
            builder.Append(param3.Clause);
            this.SelectWhereText = builder.ToString();

            this.Fill();
        }

        /// <summary>
        /// Searches only the rows already held in DataTable, using a filter expression built from
        /// the three codes, and DataUtility.AppendSqlString writes each value into that expression.
        /// The result is null when no row matches and also when several rows match, so duplicate
        /// codes among the loaded rows give null rather than the first match.
        /// </summary>
        public Organization SelectByLk(string stateCode, string typeCode,
            string identityCode)
        {
            StringBuilder b = new StringBuilder();
            b.Append(Organization.C_STATETERRITORYCODE);
            b.Append(" = ");
            DataUtility.AppendSqlString(b, stateCode);
            b.Append(" AND ");
            b.Append(Organization.C_TYPECODE);
            b.Append(" = ");
            DataUtility.AppendSqlString(b, typeCode);
            b.Append(" AND ");
            b.Append(Organization.C_IDENTITYCODE);
            b.Append(" = ");
            DataUtility.AppendSqlString(b, identityCode);

            DataRow[] rows = DataTable.Select(b.ToString());
            if (rows.Length == 1)
                return new Organization(this, rows[0]);
            else
                return null;
        }

        /// <summary>
        /// Turns display names into codes before filling. The type name is looked up in the
        /// Organization_Type reference category and its AlternateCode is taken, while the state
        /// name is looked up in the State category and its Code is taken. Both lookups share this
        /// table's Transaction. The fill then runs through FillByUniqueID, and the single matching
        /// Organization is returned, or null when the fill yields zero rows or several.
        /// </summary>
        public Organization FillByUniqueName(string identityCode,
            string stateTerritoryName, string typeName)
        {
            // Lookup Type code - TerritoryType
            ReferenceTable refTable = new ReferenceTable();
            refTable.Transaction = this.Transaction;
            refTable.FillByDescription(
                (int)Enum_ReferenceCategory.Organization_Type, typeName);
            // Only the first row of the lookup is read. The type code comes from AlternateCode,
            // whereas the state code below comes from Code.
            String typeCode = refTable[0].AlternateCode;

            // Lookup State Territory code
            refTable = new ReferenceTable();
            refTable.Transaction = this.Transaction;
            refTable.FillByDescription((int)Enum_ReferenceCategory.State, stateTerritoryName);
            string stateTerritoryCode = refTable[0].Code;

            this.FillByUniqueID(identityCode, stateTerritoryCode, typeCode);
            Organization organization = null;
            if (this.DataTable.Rows.Count == 1)
                organization = this[0];

            return organization;
        }

        /// <summary>
        /// Binds IsObsolete = false as the one filter, so the fill keeps rows not marked obsolete.
        /// </summary>
        public void FillIsActive() {
            Parameter param1 = new Parameter(IsObsoleteCol, false);
            this.AddSelectParameter(param1);

            StringBuilder builder = new StringBuilder(" WHERE ");
            builder.Append(param1.Clause);

            this.SelectWhereText = builder.ToString();

            this.Fill();
        }
        /// <summary>
        /// Static field initializers run before this body, so each Column referenced here already
        /// exists. The dictionary is keyed by the column-name constants and is filled once per
        /// type.
        /// </summary>
        static OrganizationTable()
        {
            // Initialize the columns dictionary that will be shared for
            // getting the column name/object relationships.
            ColumnsDict[Organization.C_ORGANIZATIONID] = OrganizationIDCol;
            ColumnsDict[Organization.C_STATETERRITORYCODE] = StateTerritoryCodeCol;
            ColumnsDict[Organization.C_TYPECODE] = TypeCodeCol;
            ColumnsDict[Organization.C_IDENTITYCODE] = IdentityCodeCol;
            ColumnsDict[Organization.C_NAME] = NameCol;
            ColumnsDict[Organization.C_ROWID] = RowIDCol;
            ColumnsDict[Organization.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[Organization.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[Organization.C_ROWSTATUS] = RowStatusCol;
            ColumnsDict[Organization.C_PRIVILEGE] = PrivilegeCol;
            ColumnsDict[Organization.C_ISOBSOLETE] = IsObsoleteCol;
            ColumnsDict[Organization.C_TIMEZONE] = TimezoneCol;
        }

        /// <summary>
        /// TryGetValue leaves the out value at its default when the key is absent, so an unknown
        /// name returns null. Keys are compared case-sensitively, and a null name throws
        /// ArgumentNullException from the Dictionary.
        /// </summary>
        public static Column GetColumn(string name)
        {
            Column column;
            ColumnsDict.TryGetValue(name, out column);
            return column;
        }
        #region Constructor

        /// <summary>
        /// The DataTable columns are added in the same order as the SELECT list and the ColumnIndex
        /// enum, so their ordinal positions line up across all three.
        /// </summary>
        public OrganizationTable() : base(_model, _tableName)
        {
            this.IdentityColumn = _identityColumn;
            this.PrimaryKeyColumns = _primaryKeyColumns;
            this.Columns = ColumnsDict;

            this.SelectCommandText = _selectCommandText;
            this.InsertCommandText = _insertCommandText;
            this.UpdateCommandText = _updateCommandText;
            this.DeleteCommandText = _deleteCommandText;

            // Initialize schema table columns info for in-memory DataTable
            _table.Columns.Add(new DataColumn(Organization.C_ORGANIZATIONID, typeof(int)));
            _table.Columns.Add(new DataColumn(Organization.C_STATETERRITORYCODE, typeof(string)));
            _table.Columns.Add(new DataColumn(Organization.C_TYPECODE, typeof(string)));
            _table.Columns.Add(new DataColumn(Organization.C_IDENTITYCODE, typeof(string)));
            _table.Columns.Add(new DataColumn(Organization.C_NAME, typeof(string)));
            _table.Columns.Add(new DataColumn(Organization.C_ROWID, typeof(Guid)));
            // With DataSetDateTime.Utc, the DateTime values in RowCreated and RowVersion are held
            // as UTC.
            DataColumn rowCreatedDataColumn = new DataColumn(Organization.C_ROWCREATED, typeof(DateTime));
            rowCreatedDataColumn.DateTimeMode = DataSetDateTime.Utc;
            _table.Columns.Add(rowCreatedDataColumn);
            DataColumn rowVersionDataColumn = new DataColumn(Organization.C_ROWVERSION, typeof(DateTime));
            rowVersionDataColumn.DateTimeMode = DataSetDateTime.Utc;
            _table.Columns.Add(rowVersionDataColumn);
            _table.Columns.Add(new DataColumn(Organization.C_ROWSTATUS, typeof(string)));
            _table.Columns.Add(new DataColumn(Organization.C_PRIVILEGE, typeof(int)));
            _table.Columns.Add(new DataColumn(Organization.C_ISOBSOLETE, typeof(bool)));
            _table.Columns.Add(new DataColumn(Organization.C_TIMEZONE, typeof(string)));
        }

        /// <summary>
        /// DataTable.NewRow gives a row with this schema that is not yet in the table. AddNewRow
        /// follows it with the base Add.
        /// </summary>
        public Organization NewRow()
        {
            DataRow newRow = _table.NewRow();
            return new Organization(this, newRow);
        }

        public Organization AddNewRow()
        {
            Organization newRow = this.NewRow();
            this.Add(newRow);
            return newRow;
        }

        #endregion Constructor

        #region Parameterized Properties

        // Get a record by its index
        public Organization this[int idx]
        {
            // Each read builds a new Organization over the same DataRow, and an index outside Rows
            // throws from DataRowCollection.
            get
            {
                DataRow row = this.DataTable.Rows[idx];
                Organization newTable = new Organization(this, row);
                return newTable;
            }
        }
        #endregion

        #region Public Methods
        // Return a row object based on its primary key values
        public Organization SelectByPk(
            int OrganizationID)
        {
            Organization result = null;
            // This filters the loaded rows and does not query the database. For OrganizationID 42
            // the expression is OrganizationID = '42', and null is returned unless exactly one row
            // matches.
            DataRow[] rows = DataTable.Select(string.Format("OrganizationID = '{0}'", OrganizationID));
            if (rows != null && rows.Length == 1)
                result = new Organization(this, rows[0]);
            return result;
        }

        // Specify additional parameters to be added for each insert command
        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
            // Add parameter object for each column with non-identity
            this.AddParameter(command, StateTerritoryCodeCol);
            // StateTerritoryCode through Timezone are bound in the same order as the VALUES list
            // of the insert text.
            this.AddParameter(command, TypeCodeCol);
            this.AddParameter(command, IdentityCodeCol);
            this.AddParameter(command, NameCol);
            this.AddParameter(command, RowIDCol);
            this.AddParameter(command, RowCreatedCol);
            this.AddParameter(command, RowVersionCol);
            this.AddParameter(command, RowStatusCol);
            this.AddParameter(command, PrivilegeCol);
            this.AddParameter(command, IsObsoleteCol);
            this.AddParameter(command, TimezoneCol);
        }

        // Specify additional parameters to be added for each update command
        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
            // Add parameter object for each column with non-identity
            this.AddParameter(command, StateTerritoryCodeCol);
            // These are the same eleven columns as the insert, followed by OrganizationID, which
            // feeds the update's WHERE clause.
            this.AddParameter(command, TypeCodeCol);
            this.AddParameter(command, IdentityCodeCol);
            this.AddParameter(command, NameCol);
            this.AddParameter(command, RowIDCol);
            this.AddParameter(command, RowCreatedCol);
            this.AddParameter(command, RowVersionCol);
            this.AddParameter(command, RowStatusCol);
            this.AddParameter(command, PrivilegeCol);
            this.AddParameter(command, IsObsoleteCol);
            this.AddParameter(command, TimezoneCol);
            this.AddParameter(command, OrganizationIDCol); // key
        }

        // Specify additional parameters to be added for each delete command
        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            // The delete text names only @OrganizationID, so the key is the one parameter bound.
            this.AddParameter(command, OrganizationIDCol); // key
        }
        #endregion

        #region List Property

        /// <summary>
        /// The ordinals follow the DataColumn order set in the constructor, for example Name is 4
        /// and Timezone is 11, so reordering the columns means reordering this enum too.
        /// </summary>
        public enum ColumnIndex
        {
            OrganizationID,
            StateTerritoryCode,
            TypeCode,
            IdentityCode,
            Name,
            RowID,
            RowCreated,
            RowVersion,
            RowStatus,
            Privilege,
            IsObsolete,
            Timezone
        }

        // Contains a list of rows for access in a form of
        // typed DataRow instances: GetTable().Rows[0].ColumnName;.
        public IList<Organization> Rows
        {
            get
            {
                // A new wrapper is made on each call. Its indexer reads DataTable.Rows at the
                // moment of access rather than a snapshot.
                return new TypedReadOnlyTableWrapper(this);
            }
        }

        /// <summary>
        /// Each indexed read wraps the current DataRow in a new Organization, and assignment goes
        /// to NotSupported.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<Organization>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }
            public override Organization this[int index]
            {
                get { return new Organization(this.Table, this.Table.DataTable.Rows[index]); }
                set { NotSupported(); }
            }
        }
        #endregion

        #region Fill By Filter

        // Fill this table with records that match the primary key value
        public void FillByPk(
            int OrganizationID)
        {
            // Binds the key as a select parameter and sets the WHERE text to that one clause
            // before calling Fill.
            Parameter param1 = new Parameter(OrganizationIDCol, OrganizationID);
            this.AddSelectParameter(param1);

            this.SelectWhereText = " WHERE " + param1.Clause;
            this.Fill();
        }
        #endregion
    }
}
