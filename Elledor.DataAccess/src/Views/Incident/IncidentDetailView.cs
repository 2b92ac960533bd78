/*
 * Builds the read query for an incident's detail view: one row for the organization that owns the
 * given incident, plus one row per assignment-history entry for each person and piece of equipment
 * on incidents linked under it as parent. Fill registers the incident ID as a select parameter,
 * then stores the three-part UNION query as the select command.
 */
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using System;

namespace Elledor.DataAccess.Views.Incident
{
    public class IncidentDetailView : View
    {
        /// <summary>
        /// Holds the query from the most recent Fill; each call replaces it.
        /// </summary>
        private string _SQL;
        public IncidentDetailView()
            : base("Incident", "IncidentDetail")
        {
        }

        public void Fill(int incidentID)
        {
            // One parameter object serves all three branches: its Clause filters the department
            // row, and its name @IncidentID is reused in both IncidentLink subqueries.
            Parameter paramIncidentID = new Parameter("Incident.IncidentID", Parameter.DataType.Int32, incidentID, "@IncidentID");
            AddSelectParameter(paramIncidentID);

            // UNION names columns from the first branch, so the eighth column is OIC in every row,
            // and identical rows collapse. A resource reassigned three times gives three rows;
            // Type sorts Department, Equipment, then Responder, newest RowCreated first per name.
            _SQL = @"SELECT TraxOrganization.TraxID AS TraxID, TraxOrganization.Name as Name, TraxOrganization.IdentityCode AS IdentityCode, ' ' AS Description, Incident.IncidentID AS IncidentID, ' ' As RowCreated, 'Department' AS Type, TraxOrganization.IdentityCode AS 'OIC' FROM TraxOrganization INNER JOIN Incident ON  TraxOrganization.TraxID = Incident.OrgTraxID WHERE " + paramIncidentID.Clause + @" UNION SELECT TraxPerson.TraxID AS TraxID, TraxPerson.LastName + ', ' + TraxPerson.FirstName AS Name, TraxPerson.IdentityCode AS IdentityCode, TraxAssignment.Description, IncidentTrax.IncidentID, IncidentTraxHistory.RowCreated As RowCreated, 'Responder' as Type, TraxOrganization.IdentityCode AS 'OID'FROM TraxPerson INNER JOIN TraxOrganization ON TraxOrganization.TraxID = TraxPerson.OrgTraxID INNER JOIN IncidentTrax ON IncidentTrax.TraxID = TraxPerson.TraxID INNER JOIN IncidentTraxHistory ON IncidentTraxHistory.IncidentTraxId = IncidentTrax.IncidentTraxID INNER JOIN IncidentAssignment ON IncidentAssignment.IncidentAssignmentID = IncidentTraxHistory.ToIncidentAssignmentID INNER JOIN TraxAssignment ON IncidentAssignment.AssignmentTraxID = TraxAssignment.TraxID WHERE TraxOrganization.TraxID = TraxPerson.OrgTraxID AND IncidentTrax.IncidentID IN (Select IncidentID FROM IncidentLink WHERE ParentIncidentID = " + paramIncidentID.ParameterName + @") UNION SELECT TraxEquipment.TraxID AS TraxID, TraxEquipment.Description AS Name, TraxEquipment.IdentityCode AS IdentityCode, TraxAssignment.Description, IncidentTrax.IncidentID, IncidentTraxHistory.RowCreated As RowCreated,'Equipment' AS Type, TraxOrganization.IdentityCode AS 'OID' FROM TraxEquipment INNER JOIN TraxOrganization ON TraxOrganization.TraxID = TraxEquipment.OrgTraxID INNER JOIN IncidentTrax ON IncidentTrax.TraxID = TraxEquipment.TraxID INNER JOIN IncidentTraxHistory ON IncidentTraxHistory.IncidentTraxId = IncidentTrax.IncidentTraxID INNER JOIN IncidentAssignment ON IncidentAssignment.IncidentAssignmentID = IncidentTraxHistory.ToIncidentAssignmentID INNER JOIN TraxAssignment ON IncidentAssignment.AssignmentTraxID = TraxAssignment.TraxID WHERE IncidentTrax.IncidentID IN (Select IncidentID FROM IncidentLink WHERE ParentIncidentID = " + paramIncidentID.ParameterName + @") ORDER BY Type, Name, RowCreated DESC";

            // This class sets the command text only here, after the parameter has been added.
            this.SelectCommandText = _SQL;
        }
    }
}
