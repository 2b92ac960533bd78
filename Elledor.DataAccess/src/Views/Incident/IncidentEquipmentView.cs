/*
 * Loads the equipment assigned to one incident and wraps each result row in a typed record. The
 * base view builds the two where clauses and runs the query. This class supplies the select text,
 * the resource type used in the type clause, and the factory that turns each DataRow into a
 * record.
 */
namespace Elledor.DataAccess.Views.Incident
{
    using System.Data;
    using Elledor.DataAccess.Model.Incident;

    /// <summary>
    /// Filler class for the IncidentEquipment database view.
    /// </summary>
    public sealed class IncidentEquipment : IncidentResourceView<IncidentEquipmentRecord>
    {
        public IncidentEquipment()
            : base("IncidentEquipment")
        {
        }

        protected override IncidentEquipmentRecord MakeRecord(DataRow row)
        {
            return new IncidentEquipmentRecord(this, row);
        }

        protected override string SQLFormatString
        {
            get
            {
                // Placeholders {0} and {1} receive the incident-ID clause on alias it and the
                // trax-type clause on alias t, so those aliases must stay. The inner joins drop
                // any equipment that has no incident assignment.
                return @"select
	te.TraxID,
	te.Identitycode,
	te.RowVersion,
	te.Description AS EquipmentDescription, 
	it.IncidentAssignmentID,
	ta.Description,
	it.IncidentTraxID,
    te.OrgTraxID
from
	TraxEquipment te
	inner join Trax t on te.TraxID = t.TraxID
	inner join IncidentTrax it on te.TraxID = it.TraxID
	inner join IncidentAssignment ia on it.IncidentAssignmentID = ia.IncidentAssignmentID
	inner join TraxAssignment ta on ia.AssignmentTraxID = ta.TraxID
where {0} and {1}";
            }
        }

        protected override TraxType ResourceType { get { return TraxType.Equipment; } }
    }

    /// <summary>
    /// Row wrapper for the equipment filled by IncidentEquipmentView.
    /// </summary>
    public sealed class IncidentEquipmentRecord : IncidentResourceRecord<IncidentEquipment>
    {
        /// <summary>
        /// Instantiates from the table and row.
        /// </summary>
        /// <param name="view">The table that owns the row.</param>
        /// <param name="row">The wrapped row.</param>
        internal IncidentEquipmentRecord(IncidentEquipment view, DataRow row)
            : base(view, row)
        {
        }

        public string AssignmentName
        {
            get { return GetField<string>("Description", string.Empty); }
        }

        /// <summary>
        /// Reads EquipmentDescription, the alias given to te.Description so that it does not
        /// collide with ta.Description, which AssignmentName reads.
        /// </summary>
        public string Description
        {
            get { return GetField<string>("EquipmentDescription", string.Empty); }
        }

        public int OrgTraxID
        {
            get { return GetField<int>("OrgTraxID", int.MinValue); }
        }
    }
}
