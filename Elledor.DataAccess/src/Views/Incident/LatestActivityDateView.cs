/*
 * Answers two questions from either the medical or the general incident trax history table, chosen
 * once in the constructor. Fill returns the latest activity date after a given time for one trax
 * across a set of incidents, or DateTime.MinValue when there is none. FillLeadership reports
 * whether the given trax was marked leader at the most recent leadership change for an assignment.
 * Both clear the view, rebuild SelectCommandText by string formatting and run the base Fill.
 */
namespace Elledor.DataAccess.Views.Incident
{
    using System;
    using System.Collections.Generic;

    using Elledor.DataAccess.Common;

    public class LatestActivityDateView : View
    {
        private string _historyTableName;

        public LatestActivityDateView(bool useMedicalHistory)
            : base("Incident", "LatestActivityDate")
        {
            // Fixed for the life of the instance; both queries put this name into their from
            // clause.
            _historyTableName = useMedicalHistory ? "incidenttraxmedicalhistory" : "incidenttraxhistory";
        }

        public DateTime Fill(DateTime minActivityDate, int entityTraxId, IEnumerable<int> incidentIds)
        {
            this.Clear(true);

            // The date becomes a literal with millisecond precision and the comparison is strictly
            // greater. ItemsToSQLInString supplies the text that follows id.incidentid.
            this.SelectCommandText = string.Format(
                "select max(h.activitydate) as ActivityDate from {0} h "
                + "inner join incidenttrax it on h.incidenttraxid = it.incidenttraxid "
                + "inner join incidentdevice id on h.incidentdeviceid = id.incidentdeviceid "
                + "where h.activitydate > '{1}' and id.incidentid {2} and it.traxid = {3}",
                _historyTableName,
                minActivityDate.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                DataUtility.ItemsToSQLInString(incidentIds),
                entityTraxId);

            this.Fill();

            var res = DateTime.MinValue;
            
            // max() over no matching rows still returns one row holding null, so the DBNull check
            // is what yields DateTime.MinValue.
            if (_table.Rows.Count > 0)
            {
                var val = _table.Rows[0][0];
                if (!Convert.IsDBNull(val))
                    res = (DateTime)val;
            }

            return res;
        }

        public bool FillLeadership(int traxID, int incidentAssignmentID, IEnumerable<int> incidentIds)
        {
            this.Clear(true);

            // The assignment is loaded in the same transaction to get its AssignmentTraxID; if it
            // does not exist, false is returned before any history query.
            var ia = new global::Elledor.DataAccess.Model.Incident.IncidentAssignmentTable();
            ia.Transaction = this.Transaction;
            ia.FillByPk(incidentAssignmentID);
            if (ia.Rows.Count == 0)
                return false;

            this.SelectCommandText = string.Format(
                "select h.* from {0} h inner join incidenttrax it on h.incidenttraxid = it.incidenttraxid "
                + "inner join incidentassignment ia on h.toincidentassignmentid = ia.incidentassignmentid "
                + "where h.TypeCode = 'Leadership' and it.incidentid {1} and ia.assignmenttraxid = {2} "
                + "order by h.ActivityDate desc",
                _historyTableName,
                DataUtility.ItemsToSQLInString(incidentIds),
                ia[0].AssignmentTraxID);

            this.Fill();

            var res = false;
            var actDate = DateTime.MinValue;
            // Rows come newest first, and the loop stops at the first row whose date differs from
            // the first row's. For example, with dates 10:05, 10:05 and 09:00, only the two 10:05
            // rows are checked.
            foreach (System.Data.DataRow hRow in _table.Rows)
            {
                if (actDate != DateTime.MinValue
                    && actDate != (DateTime)hRow[global::Elledor.DataAccess.Model.Incident.IncidentTraxHistory.C_ACTIVITYDATE])
                {
                    break;
                }
                
                actDate = (DateTime)hRow[global::Elledor.DataAccess.Model.Incident.IncidentTraxHistory.C_ACTIVITYDATE];

                var it = new global::Elledor.DataAccess.Model.Incident.IncidentTraxTable();
                it.Transaction = this.Transaction;
                // Each examined row loads its IncidentTrax by key; the result is true if any of
                // those rows belongs to traxID and has IsLeader set, and the loop does not stop at
                // a match.
                it.FillByPk((int)hRow[global::Elledor.DataAccess.Model.Incident.IncidentTrax.C_INCIDENTTRAXID]);

                if (it.Rows.Count == 1
                    && it[0].TraxID == traxID
                    && (bool)hRow[global::Elledor.DataAccess.Model.Incident.IncidentTraxHistory.C_ISLEADER])
                {
                    res = true;
                }
            }

            return res;
        }
    }
}
