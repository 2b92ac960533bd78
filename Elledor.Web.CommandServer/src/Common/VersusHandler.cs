/*
 * Pushes one patient record from an Elledor XML document to a remote Versus service over WCF.
 * SendAddUpdateName reads identity, name, triage, transport, incident, time and location values,
 * converts the document time into the organization's time zone and derives an in-transit flag. It
 * then calls AddUpdateName once, followed by a sequence of UpdateExtendedData calls keyed by the
 * same identity code. The finally block closes the client, or aborts it when it is faulted or
 * closing fails.
 */
using System;
using System.Web;
using System.Xml;
using System.Xml.Linq;
using Elledor.Message;
using Elledor.Web.CommandServer.VersusTech;
using System.ServiceModel;
using Elledor.DataAccess.Model.Integration;

namespace Elledor.Web.Common
{
    public class VersusHandler
    {
        public string SendAddUpdateName(XmlDocument elledorDoc, int orgID, string Uri)
        {
            VersusServiceClient versus = new VersusServiceClient();
            try
            {
            versus.Endpoint.Address = new EndpointAddress(Uri);

            XmlNamespaceManager namespaces = ElledorMessage.InitNamespaces;

            XmlNode nameNode = elledorDoc.SelectSingleNode("//d:ElledorPatient/d:Person", namespaces);

            // Person and its IdentityCode are required; if either is missing a
            // NullReferenceException ends the method before any service call.
            string id = nameNode.SelectSingleNode("d:IdentityCode", namespaces).InnerText;

            string firstName = string.Empty;
            XmlNode firstNameNode = nameNode.SelectSingleNode("d:FirstName", namespaces);
            if (firstNameNode != null)
            {
                firstName = firstNameNode.InnerText;
            }

            string lastName = string.Empty;
            XmlNode lastNameNode = nameNode.SelectSingleNode("d:LastName", namespaces);
            if (lastNameNode != null)
            {
                lastName = lastNameNode.InnerText;
            }

            // IncidentMedicalHistory is likewise required, while each of its child values is
            // optional and defaults to an empty string.
            XmlNode medNode = elledorDoc.SelectSingleNode("//d:ElledorPatient/d:IncidentMedicalHistory", namespaces);
            string complaint = string.Empty;
            XmlNode complaintNode = medNode.SelectSingleNode("d:TriageComplaint", namespaces);
            if (complaintNode != null)
            {
                complaint = complaintNode.InnerText;
            }

            string triagePriority = string.Empty;
            XmlNode triagePriorityNode = medNode.SelectSingleNode("d:TriagePriority", namespaces);
            if (triagePriorityNode != null)
            {
                triagePriority = triagePriorityNode.InnerText;
            }

            string triagePriorityCode = string.Empty;
            XmlNode triagePriorityCodeNode = medNode.SelectSingleNode("d:TriagePriorityCode", namespaces);
            if (triagePriorityCodeNode != null)
            {
                triagePriorityCode = triagePriorityCodeNode.InnerText;
            }

            string hospital = string.Empty;
            string ambulance = string.Empty;
            XmlNode transportNode = medNode.SelectSingleNode("d:TransportEquipment", namespaces);
            if (transportNode != null)
            {
                XmlNode orgNode = transportNode.SelectSingleNode("d:Organization", namespaces);
                // When Organization exists, both its Name and the transport's Description must be
                // present, so hospital and ambulance are filled together or not at all.
                if (orgNode != null)
                {
                    hospital = orgNode.SelectSingleNode("d:Name", namespaces).InnerText;
                    ambulance = transportNode.SelectSingleNode("d:Description", namespaces).InnerText;
                }
            }

            string incident = string.Empty;
            XmlNode incidentNode = elledorDoc.SelectSingleNode("//d:ElledorPatient/d:Incident/d:Name", namespaces);
            if (incidentNode != null)
            {
                incident = incidentNode.InnerText;
            }

            OrganizationTable dtorg = new OrganizationTable();
            dtorg.FillByPk(orgID);
            // A row for orgID must exist; an empty Timezone falls back to Eastern Standard Time.
            string timeZone = dtorg[0].Timezone;
            if (string.IsNullOrEmpty(timeZone)) timeZone = "Eastern Standard Time";

            TimeZoneInfo tzi = TimeZoneInfo.FindSystemTimeZoneById(timeZone);

            string arrivedTime = string.Empty;
            string transportTime = string.Empty;
            XmlNode triageTimeNode = elledorDoc.SelectSingleNode("//d:ElledorPatient/d:DocumentDateTime", namespaces);
            if (triageTimeNode != null)
            {
                DateTime triageTime = Convert.ToDateTime(triageTimeNode.InnerText);
                // Text without an offset parses as Unspecified, and ToUniversalTime treats it as
                // server-local time. Example: 14:00 UTC in a zone at UTC-5 gives transportTime
                // 09:00:00 AM and arrivedTime 09:30:00 AM, since hh with tt is a 12-hour clock.
                triageTime = DateTime.SpecifyKind(triageTime.ToUniversalTime(), DateTimeKind.Utc);

                DateTime dischargeTime = triageTime.AddMinutes(30);

                transportTime = TimeZoneInfo.ConvertTimeFromUtc(triageTime, tzi).ToString("M/d/yyyy hh:mm:ss tt");
                arrivedTime = TimeZoneInfo.ConvertTimeFromUtc(dischargeTime, tzi ).ToString("M/d/yyyy hh:mm:ss tt");
            }

            string assignedLoc = string.Empty;
            XmlNode locNode = elledorDoc.SelectSingleNode("//d:ElledorPatient/d:IncidentHistory/d:AssignedLocation/d:Name", namespaces);
            if (locNode != null)
                assignedLoc = locNode.InnerText;

            //transport status
            bool InTransit = false;
            // In transit needs both an assigned location and a hospital name; with either one
            // missing, the patient is reported as on scene.
            if (!string.IsNullOrEmpty(assignedLoc) && !string.IsNullOrEmpty(hospital))
                InTransit = true;

            // When in transit, arrivedTime is passed even if it is empty because DocumentDateTime
            // was absent.
            XElement resp = versus.AddUpdateName(null, id, firstName, lastName, null, InTransit ? arrivedTime : null, null, complaint, null, null, null);
            resp = versus.UpdateExtendedData(id, "N41", null, "Mass Casualty", null);

            string triageCode = string.Empty;
            // Maps the incoming code to the value sent with N42; for example, "2" becomes "6". Any
            // other code, or an empty one, sends an empty string.
            switch (triagePriorityCode)
            {
                case "0":
                    triageCode = "1";
                    break;
                case "1":
                    triageCode = "4";
                    break;
                case "2":
                    triageCode = "6";
                    break;
                case "3":
                    triageCode = "5";
                    break;
                case "4":
                    triageCode = "2";
                    break;
            }
            resp = versus.UpdateExtendedData(id, "N42", null, triagePriority, triageCode);
            if (!string.IsNullOrEmpty(incident))
            {
                // N44 can be sent twice: first with the incident name here, then, when in transit,
                // with "hospital / ambulance" further down.
                resp = versus.UpdateExtendedData(id, "N44", null, incident, null);
            }

            //in transit
            if (InTransit && !string.IsNullOrEmpty(arrivedTime))
            {
                resp = versus.UpdateExtendedData(id, "N45", null, arrivedTime, null); ;
            }
            if (InTransit && !string.IsNullOrEmpty(hospital))
            {
                resp = versus.UpdateExtendedData(id, "N44", null, string.Format("{0} / {1}", hospital, ambulance), null); ;
            }

            if (InTransit && !string.IsNullOrEmpty(assignedLoc))
            {
                resp = versus.UpdateExtendedData(id, "N49", null, assignedLoc, null);
            }

            resp = versus.UpdateExtendedData(id, "N50", null, InTransit ? "In Transit" : "On Scene", null);
            // The same transportTime goes to N52 when in transit and to N51 otherwise; it is empty
            // when the document has no DocumentDateTime.
            resp = versus.UpdateExtendedData(id, InTransit ? "N52" : "N51", null, transportTime, null);

            return "success";
            }
            finally
            {
                // Close throws on a faulted channel, so a faulted client is aborted instead; a
                // Close that fails with a communication or timeout error is also aborted so the
                // channel is released.
                if (versus.State == CommunicationState.Faulted)
                {
                    versus.Abort();
                }
                else
                {
                    try { versus.Close(); }
                    catch (CommunicationException) { versus.Abort(); }
                    catch (TimeoutException) { versus.Abort(); }
                }
            }
        }
    }
}
