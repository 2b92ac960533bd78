/*
 * Lists the devices recorded for an incident and for every incident linked under it. Each row
 * pairs the device name and uid with the owning incident's application code, name, run number,
 * dates and progress flag.
 */
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using System.Text;

namespace Elledor.DataAccess.Views.Incident
{
    public class IncidentDeviceView : View
    {
        public IncidentDeviceView()
            : base("Incident", "IncidentDeviceView")
        {
        }

        public void Fill(int incidentID)
        {
            IncidentTable ta = new IncidentTable();
            ta.FillByPk(incidentID);

            StringBuilder sb = new StringBuilder();
            sb.Append(" select i.applicationcode, d.devicename, d.deviceuid, i.IncidentID, i.Name, i.RunNumber, i.startdate, i.EndDate, i.InProgress from Incident i\r\n                    inner join IncidentDevice d on i.IncidentID = d.IncidentID\r\n                    where ");

            // The IN list is the incident plus the incidents whose parentincidentid is that
            // incident. For example, incident 12 with child 15 gives 12 and 15.
            sb.Append("d.IncidentID in (select ");
            sb.Append(incidentID);
            sb.Append("union select incidentid from incidentlink where parentincidentid = ");
            sb.Append(incidentID);
            sb.Append(")");

            this.SelectCommandText = sb.ToString();
            Fill();
        }

    }
}
