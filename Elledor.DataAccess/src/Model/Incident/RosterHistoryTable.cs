#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

using Elledor.DataAccess.Common;
using IDAM = Elledor.DataAccess.Model;

#endregion

namespace Elledor.DataAccess.Model.Incident
{
	/// <summary>
	/// Data access layer to the RosterHistory table.
	/// </summary>
	public class RosterHistoryTable : Table
	{
		#region Static Fields

		/// <summary>
		/// The model and table names are passed to the base Table constructor, which pairs this
		/// class with the RosterHistory table of the Incident model.
		/// </summary>
		private static readonly string _model = "Incident";
		private static readonly string _tableName = "RosterHistory";
		/// <summary>
		/// RosterHistoryID is the identity column, so it is left out of the INSERT text and only
		/// appears in the WHERE clause of UPDATE and DELETE.
		/// </summary>
		private static readonly string _identityColumn = RosterHistory.C_ROSTERHISTORYID;

		private static readonly string[] _primaryKeyColumns = new string[] { RosterHistory.C_ROSTERHISTORYID };

		/// <summary>
		/// The Column arguments give name, type name, parameter name, whether nulls are allowed and
		/// a size; only the string columns carry a size, such as 20 for DefaultRole and 1 for
		/// SeatPosition.
		/// </summary>
		internal static readonly Column RosterHistoryIDCol = new Column(RosterHistory.C_ROSTERHISTORYID, "Int32", "@" + RosterHistory.C_ROSTERHISTORYID, false, 0, false);
		internal static readonly Column RosterIDCol = new Column(RosterHistory.C_ROSTERID, "Int32", "@" + RosterHistory.C_ROSTERID, true, 0, false);
		internal static readonly Column TraxIDCol = new Column(RosterHistory.C_TRAXID, "Int32", "@" + RosterHistory.C_TRAXID, true, 0, false);
		internal static readonly Column StatusCol = new Column(RosterHistory.C_STATUS, "Int32", "@" + RosterHistory.C_STATUS, true, 0, false);
		internal static readonly Column IsLeaderCol = new Column(RosterHistory.C_ISLEADER, "Boolean", "@" + RosterHistory.C_ISLEADER, true, 0, false);
		internal static readonly Column DefaultRoleCol = new Column(RosterHistory.C_DEFAULTROLE, "String", "@" + RosterHistory.C_DEFAULTROLE, true, 20, false);
		internal static readonly Column SeatPositionCol = new Column(RosterHistory.C_SEATPOSITION, "String", "@" + RosterHistory.C_SEATPOSITION, true, 1, false);
		/// <summary>
		/// ActivityDate is not nullable, so every history row needs a time; both Add overloads set
		/// it from their activityDate argument.
		/// </summary>
		internal static readonly Column ActivityDateCol = new Column(RosterHistory.C_ACTIVITYDATE, "DateTime", "@" + RosterHistory.C_ACTIVITYDATE, false, 0, false);
		internal static readonly Column NoteCol = new Column(RosterHistory.C_NOTE, "String", "@" + RosterHistory.C_NOTE, true, 255, false);
		internal static readonly Column RowIDCol = new Column(RosterHistory.C_ROWID, "Guid", "@" + RosterHistory.C_ROWID, false, 0, false);
		internal static readonly Column RowCreatedCol = new Column(RosterHistory.C_ROWCREATED, "DateTime", "@" + RosterHistory.C_ROWCREATED, false, 0, false);
		internal static readonly Column RowVersionCol = new Column(RosterHistory.C_ROWVERSION, "DateTime", "@" + RosterHistory.C_ROWVERSION, false, 0, false);
		internal static readonly Column RowStatusCol = new Column(RosterHistory.C_ROWSTATUS, "String", "@" + RosterHistory.C_ROWSTATUS, false, 1, false);
		/// <summary>
		/// Filled once by the static constructor and shared by every instance, so it must not be
		/// changed per table.
		/// </summary>
		internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

		/// <summary>
		/// Table enumeration of column names.
		/// </summary>
		public enum ColumnName
		{
			/// <summary>
			/// The enum order follows the column order of the SELECT text and the DataColumns added
			/// in the constructor; keep all three in step when adding a column.
			/// </summary>
			RosterHistoryID, RosterID, TraxID, Status, IsLeader, DefaultRole, SeatPosition, ActivityDate, Note, RowID, RowCreated, RowVersion, RowStatus
		}

