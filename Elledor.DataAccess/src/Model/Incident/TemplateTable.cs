/*
 * Maps the Template and TemplateItem database tables onto in-memory DataTables and typed row
 * objects. Each class builds its Column descriptions once into a static dictionary, adds matching
 * DataColumns in its constructor, and hands its SELECT, INSERT, UPDATE and DELETE text to the
 * Table base. Fill methods register select parameters and a WHERE suffix on the base before
 * calling Fill. The override hooks bind command parameters in the order the command text names the
 * columns. TemplateItemTable.FillByDefault first looks up a default Template through a
 * TemplateTable sharing its transaction, then fills its own rows.
 */
namespace Elledor.DataAccess.Model.Incident
{
	using System;
	using System.Data;
	using System.Data.Common;
	using System.Collections.Generic;
	using Elledor.DataAccess.Common;

    public class TemplateTable : Table
    {
		/// <summary>
		/// Model and table names are passed to the base constructor; the identity and key names
		/// below are assigned to base properties in the instance constructor.
		/// </summary>
		private static readonly string _model = "Incident";
		private static readonly string _tableName = "Template";
		private static readonly string _identityColumn = Template.C_TEMPLATEID;
		private static readonly string[] _primaryKeyColumns = { Template.C_TEMPLATEID };

		/// <summary>
		/// The ordinals follow the order of the DataColumns added in the constructor and of the
		/// SELECT column list, so TemplateID is 0 and RowStatus is 7.
		/// </summary>
		public enum ColumnIndex : int {
			TemplateID = 0,
			Name,
			IsProtected,
			TypeCode,
			RowID,
			RowCreated,
			RowVersion,
			RowStatus
		}

		internal static readonly Column TemplateIDCol = new Column(Template.C_TEMPLATEID, "Int32", "@" + Template.C_TEMPLATEID, false, 0, false);
		internal static readonly Column NameCol = new Column(Template.C_NAME, "String", "@" + Template.C_NAME, false, 50, false);
		internal static readonly Column IsProtectedCol = new Column(Template.C_ISPROTECTED, "Boolean", "@" + Template.C_ISPROTECTED, false, 0, false);
		internal static readonly Column TypeCodeCol = new Column(Template.C_TYPECODE, "String", "@" + Template.C_TYPECODE, false, 20, false);
		internal static readonly Column RowIDCol = new Column(Template.C_ROWID, "Guid", "@" + Template.C_ROWID, false, 0, false);
		internal static readonly Column RowCreatedCol = new Column(Template.C_ROWCREATED, "DateTime", "@" + Template.C_ROWCREATED, false, 0, false);
		internal static readonly Column RowVersionCol = new Column(Template.C_ROWVERSION, "DateTime", "@" + Template.C_ROWVERSION, false, 0, false);
		internal static readonly Column RowStatusCol = new Column(Template.C_ROWSTATUS, "String", "@" + Template.C_ROWSTATUS, false, 1, false);

		/// <summary>
		/// Filled by the static constructor after every Column field above exists, and shared by
		/// every instance through the Columns property.
		/// </summary>
		internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

		/// <summary>
		/// Gets the Column object for this database table by the column name.
		/// </summary>
		public static Column GetColumn(string name)
		{
			// TryGetValue leaves col null when the name is not registered, so an unknown name
			// returns null; a null name makes the dictionary throw ArgumentNullException.
			Column col;
			ColumnsDict.TryGetValue(name, out col);
			return col;
		}

		private static readonly string _selectCommandText = "SELECT TemplateID, Name, IsProtected, TypeCode, RowID, RowCreated, RowVersion, RowStatus FROM Template";
		/// <summary>
		/// TemplateID is left out of the INSERT because it is the identity column, and
		/// AddInsertParameters binds exactly the seven columns named here.
		/// </summary>
		private static readonly string _insertCommandText = "INSERT INTO Template(Name, IsProtected, TypeCode, RowID, RowCreated, RowVersion, RowStatus) VALUES (@Name, @IsProtected, @TypeCode, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		/// <summary>
		/// Every non-key column is rewritten, and the row is found by TemplateID, which
		/// AddUpdateParameters binds last.
		/// </summary>
		private static readonly string _updateCommandText = "UPDATE Template SET Name = @Name, IsProtected = @IsProtected, TypeCode = @TypeCode, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE TemplateID = @TemplateID";
		private static readonly string _deleteCommandText = "DELETE FROM Template WHERE TemplateID = @TemplateID";

