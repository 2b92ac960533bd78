/*
 * Finds the trax links tied to one device's subscriptions that changed after the subscription's
 * last sync, and registers their IDs in the shared key dictionary.
 */
using System.Collections.Generic;
using System.Data;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
   public class SubscribedTraxLinksView : View
   {
      public const string VIEW_NAME = "TraxLink";

      public SubscribedTraxLinksView (int incidentDeviceID)
         : base("Incident", VIEW_NAME)
      {
         SelectCommandText = "select tl.*" +
                             "  from SubscribeTrax st" +
                             "       inner join TraxLink tl" +
                             "               on st.TraxLinkID = tl.TraxLinkID";
         // RowVersion is compared with SyncDate, so only links modified after the last sync come
         // back. The device ID is an int formatted directly into the text.
         SelectWhereText = string.Format(" where tl.RowVersion > st.SyncDate" +
                                         "   and st.IncidentDeviceID = {0}",
                                       incidentDeviceID);
      }

      /// <summary>
      /// KeyDict is set first because DataRowInSet records into it. Rows whose TraxLinkID is null
      /// or not positive are skipped; for example, DBNull reads as Int32.MinValue and fails the id
      /// &gt; 0 test.
      /// </summary>
      public void UpdateKeyDict(IDictionary<string, IDictionary<int, int>> keyDict)
      {
         KeyDict = keyDict;

         foreach (DataRow row in DataTable.Rows)
         {
            object value = row[TraxLink.C_TRAXLINKID];
            int id = System.Convert.IsDBNull(value) ? System.Int32.MinValue : (int)value;
            if (id > 0)
               DataRowInSet(VIEW_NAME, id);
         }
      }
   }
}
