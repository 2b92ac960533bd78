/*
 * Binds the shared subscribed-history logic to IncidentTraxMedicalHistory. The base query reads
 * that table and its SubscribeIncidentTraxMedicalHistory counterpart, CreateItem wraps result
 * rows, and AddSubscription records each sent row.
 */
using System;
using System.Data;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
   public sealed class SubscribedMedicalChangesView : SubscribedHistoryView<SubscribedMedicalChangesRow, IncidentTraxMedicalHistoryTable, SubscribeIncidentTraxMedicalHistoryTable>
   {
      public SubscribedMedicalChangesView(int deviceToSync, int[] relatedIncidents)
         : base("IncidentTraxMedicalHistory", deviceToSync, relatedIncidents) { }

      protected override SubscribedMedicalChangesRow CreateItem(DataRow sourceRow)
      {
         return new SubscribedMedicalChangesRow(this, sourceRow);
      }

      protected override void AddSubscription(DateTime syncDate, SubscribeIncidentTraxMedicalHistoryTable table, SubscribedMedicalChangesRow item)
      {
         // Each sent item gets one record linking the medical history row to its subscription with
         // the sync time. That record keeps the row out of later results for the same
         // subscription.
         SubscribeIncidentTraxMedicalHistory subRow = table.AddNewRow();
         subRow.IncidentTraxMedicalHistoryID = item.HistoryItemID;
         subRow.SubscribeTraxID = item.SubscribeTraxID;
         subRow.SyncDate = syncDate;
      }
   }
}
