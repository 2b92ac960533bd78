/*
 * Maps the IncidentTrax database table onto an in-memory DataTable and supplies filtered loads,
 * in-memory lookups and add-or-update helpers for its rows. Query methods set select parameters
 * and a WHERE fragment, then call the inherited Fill. Row counts taken before and after Fill pick
 * out the rows it added. IncidentTrax wrappers are built on demand over those DataRows.
 * AddUpdateIncidentTrax and GetOrCreate load a row by trax and incident, create or change it, and
 * call Update only when the row reports a change. The select text, the DataTable schema and the
 * Cols enum list the fifteen columns in one order.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Text;
using Elledor.DataAccess.Common;
using System.Linq;

namespace Elledor.DataAccess.Model.Incident
{
    /// <summary>
    /// Every instance shares the static descriptors, dictionary and command texts, and its
    /// constructor adds its own DataTable columns.
    /// </summary>
    public class IncidentTraxTable : Table
    {
        #region SQL
        private static readonly string _model = "Incident";
        private static readonly string _tableName = "IncidentTrax";
        /// <summary>
        /// IncidentTraxID is both the identity column and the only primary key column. This is why
        /// the insert text leaves it out and the update and delete texts match on it.
        /// </summary>
        private static readonly string _identityColumn = IncidentTrax.C_INCIDENTTRAXID;
        private static readonly string[] _primaryKeyColumns = new string[] { IncidentTrax.C_INCIDENTTRAXID};

        /// <summary>
        /// Each descriptor's third argument is the column name with an @ prefix, matching the
        /// placeholders in the command texts below. The parameter-binding methods near the end of
        /// the class bind commands through these descriptors.
        /// </summary>
        internal static readonly Column IncidentTraxIDCol = new Column(IncidentTrax.C_INCIDENTTRAXID, "Int32", "@" + IncidentTrax.C_INCIDENTTRAXID, false, 0, false);
        internal static readonly Column StatusCodeCol = new Column(IncidentTrax.C_STATUSCODE, "String", "@" + IncidentTrax.C_STATUSCODE, true, 15, true);
        internal static readonly Column IncidentIDCol = new Column(IncidentTrax.C_INCIDENTID, "Int32", "@" + IncidentTrax.C_INCIDENTID, false, 0, false);
        internal static readonly Column TraxIDCol = new Column(IncidentTrax.C_TRAXID, "Int32", "@" + IncidentTrax.C_TRAXID, false, 0, false);
        internal static readonly Column IncidentAssignmentIDCol = new Column(IncidentTrax.C_INCIDENTASSIGNMENTID, "Int32", "@" + IncidentTrax.C_INCIDENTASSIGNMENTID, true, 0, false);
        internal static readonly Column IncidentDeviceIDCol = new Column(IncidentTrax.C_INCIDENTDEVICEID, "Int32", "@" + IncidentTrax.C_INCIDENTDEVICEID, false, 0, false);
        internal static readonly Column LocationIDCol = new Column(IncidentTrax.C_LOCATIONID, "Int32", "@" + IncidentTrax.C_LOCATIONID, true, 0, false);
        internal static readonly Column AssignedLocationIDCol = new Column(IncidentTrax.C_ASSIGNEDLOCATIONID, "Int32", "@" + IncidentTrax.C_ASSIGNEDLOCATIONID, true, 0, false);
        internal static readonly Column IsLeaderCol = new Column(IncidentTrax.C_ISLEADER, "Boolean", "@" + IncidentTrax.C_ISLEADER, true, 0, true);
        internal static readonly Column AssignmentRoleCol = new Column(IncidentTrax.C_ASSIGNMENTROLE, "String", "@" + IncidentTrax.C_ASSIGNMENTROLE, true, 20, true);
        internal static readonly Column SeatPositionCol = new Column(IncidentTrax.C_SEATPOSITION, "String", "@" + IncidentTrax.C_SEATPOSITION, true, 1, true);
        internal static readonly Column RowIDCol = new Column(IncidentTrax.C_ROWID, "Guid", "@" + IncidentTrax.C_ROWID, false, 0, true);
        internal static readonly Column RowCreatedCol = new Column(IncidentTrax.C_ROWCREATED, "DateTime", "@" + IncidentTrax.C_ROWCREATED, false, 0, true);
        internal static readonly Column RowVersionCol = new Column(IncidentTrax.C_ROWVERSION, "DateTime", "@" + IncidentTrax.C_ROWVERSION, false, 0, true);
        internal static readonly Column RowStatusCol = new Column(IncidentTrax.C_ROWSTATUS, "String", "@" + IncidentTrax.C_ROWSTATUS, false, 1, false);


        /// <summary>
        /// The static constructor fills this dictionary. Static field initializers run before the
        /// static constructor body, so every descriptor above already exists when it is stored.
        /// Each instance's Columns property points at this one dictionary.
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

        /// <summary>
        /// Query methods supply only the WHERE part, through SelectWhereText.
        /// </summary>
        private static readonly string _selectCommandText = "SELECT IncidentTraxID, StatusCode, IncidentID, TraxID, IncidentAssignmentID, IncidentDeviceID, LocationID, AssignedLocationID, IsLeader, AssignmentRole, SeatPosition, RowID, RowCreated, RowVersion, RowStatus FROM IncidentTrax";
        /// <summary>
        /// The placeholders follow the same order that AddInsertParameters binds them in.
        /// </summary>
        private static readonly string _insertCommandText = "INSERT INTO IncidentTrax(StatusCode, IncidentID, TraxID, IncidentAssignmentID, IncidentDeviceID, LocationID, AssignedLocationID, IsLeader, AssignmentRole, SeatPosition, RowID, RowCreated, RowVersion, RowStatus) VALUES (@StatusCode, @IncidentID, @TraxID, @IncidentAssignmentID, @IncidentDeviceID, @LocationID, @AssignedLocationID, @IsLeader, @AssignmentRole, @SeatPosition, @RowID, @RowCreated, @RowVersion, @RowStatus)";
        /// <summary>
        /// Writes every non-key column and matches the row on IncidentTraxID, which
        /// AddUpdateParameters binds last.
        /// </summary>
        private static readonly string _updateCommandText = "UPDATE IncidentTrax SET StatusCode = @StatusCode, IncidentID = @IncidentID, TraxID = @TraxID, IncidentAssignmentID = @IncidentAssignmentID, IncidentDeviceID = @IncidentDeviceID, LocationID = @LocationID, AssignedLocationID = @AssignedLocationID, IsLeader = @IsLeader, AssignmentRole = @AssignmentRole, SeatPosition = @SeatPosition, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE IncidentTraxID = @IncidentTraxID";
        private static readonly string _deleteCommandText = "DELETE FROM IncidentTrax WHERE IncidentTraxID = @IncidentTraxID";
        #endregion


        /// <summary>
        /// Fills the current Incident Trax entry by incident 
        /// </summary>
        /// <param name="incidentId">Incident ID</param>
        /// <param name="traxId">Trax ID</param>
        /// <returns>The incident trax </returns>
        public IncidentTrax FillByUniqueID(int traxID, int incidentID)
        {
            // Passes false for clearTable. The two-argument FillByIncidentAssignment list overload
            // passes true instead.
            return FillByUniqueID(traxID, incidentID, false);
        }

        /// <summary>
        /// Fills the current Incident Trax entry by incident 
        /// </summary>
        /// <param name="incidentId">Incident ID</param>
        /// <param name="traxId">Trax ID</param>
        /// <param name="clearTable">Indicate whether current table content is to be cleared </param>
        /// <returns>The incident trax </returns>
        public IncidentTrax FillByUniqueID(int traxID, int incidentID, bool clearTable)
        {
            // clearTable is passed straight to the inherited Clear(bool).
            Clear(clearTable);

            Parameter f1 = new Parameter(TraxIDCol, traxID);
            Parameter f2 = new Parameter(IncidentIDCol, incidentID);

            AddSelectParameter(f1);
            AddSelectParameter(f2);

            var cll1 = f1.Clause;
            var cll2 = f2.Clause;

            // Builds " WHERE ", the trax clause, " AND ", then the incident clause, using the
            // AppendClause builder extension. The 32 is only the starting capacity.
            SelectWhereText = new StringBuilder(" WHERE ", 32)
                .AppendClause(f1)
                .Append(" AND ")
                .AppendClause(f2)
                .ToString();

            // The count before Fill finds the first row that Fill added, even when older rows were
            // kept. Example: 4 rows before and 5 after returns this[4], while 4 before and 4 after
            // returns null. If several rows match, only the first added row is returned.
            var originalCount = DataTable.Rows.Count;
            Fill();

            return DataTable.Rows.Count > originalCount ? this[originalCount] : null;
        }

        /// <summary>
        /// Calls Clear() without an argument and returns nothing, so callers read the loaded rows
        /// through Rows or the indexer.
        /// </summary>
        public void FillByIncidentAssignment(int incidentId, int incidentAssignmentId)
        {
            Clear();

            Parameter f1 = new Parameter(IncidentIDCol, incidentId);
            Parameter f2 = new Parameter(IncidentAssignmentIDCol, incidentAssignmentId);

            AddSelectParameter(f1);
            AddSelectParameter(f2);

            var cll1 = f1.Clause;
            var cll2 = f2.Clause;

            // The 12 is the length of the two literals, 7 for " where " and 5 for " and ", so the
            // capacity equals the final length. Example: clauses of 20 and 30 characters give a
            // capacity of 62.
            int len = cll2.Length + cll1.Length + 12;

            SelectWhereText = new StringBuilder(len)
                .Append(" where ")
                .Append(cll1)
                .Append(" and ")
                .Append(cll2)
                .ToString();

            Fill();
        }

        public IEnumerable<IncidentTrax> FillByIncidentAssignment(int incidentId, IEnumerable<int> incidentAssignmentIDs)
        {
            // Defaults clearTable to true.
            return FillByIncidentAssignment(incidentId, incidentAssignmentIDs, true);
        }

        public IEnumerable<IncidentTrax> FillByIncidentAssignment(int incidentID, IEnumerable<int> incidentAssignmentIDs, bool clearTable)
        {
            Clear(clearTable);

            // Only the incident ID is bound as a parameter. The assignment IDs go into the SQL
            // text through DataUtility.
            Parameter f1 = new Parameter(IncidentIDCol, incidentID);
            var cll1 = f1.Clause;
            AddSelectParameter(f1);

            // The text ends with the column name and a space, so the helper's output follows
            // IncidentAssignmentID directly. The 96 is only a starting capacity.
            var sb = new StringBuilder(cll1.Length + 96)
                .Append(" where ")
                .Append(cll1)
                .Append(" and ")
                .Append(IncidentAssignmentIDCol.Name)
                .Append(' ')
                ;

            DataUtility.ItemsToSQLInString<int>(incidentAssignmentIDs, sb, false);

            SelectWhereText = sb.ToString();

            // origCount is read after Clear, so it counts whatever rows remained. Example: 3 rows
            // before and 5 after gives a window that starts at 3 and holds 2 rows.
            int origCount = DataTable.Rows.Count;
            Fill();

            var newCount = DataTable.Rows.Count;

            return new PartialEnumerable<IncidentTrax>(this.Rows, origCount, newCount - origCount);
        }

        public IncidentTrax AddUpdateIncidentTrax(
            int traxID,
            int incidentID,
            int incidentDeviceID,
            int? incidentAssignmentID,
            int? locationID,
            int? assignedLocationID)
        {
            return AddUpdateIncidentTrax(
                traxID,
                incidentID,
                incidentDeviceID,
                incidentAssignmentID, 
                locationID, 
                assignedLocationID, 
                null, 
                null, 
                null);
        }

        public IncidentTrax AddUpdateIncidentTrax(
            int traxID,
            int incidentID,
            int incidentDeviceID,
            int? incidentAssignmentID,
            int? locationID,
            int? assignedLocationID,
            string assignmentRole,
            string seatPosition,
            bool? isLeader)
        {
            // A null ID becomes int.MinValue, the value these rows hold for an absent ID. Example:
            // a null incidentAssignmentID against a stored int.MinValue is no change. Against a
            // stored 12, it changes the row to int.MinValue.
            var assignmentID = incidentAssignmentID ?? int.MinValue;
            var assignedLocID = assignedLocationID ?? int.MinValue;
            var locID = locationID ?? int.MinValue;

            // Passes true for clearTable, whereas GetOrCreate keeps the rows already loaded.
            var rr = this.FillByUniqueID(traxID, incidentID, true);
            if (rr == null)
            {
                // A new row takes every argument as given. A null isLeader becomes false, and a
                // null role or seat is stored as null.
                rr = this.AddNewRow();
                rr.AssignedLocationID = assignedLocID;
                rr.AssignmentRole = assignmentRole;
                rr.IncidentAssignmentID = assignmentID;
                rr.IncidentDeviceID = incidentDeviceID;
                rr.IncidentID = incidentID;
                rr.IsLeader = isLeader ?? false;
                rr.IsNew = true;
                rr.LocationID = locID;
                rr.SeatPosition = seatPosition;
                rr.TraxID = traxID;
            }
            else
            {
                // On an existing row, a differing ID argument always overwrites the stored value,
                // and a null ID counts as int.MinValue. A null assignmentRole, seatPosition or
                // isLeader leaves the stored value untouched. Leader changes set
                // IsLeadershipUpdated, and every other change sets IsMovementUpdated.
                if (rr.AssignedLocationID != assignedLocID)
                {
                    rr.AssignedLocationID = assignedLocID;
                    rr.IsMovementUpdated = true;
                }
                if (assignmentRole != null && !rr.AssignmentRole.DBEquals(assignmentRole))
                {
                    rr.AssignmentRole = assignmentRole;
                    rr.IsMovementUpdated = true;
                }
                if (rr.IncidentAssignmentID != assignmentID)
                {
                    // The previous assignment is kept before it is overwritten. Example: a stored
                    // 12 changed to 15 leaves OldIncidentAssignmentID at 12, while a stored
                    // int.MinValue leaves it null.
                    rr.OldIncidentAssignmentID = rr.IncidentAssignmentID != int.MinValue ? (int?)rr.IncidentAssignmentID : null;

                    rr.IncidentAssignmentID = assignmentID;
                    rr.IsMovementUpdated = true;
                }
                if (isLeader != null &&
                    rr.IsLeader != isLeader)
                {
                    rr.IsLeader = isLeader.Value;
                    rr.IsLeadershipUpdated = true;
                }
                if (rr.LocationID != locID)
                {
                    rr.LocationID = locID;
                    rr.IsMovementUpdated = true;
                }
                if (seatPosition != null && !rr.SeatPosition.DBEquals(seatPosition))
                {
                    rr.SeatPosition = seatPosition;
                    rr.IsMovementUpdated = true;
                }
            }

            // Update if current incident trax instance has been updated.
            if (rr.IsUpdated)
            {
                Update();
            }

            return rr;
        }

        public void FillByIncident(int incidentID)
        {
            // -1 fails the traxID > 0 test, so only the incident filter applies.
            FillByIncident(incidentID, -1);
        }

        public void FillByIncident(int incidentID, int traxID)
        {
            FillByIncident(incidentID, traxID, false);
        }

        /// <summary>
        /// The WHERE text and parameters are set even when checkFirst ends the call before Fill.
        /// </summary>
        public void FillByIncident(int incidentID, int traxID, bool checkFirst)
        {
            Clear();

            StringBuilder stb = new StringBuilder(" WHERE ");

            Parameter pms_0 = new Parameter(IncidentIDCol, incidentID);

            AddSelectParameter(pms_0);
            stb.Append(pms_0.Clause);

            // A traxID of zero or less drops the trax filter.
            if (traxID > 0)
            {
                Parameter pms_1 = new Parameter(TraxIDCol, traxID);

                AddSelectParameter(pms_1);
                stb.Append(" AND ");
                stb.Append(pms_1.Clause);
            }

            SelectWhereText = stb.ToString();

            // SelectByIncident searches only the rows that DataTable holds after Clear(). If any
            // row matches this incident and trax, Fill is skipped.
            if (checkFirst && SelectByIncident(incidentID, traxID).Length > 0)
            {
                return;
            }

            Fill();
        }

        /// <summary>
        /// Uses the same filter as FillByUniqueID, but calls Clear() and returns nothing.
        /// </summary>
        public void FillByTraxIDAndIncidentID(int TraxID, int IncidentID)
        {
            Clear();

            Parameter pms_0 = new Parameter(TraxIDCol, TraxID);
            AddSelectParameter(pms_0);

            Parameter pms_1 = new Parameter(IncidentIDCol, IncidentID);
            AddSelectParameter(pms_1);

            SelectWhereText = String.Format(" WHERE {0} AND {1}", pms_0.Clause, pms_1.Clause);
            Fill();
        }

        /// <summary>
        /// A call with one int binds here rather than to the params overload. C# prefers a method
        /// that applies in normal form over one that needs expanded params.
        /// </summary>
        public void FillByTraxID(int traxID)
        {
            Clear();

            Parameter pms_0 = new Parameter(TraxIDCol, traxID);
            AddSelectParameter(pms_0);

            SelectWhereText = String.Format(" WHERE {0}", pms_0.Clause);
            Fill();
        }

        /// <summary>
        /// An empty array returns after clearing the select parameters, with no fill and
        /// SelectWhereText left as it was. Only the single-ID path reaches Clear, through
        /// FillByTraxIDAndIncidentID.
        /// </summary>
        public void FillByTraxID(int IncidentID, params int[] TraxIDs)
        {
            ClearSelectParameters();

            if (TraxIDs.Length < 1)
            {
                return;
            }

            if (TraxIDs.Length == 1)
            {
                FillByTraxIDAndIncidentID(TraxIDs[0], IncidentID);
            }
            else
            {
                Parameter pms_0 = new Parameter(IncidentIDCol, IncidentID);
                AddSelectParameter(pms_0);

                // The trax IDs are written into the SQL text by DataUtility, right after the
                // column name. Only the incident ID is bound as a parameter.
                SelectWhereText = String.Format(" WHERE {0} {1} AND {2}", TraxIDCol.Name, DataUtility.ArrayToSQLInString(TraxIDs), pms_0.Clause);
                Fill();
            }
        }

        public IncidentTrax[] SelectByTraxID(int traxID)
        {
            // Evaluates a DataTable expression over rows already in memory and does not query the
            // database. No match gives an empty array.
            DataRow[] _rows = DataTable.Select(String.Format("{0} = {1}", IncidentTrax.C_TRAXID, traxID));

            IncidentTrax[] _incidentTraxRows = new IncidentTrax[_rows.Length];
            for (int i = 0; i < _incidentTraxRows.Length; i++)
            {
                _incidentTraxRows[i] = new IncidentTrax(this, _rows[i]);
            }

            return _incidentTraxRows;
        }

        public IncidentTrax[] SelectByIncidentAssignment(int incidentAssignmentID)
        {
            // Searches in memory like SelectByTraxID, but keyed on the assignment column.
            DataRow[] _rows = DataTable.Select(String.Format("{0} = {1}", IncidentTrax.C_INCIDENTASSIGNMENTID, incidentAssignmentID));

            IncidentTrax[] _incidentTraxRows = new IncidentTrax[_rows.Length];
            for (int i = 0; i < _incidentTraxRows.Length; i++)
            {
                _incidentTraxRows[i] = new IncidentTrax(this, _rows[i]);
            }

            return _incidentTraxRows;
        }

        public IncidentTrax[] SelectByIncident(int incidentID, int traxID)
        {
            // Both conditions must hold. FillByIncident uses this method for its checkFirst test.
            DataRow[] _rows = DataTable.Select(String.Format("{0} = {1} and {2} = {3}", IncidentTrax.C_INCIDENTID, incidentID, IncidentTrax.C_TRAXID, traxID));

            IncidentTrax[] _incidentTraxRows = new IncidentTrax[_rows.Length];
            for (int i = 0; i < _incidentTraxRows.Length; i++)
            {
                _incidentTraxRows[i] = new IncidentTrax(this, _rows[i]);
            }

            return _incidentTraxRows;
        }

        /// <summary>
        /// The single-ID call binds to FillByPk(int) near the end of the class, by the same
        /// overload rule as FillByTraxID. Neither path calls Clear.
        /// </summary>
        public void FillByPk(params int[] IncidentTraxIDs)
        {
            ClearSelectParameters();

            if (IncidentTraxIDs.Length < 1)
            {
                return;
            }

            if (IncidentTraxIDs.Length == 1)
            {
                FillByPk(IncidentTraxIDs[0]);
            }
            else
            {
                // The IDs are inlined in the SQL text, so no select parameter is added.
                SelectWhereText = String.Format(" WHERE {0} {1}", IncidentTraxIDCol.Name, DataUtility.ArrayToSQLInString(IncidentTraxIDs));
                Fill();
            }
        }

        /// <summary>
        /// Fill The Table By the Specified Primary Key Column
        /// </summary>
        /// <param name="incidentTraxID"></param>
        /// <returns>The incident trax inserted or null instance if no fill occured.</returns>
        public IncidentTrax FillByPk(int incidentTraxID, bool clearTable)
        {
            Clear(clearTable);

            Parameter pms_0 = new Parameter(IncidentTraxIDCol, incidentTraxID);
            AddSelectParameter(pms_0);

            SelectWhereText = " where " + pms_0.Clause;
            // Uses the same before-and-after count as FillByUniqueID, returning the first added
            // row or null when none was added.
            var origCount = DataTable.Rows.Count;
            Fill();

            return DataTable.Rows.Count > origCount ? this[origCount] : null;
        }

        /// <summary>
        /// Fills the table with rows having the specified assignment id and leadership state
        /// </summary>
        /// <param name="incidentAssignmentID"></param>
        /// <param name="isLeader"></param>
        public int FillByLeadership(int incidentAssignmentID, bool isLeader, bool clearTable)
        {
            Clear(clearTable);

            Parameter pms_0 = new Parameter(IncidentAssignmentIDCol, incidentAssignmentID);
            Parameter pms_1 = new Parameter(IsLeaderCol, isLeader);
            AddSelectParameter(pms_0);
            AddSelectParameter(pms_1);

            SelectWhereText = new StringBuilder(" where ", 64)
                .AppendClause(pms_0)
                .Append(" and ")
                .AppendClause(pms_1)
                .ToString();

            // Returns how many rows Fill added, not the total held. Example: 5 rows before and 8
            // after returns 3.
            var origCount = DataTable.Rows.Count;
            Fill();

            return DataTable.Rows.Count - origCount;
        }

        /// <summary>
        /// This is an iterator, so nothing runs, not even the fill, until enumeration starts. Each
        /// new enumeration runs the fill again.
        /// </summary>
        public IEnumerable<IncidentTrax> GetByLeadership(int incidentAssignmentID, bool isLeader, bool clearTable)
        {
            // Example: with clearTable false, 4 rows held and 3 added, the loop yields indices 4,
            // 5 and 6.
            var origCount = clearTable ? 0 : this.DataTable.Rows.Count;
            var addCount = FillByLeadership(incidentAssignmentID, isLeader, clearTable);

            // account for the fact that if clearTable parameter is true, the origCount will be ignored within FillByLeadership fill operation.
            for (int i = origCount; i < (origCount + addCount); i++)
            {
                yield return this[i];
            }
        }

        public static IncidentTrax GetOrCreate(int incidentID, int incidentDeviceID, int traxID, int? incidentAssignmentID, int? assignedLocationID, int? locationID, TableCache tc)
        {
            // Passes false, null and null for leader, role and seat. The full overload compares
            // every value, so an existing row that is a leader or has a role or seat is changed to
            // match.
            return GetOrCreate(incidentID, incidentDeviceID, traxID, incidentAssignmentID, assignedLocationID, locationID, false, null, null, tc);
        }

        public static IncidentTrax GetOrCreate(int incidentID, int incidentDeviceID, int traxID, int? incidentAssignmentID, bool isTeamLeader, string role, string seatPosition, TableCache tc)
        {
            // Passes null for both locations. These become int.MinValue, which clears any stored
            // location on an existing row.
            return GetOrCreate(incidentID, incidentDeviceID, traxID, incidentAssignmentID, null, null, isTeamLeader, role, seatPosition, tc);
        }

        public static IncidentTrax GetOrCreate(int incidentID, int incidentDeviceID, int traxID, int? incidentAssignmentID, int? assignedLocationID, int? locationID, bool isTeamLeader, string role, string seatPosition, TableCache tc)
        {
            // Works on the table obtained from tc. The FillByUniqueID call below passes false, so
            // rows already held there are kept.
            var itt = tc.GetTable<IncidentTraxTable>(false);

            IncidentTrax r = itt.FillByUniqueID(traxID, incidentID);

            if (r == null)
            {
                r = itt.AddNewRow();
                r.AssignedLocationID = assignedLocationID ?? int.MinValue;
                r.AssignmentRole = role;
                r.IncidentAssignmentID = incidentAssignmentID ?? int.MinValue;
                r.IncidentDeviceID = incidentDeviceID;
                r.IncidentID = incidentID;
                r.IsLeader = isTeamLeader;
                r.LocationID = locationID ?? int.MinValue;
                r.SeatPosition = seatPosition;
                r.TraxID = traxID;
                r.IsNew = true;
            }
            else
            {
                // A null assignedLocationID is compared as int.MinValue, so it clears a stored
                // value and counts as a change only when a real value was stored.
                if (r.AssignedLocationID != (assignedLocationID ?? int.MinValue))
                {
                    r.AssignedLocationID = assignedLocationID ?? int.MinValue;
                    r.IsMovementUpdated = true;
                }
                // A null role is compared and stored like any other value here, whereas
                // AddUpdateIncidentTrax ignores a null role. The same holds for the seat below.
                if (!r.AssignmentRole.DBEquals(role))
                {
                    r.AssignmentRole = role;
                    r.IsMovementUpdated = true;
                }
                // Same rule as for the location: null is compared as int.MinValue. The old value
                // is kept first for reporting, with int.MinValue turned into null.
                if (r.IncidentAssignmentID != (incidentAssignmentID ?? int.MinValue))
                {
                    r.OldIncidentAssignmentID = r.IncidentAssignmentID != int.MinValue ? (int?)r.IncidentAssignmentID : null;

                    r.IncidentAssignmentID = incidentAssignmentID ?? int.MinValue;
                    r.IsMovementUpdated = true;
                }
                // isTeamLeader is always applied. A change to it sets IsLeadershipUpdated, apart
                // from the movement flag.
                if (r.IsLeader != isTeamLeader)
                {
                    r.IsLeader = isTeamLeader;
                    r.IsLeadershipUpdated = true;
                }
                if (r.LocationID != (locationID ?? int.MinValue))
                {
                    r.LocationID = locationID ?? int.MinValue;
                    r.IsMovementUpdated = true;
                }
                if (!r.SeatPosition.DBEquals(seatPosition))
                {
                    r.SeatPosition = seatPosition;
                    r.IsMovementUpdated = true;
                }
            }

            // Update if current incident trax instance has been updated.
            if (r.IsUpdated)
            {
                // Update runs on the table obtained from tc, and only when the row reports a
                // change.
                itt.Update();
            }

            return r;
        }

        /// <summary>
        /// Takes an IncidentTrax row being exported into set and also copies the SubscribeTrax row
        /// that matches its device and trax, passed in that order.
        /// </summary>
        public override void FillRowExtension(DataSet set, DataRow outRow)
        {
            int _traxID = (Int32)outRow[IncidentTrax.C_TRAXID];
            int _deviceID = (Int32)outRow[IncidentTrax.C_INCIDENTDEVICEID];

            // The helper table reuses this table's Transaction and KeyDict.
            SubscribeTraxTable _subscribeTraxTable = new SubscribeTraxTable();
            _subscribeTraxTable.Transaction = Transaction;
            _subscribeTraxTable.KeyDict = KeyDict;

            _subscribeTraxTable.FillByUniqueID(_deviceID, _traxID, false);
            // Only an exact single match is copied. No row or several rows add nothing.
            if (_subscribeTraxTable.DataTable.Rows.Count == 1)
            {
                int _subscribeTraxID = _subscribeTraxTable[0].SubscribeTraxID;
                // DataRowInSet stops the same SubscribeTrax row from being imported twice when
                // several exported rows lead to it.
                if (!DataRowInSet(_subscribeTraxTable.TableName, _subscribeTraxID))
                {
                    DataRow _subscribeTraxRow = _subscribeTraxTable.DataTable.Rows[0];
                    DataTable _subscribeTraxTableInSet = set.Tables[_subscribeTraxTable.TableName];
                    if (_subscribeTraxTableInSet == null)
                    {
                        // Clone copies the schema without rows, so the set gets an empty table of
                        // the right shape the first time such a row is exported.
                        _subscribeTraxTableInSet = _subscribeTraxTable.DataTable.Clone();
                        set.Tables.Add(_subscribeTraxTableInSet);
                    }
                    // ImportRow copies the row into the set's table, and FillRelationsRow then
                    // carries on with that row's own relations.
                    _subscribeTraxTableInSet.ImportRow(_subscribeTraxRow);
                    _subscribeTraxTable.FillRelationsRow(set, _subscribeTraxRow);
                }
            }
        }

        static IncidentTraxTable()
        {
            // Static init
            ColumnsDict[IncidentTrax.C_INCIDENTTRAXID] = IncidentTraxIDCol;
            // Keys are the column-name constants, so GetColumn looks descriptors up by database
            // column name.
            ColumnsDict[IncidentTrax.C_STATUSCODE] = StatusCodeCol;
            ColumnsDict[IncidentTrax.C_INCIDENTID] = IncidentIDCol;
            ColumnsDict[IncidentTrax.C_TRAXID] = TraxIDCol;
            ColumnsDict[IncidentTrax.C_INCIDENTASSIGNMENTID] = IncidentAssignmentIDCol;
            ColumnsDict[IncidentTrax.C_INCIDENTDEVICEID] = IncidentDeviceIDCol;
            ColumnsDict[IncidentTrax.C_LOCATIONID] = LocationIDCol;
            ColumnsDict[IncidentTrax.C_ASSIGNEDLOCATIONID] = AssignedLocationIDCol;
            ColumnsDict[IncidentTrax.C_ISLEADER] = IsLeaderCol;
            ColumnsDict[IncidentTrax.C_ASSIGNMENTROLE] = AssignmentRoleCol;
            ColumnsDict[IncidentTrax.C_SEATPOSITION] = SeatPositionCol;
            ColumnsDict[IncidentTrax.C_ROWID] = RowIDCol;
            ColumnsDict[IncidentTrax.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[IncidentTrax.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[IncidentTrax.C_ROWSTATUS] = RowStatusCol;
        }

        public static Column GetColumn(string name)
        {
            Column col;
            // TryGetValue leaves col null when the name is missing, so unknown names return null
            // instead of throwing. Lookups use the dictionary's default, case-sensitive
            // comparison.
            ColumnsDict.TryGetValue(name, out col);

            return col;
        }

        /// <summary>
        /// Values are the zero-based positions of the columns in the select text and in the
        /// DataTable built by the constructor.
        /// </summary>
        public enum Cols
        {
            IncidentTraxID = 0,
            StatusCode = 1,
            IncidentID = 2,
            TraxID = 3,
            IncidentAssignmentID = 4,
            IncidentDeviceID = 5,
            LocationID = 6,
            AssignedLocationID = 7,
            IsLeader = 8,
            AssignmentRole = 9,
            SeatPosition = 10,
            RowID = 11,
            RowCreated = 12,
            RowVersion = 13,
            RowStatus = 14
        }

        public IncidentTraxTable()
            : base(_model, _tableName)
        {
            // Sets the inherited metadata from the static fields, then adds the DataTable columns
            // in Cols order with matching CLR types.
            IdentityColumn = _identityColumn;
            PrimaryKeyColumns = _primaryKeyColumns;
            Columns = ColumnsDict;
            SelectCommandText = _selectCommandText;
            InsertCommandText = _insertCommandText;
            UpdateCommandText = _updateCommandText;
            DeleteCommandText = _deleteCommandText;

            _table.Columns.Add(new DataColumn(IncidentTrax.C_INCIDENTTRAXID, typeof(Int32)));
            _table.Columns.Add(new DataColumn(IncidentTrax.C_STATUSCODE, typeof(String)));
            _table.Columns.Add(new DataColumn(IncidentTrax.C_INCIDENTID, typeof(Int32)));
            _table.Columns.Add(new DataColumn(IncidentTrax.C_TRAXID, typeof(Int32)));
            _table.Columns.Add(new DataColumn(IncidentTrax.C_INCIDENTASSIGNMENTID, typeof(Int32)));
            _table.Columns.Add(new DataColumn(IncidentTrax.C_INCIDENTDEVICEID, typeof(Int32)));
            _table.Columns.Add(new DataColumn(IncidentTrax.C_LOCATIONID, typeof(Int32)));
            _table.Columns.Add(new DataColumn(IncidentTrax.C_ASSIGNEDLOCATIONID, typeof(Int32)));
            _table.Columns.Add(new DataColumn(IncidentTrax.C_ISLEADER, typeof(Boolean)));
            _table.Columns.Add(new DataColumn(IncidentTrax.C_ASSIGNMENTROLE, typeof(String)));
            _table.Columns.Add(new DataColumn(IncidentTrax.C_SEATPOSITION, typeof(String)));
            _table.Columns.Add(new DataColumn(IncidentTrax.C_ROWID, typeof(Guid)));
            // The two row-timestamp columns use the Utc DateTimeMode.
            _table.Columns.Add(new DataColumn(IncidentTrax.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(IncidentTrax.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = System.Data.DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(IncidentTrax.C_ROWSTATUS, typeof(String)));
        }

        public IncidentTrax NewRow()
        {
            // The row is created from the table schema but not added to it. AddNewRow creates a
            // row and adds it.
            DataRow r = _table.NewRow();
            return new IncidentTrax(this, r);
        }

        public IncidentTrax AddNewRow()
        {
            IncidentTrax irow = NewRow();
            Add(irow);

            return irow;
        }

        public IncidentTrax this[int idx]
        {
            get
            {
                // A new wrapper is built on every access. The index counts rows in DataTable
                // order, as the before-and-after counts in the Fill methods rely on.
                DataRow r = DataTable.Rows[idx];
                IncidentTrax irow = new IncidentTrax(this, r);
                return irow;
            }
        }

        public IncidentTrax SelectByPk(int IncidentTraxID)
        {
            IncidentTrax obj = null;

            // Searches only rows held in memory and returns null unless exactly one row matches.
            DataRow[] dr = DataTable.Select(String.Format("IncidentTraxID = '{0}'", IncidentTraxID));
            if (dr != null && dr.Length == 1)
            {
                obj = new IncidentTrax(this, dr[0]);
            }

            return obj;
        }

        #region DataAccess Add/Update/Delete

        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
            // Binds every column except IncidentTraxID, in insert placeholder order.
            AddParameter(command, StatusCodeCol);
            AddParameter(command, IncidentIDCol);
            AddParameter(command, TraxIDCol);
            AddParameter(command, IncidentAssignmentIDCol);
            AddParameter(command, IncidentDeviceIDCol);
            AddParameter(command, LocationIDCol);
            AddParameter(command, AssignedLocationIDCol);
            AddParameter(command, IsLeaderCol);
            AddParameter(command, AssignmentRoleCol);
            AddParameter(command, SeatPositionCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
        }

        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, StatusCodeCol);
            AddParameter(command, IncidentIDCol);
            AddParameter(command, TraxIDCol);
            AddParameter(command, IncidentAssignmentIDCol);
            AddParameter(command, IncidentDeviceIDCol);
            AddParameter(command, LocationIDCol);
            AddParameter(command, AssignedLocationIDCol);
            AddParameter(command, IsLeaderCol);
            AddParameter(command, AssignmentRoleCol);
            AddParameter(command, SeatPositionCol);
            AddParameter(command, RowIDCol);
            AddParameter(command, RowCreatedCol);
            AddParameter(command, RowVersionCol);
            AddParameter(command, RowStatusCol);
            // Bound last to match the WHERE clause of the update text.
            AddParameter(command, IncidentTraxIDCol);
        }

        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            AddParameter(command, IncidentTraxIDCol);
        }
        #endregion DataAccess Add/Update/Delete

        public IList<IncidentTrax> Rows
        {
            get
            {
                // Returns a new read-only wrapper on each get.
                return new TypedReadOnlyTableWrapper(this);
            }
        }

        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IncidentTrax>
        {
            public TypedReadOnlyTableWrapper(Table table)
                : base(table)
            {
            }

            public override IncidentTrax this[int index]
            {
                get
                {
                    // Builds a new IncidentTrax on each access, and the setter refuses writes
                    // through NotSupported.
                    return new IncidentTrax(this.Table, this.Table.DataTable.Rows[index]);
                }

                set
                {
                    NotSupported();
                }
            }
        }

        public void FillByPk(int IncidentTraxID)
        {
            // Clears neither the table nor the select parameters. FillByPk(params int[]) clears
            // the parameters before it calls this method.
            Parameter pms_0 = new Parameter(IncidentTraxIDCol, IncidentTraxID);
            AddSelectParameter(pms_0);

            SelectWhereText = " WHERE " + pms_0.Clause;
            Fill();
        }

        public override Relation[] ForeignRelations
        {
            get
            {
                // Builds a new array and new table objects on every get. Location appears twice,
                // once through LocationID and once through AssignedLocationID, and the relation
                // names tell the two apart.
                return new Relation[]
                    {
						new Relation("FR_IncidentTrax.IncidentID.Incident", new IncidentTable(), "Incident", Incident.C_INCIDENTID, TableName, IncidentTrax.C_INCIDENTID, "ToOne", "Foreign"),
						new Relation("FR_IncidentTrax.TraxID.Trax", new TraxTable(), "Trax", Trax.C_TRAXID, TableName, IncidentTrax.C_TRAXID, "ToOne", "Foreign"),
						new Relation("FR_IncidentTrax.IncidentAssignmentID.IncidentAssignment", new IncidentAssignmentTable(), "IncidentAssignment", IncidentAssignment.C_INCIDENTASSIGNMENTID, TableName, IncidentTrax.C_INCIDENTASSIGNMENTID, "ToOne", "Foreign"),
						new Relation("FR_IncidentTrax.IncidentDeviceID.IncidentDevice", new IncidentDeviceTable(), "IncidentDevice", IncidentDevice.C_INCIDENTDEVICEID, TableName, IncidentTrax.C_INCIDENTDEVICEID, "ToOne", "Foreign"),
						new Relation("FR_IncidentTrax.LocationID.Location", new LocationTable(), "Location", Location.C_LOCATIONID, TableName, IncidentTrax.C_LOCATIONID, "ToOne", "Foreign"),
						new Relation("FR_IncidentTrax.AssignedLocationID.Location", new LocationTable(), "Location", Location.C_LOCATIONID, TableName, IncidentTrax.C_ASSIGNEDLOCATIONID, "ToOne", "Foreign"),
                    };
            }
        }

        public override Relation ParentRelation
        {
            get
            {
                // No parent relation is declared, and ChildRelations below is empty.
                return null;
            }
        }

        public override Relation[] ChildRelations
        {
            get
            {
                return new Relation[] { };
            }
        }

        public void FillByLk(Guid RowID)
        {
            // Looks rows up by the RowID GUID. It clears the select parameters but not the table.
            ClearSelectParameters();

            Parameter pms_0 = new Parameter(RowIDCol, RowID);
            AddSelectParameter(pms_0);

            SelectWhereText = " WHERE " + pms_0.Clause;
            Fill();
        }

        public override void FillByLk(System.Data.DataRow inRow)
        {
            // A row without a RowID is skipped, so no fill runs.
            if (inRow[IncidentTrax.C_ROWID] == Convert.DBNull)
                return;

            FillByLk((Guid)inRow[IncidentTrax.C_ROWID]);
        }

        public override DataRow SelectByLk(DataRow inRow)
        {
            DataRow dr = null;

            // Matches rows already in memory against the RowID of inRow and returns null unless
            // exactly one row matches.
            DataRow[] drs = DataTable.Select(String.Format("RowID = '{0}'", inRow[IncidentTrax.C_ROWID]));
            if (drs != null && drs.Length == 1)
                dr = drs[0];

            return dr;
        }
    }
}
