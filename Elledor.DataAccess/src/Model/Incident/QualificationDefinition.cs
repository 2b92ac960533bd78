/*
 * Wraps one ADO.NET DataRow of a qualification definition table in typed properties, built on the
 * shared Row base from Elledor.DataAccess.Common. Each property reads and writes its column
 * through the inherited GetField and SetField calls, keyed by the C_ name constants, so the class
 * keeps no state of its own. Int and DateTime columns pass Int32.MinValue or DateTime.MinValue as
 * the extra argument, and string setters pass the column MaximumLength from
 * QualificationDefinitionTable. The constructor fills a DBNull Locked value before any property is
 * read, and ToString flattens every column into one pipe-separated line.
 */
namespace Elledor.DataAccess.Model.Incident
{
    using System;
    using System.Data;
    using System.Text;
    using Elledor.DataAccess.Common;

    /// <summary>
    /// Declares no instance fields, so every value a caller sees comes from the inherited GetField
    /// on the DataRow given to the constructor.
    /// </summary>
    public class QualificationDefinition : Row
    {
        /// <summary>
        /// Column names passed as keys to GetField and SetField and reused as labels in ToString,
        /// so renaming one changes both the lookup and the text output.
        /// </summary>
        public static readonly string C_QUALIFICATIONDEFINITIONID = "QualificationDefinitionID";
        public static readonly string C_RECORDTYPE = "RecordType";
        public static readonly string C_RESOURCEKIND = "ResourceKind";
        public static readonly string C_RESOURCETYPE = "ResourceType";
        public static readonly string C_DEFININGORGANIZATIONID = "DefiningOrganizationID";
        public static readonly string C_CODE = "Code";
        public static readonly string C_DESCRIPTION = "Description";
        public static readonly string C_EVALUATIONID = "EvaluationID";

        /// <summary>
        /// Columns behind the RowID, RowCreated, RowVersion and RowStatus overrides of the Row
        /// base, plus the Locked flag that only this class among these has.
        /// </summary>
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";
        public static readonly string C_LOCKED = "Locked";

	    public QualificationDefinition(Table table, DataRow row) : base(table, row)
	    {
            // Replaces a DBNull Locked with false, so the column holds a boolean from construction
            // on; the literal must stay equal to C_LOCKED. Under ADO.NET rules this write moves an
            // attached Unchanged row to Modified, and the indexer throws if the table has no
            // Locked column.
            if (Convert.IsDBNull(row["Locked"])) row["Locked"] = false;
        }

	    public int QualificationDefinitionID
	    {
            // Int32.MinValue goes to both GetField and SetField as the extra argument, and every
            // int property below follows the same pattern.
            get { return this.GetField(C_QUALIFICATIONDEFINITIONID, Int32.MinValue); }
            set { this.SetField(C_QUALIFICATIONDEFINITIONID, value, Int32.MinValue); }
	    }

	    public int RecordType
	    {
            get { return this.GetField(C_RECORDTYPE, Int32.MinValue); }
            set { this.SetField(C_RECORDTYPE, value, Int32.MinValue); }
	    }

	    public int ResourceKind
	    {
            get { return this.GetField(C_RESOURCEKIND, Int32.MinValue); }
            set { this.SetField(C_RESOURCEKIND, value, Int32.MinValue); }
	    }

	    public int ResourceType
	    {
            get { return this.GetField(C_RESOURCETYPE, Int32.MinValue); }
            set { this.SetField(C_RESOURCETYPE, value, Int32.MinValue); }
	    }

	    public int DefiningOrganizationID
	    {
            get { return this.GetField(C_DEFININGORGANIZATIONID, Int32.MinValue); }
            set { this.SetField(C_DEFININGORGANIZATIONID, value, Int32.MinValue); }
	    }

	    public string Code
	    {
            get { return this.GetField(C_CODE, String.Empty); }
            // String setters pass the limit from
            // QualificationDefinitionTable.CodeCol.MaximumLength, so the length comes from the
            // table's column metadata and not from this class.
            set { this.SetField(C_CODE, value, QualificationDefinitionTable.CodeCol.MaximumLength); }
	    }

	    public string Description
	    {
            get { return this.GetField(C_DESCRIPTION, String.Empty); }
            set { this.SetField(C_DESCRIPTION, value, QualificationDefinitionTable.DescriptionCol.MaximumLength); }
	    }

	    public int EvaluationID
	    {
            get { return this.GetField(C_EVALUATIONID, Int32.MinValue); }
            set { this.SetField(C_EVALUATIONID, value, Int32.MinValue); }
	    }

	    public override Guid RowID
	    {
            get { return this.GetField(C_ROWID, Guid.Empty); }
            // The setter passes no second value, unlike the DateTime and string overrides below.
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
            set { this.SetField(C_ROWSTATUS, value, QualificationDefinitionTable.RowStatusCol.MaximumLength); }
	    }

	    public bool Locked
	    {
            // Reads with false as the default argument, the same value the constructor stores when
            // the column is DBNull.
            get { return this.GetField(C_LOCKED, false); }
            set { this.SetField(C_LOCKED, value); }
	    }

	    /// <summary>
	    /// Builds one line in declaration order, for example "QualificationDefinition Row |
	    /// QualificationDefinitionID=7 | RecordType=1 | ... | Locked=False", using whatever each
	    /// getter returns. Bools print as True or False, and DateTime values go through their
	    /// default ToString, so their format follows the current culture.
	    /// </summary>
	    public override String ToString()
        {
            var sb = new StringBuilder();
            sb.Append("QualificationDefinition Row");
            sb.Append(" | " + C_QUALIFICATIONDEFINITIONID + "=");
            sb.Append(this.QualificationDefinitionID);
            sb.Append(" | " + C_RECORDTYPE + "=");
            sb.Append(this.RecordType);
            sb.Append(" | " + C_RESOURCEKIND + "=");
            sb.Append(this.ResourceKind);
            sb.Append(" | " + C_RESOURCETYPE + "=");
            sb.Append(this.ResourceType);
            sb.Append(" | " + C_DEFININGORGANIZATIONID + "=");
            sb.Append(this.DefiningOrganizationID);
            sb.Append(" | " + C_CODE + "=");
            sb.Append(this.Code);
            sb.Append(" | " + C_DESCRIPTION + "=");
            sb.Append(this.Description);
            sb.Append(" | " + C_EVALUATIONID + "=");
            sb.Append(this.EvaluationID);
            sb.Append(" | " + C_ROWID + "=");
            sb.Append(this.RowID);
            sb.Append(" | " + C_ROWCREATED + "=");
            sb.Append(this.RowCreated);
            sb.Append(" | " + C_ROWVERSION + "=");
            sb.Append(this.RowVersion);
            sb.Append(" | " + C_ROWSTATUS + "=");
            sb.Append(this.RowStatus);
            sb.Append(" | " + C_LOCKED + "=");
            sb.Append(this.Locked);
            return sb.ToString();
        }
	}
}
