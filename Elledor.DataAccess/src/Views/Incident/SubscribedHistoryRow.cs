/*
 * Base class for rows of the subscribed history views. It gives typed reads of history columns
 * plus the subscription and device IDs that the views use when writing subscription records.
 */
using System;
using System.Data;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
   public abstract class SubscribedHistoryRow : Row
   {
      public const string C_ACTIVITYDATE = "ActivityDate";

      protected SubscribedHistoryRow(Table view, DataRow row) : base(view, row) { }

      /// <summary>
      /// Key of the history row. Each derived row reads its own table's ID column.
      /// </summary>
      public abstract int HistoryItemID { get; }

      public DateTime ActivityDate { get { return this.GetDateTime(C_ACTIVITYDATE); } }

      protected int GetInt(string columnName)
      {
         // The as-cast gives null both for DBNull and for any value that is not a boxed int, so
         // both cases return int.MinValue. A long or short column would also read as int.MinValue.
         int? result = _row[columnName] as int?;
         return result.HasValue ? result.Value : int.MinValue;
      }

      protected string GetString(string columnName)
      {
         object value = _row[columnName];
         // DBNull becomes an empty string. Any other value is converted with ToString.
         return Convert.IsDBNull(value) ? String.Empty : value.ToString();
      }

      protected DateTime GetDateTime(string columnName)
      {
         DateTime? result = _row[columnName] as DateTime?;
         // A DBNull, or any non-DateTime value, gives DateTime.MinValue.
         return result.HasValue ? result.Value : DateTime.MinValue;
      }

      public int IncidentDeviceID { get { return this.GetInt(IncidentTraxHistory.C_INCIDENTDEVICEID); } }
      public int IncidentTraxID { get { return this.GetInt(IncidentTraxHistory.C_INCIDENTTRAXID); } }
      public int SubscribeTraxID { get { return this.GetInt(SubscribeTrax.C_SUBSCRIBETRAXID); } }
   }
}
