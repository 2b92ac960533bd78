/*
 * Wraps one DataRow of the TraxOrganizationLevel table as typed properties for six columns:
 * ParentOrgTraxID, TraxID, Name, RowID, Level and PermissionOrgId. Values move by column name
 * through the base Row's GetField and SetField; the Int32 columns pass Int32.MinValue to both
 * calls, and Name passes TraxOrganizationLevelTable's NameCol.MaximumLength to SetField. Of the
 * base Row members only RowID is overridden, and ToString lists all six fields for debugging.
 */
using System; 
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    /// <summary>
    ///  Represents an individual record or row in the TraxOrganizationLevel table.
    /// </summary>
    public class TraxOrganizationLevel : Row
    {
        // Theses are used when referencing a field by name rather than by ordinal.
        public static readonly string C_PARENTORGTRAXID = "ParentOrgTraxID";
        public static readonly string C_TRAXID = "TraxID";
        public static readonly string C_NAME = "Name";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_LEVEL = "Level";
        public static readonly string C_PERMISSIONORGID = "PermissionOrgId";

        /// <summary>
        /// Unlike TraxOrganization, this constructor applies no defaults, so null columns stay
        /// DBNull in the DataRow.
        /// </summary>
        public TraxOrganizationLevel(Table table, DataRow row)
            : base(table, row)
        {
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

        public String Name
        {
            get
            {
                return GetField<String>(C_NAME, string.Empty);
            }
            set
            {
                SetField(C_NAME, value,
                TraxOrganizationLevelTable.NameCol.MaximumLength);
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
                // The Guid setter takes no extra argument, while the getter passes Guid.Empty to
                // GetField.
                SetField<Guid>(C_ROWID, value);
            }
        }

        public Int32 Level
        {
            get
            {
                return GetField<Int32>(C_LEVEL, Int32.MinValue);
            }
            set
            {
                SetField<Int32>(C_LEVEL, value, Int32.MinValue);
            }
        }

        public Int32 PermissionOrgId
        {
            get
            {
                return GetField<Int32>(C_PERMISSIONORGID, Int32.MinValue);
            }
            set
            {
                SetField<Int32>(C_PERMISSIONORGID, value, Int32.MinValue);
            }
        }

        // ToString Method for Debugging purposes...
        public override string ToString()
        {
            // Produces a line like TraxOrganizationLevel Row | ParentOrgTraxID=1 | TraxID=7 |
            // Name=... | RowID=... | Level=2 | PermissionOrgId=...; each value comes from its
            // property getter.
            StringBuilder builder = new StringBuilder();
            
            builder.Append("TraxOrganizationLevel Row");

            builder.Append(" | " + TraxOrganizationLevel.C_PARENTORGTRAXID + "=");
            builder.Append(ParentOrgTraxID);

            builder.Append(" | " + TraxOrganizationLevel.C_TRAXID + "=");
            builder.Append(TraxID);

            builder.Append(" | " + TraxOrganizationLevel.C_NAME + "=");
            builder.Append(Name);

            builder.Append(" | " + TraxOrganizationLevel.C_ROWID + "=");
            builder.Append(RowID);

            builder.Append(" | " + TraxOrganizationLevel.C_LEVEL + "=");
            builder.Append(Level);

            builder.Append(" | " + TraxOrganizationLevel.C_PERMISSIONORGID + "=");
            builder.Append(PermissionOrgId);


            return builder.ToString();
        }
    }

}
