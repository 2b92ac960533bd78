/*
 * Maps the ElementProperty table to an in-memory DataTable and to parameterized SQL for loading
 * and saving its rows. A static constructor builds one shared set of Column descriptors and a
 * name-keyed dictionary. Each instance hands those, together with fixed SELECT, INSERT, UPDATE and
 * DELETE texts, to the Table base class and adds a matching DataColumn to its own table for every
 * column. The Fill methods register select parameters and a WHERE suffix and then call Fill, while
 * the Add*Parameters overrides supply parameters in the order the command texts name them. Rows
 * are handed out as ElementProperty objects wrapped around the underlying DataRows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Integration
{
	public class ElementPropertyTable : Table
	{
		/// <summary>
		/// Set once by the static constructor and shared by every instance, which copies them into
		/// the base class in its own constructor.
		/// </summary>
		private static readonly string _model;
		private static readonly string _tableName;
		private static readonly string _identityColumn;
		private static readonly string[] _primaryKeyColumns;
		internal static readonly Column ElementPropertyIDCol;
		internal static readonly Column SourceNameCol;
		internal static readonly Column SourceDataTypeCol;
		internal static readonly Column TargetNameCol;
		internal static readonly Column TargetDataTypeCol;
		internal static readonly Column ElementMapIDCol;
		internal static readonly Column RowIDCol;
		internal static readonly Column RowCreatedCol;
		internal static readonly Column RowVersionCol;
		internal static readonly Column RowStatusCol;
		internal static readonly IDictionary<string, Column> ColumnsDict;
		/// <summary>
		/// The four command texts must stay in step with the Column fields, the DataColumns and the
		/// Add*Parameters overrides. INSERT leaves out ElementPropertyID because it is the identity
		/// column, and UPDATE and DELETE address a row only by that key.
		/// </summary>
		private static readonly string _selectCommandText = "SELECT ElementPropertyID, SourceName, SourceDataType, TargetName, TargetDataType, ElementMapID, RowID, RowCreated, RowVersion, RowStatus FROM ElementProperty";
		private static readonly string _insertCommandText = "INSERT INTO ElementProperty(SourceName, SourceDataType, TargetName, TargetDataType, ElementMapID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@SourceName, @SourceDataType, @TargetName, @TargetDataType, @ElementMapID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		private static readonly string _updateCommandText = "UPDATE ElementProperty SET SourceName = @SourceName, SourceDataType = @SourceDataType, TargetName = @TargetName, TargetDataType = @TargetDataType, ElementMapID = @ElementMapID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE ElementPropertyID = @ElementPropertyID";
		private static readonly string _deleteCommandText = "DELETE FROM ElementProperty WHERE ElementPropertyID = @ElementPropertyID";

		/// <summary>
		/// Loads the rows of one element map. Clear runs first, then a single ElementMapID
		/// parameter is registered and its clause becomes the WHERE suffix that Fill uses with the
		/// select text.
		/// </summary>
		public void FillByElementMap(int elementMapID)
		{
			Clear();
			var elementMapIDParam = new Parameter(ElementMapIDCol, elementMapID);
			AddSelectParameter(elementMapIDParam);
			SelectWhereText = " WHERE " + elementMapIDParam.Clause;
			Fill();
		}

		/// <summary>
		/// Follows the same pattern as FillByElementMap but with two parameters. For map 7 and
		/// source name "Code", the suffix is " WHERE " followed by the ElementMapID clause, " AND
		/// ", and the SourceName clause, so both conditions must hold.
		/// </summary>
		public void FillByElementMapAndSourceName(int elementMapID, string sourceName)
		{
			Clear();
			var elementMapIDParam = new Parameter(ElementMapIDCol, elementMapID);
			var sourceNameParam = new Parameter(SourceNameCol, sourceName);
			AddSelectParameter(elementMapIDParam);
			AddSelectParameter(sourceNameParam);
			SelectWhereText = " WHERE " + elementMapIDParam.Clause + " AND " + sourceNameParam.Clause;
			Fill();
		}

		/// <summary>
		/// Runs once, before the type is first used. Each descriptor takes its name from an
		/// ElementProperty constant and an "@"-prefixed parameter name that matches the
		/// placeholders in the command texts, and each is then indexed by column name in
		/// ColumnsDict.
		/// </summary>
		static ElementPropertyTable()
		{
			_model = "Integration";
			_tableName = "ElementProperty";
			_identityColumn = ElementProperty.C_ELEMENTPROPERTYID;
			_primaryKeyColumns = new string[] { ElementProperty.C_ELEMENTPROPERTYID };
			ElementPropertyIDCol = new Column(ElementProperty.C_ELEMENTPROPERTYID, "Int32", "@" + ElementProperty.C_ELEMENTPROPERTYID, false, 0, false);
			SourceNameCol = new Column(ElementProperty.C_SOURCENAME, "String", "@" + ElementProperty.C_SOURCENAME, true, 50, false);
			SourceDataTypeCol = new Column(ElementProperty.C_SOURCEDATATYPE, "String", "@" + ElementProperty.C_SOURCEDATATYPE, true, 50, false);
			TargetNameCol = new Column(ElementProperty.C_TARGETNAME, "String", "@" + ElementProperty.C_TARGETNAME, true, 50, false);
			TargetDataTypeCol = new Column(ElementProperty.C_TARGETDATATYPE, "String", "@" + ElementProperty.C_TARGETDATATYPE, true, 50, false);
			ElementMapIDCol = new Column(ElementProperty.C_ELEMENTMAPID, "Int32", "@" + ElementProperty.C_ELEMENTMAPID, false, 0, false);
			RowIDCol = new Column(ElementProperty.C_ROWID, "Guid", "@" + ElementProperty.C_ROWID, true, 0, false);
			RowCreatedCol = new Column(ElementProperty.C_ROWCREATED, "DateTime", "@" + ElementProperty.C_ROWCREATED, true, 0, false);
			RowVersionCol = new Column(ElementProperty.C_ROWVERSION, "DateTime", "@" + ElementProperty.C_ROWVERSION, true, 0, false);
			RowStatusCol = new Column(ElementProperty.C_ROWSTATUS, "String", "@" + ElementProperty.C_ROWSTATUS, true, 1, false);
			ColumnsDict = new Dictionary<string, Column>();

			ColumnsDict[ElementProperty.C_ELEMENTPROPERTYID] = ElementPropertyIDCol;
			ColumnsDict[ElementProperty.C_SOURCENAME] = SourceNameCol;
			ColumnsDict[ElementProperty.C_SOURCEDATATYPE] = SourceDataTypeCol;
			ColumnsDict[ElementProperty.C_TARGETNAME] = TargetNameCol;
			ColumnsDict[ElementProperty.C_TARGETDATATYPE] = TargetDataTypeCol;
			ColumnsDict[ElementProperty.C_ELEMENTMAPID] = ElementMapIDCol;
			ColumnsDict[ElementProperty.C_ROWID] = RowIDCol;
			ColumnsDict[ElementProperty.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[ElementProperty.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[ElementProperty.C_ROWSTATUS] = RowStatusCol;
		}

		/// <summary>
		/// Looks a descriptor up by column name. TryGetValue leaves column at its default value
		/// when the name is not a key, so an unknown name returns that default instead of throwing.
		/// </summary>
		public static Column GetColumn(string name)
		{
			Column column;
			ColumnsDict.TryGetValue(name, out column);
			return column;
		}

		/// <summary>
		/// Gives the base class the shared metadata, then adds DataColumns in the same order as the
		/// ColumnIndex members, so each enum value matches that column's position among the columns
		/// added here.
		/// </summary>
		public ElementPropertyTable() : base(_model, _tableName)
		{
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
			Columns = ColumnsDict;
			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;

			_table.Columns.Add(new DataColumn(ElementProperty.C_ELEMENTPROPERTYID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(ElementProperty.C_SOURCENAME, typeof(String)));
			_table.Columns.Add(new DataColumn(ElementProperty.C_SOURCEDATATYPE, typeof(String)));
			_table.Columns.Add(new DataColumn(ElementProperty.C_TARGETNAME, typeof(String)));
			_table.Columns.Add(new DataColumn(ElementProperty.C_TARGETDATATYPE, typeof(String)));
			_table.Columns.Add(new DataColumn(ElementProperty.C_ELEMENTMAPID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(ElementProperty.C_ROWID, typeof(Guid)));
			// DateTimeMode Utc makes both timestamp columns hold their DateTime values as UTC.
			_table.Columns.Add(new DataColumn(ElementProperty.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(ElementProperty.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(ElementProperty.C_ROWSTATUS, typeof(String)));
		}

		/// <summary>
		/// The member order mirrors the order in which the constructor adds DataColumns, so
		/// reordering either one breaks index-based access.
		/// </summary>
		public enum ColumnIndex
		{
			ElementPropertyID,
			SourceName,
			SourceDataType,
			TargetName,
			TargetDataType,
			ElementMapID,
			RowID,
			RowCreated,
			RowVersion,
			RowStatus
		}

		/// <summary>
		/// Creates a detached DataRow with this table's schema and wraps it. The row becomes part
		/// of the table only once Add is called, which is what AddNewRow does.
		/// </summary>
		public ElementProperty NewRow()
		{
			var row = _table.NewRow();
			return new ElementProperty(this, row);
		}

		public ElementProperty AddNewRow()
		{
			var tableRow = NewRow();
			Add(tableRow);
			return tableRow;
		}

		/// <summary>
		/// Every access builds a new ElementProperty wrapper over the DataRow at idx. An idx
		/// outside the loaded rows makes DataTable.Rows throw IndexOutOfRangeException.
		/// </summary>
		public ElementProperty this[int idx]
		{
			get
			{
				var dataRow = DataTable.Rows[idx];
				var tableRow = new ElementProperty(this, dataRow);
				return tableRow;
			}
		}

		/// <summary>
		/// Searches only the rows already loaded in memory, not the database. For key 42 the filter
		/// is "ElementPropertyID = '42'", and null is returned unless exactly one loaded row
		/// matches.
		/// </summary>
		public ElementProperty SelectByPk(int ElementPropertyID)
		{
			ElementProperty tableRow = null;
			var dataRows = DataTable.Select(String.Format("ElementPropertyID = '{0}'", ElementPropertyID));	
			if (dataRows != null && dataRows.Length == 1) tableRow = new ElementProperty(this, dataRows[0]);
			return tableRow;
		}

		/// <summary>
		/// The identity key is left out, and the nine parameters follow the placeholder order of
		/// the INSERT text.
		/// </summary>
		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, SourceNameCol);
			AddParameter(command, SourceDataTypeCol);
			AddParameter(command, TargetNameCol);
			AddParameter(command, TargetDataTypeCol);
			AddParameter(command, ElementMapIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}

		/// <summary>
		/// Adds the same nine parameters as insert, followed by the key that the UPDATE's WHERE
		/// clause filters on.
		/// </summary>
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, SourceNameCol);
			AddParameter(command, SourceDataTypeCol);
			AddParameter(command, TargetNameCol);
			AddParameter(command, TargetDataTypeCol);
			AddParameter(command, ElementMapIDCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			AddParameter(command, ElementPropertyIDCol);
		}

		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, ElementPropertyIDCol);
		}	
				
		/// <summary>
		/// A read-only typed view in which each get wraps the DataRow at that index in a new
		/// ElementProperty, while the setter routes to NotSupported.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<ElementProperty>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table) { }
			public override ElementProperty this[int index]
			{
				get { return new ElementProperty(Table, Table.DataTable.Rows[index]); }
				set { NotSupported(); }
			}
		}

		/// <summary>
		/// Returns a new wrapper on every read, and its indexer reads from the table's DataTable
		/// rows at the moment of access.
		/// </summary>
		public IList<ElementProperty> Rows { get { return new TypedReadOnlyTableWrapper(this); } }

		/// <summary>
		/// Loads by key, using one ElementPropertyID parameter as the WHERE suffix. Unlike
		/// FillByElementMap, it does not call Clear beforehand.
		/// </summary>
		public void FillByPk(int ElementPropertyID)
		{
			var ElementPropertyIDParam = new Parameter(ElementPropertyIDCol, ElementPropertyID);
			AddSelectParameter(ElementPropertyIDParam);
			SelectWhereText = " WHERE " + ElementPropertyIDParam.Clause;
			Fill();
		}
		
	}
}
