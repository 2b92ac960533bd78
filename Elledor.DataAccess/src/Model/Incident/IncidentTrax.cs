/*
 * Wraps one IncidentTrax DataRow with typed column accessors and with change flags that decide
 * whether history records are written for it. A caller sets IsNew or the update flags, then calls
 * MakeHistory with a TableCache. MakeHistory asks the cached IncidentTraxHistoryTable for a
 * leadership-change record and a move record, and returns them in a HistoryResult. When autoUpdate
 * is false, the records stay unsaved until HistoryResult.UpdateTable or another Update on that
 * table writes them. AddHistoryLink, by contrast, writes its link row at once, and the related
 * IncidentAssignment is loaded on first access and then cached.
 */
using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;


namespace Elledor.DataAccess.Model.Incident {
    public sealed class HistoryResult {
        /// <summary>
        /// The arguments come in the order movement, then leadership change. The table is taken
        /// from the leadership-change record if there is one, otherwise from the movement record.
        /// When both are null, the table is null and UpdateTable returns false.
        /// </summary>
        public HistoryResult(IncidentTraxHistory movement,
            IncidentTraxHistory leadershipChange) {
            this.leadershipChange = leadershipChange;
            this.movement = movement;
            if (null != leadershipChange) table = leadershipChange.Table;
            else if (null != movement) table = movement.Table;
        }

        /// <summary>
        /// This value is null when MakeHistory ran while IsUpdated was false.
        /// </summary>
        public IncidentTraxHistory Movement { get { return movement; } }

        /// <summary>
        /// Gets the <see cref="IncidentTraxHistory"/> record that corresponds to an 
        /// <see cref="IncidentTrax.IsLeader"/> change.
        /// </summary>
        public IncidentTraxHistory LeadershipChange {
            get { return leadershipChange; }
        }

        /// <summary>
        /// Invokes <see cref="Table.Update()"/> on the underlying <c>Table</c>, if any.
        /// </summary>
        /// <returns><c>true</c> if <see cref="Table.Update()"/> was invoked; otherwise <c>false</c>.</returns>
        public bool UpdateTable() {
            if (null != table) {
                table.Update();
                return true;
            }
            return false;
        }

        readonly IncidentTraxHistory movement;
        readonly IncidentTraxHistory leadershipChange;
        readonly Table table;
    }

    public class IncidentTrax : Row {
        /// <summary>
        /// A new row always counts as moved, whatever the stored flag holds.
        /// </summary>
        public bool IsMovementUpdated {
            get { return isMovementUpdated || IsNew; }
            set { isMovementUpdated = value; }
        }

        /// <summary>
        /// A new row counts as a leadership change only when it is marked as leader.
        /// </summary>
        public bool IsLeadershipUpdated {
            get { return isLeadershipUpdated || (IsNew && IsLeader); }
            set { isLeadershipUpdated = value; }
        }

        public bool IsNew {
            get;
            set;
        }

        /// <summary>
        /// The getter ORs together every flag, so setting IsUpdated to false has no visible effect
        /// while IsNew or another update flag is still true.
        /// </summary>
        public bool IsUpdated {
            get {
                return isUpdated || IsNew || IsMovementUpdated || IsLeadershipUpdated;
            }
            set {
                isUpdated = value;
            }
        }

        public int? OldIncidentAssignmentID {
            get;
            set;
        }

        /// <summary>
        /// Maps a null OldIncidentAssignmentID to int.MinValue and back. Setting int.MinValue
        /// stores null, and setting 12 stores 12.
        /// </summary>
        public int OldIncidentAssignment {
            get { return OldIncidentAssignmentID ?? int.MinValue; }
            set { OldIncidentAssignmentID = (int.MinValue == value ? (int?)null : (int?)value); }
        }

        /// <summary>
        /// Loads the assignment once, inside this row's table transaction, and caches it. A later
        /// change to IncidentAssignmentID does not refresh the cached object.
        /// </summary>
        public IncidentAssignment IncidentAssignment {
            get {
                if (null == _IncidentAssignment) {
                    IncidentAssignmentTable t = new IncidentAssignmentTable();
                    t.Transaction = Table.Transaction;
                    t.FillByPk(IncidentAssignmentID);
                    _IncidentAssignment = t[0];
                }
                return _IncidentAssignment;
            }
        }

        /// <summary>
        /// Use <see cref="IsMovementUpdated"/>, <see cref="IsUpdated"/> and <see cref="IsLeadershipUpdated"/> instead.
        /// </summary>
        [Obsolete("Please use Is(New|(Location|Leadership)?Updated) as appropriate instead.")]
        public bool CreateHistory {
            get { return IsUpdated; }
            set { IsUpdated = value; }
        }

