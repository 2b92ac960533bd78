/*
 * Maps the InterfaceMap table in the same way as the other typed tables: static Column
 * descriptions feed the column lookup, the constructor's DataTable schema and the insert, update
 * and delete parameter lists. FillByName and FillByPk narrow the base SELECT with one parameter
 * each and then call Fill. Rows are exposed as InterfaceMap objects created on each access around
 * the loaded DataRow objects.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;

using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Integration
{
    public class InterfaceMapTable : Table
    {
		static readonly string _model = "Integration";
        static readonly string _tableName = "InterfaceMap";
        static readonly string _identityColumn = Integration.InterfaceMap.C_INTERFACEMAPID;
        static readonly string[] _primaryKeyColumns = new string[] { Integration.InterfaceMap.C_INTERFACEMAPID };
        /// <summary>
        /// Qualified through Integration because the class named InterfaceMap is referenced
        /// alongside this namespace; the "@" prefix matches the placeholders in the SQL texts
        /// below.
        /// </summary>
        internal static readonly Column InterfaceMapIDCol = new Column(Integration.InterfaceMap.C_INTERFACEMAPID, "Int32", "@" + Integration.InterfaceMap.C_INTERFACEMAPID, false, 0, false);
        internal static readonly Column NameCol = new Column(Integration.InterfaceMap.C_NAME, "String", "@" + Integration.InterfaceMap.C_NAME, true, 50, false);
        internal static readonly Column RowIDCol = new Column(Integration.InterfaceMap.C_ROWID, "Guid", "@" + Integration.InterfaceMap.C_ROWID, true, 0, false);
        internal static readonly Column RowCreatedCol = new Column(Integration.InterfaceMap.C_ROWCREATED, "DateTime", "@" + Integration.InterfaceMap.C_ROWCREATED, true, 0, false);
        internal static readonly Column RowVersionCol = new Column(Integration.InterfaceMap.C_ROWVERSION, "DateTime", "@" + Integration.InterfaceMap.C_ROWVERSION, true, 0, false);
        internal static readonly Column RowStatusCol = new Column(Integration.InterfaceMap.C_ROWSTATUS, "String", "@" + Integration.InterfaceMap.C_ROWSTATUS, false, 1, false);
        /// <summary>
        /// Shared by all instances, since the constructor assigns this same dictionary to Columns.
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

        /// <summary>
        /// Static field initializers run first, so the Col fields are set before they are stored
        /// here.
        /// </summary>
        static InterfaceMapTable()
        {
            ColumnsDict[Integration.InterfaceMap.C_INTERFACEMAPID] = InterfaceMapIDCol;
            ColumnsDict[Integration.InterfaceMap.C_NAME] = NameCol;
            ColumnsDict[Integration.InterfaceMap.C_ROWID] = RowIDCol;
            ColumnsDict[Integration.InterfaceMap.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[Integration.InterfaceMap.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[Integration.InterfaceMap.C_ROWSTATUS] = RowStatusCol;
        }

        /// <summary>
        /// An unknown name yields the default from TryGetValue rather than an exception.
        /// </summary>
        public static Column GetColumn(string name)
        {
            Column column;
            ColumnsDict.TryGetValue(name, out column);
            return column;
        }

        static readonly string _selectCommandText = "SELECT InterfaceMapID, Name, RowID, RowCreated, RowVersion, RowStatus FROM InterfaceMap";
        /// <summary>
        /// InterfaceMapID is omitted because it is the IdentityColumn; it is used only as the key
        /// in UPDATE and DELETE.
        /// </summary>
        static readonly string _insertCommandText = "INSERT INTO InterfaceMap(Name, RowID, RowCreated, RowVersion, RowStatus) VALUES (@Name, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        static readonly string _updateCommandText = "UPDATE InterfaceMap SET Name = @Name, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE InterfaceMapID = @InterfaceMapID";
        static readonly string _deleteCommandText = "DELETE FROM InterfaceMap WHERE InterfaceMapID = @InterfaceMapID";
        public void FillByName(string name)
        {
            // Only the select parameters are reset here, whereas the UserSetting fills call Clear;
            // rows from earlier fills are not removed by this method itself.
            this.ClearSelectParameters();
            Parameter param = new Parameter(NameCol, name);
            AddSelectParameter(param);
            // The WHERE text comes from the one registered parameter, so each call replaces the
            // previous filter.
            this.SelectWhereText = " WHERE " + param.Clause;
            Fill();
        }

		public InterfaceMapTable() : base(_model, _tableName)
		{
		    this.IdentityColumn = InterfaceMapTable._identityColumn;
		    this.PrimaryKeyColumns = InterfaceMapTable._primaryKeyColumns;
            this.Columns = InterfaceMapTable.ColumnsDict;
		    this.SelectCommandText = InterfaceMapTable._selectCommandText;
		    this.InsertCommandText = InterfaceMapTable._insertCommandText;
		    this.UpdateCommandText = InterfaceMapTable._updateCommandText;
		    this.DeleteCommandText = InterfaceMapTable._deleteCommandText;
		    // Added in SELECT order, so ColumnIndex values equal the DataColumn ordinals.
		    _table.Columns.Add(new DataColumn(Integration.InterfaceMap.C_INTERFACEMAPID, typeof(int)));
		    _table.Columns.Add(new DataColumn(Integration.InterfaceMap.C_NAME, typeof(string)));
		    _table.Columns.Add(new DataColumn(Integration.InterfaceMap.C_ROWID, typeof(Guid)));
		    // RowCreated and RowVersion use UTC DateTimeMode; the other columns keep the default.
		    _table.Columns.Add(new DataColumn(Integration.InterfaceMap.C_ROWCREATED, typeof(DateTime)){ DateTimeMode = DataSetDateTime.Utc});
		    _table.Columns.Add(new DataColumn(Integration.InterfaceMap.C_ROWVERSION, typeof(DateTime)){ DateTimeMode = DataSetDateTime.Utc});
		    _table.Columns.Add(new DataColumn(Integration.InterfaceMap.C_ROWSTATUS, typeof(string)));
		}

        /// <summary>
        /// The DataRow is detached until AddNewRow passes the wrapper to Add.
        /// </summary>
        public InterfaceMap NewRow()
        {
            DataRow row = _table.NewRow();
            return new InterfaceMap(this, row);
        }

        public InterfaceMap AddNewRow()
        {
            InterfaceMap row = NewRow();
            this.Add(row);
            return row;
        }

        /// <summary>
        /// Each read makes a fresh InterfaceMap over the same DataRow; an out-of-range index throws
        /// from the row collection.
        /// </summary>
        public InterfaceMap this[int idx]
        {
            get
            {
                DataRow row = this.DataTable.Rows[idx];
                InterfaceMap typedRow = new InterfaceMap(this, row);
                return typedRow;
            }
        }

        /// <summary>
        /// Looks only at rows already loaded into the DataTable and gives null unless exactly one
        /// row matches.
        /// </summary>
        public InterfaceMap SelectByPk(int InterfaceMapID)
        {
            InterfaceMap typedRow = null;
            DataRow[] rows = this.DataTable.Select(string.Format("InterfaceMapID = '{0}'", InterfaceMapID));
            if (rows != null && rows.Length == 1)
                typedRow = new InterfaceMap(this, rows[0]);
            return typedRow;
        }
        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
			// Order follows the placeholders in the INSERT text and must change with it.
			AddParameter(command, InterfaceMapTable.NameCol);
			AddParameter(command, InterfaceMapTable.RowIDCol);
			AddParameter(command, InterfaceMapTable.RowCreatedCol);
			AddParameter(command, InterfaceMapTable.RowVersionCol);
            AddParameter(command, InterfaceMapTable.RowStatusCol);
        }
        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
			AddParameter(command, InterfaceMapTable.NameCol);
			AddParameter(command, InterfaceMapTable.RowIDCol);
			AddParameter(command, InterfaceMapTable.RowCreatedCol);
			AddParameter(command, InterfaceMapTable.RowVersionCol);
			AddParameter(command, InterfaceMapTable.RowStatusCol);
			// Last, matching the WHERE clause that follows the SET list in the UPDATE text.
			AddParameter(command, InterfaceMapTable.InterfaceMapIDCol);
        }
        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
			AddParameter(command, InterfaceMapTable.InterfaceMapIDCol);
        }
        /// <summary>
        /// A new read-only view on each call, reading the live DataTable.
        /// </summary>
        public IList<InterfaceMap> Rows
        {
            get
            {
                return new TypedReadOnlyTableWrapper(this);
            }
        }
		public void FillByPk(int InterfaceMapID)
		{
			// As in FillByName, only the select parameters are reset before the key filter is
			// applied.
			this.ClearSelectParameters();
			Parameter param = new Parameter(InterfaceMapIDCol, InterfaceMapID);
            AddSelectParameter(param);
			this.SelectWhereText = " WHERE " + param.Clause;
            Fill();
		}
        sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<InterfaceMap>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table)
            {
            }
            public override InterfaceMap this[int index]
            {
                get
                {
                    // Builds a typed row per access, like the table's own indexer.
                    return new InterfaceMap(Table, Table.DataTable.Rows[index]);
                }
                set
                {
                    // Assigning through the list is rejected.
                    NotSupported();
                }
            }
        }

		public enum ColumnIndex { InterfaceMapID, Name, RowID, RowCreated, RowVersion, RowStatus }
    }
}