		private static readonly string _selectCommandText = "SELECT RosterHistoryID, RosterID, TraxID, Status, IsLeader, DefaultRole, SeatPosition, ActivityDate, Note, RowID, RowCreated, RowVersion, RowStatus FROM RosterHistory";
		/// <summary>
		/// Every @ name in this text must have a matching AddParameter call in AddInsertParameters.
		/// </summary>
		private static readonly string _insertCommandText = "INSERT INTO RosterHistory(RosterID, TraxID, Status, IsLeader, DefaultRole, SeatPosition, ActivityDate, Note, RowID, RowCreated, RowVersion, RowStatus) VALUES (@RosterID, @TraxID, @Status, @IsLeader, @DefaultRole, @SeatPosition, @ActivityDate, @Note, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		private static readonly string _updateCommandText = "UPDATE RosterHistory SET RosterID = @RosterID, TraxID = @TraxID, Status = @Status, IsLeader = @IsLeader, DefaultRole = @DefaultRole, SeatPosition = @SeatPosition, ActivityDate = @ActivityDate, Note = @Note, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE RosterHistoryID = @RosterHistoryID";
		private static readonly string _deleteCommandText = "DELETE FROM RosterHistory WHERE RosterHistoryID = @RosterHistoryID";

		#endregion

		#region Static Constructor

