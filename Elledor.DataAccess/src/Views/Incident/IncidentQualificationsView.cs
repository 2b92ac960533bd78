namespace Elledor.DataAccess.Views.Incident
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using Elledor.DataAccess.Common;
    using Elledor.DataAccess.Model.Incident;

    /// <summary>
    /// View of the Qualifications for each Incident Resource.
    /// </summary>
    public sealed class IncidentQualificationsView : View, IEnumerable<IncidentQualification>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IncidentQualificationsView"/> class.
        /// </summary>
        public IncidentQualificationsView() : base("Incident", "IncidentQualifications")
        {
        }

        /// <summary>
        /// There is no explicit bounds check, so an invalid index throws from DataTable.Rows.
        /// </summary>
        public IncidentQualification this[int index]
        {
            get { return new IncidentQualification(this, DataTable.Rows[index]); }
        }

        /// <summary>
        /// Fills the view with records from the database.
        /// </summary>
        /// <param name="incidentID">The incident the resources are associated with.</param>
        /// <param name="resourceType">The type of the resources.</param>
        /// <param name="clearTable">Clears the table before filling.</param>
        public void Fill(int incidentID,  TraxType resourceType, bool clearTable = true)
        {
            // When clearTable is false, the new rows are appended to the existing ones. This lets
            // several resource types be collected into one view.
            Clear(clearTable);
            var idc = new Parameter(IncidentTraxTable.IncidentIDCol, incidentID, Parameter.Operator.EQ, "it");
            var typ = new Parameter(TraxTable.ReferenceTraxTypeIDCol, (int)resourceType, Parameter.Operator.EQ, "t");
            AddSelectParameter(idc);
            AddSelectParameter(typ);
            // The distinct keyword removes duplicate qualification codes across resources, so each
            // IdentityCode appears once per Trax type. The {0} and {1} placeholders take the
            // parameter clauses, and both must hold for a row to be included.
            var SQL = @"select distinct tq.IdentityCode, t.ReferenceTraxTypeID
from IncidentTrax it inner join Trax t on t.TraxID = it.TraxID
     inner join TraxQualification tq on tq.TraxID = t.TraxID
where {0} and {1}
order by tq.IdentityCode asc";
            SelectCommandText = string.Format(SQL, idc.Clause, typ.Clause);
            // Calls the base Fill with the command text and parameters that were set just above.
            Fill();
        }
        /// <summary>
        /// Each enumeration wraps the current rows again, so changes made by a later Fill are seen.
        /// </summary>
        IEnumerator<IncidentQualification> IEnumerable<IncidentQualification>.GetEnumerator()
        {
            foreach (DataRow row in DataTable.Rows)
            {
                yield return new IncidentQualification(this, row);
            }
        }
    }

    /// <summary>
    /// Row wrapper for the qualifications filled by IncidentQualificationsView.
    /// </summary>
    public sealed class IncidentQualification : Row
    {
        /// <summary>
        /// Instantiates from the table and row.
        /// </summary>
        /// <param name="view">The table that owns the row.</param>
        /// <param name="row">The wrapped row.</param>
        internal IncidentQualification(IncidentQualificationsView view, DataRow row)
            : base(view, row)
        {
        }

        /// <summary>
        /// The identity code of the qualification.
        /// </summary>
        public string IdentityCode
        {
            // A null or missing value comes back as an empty string, never as null.
            get { return GetField<string>("IdentityCode", string.Empty); }
        }

        /// <summary>
        /// If the type id is missing, Int32.MinValue is cast to TraxType, and that may not be a
        /// defined member of the enum.
        /// </summary>
        public TraxType TraxType
        {
            get { return (TraxType)GetField<int>("ReferenceTraxTypeID", int.MinValue); }
        }
    }

}
