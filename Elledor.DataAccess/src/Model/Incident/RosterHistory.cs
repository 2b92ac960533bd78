/*
 * Wraps one roster history row, which repeats Roster's RosterID, TraxID and Status and adds its
 * own id, a leader flag, default role, seat position, activity date and note. Each property
 * forwards to GetField or SetField with a C_ column name, passing Int32.MinValue,
 * DateTime.MinValue, a RosterHistoryTable MaximumLength, or nothing for the bool. The constructor
 * turns a DBNull IsLeader into false, so later reads and writes of that flag start from a real
 * boolean. ToString dumps all thirteen columns on one line.
 */
namespace Elledor.DataAccess.Model.Incident
{
    using System;
    using System.Data;
    using System.Text;
    using Elledor.DataAccess.Common;

    public class RosterHistory : Row
    {
        public static readonly string C_ROSTERHISTORYID = "RosterHistoryID";
        /// <summary>
        /// RosterID, TraxID and Status share their names with Roster's constants, so both classes
        /// address columns of the same name.
        /// </summary>
        public static readonly string C_ROSTERID = "RosterID";
        public static readonly string C_TRAXID = "TraxID";
        public static readonly string C_STATUS = "Status";
        public static readonly string C_ISLEADER = "IsLeader";
        public static readonly string C_DEFAULTROLE = "DefaultRole";
        public static readonly string C_SEATPOSITION = "SeatPosition";
        public static readonly string C_ACTIVITYDATE = "ActivityDate";
        public static readonly string C_NOTE = "Note";
        
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";

	    public RosterHistory(Table table, DataRow row) : base(table, row)
	    {
            // Stores false when IsLeader is DBNull; the literal must match C_ISLEADER. On an
            // attached Unchanged row this write sets RowState to Modified under ADO.NET rules, and
            // the indexer throws if the table lacks the column.
            if (Convert.IsDBNull(row["IsLeader"])) row["IsLeader"] = false;
        }

	    public int RosterHistoryID
	    {
            get { return this.GetField(C_ROSTERHISTORYID, Int32.MinValue); }
            set { this.SetField(C_ROSTERHISTORYID, value, Int32.MinValue); }
	    }

	    public int RosterID
	    {
            get { return this.GetField(C_ROSTERID, Int32.MinValue); }
            set { this.SetField(C_ROSTERID, value, Int32.MinValue); }
	    }

	    public int TraxID
	    {
            get { return this.GetField(C_TRAXID, Int32.MinValue); }
            set { this.SetField(C_TRAXID, value, Int32.MinValue); }
	    }

	    public int Status
	    {
            get { return this.GetField(C_STATUS, Int32.MinValue); }
            set { this.SetField(C_STATUS, value, Int32.MinValue); }
	    }

	    public bool IsLeader
	    {
            // Reads with false as the default argument, the same value the constructor stores.
            get { return this.GetField(C_ISLEADER, false); }
            set { this.SetField(C_ISLEADER, value); }
	    }

	    public string DefaultRole
	    {
            get { return this.GetField(C_DEFAULTROLE, String.Empty); }
            // DefaultRole, SeatPosition and Note each take their set limit from their own
            // RosterHistoryTable column, so a longer column there changes what these setters
            // allow.
            set { this.SetField(C_DEFAULTROLE, value, RosterHistoryTable.DefaultRoleCol.MaximumLength); }
	    }

	    public string SeatPosition
	    {
            get { return this.GetField(C_SEATPOSITION, String.Empty); }
            set { this.SetField(C_SEATPOSITION, value, RosterHistoryTable.SeatPositionCol.MaximumLength); }
	    }

	    public DateTime ActivityDate
	    {
            get { return this.GetField(C_ACTIVITYDATE, DateTime.MinValue); }
            // ActivityDate passes DateTime.MinValue to both calls, as the bookkeeping dates do.
            set { this.SetField(C_ACTIVITYDATE, value, DateTime.MinValue); }
	    }

	    public string Note
	    {
            get { return this.GetField(C_NOTE, String.Empty); }
            set { this.SetField(C_NOTE, value, RosterHistoryTable.NoteCol.MaximumLength); }
	    }

	    public override Guid RowID
	    {
            get { return this.GetField(C_ROWID, Guid.Empty); }
            set { this.SetField(C_ROWID, value); }
	    }

	    public override DateTime RowCreated
	    {
            get { return this.GetField(C_ROWCREATED, DateTime.MinValue); }
            set { this.SetField(C_ROWCREATED, value, DateTime.MinValue); }
	    }

	    public override DateTime RowVersion
	    {
            get { return this.GetField(C_ROWVERSION, DateTime.MinValue); }
            set { this.SetField(C_ROWVERSION, value, DateTime.MinValue); }
	    }

	    public override string RowStatus
	    {
            get { return this.GetField(C_ROWSTATUS, String.Empty); }
            set { this.SetField(C_ROWSTATUS, value, RosterHistoryTable.RowStatusCol.MaximumLength); }
	    }

	    /// <summary>
	    /// Emits columns in declaration order, for example "RosterHistory Row | RosterHistoryID=12
	    /// | RosterID=5 | TraxID=31 | Status=1 | IsLeader=True | DefaultRole=... | ...", with bools
	    /// as True or False and dates in the current culture.
	    /// </summary>
	    public override String ToString()
        {
            var sb = new StringBuilder();
            sb.Append("RosterHistory Row");
            sb.Append(" | " + C_ROSTERHISTORYID + "=");
            sb.Append(this.RosterHistoryID);
            sb.Append(" | " + C_ROSTERID + "=");
            sb.Append(this.RosterID);
            sb.Append(" | " + C_TRAXID + "=");
            sb.Append(this.TraxID);
            sb.Append(" | " + C_STATUS + "=");
            sb.Append(this.Status);
            sb.Append(" | " + C_ISLEADER + "=");
            sb.Append(this.IsLeader);
            sb.Append(" | " + C_DEFAULTROLE + "=");
            sb.Append(this.DefaultRole);
            sb.Append(" | " + C_SEATPOSITION + "=");
            sb.Append(this.SeatPosition);
            sb.Append(" | " + C_ACTIVITYDATE + "=");
            sb.Append(this.ActivityDate);
            sb.Append(" | " + C_NOTE + "=");
            sb.Append(this.Note);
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
	}
}
