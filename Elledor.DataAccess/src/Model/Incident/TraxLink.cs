/*
 * Presents one DataRow as a typed Row with four int id columns (TraxLinkID, TraxID, ParentTraxID,
 * LinkTypeRefID), a Role string, an IsActive flag and the shared RowID, RowCreated, RowVersion and
 * RowStatus columns. Construction passes the table and row to Row, then turns a DBNull IsActive
 * into false. Properties go through the inherited GetField<T> and SetField, keyed by the C_ column
 * names. The Role and RowStatus setters are bounded by TraxLinkTable column lengths. ToString
 * prints all ten values in a fixed order.
 */
using System.Data;
using System.Data.Common;

using Elledor.DataAccess.Common;


namespace Elledor.DataAccess.Model.Incident
{
    public class TraxLink : Row
    {
        public TraxLink(Table table, DataRow row) : base(table, row)
        {
            // This happens after the base constructor has run. An IsActive that is null in the
            // loaded row becomes false, and in ADO.NET an Unchanged row becomes Modified by this
            // write. The literal must match C_ISACTIVE.
            if (System.Convert.IsDBNull(row["IsActive"])) row["IsActive"] = false;
        }
        
        /// <summary>
        /// Each property finds its column only by these strings, so each one must match the table's
        /// column name exactly, character for character.
        /// </summary>
        public static readonly string C_TRAXLINKID = "TraxLinkID";
        public static readonly string C_TRAXID = "TraxID";
        public static readonly string C_PARENTTRAXID = "ParentTraxID";
        public static readonly string C_LINKTYPEREFID = "LinkTypeRefID";
        public static readonly string C_ROLE = "Role";
        public static readonly string C_ISACTIVE = "IsActive";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";
        
        public int TraxLinkID
        {
            // The type is named explicitly as GetField<int>, and int.MinValue goes to both get and
            // set. The other int id properties below repeat this pattern.
            get { return GetField<int>(C_TRAXLINKID, int.MinValue); }
            set { SetField(C_TRAXLINKID, value, int.MinValue); }
        }
        
        public int TraxID
        {
            get { return GetField<int>(C_TRAXID, int.MinValue); }
            set { SetField(C_TRAXID, value, int.MinValue); }
        }
        
        public int ParentTraxID
        {
            get { return GetField<int>(C_PARENTTRAXID, int.MinValue); }
            set { SetField(C_PARENTTRAXID, value, int.MinValue); }
        }
        
        public int LinkTypeRefID
        {
            get { return GetField<int>(C_LINKTYPEREFID, int.MinValue); }
            set { SetField(C_LINKTYPEREFID, value, int.MinValue); }
        }
        
        public string Role
        {
            get { return GetField<string>(C_ROLE, string.Empty); }
            // Role's size bound is read from TraxLinkTable.RoleCol on every set, so it is not
            // stored in this class.
            set { SetField(C_ROLE, value, TraxLinkTable.RoleCol.MaximumLength); }
        }
        
        public bool IsActive
        {
            get { return GetField<bool>(C_ISACTIVE, false); }
            // For a bool, SetField gets only the name and value, and the getter falls back to
            // false.
            set { SetField(C_ISACTIVE, value); }
        }
        
        public override System.Guid RowID
        {
            get { return GetField<System.Guid>(C_ROWID, System.Guid.Empty); }
            // The RowID setter takes no third argument, while the two DateTime setters pass
            // DateTime.MinValue.
            set { SetField(C_ROWID, value); }
        }
        
        public override System.DateTime RowCreated
        {
            get { return GetField<System.DateTime>(C_ROWCREATED, System.DateTime.MinValue); }
            set { SetField(C_ROWCREATED, value, System.DateTime.MinValue); }
        }
        
        public override System.DateTime RowVersion
        {
            get { return GetField<System.DateTime>(C_ROWVERSION, System.DateTime.MinValue); }
            set { SetField(C_ROWVERSION, value, System.DateTime.MinValue); }
        }
        
        public override string RowStatus
        {
            get { return GetField<string>(C_ROWSTATUS, string.Empty); }
            set { SetField(C_ROWSTATUS, value, TraxLinkTable.RowStatusCol.MaximumLength); }
        }
        
        /// <summary>
        /// With TraxLinkID 7, TraxID 3 and ParentTraxID 1, the output starts "TraxLink Row |
        /// TraxLinkID=7 | TraxID=3 | ParentTraxID=1 | ...". Values come from the properties in the
        /// order shown, so a new column has to be added here by hand.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("TraxLink Row");
            sb.Append(" | " + C_TRAXLINKID + "=");
            sb.Append(this.TraxLinkID);
            sb.Append(" | " + C_TRAXID + "=");
            sb.Append(this.TraxID);
            sb.Append(" | " + C_PARENTTRAXID + "=");
            sb.Append(this.ParentTraxID);
            sb.Append(" | " + C_LINKTYPEREFID + "=");
            sb.Append(this.LinkTypeRefID);
            sb.Append(" | " + C_ROLE + "=");
            sb.Append(this.Role);
            sb.Append(" | " + C_ISACTIVE + "=");
            sb.Append(this.IsActive);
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
