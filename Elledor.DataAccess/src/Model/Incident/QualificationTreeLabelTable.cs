using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	/// <summary>
	/// Strongly-typed collection of <see cref="QualificationTreeLabel"/> objects.
	/// </summary>
	public class QualificationTreeLabelTable : Elledor.DataAccess.Common.Table
	{
		#region Static Configuration Members
		private static readonly string _model = "Incident";
		private static readonly string _tableName = "QualificationTreeLabel";
		/// <summary>
		/// The identity column is left out of the insert command and its parameters because the
		/// database assigns it.
		/// </summary>
		private static readonly string _identityColumn = QualificationTreeLabel.C_QUALIFICATIONTREELABELID;
		private static readonly string[] _primaryKeyColumns = { QualificationTreeLabel.C_QUALIFICATIONTREELABELID };

		internal static readonly Column QualificationTreeLabelIDCol = new Column(QualificationTreeLabel.C_QUALIFICATIONTREELABELID, "Int32", "@" + QualificationTreeLabel.C_QUALIFICATIONTREELABELID, false, 0, false);
		internal static readonly Column TypeCodeCol = new Column(QualificationTreeLabel.C_TYPECODE, "Int32", "@" + QualificationTreeLabel.C_TYPECODE, false, 0, false);
		/// <summary>
		/// The length of 50 is read by the row's Description setter, so it must match the database
		/// column width.
		/// </summary>
		internal static readonly Column DescriptionCol = new Column(QualificationTreeLabel.C_DESCRIPTION, "String", "@" + QualificationTreeLabel.C_DESCRIPTION, true, 50, false);
		internal static readonly Column RowIDCol = new Column(QualificationTreeLabel.C_ROWID, "Guid", "@" + QualificationTreeLabel.C_ROWID, true, 0, false);
		internal static readonly Column RowCreatedCol = new Column(QualificationTreeLabel.C_ROWCREATED, "DateTime", "@" + QualificationTreeLabel.C_ROWCREATED, true, 0, false);
		internal static readonly Column RowVersionCol = new Column(QualificationTreeLabel.C_ROWVERSION, "DateTime", "@" + QualificationTreeLabel.C_ROWVERSION, true, 0, false);
		internal static readonly Column RowStatusCol = new Column(QualificationTreeLabel.C_ROWSTATUS, "String", "@" + QualificationTreeLabel.C_ROWSTATUS, false, 1, false);
		internal static readonly Column LockedCol = new Column(QualificationTreeLabel.C_LOCKED, "Boolean", "@" + QualificationTreeLabel.C_LOCKED, false, 0, false);
		internal static readonly Column AccountIDCol = new Column(QualificationTreeLabel.C_ACCOUNTID, "Int32", "@" + QualificationTreeLabel.C_ACCOUNTID, true, 0, false);

		/// <summary>
		/// Shared by all instances and filled once by the static constructor.
		/// </summary>
		internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

		#endregion

		#region FillByPk

		/// <summary>
		/// Gets the <see cref="QualificationTreeLabel" /> items from the database based on the primary key(s), and inserts into the table.
		/// </summary>
		/// <param name="QualificationTreeLabelIDs">The <see cref="QualificationTreeLabelTable.QualificationTreeLabelIDCol"/> passed to the SPROC.</param>
		public void FillByPk(int[] QualificationTreeLabelIDs)
		{
			// Recycle runs first so no filter or parameter from an earlier fill carries over.
			this.Recycle();

			// With an empty array no WHERE text is set and Fill runs with no filter.
			if (QualificationTreeLabelIDs.Length > 0)
			{
				// The IDs go into an IN clause built as text rather than as parameters.
				string sqlInString = DataUtility.ArrayToSQLInString<int>(QualificationTreeLabel.C_QUALIFICATIONTREELABELID, QualificationTreeLabelIDs);
				if (!String.IsNullOrEmpty(sqlInString))
					this.SelectWhereText = string.Format(" WHERE {0}", sqlInString);
			}
			// If the IN text comes back empty, this Fill also runs with no filter.
			this.Fill();
		}

		/// <summary>
		/// Recycles first, so no earlier select parameters stay on the table.
		/// </summary>
		public void FillByPk(int QualificationTreeLabelID)
		{
			this.Recycle();

			Parameter QualificationTreeLabelIDParameter = new Parameter(QualificationTreeLabelIDCol, QualificationTreeLabelID);
			AddSelectParameter(QualificationTreeLabelIDParameter);

			// Replaces any earlier WHERE text with one on the key parameter.
			SelectWhereText = " WHERE " + QualificationTreeLabelIDParameter.Clause;
			Fill();
		}

		#endregion

		#region FillByLk

		// The Composite Columns in the LookupColumnGroup
		//     AccountID
		//     Description:ARRAY

		public void FillByLk(string[] descriptions, int accountID)
		{
			// Recycle clears the earlier WHERE text so the check below starts from an empty
			// filter.
			this.Recycle();

			// Add the 'Static' Parameter/Clause
			Parameter staticParameter = new Parameter(AccountIDCol, accountID);
			// The account filter is always applied, whether or not descriptions are given.
			this.AddSelectParameter(staticParameter);

			// With an empty descriptions array only the account filter is used, e.g. " WHERE" plus
			// the AccountID clause.
			if (descriptions.Length > 0)
			{
				string sqlInString = DataUtility.ArrayToSQLInString<string>(QualificationTreeLabel.C_DESCRIPTION, descriptions);
				if (!String.IsNullOrEmpty(sqlInString))
					this.SelectWhereText = string.Format(" WHERE {0}", sqlInString);
			}

			// SelectWhereText may not hold a clause yet, so check for an existing one.
			if (String.IsNullOrEmpty(this.SelectWhereText)) this.SelectWhereText = " WHERE";
			else this.SelectWhereText += " and";
			// Whichever branch ran, the account clause ends the text, e.g. " WHERE Description IN
			// (...) and" plus the AccountID clause.
			this.SelectWhereText += string.Format(" {0}", staticParameter.Clause);

			this.Fill();
		}

		/// <summary>
		/// With a null or empty description the table is cleared and no query runs, so it ends up
		/// empty.
		/// </summary>
		public void FillByDescription(string description, int accountID)
		{
			Clear();

			if (!String.IsNullOrEmpty(description))
			{
				Parameter descriptionParameter = new Parameter(DescriptionCol, description);
				this.AddSelectParameter(descriptionParameter);

				Parameter accountIDParameter = new Parameter(AccountIDCol, accountID);
				this.AddSelectParameter(accountIDParameter);

				// Both values go in as parameters; the two clauses are joined with and.
				this.SelectWhereText = String.Format(" WHERE {0} and {1}", descriptionParameter.Clause, accountIDParameter.Clause);
				Fill();
			}
		}

		public void FillByAccountID(int accountID)
		{
			// Recycle first so parameters from earlier fills are not added again.
			Recycle();

			Parameter accountIDParameter = new Parameter(AccountIDCol, accountID);
			this.AddSelectParameter(accountIDParameter);

			this.SelectWhereText = String.Format(" WHERE {0}", accountIDParameter.Clause);
			// Rows come back ordered by description text.
			SelectWhereText += " Order By " + QualificationTreeLabel.C_DESCRIPTION;
			Fill();
		}

		/// <summary>
		/// Searches only rows already loaded; the database is not queried.
		/// </summary>
		public QualificationTreeLabel SelectByDescription(string description)
		{

			List<QualificationTreeLabel> rows = this.SelectRows<QualificationTreeLabel>(new Parameter[] {new Parameter(DescriptionCol, description)});
			// If more than one row matches, only the first is returned; with none, null.
			if (rows != null && rows.Count > 0)
			{
				return rows[0];
			}

			return null;
		}

		#endregion

		#region Static LoadColumns/LoadSQLCommands()

		/// <summary>
		/// Runs once before the first use of the type, after the static Column fields above it are
		/// set.
		/// </summary>
		static QualificationTreeLabelTable()
		{
			ColumnsDict[QualificationTreeLabel.C_QUALIFICATIONTREELABELID] = QualificationTreeLabelIDCol;
			ColumnsDict[QualificationTreeLabel.C_TYPECODE] = TypeCodeCol;
			ColumnsDict[QualificationTreeLabel.C_DESCRIPTION] = DescriptionCol;
			ColumnsDict[QualificationTreeLabel.C_ROWID] = RowIDCol;
			ColumnsDict[QualificationTreeLabel.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[QualificationTreeLabel.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[QualificationTreeLabel.C_ROWSTATUS] = RowStatusCol;
			ColumnsDict[QualificationTreeLabel.C_LOCKED] = LockedCol;
			ColumnsDict[QualificationTreeLabel.C_ACCOUNTID] = AccountIDCol;
		}

		private static readonly string _selectCommandText = "SELECT QualificationTreeLabelID, TypeCode, Description, RowID, RowCreated, RowVersion, RowStatus, Locked, AccountID FROM QualificationTreeLabel";

		/// <summary>
		/// QualificationTreeLabelID is left out because the database assigns it.
		/// </summary>
		private static readonly string _insertCommandText = "INSERT INTO QualificationTreeLabel(TypeCode, Description, RowID, RowCreated, RowVersion, RowStatus, Locked, AccountID) VALUES (@TypeCode, @Description, @RowID, @RowCreated, @RowVersion, @RowStatus, @Locked, @AccountID)";

		/// <summary>
		/// The key appears only in the WHERE clause, so an update never changes it.
		/// </summary>
		private static readonly string _updateCommandText = "UPDATE QualificationTreeLabel SET TypeCode = @TypeCode, Description = @Description, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus, Locked = @Locked, AccountID = @AccountID WHERE QualificationTreeLabelID = @QualificationTreeLabelID";

		private static readonly string _deleteCommandText = "DELETE FROM QualificationTreeLabel WHERE QualificationTreeLabelID = @QualificationTreeLabelID";

		/// <summary>
		/// Gets the column.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns></returns>
		public static Column GetColumn(string name)
		{
			// An unknown name gives null instead of an exception.
			Column retCol;
			ColumnsDict.TryGetValue(name, out retCol);
			return retCol;
		}
		#endregion

		#region Constructor(s)
		/// <summary>
		/// Initializes a new instance of the <see cref="QualificationTreeLabelTable"/> class.
		/// </summary>
		public QualificationTreeLabelTable() : base(_model, _tableName)
		{
			// The columns, commands and key lists are shared static values; each instance refers
			// to the same ones.
			this.IdentityColumn = _identityColumn;
			this.PrimaryKeyColumns = _primaryKeyColumns;
			this.Columns = ColumnsDict;

			this.SelectCommandText = _selectCommandText;
			this.InsertCommandText = _insertCommandText;
			this.UpdateCommandText = _updateCommandText;
			this.DeleteCommandText = _deleteCommandText;

			// Added in ColumnIndex order, so the enumeration values match these ordinals.
			_table.Columns.Add(new System.Data.DataColumn("QualificationTreeLabelID", typeof(System.Int32)));
			_table.Columns.Add(new System.Data.DataColumn("TypeCode", typeof(System.Int32)));
			_table.Columns.Add(new System.Data.DataColumn("Description", typeof(System.String)));
			_table.Columns.Add(new System.Data.DataColumn("RowID", typeof(System.Guid)));
			// Utc mode makes the DataTable treat these times as UTC.
			_table.Columns.Add(new System.Data.DataColumn("RowCreated", typeof(System.DateTime)){ DateTimeMode = System.Data.DataSetDateTime.Utc });
			_table.Columns.Add(new System.Data.DataColumn("RowVersion", typeof(System.DateTime)){ DateTimeMode = System.Data.DataSetDateTime.Utc });
			_table.Columns.Add(new System.Data.DataColumn("RowStatus", typeof(System.String)));
			_table.Columns.Add(new System.Data.DataColumn("Locked", typeof(System.Boolean)));
			_table.Columns.Add(new System.Data.DataColumn("AccountID", typeof(System.Int32)));
		}
		#endregion

		#region NewRow, AddNewRow, indexer

		/// <summary>
		/// Returns a new <see cref="QualificationTreeLabel" /> object.
		/// </summary>
		/// <returns>A new <see cref="QualificationTreeLabel" /> object.</returns>
		public QualificationTreeLabel NewRow()
		{
			// The new DataRow is not in the table yet; the row constructor still sets Locked to
			// false.
			System.Data.DataRow dataRow = this._table.NewRow();
			return new QualificationTreeLabel(this, dataRow);
		}

		public QualificationTreeLabel AddNewRow()
		{
			QualificationTreeLabel newRow = this.NewRow();
			// Add places the row in the table, which NewRow alone does not.
			this.Add(newRow);
			return newRow;
		}

		/// <summary>
		/// Gets the <see cref="QualificationTreeLabel"/> at the specified index.
		/// </summary>
		public QualificationTreeLabel this[int idx]
		{
			get
			{
				System.Data.DataRow dataRow = this.DataTable.Rows[idx];
				QualificationTreeLabel row = new QualificationTreeLabel(this, dataRow);

				return row;
			}
		}

		#endregion

		#region SelectByPk

		/// <summary>
		/// Selects a single row by primary key(s).
		/// </summary>
		/// <param name="QualificationTreeLabelID">The <see cref="QualificationTreeLabelTable.QualificationTreeLabelIDCol"/> argument.</param>
		/// <returns>A <see cref="QualificationTreeLabel" /> object.</returns>
		public QualificationTreeLabel SelectByPk(int QualificationTreeLabelID)
		{
			QualificationTreeLabel retRow = null;

			// Filters rows already loaded; the number is quoted and the column's type converts it.
			System.Data.DataRow[] rows = this.DataTable.Select(string.Format("QualificationTreeLabelID = '{0}'", QualificationTreeLabelID));
			// Returns null unless exactly one row matches, so a duplicate also gives null.
			if (rows != null && rows.Length == 1) retRow = new QualificationTreeLabel(this, rows[0]);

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
			// Parameter order follows the insert command text; there is no identity parameter.
			this.AddParameter(command, TypeCodeCol);
			this.AddParameter(command, DescriptionCol);
			this.AddParameter(command, RowIDCol);
			this.AddParameter(command, RowCreatedCol);
			this.AddParameter(command, RowVersionCol);
			this.AddParameter(command, RowStatusCol);
			this.AddParameter(command, LockedCol);
			this.AddParameter(command, AccountIDCol);
		}

		/// <summary>
		/// Associates the database table parameters with the table members, based on the data provider.
		/// </summary>
		/// <param name="command">The command.</param>
		/// <param name="conn">The conn.</param>
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			this.AddParameter(command, TypeCodeCol);
			this.AddParameter(command, DescriptionCol);
			this.AddParameter(command, RowIDCol);
			this.AddParameter(command, RowCreatedCol);
			this.AddParameter(command, RowVersionCol);
			this.AddParameter(command, RowStatusCol);
			this.AddParameter(command, LockedCol);
			this.AddParameter(command, AccountIDCol);
			// The key goes last, after the SET values, as in the update command.
			this.AddParameter(command, QualificationTreeLabelIDCol);
		}

		/// <summary>
		/// Associates the database table parameters with the table members, based on the data provider.
		/// </summary>
		/// <param name="command">The command.</param>
		/// <param name="conn">The conn.</param>
		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			this.AddParameter(command, QualificationTreeLabelIDCol);
		}
		#endregion

		#region Rows

		/// <summary>
		/// Gets the Read-Only Typed <see cref="QualificationTreeLabelTable"/> Rows.
		/// </summary>
		/// <value>The typed rows list.</value>
		/// <remarks>You can change the table data if the source columns are not read-only.</remarks>
		public IList<QualificationTreeLabel> Rows
		{
			// Builds a new wrapper on each call; its setter is not supported.
			get { return new TypedReadOnlyTableWrapper(this); }
		}

		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<QualificationTreeLabel>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table) { }

			public override QualificationTreeLabel this[int index]
			{
				// Each read wraps the DataRow in a new row object.
				get { return new QualificationTreeLabel(this.Table, Table.DataTable.Rows[index]); }
				set { ReadOnlyTableWrapper<QualificationTreeLabel>.NotSupported(); }
			}
		}
		#endregion

		#region Static Information Schema

		/// <summary>
		/// The column ordinals of the table.
		/// </summary>
		public enum ColumnIndex
		{
			/// <summary>
			/// The Qualification Tree Label Id table column. [IDENTITY]
			/// </summary>
			QualificationTreeLabelID = 0,
			/// <summary>
			/// The Type Code table column.
			/// </summary>
			TypeCode = 1,
			/// <summary>
			/// The Description table column.
			/// </summary>
			Description = 2,
			/// <summary>
			/// The Row ID table column. [ROWGUIDCOL]
			/// </summary>
			RowID = 3,
			/// <summary>
			/// The Row Created table column.
			/// </summary>
			RowCreated = 4,
			/// <summary>
			/// The Row Version table column.
			/// </summary>
			RowVersion = 5,
			/// <summary>
			/// The Row Status table column.
			/// </summary>
			RowStatus = 6,
			/// <summary>
			/// The Locked table column.
			/// </summary>
			Locked = 7,
			/// <summary>
			/// The Account ID table column.
			/// </summary>
			AccountID = 8,
		}
		#endregion
	}
}
