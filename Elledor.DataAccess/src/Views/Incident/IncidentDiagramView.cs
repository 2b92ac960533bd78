/*
 * Loads the diagram pages of an incident with their nodes and each node's assignment details,
 * ordered by page ordinal.
 */
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class IncidentDiagramView : View
    {
        public IncidentDiagramView()
            : base("Incident", "IncidentDiagramView")
        {
        }

        public void Fill(int incidentID)
        {
            Parameter paramIncidentID = new Parameter(IncidentDiagramTable.IncidentIDCol, incidentID);
            AddSelectParameter(paramIncidentID);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // Both joins are outer joins, so a page without nodes, or a node without a
            // TraxAssignment row, still yields a row with NULLs in the missing columns.
            sb.Append(" select d.IncidentID, \r\n                           d.PageName,\r\n                           d.Ordinal,\r\n                           n.IncidentDiagramNodeID,\r\n                           n.IncidentDiagramParentNodeID, \r\n                           n.TraxID,\r\n                           a.TraxID as AssignmentTraxID,\r\n                           a.Description,\r\n                           a.Level,\r\n                           n.IsExpanded\r\n                     from incidentdiagram d\r\n                     left outer join IncidentDiagramNode n on d.IncidentDiagramID = n.IncidentDiagramID \r\n                     left outer join TraxAssignment a on n.TraxID = a.TraxID    \r\n                        where ");
            sb.Append(paramIncidentID.Clause);
            // Each test also accepts NULL so that those outer-join rows survive. The a.OrgTraxID
            // is null test keeps nodes with no assignment match. The IsNote and IsVisible checks
            // keep pages with no nodes while dropping notes and hidden nodes.
            sb.Append(" and a.OrgTraxID is null and (n.IsNote = 0 or n.IsNote is null) and (n.IsVisible = 1 or n.IsVisible is null)  \r\n                    order by IncidentID, Ordinal ");

            this.SelectCommandText = sb.ToString();
            Fill();
        }

    }
}