		public void FillByType(Elledor.DataAccess.Common.Enum_TemplateTypeCode TypeCode)
		{
			// Clearing first means the result holds only the rows matching this type code.
			this.Clear();
			Elledor.DataAccess.Common.Parameter ptypecode = new Elledor.DataAccess.Common.Parameter(TypeCodeCol, TypeCode.ToString());
			base.AddSelectParameter(ptypecode);
			// The WHERE suffix is built from the parameter's own Clause, so the text and the bound
			// parameter refer to the same column.
			base.SelectWhereText = " WHERE " + ptypecode.Clause;
			this.Fill();
		}

		public void FillByDefault(Elledor.DataAccess.Common.Enum_TemplateTypeCode TypeCode)
		{
			// Tries the name "Default" first. For example, with Assignment and no row named
			// "Default", it tries "Default Assignment"; FillByName clears the table each time, so
			// the second attempt replaces the empty first result.
			this.FillByName(TypeCode, "Default");
			if(this.Rows.Count > 0)
				return;
			// Only Assignment and Checklist have a fallback name; any other type code leaves the
			// table empty when "Default" is not found.
			switch(TypeCode)
			{
				case Enum_TemplateTypeCode.Assignment:
					this.FillByName(TypeCode, "Default Assignment");
					break;
				case Enum_TemplateTypeCode.Checklist:
					this.FillByName(TypeCode, "Default Checklist");
					break;
			}
		}

		public void FillByName(Elledor.DataAccess.Common.Enum_TemplateTypeCode TypeCode, string name)
		{
			Clear();
			Elledor.DataAccess.Common.Parameter ptypecode = new Elledor.DataAccess.Common.Parameter(TypeCodeCol, TypeCode.ToString());
			this.AddSelectParameter(ptypecode);
			Elledor.DataAccess.Common.Parameter pname = new Elledor.DataAccess.Common.Parameter(NameCol, name);
			this.AddSelectParameter(pname);
			// Both conditions must hold, so the result holds rows whose type code and name both
			// match; an empty result leaves Rows.Count at 0.
			this.SelectWhereText = string.Format(" WHERE {0} and {1}", ptypecode.Clause, pname.Clause);
			this.Fill();
		}

