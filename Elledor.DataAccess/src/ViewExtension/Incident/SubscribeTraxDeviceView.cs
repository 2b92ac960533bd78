/*
 * Builds and runs a query that lists, for one incident device, each Trax ID recorded against any
 * device of the same incident, or of an incident that shares its parent incident link, leaving out
 * Trax IDs already subscribed for that device.
 */
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.ViewExtension.Incident
{
    internal class SubscribeTraxDeviceView : View
    {
        public SubscribeTraxDeviceView()
            : base("Incident", "SubscribeTraxDeviceView")
        { }

        /// <summary>
        /// Each result row pairs the given ID with one Trax ID. The except clause removes IDs found
        /// in subscribetrax for this device, so an empty view means none remain.
        /// </summary>
        public void FillView(int incidentDeviceID)
        {
            SelectCommandText = string.Format(@"select {0} as IncidentDeviceID, v.TraxID from 
            (
					select distinct traxid from incidenttrax i where i.IncidentDeviceID in (
					
				        select d3.incidentdeviceid from incidentdevice d2
				        inner join incidentdevice d3 on d2.IncidentID = d3.IncidentID
				        where d2.incidentdeviceid = {0}

				        union

                        select incidentdeviceid from incidentdevice d
				        inner join incidentlink l on d.IncidentID = l.IncidentID
						    where l.ParentIncidentID = (
								select distinct parentincidentid from incidentlink where incidentid = (
									select incidentid from incidentdevice where incidentdeviceid = {0}))
				)                    
                except
                    select distinct traxid from subscribetrax s
                        where s.IncidentDeviceID = {0} ) v"
                ,incidentDeviceID);
            Fill();
        }

    }
}
