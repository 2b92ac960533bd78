namespace Elledor.DataAccess.Views.Incident
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using Elledor.DataAccess.Common;
    using Elledor.DataAccess.Model.Incident;

    /// <summary>
    /// Abstract base for IncidentResourceViews
    /// </summary>
    /// <typeparam name="T">Row type</typeparam>
    public abstract class IncidentResourceView<T> : View, IEnumerable<T>
        where T : Row
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IncidentResourceView{T}"/> class.
        /// </summary>
        /// <param name="viewName">Name of the view.</param>
        protected IncidentResourceView(string viewName) : base("Incident", viewName) { }

        /// <summary>
        /// Gets the record.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public T this[int index]
        {
            // The record is built on each access, so two reads of the same index return different
            // wrapper objects.
            get { return MakeRecord(DataTable.Rows[index]); }
        }

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>
        /// The count.
        /// </value>
        public int Count
        {
            // Gives the number of rows from the last Fill, or 0 if the view was cleared and never
            // filled.
            get { return DataTable.Rows.Count; }
        }

        /// <summary>
        /// Makes the record.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <returns></returns>
        protected abstract T MakeRecord(DataRow row);

        /// <summary>
        /// Gets the SQL format string.
        /// </summary>
        /// <value>
        /// The SQL format string.
        /// </value>
        protected abstract string SQLFormatString { get; }

        /// <summary>
        /// Gets the type of the resource.
        /// </summary>
        /// <value>
        /// The type of the resource.
        /// </value>
        protected abstract TraxType ResourceType { get; }

        /// <summary>
        /// Fills the specified incident identifier.
        /// </summary>
        /// <param name="incidentID">The incident identifier.</param>
        /// <returns></returns>
        public virtual IEnumerable<T> Fill(int incidentID)
        {
            // The table is always cleared first, so consecutive calls never mix rows from
            // different incidents.
            Clear();
            var idc = new Parameter(IncidentTraxTable.IncidentIDCol, incidentID, Parameter.Operator.EQ, "it");
            var typ = new Parameter(TraxTable.ReferenceTraxTypeIDCol, (int)ResourceType, Parameter.Operator.EQ, "t");
            AddSelectParameter(idc);
            AddSelectParameter(typ);
            // The format string must have exactly the placeholders {0} (incident) and {1}
            // (resource type). It must also alias IncidentTrax as "it" and Trax as "t" to match
            // the parameter aliases.
            SelectCommandText = string.Format(SQLFormatString, idc.Clause, typ.Clause);
            Fill();
            // Returns the view itself, so the caller can enumerate the records right away.
            return this;
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            foreach (DataRow row in DataTable.Rows)
            {
                yield return MakeRecord(row);
            }
        }
    }

    /// <summary>
    /// Base class for the records produced for the resource views.
    /// </summary>
    /// <typeparam name="T">The view the records refer to.</typeparam>
    public abstract class IncidentResourceRecord<T> : Row where T : View
    {
        /// <summary>
        /// The row must come from the view of type T that owns it.
        /// </summary>
        protected IncidentResourceRecord(T view, DataRow row)
            : base(view, row)
        {
        }

        /// <summary>
        /// String columns give an empty string when null. Integer ids give int.MinValue when null
        /// or missing.
        /// </summary>
        public string IdentityCode
        {
            get { return GetField<string>("IdentityCode", string.Empty); }
        }

        public int IncidentAssignmentID
        {
            get { return GetField<int>("IncidentAssignmentID", int.MinValue); }
        }

        public int IncidentTraxID
        {
            get { return GetField<int>("IncidentTraxID", int.MinValue); }
        }

        public int TraxID
        {
            get { return GetField<int>("TraxID", int.MinValue); }
        }
    }

}
