/*
 * Maps the Integration model's PartnerInterface table onto an in-memory DataTable and onto the SQL
 * texts used to read and write it. The static constructor registers each static Column in the
 * shared ColumnsDict. The instance constructor passes the command texts to the base Table and
 * builds the DataTable schema in SELECT-list order. FillByName, FillByOrgId and FillByPk each call
 * ClearSelectParameters, bind one parameter, set the WHERE text and call Fill. LoadByName and
 * SelectByPk then pick out a single row, returning null when no row or more than one row matches.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;

using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Integration
{
    // ***************************************************************************
    // *** Schema Table Data Access Layer class
    // ***************************************************************************
    public class PartnerInterfaceTable : Table
    {
        #region Database Schema Information
        private static readonly string _model = "Integration";
        private static readonly string _tableName = "PartnerInterface";
        /// <summary>
        /// PartnerInterfaceID is both the identity column and the sole primary key. The insert text
        /// omits it, and the update and delete texts use it only in their WHERE clauses.
        /// </summary>
        private static readonly string _identityColumn = PartnerInterface.C_PARTNERINTERFACEID;
        private static readonly string[] _primaryKeyColumns = { PartnerInterface.C_PARTNERINTERFACEID };
        internal static readonly Column PartnerInterfaceIDCol = new Column(PartnerInterface.C_PARTNERINTERFACEID, "Int32", "@" + PartnerInterface.C_PARTNERINTERFACEID, false, 0, false);
        internal static readonly Column NameCol = new Column(PartnerInterface.C_NAME, "String", "@" + PartnerInterface.C_NAME, true, 50, false);
        internal static readonly Column InterfaceMapIDCol = new Column(PartnerInterface.C_INTERFACEMAPID, "Int32", "@" + PartnerInterface.C_INTERFACEMAPID, true, 0, false);
        internal static readonly Column OrganizationIDCol = new Column(PartnerInterface.C_ORGANIZATIONID, "Int32", "@" + PartnerInterface.C_ORGANIZATIONID, true, 0, false);
        internal static readonly Column RowIDCol = new Column(PartnerInterface.C_ROWID, "Guid", "@" + PartnerInterface.C_ROWID, true, 0, false);
        internal static readonly Column RowCreatedCol = new Column(PartnerInterface.C_ROWCREATED, "DateTime", "@" + PartnerInterface.C_ROWCREATED, true, 0, false);
        internal static readonly Column RowVersionCol = new Column(PartnerInterface.C_ROWVERSION, "DateTime", "@" + PartnerInterface.C_ROWVERSION, true, 0, false);
        internal static readonly Column RowStatusCol = new Column(PartnerInterface.C_ROWSTATUS, "String", "@" + PartnerInterface.C_ROWSTATUS, false, 1, false);
        // Column lookup dictionary
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();
        #endregion

        // ---------------------------------------------------------------------
        private static string partnerOrganizationSql = string.Empty;
        private static readonly string _selectCommandText = "SELECT PartnerInterfaceID, Name, InterfaceMapID, OrganizationID, RowID, RowCreated, RowVersion, RowStatus FROM PartnerInterface";
        /// <summary>
        /// Seven columns appear here without the identity, in the order AddInsertParameters binds
        /// them.
        /// </summary>
        private static readonly string _insertCommandText = "INSERT INTO PartnerInterface(Name, InterfaceMapID, OrganizationID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@Name, @InterfaceMapID, @OrganizationID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        private static readonly string _updateCommandText = "UPDATE PartnerInterface SET Name = @Name, InterfaceMapID = @InterfaceMapID, OrganizationID = @OrganizationID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE PartnerInterfaceID = @PartnerInterfaceID";
        private static readonly string _deleteCommandText = "DELETE FROM PartnerInterface WHERE PartnerInterfaceID = @PartnerInterfaceID";

        /// <summary>
        /// Calls ClearSelectParameters before binding the name, so the WHERE text holds the name
        /// clause alone instead of adding to an earlier FillByOrgId filter.
        /// </summary>
        public void FillByName(string name) {
            this.ClearSelectParameters();
            Parameter param = new Parameter(NameCol, name);
            this.AddSelectParameter(param);
            this.SelectWhereText = " WHERE " + param.Clause;
            this.Fill();
        }

        /// <summary>
        /// Follows the same steps as FillByName but filters on this table's OrganizationID column.
        /// For orgId 7, one parameter holds 7 and the WHERE text is that one clause.
        /// </summary>
        public void FillByOrgId(int orgId) {
            this.ClearSelectParameters();
            Parameter param = new Parameter(OrganizationIDCol, orgId);
            this.AddSelectParameter(param);
            this.SelectWhereText = " WHERE " + param.Clause;
            this.Fill();
        }

        /// <summary>
        /// Fills by name, then returns the row through the typed Rows wrapper only when exactly one
        /// row came back. No match or a duplicate name gives null.
        /// </summary>
        public PartnerInterface LoadByName(string name) {
            PartnerInterface partnerInterface = null;
            this.FillByName(name);
            if (this.DataTable.Rows.Count == 1) {
                partnerInterface = this.Rows[0];
            }
            return partnerInterface;
        }

        /// <summary>
        /// Static field initializers run before this body, so every Column is built by the time it
        /// is registered under its column-name constant.
        /// </summary>
        static PartnerInterfaceTable()
        {
            // Initialize the columns dictionary that will be shared for
            // getting the column name/object relationships.
            ColumnsDict[PartnerInterface.C_PARTNERINTERFACEID] = PartnerInterfaceIDCol;
            ColumnsDict[PartnerInterface.C_NAME] = NameCol;
            ColumnsDict[PartnerInterface.C_INTERFACEMAPID] = InterfaceMapIDCol;
            ColumnsDict[PartnerInterface.C_ORGANIZATIONID] = OrganizationIDCol;
            ColumnsDict[PartnerInterface.C_ROWID] = RowIDCol;
            ColumnsDict[PartnerInterface.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[PartnerInterface.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[PartnerInterface.C_ROWSTATUS] = RowStatusCol;
        }

        /// <summary>
        /// An unknown name returns null because TryGetValue leaves the out value at its default. A
        /// null name throws ArgumentNullException from the Dictionary.
        /// </summary>
        public static Column GetColumn(string name)
        {
            Column column;
            ColumnsDict.TryGetValue(name, out column);
            return column;
        }
        #region Constructor

        /// <summary>
        /// All instances share ColumnsDict through Columns. The DataColumns are added in the order
        /// of the SELECT list and the ColumnIndex enum.
        /// </summary>
        public PartnerInterfaceTable() : base(_model, _tableName)
        {
            this.IdentityColumn = _identityColumn;
            this.PrimaryKeyColumns = _primaryKeyColumns;
            this.Columns = ColumnsDict;

            this.SelectCommandText = _selectCommandText;
            this.InsertCommandText = _insertCommandText;
            this.UpdateCommandText = _updateCommandText;
            this.DeleteCommandText = _deleteCommandText;

            // Initialize schema table columns info for in-memory DataTable
            _table.Columns.Add(new DataColumn(PartnerInterface.C_PARTNERINTERFACEID, typeof(int)));
            _table.Columns.Add(new DataColumn(PartnerInterface.C_NAME, typeof(string)));
            _table.Columns.Add(new DataColumn(PartnerInterface.C_INTERFACEMAPID, typeof(int)));
            _table.Columns.Add(new DataColumn(PartnerInterface.C_ORGANIZATIONID, typeof(int)));
            _table.Columns.Add(new DataColumn(PartnerInterface.C_ROWID, typeof(Guid)));
            // With DataSetDateTime.Utc, the DateTime values in RowCreated and RowVersion are held
            // as UTC.
            DataColumn rowCreatedDataColumn = new DataColumn(PartnerInterface.C_ROWCREATED, typeof(DateTime));
            rowCreatedDataColumn.DateTimeMode = DataSetDateTime.Utc;
            _table.Columns.Add(rowCreatedDataColumn);
            DataColumn rowVersionDataColumn = new DataColumn(PartnerInterface.C_ROWVERSION, typeof(DateTime));
            rowVersionDataColumn.DateTimeMode = DataSetDateTime.Utc;
            _table.Columns.Add(rowVersionDataColumn);
            _table.Columns.Add(new DataColumn(PartnerInterface.C_ROWSTATUS, typeof(string)));
        }

        /// <summary>
        /// The DataRow has this table's schema but is not yet in it. AddNewRow adds it through the
        /// base Add.
        /// </summary>
        public PartnerInterface NewRow()
        {
            DataRow newRow = _table.NewRow();
            return new PartnerInterface(this, newRow);
        }

        public PartnerInterface AddNewRow()
        {
            PartnerInterface newRow = this.NewRow();
            this.Add(newRow);
            return newRow;
        }

        #endregion Constructor

        #region Parameterized Properties

        // Get a record by its index
        public PartnerInterface this[int idx]
        {
            // Each read wraps the DataRow in a new PartnerInterface, and an index outside Rows
            // throws from DataRowCollection.
            get
            {
                DataRow row = this.DataTable.Rows[idx];
                PartnerInterface newTable = new PartnerInterface(this, row);
                return newTable;
            }
        }
        #endregion

        #region Public Methods
        // Return a row object based on its primary key values
        public PartnerInterface SelectByPk(
            int PartnerInterfaceID)
        {
            PartnerInterface result = null;
            // This searches only loaded rows. PartnerInterfaceID 5 gives the expression
            // PartnerInterfaceID = '5', and anything but exactly one match returns null.
            DataRow[] rows = DataTable.Select(string.Format("PartnerInterfaceID = '{0}'", PartnerInterfaceID));
            if (rows != null && rows.Length == 1)
                result = new PartnerInterface(this, rows[0]);
            return result;
        }

        // Specify additional parameters to be added for each insert command
        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
            // Add parameter object for each column with non-identity
            this.AddParameter(command, NameCol);
            // Name through RowStatus are bound in the same order as the VALUES list of the insert
            // text.
            this.AddParameter(command, InterfaceMapIDCol);
            this.AddParameter(command, OrganizationIDCol);
            this.AddParameter(command, RowIDCol);
            this.AddParameter(command, RowCreatedCol);
            this.AddParameter(command, RowVersionCol);
            this.AddParameter(command, RowStatusCol);
        }

        // Specify additional parameters to be added for each update command
        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
            // Add parameter object for each column with non-identity
            this.AddParameter(command, NameCol);
            // These are the same seven columns as the insert, followed by the key for the WHERE
            // clause.
            this.AddParameter(command, InterfaceMapIDCol);
            this.AddParameter(command, OrganizationIDCol);
            this.AddParameter(command, RowIDCol);
            this.AddParameter(command, RowCreatedCol);
            this.AddParameter(command, RowVersionCol);
            this.AddParameter(command, RowStatusCol);
            this.AddParameter(command, PartnerInterfaceIDCol); // key
        }

        // Specify additional parameters to be added for each delete command
        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            // The delete text names only @PartnerInterfaceID, so nothing else is bound.
            this.AddParameter(command, PartnerInterfaceIDCol); // key
        }
        #endregion

        #region List Property

        /// <summary>
        /// The ordinals match the DataColumn order from the constructor, for example OrganizationID
        /// is 3 and RowStatus is 7.
        /// </summary>
        public enum ColumnIndex
        {
            PartnerInterfaceID,
            Name,
            InterfaceMapID,
            OrganizationID,
            RowID,
            RowCreated,
            RowVersion,
            RowStatus
        }

        // Contains a list of rows for access in a form of
        // typed DataRow instances: GetTable().Rows[0].ColumnName;.
        public IList<PartnerInterface> Rows
        {
            get
            {
                // A new wrapper is made on each call. It reads DataTable.Rows when indexed, so
                // rows filled later are visible through it.
                return new TypedReadOnlyTableWrapper(this);
            }
        }

        /// <summary>
        /// Each indexed read builds a fresh PartnerInterface over the live DataRow, and setting an
        /// element goes to NotSupported.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<PartnerInterface>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }
            public override PartnerInterface this[int index]
            {
                get { return new PartnerInterface(this.Table, this.Table.DataTable.Rows[index]); }
                set { NotSupported(); }
            }
        }
        #endregion

        #region Fill By Filter

        // Fill this table with records that match the primary key value
        public void FillByPk(
            int PartnerInterfaceID)
        {
            // Clears earlier select parameters, like FillByName and FillByOrgId.
            this.ClearSelectParameters();
            // The key becomes the single select parameter, and the WHERE text is set to its clause
            // before Fill runs.
            Parameter param1 = new Parameter(PartnerInterfaceIDCol, PartnerInterfaceID);
            this.AddSelectParameter(param1);

            this.SelectWhereText = " WHERE " + param1.Clause;
            this.Fill();
        }
        #endregion
    }
}
