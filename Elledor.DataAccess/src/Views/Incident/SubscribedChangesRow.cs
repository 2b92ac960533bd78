/*
 * Exposes one row of SubscribedChangesView, reading IncidentTraxHistory columns through the typed
 * getters of SubscribedHistoryRow.
 */
using System;
using System.Data;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
   public sealed class SubscribedChangesRow : SubscribedHistoryRow
   {
      public SubscribedChangesRow(SubscribedChangesView view, DataRow row) : base(view, row) { }

      /// <summary>
      /// Key of the history row. SubscribedChangesView.AddSubscription stores it, and the base
      /// query then excludes that row from later syncs of the same subscription.
      /// </summary>
      public override int HistoryItemID
      {
         get { return this.GetInt(IncidentTraxHistory.C_INCIDENTTRAXHISTORYID); }
      }

      public string TypeCode { get { return this.GetString(IncidentTraxHistory.C_TYPECODE); } }
      public int FromIncidentAssignmentID { get { return this.GetInt(IncidentTraxHistory.C_FROMINCIDENTASSIGNMENTID); } }
      public int ToIncidentAssignmentID { get { return this.GetInt(IncidentTraxHistory.C_TOINCIDENTASSIGNMENTID); } }
   }
}
