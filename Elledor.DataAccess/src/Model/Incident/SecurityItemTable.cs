/*
 * Maps the SecurityItem table onto a typed in-memory table; its rows carry a SecurityGroup number,
 * a TypeCode and Boolean ItemCreate, ItemRead, ItemUpdate, ItemDelete and ItemPrint flags. Static
 * column descriptors, a name-to-column dictionary and fixed SQL texts are built once and handed to
 * the base Table by each instance constructor, which also adds matching DataColumns. The fill
 * methods call Clear, set a WHERE text (with ORDER BY for the group lookups) and call the base
 * Fill. Loaded rows are read back as new SecurityItem wrappers through the indexer, Rows or
 * SelectByPk.
 */
namespace Elledor.DataAccess.Model.Incident
{
	///<summary>
	///Represents table data for SecurityItem. 
	///</summary>
	public class SecurityItemTable :
		Elledor.DataAccess.Common.Table
	{
		/// <summary>
		/// Positions match the SELECT list and the DataColumn order: ItemPrint comes last, at 12,
		/// after the Row columns, so it is not grouped with the other Item flags.
		/// </summary>
		public enum ColumnIndex : int
		{
			SecurityItemID = 0, SecurityGroup, TypeCode, Description, ItemCreate, ItemRead, ItemUpdate, ItemDelete, RowID, RowCreated, RowVersion, RowStatus, ItemPrint,
		}

		#region Constants
		private static readonly string _model = "Incident";
		/// <summary>
		/// Declared before _selectCommandText because that initializer reads it, and static
		/// initializers run in text order.
		/// </summary>
		private static readonly string _tableName = "SecurityItem";

		private static readonly string _identityColumn = SecurityItem.C_SECURITYITEMID;
		private static readonly string[] _primaryKeyColumns = new string[] { SecurityItem.C_SECURITYITEMID };

		internal static readonly Elledor.DataAccess.Common.Column SecurityItemIDCol = new Elledor.DataAccess.Common.Column(SecurityItem.C_SECURITYITEMID, "Int32", "@" + SecurityItem.C_SECURITYITEMID, false, 0, false);
		/// <summary>
		/// SecurityGroup holds an Int32 group number; FillBySecurityGroupID filters on it.
		/// </summary>
		internal static readonly Elledor.DataAccess.Common.Column SecurityGroupCol = new Elledor.DataAccess.Common.Column(SecurityItem.C_SECURITYGROUP, "Int32", "@" + SecurityItem.C_SECURITYGROUP, false, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column TypeCodeCol = new Elledor.DataAccess.Common.Column(SecurityItem.C_TYPECODE, "Int32", "@" + SecurityItem.C_TYPECODE, false, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column DescriptionCol = new Elledor.DataAccess.Common.Column(SecurityItem.C_DESCRIPTION, "String", "@" + SecurityItem.C_DESCRIPTION, false, 25, false);
		/// <summary>
		/// The five Item flags are Boolean descriptors; ItemPrint is declared last, in line with
		/// its column position.
		/// </summary>
		internal static readonly Elledor.DataAccess.Common.Column ItemCreateCol = new Elledor.DataAccess.Common.Column(SecurityItem.C_ITEMCREATE, "Boolean", "@" + SecurityItem.C_ITEMCREATE, false, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column ItemReadCol = new Elledor.DataAccess.Common.Column(SecurityItem.C_ITEMREAD, "Boolean", "@" + SecurityItem.C_ITEMREAD, false, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column ItemUpdateCol = new Elledor.DataAccess.Common.Column(SecurityItem.C_ITEMUPDATE, "Boolean", "@" + SecurityItem.C_ITEMUPDATE, false, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column ItemDeleteCol = new Elledor.DataAccess.Common.Column(SecurityItem.C_ITEMDELETE, "Boolean", "@" + SecurityItem.C_ITEMDELETE, false, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column RowIDCol = new Elledor.DataAccess.Common.Column(SecurityItem.C_ROWID, "Guid", "@" + SecurityItem.C_ROWID, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column RowCreatedCol = new Elledor.DataAccess.Common.Column(SecurityItem.C_ROWCREATED, "DateTime", "@" + SecurityItem.C_ROWCREATED, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column RowVersionCol = new Elledor.DataAccess.Common.Column(SecurityItem.C_ROWVERSION, "DateTime", "@" + SecurityItem.C_ROWVERSION, true, 0, false);
		internal static readonly Elledor.DataAccess.Common.Column RowStatusCol = new Elledor.DataAccess.Common.Column(SecurityItem.C_ROWSTATUS, "String", "@" + SecurityItem.C_ROWSTATUS, false, 1, false);
		internal static readonly Elledor.DataAccess.Common.Column ItemPrintCol = new Elledor.DataAccess.Common.Column(SecurityItem.C_ITEMPRINT, "Boolean", "@" + SecurityItem.C_ITEMPRINT, false, 0, false);
		#endregion

		#region Dictionary
		/// <summary>
		/// One dictionary serves all instances: the static constructor fills it and each instance
		/// constructor assigns this same object to Columns.
		/// </summary>
		internal static readonly System.Collections.Generic.IDictionary<string, Elledor.DataAccess.Common.Column> ColumnsDict = new System.Collections.Generic.Dictionary<string, Elledor.DataAccess.Common.Column>();
		#endregion Dictionary

		#region CommandText properties
		private static readonly string _selectCommandText = "SELECT SecurityItemID, SecurityGroup, TypeCode, Description, ItemCreate, ItemRead, ItemUpdate, ItemDelete, RowID, RowCreated, RowVersion, RowStatus, ItemPrint FROM " + _tableName;
		/// <summary>
		/// SecurityItemID is left out, so insert sends twelve values; AddInsertParameters adds them
		/// in this same order.
		/// </summary>
		private static readonly string _insertCommandText = "INSERT INTO SecurityItem(SecurityGroup, TypeCode, Description, ItemCreate, ItemRead, ItemUpdate, ItemDelete, RowID, RowCreated, RowVersion, RowStatus, ItemPrint) VALUES (@SecurityGroup, @TypeCode, @Description, @ItemCreate, @ItemRead, @ItemUpdate, @ItemDelete, @RowID, @RowCreated, @RowVersion, @RowStatus, @ItemPrint)";
		/// <summary>
		/// Every non-key column is set, including RowID and RowCreated, and the key appears only in
		/// WHERE, which is why AddUpdateParameters adds SecurityItemIDCol last.
		/// </summary>
		private static readonly string _updateCommandText = "UPDATE SecurityItem SET SecurityGroup = @SecurityGroup, TypeCode = @TypeCode, Description = @Description, ItemCreate = @ItemCreate, ItemRead = @ItemRead, ItemUpdate = @ItemUpdate, ItemDelete = @ItemDelete, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus, ItemPrint = @ItemPrint WHERE SecurityItemID = @SecurityItemID";
		private static readonly string _deleteCommandText = "DELETE FROM SecurityItem WHERE SecurityItemID = @SecurityItemID";
		#endregion CommandText properties

		#region Constructor
		static SecurityItemTable()
		{
			// Keys are the same C_ names used for the DataColumns, so GetColumn and the DataTable
			// agree on naming.
			ColumnsDict[SecurityItem.C_SECURITYITEMID] = SecurityItemIDCol;
			ColumnsDict[SecurityItem.C_SECURITYGROUP] = SecurityGroupCol;
			ColumnsDict[SecurityItem.C_TYPECODE] = TypeCodeCol;
			ColumnsDict[SecurityItem.C_DESCRIPTION] = DescriptionCol;
			ColumnsDict[SecurityItem.C_ITEMCREATE] = ItemCreateCol;
			ColumnsDict[SecurityItem.C_ITEMREAD] = ItemReadCol;
			ColumnsDict[SecurityItem.C_ITEMUPDATE] = ItemUpdateCol;
			ColumnsDict[SecurityItem.C_ITEMDELETE] = ItemDeleteCol;
			ColumnsDict[SecurityItem.C_ROWID] = RowIDCol;
			ColumnsDict[SecurityItem.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[SecurityItem.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[SecurityItem.C_ROWSTATUS] = RowStatusCol;
			ColumnsDict[SecurityItem.C_ITEMPRINT] = ItemPrintCol;
		} // static
		#endregion Constructor

		#region Methods
		/// <summary>
		/// Gives null for a name not in ColumnsDict rather than throwing; a null name throws
		/// ArgumentNullException from the dictionary.
		/// </summary>
		public static Elledor.DataAccess.Common.Column GetColumn(string name)
		{
			Elledor.DataAccess.Common.Column col;
			ColumnsDict.TryGetValue(name, out col);
			return col;
		}

		///<summary>
		///Creates a new instance of this collection class.
		///</summary>
		public SecurityItemTable()
			: base(_model, _tableName)
		{
			// All instances share these static texts and the dictionary, so every instance issues
			// the same SQL.
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
			Columns = ColumnsDict;
			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;

			// Added in ColumnIndex order. The four Item flags and ItemPrint are typed bool, and
			// RowCreated and RowVersion use Utc mode so their values are held as UTC.
			_table.Columns.Add(new System.Data.DataColumn(SecurityItem.C_SECURITYITEMID, typeof(int)));
			_table.Columns.Add(new System.Data.DataColumn(SecurityItem.C_SECURITYGROUP, typeof(int)));
			_table.Columns.Add(new System.Data.DataColumn(SecurityItem.C_TYPECODE, typeof(int)));
			_table.Columns.Add(new System.Data.DataColumn(SecurityItem.C_DESCRIPTION, typeof(string)));
			_table.Columns.Add(new System.Data.DataColumn(SecurityItem.C_ITEMCREATE, typeof(bool)));
			_table.Columns.Add(new System.Data.DataColumn(SecurityItem.C_ITEMREAD, typeof(bool)));
			_table.Columns.Add(new System.Data.DataColumn(SecurityItem.C_ITEMUPDATE, typeof(bool)));
			_table.Columns.Add(new System.Data.DataColumn(SecurityItem.C_ITEMDELETE, typeof(bool)));
			_table.Columns.Add(new System.Data.DataColumn(SecurityItem.C_ROWID, typeof(System.Guid)));
			_table.Columns.Add(new System.Data.DataColumn(SecurityItem.C_ROWCREATED, typeof(System.DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
			_table.Columns.Add(new System.Data.DataColumn(SecurityItem.C_ROWVERSION, typeof(System.DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
			_table.Columns.Add(new System.Data.DataColumn(SecurityItem.C_ROWSTATUS, typeof(string)));
			_table.Columns.Add(new System.Data.DataColumn(SecurityItem.C_ITEMPRINT, typeof(bool)));
		} // ctor

		///<summary>Adds a new instance to this Table and returns a corresponding object.</summary>
		public SecurityItem NewRow()
		{
			// The row has the table's schema but is not in Rows until AddNewRow passes the wrapper
			// to Add.
			System.Data.DataRow row = _table.NewRow();
			SecurityItem obj = new SecurityItem(this, row);
			return obj;
		}

		///<summary>Convenience method to add a NewRow to this Table and return a corresponding object.</summary>
		public SecurityItem AddNewRow()
		{
			SecurityItem obj = NewRow();
			Add(obj);
			return obj;
		}

		/// <summary>
		/// A fresh SecurityItem is built on each read; an index outside Rows throws from the
		/// DataRowCollection.
		/// </summary>
		public SecurityItem this[int idx]
		{
			get
			{
				System.Data.DataRow row = DataTable.Rows[idx];
				SecurityItem obj = new SecurityItem(this, row);
				return obj;
			}
		} // this[]

		public SecurityItem SelectByPk(int SecurityItemID)
		{
			SecurityItem obj = null;
			// Looks only at rows already loaded, e.g. SecurityItemID = '5' after
			// FillBySecurityGroupID; the quoted literal is converted to the int column type, and
			// no match or more than one match yields null.
			System.Data.DataRow[] dataRows = DataTable.Select(string.Format("SecurityItemID = '{0}'", SecurityItemID));
			if (dataRows != null && dataRows.Length == 1)
				obj = new SecurityItem(this, dataRows[0]);
			return obj;
		}
		#endregion Methods

		#region ICommand methods
		/// <summary>
		/// Twelve parameters, one per insert placeholder and in the same order; the identity column
		/// is not among them.
		/// </summary>
		protected override void AddInsertParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			AddParameter(command, SecurityGroupCol);
			AddParameter(command, TypeCodeCol);
			AddParameter(command, DescriptionCol);
			AddParameter(command, ItemCreateCol);
			AddParameter(command, ItemReadCol);
			AddParameter(command, ItemUpdateCol);
			AddParameter(command, ItemDeleteCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			AddParameter(command, ItemPrintCol);
		} // AddInsertParameters

		/// <summary>
		/// The key parameter comes after the twelve SET columns, matching its place at the end of
		/// the update text.
		/// </summary>
		protected override void AddUpdateParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			AddParameter(command, SecurityGroupCol);
			AddParameter(command, TypeCodeCol);
			AddParameter(command, DescriptionCol);
			AddParameter(command, ItemCreateCol);
			AddParameter(command, ItemReadCol);
			AddParameter(command, ItemUpdateCol);
			AddParameter(command, ItemDeleteCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			AddParameter(command, ItemPrintCol);
			AddParameter(command, SecurityItemIDCol);
		} // AddUpdateParameters

		/// <summary>
		/// Only the key is needed, as the delete text filters on SecurityItemID alone.
		/// </summary>
		protected override void AddDeleteParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			AddParameter(command, SecurityItemIDCol);
		} // AddDeleteParameters
		#endregion ICommand

		#region Strongly-typed indexers
		/// <summary>
		/// Backs the Rows list; writes go to NotSupported, and each read wraps the current DataRow
		/// at that index.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : Elledor.DataAccess.Common.ReadOnlyTableWrapper<Elledor.DataAccess.Model.Incident.SecurityItem>
		{
			public TypedReadOnlyTableWrapper(Elledor.DataAccess.Common.Table table)
				: base(table)
			{ } // ctor

			public override Elledor.DataAccess.Model.Incident.SecurityItem this[int index]
			{
				get { return new Elledor.DataAccess.Model.Incident.SecurityItem(Table, Table.DataTable.Rows[index]); }
				set { NotSupported(); }
			} // this[]
		} // class TypedReadOnlyTableWrapper

		/// <summary>
		/// Each call returns a new view that reads Table.DataTable.Rows on every access instead of
		/// copying rows.
		/// </summary>
		public System.Collections.Generic.IList<Elledor.DataAccess.Model.Incident.SecurityItem> Rows
		{
			get
			{
				return new TypedReadOnlyTableWrapper(this);
			} // get
		} // Rows
		#endregion

		#region Convenience methods
		/// <summary>
		/// Like the other fill methods in this class, this one calls Clear first, so
		/// earlier select parameters and rows are reset here.
		/// </summary>
		public void FillByPk(int SecurityItemID)
		{
			Clear();
			// The Parameter is built from SecurityItemIDCol, so its name, type and @ placeholder
			// come from that descriptor.
			Elledor.DataAccess.Common.Parameter param = new Elledor.DataAccess.Common.Parameter(SecurityItemIDCol, SecurityItemID);
			AddSelectParameter(param);
			this.SelectWhereText = " WHERE " + param.Clause;
			Fill();
		} // FillByPk

		public void FillByPk(int[] PKs)
		{
			Clear();
			// The ids go straight into the WHERE text, so no select parameter is added; a null or
			// empty result from the helper ends the method after Clear and before Fill, so no
			// query runs.
			string recordsToFind = Elledor.DataAccess.Common.DataUtility.ArrayToSQLInString<int>(SecurityItem.C_SECURITYITEMID, PKs);
			if (string.IsNullOrEmpty(recordsToFind)) return;
			this.SelectWhereText = " WHERE " + recordsToFind;
			Fill();
		} // FillByPk

		/// <summary>
		/// Loads every item of one group; results are read through Rows or the indexer.
		/// </summary>
		public void FillBySecurityGroupID(int securityGroupID)
		{
			Clear();
			Elledor.DataAccess.Common.Parameter param = new Elledor.DataAccess.Common.Parameter(SecurityGroupCol, securityGroupID);
			AddSelectParameter(param);
			// ORDER BY rides in SelectWhereText after the clause, so the group's items come back
			// sorted by TypeCode.
			this.SelectWhereText = " WHERE " + param.Clause + " ORDER BY " + TypeCodeCol.Name;
			Fill();
		} // FillBySecurityGroupID

		public void FillBySecurityGroupID(int[] securityGroupIDs)
		{
			Clear();
			string recordsToFind = Elledor.DataAccess.Common.DataUtility.ArrayToSQLInString<int>(SecurityItem.C_SECURITYGROUP, securityGroupIDs);
			if (string.IsNullOrEmpty(recordsToFind)) return;
			// Sorting by SecurityGroup and then TypeCode keeps each group's items together: ids
			// {3, 1} give group 1's items by type code, then group 3's.
			this.SelectWhereText = " WHERE " + recordsToFind + " ORDER BY " + SecurityItem.C_SECURITYGROUP + ", " + TypeCodeCol.Name;
			Fill();
		} // FillBySecurityGroupID

		/// <summary>
		/// This does the same lookup as FillByPk(int) and also clears the table first.
		/// </summary>
		public void FillBySecurityItemID(int securityItemID)
		{
			Clear();
			Elledor.DataAccess.Common.Parameter param = new Elledor.DataAccess.Common.Parameter(SecurityItemIDCol, securityItemID);
			AddSelectParameter(param);
			this.SelectWhereText = " WHERE " + param.Clause;
			Fill();
		} // FillBySecurityItemID
		#endregion Convenience methods
	} // class SecurityItemTable
} // namespace
