/*
 * Lists the incidents of an organization in which a trax took part, with linked incidents resolved
 * to their parent. The first branch takes incidents that have no IncidentLink row, filtered on
 * orgtraxid. The second maps each linked incident to its parent and filters on the parent's
 * orgtraxid. The result holds top-level incidents, newest StartDate first.
 */
namespace Elledor.DataAccess.Views.Incident
{
    using Elledor.DataAccess.Common;

    public class IncidentTraxFind : View
    {
        public IncidentTraxFind()
            : base("Incident", "IncidentTraxFind")
        { }

        public void Fill(int traxID, int orgID)
        {
            const string A = @" 
                select i.* from Incident i
                 inner join IncidentTrax t on i.IncidentID = t.IncidentID
                 where Not Exists (Select 1 from IncidentLink l Where i.IncidentId = l.IncidentID) and 
                 orgtraxid = {1} and t.TraxID = {0}
                 
                 UNION
                 
                select p.* from Incident i
                 inner join IncidentTrax t on i.IncidentID = t.IncidentID
                 inner join IncidentLink l on i.IncidentID = l.incidentid
                 inner join Incident p on l.parentIncidentID = p.IncidentID
                 where p.orgtraxid = {1} and t.TraxID = {0}
                 
                 order by StartDate desc
            ";
            // Both values are integers formatted into the SQL: {0} is traxID and {1} is orgID.
            SelectCommandText = string.Format(A, traxID, orgID);
            Fill();
        }
    }
}
