/*
 * Wraps one DataRow of IncidentTimerTable as a timer with a description, a duration, repeat and
 * protected flags and an owning IncidentID, plus the shared row bookkeeping columns.
 * IncidentTimerTable creates these wrappers from NewRow, its indexer, its read-only Rows list and
 * SelectByPk. Each construction fills the flag defaults before any property is read. Getters read
 * through the base Row's GetField with a fallback, and setters write through SetField with string
 * limits taken from IncidentTimerTable's Column descriptors.
 */
using System;
using System.Data;

using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    public class IncidentTimer : Row
    {
        public IncidentTimer(Table table, DataRow row)
            : base(table, row)
        {
            // DBNull flags are turned into false when the wrapper is built over a row that is not
            // deleted. Both IsRepeatCol and IsProtectedCol are declared non-nullable in
            // IncidentTimerTable, so this lets a fresh row insert without setting them. Every
            // indexer and SelectByPk call builds a new wrapper and runs this again.
            if (row.RowState != DataRowState.Deleted && Convert.IsDBNull(row[C_ISREPEAT]))
                row[C_ISREPEAT] = false;
            // The RowState test is needed because reading a column of a Deleted DataRow throws
            // DeletedRowInaccessibleException. Without it, wrapping a row that has been removed
            // from the table would fail.
            if (row.RowState != DataRowState.Deleted && Convert.IsDBNull(row[C_ISPROTECTED]))
                row[C_ISPROTECTED] = false;
        }

        public int IncidentTimerID
        {
            get { return GetField<int>(C_INCIDENTTIMERID, int.MinValue); }
            set { SetField(C_INCIDENTTIMERID, value, int.MinValue); }
        }

        public string Description
        {
            get { return GetField<string>(C_DESCRIPTION, string.Empty); }
            // DescriptionCol is built with 50 as its fifth argument and RowStatusCol with 1. Those
            // are the descriptors whose MaximumLength these string setters pass to SetField.
            set { SetField(C_DESCRIPTION, value, IncidentTimerTable.DescriptionCol.MaximumLength); }
        }

        public int Duration
        {
            // An unset Duration reads as int.MinValue, so check for it before doing arithmetic.
            // For example, adding 60 to the fallback gives -2147483588.
            get { return GetField<int>(C_DURATION, int.MinValue); }
            set { SetField(C_DURATION, value, int.MinValue); }
        }

        public bool IsRepeat
        {
            // Because the constructor has already stored false on a live row, this getter reads
            // that stored value rather than the GetField fallback, and the row holds false before
            // any insert.
            get { return GetField<bool>(C_ISREPEAT, false); }
            set { SetField(C_ISREPEAT, value); }
        }

        public bool IsProtected
        {
            get { return GetField<bool>(C_ISPROTECTED, false); }
            set { SetField(C_ISPROTECTED, value); }
        }

        public int IncidentID
        {
            get { return GetField<int>(C_INCIDENTID, int.MinValue); }
            set { SetField(C_INCIDENTID, value, int.MinValue); }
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
            set { SetField(C_ROWSTATUS, value, IncidentTimerTable.RowStatusCol.MaximumLength); }
        }


        public static readonly string C_INCIDENTTIMERID = "IncidentTimerID";
        public static readonly string C_DESCRIPTION = "Description";
        public static readonly string C_DURATION = "Duration";
        public static readonly string C_ISREPEAT = "IsRepeat";
        public static readonly string C_ISPROTECTED = "IsProtected";
        public static readonly string C_INCIDENTID = "IncidentID";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";


        /// <summary>
        /// The flags print as True or False, and DateTime values use the current culture's default
        /// format.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append("IncidentTimer Row");

            sb.Append(" | " + C_INCIDENTTIMERID + "=");
            sb.Append(IncidentTimerID);

            sb.Append(" | " + C_DESCRIPTION + "=");
            sb.Append(Description);

            sb.Append(" | " + C_DURATION + "=");
            sb.Append(Duration);

            sb.Append(" | " + C_ISREPEAT + "=");
            sb.Append(IsRepeat);

            sb.Append(" | " + C_ISPROTECTED + "=");
            sb.Append(IsProtected);

            sb.Append(" | " + C_INCIDENTID + "=");
            sb.Append(IncidentID);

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
