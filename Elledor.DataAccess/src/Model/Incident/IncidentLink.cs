/*
 * Wraps one DataRow of an incident link table that pairs an IncidentID with a ParentIncidentID and
 * carries an IsActive flag, plus the shared row bookkeeping columns. The constructor replaces a
 * DBNull IsActive with false as soon as the wrapper is built. The other properties go through the
 * base Row's GetField with a fallback and through SetField.
 */
using System;
using System.Data;

using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    public class IncidentLink : Row
    {
        public IncidentLink(Table table, DataRow row)
            : base(table, row)
        {
            // This runs for every wrapper built over the row, and it writes false into the DataRow
            // itself, not only into what the getter returns. There is no RowState test as there is
            // in IncidentTimer, so the row passed in must not be in the Deleted state, because
            // reading a deleted DataRow's column throws.
            if (Convert.IsDBNull(row[C_ISACTIVE]))
                row[C_ISACTIVE] = false;
        }

        public int IncidentLinkID
        {
            get { return GetField<int>(C_INCIDENTLINKID, int.MinValue); }
            set { SetField(C_INCIDENTLINKID, value, int.MinValue); }
        }

        public int IncidentID
        {
            get { return GetField<int>(C_INCIDENTID, int.MinValue); }
            set { SetField(C_INCIDENTID, value, int.MinValue); }
        }

        public int ParentIncidentID
        {
            get { return GetField<int>(C_PARENTINCIDENTID, int.MinValue); }
            set { SetField(C_PARENTINCIDENTID, value, int.MinValue); }
        }

        public bool IsActive
        {
            get { return GetField<bool>(C_ISACTIVE, false); }
            // Like RowID, this setter uses the two-argument SetField, while the int and DateTime
            // setters add their fallback as a third argument.
            set { SetField(C_ISACTIVE, value); }
        }


        public override Guid RowID
        {
            get { return GetField<Guid>(C_ROWID, Guid.Empty); }
            set { SetField(C_ROWID, value); }
        }

        public override DateTime RowCreated
        {
            get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
            set { SetField(C_ROWCREATED, value, DateTime.MinValue); }
        }

        public override DateTime RowVersion
        {
            get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
            set { SetField(C_ROWVERSION, value, DateTime.MinValue); }
        }

        public override string RowStatus
        {
            get { return GetField<string>(C_ROWSTATUS, string.Empty); }
            set { SetField(C_ROWSTATUS, value, IncidentLinkTable.RowStatusCol.MaximumLength); }
        }


        public static readonly string C_INCIDENTLINKID = "IncidentLinkID";
        public static readonly string C_INCIDENTID = "IncidentID";
        public static readonly string C_PARENTINCIDENTID = "ParentIncidentID";
        public static readonly string C_ISACTIVE = "IsActive";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";


        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append("IncidentLink Row");

            sb.Append(" | " + C_INCIDENTLINKID + "=");
            sb.Append(IncidentLinkID);

            sb.Append(" | " + C_INCIDENTID + "=");
            sb.Append(IncidentID);

            sb.Append(" | " + C_PARENTINCIDENTID + "=");
            sb.Append(ParentIncidentID);

            sb.Append(" | " + C_ISACTIVE + "=");
            // bool.ToString prints the flag as True or False.
            sb.Append(IsActive);

            sb.Append(" | " + C_ROWID + "=");
            sb.Append(RowID);

            sb.Append(" | " + C_ROWCREATED + "=");
            sb.Append(RowCreated);

            sb.Append(" | " + C_ROWVERSION + "=");
            sb.Append(RowVersion);

            sb.Append(" | " + C_ROWSTATUS + "=");
            sb.Append(RowStatus);

            return sb.ToString();
        }
    }
}
