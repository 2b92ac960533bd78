/*
 * Exposes one row of SubscribedMedicalChangesView, reading IncidentTraxMedicalHistory columns such
 * as triage and transport values. The base getters turn DBNull into int.MinValue for integers or
 * an empty string for text.
 */
using System;
using System.Data;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
   public sealed class SubscribedMedicalChangesRow : SubscribedHistoryRow
   {
      public SubscribedMedicalChangesRow(SubscribedMedicalChangesView view, DataRow row) : base(view, row) { }

      /// <summary>
      /// Returns the key of the medical history row. SubscribedMedicalChangesView.AddSubscription
      /// stores this key in the new subscription record.
      /// </summary>
      public override int HistoryItemID
      {
         get { return this.GetInt(IncidentTraxMedicalHistory.C_INCIDENTTRAXMEDICALHISTORYID); }
      }

      public string TypeCode { get { return this.GetString(IncidentTraxMedicalHistory.C_TYPECODE); } }
      /// <summary>
      /// Integer columns are read through GetInt, so a value that is absent, or stored as a type
      /// other than int, comes back as int.MinValue rather than zero.
      /// </summary>
      public int TransportEquipmentTraxID { get { return this.GetInt(IncidentTraxMedicalHistory.C_TRANSPORTEQUIPMENTTRAXID); } }
      public int TransportETAMinutes { get { return this.GetInt(IncidentTraxMedicalHistory.C_TRANSPORTETAMINUTES); } }
      public string TriageComplaintCode { get { return this.GetString(IncidentTraxMedicalHistory.C_TRIAGECOMPLAINTCODE); } }
      public string TriagePriorityCode { get { return this.GetString(IncidentTraxMedicalHistory.C_TRIAGEPRIORITYCODE); } }
      public string TriageLevelCode { get { return this.GetString(IncidentTraxMedicalHistory.C_TRIAGELEVELCODE); } }
      public int TriageAge { get { return this.GetInt(IncidentTraxMedicalHistory.C_TRIAGEAGE); } }
      public string TriageAgeUnit { get { return this.GetString(IncidentTraxMedicalHistory.C_TRIAGEAGEUNIT); } }
      public int TirageSpecialNeedsRefID { get { return this.GetInt(IncidentTraxMedicalHistory.C_TRIAGESPECIALNEEDSREFID); } }
   }
}
