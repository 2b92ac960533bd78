/*
 * Describes the IvLog table of the PIV model to the base Table: its Column metadata, its SELECT,
 * INSERT, UPDATE and DELETE texts, and the layout of its DataTable. The static constructor builds
 * the columns, the name dictionary and the SQL once per type. Each instance constructor hands
 * those shared objects to the base and adds matching DataColumns to its own _table. Typed access
 * wraps each DataRow in a fresh IvLog. Loading by key sets a select parameter and WHERE text
 * before Fill. When saving, the Add*Parameters overrides bind columns in the order of the
 * placeholders in the command texts.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using Elledor.DataAccess.Common;

#endregion


namespace Elledor.DataAccess.Model.PIV
{
	public class IvLogTable : Table
	{

		#region Constructors

		private static readonly String _model;
		private static readonly String _tableName;
		private static readonly String _identityColumn;
		private static readonly String[] _primaryKeyColumns;

		/// <summary>
		/// Runs once, before IvLogTable is first used, so the Column objects, ColumnsDict and
		/// command texts exist before any instance constructor reads them.
		/// </summary>
		static IvLogTable()
		{
			_model = "PIV";
			_tableName = "IvLog";
			_identityColumn = IvLog.C_IVLOGID;
			_primaryKeyColumns = new String[] { IvLog.C_IVLOGID };

			// The fifth Column argument is the length: -1 for the unbounded strings, 1 for
			// RowStatus and 0 for the Int32, DateTime and Guid columns. The fourth argument is
			// true only for Error, RowID, RowCreated and RowVersion.
			IvLogIDCol = new Column(IvLog.C_IVLOGID, "Int32", "@" + IvLog.C_IVLOGID, false, 0, false);
			RequestCol = new Column(IvLog.C_REQUEST, "String", "@" + IvLog.C_REQUEST, false, -1, false);
			ClientCol = new Column(IvLog.C_CLIENT, "String", "@" + IvLog.C_CLIENT, false, -1, false);
			StartedCol = new Column(IvLog.C_STARTED, "DateTime", "@" + IvLog.C_STARTED, false, 0, false);
			FinishedCol = new Column(IvLog.C_FINISHED, "DateTime", "@" + IvLog.C_FINISHED, false, 0, false);
			ErrorCol = new Column(IvLog.C_ERROR, "String", "@" + IvLog.C_ERROR, true, -1, false);
			ResultCol = new Column(IvLog.C_RESULT, "String", "@" + IvLog.C_RESULT, false, -1, false);
			RowIDCol = new Column(IvLog.C_ROWID, "Guid", "@" + IvLog.C_ROWID, true, 0, false);
			RowCreatedCol = new Column(IvLog.C_ROWCREATED, "DateTime", "@" + IvLog.C_ROWCREATED, true, 0, false);
			RowVersionCol = new Column(IvLog.C_ROWVERSION, "DateTime", "@" + IvLog.C_ROWVERSION, true, 0, false);
			RowStatusCol = new Column(IvLog.C_ROWSTATUS, "String", "@" + IvLog.C_ROWSTATUS, false, 1, false);

			// This dictionary is filled after the command texts are built. GetColumn and every
			// instance's Columns property read from this one dictionary.
			ColumnsDict = new Dictionary<String, Column>();

			_selectCommandText =
@"SELECT IvLogID, Request, Client, Started, Finished, Error, Result, RowID, RowCreated, RowVersion, RowStatus FROM IvLog";

			// IvLogID is left out of both the column list and the VALUES list, matching its
			// registration as the identity column. AddInsertParameters leaves it out too.
			_insertCommandText =
@"INSERT INTO IvLog(Request, Client, Started, Finished, Error, Result, RowID, RowCreated, RowVersion, RowStatus) VALUES (@Request, @Client, @Started, @Finished, @Error, @Result, @RowID, @RowCreated, @RowVersion, @RowStatus)";

			// Every non-key column is written, including RowID, RowCreated and RowVersion. The
			// single target row is picked by @IvLogID in the WHERE clause.
			_updateCommandText =
@"UPDATE IvLog SET Request = @Request, Client = @Client, Started = @Started, Finished = @Finished, Error = @Error, Result = @Result, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE IvLogID = @IvLogID";

			_deleteCommandText =
@"DELETE FROM IvLog WHERE IvLogID = @IvLogID";

			ColumnsDict[IvLog.C_IVLOGID] = IvLogIDCol;
			ColumnsDict[IvLog.C_REQUEST] = RequestCol;
			ColumnsDict[IvLog.C_CLIENT] = ClientCol;
			ColumnsDict[IvLog.C_STARTED] = StartedCol;
			ColumnsDict[IvLog.C_FINISHED] = FinishedCol;
			ColumnsDict[IvLog.C_ERROR] = ErrorCol;
			ColumnsDict[IvLog.C_RESULT] = ResultCol;
			ColumnsDict[IvLog.C_ROWID] = RowIDCol;
			ColumnsDict[IvLog.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[IvLog.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[IvLog.C_ROWSTATUS] = RowStatusCol;
		}

		/// <summary>
		/// The base constructor receives the model name "PIV" and the table name first. The
		/// DataColumns added below must carry exactly the C_ constant names, because IvLog reads
		/// its fields by those names.
		/// </summary>
		public IvLogTable()
			: base(_model, _tableName)
		{
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;

			Columns = ColumnsDict;

			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;

			_table.Columns.Add(new DataColumn(IvLog.C_IVLOGID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(IvLog.C_REQUEST, typeof(String)));
			_table.Columns.Add(new DataColumn(IvLog.C_CLIENT, typeof(String)));
			// The DateTime columns use DataSetDateTime.Utc, so the DataTable holds their values
			// with UTC kind. This applies to Started, Finished, RowCreated and RowVersion.
			_table.Columns.Add(new DataColumn(IvLog.C_STARTED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(IvLog.C_FINISHED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(IvLog.C_ERROR, typeof(String)));
			_table.Columns.Add(new DataColumn(IvLog.C_RESULT, typeof(String)));
			_table.Columns.Add(new DataColumn(IvLog.C_ROWID, typeof(Guid)));
			_table.Columns.Add(new DataColumn(IvLog.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(IvLog.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(IvLog.C_ROWSTATUS, typeof(String)));
		}

		#endregion

		#region Columns

		internal static readonly Column IvLogIDCol;
		internal static readonly Column RequestCol;
		internal static readonly Column ClientCol;
		internal static readonly Column StartedCol;
		internal static readonly Column FinishedCol;
		internal static readonly Column ErrorCol;
		internal static readonly Column ResultCol;
		internal static readonly Column RowIDCol;
		internal static readonly Column RowCreatedCol;
		internal static readonly Column RowVersionCol;
		internal static readonly Column RowStatusCol;

		internal static readonly IDictionary<String, Column> ColumnsDict;

		/// <summary>
		/// The members are declared in the same order in which the constructor adds the
		/// DataColumns. Each member's value, from IvLogID = 0 to RowStatus = 10, therefore equals
		/// that column's position in _table.
		/// </summary>
		public enum ColumnNames
		{
			IvLogID,
			Request,
			Client,
			Started,
			Finished,
			Error,
			Result,
			RowID,
			RowCreated,
			RowVersion,
			RowStatus
		}

		/// <summary>
		/// The lookup uses the dictionary's default case-sensitive comparer, so "ivlogid" finds
		/// nothing. An unknown name returns the default value of Column instead of throwing. A null
		/// name makes TryGetValue throw ArgumentNullException.
		/// </summary>
		public static Column GetColumn(String name)
		{
			Column column;

			ColumnsDict.TryGetValue(name, out column);

			return column;
		}

		#endregion

		#region Commands

		private static readonly String _selectCommandText;
		private static readonly String _insertCommandText;
		private static readonly String _updateCommandText;
		private static readonly String _deleteCommandText;

		#endregion

		#region Add/New

		/// <summary>
		/// DataTable.NewRow returns a detached row that has the table's schema but is not in Rows.
		/// The IvLog is not part of the table until it is passed to Add, which AddNewRow does.
		/// </summary>
		public IvLog NewRow()
		{
			DataRow row = _table.NewRow();
			IvLog ivLog = new IvLog(this, row);

			return ivLog;
		}

		public IvLog AddNewRow()
		{
			IvLog ivLog = NewRow();

			Add(ivLog);

			return ivLog;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Each read builds a new IvLog over DataTable.Rows[idx], so two reads of the same index
		/// return different wrappers around one DataRow. An index outside 0 to Rows.Count - 1 makes
		/// DataRowCollection throw IndexOutOfRangeException.
		/// </summary>
		public IvLog this[int idx]
		{
			get
			{
				DataRow row = DataTable.Rows[idx];
				IvLog ivLog = new IvLog(this, row);
				return ivLog;
			}
		}

		/// <summary>
		/// Searches only the rows already loaded in DataTable, not the database. With key 42 the
		/// filter is "IvLogID = '42'". No match, or more than one match, returns null.
		/// </summary>
		public IvLog SelectByPk(int IvLogID)
		{
			IvLog rset = null;
			DataRow[] rows = DataTable.Select(String.Format("IvLogID = '{0}'", IvLogID));

			if (rows != null && rows.Length == 1)
				rset = new IvLog(this, rows[0]);

			return rset;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Binds the ten columns in the same order as the INSERT column list, leaving out IvLogID.
		/// </summary>
		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, RequestCol);
			AddParameter(command, ClientCol);
			AddParameter(command, StartedCol);
			AddParameter(command, FinishedCol);
			AddParameter(command, ErrorCol);
			AddParameter(command, ResultCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}

		/// <summary>
		/// Binds the same ten columns as the insert, then IvLogID for the UPDATE text's WHERE
		/// clause.
		/// </summary>
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, RequestCol);
			AddParameter(command, ClientCol);
			AddParameter(command, StartedCol);
			AddParameter(command, FinishedCol);
			AddParameter(command, ErrorCol);
			AddParameter(command, ResultCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			AddParameter(command, IvLogIDCol);
		}

		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, IvLogIDCol);
		}

		#endregion

		#region Iterator

		/// <summary>
		/// Returns a new read-only IList view on each access. The view reads DataTable rows at the
		/// time they are indexed, not when the view was created.
		/// </summary>
		public IList<IvLog> Rows
		{
			get
			{
				return new TypedReadOnlyTableWrapper(this);
			}
		}

		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IvLog>
		{

			#region Constructors

			public TypedReadOnlyTableWrapper(Table table)
				: base(table)
			{
			}

			#endregion

			#region Properties

			public override IvLog this[int index]
			{
				get
				{
					// Wraps the DataRow at that index on every read, like the table's own indexer.
					// The setter below calls NotSupported instead of changing the table.
					IvLog ivLog = new IvLog(Table, Table.DataTable.Rows[index]);
					return ivLog;
				}
				set
				{
					NotSupported();
				}
			}
			#endregion

		}

		#endregion

		#region Fill

		/// <summary>
		/// Unlike SelectByPk, this goes to the database. The key becomes a select parameter, its
		/// Clause is placed after " WHERE " in SelectWhereText, and only after both are set is Fill
		/// called.
		/// </summary>
		public void FillByPk(int IvLogID)
		{
			Parameter pIvLogID = new Parameter(IvLogIDCol, IvLogID);

			AddSelectParameter(pIvLogID);

			SelectWhereText = " WHERE " + pIvLogID.Clause;

			Fill();
		}

		#endregion

	}

}
