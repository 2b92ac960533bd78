/*
 * Specializes the generic subscribed-history view for IncidentTraxVerifyHistory. The constructor
 * hands the base class the table name, the device to sync and the related incident IDs. CreateItem
 * wraps each source row as a SubscribedVerifyChangesRow, and AddSubscription adds a row linking
 * that item's history ID and subscriber TraxID to a sync date. The row class exposes the
 * verify-history columns of its source row.
 */
using System;
using System.Data;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public sealed class SubscribedVerifyChangesView : SubscribedHistoryView<SubscribedVerifyChangesRow, IncidentTraxVerifyHistoryTable, SubscribeIncidentTraxVerifyHistoryTable>
    {
        public SubscribedVerifyChangesView(int deviceToSync, int[] relatedIncidents) 
            : base("IncidentTraxVerifyHistory", deviceToSync, relatedIncidents) {}

        protected override SubscribedVerifyChangesRow CreateItem(DataRow sourceRow) {
            return new SubscribedVerifyChangesRow(this, sourceRow);
        }

        /// <summary>
        /// Each call adds exactly one row to the supplied table, taking the history ID from
        /// HistoryItemID below.
        /// </summary>
        protected override void AddSubscription(DateTime syncDate, SubscribeIncidentTraxVerifyHistoryTable table, SubscribedVerifyChangesRow item) {
            SubscribeIncidentTraxVerifyHistory newRow = table.AddNewRow();
            newRow.IncidentTraxVerifyHistoryID = item.HistoryItemID;
            newRow.SubscribeTraxID = item.SubscribeTraxID;
            newRow.SyncDate = syncDate;
        }
    }

    public sealed class SubscribedVerifyChangesRow : SubscribedHistoryRow
    {
        public SubscribedVerifyChangesRow(SubscribedVerifyChangesView view, DataRow source) : base(view, source) {}

        public DateTime ExpireDate          { get { return GetDateTime(IncidentTraxVerifyHistory.C_EXPIREDATE); } }

        /// <summary>
        /// Overrides the base member so code that reads HistoryItemID gets this row's
        /// IncidentTraxVerifyHistoryID column.
        /// </summary>
        public override Int32 HistoryItemID { get { return GetInt(IncidentTraxVerifyHistory.C_INCIDENTTRAXVERIFYHISTORYID); } }

        public Int32 IdentityResult         { get { return GetInt(IncidentTraxVerifyHistory.C_IDENTITYRESULT); } }        

        public String Issuer                { get { return GetString(IncidentTraxVerifyHistory.C_ISSUER); } }

        public Int32 Treatment              { get { return GetInt(IncidentTraxVerifyHistory.C_TREATMENT); } }

        public String VerifyReason          { get { return GetString(IncidentTraxVerifyHistory.C_VERIFYREASON); } }

        public Int32 VerifyResult           { get { return GetInt(IncidentTraxVerifyHistory.C_VERIFYRESULT); } }
    }
}
