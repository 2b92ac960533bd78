/*
 * Wraps one DataRow that pairs an incident ID with an item identity string, plus the standard
 * RowID, RowCreated, RowVersion and RowStatus metadata. Each property reads and writes through the
 * base Row's GetField and SetField keyed by the C_ constants, and ToString joins all seven values
 * into one line.
 */
using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    public class MsgSubscriptions : Row
    {
        #region Column names

        /// <summary>
        /// Keys for the DataRow lookups; each must match a column of the underlying table exactly.
        /// </summary>
        public static readonly string C_MSGSUBSCRIPTIONSID = "MsgSubscriptionsID";
        public static readonly string C_INCIDENTID = "IncidentID";
        public static readonly string C_ITEMIDENTITY = "ItemIdentity";
        public static readonly string C_ROWID = "RowID";
        public static readonly string C_ROWCREATED = "RowCreated";
        public static readonly string C_ROWVERSION = "RowVersion";
        public static readonly string C_ROWSTATUS = "RowStatus";
        #endregion

        public MsgSubscriptions(Table table, DataRow row) : base(table, row) {}

		#region Properties

        public int MsgSubscriptionsID
        {
            get { return GetField<int>(C_MSGSUBSCRIPTIONSID, Int32.MinValue); }
            set { SetField<int>(C_MSGSUBSCRIPTIONSID, value, Int32.MinValue); }
        }        

        /// <summary>
        /// IncidentID passes Int32.MinValue to both accessors; this class does not check that the
        /// incident exists.
        /// </summary>
        public int IncidentID
        {
            get { return GetField<int>(C_INCIDENTID, Int32.MinValue); }
            set { SetField<int>(C_INCIDENTID, value, Int32.MinValue); }
        }        

        /// <summary>
        /// The ItemIdentity length limit comes from
        /// MsgSubscriptionsTable.ItemIdentityCol.MaximumLength, read on each set.
        /// </summary>
        public string ItemIdentity
        {
            get { return GetField<string>(C_ITEMIDENTITY, string.Empty); }
            set { SetField(C_ITEMIDENTITY, value, MsgSubscriptionsTable.ItemIdentityCol.MaximumLength); }
        }        

        #region Inherited

        /// <summary>
        /// RowID is set through the two-argument SetField, without a marker value.
        /// </summary>
        public override Guid RowID
        {
            get { return GetField<Guid>(C_ROWID, Guid.Empty); }
            set { SetField<Guid>(C_ROWID, value); }
        }        

        public override DateTime RowCreated
        {
            get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
            set { SetField<DateTime>(C_ROWCREATED, value, DateTime.MinValue); }
        }        

        public override DateTime RowVersion
        {
            get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
            set { SetField<DateTime>(C_ROWVERSION, value, DateTime.MinValue); }
        }        

        /// <summary>
        /// The RowStatus setter takes its limit from MsgSubscriptionsTable.RowStatusCol, following
        /// the same pattern as ItemIdentity.
        /// </summary>
        public override string RowStatus
        {
            get { return GetField<string>(C_ROWSTATUS, string.Empty); }
            set { SetField(C_ROWSTATUS, value, MsgSubscriptionsTable.RowStatusCol.MaximumLength); }
        }        

        #endregion
        #endregion
        
        #region Extension methods

        /// <summary>
        /// Builds "MsgSubscriptions Row | MsgSubscriptionsID=4 | IncidentID=9 | ItemIdentity=... |
        /// ..." with one segment per property in declaration order.
        /// </summary>
        public override string ToString()
		{
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append("MsgSubscriptions Row");
            stringBuilder.Append(" | " + MsgSubscriptions.C_MSGSUBSCRIPTIONSID + "=");
            stringBuilder.Append(this.MsgSubscriptionsID);
            stringBuilder.Append(" | " + MsgSubscriptions.C_INCIDENTID + "=");
            stringBuilder.Append(this.IncidentID);
            stringBuilder.Append(" | " + MsgSubscriptions.C_ITEMIDENTITY + "=");
            stringBuilder.Append(this.ItemIdentity);
            stringBuilder.Append(" | " + MsgSubscriptions.C_ROWID + "=");
            stringBuilder.Append(this.RowID);
            stringBuilder.Append(" | " + MsgSubscriptions.C_ROWCREATED + "=");
            // RowCreated and RowVersion are formatted by DateTime's default ToString under the
            // current culture.
            stringBuilder.Append(this.RowCreated);
            stringBuilder.Append(" | " + MsgSubscriptions.C_ROWVERSION + "=");
            stringBuilder.Append(this.RowVersion);
            stringBuilder.Append(" | " + MsgSubscriptions.C_ROWSTATUS + "=");
            stringBuilder.Append(this.RowStatus);

			return stringBuilder.ToString();
		}

        #endregion
    }
}
