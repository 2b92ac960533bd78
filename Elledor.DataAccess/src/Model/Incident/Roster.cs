/*
 * Exposes one roster row, an id, a TraxID and an integer Status plus the Row bookkeeping columns,
 * as typed properties over a DataRow. Every accessor forwards to the inherited GetField or
 * SetField with a C_ column name and Int32.MinValue, DateTime.MinValue or
 * RosterTable.RowStatusCol.MaximumLength. RosterHistory repeats the RosterID, TraxID and Status
 * columns with the same names, so a roster row's values can be copied field for field into a
 * history row.
 */
namespace Elledor.DataAccess.Model.Incident
{
    using System;
    using System.Data;
    using System.Text;
    using Elledor.DataAccess.Common;

    public class Roster : Row
    {
        public static readonly string C_ROSTERID = "RosterID";
        public static readonly string C_TRAXID = "TraxID";
        public static readonly string C_STATUS = "Status";

        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";

	    /// <summary>
	    /// Leaves the DataRow as given.
	    /// </summary>
	    public Roster(Table table, DataRow row) : base(table, row)
	    {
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

	    /// <summary>
	    /// Status is an int column handled like the ids, distinct from the string RowStatus
	    /// override below.
	    /// </summary>
	    public int Status
	    {
            get { return this.GetField(C_STATUS, Int32.MinValue); }
            set { this.SetField(C_STATUS, value, Int32.MinValue); }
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
            set { this.SetField(C_ROWSTATUS, value, RosterTable.RowStatusCol.MaximumLength); }
	    }

	    /// <summary>
	    /// Yields text such as "Roster Row | RosterID=5 | TraxID=31 | Status=1 | RowID=... |
	    /// RowCreated=... | RowVersion=... | RowStatus=...".
	    /// </summary>
	    public override String ToString()
        {
            var sb = new StringBuilder();
            sb.Append("Roster Row");
            sb.Append(" | " + C_ROSTERID + "=");
            sb.Append(this.RosterID);
            sb.Append(" | " + C_TRAXID + "=");
            sb.Append(this.TraxID);
            sb.Append(" | " + C_STATUS + "=");
            sb.Append(this.Status);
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