        /// <summary>
        /// Creates one <see cref="IncidentTraxHistoryLink"/> for the given 
        /// <paramref name="incidentTraxHistoryID"/> and the Id of this instance.
        /// </summary>
        public void AddHistoryLink(int incidentTraxHistoryID, TableCache tc) {
            // The link table comes from the cache, and Update is called immediately. Each call
            // therefore writes its link now, independent of MakeHistory's autoUpdate setting.
            IncidentTraxHistoryLink link = tc
                .GetTable<IncidentTraxHistoryLinkTable>(false)
                .AddNewRow();
            link.IncidentTraxHistoryID = incidentTraxHistoryID;
            link.IncidentTraxID = this.IncidentTraxID;
            link.Table.Update();
        }

        /// <summary>
        /// Makes the movement and leadership-change <see cref="IncidentTraxHistory"/> records 
        /// for the given device and the specified criteria 
        /// when <see cref="IncidentTrax.IsUpdated"/> is <c>true</c>.
        /// </summary>
        /// <returns>
        /// A <see cref="HistoryResult"/> holding the records that were made, if any.
        /// </returns>
        public HistoryResult MakeHistory(int incidentDeviceID, DateTime activityDate, bool isMachineRead, TableCache tc, bool autoUpdate) {
            // h holds the leadership-change record and m holds the movement record. Both stay null
            // when IsUpdated is false.
            IncidentTraxHistory h = null, m = null;
            if (IsUpdated) {
                var t = tc.GetTable<IncidentTraxHistoryTable>(false);
                h = t.AddLeadershipChange(this, incidentDeviceID, activityDate, isMachineRead);
                m = t.AddMove(this, incidentDeviceID, activityDate, isMachineRead);
                // When autoUpdate is false, the new records stay pending in the cached table, and
                // the returned HistoryResult can write them later.
                if (autoUpdate)
                    t.Update();
            }
            return new HistoryResult(m, h);
        }

        #region declarations

        /// <summary>PK</summary>
        public static readonly string C_INCIDENTTRAXID = "IncidentTraxID";
        /// <summary>
        /// These column-name constants are shared by the property accessors, ToString and the
        /// IncidentReferenceTable-style table definition.
        /// </summary>
        public static readonly string C_STATUSCODE = "StatusCode";
        public static readonly string C_INCIDENTID = "IncidentID";
        public static readonly string C_TRAXID = "TraxID";
        public static readonly string C_INCIDENTASSIGNMENTID = "IncidentAssignmentID";
        public static readonly string C_INCIDENTDEVICEID = "IncidentDeviceID";
        public static readonly string C_LOCATIONID = "LocationID";
        public static readonly string C_ASSIGNEDLOCATIONID = "AssignedLocationID";
        public static readonly string C_ISLEADER = "IsLeader";
        public static readonly string C_ASSIGNMENTROLE = "AssignmentRole";
        public static readonly string C_SEATPOSITION = "SeatPosition";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";

        #endregion

        #region columns

        public int IncidentTraxID {
            // Integer columns give GetField int.MinValue as the default value, and pass the same
            // value as SetField's third argument. OldIncidentAssignment treats that same value as
            // meaning null.
            get { return GetField<int>(C_INCIDENTTRAXID, int.MinValue); }
            set { SetField(C_INCIDENTTRAXID, value, int.MinValue); }
        }

        public string StatusCode {
            get { return GetField<string>(C_STATUSCODE, string.Empty); }
            // String setters pass the matching IncidentTraxTable column's MaximumLength to
            // SetField.
            set { SetField(C_STATUSCODE, value, IncidentTraxTable.StatusCodeCol.MaximumLength); }
        }

        public int IncidentID {
            get { return GetField<int>(C_INCIDENTID, int.MinValue); }
            set { SetField(C_INCIDENTID, value, int.MinValue); }
        }

        public int TraxID {
            get { return GetField<int>(C_TRAXID, int.MinValue); }
            set { SetField(C_TRAXID, value, int.MinValue); }
        }

        public int IncidentAssignmentID {
            get { return GetField<int>(C_INCIDENTASSIGNMENTID, int.MinValue); }
            set { SetField(C_INCIDENTASSIGNMENTID, value, int.MinValue); }
        }

        public int IncidentDeviceID {
            get { return GetField<int>(C_INCIDENTDEVICEID, int.MinValue); }
            set { SetField(C_INCIDENTDEVICEID, value, int.MinValue); }
        }

