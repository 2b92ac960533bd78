/*
 * Wraps one DataRow of an incident image table, exposing an ID, an image byte array, an
 * IncidentTraxID and the shared row bookkeeping columns. Most properties read through the base
 * Row's GetField with the same fallbacks the other incident rows use and write through SetField.
 * Image instead reads and writes the underlying _row indexer directly.
 */
using System;
using System.Data;

using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    public class IncidentImage : Row
    {
        public IncidentImage(Table table, DataRow row)
            : base(table, row)
        {
        }

        public int IncidentImageID
        {
            get { return GetField<int>(C_INCIDENTIMAGEID, int.MinValue); }
            set { SetField(C_INCIDENTIMAGEID, value, int.MinValue); }
        }

        public byte[] Image
        {
            // The `as byte[]` cast turns DBNull, or any value that is not a byte array, into null,
            // so callers must test for null rather than for an empty array. The setter stores the
            // value without going through SetField.
            get { return _row[C_IMAGE] as byte[]; }
            set { _row[C_IMAGE] = value; }
        }

        public int IncidentTraxID
        {
            get { return GetField<int>(C_INCIDENTTRAXID, int.MinValue); }
            set { SetField(C_INCIDENTTRAXID, value, int.MinValue); }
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
            set { SetField(C_ROWSTATUS, value, IncidentImageTable.RowStatusCol.MaximumLength); }
        }


        public static readonly string C_INCIDENTIMAGEID = "IncidentImageID";
        public static readonly string C_IMAGE = "Image";
        public static readonly string C_INCIDENTTRAXID = "IncidentTraxID";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";


        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append("IncidentImage Row");

            sb.Append(" | " + C_INCIDENTIMAGEID + "=");
            sb.Append(IncidentImageID);

            sb.Append(" | " + C_IMAGE + "=");
            // StringBuilder.Append(object) writes the array's type name, not its bytes, so image
            // content never appears in this text. A null array appends nothing.
            sb.Append(Image);

            sb.Append(" | " + C_INCIDENTTRAXID + "=");
            sb.Append(IncidentTraxID);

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
