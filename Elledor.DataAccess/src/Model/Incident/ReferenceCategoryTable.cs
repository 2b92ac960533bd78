using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	/// <summary>
	/// Strongly-typed collection of <see cref="ReferenceCategory"/> objects.
	/// </summary>
	public class ReferenceCategoryTable : Elledor.DataAccess.Common.Table
	{
		#region Static Configuration Members
		private static readonly string _model = "Incident";
		private static readonly string _tableName = "ReferenceCategory";
		/// <summary>
		/// No identity column, so the key is sent on insert.
		/// </summary>
		private static readonly string _identityColumn = "";
		private static readonly string[] _primaryKeyColumns = { ReferenceCategory.C_REFERENCECATEGORYID };

		/// <summary>
		/// The key is included in the insert parameters.
		/// </summary>
		internal static readonly Column ReferenceCategoryIDCol = new Column(ReferenceCategory.C_REFERENCECATEGORYID, "Int32", "@" + ReferenceCategory.C_REFERENCECATEGORYID, false, 0, true);
		internal static readonly Column DescriptionCol = new Column(ReferenceCategory.C_DESCRIPTION, "String", "@" + ReferenceCategory.C_DESCRIPTION, true, 50, true);
		internal static readonly Column LengthCol = new Column(ReferenceCategory.C_LENGTH, "Int16", "@" + ReferenceCategory.C_LENGTH, true, 0, true);
		internal static readonly Column DataTypeCodeCol = new Column(ReferenceCategory.C_DATATYPECODE, "String", "@" + ReferenceCategory.C_DATATYPECODE, true, 15, true);
		internal static readonly Column RowIDCol = new Column(ReferenceCategory.C_ROWID, "Guid", "@" + ReferenceCategory.C_ROWID, false, 0, true);
		internal static readonly Column RowCreatedCol = new Column(ReferenceCategory.C_ROWCREATED, "DateTime", "@" + ReferenceCategory.C_ROWCREATED, false, 0, false);
		internal static readonly Column RowVersionCol = new Column(ReferenceCategory.C_ROWVERSION, "DateTime", "@" + ReferenceCategory.C_ROWVERSION, false, 0, false);
		internal static readonly Column RowStatusCol = new Column(ReferenceCategory.C_ROWSTATUS, "String", "@" + ReferenceCategory.C_ROWSTATUS, false, 1, false);

		internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();
		#endregion

		/// <summary>
		/// Takes the key from the enum value and returns the first loaded row, or null if none is
		/// found.
		/// </summary>
		public ReferenceCategory FillByReferenceCategory(Enum_ReferenceCategory referenceCategory)
		{
			// Clear runs instead of Recycle, so earlier select parameters may remain.
			Clear();

			Parameter referenceCategoryParameter = new Parameter(ReferenceCategory.C_REFERENCECATEGORYID, Parameter.DataType.Int32, (int)referenceCategory, "@ReferenceCategoryID");
			AddSelectParameter(referenceCategoryParameter);

			SelectWhereText = String.Format(" WHERE {0}", referenceCategoryParameter.Clause);
			Fill();

			// this[0] is the first row after the fill.
			return this.DataTable.Rows.Count > 0 ? this[0] : null;
		}

		#region Static LoadColumns/LoadSQLCommands()

		static ReferenceCategoryTable()
		{
			ColumnsDict[ReferenceCategory.C_REFERENCECATEGORYID] = ReferenceCategoryIDCol;
			ColumnsDict[ReferenceCategory.C_DESCRIPTION] = DescriptionCol;
			ColumnsDict[ReferenceCategory.C_LENGTH] = LengthCol;
			ColumnsDict[ReferenceCategory.C_DATATYPECODE] = DataTypeCodeCol;
			ColumnsDict[ReferenceCategory.C_ROWID] = RowIDCol;
			ColumnsDict[ReferenceCategory.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[ReferenceCategory.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[ReferenceCategory.C_ROWSTATUS] = RowStatusCol;
		}

		private static readonly string _selectCommandText = "SELECT ReferenceCategoryID, Description, Length, DataTypeCode, RowID, RowCreated, RowVersion, RowStatus FROM ReferenceCategory";

		/// <summary>
		/// The key is written by the caller since the table has no identity column.
		/// </summary>
		private static readonly string _insertCommandText = "INSERT INTO ReferenceCategory(ReferenceCategoryID, Description, Length, DataTypeCode, RowID, RowCreated, RowVersion, RowStatus) VALUES (@ReferenceCategoryID, @Description, @Length, @DataTypeCode, @RowID, @RowCreated, @RowVersion, @RowStatus)";

		/// <summary>
		/// The key appears only in the WHERE clause.
		/// </summary>
		private static readonly string _updateCommandText = "UPDATE ReferenceCategory SET Description = @Description, Length = @Length, DataTypeCode = @DataTypeCode, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE ReferenceCategoryID = @ReferenceCategoryID";

		private static readonly string _deleteCommandText = "DELETE FROM ReferenceCategory WHERE ReferenceCategoryID = @ReferenceCategoryID";

		/// <summary>
		/// Gets the column.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns></returns>
		public static Column GetColumn(string name)
		{
			Column retCol;
			ColumnsDict.TryGetValue(name, out retCol);
			return retCol;
		}
		#endregion

		#region Constructor(s)
		/// <summary>
		/// Initializes a new instance of the <see cref="ReferenceCategoryTable"/> class.
		/// </summary>
		public ReferenceCategoryTable() : base(_model, _tableName)
		{
			this.IdentityColumn = _identityColumn;
			this.PrimaryKeyColumns = _primaryKeyColumns;
			this.Columns = ColumnsDict;

			this.SelectCommandText = _selectCommandText;
			this.InsertCommandText = _insertCommandText;
			this.UpdateCommandText = _updateCommandText;
			this.DeleteCommandText = _deleteCommandText;

			_table.Columns.Add(new System.Data.DataColumn("ReferenceCategoryID", typeof(System.Int32)));
			_table.Columns.Add(new System.Data.DataColumn("Description", typeof(System.String)));
			_table.Columns.Add(new System.Data.DataColumn("Length", typeof(System.Int16)));
			_table.Columns.Add(new System.Data.DataColumn("DataTypeCode", typeof(System.String)));
			_table.Columns.Add(new System.Data.DataColumn("RowID", typeof(System.Guid)));
			_table.Columns.Add(new System.Data.DataColumn("RowCreated", typeof(System.DateTime)){ DateTimeMode = System.Data.DataSetDateTime.Utc });
			_table.Columns.Add(new System.Data.DataColumn("RowVersion", typeof(System.DateTime)){ DateTimeMode = System.Data.DataSetDateTime.Utc });
			_table.Columns.Add(new System.Data.DataColumn("RowStatus", typeof(System.String)));
		}
		#endregion

		#region NewRow, AddNewRow, indexer

		/// <summary>
		/// Returns a new <see cref="ReferenceCategory" /> object.
		/// </summary>
		/// <returns>A new <see cref="ReferenceCategory" /> object.</returns>
		public ReferenceCategory NewRow()
		{
			System.Data.DataRow dataRow = this._table.NewRow();
			return new ReferenceCategory(this, dataRow);
		}

		public ReferenceCategory AddNewRow()
		{
			ReferenceCategory newRow = this.NewRow();
			this.Add(newRow);
			return newRow;
		}

		/// <summary>
		/// Gets the <see cref="ReferenceCategory"/> at the specified index.
		/// </summary>
		public ReferenceCategory this[int idx]
		{
			get
			{
				System.Data.DataRow dataRow = this.DataTable.Rows[idx];
				ReferenceCategory row = new ReferenceCategory(this, dataRow);

				return row;
			}
		}

		#endregion

		#region SelectByPk

		/// <summary>
		/// Selects a single row by primary key(s).
		/// </summary>
		/// <param name="ReferenceCategoryID">The <see cref="ReferenceCategoryTable.ReferenceCategoryIDCol"/> argument.</param>
		/// <returns>A <see cref="ReferenceCategory" /> object.</returns>
		public ReferenceCategory SelectByPk(int ReferenceCategoryID)
		{
			ReferenceCategory retRow = null;

			// Returns null unless exactly one loaded row matches.
			System.Data.DataRow[] rows = this.DataTable.Select(string.Format("ReferenceCategoryID = '{0}'", ReferenceCategoryID));
			if (rows != null && rows.Length == 1) retRow = new ReferenceCategory(this, rows[0]);

			return retRow;
		}
		#endregion

		#region AddInsertParameters, AddUpdateParameters, AddDeleteParameters

		/// <summary>
		/// Associates the database table parameters with the table members, based on the data provider.
		/// </summary>
		/// <param name="command">The command.</param>
		/// <param name="conn">The conn.</param>
		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			// Order follows the insert text, with the key first.
			this.AddParameter(command, ReferenceCategoryIDCol);
			this.AddParameter(command, DescriptionCol);
			this.AddParameter(command, LengthCol);
			this.AddParameter(command, DataTypeCodeCol);
			this.AddParameter(command, RowIDCol);
			this.AddParameter(command, RowCreatedCol);
			this.AddParameter(command, RowVersionCol);
			this.AddParameter(command, RowStatusCol);
		}

		/// <summary>
		/// Associates the database table parameters with the table members, based on the data provider.
		/// </summary>
		/// <param name="command">The command.</param>
		/// <param name="conn">The conn.</param>
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			this.AddParameter(command, DescriptionCol);
			this.AddParameter(command, LengthCol);
			this.AddParameter(command, DataTypeCodeCol);
			this.AddParameter(command, RowIDCol);
			this.AddParameter(command, RowCreatedCol);
			this.AddParameter(command, RowVersionCol);
			this.AddParameter(command, RowStatusCol);
			// The key goes last, matching the WHERE position in the update text.
			this.AddParameter(command, ReferenceCategoryIDCol);
		}

		/// <summary>
		/// Associates the database table parameters with the table members, based on the data provider.
		/// </summary>
		/// <param name="command">The command.</param>
		/// <param name="conn">The conn.</param>
		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			this.AddParameter(command, ReferenceCategoryIDCol);
		}
		#endregion

		#region Rows

		/// <summary>
		/// Gets the Read-Only Typed <see cref="ReferenceCategoryTable"/> Rows.
		/// </summary>
		/// <value>The typed rows list.</value>
		/// <remarks>You can change the table data if the source columns are not read-only.</remarks>
		public IList<ReferenceCategory> Rows
		{
			get { return new TypedReadOnlyTableWrapper(this); }
		}

		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<ReferenceCategory>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table) { }

			public override ReferenceCategory this[int index]
			{
				get { return new ReferenceCategory(this.Table, Table.DataTable.Rows[index]); }
				set { ReadOnlyTableWrapper<ReferenceCategory>.NotSupported(); }
			}
		}
		#endregion

		#region Generated FillBy Methods

		/// <summary>
		/// Adds to the existing select parameters without clearing them first.
		/// </summary>
		public void FillByPk(int ReferenceCategoryID)
		{
			Parameter ReferenceCategoryIDParameter = new Parameter(ReferenceCategoryIDCol, ReferenceCategoryID);
			AddSelectParameter(ReferenceCategoryIDParameter);

			SelectWhereText = " WHERE " + ReferenceCategoryIDParameter.Clause;
			Fill();
		}

		#endregion

		/// <summary>
		/// The table declares no foreign, parent or child relations.
		/// </summary>
		public override Relation[] ForeignRelations {
			get { return new Relation[0]; }
		}

		public override Relation ParentRelation {
			get { return null; }
		}

		public override Relation[] ChildRelations {
			get { return new Relation[0]; }
		}

		public void FillByLk(Guid RowID)
		{
			// Only the select parameters are cleared; the WHERE text is replaced below.
			this.ClearSelectParameters();

			Parameter RowIDParameter = new Parameter(RowIDCol, RowID);
			AddSelectParameter(RowIDParameter);

			this.SelectWhereText = " WHERE " + RowIDParameter.Clause;
			this.Fill();
		}

		public override void FillByLk(DataRow inRow)
		{
			// A row with no RowID leaves the table as it was.
			if (inRow[ReferenceCategory.C_ROWID] == Convert.DBNull)
				return;
			FillByLk((Guid)inRow[ReferenceCategory.C_ROWID]);
		}

		public override DataRow SelectByLk(DataRow inRow)
		{
			DataRow rowObj = null;
			// Matches loaded rows by RowID written as text; null comes back unless exactly one row
			// matches.
			DataRow[] rows = this.DataTable.Select(string.Format("RowID = '{0}'", inRow[ReferenceCategory.C_ROWID]));
			if (rows != null && rows.Length == 1) 
				rowObj = rows[0];

			return rowObj;
		}

		#region Static Information Schema

		/// <summary>
		/// The column ordinals of the table.
		/// </summary>
		public enum ColumnIndex
		{
			/// <summary>
			/// The Reference Category Id table column. [PRIMARY KEY]
			/// </summary>
			ReferenceCategoryID = 0,
			/// <summary>
			/// The Description table column.
			/// </summary>
			Description = 1,
			/// <summary>
			/// The Length table column.
			/// </summary>
			Length = 2,
			/// <summary>
			/// The Data Type Code table column.
			/// </summary>
			DataTypeCode = 3,
			/// <summary>
			/// The Row ID table column. [UNIQUE][ROWGUIDCOL]
			/// </summary>
			RowID = 4,
			/// <summary>
			/// The Row Created table column.
			/// </summary>
			RowCreated = 5,
			/// <summary>
			/// The Row Version table column.
			/// </summary>
			RowVersion = 6,
			/// <summary>
			/// The Row Status table column.
			/// </summary>
			RowStatus = 7,
		}
		#endregion
	}
}
