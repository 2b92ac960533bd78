/*
 * Exposes one reference row, a code entry with category, parent link, alternate code, free-form
 * properties text and sort order, as typed properties over a DataRow through the Row base. Every
 * getter and setter forwards to GetField or SetField with a C_ column name. Int and DateTime
 * columns pass MinValue sentinels, and string setters pass MaximumLength values from
 * ReferenceTable's column descriptors. ToString lists all twelve columns for diagnostics.
 */
namespace Elledor.DataAccess.Model.Incident
{
    using System;
    using System.Data;
    using System.Text;
    using Elledor.DataAccess.Common;

    /// <summary>
    /// Has an empty constructor and no fields, so construction leaves the DataRow untouched, unlike
    /// the Locked and IsLeader handling in the sibling classes.
    /// </summary>
    public class Reference : Row
    {
        public static readonly string C_REFERENCEID = "ReferenceID";
        public static readonly string C_REFERENCECATEGORYID = "ReferenceCategoryID";
        /// <summary>
        /// Names the column linking this reference to another reference row; the accessor treats it
        /// as a plain int with the same Int32.MinValue argument as the other ids.
        /// </summary>
        public static readonly string C_PARENTREFERENCEID = "ParentReferenceID";
        public static readonly string C_CODE = "Code";
        public static readonly string C_DESCRIPTION = "Description";
        public static readonly string C_ALTERNATECODE = "AlternateCode";
        /// <summary>
        /// Backs the Properties string, whose setter length limit comes from
        /// ReferenceTable.PropertiesCol.MaximumLength.
        /// </summary>
        public static readonly string C_PROPERTIES = "Properties";
        public static readonly string C_SORTORDER = "SortOrder";

        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";

	    public Reference(Table table, DataRow row) : base(table, row)
	    {
	    }

	    public int ReferenceID
	    {
            get { return this.GetField(C_REFERENCEID, Int32.MinValue); }
            set { this.SetField(C_REFERENCEID, value, Int32.MinValue); }
	    }

	    public int ReferenceCategoryID
	    {
            get { return this.GetField(C_REFERENCECATEGORYID, Int32.MinValue); }
            set { this.SetField(C_REFERENCECATEGORYID, value, Int32.MinValue); }
	    }

	    public int ParentReferenceID
	    {
            get { return this.GetField(C_PARENTREFERENCEID, Int32.MinValue); }
            set { this.SetField(C_PARENTREFERENCEID, value, Int32.MinValue); }
	    }

	    public string Code
	    {
            get { return this.GetField(C_CODE, String.Empty); }
            // Each string setter takes its own limit from the matching ReferenceTable column
            // (CodeCol, DescriptionCol, AlternateCodeCol, PropertiesCol, RowStatusCol), so the
            // column metadata and these calls must stay paired.
            set { this.SetField(C_CODE, value, ReferenceTable.CodeCol.MaximumLength); }
	    }

	    public string Description
	    {
            get { return this.GetField(C_DESCRIPTION, String.Empty); }
            set { this.SetField(C_DESCRIPTION, value, ReferenceTable.DescriptionCol.MaximumLength); }
	    }

	    public string AlternateCode
	    {
            get { return this.GetField(C_ALTERNATECODE, String.Empty); }
            set { this.SetField(C_ALTERNATECODE, value, ReferenceTable.AlternateCodeCol.MaximumLength); }
	    }

	    public string Properties
	    {
            get { return this.GetField(C_PROPERTIES, String.Empty); }
            set { this.SetField(C_PROPERTIES, value, ReferenceTable.PropertiesCol.MaximumLength); }
	    }

	    public int SortOrder
	    {
            // SortOrder uses Int32.MinValue like the id columns, so any ordering logic elsewhere
            // sees the same value GetField yields for this argument.
            get { return this.GetField(C_SORTORDER, Int32.MinValue); }
            set { this.SetField(C_SORTORDER, value, Int32.MinValue); }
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
            set { this.SetField(C_ROWSTATUS, value, ReferenceTable.RowStatusCol.MaximumLength); }
	    }

	    /// <summary>
	    /// Emits the columns in declaration order, for example "Reference Row | ReferenceID=3 |
	    /// ReferenceCategoryID=1 | ParentReferenceID=... | SortOrder=10 | ...", with each value
	    /// taken from its getter.
	    /// </summary>
	    public override String ToString()
        {
            var sb = new StringBuilder();
            sb.Append("Reference Row");
            sb.Append(" | " + C_REFERENCEID + "=");
            sb.Append(this.ReferenceID);
            sb.Append(" | " + C_REFERENCECATEGORYID + "=");
            sb.Append(this.ReferenceCategoryID);
            sb.Append(" | " + C_PARENTREFERENCEID + "=");
            sb.Append(this.ParentReferenceID);
            sb.Append(" | " + C_CODE + "=");
            sb.Append(this.Code);
            sb.Append(" | " + C_DESCRIPTION + "=");
            sb.Append(this.Description);
            sb.Append(" | " + C_ALTERNATECODE + "=");
            sb.Append(this.AlternateCode);
            sb.Append(" | " + C_PROPERTIES + "=");
            sb.Append(this.Properties);
            sb.Append(" | " + C_SORTORDER + "=");
            sb.Append(this.SortOrder);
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
