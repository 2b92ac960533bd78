/*
 * Wraps one DataRow of the TraxQualification table as typed properties for its seven columns, each
 * read and written by name through the base Row's GetField and SetField. Int32 and DateTime
 * properties pass Int32.MinValue or DateTime.MinValue to both calls, RowID passes Guid.Empty to
 * the getter only, and the String properties pass the matching MaximumLength from
 * TraxQualificationTable to SetField. RowID, RowCreated, RowVersion and RowStatus override the
 * base Row members, and ToString lists every field for debugging.
 */
using System; 
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    /// <summary>
    ///  Represents an individual record or row in the TraxQualification table.
    /// </summary>
    public class TraxQualification : Row
    {
        // Theses are used when referencing a field by name rather than by ordinal.
        public static readonly string C_TRAXQUALIFICATIONID = "TraxQualificationID";
        public static readonly string C_IDENTITYCODE = "IdentityCode";
        public static readonly string C_TRAXID = "TraxID";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";

        /// <summary>
        /// No defaults are applied, so null columns in the DataRow are left as they are.
        /// </summary>
        public TraxQualification(Table table, DataRow row)
            : base(table, row)
        {
        }

        public Int32 TraxQualificationID
        {
            get
            {
                return GetField<Int32>(C_TRAXQUALIFICATIONID, Int32.MinValue);
            }
            set
            {
                SetField<Int32>(C_TRAXQUALIFICATIONID, value, Int32.MinValue);
            }
        }

        public String IdentityCode
        {
            get
            {
                return GetField<String>(C_IDENTITYCODE, string.Empty);
            }
            set
            {
                // The length limit comes from TraxQualificationTable.IdentityCodeCol, so changing
                // it there changes what this setter passes to SetField.
                SetField(C_IDENTITYCODE, value,
                TraxQualificationTable.IdentityCodeCol.MaximumLength);
            }
        }

        public Int32 TraxID
        {
            get
            {
                return GetField<Int32>(C_TRAXID, Int32.MinValue);
            }
            set
            {
                SetField<Int32>(C_TRAXID, value, Int32.MinValue);
            }
        }

        public override Guid RowID
        {
            get
            {
                return GetField<Guid>(C_ROWID, Guid.Empty);
            }
            set
            {
                // The Guid setter takes no extra argument, unlike the Int32 and DateTime setters.
                SetField<Guid>(C_ROWID, value);
            }
        }

        public override DateTime RowCreated
        {
            get
            {
                return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue);
            }
            set
            {
                // RowCreated and RowVersion both pass DateTime.MinValue to GetField and SetField,
                // mirroring the Int32.MinValue pattern of the integer columns.
                SetField<DateTime>(C_ROWCREATED, value, DateTime.MinValue);
            }
        }

        public override DateTime RowVersion
        {
            get
            {
                return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue);
            }
            set
            {
                SetField<DateTime>(C_ROWVERSION, value, DateTime.MinValue);
            }
        }

        public override string RowStatus
        {
            get
            {
                return GetField<String>(C_ROWSTATUS, string.Empty);
            }
            set
            {
                SetField(C_ROWSTATUS, value,
                TraxQualificationTable.RowStatusCol.MaximumLength);
            }
        }

        // ToString Method for Debugging purposes...
        public override string ToString()
        {
            // Produces a line like TraxQualification Row | TraxQualificationID=4 |
            // IdentityCode=... | TraxID=7 | RowID=... and so on; RowCreated and RowVersion are
            // appended using DateTime's default current-culture format.
            StringBuilder builder = new StringBuilder();
            
            builder.Append("TraxQualification Row");

            builder.Append(" | " + TraxQualification.C_TRAXQUALIFICATIONID + "=");
            builder.Append(TraxQualificationID);

            builder.Append(" | " + TraxQualification.C_IDENTITYCODE + "=");
            builder.Append(IdentityCode);

            builder.Append(" | " + TraxQualification.C_TRAXID + "=");
            builder.Append(TraxID);

            builder.Append(" | " + TraxQualification.C_ROWID + "=");
            builder.Append(RowID);

            builder.Append(" | " + TraxQualification.C_ROWCREATED + "=");
            builder.Append(RowCreated);

            builder.Append(" | " + TraxQualification.C_ROWVERSION + "=");
            builder.Append(RowVersion);

            builder.Append(" | " + TraxQualification.C_ROWSTATUS + "=");
            builder.Append(RowStatus);


            return builder.ToString();
        }
    }

}
