/*
 * Binds the shared subscribed-history logic to the IncidentTraxHistory table. The base builds the
 * query from that name, CreateItem wraps each result row, and AddSubscription turns one row into a
 * SubscribeIncidentTraxHistory record.
 */
using System;
using System.Data;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
   public sealed class SubscribedChangesView : SubscribedHistoryView<SubscribedChangesRow, IncidentTraxHistoryTable, SubscribeIncidentTraxHistoryTable>
   {
      public SubscribedChangesView(int deviceToSync, int[] relatedIncidents)
         : base("IncidentTraxHistory", deviceToSync, relatedIncidents) { }

      protected override SubscribedChangesRow CreateItem(DataRow sourceRow)
      {
         return new SubscribedChangesRow(this, sourceRow);
      }

      protected override void AddSubscription(DateTime syncDate, SubscribeIncidentTraxHistoryTable table, SubscribedChangesRow item)
      {
         // Each new record pairs the subscription with the history row and the sync time. Once it
         // is saved, the base query's left join finds it and leaves the row out of the next sync.
         SubscribeIncidentTraxHistory subRow = table.AddNewRow();
         subRow.SubscribeTraxID = item.SubscribeTraxID;
         subRow.IncidentTraxHistoryID = item.HistoryItemID;
         subRow.SyncDate = syncDate;
      }
   }
}
