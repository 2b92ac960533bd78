/*
 * Describes the ElementMap table once, in static state, and hands that description to every
 * ElementMapTable instance. The static constructor builds one Column per database column, the four
 * SQL command texts and a name-to-Column dictionary. The instance constructor copies these onto
 * the base Table and adds matching DataColumns to the in-memory table. Rows are created and read
 * as ElementMap objects that wrap a DataRow of that table. Three things list the columns in the
 * same order: the SELECT text, the DataColumns and the ColumnIndex enum. A column that is added or
 * moved must change all three, and also AddInsertParameters and AddUpdateParameters.
 */
namespace Elledor.DataAccess.Model.Integration
{
	#region using
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using Elledor.DataAccess.Common;
	#endregion
	
	public partial class ElementMapTable : Table
	{
		#region definition

		private static readonly string _model;
		private static readonly string _tableName;			
		/// <summary>
		/// ElementMapID is both the identity column and the only primary-key column. The INSERT
		/// text leaves it out, and UPDATE and DELETE find a row by it alone.
		/// </summary>
		private static readonly string _identityColumn;
		private static readonly string[] _primaryKeyColumns;
		/*COLUMNS*/
		internal static readonly Column ElementMapIDCol;
		/// <summary>
		/// One shared Column descriptor per database column. The insert, update, delete and fill
		/// methods pass these to AddParameter and Parameter, so they also decide the parameter
		/// names that the SQL texts must use.
		/// </summary>
		internal static readonly Column SourceSystemCol;
		internal static readonly Column SourceElementNameCol;
		internal static readonly Column SourceKeyNameCol;
		internal static readonly Column SourceValueNameCol;
		internal static readonly Column SourceDataTypeCol;
		internal static readonly Column TargetSystemCol;
		internal static readonly Column TargetElementNameCol;
		internal static readonly Column TargetDataTypeCol;
		internal static readonly Column TargetKeyNameCol;
		internal static readonly Column TargetValueNameCol;
		internal static readonly Column MaxValueLengthCol;
		internal static readonly Column ParentElementMapIDCol;
		internal static readonly Column InterfaceMapIDCol;
		internal static readonly Column RowIDCol;
		internal static readonly Column RowCreatedCol;
		internal static readonly Column RowVersionCol;
		internal static readonly Column RowStatusCol;
		/// <summary>
		/// Serves GetColumn and is given to each instance as Columns. It is created early in the
		/// static constructor but filled only at its end.
		/// </summary>
		internal static readonly IDictionary<string, Column> ColumnsDict;
		/*END_COLUMNS*/

		private static readonly string _selectCommandText;
		private static readonly string _insertCommandText;
		private static readonly string _updateCommandText;
		private static readonly string _deleteCommandText;

		#endregion