        public int LocationID {
            get { return GetField<int>(C_LOCATIONID, int.MinValue); }
            set { SetField(C_LOCATIONID, value, int.MinValue); }
        }

        public int AssignedLocationID {
            get { return GetField<int>(C_ASSIGNEDLOCATIONID, int.MinValue); }
            set { SetField(C_ASSIGNEDLOCATIONID, value, int.MinValue); }
        }

        /// <summary>
        /// IsLeader defaults to false on read. The constructor also replaces a DBNull stored in the
        /// row with false.
        /// </summary>
        public bool IsLeader {
            get { return GetField<bool>(C_ISLEADER, false); }
            set { SetField(C_ISLEADER, value); }
        }

        public string AssignmentRole {
            get { return GetField<string>(C_ASSIGNMENTROLE, string.Empty); }
            set { SetField(C_ASSIGNMENTROLE, value, IncidentTraxTable.AssignmentRoleCol.MaximumLength); }
        }

        public string SeatPosition {
            get { return GetField<string>(C_SEATPOSITION, string.Empty); }
            set { SetField(C_SEATPOSITION, value, IncidentTraxTable.SeatPositionCol.MaximumLength); }
        }

        public override Guid RowID {
            get { return GetField<Guid>(C_ROWID, Guid.Empty); }
            set { SetField(C_ROWID, value); }
        }

        public override DateTime RowCreated {
            get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
            set { SetField(C_ROWCREATED, value, DateTime.MinValue); }
        }

        public override DateTime RowVersion {
            get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
            set { SetField(C_ROWVERSION, value, DateTime.MinValue); }
        }

        public override string RowStatus {
            get { return GetField<string>(C_ROWSTATUS, string.Empty); }
            set { SetField(C_ROWSTATUS, value, IncidentTraxTable.RowStatusCol.MaximumLength); }
        }

        #endregion
        /// <summary>
        /// Produces one line of the form "IncidentTrax Row | IncidentTraxID=5 | StatusCode=... |
        /// ... | RowStatus=...", listing every column in declaration order.
        /// </summary>
        public override string ToString() {
            StringBuilder sb = new StringBuilder();

            sb.Append("IncidentTrax Row");
            sb.Append(" | " + C_INCIDENTTRAXID + "=");
            sb.Append(this.IncidentTraxID);
            sb.Append(" | " + C_STATUSCODE + "=");
            sb.Append(this.StatusCode);
            sb.Append(" | " + C_INCIDENTID + "=");
            sb.Append(this.IncidentID);
            sb.Append(" | " + C_TRAXID + "=");
            sb.Append(this.TraxID);
            sb.Append(" | " + C_INCIDENTASSIGNMENTID + "=");
            sb.Append(this.IncidentAssignmentID);
            sb.Append(" | " + C_INCIDENTDEVICEID + "=");
            sb.Append(this.IncidentDeviceID);
            sb.Append(" | " + C_LOCATIONID + "=");
            sb.Append(this.LocationID);
            sb.Append(" | " + C_ASSIGNEDLOCATIONID + "=");
            sb.Append(this.AssignedLocationID);
            sb.Append(" | " + C_ISLEADER + "=");
            sb.Append(this.IsLeader);
            sb.Append(" | " + C_ASSIGNMENTROLE + "=");
            sb.Append(this.AssignmentRole);
            sb.Append(" | " + C_SEATPOSITION + "=");
            sb.Append(this.SeatPosition);
            sb.Append(" | " + C_ROWID + "=");
            sb.Append(this.RowID);
            sb.Append(" | " + C_ROWCREATED + "=");
            sb.Append(this.RowCreated);
            sb.Append(" | " + C_ROWVERSION + "=");
            sb.Append(this.RowVersion);
            sb.Append(" | " + C_ROWSTATUS + "=");
            sb.Append(this.RowStatus);

            return sb.ToString();
        }
        /// <summary>
        /// These fields hold only the explicitly set values. The public getters combine them with
        /// IsNew and IsLeader.
        /// </summary>
        bool isMovementUpdated;
        bool isLeadershipUpdated;
        bool isUpdated;
        /// <summary>
        /// Caches the assignment loaded by the IncidentAssignment property.
        /// </summary>
        IncidentAssignment _IncidentAssignment;

        #region Construction

        /// <summary>
        /// Writes false into a DBNull IsLeader, which changes the DataRow itself. For a row whose
        /// state is Unchanged, that assignment marks it Modified.
        /// </summary>
        public IncidentTrax(Table table, DataRow row)
            : base(table, row) {
            if (Convert.IsDBNull(row["IsLeader"]))
                row["IsLeader"] = false;
        }

        #endregion
    }
}
