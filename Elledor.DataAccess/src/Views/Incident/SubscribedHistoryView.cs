/*
 * Generic base for views that find history rows a device has not yet received and then record that
 * they were sent. The constructor names the view after the history table and builds the query
 * through Init. After the items are loaded, UpdateSubscriptions copies them into the outgoing
 * DataSet, gathers related data, and saves one subscription record per item through the derived
 * AddSubscription.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
   public abstract class SubscribedHistoryView<TItem, THTable, TSTable> : CachingView<TItem>
      where TItem : SubscribedHistoryRow
      where THTable : Table
      where TSTable : Table
   {
      private readonly string historyTableName;

      /// <summary>
      /// The capacity covers the 13 characters of "Subscribe" and "View". For "IncidentTraxHistory"
      /// the view name is "SubscribeIncidentTraxHistoryView".
      /// </summary>
      protected SubscribedHistoryView(string historyTableName, int deviceToSync, int[] relatedIncidents)
         : base("Incident", new StringBuilder(historyTableName.Length + 13).Append("Subscribe").Append(historyTableName).Append("View").ToString())
      {
         this.historyTableName = historyTableName;
         // Init is virtual and runs inside this constructor, before any derived constructor body.
         // An override therefore cannot rely on fields that a derived constructor sets.
         Init(deviceToSync, relatedIncidents);
      }

      public DataTable GetHistoryTable()
      {
         // Works on a copy, so removing the SubscribeTraxID column, which the query adds from
         // SubscribeTrax, leaves the view's own table and items intact.
         DataTable resultTable = DataTable.Copy();
         resultTable.TableName = this.HistoryTableName;
         resultTable.Columns.Remove(SubscribeTrax.C_SUBSCRIBETRAXID);
         return resultTable;
      }

      public string HistoryTableName { get { return this.historyTableName; } }

      protected virtual void Init(int deviceToSync, int[] relatedIncidents)
      {
         // This text is placed right after "it.IncidentID" in the query, so it must be a complete
         // comparison fragment.
         string incidentList = DataUtility.ItemsToSQLInString(relatedIncidents);

         // Select items with different device IDs, then remove any that our device has already received
         SelectCommandText = String.Format("select st.SubscribeTraxID, ht.* "
                                            + "from SubscribeTrax st "
                                            + "inner join IncidentTrax it on st.TraxID = it.TraxID "
                                            + "inner join {2} ht on it.IncidentTraxID = ht.IncidentTraxID "
                                            + "left join Subscribe{2} sht on ht.{2}ID = sht.{2}ID and st.SubscribeTraxID = sht.SubscribeTraxID "
                                            + "where it.IncidentID {1} and ht.IncidentDeviceID <> st.IncidentDeviceID and st.IncidentDeviceID = {0} and sht.SubscribeTraxID is null",
                                            deviceToSync, incidentList, this.HistoryTableName);
      }

      protected abstract void AddSubscription(DateTime syncDate, TSTable table, TItem item);

      public void UpdateSubscriptions(DateTime syncTime, DataSet set, IDictionary<string, IDictionary<int, int>> keyDict)
      {
         // With no items there is nothing to send or record, and the set is left unchanged.
         if (this.Count <= 0)
         {
            return;
         }

         set.Tables.Add(this.GetHistoryTable());

         // Activator.CreateInstance needs a public parameterless constructor on THTable and
         // TSTable. Both tables join the view's transaction, so their reads and the final update
         // run inside it.
         THTable historyTable = Activator.CreateInstance<THTable>();
         historyTable.Transaction = Transaction;
         historyTable.FillRelations(set, keyDict);

         TSTable subscribeTable = Activator.CreateInstance<TSTable>();
         subscribeTable.Transaction = Transaction;

         // Each item was created through the derived CreateItem, so AddSubscription receives the
         // derived row type.
         foreach (TItem item in (IEnumerable<TItem>)this)
         {
            this.AddSubscription(syncTime, subscribeTable, item);
         }

         // Writes all new subscription rows after the loop has finished.
         subscribeTable.Update();
      }
   }
}
