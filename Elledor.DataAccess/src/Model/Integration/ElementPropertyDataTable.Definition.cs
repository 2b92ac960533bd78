/*
 * Describes the ElementPropertyData table once, in static state, and gives that description to
 * each ElementPropertyDataTable instance. The static constructor builds one Column per database
 * column, the four command texts and a name lookup. The instance constructor copies these onto the
 * base Table and adds matching DataColumns to the in-memory table, whose rows are handed out
 * wrapped as ElementPropertyData. The SELECT column order, the DataColumn order and ColumnIndex
 * agree. A new or moved column must change all three, plus the insert and update parameter lists.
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
	
	public partial class ElementPropertyDataTable : Table
	{
		#region definition

		private static readonly string _model;
		private static readonly string _tableName;			
		/// <summary>
		/// ElementPropertyDataID is the identity column and the only primary-key column. The INSERT
		/// text omits it, and UPDATE and DELETE locate rows by it.
		/// </summary>
		private static readonly string _identityColumn;
		private static readonly string[] _primaryKeyColumns;
		/*COLUMNS*/
		internal static readonly Column ElementPropertyDataIDCol;
		internal static readonly Column PropertyValueCol;
		internal static readonly Column ElementPropertyIDCol;
		internal static readonly Column ElementDataIDCol;
		internal static readonly Column RowIDCol;
		internal static readonly Column RowCreatedCol;
		internal static readonly Column RowVersionCol;
		internal static readonly Column RowStatusCol;
		/// <summary>
		/// Filled at the end of the static constructor. It serves GetColumn and becomes each
		/// instance's Columns.
		/// </summary>
		internal static readonly IDictionary<string, Column> ColumnsDict;
		/*END_COLUMNS*/

		private static readonly string _selectCommandText;
		private static readonly string _insertCommandText;
		private static readonly string _updateCommandText;
		private static readonly string _deleteCommandText;

		#endregion

		/// <summary>
		/// Runs once, before the type is first used, so all instances share these descriptors and
		/// texts.
		/// </summary>
		static ElementPropertyDataTable()
		{
			#region initialization

			_model = @"Integration";
			_tableName = @"ElementPropertyData";
			_identityColumn = ElementPropertyData.C_ELEMENTPROPERTYDATAID;
			_primaryKeyColumns = new string[] { ElementPropertyData.C_ELEMENTPROPERTYDATAID };


			// Each parameter name is '@' plus the column name and must equal a placeholder in the
			// texts below. Unlike ElementMapTable, RowStatusCol here is built with true as the
			// fourth argument. ElementPropertyDataIDCol, ElementPropertyIDCol and ElementDataIDCol
			// use false.
			ElementPropertyDataIDCol = new Column(ElementPropertyData.C_ELEMENTPROPERTYDATAID, @"Int32", @"@" + ElementPropertyData.C_ELEMENTPROPERTYDATAID, false, 0, false);
			PropertyValueCol = new Column(ElementPropertyData.C_PROPERTYVALUE, @"String", @"@" + ElementPropertyData.C_PROPERTYVALUE, true, 100, false);
			ElementPropertyIDCol = new Column(ElementPropertyData.C_ELEMENTPROPERTYID, @"Int32", @"@" + ElementPropertyData.C_ELEMENTPROPERTYID, false, 0, false);
			ElementDataIDCol = new Column(ElementPropertyData.C_ELEMENTDATAID, @"Int32", @"@" + ElementPropertyData.C_ELEMENTDATAID, false, 0, false);
			RowIDCol = new Column(ElementPropertyData.C_ROWID, @"Guid", @"@" + ElementPropertyData.C_ROWID, true, 0, false);
			RowCreatedCol = new Column(ElementPropertyData.C_ROWCREATED, @"DateTime", @"@" + ElementPropertyData.C_ROWCREATED, true, 0, false);
			RowVersionCol = new Column(ElementPropertyData.C_ROWVERSION, @"DateTime", @"@" + ElementPropertyData.C_ROWVERSION, true, 0, false);
			RowStatusCol = new Column(ElementPropertyData.C_ROWSTATUS, @"String", @"@" + ElementPropertyData.C_ROWSTATUS, true, 1, false);
			ColumnsDict = new Dictionary<string, Column>();

			// No WHERE clause here; fill methods narrow the rows through SelectWhereText. The
			// columns appear in ColumnIndex order.
			_selectCommandText = @"SELECT ElementPropertyDataID, PropertyValue, ElementPropertyID, ElementDataID, RowID, RowCreated, RowVersion, RowStatus FROM ElementPropertyData";
			// Seven placeholders, covering every column except the identity. AddInsertParameters
			// supplies them in this order.
			_insertCommandText = @"INSERT INTO ElementPropertyData(PropertyValue, ElementPropertyID, ElementDataID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@PropertyValue, @ElementPropertyID, @ElementDataID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
			// Matches the row by @ElementPropertyDataID, which AddUpdateParameters adds after the
			// seven SET parameters.
			_updateCommandText = @"UPDATE ElementPropertyData SET PropertyValue = @PropertyValue, ElementPropertyID = @ElementPropertyID, ElementDataID = @ElementDataID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE ElementPropertyDataID = @ElementPropertyDataID";
			_deleteCommandText = @"DELETE FROM ElementPropertyData WHERE ElementPropertyDataID = @ElementPropertyDataID";


			// Keyed by the same name constants, so GetColumn(ElementPropertyData.C_PROPERTYVALUE)
			// returns PropertyValueCol.
			ColumnsDict[ElementPropertyData.C_ELEMENTPROPERTYDATAID] = ElementPropertyDataIDCol;
			ColumnsDict[ElementPropertyData.C_PROPERTYVALUE] = PropertyValueCol;
			ColumnsDict[ElementPropertyData.C_ELEMENTPROPERTYID] = ElementPropertyIDCol;
			ColumnsDict[ElementPropertyData.C_ELEMENTDATAID] = ElementDataIDCol;
			ColumnsDict[ElementPropertyData.C_ROWID] = RowIDCol;
			ColumnsDict[ElementPropertyData.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[ElementPropertyData.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[ElementPropertyData.C_ROWSTATUS] = RowStatusCol;

			#endregion
		}		

		/// <summary>
		/// Gives null for an unknown name, since TryGetValue leaves column null. The lookup is
		/// case-sensitive, and a null name throws ArgumentNullException.
		/// </summary>
		public static Column GetColumn(string name)
		{
			Column column;
			ColumnsDict.TryGetValue(name, out column);
			return column;
		}

		/// <summary>
		/// Copies the static metadata onto the base Table, then adds DataColumns in SELECT order so
		/// loaded rows line up with ColumnIndex.
		/// </summary>
		public ElementPropertyDataTable() : base(_model, _tableName)
		{
			#region initialization

			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
			Columns = ColumnsDict;
			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;

			_table.Columns.Add(new DataColumn(ElementPropertyData.C_ELEMENTPROPERTYDATAID, typeof(int)));
			_table.Columns.Add(new DataColumn(ElementPropertyData.C_PROPERTYVALUE, typeof(string)));
			_table.Columns.Add(new DataColumn(ElementPropertyData.C_ELEMENTPROPERTYID, typeof(int)));
			_table.Columns.Add(new DataColumn(ElementPropertyData.C_ELEMENTDATAID, typeof(int)));
			_table.Columns.Add(new DataColumn(ElementPropertyData.C_ROWID, typeof(Guid)));
			// Both DateTime columns use UTC mode, so RowCreated and RowVersion are held as UTC
			// values in memory.
			_table.Columns.Add(new DataColumn(ElementPropertyData.C_ROWCREATED, typeof(DateTime)){ DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(ElementPropertyData.C_ROWVERSION, typeof(DateTime)){ DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(ElementPropertyData.C_ROWSTATUS, typeof(string)));

			#endregion
		}

		/// <summary>
		/// Creates a detached row with this table's schema. It joins the table only through Add, as
		/// AddNewRow does.
		/// </summary>
		public ElementPropertyData NewRow()
		{
			DataRow row = _table.NewRow();
			ElementPropertyData element = new ElementPropertyData(this, row);

			return element;
		}

		public ElementPropertyData AddNewRow()
		{
			ElementPropertyData element = NewRow();

			Add(element);

			return element;
		}

		/// <summary>
		/// Wraps the row at idx in a new object on each call. An index outside the loaded rows
		/// throws IndexOutOfRangeException.
		/// </summary>
		public ElementPropertyData this[int idx]
		{
			get
			{
				DataRow dr = DataTable.Rows[idx];

				ElementPropertyData element = new ElementPropertyData(this, dr);

				return element;
			}
		}

		/// <summary>
		/// Looks only at rows already loaded into memory. For ID 12 the filter is
		/// ElementPropertyDataID = '12', and the result is null when no row or several rows match.
		/// </summary>
		public ElementPropertyData SelectByPk(int ElementPropertyDataID)
		{
			ElementPropertyData element = null;

			DataRow[] rows = DataTable.Select(string.Format("ElementPropertyDataID = '{0}'", ElementPropertyDataID));

			if ((rows != null) && (rows.Length == 1))
				element = new ElementPropertyData(this, rows[0]);

			return element;
		}

		#region enum ColumnIndex

		/// <summary>
		/// Zero-based positions of the eight DataColumns, from ElementPropertyDataID at 0 to
		/// RowStatus at 7.
		/// </summary>
		public enum ColumnIndex
		{
			ElementPropertyDataID = 0,
			PropertyValue = 1,
			ElementPropertyID = 2,
			ElementDataID = 3,
			RowID = 4,
			RowCreated = 5,
			RowVersion = 6,
			RowStatus = 7,
		}

		#endregion
	}
}
