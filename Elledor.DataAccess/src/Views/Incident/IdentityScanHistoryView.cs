/*
 * Base class for per-incident history views. Subclasses supply the view name, the SELECT text, the
 * item type and the ORDER BY, and Fill(incidentID) adds the incident filter, loads the rows and
 * records the incident. Clear resets IncidentID to int.MinValue.
 */
using System;
using System.Text;

using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Views.Incident
{
    public abstract class IdentityScanHistoryView<T> : CachingView<T> where T : Row
    {
        public const string C_ACTIVITYDATE = "ActivityDate";
        public const string C_EXPIREDATE = "ExpireDate";
        public const string C_TRAXID = "TraxID";

        #region Fields

        int incidentID;

        #endregion

        #region Constructors

        protected IdentityScanHistoryView(string viewName) : base("Incident", viewName) { }

        #endregion

        #region Properties

        public int IncidentID { get { return incidentID; } }

        protected abstract string OrderByClause { get; }

        #endregion

        #region Methods

        public void Fill(int incidentID)
        {
            // Rejects zero and negative IDs before clearing, so a bad ID leaves the current rows
            // and IncidentID as they were.
            if (incidentID < 1) throw new ArgumentException("incidentId");

            Clear();

            SelectWhereText = new StringBuilder(64)
                .Append(" where it.incidentid = ").Append(incidentID).Append(' ')
                .Append(OrderByClause)
                .ToString();

            Fill();

            // Recorded only after Fill returns, so if loading throws, IncidentID keeps
            // int.MinValue from Clear.
            this.incidentID = incidentID;
        }

        #endregion

        public override void Clear()
        {
            incidentID = int.MinValue;

            base.Clear();
        }
    }
}
