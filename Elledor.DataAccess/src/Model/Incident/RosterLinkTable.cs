/*
 * Maps the RosterLink table between the database and an in-memory DataTable, and hands rows out as
 * RosterLink objects that wrap the underlying DataRow. Static Column descriptors and fixed SQL
 * texts are built once and shared by every instance. The constructor hands them to the Table base
 * class and builds a matching DataTable schema. Each Fill method follows the same order:
 * optionally clear, register select parameters, set SelectWhereText, then call Fill, so the base
 * class runs the select text plus that WHERE suffix. The AddUpdate upsert combines a fill by
 * roster and trax id with Update to write the result back.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using System;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model;

namespace Elledor.DataAccess.Model.Incident
{
    /// <summary>
    /// Represents the RosterLink table
    /// </summary>
    public class RosterLinkTable : Table
    {
        #region Static members
        /// <summary>
        /// Passed to the base constructor together with _tableName; every instance shares these
        /// values.
        /// </summary>
        private static readonly string _model = "Incident";
        private static readonly string _tableName = "RosterLink";
        /// <summary>
        /// RosterLinkID is both the identity column and the only key column, which is why the
        /// insert text and insert parameters leave it out.
        /// </summary>
        private static readonly string _identityColumn = RosterLink.C_ROSTERLINKID;
        private static readonly string[] _primaryKeyColumns = { RosterLink.C_ROSTERLINKID };

        /// <summary>
        /// Only IsLeader, DefaultRole and SeatPosition pass true as the fourth argument; the size
        /// argument is non-zero only for DefaultRole (20), SeatPosition (1) and RowStatus (1).
        /// </summary>
        internal static readonly Column RosterLinkIDCol = new Column(RosterLink.C_ROSTERLINKID, "Int32", "@" + RosterLink.C_ROSTERLINKID, false, 0, false);
        internal static readonly Column RosterIDCol = new Column(RosterLink.C_ROSTERID, "Int32", "@" + RosterLink.C_ROSTERID, false, 0, false);
        internal static readonly Column TraxIDCol = new Column(RosterLink.C_TRAXID, "Int32", "@" + RosterLink.C_TRAXID, false, 0, false);
        internal static readonly Column IsLeaderCol = new Column(RosterLink.C_ISLEADER, "Boolean", "@" + RosterLink.C_ISLEADER, true, 0, false);
        internal static readonly Column DefaultRoleCol = new Column(RosterLink.C_DEFAULTROLE, "String", "@" + RosterLink.C_DEFAULTROLE, true, 20, false);
        internal static readonly Column SeatPositionCol = new Column(RosterLink.C_SEATPOSITION, "String", "@" + RosterLink.C_SEATPOSITION, true, 1, false);
        internal static readonly Column StatusCol = new Column(RosterLink.C_STATUS, "Int32", "@" + RosterLink.C_STATUS, false, 0, false);
        internal static readonly Column RowIDCol = new Column(RosterLink.C_ROWID, "Guid", "@" + RosterLink.C_ROWID, false, 0, false);
        internal static readonly Column RowCreatedCol = new Column(RosterLink.C_ROWCREATED, "DateTime", "@" + RosterLink.C_ROWCREATED, false, 0, false);
        internal static readonly Column RowVersionCol = new Column(RosterLink.C_ROWVERSION, "DateTime", "@" + RosterLink.C_ROWVERSION, false, 0, false);
        internal static readonly Column RowStatusCol = new Column(RosterLink.C_ROWSTATUS, "String", "@" + RosterLink.C_ROWSTATUS, false, 1, false);

        /// <summary>
        /// Filled once by the static constructor and assigned as Columns to every instance, so all
        /// RosterLinkTable objects share this same dictionary object.
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();
        /// <summary>
        /// The base class appends SelectWhereText to this text, so a fill method's WHERE suffix
        /// must begin with a space, as every fill method's suffix does.
        /// </summary>
        private static readonly string _selectCommandText = @"SELECT RosterLinkID, RosterID, TraxID, IsLeader, DefaultRole, SeatPosition, Status, RowID, RowCreated, RowVersion, RowStatus FROM RosterLink";
        private static readonly string _insertCommandText = @"INSERT INTO RosterLink(RosterID, TraxID, IsLeader, DefaultRole, SeatPosition, Status, RowID, RowCreated, RowVersion, RowStatus) VALUES (@RosterID, @TraxID, @IsLeader, @DefaultRole, @SeatPosition, @Status, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        /// <summary>
        /// The key is set only in the WHERE clause, so an update changes every other column and
        /// never the key.
        /// </summary>
        private static readonly string _updateCommandText = @"UPDATE RosterLink SET RosterID = @RosterID, TraxID = @TraxID, IsLeader = @IsLeader, DefaultRole = @DefaultRole, SeatPosition = @SeatPosition, Status = @Status, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE RosterLinkID = @RosterLinkID";
        private static readonly string _deleteCommandText = @"DELETE FROM RosterLink WHERE RosterLinkID = @RosterLinkID";

        /// <summary>
        /// Enumerates the schema of the RosterLink table.
        /// </summary>
        public enum ColumnOrdinal
        {
            /// <summary>
            /// Ordinals follow the order in which the constructor adds DataColumns, so each value
            /// is the index of its column in the DataTable (RosterLinkID is 0, RowStatus is 10).
            /// </summary>
            RosterLinkID,
            RosterID,
            TraxID,
            IsLeader,
            DefaultRole,
            SeatPosition,
            Status,
            RowID,
            RowCreated,
            RowVersion,
            RowStatus
        }


        /// <summary>
        /// Runs before the first use of the class, so ColumnsDict is complete before any instance
        /// receives it or GetColumn reads it.
        /// </summary>
        static RosterLinkTable()
        {
            ColumnsDict[RosterLink.C_ROSTERLINKID] = RosterLinkIDCol;
            ColumnsDict[RosterLink.C_ROSTERID] = RosterIDCol;
            ColumnsDict[RosterLink.C_TRAXID] = TraxIDCol;
            ColumnsDict[RosterLink.C_ISLEADER] = IsLeaderCol;
            ColumnsDict[RosterLink.C_DEFAULTROLE] = DefaultRoleCol;
            ColumnsDict[RosterLink.C_SEATPOSITION] = SeatPositionCol;
            ColumnsDict[RosterLink.C_STATUS] = StatusCol;
            ColumnsDict[RosterLink.C_ROWID] = RowIDCol;
            ColumnsDict[RosterLink.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[RosterLink.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[RosterLink.C_ROWSTATUS] = RowStatusCol;

        }

        public static Column GetColumn(string name)
		{
			Column result = null;
			// An unknown name leaves result null instead of throwing. Keys use the default
			// case-sensitive comparer, and a null name makes TryGetValue throw
			// ArgumentNullException.
			ColumnsDict.TryGetValue(name, out result);
			return result;
		}
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the RosterLinkTable class.
        /// </summary>
		public RosterLinkTable() : base(_model, _tableName)
		{
            // These settings give the base class everything it needs to build select, insert,
            // update and delete commands for this table.
            this.IdentityColumn = _identityColumn;
            this.PrimaryKeyColumns = _primaryKeyColumns;
            this.Columns = ColumnsDict;
            this.SelectCommandText = _selectCommandText;
            this.InsertCommandText = _insertCommandText;
            this.UpdateCommandText = _updateCommandText;
            this.DeleteCommandText = _deleteCommandText;

            // Columns are added in ColumnOrdinal order; adding them in another order would break
            // the link between the enum values and the column positions.
            _table.Columns.Add(new DataColumn(RosterLink.C_ROSTERLINKID, typeof(System.Int32)));
            _table.Columns.Add(new DataColumn(RosterLink.C_ROSTERID, typeof(System.Int32)));
            _table.Columns.Add(new DataColumn(RosterLink.C_TRAXID, typeof(System.Int32)));
            _table.Columns.Add(new DataColumn(RosterLink.C_ISLEADER, typeof(System.Boolean)));
            _table.Columns.Add(new DataColumn(RosterLink.C_DEFAULTROLE, typeof(System.String)));
            _table.Columns.Add(new DataColumn(RosterLink.C_SEATPOSITION, typeof(System.String)));
            _table.Columns.Add(new DataColumn(RosterLink.C_STATUS, typeof(System.Int32)));
            _table.Columns.Add(new DataColumn(RosterLink.C_ROWID, typeof(System.Guid)));
            // With DataSetDateTime.Utc the column holds its DateTime values as UTC, so RowCreated
            // and RowVersion read back with Utc kind.
            _table.Columns.Add(new DataColumn(RosterLink.C_ROWCREATED, typeof(System.DateTime)){DateTimeMode = System.Data.DataSetDateTime.Utc});
            _table.Columns.Add(new DataColumn(RosterLink.C_ROWVERSION, typeof(System.DateTime)){DateTimeMode = System.Data.DataSetDateTime.Utc});
            _table.Columns.Add(new DataColumn(RosterLink.C_ROWSTATUS, typeof(System.String)));
		}
        #endregion

        #region methods

		/// <summary>
		/// Insert a new row of the type that corresponds to this table.  
        /// The row is not added to the in-memory store the user must call Table.Add.
		/// </summary>
		public RosterLink NewRow()
		{
			// DataTable.NewRow gives the row the table schema but does not attach it to the Rows
			// collection, so it is not counted or saved until it is added.
			DataRow row = _table.NewRow();
			return new RosterLink(this, row);
		}
		
		/// <summary>
		/// Insert a new row of the type that corresponds to this table.  
        /// The row is added to the in-memory store the user must still call Table.Update
		/// </summary>
		public RosterLink AddNewRow()
		{
            RosterLink row = NewRow();
			// Add attaches the row in memory only; nothing reaches the database until Update runs.
			this.Add(row);
			return row;
		}

		/// <summary>
		/// Gets the RosterLink at the given index.
		/// </summary>
		public RosterLink this[int idx]
		{
			get 
			{ 
				// Each access builds a new RosterLink wrapper over the same DataRow. An index
				// outside 0..Count-1 makes DataRowCollection throw IndexOutOfRangeException.
				DataRow row = this.DataTable.Rows[idx];
				RosterLink rosterLink = new RosterLink(this, row);
				return rosterLink;
			}
		}

		/// <summary>
		/// Gets the RosterLink with the given RosterLinkID.
		/// </summary>
		public RosterLink SelectByPk(int RosterLinkID)
		{
			RosterLink rosterLink = null;
			// Searches only rows already loaded in memory and never queries the database; for id 5
			// the filter expression is RosterLinkID = '5'.
			DataRow[] rows = this.DataTable.Select(string.Format("RosterLinkID = '{0}'",RosterLinkID));

			// Returns null both when nothing matches and when more than one loaded row has the id.
			if (rows != null && rows.Length == 1)
				rosterLink = new RosterLink(this, rows[0]);

			return rosterLink;
		}
        #endregion

        #region overridden methods for IRowProvider
        /// <summary>
        /// Every column except the identity RosterLinkID is added, in the same order as the
        /// placeholders in the insert text.
        /// </summary>
        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command,RosterIDCol);
            AddParameter(command,TraxIDCol);
            AddParameter(command,IsLeaderCol);
            AddParameter(command,DefaultRoleCol);
            AddParameter(command,SeatPositionCol);
            AddParameter(command,StatusCol);
            AddParameter(command,RowIDCol);
            AddParameter(command,RowCreatedCol);
            AddParameter(command,RowVersionCol);
            AddParameter(command,RowStatusCol);
        }

        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command,RosterIDCol);
            AddParameter(command,TraxIDCol);
            AddParameter(command,IsLeaderCol);
            AddParameter(command,DefaultRoleCol);
            AddParameter(command,SeatPositionCol);
            AddParameter(command,StatusCol);
            AddParameter(command,RowIDCol);
            AddParameter(command,RowCreatedCol);
            AddParameter(command,RowVersionCol);
            AddParameter(command,RowStatusCol);
            // The key parameter comes last, matching its place in the WHERE clause of the update
            // text; keeping the order in step matters if the provider binds parameters by
            // position.
            AddParameter(command,RosterLinkIDCol);
        }

        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command,RosterLinkIDCol);
        }
        #endregion

        #region Wrapper for managing typed access
        /// <summary>
        /// Gets a read only, typed view into the underlying datatable.
        /// </summary>
        public IList<RosterLink> Rows
        {
            get
            {
                // A new wrapper is returned on every access; it reads through to the live
                // DataTable, so later fills show up in it.
                return new TypedReadOnlyTableWrapper(this);
            }
        }

        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<RosterLink>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table)
            {
            }

            public override RosterLink this[int index]
            {
                get
                {
                    // Builds a fresh RosterLink for each read, as the table indexer does.
                    return new RosterLink(Table, Table.DataTable.Rows[index]);
                }
                set
                {
                    // Assigning through the view is refused; rows are added through Add or
                    // AddNewRow.
                    NotSupported();
                }
            }
        }
        #endregion

        /// <summary>
		/// Fills the table by pk.
		/// </summary>
        public void FillByPk(int RosterLinkID)
        {
            // Unlike the other fill methods this one does not call Clear, so matching rows are
            // loaded on top of any rows already present.
            Parameter ppk1 = new Parameter(RosterLinkIDCol, RosterLinkID);
            AddSelectParameter(ppk1);
            this.SelectWhereText = " WHERE " + ppk1.Clause;
            Fill();
        }

        public void FillByActiveTraxID( int traxid )
        {
            // Empties the table first, so afterwards it holds only this query's rows.
            this.Clear();
            // Status greater than 0 counts as active here; rows with zero or negative status are
            // left out.
            Parameter pActiveLinks = new Parameter(StatusCol, 0, Parameter.Operator.GT);
            this.AddSelectParameter(pActiveLinks);
            Parameter pTraxID = new Parameter(TraxIDCol, traxid);
            this.AddSelectParameter(pTraxID);
            this.SelectWhereText = " WHERE " + pActiveLinks.Clause + " AND " + pTraxID.Clause;
            this.Fill();
        }

        /// <summary>
        /// Loads only rows with status above 0 for the roster, whereas the two-argument overload
        /// loads every status.
        /// </summary>
        public void FillByRosterID( int rosterid )
        {
            this.Clear();
            Parameter pActiveLinks = new Parameter(StatusCol, 0, Parameter.Operator.GT);
            this.AddSelectParameter(pActiveLinks);
            Parameter pRosterID = new Parameter(RosterIDCol, rosterid);
            this.AddSelectParameter(pRosterID);
            this.SelectWhereText = " WHERE " + pActiveLinks.Clause + " AND " + pRosterID.Clause;
            this.Fill();
        }

        /// <summary>
        /// Builds the same status above 0 and RosterID filter as FillByRosterID(int).
        /// </summary>
        public void FillByActiveRoster(int rosterid )
        {
            this.Clear();
            Parameter pActiveLinks = new Parameter(StatusCol, 0, Parameter.Operator.GT);
            this.AddSelectParameter(pActiveLinks);
            Parameter pRosterID = new Parameter(RosterIDCol, rosterid);
            this.AddSelectParameter(pRosterID);
            this.SelectWhereText = " WHERE " + pActiveLinks.Clause + " AND " + pRosterID.Clause;
            this.Fill();
        }


        public void FillByRosterLinkStatus(int rosterid, Enum_RosterMemberStatus status )
        {
            this.Clear();
            // Matches one exact status by its integer value, not the status above 0 test the other
            // roster fills use.
            Parameter pStatus = new Parameter(StatusCol, (int)status, Parameter.Operator.EQ);
            this.AddSelectParameter(pStatus);
            Parameter pRosterID = new Parameter(RosterIDCol, rosterid);
            this.AddSelectParameter(pRosterID);
            this.SelectWhereText = " WHERE " + pStatus.Clause + " AND " + pRosterID.Clause;
            this.Fill();
        }


        public RosterLink FillByRosterTraxID( int rosterid, int traxid )
        {
            // Clears the table first, so a returned row is always the first match loaded.
            return FillByRosterTraxID(rosterid, traxid, true);
        }

        public RosterLink FillByRosterTraxID(int rosterID, int traxID, bool clearTable)
        {
            // The row count is read only after this call, so oldrows counts just the rows that
            // were kept.
            this.Clear(clearTable);

            Parameter pRosterID = new Parameter(RosterIDCol, rosterID);
            Parameter pTraxID = new Parameter(TraxIDCol, traxID);

            this.AddSelectParameter(pRosterID);
            this.AddSelectParameter(pTraxID);

            StringBuilder builder = new StringBuilder(" where ");
            builder.AppendClause(pRosterID).Append(" and ");
            builder.AppendClause(pTraxID);

            this.SelectWhereText = builder.ToString();

            int oldrows = this.DataTable.Rows.Count;
            this.Fill();

            // Returns the first row this fill added. Example: 3 rows kept and 1 loaded gives a
            // count of 4 and returns this[3]; if nothing matches the count stays 3 and the result
            // is null.
            return oldrows < this.DataTable.Rows.Count ? this[oldrows] : null;
        }

        public void FillByRosterID(int rosterID, bool clearTable)
		{
			// With clearTable false, this roster's rows are appended after the rows already
			// loaded.
			this.Clear(clearTable);

            Parameter pRosterID = new Parameter(RosterIDCol, rosterID);
            this.AddSelectParameter(pRosterID);

            StringBuilder builder = new StringBuilder(" where ");
            builder.AppendClause(pRosterID);

            this.SelectWhereText = builder.ToString();
			this.Fill();
		}

        public void FillByTraxID(int traxID, bool clearTable)
        {
            // With clearTable false, this trax id's rows are appended after the rows already
            // loaded.
            this.Clear(clearTable);

            Parameter pTraxID = new Parameter(TraxIDCol, traxID);
            this.AddSelectParameter(pTraxID);

            StringBuilder builder = new StringBuilder(" where ");
            builder.AppendClause(pTraxID);

            this.SelectWhereText = builder.ToString();
            this.Fill();
        }

        /// <summary>
        /// a version of FillByRosterID that iterates over each roster result returns it to the caller
        /// </summary>
        public IEnumerable<RosterLink> EnumerateByRosterID(int rosterID, bool clearTable)
        {
            // As an iterator this body does not run until enumeration starts, so the fill happens
            // lazily and runs again each time the sequence is enumerated. oldrows is taken before
            // the fill, so only rows added by this fill are yielded.
            int oldrows = clearTable ? 0 : DataTable.Rows.Count;
            this.FillByRosterID(rosterID, clearTable);
            int newrows = this.DataTable.Rows.Count;
            // Indexes by position, so removing rows from the table during enumeration would shift
            // later rows out of range.
            for (int i = oldrows; i < newrows; i++)
            {
                yield return this[i];
            }
        }

        public IEnumerable<RosterLink> EnumerateByTraxID(int traxID, bool clearTable)
        {
            // Same lazy, refill-on-each-enumeration behaviour as EnumerateByRosterID; with
            // clearTable false, rows already present before the fill are skipped.
            int oldrows = clearTable ? 0 : DataTable.Rows.Count;
            this.FillByTraxID(traxID, clearTable);
            int newrows = this.DataTable.Rows.Count;
            for (int i = oldrows; i < newrows; i++)
            {
                yield return this[i];
            }
        }

        public RosterLink GetActiveLinks( int traxID, bool clearTable )
        {
            this.Clear(clearTable);

            Parameter pTraxID = new Parameter(TraxIDCol, traxID);
            // Not equal to 0 lets negative statuses through, unlike the greater-than-0 filters
            // used by the other active fills.
            Parameter pActiveLinks = new Parameter(StatusCol, 0, Parameter.Operator.NEQ); //not 0
            this.AddSelectParameter(pTraxID);
            this.AddSelectParameter(pActiveLinks);

            StringBuilder builder = new StringBuilder(" where ");
            builder.AppendClause(pTraxID).Append(" and ");
            builder.AppendClause(pActiveLinks);

            this.SelectWhereText = builder.ToString();

            int oldrows = this.DataTable.Rows.Count;
            this.Fill();

            // Returns only the first active link added by this fill, even when several match, or
            // null when none do.
            return oldrows < this.DataTable.Rows.Count ? this[oldrows] : null;
        }

        /// <summary>
        /// A method that does an "upsert"..  if the row is there it is updated, if its not, its added then committed to the DB
        /// </summary>
        public RosterLink AddUpdate(int RosterID, int TraxID, string DefaultRole, int Status, string seatPosition, bool isLeader)
        {
            RosterLink rl = null;
            // This overload clears the table, so row 0 below is a loaded match for both ids, not a
            // leftover row.
            this.FillByRosterTraxID(RosterID, TraxID);
            if (this.DataTable.Rows.Count > 0)
            {
                rl = this.Rows[0];
            }
            else
            {
                // The new row gets RosterID and TraxID here; RosterLinkID is left unset because
                // the insert leaves that column for the database to fill.
                rl = this.AddNewRow();
                rl.RosterID = RosterID;
                rl.TraxID = TraxID;
            }

            // These four fields are written on both the existing and the new row, so they always
            // end up with the values passed in.
            rl.DefaultRole = DefaultRole;
            rl.Status = Status;
            rl.SeatPosition = seatPosition;
            rl.IsLeader = isLeader;

            // Writes the change back at once; a new row is inserted and an existing one is
            // updated.
            this.Update();
            return rl;
        }
	}
}
