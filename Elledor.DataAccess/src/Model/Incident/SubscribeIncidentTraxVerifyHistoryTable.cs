/*
 * Wraps an in-memory table of SubscribeIncidentTraxVerifyHistory rows together with the SQL that
 * loads and saves it. A static constructor runs once and builds the shared Column descriptors, the
 * name-to-column dictionary and the four command texts. Each instance copies these into the base
 * Table and adds eight matching DataColumns. Rows come back as typed wrappers that are built fresh
 * over the underlying DataRow on every access, so the wrappers hold no state of their own.
 * FillByPk and FillByLk reset the select parameters and the WHERE text before calling Fill, while
 * SelectByPk and SelectByLk search only rows already loaded, through DataTable.Select.
 */
using System;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	public class SubscribeIncidentTraxVerifyHistoryTable : Table
	{
		#region Public static methods

		/// <summary>
		/// Looks a column up by its exact, case-sensitive name in the shared dictionary. An unknown
		/// name yields the default Column instead of throwing, so callers must check the result.
		/// </summary>
		public static Column GetColumn(string name)
		{
			Column col;
			ColumnsDict.TryGetValue(name, out col);
			return col;
		}
		#endregion
		#region Runtime methods

		/// <summary>
		/// The static constructor has run before this point, so the static fields copied into the
		/// base are already set. The DataColumns below must stay in ColumnIndex order, because that
		/// enum gives their ordinals 0 to 7.
		/// </summary>
		public SubscribeIncidentTraxVerifyHistoryTable()
			: base(_model, _tableName)
		{
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
			Columns = ColumnsDict;

			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;

			_table.Columns.Add(new System.Data.DataColumn(SubscribeIncidentTraxVerifyHistory.C_SUBSCRIBEINCIDENTTRAXVERIFYHISTORYID, typeof(int)));
			_table.Columns.Add(new System.Data.DataColumn(SubscribeIncidentTraxVerifyHistory.C_SUBSCRIBETRAXID, typeof(int)));
			_table.Columns.Add(new System.Data.DataColumn(SubscribeIncidentTraxVerifyHistory.C_INCIDENTTRAXVERIFYHISTORYID, typeof(int)));
			// The three DateTime columns use UTC mode, so the DataTable treats their values as UTC
			// rather than local or unspecified times.
			_table.Columns.Add(new System.Data.DataColumn(SubscribeIncidentTraxVerifyHistory.C_SYNCDATE, typeof(DateTime)) {DateTimeMode = System.Data.DataSetDateTime.Utc});
			_table.Columns.Add(new System.Data.DataColumn(SubscribeIncidentTraxVerifyHistory.C_ROWID, typeof(Guid)));
			_table.Columns.Add(new System.Data.DataColumn(SubscribeIncidentTraxVerifyHistory.C_ROWCREATED, typeof(DateTime)) {DateTimeMode = System.Data.DataSetDateTime.Utc});
			_table.Columns.Add(new System.Data.DataColumn(SubscribeIncidentTraxVerifyHistory.C_ROWVERSION, typeof(DateTime)) {DateTimeMode = System.Data.DataSetDateTime.Utc});
			_table.Columns.Add(new System.Data.DataColumn(SubscribeIncidentTraxVerifyHistory.C_ROWSTATUS, typeof(string)));
		}

		public SubscribeIncidentTraxVerifyHistory NewRow()
		{
			// DataTable.NewRow gives a row with this schema but does not put it in the table's
			// Rows. Use AddNewRow, or pass the result to Add, for the row to be kept.
			var dataRow = _table.NewRow();
			return new SubscribeIncidentTraxVerifyHistory(this, dataRow);
		}

		public SubscribeIncidentTraxVerifyHistory AddNewRow()
		{
			var tableRow = NewRow();
			Add(tableRow);
			return tableRow;
		}

		public SubscribeIncidentTraxVerifyHistory this[int idx]
		{
			get
			{
				// Each access builds a new wrapper over the DataRow at idx. An idx outside the row
				// range throws from the Rows collection.
				var dataRow = DataTable.Rows[idx];
				var tableRow = new SubscribeIncidentTraxVerifyHistory(this, dataRow);
				return tableRow;
			}
		}

		/// <summary> Returns filled Row or null </summary>
		public SubscribeIncidentTraxVerifyHistory SelectByPk(int SubscribeIncidentTraxVerifyHistoryID)
		{
			SubscribeIncidentTraxVerifyHistory tableRow = null;
			// Searches only rows already loaded, not the database. For an id of 42 the filter is
			// SubscribeIncidentTraxVerifyHistoryID = '42'. The result is non-null only when
			// exactly one row matches; zero or several matches both give null.
			var rows = DataTable.Select(string.Format("SubscribeIncidentTraxVerifyHistoryID = '{0}'", SubscribeIncidentTraxVerifyHistoryID));
			if(rows != null && rows.Length == 1) tableRow = new SubscribeIncidentTraxVerifyHistory(this, rows[0]);
			return tableRow;
		}
		#endregion
		#region Protected methods

		/// <summary>
		/// The identity key is left out of both the INSERT text and these parameters. Parameters
		/// are added in the same order as the placeholders, so they line up whether the provider
		/// binds by name or by position.
		/// </summary>
		protected override void AddInsertParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			// INSERT INTO SubscribeIncidentTraxVerifyHistory(SubscribeTraxID, IncidentTraxVerifyHistoryID, SyncDate, RowID, RowCreated, RowVersion, RowStatus) VALUES (@SubscribeTraxID, @IncidentTraxVerifyHistoryID, @SyncDate, @RowID, @RowCreated, @RowVersion, @RowStatus)
			AddParameter(command, SubscribeTraxIDCol);
			AddParameter(command, IncidentTraxVerifyHistoryIDCol);
			AddParameter(command, SyncDateCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}

		protected override void AddUpdateParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			// UPDATE SubscribeIncidentTraxVerifyHistory SET SubscribeTraxID = @SubscribeTraxID, IncidentTraxVerifyHistoryID = @IncidentTraxVerifyHistoryID, SyncDate = @SyncDate, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE SubscribeIncidentTraxVerifyHistoryID = @SubscribeIncidentTraxVerifyHistoryID
			AddParameter(command, SubscribeTraxIDCol);
			AddParameter(command, IncidentTraxVerifyHistoryIDCol);
			AddParameter(command, SyncDateCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			// The key parameter goes last, matching the WHERE clause that limits the update to one
			// row.
			AddParameter(command, SubscribeIncidentTraxVerifyHistoryIDCol);
		}

		protected override void AddDeleteParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			// DELETE FROM SubscribeIncidentTraxVerifyHistory WHERE SubscribeIncidentTraxVerifyHistoryID = @SubscribeIncidentTraxVerifyHistoryID
			AddParameter(command, SubscribeIncidentTraxVerifyHistoryIDCol);
		}

		#endregion
		#region Public properties and methods

		/// <summary>
		/// Each read returns a new read-only list over this table's rows. Its items are wrappers
		/// made on demand, and assigning an item calls NotSupported.
		/// </summary>
		public System.Collections.Generic.IList<SubscribeIncidentTraxVerifyHistory> Rows { get { return new TypedReadOnlyTableWrapper(this); } }

		/// <summary>
		/// Like FillByLk, this clears earlier select parameters before adding its own, so each
		/// lookup by key filters on that value alone.
		/// </summary>
		public void FillByPk(int SubscribeIncidentTraxVerifyHistoryID)
		{
			ClearSelectParameters();
			var parameter = new Parameter(SubscribeIncidentTraxVerifyHistoryIDCol, SubscribeIncidentTraxVerifyHistoryID);
			AddSelectParameter(parameter);
			// The WHERE text is built from the same Parameter that was just added, so the clause
			// and its value cannot drift apart.
			SelectWhereText = string.Format(" WHERE {0}", parameter.Clause);
			Fill();
		}

		/// <summary>
		/// Describes two to-one links from this table's foreign key columns to the SubscribeTrax
		/// and IncidentTraxVerifyHistory tables. Each read creates a new array and new related
		/// table instances, so cache the result if it is used in a loop.
		/// </summary>
		public override Relation[] ForeignRelations
		{
			get
			{
				return new Relation[]
				       {
				       		new Relation("FR_SubscribeIncidentTraxVerifyHistory.SubscribeTraxID.SubscribeTrax", new SubscribeTraxTable(), "SubscribeTrax", SubscribeTrax.C_SUBSCRIBETRAXID, TableName, SubscribeIncidentTraxVerifyHistory.C_SUBSCRIBETRAXID, "ToOne", "Foreign"),
				       		new Relation("FR_SubscribeIncidentTraxVerifyHistory.IncidentTraxVerifyHistoryID.IncidentTraxVerifyHistory", new IncidentTraxVerifyHistoryTable(), "IncidentTraxVerifyHistory", IncidentTraxVerifyHistory.C_INCIDENTTRAXVERIFYHISTORYID, TableName, SubscribeIncidentTraxVerifyHistory.C_INCIDENTTRAXVERIFYHISTORYID, "ToOne", "Foreign"),
				       };
			}
		}
		public override Relation ParentRelation
		{
			get
			{
				// No parent relation is defined for this table; callers get the default value of
				// Relation.
				return default(Relation);
			}
		}
		public override Relation[] ChildRelations
		{
			get
			{
				// Returns an empty array rather than null, so callers can iterate without a null
				// check.
				return new Relation[] {};
			}
		}

		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<SubscribeIncidentTraxVerifyHistory>
		{
			public TypedReadOnlyTableWrapper(Table table)
				: base(table)
			{
			}

			public override SubscribeIncidentTraxVerifyHistory this[int index]
			{
				get
				{
					// Reads through Table.DataTable at call time, so rows added or removed after
					// the list was taken are still seen.
					var tableRow = new SubscribeIncidentTraxVerifyHistory(Table, Table.DataTable.Rows[index]);
					return tableRow;
				}
				set
				{
					NotSupported();
				}
			}
		}

		#endregion
		#region Public enumerations

		/// <summary>
		/// Ordinals of the DataColumns added in the instance constructor. Reorder both together.
		/// </summary>
		public enum ColumnIndex
		{
			SubscribeIncidentTraxVerifyHistoryID = 0,
			SubscribeTraxID = 1,
			IncidentTraxVerifyHistoryID = 2,
			SyncDate = 3,
			RowID = 4,
			RowCreated = 5,
			RowVersion = 6,
			RowStatus = 7,
		}
		#endregion
		#region Private static fields

		private static readonly string _model;
		private static readonly string _tableName;
		private static readonly string _identityColumn;
		private static readonly string[] _primaryKeyColumns;
		#endregion
		#region Static constructor

		static SubscribeIncidentTraxVerifyHistoryTable()
		{
			_model = "Incident";
			_tableName = "SubscribeIncidentTraxVerifyHistory";
			_identityColumn = SubscribeIncidentTraxVerifyHistory.C_SUBSCRIBEINCIDENTTRAXVERIFYHISTORYID;
			_primaryKeyColumns = new[] {SubscribeIncidentTraxVerifyHistory.C_SUBSCRIBEINCIDENTTRAXVERIFYHISTORYID};
			// Each parameter name is @ plus the column name, which ties it to the matching
			// placeholder in the command texts below.
			SubscribeIncidentTraxVerifyHistoryIDCol = new Column(SubscribeIncidentTraxVerifyHistory.C_SUBSCRIBEINCIDENTTRAXVERIFYHISTORYID, "Int32", "@" + SubscribeIncidentTraxVerifyHistory.C_SUBSCRIBEINCIDENTTRAXVERIFYHISTORYID);
			SubscribeTraxIDCol = new Column(SubscribeIncidentTraxVerifyHistory.C_SUBSCRIBETRAXID, "Int32", "@" + SubscribeIncidentTraxVerifyHistory.C_SUBSCRIBETRAXID);
			IncidentTraxVerifyHistoryIDCol = new Column(SubscribeIncidentTraxVerifyHistory.C_INCIDENTTRAXVERIFYHISTORYID, "Int32", "@" + SubscribeIncidentTraxVerifyHistory.C_INCIDENTTRAXVERIFYHISTORYID);
			// SyncDate, RowID, RowCreated and RowVersion are flagged nullable. The three int
			// columns and RowStatus are not.
			SyncDateCol = new Column(SubscribeIncidentTraxVerifyHistory.C_SYNCDATE, "DateTime", "@" + SubscribeIncidentTraxVerifyHistory.C_SYNCDATE, isNullable: true);
			RowIDCol = new Column(SubscribeIncidentTraxVerifyHistory.C_ROWID, "Guid", "@" + SubscribeIncidentTraxVerifyHistory.C_ROWID, isNullable: true);
			RowCreatedCol = new Column(SubscribeIncidentTraxVerifyHistory.C_ROWCREATED, "DateTime", "@" + SubscribeIncidentTraxVerifyHistory.C_ROWCREATED, isNullable: true);
			RowVersionCol = new Column(SubscribeIncidentTraxVerifyHistory.C_ROWVERSION, "DateTime", "@" + SubscribeIncidentTraxVerifyHistory.C_ROWVERSION, isNullable: true);
			RowStatusCol = new Column(SubscribeIncidentTraxVerifyHistory.C_ROWSTATUS, "String", "@" + SubscribeIncidentTraxVerifyHistory.C_ROWSTATUS, maximumLength: 1);
			ColumnsDict = new System.Collections.Generic.Dictionary<string, Column>();

			_selectCommandText = @"SELECT SubscribeIncidentTraxVerifyHistoryID, SubscribeTraxID, IncidentTraxVerifyHistoryID, SyncDate, RowID, RowCreated, RowVersion, RowStatus FROM SubscribeIncidentTraxVerifyHistory";
			_insertCommandText = @"INSERT INTO SubscribeIncidentTraxVerifyHistory(SubscribeTraxID, IncidentTraxVerifyHistoryID, SyncDate, RowID, RowCreated, RowVersion, RowStatus) VALUES (@SubscribeTraxID, @IncidentTraxVerifyHistoryID, @SyncDate, @RowID, @RowCreated, @RowVersion, @RowStatus)";
			_updateCommandText = @"UPDATE SubscribeIncidentTraxVerifyHistory SET SubscribeTraxID = @SubscribeTraxID, IncidentTraxVerifyHistoryID = @IncidentTraxVerifyHistoryID, SyncDate = @SyncDate, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE SubscribeIncidentTraxVerifyHistoryID = @SubscribeIncidentTraxVerifyHistoryID";
			_deleteCommandText = @"DELETE FROM SubscribeIncidentTraxVerifyHistory WHERE SubscribeIncidentTraxVerifyHistoryID = @SubscribeIncidentTraxVerifyHistoryID";

			// The dictionary is filled only after every Column exists. Its keys are the same
			// constants used for the DataColumns, so GetColumn finds columns by their DataTable
			// names.
			ColumnsDict[SubscribeIncidentTraxVerifyHistory.C_SUBSCRIBEINCIDENTTRAXVERIFYHISTORYID] = SubscribeIncidentTraxVerifyHistoryIDCol;
			ColumnsDict[SubscribeIncidentTraxVerifyHistory.C_SUBSCRIBETRAXID] = SubscribeTraxIDCol;
			ColumnsDict[SubscribeIncidentTraxVerifyHistory.C_INCIDENTTRAXVERIFYHISTORYID] = IncidentTraxVerifyHistoryIDCol;
			ColumnsDict[SubscribeIncidentTraxVerifyHistory.C_SYNCDATE] = SyncDateCol;
			ColumnsDict[SubscribeIncidentTraxVerifyHistory.C_ROWID] = RowIDCol;
			ColumnsDict[SubscribeIncidentTraxVerifyHistory.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[SubscribeIncidentTraxVerifyHistory.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[SubscribeIncidentTraxVerifyHistory.C_ROWSTATUS] = RowStatusCol;
		}
		#endregion
		#region Internal static fields

		internal static readonly Column SubscribeIncidentTraxVerifyHistoryIDCol;
		internal static readonly Column SubscribeTraxIDCol;
		internal static readonly Column IncidentTraxVerifyHistoryIDCol;
		internal static readonly Column SyncDateCol;
		internal static readonly Column RowIDCol;
		internal static readonly Column RowCreatedCol;
		internal static readonly Column RowVersionCol;
		internal static readonly Column RowStatusCol;
		internal static readonly System.Collections.Generic.IDictionary<string, Column> ColumnsDict;
		#endregion
		#region Private static fields

		private static readonly string _selectCommandText;
		private static readonly string _insertCommandText;
		private static readonly string _updateCommandText;
		private static readonly string _deleteCommandText;
		#endregion
		#region FillByLk and SelectByLk methods

		public void FillByLk(Guid RowID)
		{
			// Same reset-then-filter pattern as FillByPk, but keyed on the RowID guid instead of
			// the identity value.
			ClearSelectParameters();
			var parameter = new Parameter(RowIDCol, RowID);
			AddSelectParameter(parameter);
			SelectWhereText = string.Format(" WHERE {0}", parameter.Clause);
			Fill();
		}

		public override void FillByLk(System.Data.DataRow inRow)
		{
			// A row with no RowID is skipped entirely: no select parameters are cleared and Fill
			// is not called, so the table keeps its current contents.
			if(inRow[SubscribeIncidentTraxVerifyHistory.C_ROWID] == System.DBNull.Value) return;
			FillByLk((Guid)inRow[SubscribeIncidentTraxVerifyHistory.C_ROWID]);
		}

		public override System.Data.DataRow SelectByLk(System.Data.DataRow inRow)
		{
			System.Data.DataRow outRow = null;
			// Matches rows already loaded by the RowID of inRow, formatted into a quoted filter
			// value. As with SelectByPk, only a single match is returned, and zero or several
			// matches give null.
			var rows = DataTable.Select(string.Format("RowID = '{0}'", inRow[SubscribeIncidentTraxVerifyHistory.C_ROWID]));
			if(rows != null && rows.Length == 1) outRow = rows[0];
			return outRow;
		}
		#endregion
	}
}
