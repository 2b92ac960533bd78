using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;

using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Integration
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated auto class")]
    public partial class PartnerSettingTable : Table
    {
        #region class attributes
        private static readonly string _model = "Integration";
        private static readonly string _tableName = "PartnerSetting";
        private static readonly string _identityColumn = PartnerSetting.C_PARTNERSETTINGID;
        /// <summary>
        /// The primary key is the identity column alone, so every update and delete is keyed only
        /// by PartnerSettingID.
        /// </summary>
        private static readonly string[] _primaryKeyColumns = { PartnerSetting.C_PARTNERSETTINGID };
        #endregion

        #region individual column constants
        /// <summary>PartnerSettingID Column </summary> 
        internal static readonly Column PartnerSettingIDCol = new Column(PartnerSetting.C_PARTNERSETTINGID, "Int32", "@" + PartnerSetting.C_PARTNERSETTINGID, false, 0, false);
        /// <summary>AppName Column </summary> 
        /// <remarks> Description:&amp;lt; Name of the Partner Application.V8000 or V7000 &amp;gt;</remarks>
        internal static readonly Column AppNameCol = new Column(PartnerSetting.C_APPNAME, "String", "@" + PartnerSetting.C_APPNAME, true, 50, false);
        /// <summary>Setting Column </summary> 
        internal static readonly Column SettingCol = new Column(PartnerSetting.C_SETTING, "String", "@" + PartnerSetting.C_SETTING, false, 50, false);
        /// <summary>Value Column </summary> 
        internal static readonly Column ValueCol = new Column(PartnerSetting.C_VALUE, "String", "@" + PartnerSetting.C_VALUE, false, 200, false);
        /// <summary>Type Column </summary> 
        internal static readonly Column TypeCol = new Column(PartnerSetting.C_TYPE, "Int32", "@" + PartnerSetting.C_TYPE, false, 0, false);
        /// <summary>PartnerInterfaceID Column </summary> 
        internal static readonly Column PartnerInterfaceIDCol = new Column(PartnerSetting.C_PARTNERINTERFACEID, "Int32", "@" + PartnerSetting.C_PARTNERINTERFACEID, false, 0, false);
        /// <summary>RowID Column </summary> 
        internal static readonly Column RowIDCol = new Column(PartnerSetting.C_ROWID, "Guid", "@" + PartnerSetting.C_ROWID, true, 0, false);
        /// <summary>RowCreated Column </summary> 
        internal static readonly Column RowCreatedCol = new Column(PartnerSetting.C_ROWCREATED, "DateTime", "@" + PartnerSetting.C_ROWCREATED, true, 0, false);
        /// <summary>RowVersion Column </summary> 
        internal static readonly Column RowVersionCol = new Column(PartnerSetting.C_ROWVERSION, "DateTime", "@" + PartnerSetting.C_ROWVERSION, true, 0, false);
        /// <summary>RowStatus Column </summary> 
        internal static readonly Column RowStatusCol = new Column(PartnerSetting.C_ROWSTATUS, "String", "@" + PartnerSetting.C_ROWSTATUS, false, 1, false);
        #endregion


        #region method Get column
        /// <summary>
        ///  gets the column corresponding to the field's name 
        /// </summary>
        /// <param name="name">name of the field</param>
        /// <returns>column corresponding to the field</returns>
        /// <remarks>returns null if no corresponding column is found</remarks>
        public static Column GetColumn(string name)
        {
            Column column = null;
            ColumnsDict.TryGetValue(name, out column); //returns null if there's no such key
            return column;
        }
        #endregion

        #region individual column
        /// <summary>
        /// Dictionary of basic Column objects for each column in the table
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();
        #endregion
        
        #region command texts
        private static readonly string _selectCommandText = @"SELECT PartnerSettingID, AppName, Setting, Value, Type, PartnerInterfaceID, RowID, RowCreated, RowVersion, RowStatus FROM PartnerSetting"; 
        /// <summary>
        /// PartnerSettingID is left out because the database assigns it as the identity column.
        /// </summary>
        private static readonly string _insertCommandText = @"INSERT INTO PartnerSetting(AppName, Setting, Value, Type, PartnerInterfaceID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@AppName, @Setting, @Value, @Type, @PartnerInterfaceID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        private static readonly string _updateCommandText = @"UPDATE PartnerSetting SET AppName = @AppName, Setting = @Setting, Value = @Value, Type = @Type, PartnerInterfaceID = @PartnerInterfaceID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE PartnerSettingID = @PartnerSettingID"; 
        private static readonly string _deleteCommandText = @"DELETE FROM PartnerSetting WHERE PartnerSettingID = @PartnerSettingID";
        #endregion

        /// <summary>
        /// Fills ColumnsDict once per process; GetColumn and every instance read this shared
        /// dictionary, so a column missing here cannot be looked up by name.
        /// </summary>
        static PartnerSettingTable()
        {
            ColumnsDict[PartnerSetting.C_PARTNERSETTINGID] = PartnerSettingIDCol;
            ColumnsDict[PartnerSetting.C_APPNAME] = AppNameCol;
            ColumnsDict[PartnerSetting.C_SETTING] = SettingCol;
            ColumnsDict[PartnerSetting.C_VALUE] = ValueCol;
            ColumnsDict[PartnerSetting.C_TYPE] = TypeCol;
            ColumnsDict[PartnerSetting.C_PARTNERINTERFACEID] = PartnerInterfaceIDCol;
            ColumnsDict[PartnerSetting.C_ROWID] = RowIDCol;
            ColumnsDict[PartnerSetting.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[PartnerSetting.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[PartnerSetting.C_ROWSTATUS] = RowStatusCol;
        }

        #region TypedRow and TypedReadOnlyTable wrapper

        /// <summary>
        /// TypedReadOnlyTableWrapper class provides the following:
        ///   - Expose the GetEnumerator() method required for the IEnumerable interface
        ///   - Exposing other properties of table
        ///   - Returns Rows of database as PartnerSetting instance
        /// 
        /// NOTE: this this class is non-abstract for the sole purpose of instantiating
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<PartnerSetting>
        {
            /// <summary>
            /// Creates a new instance of PartnerSettingTable.TypedReadOnlyTableWrapper
            /// </summary>
            /// <param name="table">base table to add a wrapper to</param>
            public TypedReadOnlyTableWrapper(Table table)
                : base(table)
            {
            }

            #region Public Properties
            /// <summary>
            /// Gets a typed row at the specified index
            /// </summary>
            /// <param name="index">index of the row to retrieve</param>
            /// <returns>row at the specified index</returns>
            public override PartnerSetting this[int index]
            {
                get
                {
                    // Builds a fresh PartnerSetting over the underlying DataRow on each read, so
                    // two reads of the same index give different wrappers for one row.
                    return new PartnerSetting(Table, Table.DataTable.Rows[index]);
                }
                set
                {
                    // The wrapper is read-only; rows are added through Add or AddNewRow on the
                    // table instead.
                    NotSupported();
                }
            }
            #endregion // Public Properties
        }
        #endregion // TypedWrapper class

        /// <summary>
        /// Points this instance at the shared static column set and command texts, then builds the
        /// in-memory DataTable schema.
        /// </summary>
        public PartnerSettingTable() : base(_model, _tableName)
        {
            IdentityColumn = _identityColumn;
            PrimaryKeyColumns = _primaryKeyColumns;
            Columns = ColumnsDict;
            SelectCommandText = _selectCommandText;
            InsertCommandText = _insertCommandText;
            UpdateCommandText = _updateCommandText;
            DeleteCommandText = _deleteCommandText;
            
            // The DataColumn names must match the names in the SELECT text so Fill can map the
            // result columns onto them.
            _table.Columns.Add(new DataColumn(PartnerSetting.C_PARTNERSETTINGID, typeof(System.Int32)));
            _table.Columns.Add(new DataColumn(PartnerSetting.C_APPNAME, typeof(System.String)));
            _table.Columns.Add(new DataColumn(PartnerSetting.C_SETTING, typeof(System.String)));
            _table.Columns.Add(new DataColumn(PartnerSetting.C_VALUE, typeof(System.String)));
            _table.Columns.Add(new DataColumn(PartnerSetting.C_TYPE, typeof(System.Int32)));
            _table.Columns.Add(new DataColumn(PartnerSetting.C_PARTNERINTERFACEID, typeof(System.Int32)));
            _table.Columns.Add(new DataColumn(PartnerSetting.C_ROWID, typeof(System.Guid)));
            // RowCreated and RowVersion are held as UTC, so values read or written through the
            // DataTable are not shifted to local time.
            _table.Columns.Add(new DataColumn(PartnerSetting.C_ROWCREATED, typeof(System.DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(PartnerSetting.C_ROWVERSION, typeof(System.DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(PartnerSetting.C_ROWSTATUS, typeof(System.String)));
        }



        /// <summary>
        /// Creates a new PartnerSetting instance
        /// </summary>
        /// <returns>a new PartnerSetting instance</returns>
        /// <remarks>Added row is initialized with existing table's default values</remarks>
        public PartnerSetting NewRow()
        {
            // The row is detached; it is not part of the table until Add is called, as AddNewRow
            // does.
            DataRow row = _table.NewRow();
            return new PartnerSetting(this, row);
        }

        /// <summary>
        /// Creates a new PartnerSetting instance and adds it to current table.
        /// </summary>
        /// <returns>a new PartnerSetting instance</returns>
        /// <remarks>Added row is initialized with existing table's default values</remarks>
        public PartnerSetting AddNewRow()
        {
            PartnerSetting newRow = NewRow();
            Add(newRow);
            return newRow;
        }


        #region indexer
        public PartnerSetting this[int idx]
        {
            get
            {
                // Reads from whatever the last Fill or Add left in DataTable, not from the
                // database.
                DataRow row = DataTable.Rows[idx];
                PartnerSetting typedRow = new PartnerSetting(this, row);                
                return typedRow;
            }
        }

        public PartnerSetting SelectByPk(int PartnerSettingID)
        {
            PartnerSetting typedRow = null;
            // Searches only rows already loaded into DataTable; it does not query the database.
            DataRow[] rows = DataTable.Select(string.Format("PartnerSettingID = '{0}'", PartnerSettingID));
            // Returns null both when no loaded row matches and when more than one does.
            if (rows != null && rows.Length == 1)
                typedRow = new PartnerSetting(this, rows[0]);
            return typedRow;
        }
        #endregion indexer

        #region Insert Update Delete Commands
        /// <summary>
        /// Inserts parameter to the insert command
        /// </summary>
        /// <param name="command">insert command</param>
        /// <param name="conn">MySqlConnection instance</param>
        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
            // Parameters are added in the order of the INSERT VALUES list; the identity column is
            // not bound.
            AddParameter(command, AppNameCol);
            AddParameter(command, SettingCol);
            AddParameter(command, ValueCol);
            AddParameter(command, TypeCol);
            AddParameter(command, PartnerInterfaceIDCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
        }

        /// <summary>
        /// Inserts parameter to the Update command
        /// </summary>
        /// <param name="command">Update command</param>
        /// <param name="conn">SqlConnection instance</param>
        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, AppNameCol);
            AddParameter(command, SettingCol);
            AddParameter(command, ValueCol);
            AddParameter(command, TypeCol);
            AddParameter(command, PartnerInterfaceIDCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            // The key is bound after the SET columns to supply the WHERE PartnerSettingID
            // condition.
            AddParameter(command, PartnerSettingIDCol);
        }

        /// <summary>
        /// Inserts parameter to the Delete command
        /// </summary>
        /// <param name="command">Delete command</param>
        /// <param name="conn">SqlConnection instance</param> 
        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, PartnerSettingIDCol);
        }  
        #endregion
        

        #region IEnumerable<PartnerSetting> Members


        /// <summary>
        /// Returns an enumerator that iterates through the Rows
        /// </summary>
        public IList<PartnerSetting> Rows
        {
            get
            {
                // A new wrapper is made on each access; it reads the live DataTable rather than
                // copying its rows.
                return new TypedReadOnlyTableWrapper(this);
            }
        }

        #endregion

        /// <summary>
        /// Fills the table with the row having the given primary key
        /// </summary>
        /// <param name="PartnerSettingID">primary key value</param>
        public void FillByPk(int PartnerSettingID)
        {
            // The primary key is passed as a parameter rather than written into the SQL text.
            Parameter pkParameter = new Parameter(PartnerSettingIDCol, PartnerSettingID);
            AddSelectParameter(pkParameter);
            // Replaces any earlier WHERE text on this table before Fill runs.
            SelectWhereText = " WHERE " + pkParameter.Clause;
            Fill();
        }

        #region Enum for fields
        /// <summary>
        /// Defines the fields of the PartnerSetting table
        /// </summary>
        public enum ColumnIndex
        {
            /// <summary>PartnerSettingID (int) </summary>
            PartnerSettingID = 0,
            /// <summary>AppName (string) 
            /// <para/>Description:&amp;lt; Name of the Partner Application.V8000 or V7000 &amp;gt;<para/></summary>
            AppName = 1,
            /// <summary>Setting (string) </summary>
            Setting = 2,
            /// <summary>Value (string) </summary>
            Value = 3,
            /// <summary>Type (int) </summary>
            Type = 4,
            /// <summary>PartnerInterfaceID (int) </summary>
            PartnerInterfaceID = 5,
            /// <summary>RowID (Guid) </summary>
            RowID = 6,
            /// <summary>RowCreated (DateTime) <para/>Default value: (utcnow())<para/></summary>
            RowCreated = 7,
            /// <summary>RowVersion (DateTime) <para/>Default value: (utcnow())<para/></summary>
            RowVersion = 8,
            /// <summary>RowStatus (string) </summary>
            RowStatus = 9,
        }
        #endregion
    }   
}