		/// <summary>
		/// Runs once before first use of the type, after the static Column fields are initialised,
		/// so every entry points at a built Column.
		/// </summary>
		static TemplateTable()
		{
			ColumnsDict[Template.C_TEMPLATEID] = TemplateIDCol;
			ColumnsDict[Template.C_NAME] = NameCol;
			ColumnsDict[Template.C_ISPROTECTED] = IsProtectedCol;
			ColumnsDict[Template.C_TYPECODE] = TypeCodeCol;
			ColumnsDict[Template.C_ROWID] = RowIDCol;
			ColumnsDict[Template.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[Template.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[Template.C_ROWSTATUS] = RowStatusCol;
		}

        /// <summary>
        /// Base configuration comes first, then DataColumns in ColumnIndex order, so positional
        /// reads through that enum line up with this table.
        /// </summary>
        public TemplateTable()
            : base(_model, _tableName)
        {
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
			Columns = ColumnsDict;
			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;
			_table.Columns.Add(new DataColumn(Template.C_TEMPLATEID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(Template.C_NAME, typeof(String)));
			_table.Columns.Add(new DataColumn(Template.C_ISPROTECTED, typeof(Boolean)));
			_table.Columns.Add(new DataColumn(Template.C_TYPECODE, typeof(String)));
			_table.Columns.Add(new DataColumn(Template.C_ROWID, typeof(Guid)));
			// RowCreated and RowVersion are stored in UTC mode, so DateTime values are held as UTC
			// in the DataTable.
			_table.Columns.Add(new DataColumn(Template.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(Template.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(Template.C_ROWSTATUS, typeof(String)));
		}

		/// <summary>
		/// The new Template wraps a detached DataRow; it is not part of the table until Add is
		/// called, as AddNewRow does.
		/// </summary>
		public Template NewRow()
		{
			DataRow row = _table.NewRow();
			return new Template(this, row);
		}

		public Template AddNewRow()
		{
			Template r = NewRow();
			Add(r);
			return r;
		}

		public Template this[int idx]
		{
			get
			{
				// A new Template wrapper is made on every call around the DataRow at idx; an index
				// out of range throws from the Rows collection.
				DataRow row = DataTable.Rows[idx];
				Template r = new Template(this, row);
				return r;
			}
		}

		public Template SelectByPk(int TemplateID)
		{
			Template r = null;
			// Searches only the rows already loaded, not the database. For example, 7 yields the
			// filter "TemplateID = '7'". The result is null when zero rows match and also when
			// more than one matches.
			DataRow[] rows = DataTable.Select(string.Format("TemplateID = '{0}'", TemplateID));
			if((rows != null) && (rows.Length == 1))
				r = new Template(this, rows[0]);
			return r;
		}

		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			// The order follows the INSERT column list; TemplateID is not bound because the
			// database supplies it.
			this.AddParameter(command, NameCol);
			this.AddParameter(command, IsProtectedCol);
			this.AddParameter(command, TypeCodeCol);
			this.AddParameter(command, RowIDCol);
			this.AddParameter(command, RowCreatedCol);
			this.AddParameter(command, RowVersionCol);
			this.AddParameter(command, RowStatusCol);
		}

		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			this.AddParameter(command, NameCol);
			this.AddParameter(command, IsProtectedCol);
			this.AddParameter(command, TypeCodeCol);
			this.AddParameter(command, RowIDCol);
			this.AddParameter(command, RowCreatedCol);
			this.AddParameter(command, RowVersionCol);
			this.AddParameter(command, RowStatusCol);
			// TemplateID feeds the WHERE clause of the UPDATE text, so it comes after the seven
			// SET columns.
			this.AddParameter(command, TemplateIDCol);
		}

		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			this.AddParameter(command, TemplateIDCol);
		}

		#region IReadOnlyTable Members

		/// <summary>
		/// Gets the table rows.
		/// </summary>
		public IList<Template> Rows
		{
			// Each access builds a fresh read-only view over the current DataTable rows.
			get { return new TypedReadOnlyTableWrapper(this); }
		}

        #endregion

		public void FillByPk(Int32 TemplateID)
		{
			// Adds a select parameter on TemplateID and a WHERE suffix from its Clause, then calls
			// Fill; Clear is not called here.
			Elledor.DataAccess.Common.Parameter p1 = new Elledor.DataAccess.Common.Parameter(TemplateIDCol, TemplateID);
			this.AddSelectParameter(p1);
			this.SelectWhereText = " WHERE " + p1.Clause;
			this.Fill();
		}

		#region TypedReadOnlyTableWrapper

		sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<Template>
		{
			// constructors
			public TypedReadOnlyTableWrapper(Table table)
				: base(table) { }

			// indexers
			public override Template this[int index]
			{
				// Like the table indexer, each read wraps the current DataRow in a new Template.
				get { return new Template(Table, Table.DataTable.Rows[index]); }
				// Writing through the read-only view calls NotSupported.
				set { NotSupported(); }
			}
		}
		#endregion
    }

	/// <summary>
	/// Same pattern as TemplateTable for TemplateItem rows, with four more columns: Code, Ordinal,
	/// ParentTemplateItemID and TemplateID.
	/// </summary>
	public class TemplateItemTable : Table
	{
		private static readonly string _model = "Incident";
		private static readonly string _tableName = "TemplateItem";
		private static readonly string _identityColumn = TemplateItem.C_TEMPLATEITEMID;
		private static readonly string[] _primaryKeyColumns = { TemplateItem.C_TEMPLATEITEMID };

		public enum ColumnIndex : int {
			TemplateItemID = 0,
			Code,
			Name,
			TypeCode,
			Ordinal,
			IsProtected,
			ParentTemplateItemID,
			TemplateID,
			RowID,
			RowCreated,
			RowVersion,
			RowStatus
		}

		internal static readonly Column TemplateItemIDCol = new Column(TemplateItem.C_TEMPLATEITEMID, "Int32", "@" + TemplateItem.C_TEMPLATEITEMID, false, 0, false);
		internal static readonly Column CodeCol = new Column(TemplateItem.C_CODE, "String", "@" + TemplateItem.C_CODE, true, 20, false);
		internal static readonly Column NameCol = new Column(TemplateItem.C_NAME, "String", "@" + TemplateItem.C_NAME, false, 50, false);
		internal static readonly Column TypeCodeCol = new Column(TemplateItem.C_TYPECODE, "String", "@" + TemplateItem.C_TYPECODE, false, 20, false);
		internal static readonly Column OrdinalCol = new Column(TemplateItem.C_ORDINAL, "Int16", "@" + TemplateItem.C_ORDINAL, true, 0, false);
		internal static readonly Column IsProtectedCol = new Column(TemplateItem.C_ISPROTECTED, "Boolean", "@" + TemplateItem.C_ISPROTECTED, false, 0, false);
		internal static readonly Column ParentTemplateItemIDCol = new Column(TemplateItem.C_PARENTTEMPLATEITEMID, "Int32", "@" + TemplateItem.C_PARENTTEMPLATEITEMID, true, 0, false);
		internal static readonly Column TemplateIDCol = new Column(TemplateItem.C_TEMPLATEID, "Int32", "@" + TemplateItem.C_TEMPLATEID, false, 0, false);
		internal static readonly Column RowIDCol = new Column(TemplateItem.C_ROWID, "Guid", "@" + TemplateItem.C_ROWID, false, 0, false);
		internal static readonly Column RowCreatedCol = new Column(TemplateItem.C_ROWCREATED, "DateTime", "@" + TemplateItem.C_ROWCREATED, false, 0, false);
		internal static readonly Column RowVersionCol = new Column(TemplateItem.C_ROWVERSION, "DateTime", "@" + TemplateItem.C_ROWVERSION, false, 0, false);
		internal static readonly Column RowStatusCol = new Column(TemplateItem.C_ROWSTATUS, "String", "@" + TemplateItem.C_ROWSTATUS, false, 1, false);

		/// <summary>
		/// Filled by the static constructor below with all twelve Column objects, keyed by column
		/// name.
		/// </summary>
		internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

		/// <summary>
		/// Gets the Column object for this database table by the column name.
		/// </summary>
		public static Column GetColumn(string name)
		{
			Column col;
			ColumnsDict.TryGetValue(name, out col);
			return col;
		}

		private static readonly string _selectCommandText = "SELECT TemplateItemID, Code, Name, TypeCode, Ordinal, IsProtected, ParentTemplateItemID, TemplateID, RowID, RowCreated, RowVersion, RowStatus FROM TemplateItem";
		/// <summary>
		/// TemplateItemID is the identity column and is omitted here; AddInsertParameters binds the
		/// remaining eleven columns in this order.
		/// </summary>
		private static readonly string _insertCommandText = "INSERT INTO TemplateItem(Code, Name, TypeCode, Ordinal, IsProtected, ParentTemplateItemID, TemplateID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@Code, @Name, @TypeCode, @Ordinal, @IsProtected, @ParentTemplateItemID, @TemplateID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		private static readonly string _updateCommandText = "UPDATE TemplateItem SET Code = @Code, Name = @Name, TypeCode = @TypeCode, Ordinal = @Ordinal, IsProtected = @IsProtected, ParentTemplateItemID = @ParentTemplateItemID, TemplateID = @TemplateID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE TemplateItemID = @TemplateItemID";
		private static readonly string _deleteCommandText = "DELETE FROM TemplateItem WHERE TemplateItemID = @TemplateItemID";

		/// <summary>
		/// Looks up the default template for the type through TemplateTable.FillByDefault, then
		/// calls FillByType with the type code and the first template's ID. When no default
		/// template exists, this table is not filled.
		/// </summary>
		public void FillByDefault(Elledor.DataAccess.Common.Enum_TemplateTypeCode templatetype)
		{
			try
			{
				TemplateTable template = new TemplateTable();
				// The helper table shares this table's Transaction, so the lookup runs in the same
				// transaction as the caller.
				template.Transaction = this.Transaction;

				template.FillByDefault(templatetype);
				if(template.Rows.Count > 0)
				{
					this.FillByType(templatetype, template[0].TemplateID);
				}
			}
			catch(Exception ex)
			{
				// Any failure, including one from the lookup or the fill, is rethrown as
				// ApplicationException whose message is "GetTemplateItems Error", a newline, and
				// the original message.
				throw new ApplicationException(string.Format("GetTemplateItems Error\n{0}", ex.Message));
			}
		}

		public void FillByType(Elledor.DataAccess.Common.Enum_TemplateTypeCode TypeCode, int TemplateID)
		{
			Elledor.DataAccess.Common.Parameter ptypecode = new Elledor.DataAccess.Common.Parameter(TypeCodeCol, TypeCode.ToString());
			base.AddSelectParameter(ptypecode);
			base.SelectWhereText = " WHERE " + ptypecode.Clause;
			this.Fill();
		}


		/// <summary>
		/// Takes the type code as a raw string instead of converting an Enum_TemplateTypeCode with
		/// ToString.
		/// </summary>
		public void FillByType(string TypeCode, int TemplateID)
		{
			Elledor.DataAccess.Common.Parameter ptypecode = new Elledor.DataAccess.Common.Parameter(TypeCodeCol, TypeCode);
			base.AddSelectParameter(ptypecode);
			base.SelectWhereText = " WHERE " + ptypecode.Clause;
			this.Fill();
		}

		/// <summary>
		/// Returns a detached row with IsProtected set to true and Name, Ordinal, TemplateID and
		/// TypeCode filled in. Code, ParentTemplateItemID and the Row* columns are left unset, and
		/// the caller must Add the row to persist it.
		/// </summary>
		public TemplateItem NewTemplateItem(string Name, int TemplateID, short Ordinal, string TypeCode)
		{
			TemplateItem newtemplateitem = this.NewRow();
			newtemplateitem.IsProtected = true;
			newtemplateitem.Name = Name;
			newtemplateitem.Ordinal = Ordinal;
			newtemplateitem.TemplateID = TemplateID;
			newtemplateitem.TypeCode = TypeCode;

			return newtemplateitem;
		}

		static TemplateItemTable()
		{
			ColumnsDict[TemplateItem.C_TEMPLATEITEMID] = TemplateItemIDCol;
			ColumnsDict[TemplateItem.C_CODE] = CodeCol;
			ColumnsDict[TemplateItem.C_NAME] = NameCol;
			ColumnsDict[TemplateItem.C_TYPECODE] = TypeCodeCol;
			ColumnsDict[TemplateItem.C_ORDINAL] = OrdinalCol;
			ColumnsDict[TemplateItem.C_ISPROTECTED] = IsProtectedCol;
			ColumnsDict[TemplateItem.C_PARENTTEMPLATEITEMID] = ParentTemplateItemIDCol;
			ColumnsDict[TemplateItem.C_TEMPLATEID] = TemplateIDCol;
			ColumnsDict[TemplateItem.C_ROWID] = RowIDCol;
			ColumnsDict[TemplateItem.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[TemplateItem.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[TemplateItem.C_ROWSTATUS] = RowStatusCol;
		}

		/// <summary>
		/// Base configuration first, then DataColumns in ColumnIndex order from TemplateItemID at 0
		/// to RowStatus at 11.
		/// </summary>
		public TemplateItemTable()
			: base(_model, _tableName)
		{
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
			Columns = ColumnsDict;
			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;
			_table.Columns.Add(new DataColumn(TemplateItem.C_TEMPLATEITEMID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(TemplateItem.C_CODE, typeof(String)));
			_table.Columns.Add(new DataColumn(TemplateItem.C_NAME, typeof(String)));
			_table.Columns.Add(new DataColumn(TemplateItem.C_TYPECODE, typeof(String)));
			_table.Columns.Add(new DataColumn(TemplateItem.C_ORDINAL, typeof(Int16)));
			_table.Columns.Add(new DataColumn(TemplateItem.C_ISPROTECTED, typeof(Boolean)));
			_table.Columns.Add(new DataColumn(TemplateItem.C_PARENTTEMPLATEITEMID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(TemplateItem.C_TEMPLATEID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(TemplateItem.C_ROWID, typeof(Guid)));
			// RowCreated and RowVersion are kept in UTC mode, as in TemplateTable.
			_table.Columns.Add(new DataColumn(TemplateItem.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(TemplateItem.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(TemplateItem.C_ROWSTATUS, typeof(String)));
		}

		public TemplateItem NewRow()
		{
			DataRow row = _table.NewRow();
			return new TemplateItem(this, row);
		}

		public TemplateItem AddNewRow()
		{
			TemplateItem r = NewRow();
			Add(r);
			return r;
		}

		public TemplateItem this[int idx]
		{
			get
			{
				DataRow row = DataTable.Rows[idx];
				TemplateItem r = new TemplateItem(this, row);
				return r;
			}
		}

		public TemplateItem SelectByPk(int TemplateItemID)
		{
			TemplateItem r = null;
			// Filters the loaded rows only. For example, 12 yields "TemplateItemID = '12'". The
			// result is null unless exactly one row matches.
			DataRow[] rows = DataTable.Select(string.Format("TemplateItemID = '{0}'", TemplateItemID));
			if((rows != null) && (rows.Length == 1))
				r = new TemplateItem(this, rows[0]);
			return r;
		}

		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			this.AddParameter(command, CodeCol);
			this.AddParameter(command, NameCol);
			this.AddParameter(command, TypeCodeCol);
			this.AddParameter(command, OrdinalCol);
			this.AddParameter(command, IsProtectedCol);
			this.AddParameter(command, ParentTemplateItemIDCol);
			this.AddParameter(command, TemplateIDCol);
			this.AddParameter(command, RowIDCol);
			this.AddParameter(command, RowCreatedCol);
			this.AddParameter(command, RowVersionCol);
			this.AddParameter(command, RowStatusCol);
		}

		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			this.AddParameter(command, CodeCol);
			this.AddParameter(command, NameCol);
			this.AddParameter(command, TypeCodeCol);
			this.AddParameter(command, OrdinalCol);
			this.AddParameter(command, IsProtectedCol);
			this.AddParameter(command, ParentTemplateItemIDCol);
			this.AddParameter(command, TemplateIDCol);
			this.AddParameter(command, RowIDCol);
			this.AddParameter(command, RowCreatedCol);
			this.AddParameter(command, RowVersionCol);
			this.AddParameter(command, RowStatusCol);
			// TemplateItemID is bound after the eleven SET columns because it drives the WHERE
			// clause of the UPDATE.
			this.AddParameter(command, TemplateItemIDCol);
		}

		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			// The DELETE text uses only TemplateItemID, so that is the one parameter bound.
			this.AddParameter(command, TemplateItemIDCol);
		}

		#region IReadOnlyTable Members

		/// <summary>
		/// Gets the table rows.
		/// </summary>
		public IList<TemplateItem> Rows
		{
			// Each access returns a new read-only view over the loaded rows.
			get { return new TypedReadOnlyTableWrapper(this); }
		}

		#endregion

		public void FillByPk(Int32 TemplateItemID)
		{
			// Adds a key parameter and WHERE suffix, then calls Fill, without clearing rows loaded
			// earlier.
			Elledor.DataAccess.Common.Parameter p1 = new Elledor.DataAccess.Common.Parameter(TemplateItemIDCol, TemplateItemID);
			this.AddSelectParameter(p1);
			this.SelectWhereText = " WHERE " + p1.Clause;
			this.Fill();
		}

		#region TypedReadOnlyTableWrapper

		sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TemplateItem>
		{
			// constructors
			public TypedReadOnlyTableWrapper(Table table)
				: base(table) { }

			// indexers
			public override TemplateItem this[int index]
			{
				// Each read wraps the row at index in a new TemplateItem, and the setter calls
				// NotSupported.
				get { return new TemplateItem(Table, Table.DataTable.Rows[index]); }
				set { NotSupported(); }
			}
		}
		#endregion
	}
}
