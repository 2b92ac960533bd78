/*
 * Maps the Roster table between the database and an in-memory DataTable and hands rows out as
 * Roster wrapper objects. Static Column descriptors, a shared column dictionary and fixed SQL
 * texts are built once and given to the Table base class by each instance's constructor, which
 * also builds the DataTable schema in ColumnOrdinal order. Fill methods register select
 * parameters, set a WHERE suffix and call Fill; some clear the table first and FillByPk does not.
 * The AddUpdate methods load a matching row or add a new one, set TraxID and Status, and call
 * Update to save the result.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model;

namespace Elledor.DataAccess.Model.Incident
{
    /// <summary>
    /// Represents the Roster table
    /// </summary>
    public class RosterTable : Table
    {
        #region Static members
        private static readonly string _model = "Incident";
        private static readonly string _tableName = "Roster";
        /// <summary>
        /// RosterID is the identity and only key column, so insert leaves it out and update and
        /// delete use it only in WHERE.
        /// </summary>
        private static readonly string _identityColumn = Roster.C_ROSTERID;
        private static readonly string[] _primaryKeyColumns = { Roster.C_ROSTERID };

        internal static readonly Column RosterIDCol = new Column(Roster.C_ROSTERID, "Int32", "@" + Roster.C_ROSTERID, false, 0, false);
        internal static readonly Column TraxIDCol = new Column(Roster.C_TRAXID, "Int32", "@" + Roster.C_TRAXID, false, 0, false);
        internal static readonly Column StatusCol = new Column(Roster.C_STATUS, "Int32", "@" + Roster.C_STATUS, false, 0, false);
        internal static readonly Column RowIDCol = new Column(Roster.C_ROWID, "Guid", "@" + Roster.C_ROWID, false, 0, false);
        internal static readonly Column RowCreatedCol = new Column(Roster.C_ROWCREATED, "DateTime", "@" + Roster.C_ROWCREATED, false, 0, false);
        internal static readonly Column RowVersionCol = new Column(Roster.C_ROWVERSION, "DateTime", "@" + Roster.C_ROWVERSION, false, 0, false);
        internal static readonly Column RowStatusCol = new Column(Roster.C_ROWSTATUS, "String", "@" + Roster.C_ROWSTATUS, false, 1, false);

        /// <summary>
        /// Filled once by the static constructor and shared as Columns by every RosterTable
        /// instance.
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();
        private static readonly string _selectCommandText = @"SELECT RosterID, TraxID, Status, RowID, RowCreated, RowVersion, RowStatus FROM Roster";
        private static readonly string _insertCommandText = @"INSERT INTO Roster(TraxID, Status, RowID, RowCreated, RowVersion, RowStatus) VALUES (@TraxID, @Status, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        private static readonly string _updateCommandText = @"UPDATE Roster SET TraxID = @TraxID, Status = @Status, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE RosterID = @RosterID";
        private static readonly string _deleteCommandText = @"DELETE FROM Roster WHERE RosterID = @RosterID";

        /// <summary>
        /// Enumerates the schema of the Roster table.
        /// </summary>
        public enum ColumnOrdinal
        {
            /// <summary>
            /// Each value equals the position at which the constructor adds that DataColumn, from
            /// RosterID at 0 to RowStatus at 6.
            /// </summary>
            RosterID,
            TraxID,
            Status,
            RowID,
            RowCreated,
            RowVersion,
            RowStatus
        }


        static RosterTable()
        {
            ColumnsDict[Roster.C_ROSTERID] = RosterIDCol;
            ColumnsDict[Roster.C_TRAXID] = TraxIDCol;
            ColumnsDict[Roster.C_STATUS] = StatusCol;
            ColumnsDict[Roster.C_ROWID] = RowIDCol;
            ColumnsDict[Roster.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[Roster.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[Roster.C_ROWSTATUS] = RowStatusCol;

        }

        public static Column GetColumn(string name)
		{
			Column result = null;
			// Returns null for an unknown name; a null name makes the dictionary throw
			// ArgumentNullException.
			ColumnsDict.TryGetValue(name, out result);
			return result;
		}
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the RosterTable class.
        /// </summary>
		public RosterTable() : base(_model, _tableName)
		{
            this.IdentityColumn = _identityColumn;
            this.PrimaryKeyColumns = _primaryKeyColumns;
            this.Columns = ColumnsDict;
            this.SelectCommandText = _selectCommandText;
            this.InsertCommandText = _insertCommandText;
            this.UpdateCommandText = _updateCommandText;
            this.DeleteCommandText = _deleteCommandText;

            _table.Columns.Add(new DataColumn(Roster.C_ROSTERID, typeof(System.Int32)));
            _table.Columns.Add(new DataColumn(Roster.C_TRAXID, typeof(System.Int32)));
            _table.Columns.Add(new DataColumn(Roster.C_STATUS, typeof(System.Int32)));
            _table.Columns.Add(new DataColumn(Roster.C_ROWID, typeof(System.Guid)));
            // RowCreated and RowVersion are held as UTC DateTime values in the DataTable.
            _table.Columns.Add(new DataColumn(Roster.C_ROWCREATED, typeof(System.DateTime)){DateTimeMode = System.Data.DataSetDateTime.Utc});
            _table.Columns.Add(new DataColumn(Roster.C_ROWVERSION, typeof(System.DateTime)){DateTimeMode = System.Data.DataSetDateTime.Utc});
            _table.Columns.Add(new DataColumn(Roster.C_ROWSTATUS, typeof(System.String)));
		}
        #endregion

        #region methods

		/// <summary>
		/// Insert a new row of the type that corresponds to this table.  
        /// The row is not added to the in-memory store the user must call Table.Add.
		/// </summary>
		public Roster NewRow()
		{
			// The row is detached until Add is called, so it is not part of Rows and is not saved
			// by Update.
			DataRow row = _table.NewRow();
			return new Roster(this, row);
		}
		
		/// <summary>
		/// Insert a new row of the type that corresponds to this table.  
        /// The row is added to the in-memory store the user must still call Table.Update
		/// </summary>
		public Roster AddNewRow()
		{
            Roster row = NewRow();
			this.Add(row);
			return row;
		}

		/// <summary>
		/// Gets the Roster at the given index.
		/// </summary>
		public Roster this[int idx]
		{
			get 
			{ 
				DataRow row = this.DataTable.Rows[idx];
				Roster roster = new Roster(this, row);
				return roster;
			}
		}

		/// <summary>
		/// Gets the Roster with the given RosterID.
		/// </summary>
		public Roster SelectByPk(int RosterID)
		{
			Roster roster = null;
			// Looks only at rows already in memory and returns null unless exactly one matches.
			DataRow[] rows = this.DataTable.Select(string.Format("RosterID = '{0}'",RosterID));

			if (rows != null && rows.Length == 1)
				roster = new Roster(this, rows[0]);

			return roster;
		}
        #endregion

        #region overridden methods for IRowProvider
        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command,TraxIDCol);
            AddParameter(command,StatusCol);
            AddParameter(command,RowIDCol);
            AddParameter(command,RowCreatedCol);
            AddParameter(command,RowVersionCol);
            AddParameter(command,RowStatusCol);
        }

        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command,TraxIDCol);
            AddParameter(command,StatusCol);
            AddParameter(command,RowIDCol);
            AddParameter(command,RowCreatedCol);
            AddParameter(command,RowVersionCol);
            AddParameter(command,RowStatusCol);
            // RosterID is added last to match its place in the update WHERE clause.
            AddParameter(command,RosterIDCol);
        }

        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command,RosterIDCol);
        }
        #endregion

        #region Wrapper for managing typed access
        /// <summary>
        /// Gets a read only, typed view into the underlying datatable.
        /// </summary>
        public IList<Roster> Rows
        {
            get
            {
                // A new read-only view over the live DataTable on every access; assigning through
                // it calls NotSupported.
                return new TypedReadOnlyTableWrapper(this);
            }
        }

        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<Roster>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table)
            {
            }

            public override Roster this[int index]
            {
                get
                {
                    return new Roster(Table, Table.DataTable.Rows[index]);
                }
                set
                {
                    NotSupported();
                }
            }
        }
        #endregion

        /// <summary>
		/// Fills the table by pk.
		/// </summary>
        public void FillByPk(int RosterID)
        {
            // No Clear call here, so the loaded roster is appended to whatever rows the table
            // already holds.
            Parameter ppk1 = new Parameter(RosterIDCol, RosterID);
            AddSelectParameter(ppk1);
            this.SelectWhereText = " WHERE " + ppk1.Clause;
            Fill();
        }

        public void FillActive()
        {
            this.Clear();
            // Keeps only rosters whose status is above 0.
            Parameter pActiveRows = new Parameter(StatusCol, 0, Parameter.Operator.GT);
            this.AddSelectParameter(pActiveRows);
            this.SelectWhereText = " WHERE " + pActiveRows.Clause;
            this.Fill();
        }


        /// <summary>
        /// fills the row by RosterID which is also our pk
        /// </summary>
        public void FillByRosterId(string p)
        {
            this.Clear();
            // The key value is passed as the string given, not parsed to an int; the table is
            // cleared first, unlike FillByPk.
            Parameter pRosterID = new Parameter(RosterIDCol, p);
            this.AddSelectParameter(pRosterID);
            this.SelectWhereText = " WHERE " + pRosterID.Clause;
            this.Fill();
        }

        public Roster FillByTraxID( int traxID )
        {
            // Clears the table, so a returned roster is the first loaded match for the trax id.
            return FillByTraxID(traxID, true);
        }

        public Roster FillByTraxID(int traxID, bool clearTable)
        {
            this.Clear(clearTable);

            Parameter pTraxID = new Parameter(TraxIDCol, traxID);

            this.AddSelectParameter(pTraxID);

            this.SelectWhereText = " where " + pTraxID.Clause;

            int oldrows = this.DataTable.Rows.Count;
            this.Fill();

            // Returns the first row added by this fill. Example: with 2 rows kept and 1 loaded,
            // the count becomes 3 and this[2] is returned; with none loaded, null.
            return oldrows < this.DataTable.Rows.Count ? this[oldrows] : null;
        }

        public Roster AddUpdateByTraxID(int traxid, int status)
        {
            Roster r = null;
            // The table is cleared by this overload, so Rows[0] below can only be a roster loaded
            // for this trax id.
            this.FillByTraxID(traxid);
            if (this.DataTable.Rows.Count > 0)
            {
                r = this.Rows[0];
            }
            else
            {
                r = this.AddNewRow();
                // Only a new row needs TraxID set, since a loaded row already matched on it.
                r.TraxID = traxid;
            }
            r.Status = status;

            // Saves at once, inserting the new row or updating the existing one.
            this.Update();
            return r;
        }

        /// <summary>
        /// FillByPk does not clear the table, so the roster is taken from the rows this call loaded
        /// rather than from this[0]. A new row gets its key from the database, not from rosterID.
        /// </summary>
        public Roster AddUpdate(int rosterID, int traxid, int status)
        {
            Roster r = null;
            int oldrows = this.DataTable.Rows.Count;
            this.FillByPk(rosterID);
            // The comparison against the earlier count tells whether this call loaded a row,
            // whatever rows were already in the table.
            if (this.DataTable.Rows.Count > oldrows)
            {
                r = this[oldrows];
            }
            else
            {
                r = this.AddNewRow();
            }
            // Written on both paths, so an existing roster can move to a different trax id.
            r.TraxID = traxid;
            r.Status = status;

            this.Update();
            return r;
        }	
	}
}
