/*
 * Maps the ResponseOrganization database table, keyed by OrganizationID, onto an in-memory
 * DataTable with typed row access. The column metadata, column dictionary and SQL texts are
 * static, so they are built once and shared by every instance. The constructor hands them to the
 * base Table and creates DataTable columns in the same order as the select list. Rows are read
 * through ResponseOrganization wrappers made on demand over the underlying DataRow.
 * AddResponseOrganization first reuses a loaded row with matching codes; otherwise it takes a new
 * ID from OrganizationTable and writes both tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Elledor.DataAccess.Common;
namespace Elledor.DataAccess.Model.Datacard
{
    public class ResponseOrganizationTable : Elledor.DataAccess.Common.Table
    {
        private static readonly string _model = "Datacard";
        private static readonly string _tableName = "ResponseOrganization";
        private static readonly string _identityColumn = "";
        private static readonly string[] _primaryKeyColumns = { ResponseOrganization.C_ORGANIZATIONID };
        /// <summary>
        /// Each parameter name is the column name with an @ prefix, which matches the placeholders
        /// used in the insert, update and delete texts below.
        /// </summary>
        internal static readonly Column OrganizationIDCol = new Column(ResponseOrganization.C_ORGANIZATIONID, "Int32", "@" + ResponseOrganization.C_ORGANIZATIONID, true, 0, false);
        internal static readonly Column StateProvinceCodeCol = new Column(ResponseOrganization.C_STATEPROVINCECODE, "String", "@" + ResponseOrganization.C_STATEPROVINCECODE, true, 2, false);
        internal static readonly Column TypeCodeCol = new Column(ResponseOrganization.C_TYPECODE, "String", "@" + ResponseOrganization.C_TYPECODE, true, 1, false);
        internal static readonly Column IdentityCodeCol = new Column(ResponseOrganization.C_IDENTITYCODE, "String", "@" + ResponseOrganization.C_IDENTITYCODE, true, 15, false);
        internal static readonly Column IdentityCodeTypeCodeCol = new Column(ResponseOrganization.C_IDENTITYCODETYPECODE, "String", "@" + ResponseOrganization.C_IDENTITYCODETYPECODE, true, 15, false);
        internal static readonly Column RowIDCol = new Column(ResponseOrganization.C_ROWID, "Guid", "@" + ResponseOrganization.C_ROWID, true, 0, false);
        internal static readonly Column RowCreatedCol = new Column(ResponseOrganization.C_ROWCREATED, "DateTime", "@" + ResponseOrganization.C_ROWCREATED, true, 0, false);
        internal static readonly Column RowVersionCol = new Column(ResponseOrganization.C_ROWVERSION, "DateTime", "@" + ResponseOrganization.C_ROWVERSION, true, 0, false);
        internal static readonly Column RowStatusCol = new Column(ResponseOrganization.C_ROWSTATUS, "String", "@" + ResponseOrganization.C_ROWSTATUS, true, 1, false);
        /// <summary>
        /// This dictionary is filled by the static constructor and is assigned as-is to every
        /// instance's Columns, so all instances share one dictionary.
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict = new System.Collections.Generic.Dictionary<string, Column>();
        private static readonly string _selectCommandText = "SELECT OrganizationID, StateProvinceCode, TypeCode, IdentityCode, IdentityCodeTypeCode, RowID, RowCreated, RowVersion, RowStatus FROM ResponseOrganization";
        private static readonly string _insertCommandText = "INSERT INTO ResponseOrganization(OrganizationID, StateProvinceCode, TypeCode, IdentityCode, IdentityCodeTypeCode, RowID, RowCreated, RowVersion, RowStatus) VALUES (@OrganizationID, @StateProvinceCode, @TypeCode, @IdentityCode, @IdentityCodeTypeCode, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        /// <summary>
        /// The row is matched by OrganizationID alone. RowVersion is written like any other column
        /// and is not compared in the WHERE clause.
        /// </summary>
        private static readonly string _updateCommandText = "UPDATE ResponseOrganization SET StateProvinceCode = @StateProvinceCode, TypeCode = @TypeCode, IdentityCode = @IdentityCode, IdentityCodeTypeCode = @IdentityCodeTypeCode, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE OrganizationID = @OrganizationID";
        private static readonly string _deleteCommandText = "DELETE FROM ResponseOrganization WHERE OrganizationID = @OrganizationID";
        /// <summary>
        /// The runtime runs the static constructor before the type is first used, so ColumnsDict is
        /// complete before GetColumn or any instance constructor reads it.
        /// </summary>
        static ResponseOrganizationTable()
        {
            ColumnsDict[ResponseOrganization.C_ORGANIZATIONID] = OrganizationIDCol;
            ColumnsDict[ResponseOrganization.C_STATEPROVINCECODE] = StateProvinceCodeCol;
            ColumnsDict[ResponseOrganization.C_TYPECODE] = TypeCodeCol;
            ColumnsDict[ResponseOrganization.C_IDENTITYCODE] = IdentityCodeCol;
            ColumnsDict[ResponseOrganization.C_IDENTITYCODETYPECODE] = IdentityCodeTypeCodeCol;
            ColumnsDict[ResponseOrganization.C_ROWID] = RowIDCol;
            ColumnsDict[ResponseOrganization.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[ResponseOrganization.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[ResponseOrganization.C_ROWSTATUS] = RowStatusCol;
        }
        /// <summary>
        /// Looks up a column by name. An unknown name returns null, because TryGetValue leaves the
        /// out value at its default. A null name throws, as the Dictionary lookup does not accept a
        /// null key.
        /// </summary>
        public static Column GetColumn(string name)
        {
            ColumnsDict.TryGetValue(name, out Column column);
            return column;
        }
        public ResponseOrganizationTable() : base(_model, _tableName)
        {
            IdentityColumn = _identityColumn;
            PrimaryKeyColumns = _primaryKeyColumns;
            Columns = ColumnsDict;
            SelectCommandText = _selectCommandText;
            InsertCommandText = _insertCommandText;
            UpdateCommandText = _updateCommandText;
            DeleteCommandText = _deleteCommandText;
            // Columns are added in the same order as the SELECT list and the ColumnIndex enum, so
            // ordinal positions line up across all three.
            _table.Columns.Add(new System.Data.DataColumn(ResponseOrganization.C_ORGANIZATIONID, typeof(int)));
            _table.Columns.Add(new System.Data.DataColumn(ResponseOrganization.C_STATEPROVINCECODE, typeof(string)));
            _table.Columns.Add(new System.Data.DataColumn(ResponseOrganization.C_TYPECODE, typeof(string)));
            _table.Columns.Add(new System.Data.DataColumn(ResponseOrganization.C_IDENTITYCODE, typeof(string)));
            _table.Columns.Add(new System.Data.DataColumn(ResponseOrganization.C_IDENTITYCODETYPECODE, typeof(string)));
            _table.Columns.Add(new System.Data.DataColumn(ResponseOrganization.C_ROWID, typeof(Guid)));
            // RowCreated and RowVersion use UTC DateTimeMode, so their values are handled as UTC
            // rather than local time.
            _table.Columns.Add(new System.Data.DataColumn(ResponseOrganization.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
            _table.Columns.Add(new System.Data.DataColumn(ResponseOrganization.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
            _table.Columns.Add(new System.Data.DataColumn(ResponseOrganization.C_ROWSTATUS, typeof(string)));
        }
        /// <summary>
        /// The DataRow is created but not attached, so it is not part of the table until Add is
        /// called, as AddNewRow does.
        /// </summary>
        public ResponseOrganization NewRow()
        {
            System.Data.DataRow row = _table.NewRow();
            ResponseOrganization rowWrapper = new ResponseOrganization(this, row);
            return rowWrapper;
        }
        public ResponseOrganization AddNewRow()
        {
            var m = NewRow();
            Add(m);
            return m;
        }
        /// <summary>
        /// Each access builds a fresh wrapper over the row at that position. An index outside the
        /// loaded rows throws from the DataRowCollection.
        /// </summary>
        public ResponseOrganization this[int idx]
        {
            get
            {
                System.Data.DataRow row = DataTable.Rows[idx];
                ResponseOrganization rowWrapper = new ResponseOrganization(this, row);
                return rowWrapper;
            }
        }
        /// <summary>
        /// Searches only rows already loaded into the DataTable and does not query the database.
        /// For 42 the filter becomes "OrganizationID = '42'". It returns null unless exactly one
        /// row matches.
        /// </summary>
        public ResponseOrganization SelectByPk(int OrganizationID)
        {
            ResponseOrganization result = null;
            System.Data.DataRow[] rows = DataTable.Select(string.Format("OrganizationID = '{0}'", OrganizationID));
            if ((rows != null) && (rows.Length == 1))
            {
                result = new ResponseOrganization(this, rows[0]);
            }
            return result;
        }
        /// <summary>
        /// Parameters are added in the same order as the VALUES placeholders in the insert text.
        /// </summary>
        protected override void AddInsertParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
        {
            AddParameter(command, OrganizationIDCol);
            AddParameter(command, StateProvinceCodeCol);
            AddParameter(command, TypeCodeCol);
            AddParameter(command, IdentityCodeCol);
            AddParameter(command, IdentityCodeTypeCodeCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
        }
        protected override void AddUpdateParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
        {
            AddParameter(command, StateProvinceCodeCol);
            AddParameter(command, TypeCodeCol);
            AddParameter(command, IdentityCodeCol);
            AddParameter(command, IdentityCodeTypeCodeCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            AddParameter(command, OrganizationIDCol);
        }
        protected override void AddDeleteParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
        {
            AddParameter(command, OrganizationIDCol);
        }
        /// <summary>
        /// Each read returns a new read-only view over the current rows. Its setter rejects writes.
        /// </summary>
        public IList<ResponseOrganization> Rows { get { return new TypedReadOnlyTableWrapper(this); } }
        /// <summary>
        /// Registers the key as a select parameter, sets the WHERE text from that parameter's
        /// clause, and then calls Fill to load matching rows from the database.
        /// </summary>
        public void FillByPk(int OrganizationID)
        {
            Parameter p1 = new Parameter(OrganizationIDCol, OrganizationID);
            AddSelectParameter(p1);
            SelectWhereText = " WHERE " + p1.Clause;
            Fill();
        }
        /// <summary>
        /// Name, ShortName and URL are used only when a new organization has to be created. If a
        /// matching row is already loaded, they are ignored.
        /// </summary>
        public ResponseOrganization AddResponseOrganization(string Name, string ShortName, string URL,
            string StateProvinceCode, string TypeCode, string IdentityCode, string IdentityCodeTypeCode)
        {
            ResponseOrganization response = null;
            // Each code goes through DataUtility.SqlString before it is placed in the DataTable
            // filter expression.
            String filter = String.Format("StateProvinceCode = {0} AND TypeCode = {1} AND IdentityCode = {2} AND IdentityCodeTypeCode = {3}",
                DataUtility.SqlString(StateProvinceCode), DataUtility.SqlString(TypeCode),
                DataUtility.SqlString(IdentityCode), DataUtility.SqlString(IdentityCodeTypeCode));
            // The match is checked only against rows already in this DataTable. A row that exists
            // in the database but was not loaded is not found here, so the new-row branch runs.
            System.Data.DataRow[] rows = DataTable.Select(filter);
            if (rows.Length == 0)
            {
                OrganizationTable organizationTable = new OrganizationTable();
                // The helper table shares this table's transaction, so the organization insert and
                // the response insert are committed or rolled back together.
                organizationTable.Transaction = Transaction;
                response = AddNewRow();
                response.OrganizationID = organizationTable.GetNewOrganizationID(Name, ShortName, URL);
                response.StateProvinceCode = StateProvinceCode;
                response.TypeCode = TypeCode;
                response.IdentityCode = IdentityCode;
                response.IdentityCodeTypeCode = IdentityCodeTypeCode;
                // The organization table is written before this table, so the organization record
                // behind the new OrganizationID is stored before the response row that carries
                // that ID.
                organizationTable.Update();
                Update();
            }
            else
            {
                // If several loaded rows match the four codes, the first one returned by Select is
                // used.
                response = new ResponseOrganization(this, rows[0]);
            }
            return response;
        }
        /// <summary>
        /// Turns index access on the read-only list into ResponseOrganization wrappers built over
        /// the DataTable row at that index. Assignment goes to NotSupported.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : Elledor.DataAccess.Common.ReadOnlyTableWrapper<ResponseOrganization>
        {
            public TypedReadOnlyTableWrapper(Elledor.DataAccess.Common.Table table) : base(table) { }
            public override ResponseOrganization this[int index]
            {
                get { return new ResponseOrganization(Table, Table.DataTable.Rows[index]); }
                set { NotSupported(); }
            }
        }
        /// <summary>
        /// The enum values follow the DataTable column order, so a value cast to int gives that
        /// column's ordinal, for example RowStatus gives 8.
        /// </summary>
        public enum ColumnIndex { OrganizationID, StateProvinceCode, TypeCode, IdentityCode, IdentityCodeTypeCode, RowID, RowCreated, RowVersion, RowStatus } ;
    }
}
