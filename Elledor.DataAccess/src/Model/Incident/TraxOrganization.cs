/*
 * Wraps one DataRow of the TraxOrganization table as typed properties over its twelve columns.
 * Each property reads and writes its column by name through the base Row's GetField and SetField
 * using the C_ name constants, and string setters also pass the column's MaximumLength from
 * TraxOrganizationTable, so length limits come from the table class. The constructor replaces null
 * IsExternal and IsObsolete values with false, and ToString lists every property for debugging.
 */
using System; 
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    /// <summary>
    ///  Represents an individual record or row in the TraxOrganization table.
    /// </summary>
    public class TraxOrganization : Row
    {
        // Theses are used when referencing a field by name rather than by ordinal.
        public static readonly string C_TRAXID = "TraxID";
        public static readonly string C_STATETERRITORYCODE = "StateTerritoryCode";
        public static readonly string C_TYPECODE = "TypeCode";
        public static readonly string C_IDENTITYCODE = "IdentityCode";
        public static readonly string C_NAME = "Name";
        public static readonly string C_PARENTORGTRAXID = "ParentOrgTraxID";
        public static readonly string C_ISEXTERNAL = "IsExternal";
        public static readonly string C_ISOBSOLETE = "IsObsolete";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";

        /// <summary>
        /// The defaults are written into the DataRow itself, so wrapping a row whose IsExternal or
        /// IsObsolete is DBNull changes that row; for a row in the Unchanged state this assignment
        /// moves its RowState to Modified. The literal column names used here have to stay equal to
        /// C_ISEXTERNAL and C_ISOBSOLETE.
        /// </summary>
        public TraxOrganization(Table table, DataRow row)
            : base(table, row)
        {
            // Apply default values for the row...
            if (Convert.IsDBNull(row["IsExternal"])) row["IsExternal"] = false;
            if (Convert.IsDBNull(row["IsObsolete"])) row["IsObsolete"] = false;
        }

        public Int32 TraxID
        {
            get
            {
                // The getter passes Int32.MinValue as GetField's second argument and the setter
                // passes the same value to SetField; ParentOrgTraxID follows the same pattern.
                return GetField<Int32>(C_TRAXID, Int32.MinValue);
            }
            set
            {
                SetField<Int32>(C_TRAXID, value, Int32.MinValue);
            }
        }

        public String StateTerritoryCode
        {
            get
            {
                // String getters pass string.Empty to GetField, and their setters take the limit
                // from the matching TraxOrganizationTable column rather than a literal.
                return GetField<String>(C_STATETERRITORYCODE, string.Empty);
            }
            set
            {
                SetField(C_STATETERRITORYCODE, value,
                TraxOrganizationTable.StateTerritoryCodeCol.MaximumLength);
            }
        }

        public String TypeCode
        {
            get
            {
                return GetField<String>(C_TYPECODE, string.Empty);
            }
            set
            {
                SetField(C_TYPECODE, value,
                TraxOrganizationTable.TypeCodeCol.MaximumLength);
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
                SetField(C_IDENTITYCODE, value,
                TraxOrganizationTable.IdentityCodeCol.MaximumLength);
            }
        }

        public String Name
        {
            get
            {
                return GetField<String>(C_NAME, string.Empty);
            }
            set
            {
                SetField(C_NAME, value,
                TraxOrganizationTable.NameCol.MaximumLength);
            }
        }

        public Int32 ParentOrgTraxID
        {
            get
            {
                return GetField<Int32>(C_PARENTORGTRAXID, Int32.MinValue);
            }
            set
            {
                SetField<Int32>(C_PARENTORGTRAXID, value, Int32.MinValue);
            }
        }

        public Boolean IsExternal
        {
            get
            {
                // Boolean setters pass no extra argument to SetField, unlike the Int32, DateTime
                // and String setters.
                return GetField<Boolean>(C_ISEXTERNAL, false);
            }
            set
            {
                SetField<Boolean>(C_ISEXTERNAL, value);
            }
        }

        public Boolean IsObsolete
        {
            get
            {
                return GetField<Boolean>(C_ISOBSOLETE, false);
            }
            set
            {
                SetField<Boolean>(C_ISOBSOLETE, value);
            }
        }

        /// <summary>
        /// RowID, RowCreated, RowVersion and RowStatus override base Row members, so calls made
        /// through a Row reference reach these column accessors.
        /// </summary>
        public override Guid RowID
        {
            get
            {
                return GetField<Guid>(C_ROWID, Guid.Empty);
            }
            set
            {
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
                TraxOrganizationTable.RowStatusCol.MaximumLength);
            }
        }

        // ToString Method for Debugging purposes...
        public override string ToString()
        {
            // Builds one line such as TraxOrganization Row | TraxID=7 | StateTerritoryCode=... |
            // Name=... and so on; each value comes through its property getter, so a null column
            // shows whatever GetField returns for it, and DateTime values use the current
            // culture's default format.
            StringBuilder builder = new StringBuilder();
            
            builder.Append("TraxOrganization Row");

            builder.Append(" | " + TraxOrganization.C_TRAXID + "=");
            builder.Append(TraxID);

            builder.Append(" | " + TraxOrganization.C_STATETERRITORYCODE + "=");
            builder.Append(StateTerritoryCode);

            builder.Append(" | " + TraxOrganization.C_TYPECODE + "=");
            builder.Append(TypeCode);

            builder.Append(" | " + TraxOrganization.C_IDENTITYCODE + "=");
            builder.Append(IdentityCode);

            builder.Append(" | " + TraxOrganization.C_NAME + "=");
            builder.Append(Name);

            builder.Append(" | " + TraxOrganization.C_PARENTORGTRAXID + "=");
            builder.Append(ParentOrgTraxID);

            builder.Append(" | " + TraxOrganization.C_ISEXTERNAL + "=");
            builder.Append(IsExternal);

            builder.Append(" | " + TraxOrganization.C_ISOBSOLETE + "=");
            builder.Append(IsObsolete);

            builder.Append(" | " + TraxOrganization.C_ROWID + "=");
            builder.Append(RowID);

            builder.Append(" | " + TraxOrganization.C_ROWCREATED + "=");
            builder.Append(RowCreated);

            builder.Append(" | " + TraxOrganization.C_ROWVERSION + "=");
            builder.Append(RowVersion);

            builder.Append(" | " + TraxOrganization.C_ROWSTATUS + "=");
            builder.Append(RowStatus);


            return builder.ToString();
        }
    }

}
