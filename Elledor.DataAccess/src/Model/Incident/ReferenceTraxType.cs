/*
 * Gives typed access to a two-column row, an int id and a description, plus the shared Row
 * bookkeeping columns. Each property forwards to the inherited GetField or SetField, keyed by a C_
 * column name, passing Int32.MinValue, DateTime.MinValue or a ReferenceTraxTypeTable
 * MaximumLength. ResourceState refers to it through its ReferenceTraxTypeID column.
 */
namespace Elledor.DataAccess.Model.Incident
{
    using System;
    using System.Data;
    using System.Text;
    using Elledor.DataAccess.Common;

    public class ReferenceTraxType : Row
    {
        public static readonly string C_REFERENCETRAXTYPEID = "ReferenceTraxTypeID";
        public static readonly string C_DESCRIPTION = "Description";

        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";

	    /// <summary>
	    /// Leaves the DataRow unchanged; no column needs a default here.
	    /// </summary>
	    public ReferenceTraxType(Table table, DataRow row) : base(table, row)
	    {
	    }

	    public int ReferenceTraxTypeID
	    {
            get { return this.GetField(C_REFERENCETRAXTYPEID, Int32.MinValue); }
            set { this.SetField(C_REFERENCETRAXTYPEID, value, Int32.MinValue); }
	    }

	    public string Description
	    {
            get { return this.GetField(C_DESCRIPTION, String.Empty); }
            // Description length is bounded by
            // ReferenceTraxTypeTable.DescriptionCol.MaximumLength, passed on every set.
            set { this.SetField(C_DESCRIPTION, value, ReferenceTraxTypeTable.DescriptionCol.MaximumLength); }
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
            set { this.SetField(C_ROWSTATUS, value, ReferenceTraxTypeTable.RowStatusCol.MaximumLength); }
	    }

	    /// <summary>
	    /// Writes "ReferenceTraxType Row" followed by " | Name=value" pairs for the id, description
	    /// and four bookkeeping columns, for example "ReferenceTraxType Row | ReferenceTraxTypeID=4
	    /// | Description=... | RowID=...".
	    /// </summary>
	    public override String ToString()
        {
            var sb = new StringBuilder();
            sb.Append("ReferenceTraxType Row");
            sb.Append(" | " + C_REFERENCETRAXTYPEID + "=");
            sb.Append(this.ReferenceTraxTypeID);
            sb.Append(" | " + C_DESCRIPTION + "=");
            sb.Append(this.Description);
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