		/// <summary>
		/// Runs once, before the type is first used, so every instance and every static lookup sees
		/// the same descriptors and SQL texts.
		/// </summary>
		static ElementMapTable()
		{
			#region initialization

			_model = @"Integration";
			_tableName = @"ElementMap";
			_identityColumn = ElementMap.C_ELEMENTMAPID;
			_primaryKeyColumns = new string[] { ElementMap.C_ELEMENTMAPID };


			// The third argument is the parameter name, '@' plus the column name, and it must
			// equal a placeholder in the SQL texts below. ElementMapIDCol and RowStatusCol are the
			// only descriptors here built with false as the fourth argument.
			ElementMapIDCol = new Column(ElementMap.C_ELEMENTMAPID, @"Int32", @"@" + ElementMap.C_ELEMENTMAPID, false, 0, false);
			SourceSystemCol = new Column(ElementMap.C_SOURCESYSTEM, @"String", @"@" + ElementMap.C_SOURCESYSTEM, true, 50, false);
			SourceElementNameCol = new Column(ElementMap.C_SOURCEELEMENTNAME, @"String", @"@" + ElementMap.C_SOURCEELEMENTNAME, true, 50, false);
			SourceKeyNameCol = new Column(ElementMap.C_SOURCEKEYNAME, @"String", @"@" + ElementMap.C_SOURCEKEYNAME, true, 50, false);
			SourceValueNameCol = new Column(ElementMap.C_SOURCEVALUENAME, @"String", @"@" + ElementMap.C_SOURCEVALUENAME, true, 50, false);
			SourceDataTypeCol = new Column(ElementMap.C_SOURCEDATATYPE, @"String", @"@" + ElementMap.C_SOURCEDATATYPE, true, 50, false);
			TargetSystemCol = new Column(ElementMap.C_TARGETSYSTEM, @"String", @"@" + ElementMap.C_TARGETSYSTEM, true, 50, false);
			TargetElementNameCol = new Column(ElementMap.C_TARGETELEMENTNAME, @"String", @"@" + ElementMap.C_TARGETELEMENTNAME, true, 50, false);
			TargetDataTypeCol = new Column(ElementMap.C_TARGETDATATYPE, @"String", @"@" + ElementMap.C_TARGETDATATYPE, true, 50, false);
			TargetKeyNameCol = new Column(ElementMap.C_TARGETKEYNAME, @"String", @"@" + ElementMap.C_TARGETKEYNAME, true, 50, false);
			TargetValueNameCol = new Column(ElementMap.C_TARGETVALUENAME, @"String", @"@" + ElementMap.C_TARGETVALUENAME, true, 50, false);
			MaxValueLengthCol = new Column(ElementMap.C_MAXVALUELENGTH, @"Int32", @"@" + ElementMap.C_MAXVALUELENGTH, true, 0, false);
			ParentElementMapIDCol = new Column(ElementMap.C_PARENTELEMENTMAPID, @"Int32", @"@" + ElementMap.C_PARENTELEMENTMAPID, true, 0, false);
			InterfaceMapIDCol = new Column(ElementMap.C_INTERFACEMAPID, @"Int32", @"@" + ElementMap.C_INTERFACEMAPID, true, 0, false);
			// RowID is a Guid, and RowCreated and RowVersion are DateTime values. The instance
			// constructor gives the in-memory DataColumns the same CLR types.
			RowIDCol = new Column(ElementMap.C_ROWID, @"Guid", @"@" + ElementMap.C_ROWID, true, 0, false);
			RowCreatedCol = new Column(ElementMap.C_ROWCREATED, @"DateTime", @"@" + ElementMap.C_ROWCREATED, true, 0, false);
			RowVersionCol = new Column(ElementMap.C_ROWVERSION, @"DateTime", @"@" + ElementMap.C_ROWVERSION, true, 0, false);
			RowStatusCol = new Column(ElementMap.C_ROWSTATUS, @"String", @"@" + ElementMap.C_ROWSTATUS, false, 1, false);
			ColumnsDict = new Dictionary<string, Column>();

			// The SELECT text has no WHERE clause; fill methods narrow it by setting
			// SelectWhereText. Its column list is in ColumnIndex order.
			_selectCommandText = @"SELECT ElementMapID, SourceSystem, SourceElementName, SourceKeyName, SourceValueName, SourceDataType, TargetSystem, TargetElementName, TargetDataType, TargetKeyName, TargetValueName, MaxValueLength, ParentElementMapID, InterfaceMapID, RowID, RowCreated, RowVersion, RowStatus FROM ElementMap";
			// ElementMapID is absent from both lists because it is the identity column.
			// AddInsertParameters supplies the 17 remaining placeholders in this order.
			_insertCommandText = @"INSERT INTO ElementMap(SourceSystem, SourceElementName, SourceKeyName, SourceValueName, SourceDataType, TargetSystem, TargetElementName, TargetDataType, TargetKeyName, TargetValueName, MaxValueLength, ParentElementMapID, InterfaceMapID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@SourceSystem, @SourceElementName, @SourceKeyName, @SourceValueName, @SourceDataType, @TargetSystem, @TargetElementName, @TargetDataType, @TargetKeyName, @TargetValueName, @MaxValueLength, @ParentElementMapID, @InterfaceMapID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
			// Writes every non-key column, RowID, RowCreated and RowVersion included. The row is
			// matched by @ElementMapID, which AddUpdateParameters adds last.
			_updateCommandText = @"UPDATE ElementMap SET SourceSystem = @SourceSystem, SourceElementName = @SourceElementName, SourceKeyName = @SourceKeyName, SourceValueName = @SourceValueName, SourceDataType = @SourceDataType, TargetSystem = @TargetSystem, TargetElementName = @TargetElementName, TargetDataType = @TargetDataType, TargetKeyName = @TargetKeyName, TargetValueName = @TargetValueName, MaxValueLength = @MaxValueLength, ParentElementMapID = @ParentElementMapID, InterfaceMapID = @InterfaceMapID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE ElementMapID = @ElementMapID";
			_deleteCommandText = @"DELETE FROM ElementMap WHERE ElementMapID = @ElementMapID";


			// Keys are the same constants that name the columns, so
			// GetColumn(ElementMap.C_SOURCESYSTEM) returns SourceSystemCol.
			ColumnsDict[ElementMap.C_ELEMENTMAPID] = ElementMapIDCol;
			ColumnsDict[ElementMap.C_SOURCESYSTEM] = SourceSystemCol;
			ColumnsDict[ElementMap.C_SOURCEELEMENTNAME] = SourceElementNameCol;
			ColumnsDict[ElementMap.C_SOURCEKEYNAME] = SourceKeyNameCol;
			ColumnsDict[ElementMap.C_SOURCEVALUENAME] = SourceValueNameCol;
			ColumnsDict[ElementMap.C_SOURCEDATATYPE] = SourceDataTypeCol;
			ColumnsDict[ElementMap.C_TARGETSYSTEM] = TargetSystemCol;
			ColumnsDict[ElementMap.C_TARGETELEMENTNAME] = TargetElementNameCol;
			ColumnsDict[ElementMap.C_TARGETDATATYPE] = TargetDataTypeCol;
			ColumnsDict[ElementMap.C_TARGETKEYNAME] = TargetKeyNameCol;
			ColumnsDict[ElementMap.C_TARGETVALUENAME] = TargetValueNameCol;
			ColumnsDict[ElementMap.C_MAXVALUELENGTH] = MaxValueLengthCol;
			ColumnsDict[ElementMap.C_PARENTELEMENTMAPID] = ParentElementMapIDCol;
			ColumnsDict[ElementMap.C_INTERFACEMAPID] = InterfaceMapIDCol;
			ColumnsDict[ElementMap.C_ROWID] = RowIDCol;
			ColumnsDict[ElementMap.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[ElementMap.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[ElementMap.C_ROWSTATUS] = RowStatusCol;

			#endregion
		}		

		/// <summary>
		/// Returns null rather than throwing when the name is unknown, because TryGetValue leaves
		/// column at its default. The dictionary uses the default case-sensitive string comparison,
		/// so a name that differs only in case also gives null. A null name throws
		/// ArgumentNullException.
		/// </summary>
		public static Column GetColumn(string name)
		{
			Column column;
			ColumnsDict.TryGetValue(name, out column);
			return column;
		}

		/// <summary>
		/// Copies the shared static metadata onto the base Table. It then gives the in-memory
		/// DataTable one column per database column, in SELECT order, so filled rows and
		/// ColumnIndex positions line up.
		/// </summary>
		public ElementMapTable() : base(_model, _tableName)
		{
			#region initialization

			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
			Columns = ColumnsDict;
			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;

			_table.Columns.Add(new DataColumn(ElementMap.C_ELEMENTMAPID, typeof(int)));
			_table.Columns.Add(new DataColumn(ElementMap.C_SOURCESYSTEM, typeof(string)));
			_table.Columns.Add(new DataColumn(ElementMap.C_SOURCEELEMENTNAME, typeof(string)));
			_table.Columns.Add(new DataColumn(ElementMap.C_SOURCEKEYNAME, typeof(string)));
			_table.Columns.Add(new DataColumn(ElementMap.C_SOURCEVALUENAME, typeof(string)));
			_table.Columns.Add(new DataColumn(ElementMap.C_SOURCEDATATYPE, typeof(string)));
			_table.Columns.Add(new DataColumn(ElementMap.C_TARGETSYSTEM, typeof(string)));
			_table.Columns.Add(new DataColumn(ElementMap.C_TARGETELEMENTNAME, typeof(string)));
			_table.Columns.Add(new DataColumn(ElementMap.C_TARGETDATATYPE, typeof(string)));
			_table.Columns.Add(new DataColumn(ElementMap.C_TARGETKEYNAME, typeof(string)));
			_table.Columns.Add(new DataColumn(ElementMap.C_TARGETVALUENAME, typeof(string)));
			_table.Columns.Add(new DataColumn(ElementMap.C_MAXVALUELENGTH, typeof(int)));
			_table.Columns.Add(new DataColumn(ElementMap.C_PARENTELEMENTMAPID, typeof(int)));
			_table.Columns.Add(new DataColumn(ElementMap.C_INTERFACEMAPID, typeof(int)));
			_table.Columns.Add(new DataColumn(ElementMap.C_ROWID, typeof(Guid)));
			// DataSetDateTime.Utc makes RowCreated and RowVersion hold their DateTime values as
			// UTC in the in-memory table.
			_table.Columns.Add(new DataColumn(ElementMap.C_ROWCREATED, typeof(DateTime)){ DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(ElementMap.C_ROWVERSION, typeof(DateTime)){ DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(ElementMap.C_ROWSTATUS, typeof(string)));

			#endregion
		}

		/// <summary>
		/// Builds a detached DataRow with this table's schema and wraps it. The row does not belong
		/// to the table until it is passed to Add, as AddNewRow does.
		/// </summary>
		public ElementMap NewRow()
		{
			DataRow row = _table.NewRow();
			ElementMap element = new ElementMap(this, row);

			return element;
		}

		/// <summary>
		/// NewRow followed by Add, so the returned ElementMap is already attached to this table.
		/// </summary>
		public ElementMap AddNewRow()
		{
			ElementMap element = NewRow();

			Add(element);

			return element;
		}

		/// <summary>
		/// Each call wraps the DataRow at idx in a new ElementMap, so two reads of one index give
		/// two objects over the same row. An idx outside 0 to Count - 1 makes DataRowCollection
		/// throw IndexOutOfRangeException.
		/// </summary>
		public ElementMap this[int idx]
		{
			get
			{
				DataRow dr = DataTable.Rows[idx];

				ElementMap element = new ElementMap(this, dr);

				return element;
			}
		}

		/// <summary>
		/// Searches only rows already loaded into the in-memory table, not the database. For
		/// ElementMapID 7 the filter text is ElementMapID = '7'. The result is null when no row
		/// matches and also when more than one does.
		/// </summary>
		public ElementMap SelectByPk(int ElementMapID)
		{
			ElementMap element = null;

			DataRow[] rows = DataTable.Select(string.Format("ElementMapID = '{0}'", ElementMapID));

			if ((rows != null) && (rows.Length == 1))
				element = new ElementMap(this, rows[0]);

			return element;
		}

		#region enum ColumnIndex

		/// <summary>
		/// Zero-based positions of the 18 columns, in the order the instance constructor adds them
		/// and the SELECT text lists them: ElementMapID is 0 and RowStatus is 17.
		/// </summary>
		public enum ColumnIndex
		{
			ElementMapID = 0,
			SourceSystem = 1,
			SourceElementName = 2,
			SourceKeyName = 3,
			SourceValueName = 4,
			SourceDataType = 5,
			TargetSystem = 6,
			TargetElementName = 7,
			TargetDataType = 8,
			TargetKeyName = 9,
			TargetValueName = 10,
			MaxValueLength = 11,
			ParentElementMapID = 12,
			InterfaceMapID = 13,
			RowID = 14,
			RowCreated = 15,
			RowVersion = 16,
			RowStatus = 17,
		}

		#endregion
	}
}
