/*
 * Maps the ElementData table onto an in-memory DataTable and exposes its rows as ElementData
 * wrappers. Static Column descriptors are collected into one shared name-to-column dictionary in
 * the static constructor. Each instance hands that dictionary, together with fixed SELECT, INSERT,
 * UPDATE and DELETE text, to the base Table and builds a DataTable schema in the same column
 * order. Each FillBy method clears the table, registers its select parameters, joins their clauses
 * with AND into SelectWhereText and then calls Fill. The insert, update and delete overrides add
 * parameters in the order their command texts name them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Integration;

namespace Elledor.DataAccess.Model.Integration
{
	/// <summary>
	/// Typed table over ElementData. The column list, the SELECT text, the DataTable schema and the
	/// ColumnIndex enum all use the same column order. Keep that order in step when a column is added or
	/// moved.
	/// </summary>
	public class ElementDataTable : Table
	{
		static readonly string _model = "Integration";
		static readonly string _tableName = "ElementData";
		/// <summary>
		/// ElementDataID is both the identity column and the only primary-key column, which is why
		/// the INSERT text leaves it out and the UPDATE and DELETE texts use it only in their WHERE
		/// clause.
		/// </summary>
		static readonly string _identityColumn = ElementData.C_ELEMENTDATAID;
		static readonly string[] _primaryKeyColumns = new string[] { ElementData.C_ELEMENTDATAID };
		internal static readonly Column ElementDataIDCol = new Column(ElementData.C_ELEMENTDATAID, "Int32", "@" + ElementData.C_ELEMENTDATAID, false, 0, false);
		internal static readonly Column ElementMapIDCol = new Column(ElementData.C_ELEMENTMAPID, "Int32", "@" + ElementData.C_ELEMENTMAPID, false, 0, false);
		internal static readonly Column SourceKeyCol = new Column(ElementData.C_SOURCEKEY, "String", "@" + ElementData.C_SOURCEKEY, true, 50, false);
		internal static readonly Column SourceValueCol = new Column(ElementData.C_SOURCEVALUE, "String", "@" + ElementData.C_SOURCEVALUE, true, 100, false);
		internal static readonly Column SourceCodeCol = new Column(ElementData.C_SOURCECODE, "String", "@" + ElementData.C_SOURCECODE, true, 50, false);
		internal static readonly Column SourceTypeCol = new Column(ElementData.C_SOURCETYPE, "String", "@" + ElementData.C_SOURCETYPE, true, 15, false);
		internal static readonly Column SourceRowIDCol = new Column(ElementData.C_SOURCEROWID, "Guid", "@" + ElementData.C_SOURCEROWID, true, 0, false);
		internal static readonly Column SourceRelatedRowIDCol = new Column(ElementData.C_SOURCERELATEDROWID, "Guid", "@" + ElementData.C_SOURCERELATEDROWID, true, 0, false);
		internal static readonly Column TargetKeyCol = new Column(ElementData.C_TARGETKEY, "String", "@" + ElementData.C_TARGETKEY, true, 50, false);
		internal static readonly Column TargetValueCol = new Column(ElementData.C_TARGETVALUE, "String", "@" + ElementData.C_TARGETVALUE, true, 100, false);
		internal static readonly Column ParentElementDataIDCol = new Column(ElementData.C_PARENTELEMENTDATAID, "Int32", "@" + ElementData.C_PARENTELEMENTDATAID, true, 0, false);
		internal static readonly Column PartnerInterfaceIDCol = new Column(ElementData.C_PARTNERINTERFACEID, "Int32", "@" + ElementData.C_PARTNERINTERFACEID, true, 0, false);
		internal static readonly Column SortOrderCol = new Column(ElementData.C_SORTORDER, "Int32", "@" + ElementData.C_SORTORDER, true, 0, false);
		internal static readonly Column RowIDCol = new Column(ElementData.C_ROWID, "Guid", "@" + ElementData.C_ROWID, true, 0, false);
		internal static readonly Column RowCreatedCol = new Column(ElementData.C_ROWCREATED, "DateTime", "@" + ElementData.C_ROWCREATED, true, 0, false);
		internal static readonly Column RowVersionCol = new Column(ElementData.C_ROWVERSION, "DateTime", "@" + ElementData.C_ROWVERSION, true, 0, false);
		internal static readonly Column RowStatusCol = new Column(ElementData.C_ROWSTATUS, "String", "@" + ElementData.C_ROWSTATUS, false, 1, false);

		/// <summary>
		/// Static and shared: the constructor assigns this same dictionary instance to every
		/// ElementDataTable, so changing it affects all instances.
		/// </summary>
		internal static readonly System.Collections.Generic.IDictionary<string, Column> ColumnsDict = new System.Collections.Generic.Dictionary<string, Column>();

		/// <summary>
		/// The seventeen selected columns are in ColumnIndex order, so ordinal 0 is ElementDataID
		/// and ordinal 16 is RowStatus.
		/// </summary>
		static readonly string _selectCommandText = "SELECT ElementDataID, ElementMapID, SourceKey, SourceValue, SourceCode, SourceType, " +
"SourceRowID, SourceRelatedRowID, TargetKey, TargetValue, " +
"ParentElementDataID, PartnerInterfaceID, SortOrder, RowID, RowCreated, RowVersion, " +
"RowStatus FROM ElementData";
		/// <summary>
		/// ElementDataID is left out because it is the identity column, so the INSERT names sixteen
		/// columns and sixteen matching placeholders.
		/// </summary>
		static readonly string _insertCommandText = "INSERT INTO ElementData(ElementMapID, SourceKey, " +
"SourceValue, SourceCode, SourceType, " +
"SourceRowID, SourceRelatedRowID, TargetKey, TargetValue, " +
"ParentElementDataID, PartnerInterfaceID, SortOrder, RowID, RowCreated, RowVersion, " +
"RowStatus) VALUES (@ElementMapID, @SourceKey, @SourceValue, @SourceCode, @SourceType, " +
"@SourceRowID, @SourceRelatedRowID, @TargetKey, @TargetValue, @ParentElementDataID, " +
"@PartnerInterfaceID, @SortOrder, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		static readonly string _updateCommandText = "UPDATE ElementData SET ElementMapID = @ElementMapID, SourceKey = @SourceKey, " +
"SourceValue = @SourceValue, SourceCode = @SourceCode, SourceType = @SourceType, " +
"SourceRowID = @SourceRowID, SourceRelatedRowID = @SourceRelatedRowID, TargetKey = @TargetKey, TargetValue = @TargetValue, ParentElementDataID = @ParentElementDataID, " +
"PartnerInterfaceID = @PartnerInterfaceID, SortOrder = @SortOrder, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, " +
"RowStatus = @RowStatus WHERE ElementDataID = @ElementDataID";
		static readonly string _deleteCommandText = "DELETE FROM ElementData WHERE ElementDataID = @ElementDataID";

		/// <summary>
		/// The enum values are zero-based positions matching the SELECT list and the DataTable
		/// schema, for example TargetKey = 8 and RowStatus = 16.
		/// </summary>
		public enum ColumnIndex
		{
			ElementDataID,
			ElementMapID,
			SourceKey,
			SourceValue,
			SourceCode,
			SourceType,
			SourceRowID,
			SourceRelatedRowID,
			TargetKey,
			TargetValue,
			ParentElementDataID,
			PartnerInterfaceID,
			SortOrder,
			RowID,
			RowCreated,
			RowVersion,
			RowStatus,
		}

        #region ICustomMethods

        /// <summary>
        /// Selects rows whose PartnerInterfaceID, ElementMapID and TargetValue all equal the
        /// arguments.
        /// </summary>
        public void FillByTargetValue(int partnerInterfaceID, int elementMapID, string targetValue)
        {
            this.Clear();

            Parameter param1 = new Parameter(PartnerInterfaceIDCol, partnerInterfaceID);
            Parameter param2 = new Parameter(ElementMapIDCol, elementMapID);
            Parameter param3 = new Parameter(TargetValueCol, targetValue);
            AddSelectParameter(param1);
            AddSelectParameter(param2);
            AddSelectParameter(param3);

            // The WHERE text is built only from each Parameter's Clause, so the values travel as
            // parameters rather than as text in the SQL.
            this.SelectWhereText = " WHERE " + param1.Clause + " AND " + param2.Clause + " AND " + param3.Clause;

            this.Fill();            
        }

        /// <summary>
        /// Same three-way filter as FillByTargetValue, except that the string argument is matched
        /// against TargetKey.
        /// </summary>
        public void FillByTargetKey(int partnerInterfaceID, int elementMapID, string targetKey)
        {
            this.Clear();

            Parameter param1 = new Parameter(PartnerInterfaceIDCol, partnerInterfaceID);
            Parameter param2 = new Parameter(ElementMapIDCol, elementMapID);
            Parameter param3 = new Parameter(TargetKeyCol, targetKey);
            AddSelectParameter(param1);
            AddSelectParameter(param2);
            AddSelectParameter(param3);

            this.SelectWhereText = " WHERE " + param1.Clause + " AND " + param2.Clause + " AND " + param3.Clause;

            this.Fill();
        }

        /// <summary>
        /// The string argument, although named targetValue, is bound to SourceValueCol, so this
        /// method matches on SourceValue.
        /// </summary>
        public void FillBySourceValue(int partnerInterfaceID, int elementMapID, string targetValue)
        {
            this.Clear();

            Parameter param1 = new Parameter(PartnerInterfaceIDCol, partnerInterfaceID);
            Parameter param2 = new Parameter(ElementMapIDCol, elementMapID);
            Parameter param3 = new Parameter(SourceValueCol, targetValue);
            AddSelectParameter(param1);
            AddSelectParameter(param2);
            AddSelectParameter(param3);

            this.SelectWhereText = " WHERE " + param1.Clause + " AND " + param2.Clause + " AND " + param3.Clause;

            this.Fill();
        }

        /// <summary>
        /// Adds a fourth condition on ParentElementDataID to the three conditions of
        /// FillByTargetValue, narrowing the result to children of one parent row.
        /// </summary>
        public void FillByTargetValueAndParent(int partnerInterfaceID, int elementMapID, string targetValue, int parentElementDataID)
        {
            this.Clear();

            Parameter param1 = new Parameter(PartnerInterfaceIDCol, partnerInterfaceID);
            Parameter param2 = new Parameter(ElementMapIDCol, elementMapID);
            Parameter param3 = new Parameter(TargetValueCol, targetValue);
            Parameter param4 = new Parameter(ParentElementDataIDCol, parentElementDataID);
            AddSelectParameter(param1);
            AddSelectParameter(param2);
            AddSelectParameter(param3);
            AddSelectParameter(param4);

            this.SelectWhereText = " WHERE " + param1.Clause + " AND " + param2.Clause + " AND " + param3.Clause + " AND " + param4.Clause;

            this.Fill();
        }

        /// <summary>
        /// Like FillBySourceValue with an extra ParentElementDataID condition, and here too the
        /// targetValue argument is matched against SourceValue.
        /// </summary>
        public void FillBySourceValueAndParent(int partnerInterfaceID, int elementMapID, string targetValue, int parentElementDataID)
        {
            this.Clear();

            Parameter param1 = new Parameter(PartnerInterfaceIDCol, partnerInterfaceID);
            Parameter param2 = new Parameter(ElementMapIDCol, elementMapID);
            Parameter param3 = new Parameter(SourceValueCol, targetValue);
            Parameter param4 = new Parameter(ParentElementDataIDCol, parentElementDataID);
            AddSelectParameter(param1);
            AddSelectParameter(param2);
            AddSelectParameter(param3);
            AddSelectParameter(param4);

            this.SelectWhereText = " WHERE " + param1.Clause + " AND " + param2.Clause + " AND " + param3.Clause + " AND " + param4.Clause;

            this.Fill();
        }

        /// <summary>
        /// Filters on the partner interface and element map only. For example, (3, 7) gives " WHERE
        /// " + clause for 3 + " AND " + clause for 7, which returns every row of that map for that
        /// partner.
        /// </summary>
        public void FillByPartnerElementMap(int partnerInterfaceID, int elementMapID)
        {
            this.Clear();

            Parameter param1 = new Parameter(PartnerInterfaceIDCol, partnerInterfaceID);
            Parameter param2 = new Parameter(ElementMapIDCol, elementMapID);
            AddSelectParameter(param1);
            AddSelectParameter(param2);

            this.SelectWhereText = " WHERE " + param1.Clause + " AND " + param2.Clause;

            this.Fill();
        }

        /// <summary>
        /// Loads all rows whose ParentElementDataID equals the argument.
        /// </summary>
        public void FillByParent(int parentElementDataID)
        {
            this.Clear();
            // Unlike the other FillBy methods, this also empties the underlying DataTable
            // explicitly before filling.
            this.DataTable.Clear();

            Parameter param1 = new Parameter(ParentElementDataIDCol, parentElementDataID);
            AddSelectParameter(param1);

            this.SelectWhereText = " WHERE " + param1.Clause;

            this.Fill();
        }

        #endregion

		/// <summary>
		/// Runs once, before the first use of the type. The static field initializers above run
		/// before this body, so every Column referenced here already exists when it is stored.
		/// </summary>
		static ElementDataTable()
		{
			ColumnsDict[ElementData.C_ELEMENTDATAID] = ElementDataIDCol;
			ColumnsDict[ElementData.C_ELEMENTMAPID] = ElementMapIDCol;
			ColumnsDict[ElementData.C_SOURCEKEY] = SourceKeyCol;
			ColumnsDict[ElementData.C_SOURCEVALUE] = SourceValueCol;
			ColumnsDict[ElementData.C_SOURCECODE] = SourceCodeCol;
			ColumnsDict[ElementData.C_SOURCETYPE] = SourceTypeCol;
			ColumnsDict[ElementData.C_SOURCEROWID] = SourceRowIDCol;
			ColumnsDict[ElementData.C_SOURCERELATEDROWID] = SourceRelatedRowIDCol;
			ColumnsDict[ElementData.C_TARGETKEY] = TargetKeyCol;
			ColumnsDict[ElementData.C_TARGETVALUE] = TargetValueCol;
			ColumnsDict[ElementData.C_PARENTELEMENTDATAID] = ParentElementDataIDCol;
			ColumnsDict[ElementData.C_PARTNERINTERFACEID] = PartnerInterfaceIDCol;
			ColumnsDict[ElementData.C_SORTORDER] = SortOrderCol;
			ColumnsDict[ElementData.C_ROWID] = RowIDCol;
			ColumnsDict[ElementData.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[ElementData.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[ElementData.C_ROWSTATUS] = RowStatusCol;
		}

		/// <summary>
		/// All instances share the command texts and the column dictionary. Only the DataTable
		/// schema is built again for each instance.
		/// </summary>
		public ElementDataTable() : base(_model, _tableName)
		{
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
			Columns = ColumnsDict;
			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;
  
			// The DataColumns are added in ColumnIndex order, so positional access through the
			// enum and by-name access agree.
			_table.Columns.Add(new DataColumn(ElementData.C_ELEMENTDATAID, typeof(int)));
			_table.Columns.Add(new DataColumn(ElementData.C_ELEMENTMAPID, typeof(int)));
			_table.Columns.Add(new DataColumn(ElementData.C_SOURCEKEY, typeof(String)));
			_table.Columns.Add(new DataColumn(ElementData.C_SOURCEVALUE, typeof(String)));
			_table.Columns.Add(new DataColumn(ElementData.C_SOURCECODE, typeof(String)));
			_table.Columns.Add(new DataColumn(ElementData.C_SOURCETYPE, typeof(String)));
			_table.Columns.Add(new DataColumn(ElementData.C_SOURCEROWID, typeof(Guid)));
			_table.Columns.Add(new DataColumn(ElementData.C_SOURCERELATEDROWID, typeof(Guid)));
			_table.Columns.Add(new DataColumn(ElementData.C_TARGETKEY, typeof(String)));
			_table.Columns.Add(new DataColumn(ElementData.C_TARGETVALUE, typeof(String)));
			_table.Columns.Add(new DataColumn(ElementData.C_PARENTELEMENTDATAID, typeof(int)));
			_table.Columns.Add(new DataColumn(ElementData.C_PARTNERINTERFACEID, typeof(int)));
			_table.Columns.Add(new DataColumn(ElementData.C_SORTORDER, typeof(int)));
			_table.Columns.Add(new DataColumn(ElementData.C_ROWID, typeof(Guid)));
			// With DataSetDateTime.Utc, RowCreated and RowVersion values are held in the DataTable
			// as UTC.
			_table.Columns.Add(new DataColumn(ElementData.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(ElementData.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(ElementData.C_ROWSTATUS, typeof(String)));
		}

		/// <summary>
		/// The DataRow comes from _table.NewRow, so it has this table's schema but is not yet in
		/// its Rows collection until it is added.
		/// </summary>
		public ElementData NewRow()
		{
			DataRow row = _table.NewRow();
			return new ElementData(this, row);
		}

		/// <summary>
		/// Combines NewRow with the base Add, so the returned wrapper is already attached to this
		/// table.
		/// </summary>
		public ElementData AddNewRow()
		{
			ElementData element = NewRow();
			Add(element);
			return element;
		}

		/// <summary>
		/// Builds a new ElementData wrapper over the DataRow at idx on each access. An idx outside
		/// the loaded rows fails in the DataRowCollection lookup.
		/// </summary>
		public ElementData this[int idx]
		{
			get { DataRow row = this.DataTable.Rows[idx]; ElementData element = new ElementData(this, row); return element; }
		}

		/// <summary>
		/// Searches only rows already loaded into the DataTable. It does not query the database.
		/// </summary>
		public ElementData SelectByPk(int ElementDataID)
		{
			ElementData element = null;
			// For ElementDataID 42 the filter expression is "ElementDataID = '42'", and the quoted
			// value is compared against the int column.
			DataRow[] rows = this.DataTable.Select(string.Format("ElementDataID = '{0}'", ElementDataID));
            // Returns null both when no row matches and when more than one matches, so callers
            // must check for null.
            if (rows != null && rows.Length == 1)
            	element = new ElementData(this, rows[0]);
			return element;
		}

		/// <summary>
		/// Sixteen parameters in the same order as the INSERT column list. ElementDataID is omitted
		/// because the database assigns it.
		/// </summary>
		protected override void AddInsertParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			AddParameter(command, ElementMapIDCol);
			AddParameter(command, SourceKeyCol);
			AddParameter(command, SourceValueCol);
			AddParameter(command, SourceCodeCol);
			AddParameter(command, SourceTypeCol);
			AddParameter(command, SourceRowIDCol);
			AddParameter(command, SourceRelatedRowIDCol);
			AddParameter(command, TargetKeyCol);
			AddParameter(command, TargetValueCol);
			AddParameter(command, ParentElementDataIDCol);
			AddParameter(command, PartnerInterfaceIDCol);
			AddParameter(command, SortOrderCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}

		/// <summary>
		/// The sixteen SET parameters come first, then ElementDataIDCol for the WHERE clause, which
		/// matches the order of the UPDATE text.
		/// </summary>
		protected override void AddUpdateParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			AddParameter(command, ElementMapIDCol);
			AddParameter(command, SourceKeyCol);
			AddParameter(command, SourceValueCol);
			AddParameter(command, SourceCodeCol);
			AddParameter(command, SourceTypeCol);
			AddParameter(command, SourceRowIDCol);
			AddParameter(command, SourceRelatedRowIDCol);
			AddParameter(command, TargetKeyCol);
			AddParameter(command, TargetValueCol);
			AddParameter(command, ParentElementDataIDCol);
			AddParameter(command, PartnerInterfaceIDCol);
			AddParameter(command, SortOrderCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			AddParameter(command, ElementDataIDCol);
		}

		/// <summary>
		/// Only the key is needed, because the DELETE identifies the row by ElementDataID alone.
		/// </summary>
		protected override void AddDeleteParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			AddParameter(command, ElementDataIDCol);
		}

		/// <summary>
		/// Returns null for a name that is not one of the seventeen column constants, because
		/// TryGetValue leaves the out value as its default. A null name makes the dictionary throw
		/// ArgumentNullException.
		/// </summary>
		public static Column GetColumn(string name)
		{
			Column column;
			ColumnsDict.TryGetValue(name, out column);
			return column;
		}

		/// <summary>
		/// Each read returns a new read-only view over the live DataTable, so rows added or removed
		/// later show through an existing view.
		/// </summary>
		public System.Collections.Generic.IList<ElementData> Rows
		{
			get { return new TypedReadOnlyTableWrapper(this); }
		}

		/// <summary>
		/// Nested wrapper that turns each DataRow into an ElementData on every index read.
		/// </summary>
		sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<ElementData>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table) { }

			public override ElementData this[int index]
			{
				get { return new ElementData(Table, Table.DataTable.Rows[index]); }
				// Assigning a row through the view is rejected through NotSupported, which keeps
				// the view read-only.
				set { NotSupported(); }
			}
		}

		/// <summary>
		/// Registers a single ElementDataID parameter and fills with " WHERE " plus its clause,
		/// which matches at most one row because ElementDataID is the primary key.
		/// </summary>
		public void FillByPk(int ElementDataID)
		{
			Parameter param = new Parameter(ElementDataIDCol, ElementDataID);
			AddSelectParameter(param);
			this.SelectWhereText = " WHERE " + param.Clause;
			this.Fill();
		}
	}
}
