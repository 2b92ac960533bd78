/*
 * Represents one resource state row as typed properties over a DataRow through the Row base. It
 * holds its own id, a ReferenceTraxTypeID matching the key of ReferenceTraxType, a ResourcePK, an
 * integer state code and an ActivityDate timestamp. All access goes through GetField and SetField
 * with C_ column names, MinValue sentinels for ints and dates, and ResourceStateTable's RowStatus
 * length for the one string column. ToString dumps all nine columns.
 */
namespace Elledor.DataAccess.Model.Incident
{
    using System;
    using System.Data;
    using System.Text;
    using Elledor.DataAccess.Common;

    public class ResourceState : Row
    {
        public static readonly string C_RESOURCESTATEID = "ResourceStateID";
        /// <summary>
        /// Same column name as ReferenceTraxType.C_REFERENCETRAXTYPEID, so rows of the two classes
        /// can be matched on this value.
        /// </summary>
        public static readonly string C_REFERENCETRAXTYPEID = "ReferenceTraxTypeID";
        public static readonly string C_RESOURCEPK = "ResourcePK";
        public static readonly string C_RESOURCESTATECODE = "ResourceStateCode";
        /// <summary>
        /// ActivityDate is a data column of its own, separate from the RowCreated and RowVersion
        /// bookkeeping columns, though all three pass DateTime.MinValue the same way.
        /// </summary>
        public static readonly string C_ACTIVITYDATE = "ActivityDate";

        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";

	    public ResourceState(Table table, DataRow row) : base(table, row)
	    {
	    }

	    public int ResourceStateID
	    {
            get { return this.GetField(C_RESOURCESTATEID, Int32.MinValue); }
            set { this.SetField(C_RESOURCESTATEID, value, Int32.MinValue); }
	    }

	    public int ReferenceTraxTypeID
	    {
            get { return this.GetField(C_REFERENCETRAXTYPEID, Int32.MinValue); }
            set { this.SetField(C_REFERENCETRAXTYPEID, value, Int32.MinValue); }
	    }

	    public int ResourcePK
	    {
            get { return this.GetField(C_RESOURCEPK, Int32.MinValue); }
            set { this.SetField(C_RESOURCEPK, value, Int32.MinValue); }
	    }

	    public int ResourceStateCode
	    {
            // The state is stored as a plain int, with no mapping to names in this class.
            get { return this.GetField(C_RESOURCESTATECODE, Int32.MinValue); }
            set { this.SetField(C_RESOURCESTATECODE, value, Int32.MinValue); }
	    }

	    public DateTime ActivityDate
	    {
            get { return this.GetField(C_ACTIVITYDATE, DateTime.MinValue); }
            // DateTime.MinValue is passed to both calls as the extra argument, matching the
            // RowCreated and RowVersion accessors.
            set { this.SetField(C_ACTIVITYDATE, value, DateTime.MinValue); }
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
            // RowStatus is the only string column here, so ResourceStateTable is referenced only
            // for its length.
            set { this.SetField(C_ROWSTATUS, value, ResourceStateTable.RowStatusCol.MaximumLength); }
	    }

	    /// <summary>
	    /// Lists columns in declaration order, for example "ResourceState Row | ResourceStateID=9 |
	    /// ReferenceTraxTypeID=4 | ResourcePK=120 | ResourceStateCode=2 | ActivityDate=...", with
	    /// dates in the current culture's default format.
	    /// </summary>
	    public override String ToString()
        {
            var sb = new StringBuilder();
            sb.Append("ResourceState Row");
            sb.Append(" | " + C_RESOURCESTATEID + "=");
            sb.Append(this.ResourceStateID);
            sb.Append(" | " + C_REFERENCETRAXTYPEID + "=");
            sb.Append(this.ReferenceTraxTypeID);
            sb.Append(" | " + C_RESOURCEPK + "=");
            sb.Append(this.ResourcePK);
            sb.Append(" | " + C_RESOURCESTATECODE + "=");
            sb.Append(this.ResourceStateCode);
            sb.Append(" | " + C_ACTIVITYDATE + "=");
            sb.Append(this.ActivityDate);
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