		/// <summary>
		/// Maps each column name to its Column so GetColumn and the base class can look columns up
		/// by name.
		/// </summary>
		static RosterHistoryTable()
		{
			ColumnsDict[RosterHistory.C_ROSTERHISTORYID] = RosterHistoryIDCol;
			ColumnsDict[RosterHistory.C_ROSTERID] = RosterIDCol;
			ColumnsDict[RosterHistory.C_TRAXID] = TraxIDCol;
			ColumnsDict[RosterHistory.C_STATUS] = StatusCol;
			ColumnsDict[RosterHistory.C_ISLEADER] = IsLeaderCol;
			ColumnsDict[RosterHistory.C_DEFAULTROLE] = DefaultRoleCol;
			ColumnsDict[RosterHistory.C_SEATPOSITION] = SeatPositionCol;
			ColumnsDict[RosterHistory.C_ACTIVITYDATE] = ActivityDateCol;
			ColumnsDict[RosterHistory.C_NOTE] = NoteCol;
			ColumnsDict[RosterHistory.C_ROWID] = RowIDCol;
			ColumnsDict[RosterHistory.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[RosterHistory.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[RosterHistory.C_ROWSTATUS] = RowStatusCol;
		}

		/// <summary>
		/// Returns a column object for the named column.
		/// </summary>
		/// <param name="name">Name of the column as string.</param>
		/// <returns>Corresponding Column object if found; else null.</returns>
		public static Column GetColumn(string name)
		{
			Column col;
			// TryGetValue leaves col null for an unknown name, so callers get null rather than an
			// exception.
			ColumnsDict.TryGetValue(name, out col);
			return col;
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor for the RosterHistoryTable object.
		/// </summary>
		public RosterHistoryTable()
			: base(_model, _tableName)
		{
            // These settings hand the shared static definitions to the base class, which builds
            // the SQL commands from them.
            this.IdentityColumn = _identityColumn;
            this.PrimaryKeyColumns = _primaryKeyColumns;
            this.Columns = ColumnsDict;
			this.SelectCommandText = _selectCommandText;
			this.InsertCommandText = _insertCommandText;
			this.UpdateCommandText = _updateCommandText;
			this.DeleteCommandText = _deleteCommandText;
			_table.Columns.Add(new DataColumn(RosterHistory.C_ROSTERHISTORYID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(RosterHistory.C_ROSTERID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(RosterHistory.C_TRAXID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(RosterHistory.C_STATUS, typeof(Int32)));
			_table.Columns.Add(new DataColumn(RosterHistory.C_ISLEADER, typeof(Boolean)));
			_table.Columns.Add(new DataColumn(RosterHistory.C_DEFAULTROLE, typeof(String)));
			_table.Columns.Add(new DataColumn(RosterHistory.C_SEATPOSITION, typeof(String)));
			// The DateTime columns are marked UTC so values read and written keep UTC meaning
			// instead of being shifted to local time.
			_table.Columns.Add(new DataColumn(RosterHistory.C_ACTIVITYDATE, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(RosterHistory.C_NOTE, typeof(String)));
			_table.Columns.Add(new DataColumn(RosterHistory.C_ROWID, typeof(Guid)));
			_table.Columns.Add(new DataColumn(RosterHistory.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(RosterHistory.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(RosterHistory.C_ROWSTATUS, typeof(String)));
		}

        #endregion

        #region Factory Methods

        /// <summary>
		/// Creates a new RosterHistory object using the structure of the table.
		/// </summary>
		/// <returns>A new RosterHistory object.</returns>
		public RosterHistory NewRow()
		{
			// The row takes the table schema but is not yet in the table; AddNewRow is needed
			// before it is saved.
			DataRow row = _table.NewRow();
			return new RosterHistory(this, row);
		}

		/// <summary>
		/// Creates a new RosterHistory object using the structure of the table
		/// and then adds the new object to the table.
		/// </summary>
		/// <returns>A new RosterHistory object that has been added to the table.</returns>
		public RosterHistory AddNewRow()
		{
			RosterHistory newObj = NewRow();
			Add(newObj);
			return newObj;
		}

		/// <summary>
		/// Copies a roster link's role, seat, leader flag, roster, status and Trax ID into a new
		/// history row stamped with activityDate. Note is left unset.
		/// </summary>
		public RosterHistory Add(RosterLink rosterLink, DateTime activityDate)
		{
			var result = AddNewRow();
			result.ActivityDate = activityDate;
			result.DefaultRole = rosterLink.DefaultRole;
			result.IsLeader = rosterLink.IsLeader;
			result.RosterID = rosterLink.RosterID;
			result.SeatPosition = rosterLink.SeatPosition;
			result.Status = rosterLink.Status;
			result.TraxID = rosterLink.TraxID;
			return result;
		}

		/// <summary>
		/// Roster has no role, seat or leader fields here, so only roster ID, status and Trax ID
		/// are copied; the other columns stay empty.
		/// </summary>
		public RosterHistory Add(Roster roster, DateTime activityDate)
		{
			var result = AddNewRow();
			result.ActivityDate = activityDate;
			result.RosterID = roster.RosterID;
			result.Status = roster.Status;
			result.TraxID = roster.TraxID;
			return result;
		}

		#endregion

		#region Indexers

		/// <summary>
		/// Gets a reference to a RosterHistory object from the table 
		/// based on the position of the row in the underlying collection.
		/// </summary>
		public RosterHistory this[int idx]
		{
			get
			{
				// A new wrapper object is made on each call, so two reads of the same index give
				// different objects over the same DataRow.
				DataRow row = _table.Rows[idx];
				RosterHistory obj = new RosterHistory(this, row);
				return obj;
			}
		}
		#endregion

		#region Select By Primary Key

		/// <summary>
		/// Selects up to one row from the table based on the primary key provided.
		/// </summary>
		public RosterHistory SelectByPk(Int32 RosterHistoryID)
		{
			RosterHistory obj = null;
			// Searches only rows already loaded in memory, not the database. Null is returned when
			// there is no match or more than one.
			DataRow[] rows = _table.Select(string.Format("RosterHistoryID = '{0}'", RosterHistoryID));
			if (rows != null && rows.Length == 1) obj = new RosterHistory(this, rows[0]);
			return obj;
		}
		#endregion

		#region Add/Update/Delete Методы		
		/// <summary>
		/// Adds the paramters for the INSERT statement
		/// </summary>
		/// <param name="command">DbCommand on which the parameters will be created.</param>
		/// <param name="conn">DbConnection containing the connection information to the database.</param>
		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, RosterIDCol);
			AddParameter(command, TraxIDCol);
			AddParameter(command, StatusCol);
			AddParameter(command, IsLeaderCol);
			AddParameter(command, DefaultRoleCol);
			AddParameter(command, SeatPositionCol);
			AddParameter(command, ActivityDateCol);
			AddParameter(command, NoteCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}

		/// <summary>
		/// Adds the paramters for the UPDATE statement
		/// </summary>
		/// <param name="command">DbCommand on which the parameters will be created.</param>
		/// <param name="conn">DbConnection containing the connection information to the database.</param>
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, RosterIDCol);
			AddParameter(command, TraxIDCol);
			AddParameter(command, StatusCol);
			AddParameter(command, IsLeaderCol);
			AddParameter(command, DefaultRoleCol);
			AddParameter(command, SeatPositionCol);
			AddParameter(command, ActivityDateCol);
			AddParameter(command, NoteCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			// Must stay last to match @RosterHistoryID's place in the WHERE clause of the UPDATE
			// text.
			AddParameter(command, RosterHistoryIDCol);
		}

		/// <summary>
		/// Adds the paramters for the DELETE statement
		/// </summary>
		/// <param name="command">DbCommand on which the parameters will be created.</param>
		/// <param name="conn">DbConnection containing the connection information to the database.</param>
		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, RosterHistoryIDCol);
		}
		#endregion

		#region Typed Enumerator

		/// <summary>
		/// Gives a typed, read-only view of the rows; every read wraps the current DataRow and any
		/// write calls NotSupported.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<RosterHistory>
		{
			public TypedReadOnlyTableWrapper(Table table)
				: base(table)
			{
			}

			public override RosterHistory this[int index]
			{
				get { return new RosterHistory(this.Table, this.Table.DataTable.Rows[index]); }
				set { ReadOnlyTableWrapper<RosterHistory>.NotSupported(); }
			}
		}

		/// <summary>
		/// Gets a read-only typed list interface to the collection of rows contained in
		/// the associated DataTable.
		/// </summary>
		public IList<RosterHistory> Rows
		{
			get { return new TypedReadOnlyTableWrapper(this); }
		}
		#endregion
		
		#region ByPrimaryKey

		/// <summary>
		/// Fills the table with one row based on the primary key provided.
		/// </summary>
		public void FillByPk(Int32 RosterHistoryID)
		{
			Parameter p1 = new Parameter(RosterHistoryIDCol, RosterHistoryID);
			AddSelectParameter(p1);						
			// The where text is not reset before Fill, so it stays set for later fills on this
			// table object.
			SelectWhereText = " WHERE " + p1.Clause;			
			Fill();
		}
		#endregion
	}
}
