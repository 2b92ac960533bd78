/*
 * Maps one reference category row onto typed properties backed by a DataRow through the Row base.
 * The columns are an int id, a description, a short Length and a data type code string, plus the
 * four shared Row bookkeeping columns. Each accessor forwards to GetField or SetField with a C_
 * column name and either a MinValue sentinel or a MaximumLength from ReferenceCategoryTable.
 * ToString prints every column on one line.
 */
namespace Elledor.DataAccess.Model.Incident
{
    using System;
    using System.Data;
    using System.Text;
    using Elledor.DataAccess.Common;

    public class ReferenceCategory : Row
    {
        public static readonly string C_REFERENCECATEGORYID = "ReferenceCategoryID";
        public static readonly string C_DESCRIPTION = "Description";
        /// <summary>
        /// Backs the Length property, the only short column among these classes, so it uses
        /// Int16.MinValue rather than Int32.MinValue.
        /// </summary>
        public static readonly string C_LENGTH = "Length";
        public static readonly string C_DATATYPECODE = "DataTypeCode";

        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";

	    /// <summary>
	    /// Does no work beyond the base constructor; the DataRow is not modified here.
	    /// </summary>
	    public ReferenceCategory(Table table, DataRow row) : base(table, row)
	    {
	    }

	    public int ReferenceCategoryID
	    {
            get { return this.GetField(C_REFERENCECATEGORYID, Int32.MinValue); }
            set { this.SetField(C_REFERENCECATEGORYID, value, Int32.MinValue); }
	    }

	    public string Description
	    {
            get { return this.GetField(C_DESCRIPTION, String.Empty); }
            set { this.SetField(C_DESCRIPTION, value, ReferenceCategoryTable.DescriptionCol.MaximumLength); }
	    }

	    public short Length
	    {
            // Int16.MinValue is -32768 and is passed to both GetField and SetField as the extra
            // argument for this column.
            get { return this.GetField(C_LENGTH, Int16.MinValue); }
            set { this.SetField(C_LENGTH, value, Int16.MinValue); }
	    }

	    public string DataTypeCode
	    {
            get { return this.GetField(C_DATATYPECODE, String.Empty); }
            // The length limit comes from ReferenceCategoryTable.DataTypeCodeCol, not from the
            // class itself.
            set { this.SetField(C_DATATYPECODE, value, ReferenceCategoryTable.DataTypeCodeCol.MaximumLength); }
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
            set { this.SetField(C_ROWSTATUS, value, ReferenceCategoryTable.RowStatusCol.MaximumLength); }
	    }

	    /// <summary>
	    /// Produces text such as "ReferenceCategory Row | ReferenceCategoryID=2 | Description=... |
	    /// Length=50 | DataTypeCode=... | RowID=... | ...", with values from the getters in
	    /// declaration order.
	    /// </summary>
	    public override String ToString()
        {
            var sb = new StringBuilder();
            sb.Append("ReferenceCategory Row");
            sb.Append(" | " + C_REFERENCECATEGORYID + "=");
            sb.Append(this.ReferenceCategoryID);
            sb.Append(" | " + C_DESCRIPTION + "=");
            sb.Append(this.Description);
            sb.Append(" | " + C_LENGTH + "=");
            sb.Append(this.Length);
            sb.Append(" | " + C_DATATYPECODE + "=");
            sb.Append(this.DataTypeCode);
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
