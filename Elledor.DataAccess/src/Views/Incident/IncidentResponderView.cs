namespace Elledor.DataAccess.Views.Incident
{
    using Elledor.DataAccess.Model.Incident;
    using System.Data;

    /// <summary>
    /// View of the responders for a particular incident.
    /// </summary>
    public sealed class IncidentResponder : IncidentResourceView<IncidentResponderRecord>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IncidentResponder"/> class.
        /// </summary>
        public IncidentResponder()
            : base("InicdentResponder")
        {
        }

        /// <summary>
        /// Each DataRow is wrapped in a responder record bound to this view.
        /// </summary>
        protected override IncidentResponderRecord MakeRecord(DataRow row)
        {
            return new IncidentResponderRecord(this, row);
        }

        /// <summary>
        /// The select gives ta.Description (the assignment name), it.IsLeader and the type code of
        /// the responder's organization for each responder.
        /// </summary>
        protected override string SQLFormatString
        {
            get
            {
                return @"select
    tp.TraxID,
    tp.LastName,
    tp.FirstName,
    tp.IdentityCode,
    tp.RowVersion,
    it.IncidentAssignmentID,
    ta.Description,
    it.IncidentTraxID,
    it.IsLeader,
    tp.OrgTraxID,
    o.TypeCode
from
    TraxPerson tp
	inner join Trax t on t.TraxID = tp.TraxID
	inner join IncidentTrax it on tp.TraxID = it.TraxID
    inner join IncidentAssignment ia on ia.IncidentAssignmentID = it.IncidentAssignmentID
    inner join TraxAssignment ta on ta.TraxID = ia.AssignmentTraxID
    left join TraxOrganization o on o.TraxID = tp.OrgTraxID
where {0} and {1}";
            }
        }

        /// <summary>
        /// Restricts the rows to Trax of responder type through the {1} clause.
        /// </summary>
        protected override TraxType ResourceType { get { return TraxType.Responder; } }
    }

    /// <summary>
    /// Row wrapper for the responders filled by IncidentResponderView.
    /// </summary>
    public sealed class IncidentResponderRecord : IncidentResourceRecord<IncidentResponder>
    {
        /// <summary>
        /// Instantiates from the table and row.
        /// </summary>
        /// <param name="view">The table that owns the row.</param>
        /// <param name="row">The wrapped row.</param>
        internal IncidentResponderRecord(IncidentResponder view, DataRow row)
            : base(view, row)
        {
        }

        public string AssignmentName
        {
            get { return GetField<string>("Description", string.Empty); }
        }

        /// <summary>
        /// The type code of the responder's organization; empty when the responder has none.
        /// </summary>
        public string CategoryCode
        {
            get { return GetField<string>("TypeCode", string.Empty); }
        }

        public string FirstName
        {
            get { return GetField<string>("FirstName", string.Empty); }
        }

        /// <summary>
        /// A null IsLeader is read as false.
        /// </summary>
        public bool IsLeader
        {
            get { return GetField<bool>("IsLeader", false); }
        }

        public string LastName
        {
            get { return GetField<string>("LastName", string.Empty); }
        }

        /// <summary>
        /// Gives int.MinValue when the responder has no OrgTraxID.
        /// </summary>
        public int OrgTraxID
        {
            get { return GetField<int>("OrgTraxID", int.MinValue); }
        }
    }

}
