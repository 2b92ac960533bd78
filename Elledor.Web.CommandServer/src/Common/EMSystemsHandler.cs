/*
 * Requests data from a partner web service and wraps the replies for the message layer. Each
 * Receive method reads a PartnerInterface name from the incoming message and loads that partner
 * along with exactly one interface service row for it. It then calls InvokePartnerWebService with
 * an action name and nests the returned XML under a Message element before IntegrationHandler
 * encodes it. InvokePartnerWebService and SendPartnerVictimData both build a PartnerService proxy
 * from the row's URI, credentials and Region, send a requestDefinition string, and parse the
 * string reply into an XmlDocument with external resolution turned off. Failures during lookup or
 * the call are rethrown with the method and partner names, and the cause is kept inside.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Elledor.Web.CommandServer.Partner.EMTrack;
using Elledor.Message;
using Elledor.DataAccess.Model.Integration;



namespace Elledor.Web.Common
{
    #region

    /// <summary>
    /// Holds no state: every member is static, and each call creates its own tables, proxy and
    /// documents.
    /// </summary>
    public class EMSystemsHandler
    {
        #region ReceiveEMSystemsConfigData

        /// <summary>
        /// Looks up the partner named in the request message, asks its GetConfig service for
        /// GET_CONFIGURATION, and wraps the reply in a Message element inside an encoded Elledor
        /// message.
        /// </summary>
        public static String ReceiveEMSystemsConfigData(XmlDocument elledorMsg)
        {
            // Requestor -  partner
            // Receiver -  should be CSS

            // Validate input document 
            XmlNode partnerInterface = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message/m:PartnerInterface", ElledorMessage.InitNamespaces);
            // The node is located with the m prefix from ElledorMessage.InitNamespaces, so a
            // PartnerInterface element in another namespace is not found and the method throws at
            // once.
            if (partnerInterface != null)
            {
                IntegrationHandler ihandler = new IntegrationHandler();
                XmlDocument messageDoc = new XmlDocument();
                try
                {
                    // Retrieve Data
                    PartnerInterfaceTable partnerInterfaceTable = new PartnerInterfaceTable();
                    // The lookup uses the node's text exactly as given, and an unknown name
                    // throws, which the catch below rewraps.
                    PartnerInterface iPartnerInterface = partnerInterfaceTable.LoadByName(partnerInterface.InnerText);
                    if (iPartnerInterface == null)
                        throw new Exception("Invalid Partner Name, Partner Not Found!");
                    InterfaceServiceTable dtServices = new InterfaceServiceTable();
                    dtServices.FillByServiceNameAndPartner("GetConfig", iPartnerInterface.PartnerInterfaceID);
                    // Exactly one GetConfig row must exist for the partner; both no rows and
                    // several rows fail here instead of one being picked.
                    if (dtServices.Rows.Count != 1)
                        throw new Exception("EMSystemsHandler Error | ReceiveEMSystemsConfigData | InterfaceService Not Found!");
                    // The action name becomes the actionName attribute of the requestDefinition
                    // sent to the partner.
                    XmlDocument outputDoc = InvokePartnerWebService("GET_CONFIGURATION", dtServices[0]);                    
                    XmlElement message = messageDoc.CreateElement("Message");
                    // The partner reply's root element is copied as markup under a new Message
                    // root; the reply's XML declaration is left out.
                    message.InnerXml = outputDoc.DocumentElement.OuterXml;
                    messageDoc.AppendChild(message);
                }
                catch (Exception ex)
                {
                    // Any failure in the block, including the lookups, surfaces as one exception
                    // naming the method and the partner, with the cause kept as InnerException.
                    throw new Exception("EMSystemsHandler Error | ReceiveEMSystemsConfigData | " + partnerInterface.InnerText + " | ", ex);
                }
                // Output document  <Message></Message>                
                return ihandler.EncodeElledorMessageWithNamespace(MessageHandler.MessageType.ReceiveEMSystemsConfigData, messageDoc, "Message");
            }
            else
            {
                throw new Exception("EMSystemsHandlerError | ReceiveEMSystemsConfigData invoked with invalid Input Document");
            }
        }

        #endregion

        #region GetEMSystems

        /// <summary>
        /// Follows the same flow as ReceiveEMSystemsConfigData, but it uses the partner's
        /// GetIncident service row and the GET_INCIDENTS action and encodes the result with the
        /// incident-data message type.
        /// </summary>
        public static String ReceiveEMSystemsIncidentData(XmlDocument elledorMsg)
        {
            // Requestor -  partner
            // Receiver -  should be CSS

            // Validate input document 
            XmlNode partnerInterface = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message/m:PartnerInterface", ElledorMessage.InitNamespaces);
            if (partnerInterface != null)
            {
                IntegrationHandler ihandler = new IntegrationHandler();
                XmlDocument messageDoc = new XmlDocument();
                try
                {
                    // Retrieve Data
                    PartnerInterfaceTable partnerInterfaceTable = new PartnerInterfaceTable();
                    PartnerInterface iPartnerInterface = partnerInterfaceTable.LoadByName(partnerInterface.InnerText);
                    if (iPartnerInterface == null)
                        throw new Exception("Invalid Partner Name, Partner Not Found!");
                    InterfaceServiceTable dtServices = new InterfaceServiceTable();
                    dtServices.FillByServiceNameAndPartner("GetIncident", iPartnerInterface.PartnerInterfaceID);
                    if (dtServices.Rows.Count != 1)
                        throw new Exception("EMSystemsHandler Error | ReceiveEMSystemsIncidentData | InterfaceService Not Found!");
                    XmlDocument outputDoc = InvokePartnerWebService("GET_INCIDENTS", dtServices[0]);
                    XmlElement message = messageDoc.CreateElement("Message");
                    message.InnerXml = outputDoc.DocumentElement.OuterXml;
                    messageDoc.AppendChild(message);
                }
                catch (Exception ex)
                {
                    throw new Exception("EMSystemsHandler Error | ReceiveEMSystemsIncidentData | " + partnerInterface.InnerText + " | ", ex);
                }
                // Output document  <Message></Message>                
                return ihandler.EncodeElledorMessageWithNamespace(MessageHandler.MessageType.ReceiveEMSystemsIncidentData, messageDoc, "Message");
            }
            else
            {
                throw new Exception("EMSystemsHandlerError | ReceiveEMSystemsIncidentData invoked with invalid Input Document");
            }
        }

        #endregion        
        #region Partner Client

        /// <summary>
        /// Sends one getUpdate call whose String_1 is a requestDefinition element carrying the
        /// action name, a fixed system name and the row's Region as divisionName. For example,
        /// GET_INCIDENTS with Region R yields actionName='GET_INCIDENTS' and divisionName='R' in
        /// one element, and the values are joined into the string as they are.
        /// </summary>
        internal static XmlDocument InvokePartnerWebService(String actionName, InterfaceService s)
        {
            // Building the Uri first makes a malformed URI throw UriFormatException before any
            // request, and the Uri is also the argument passed to GetCredential.
            Uri u = new Uri(s.URI);            
            PartnerService p = new PartnerService();
            p.Url = s.URI;

            getUpdate incidentRequestInfo = new getUpdate();
            getUpdateResponse incidentResponseInfo = null;

            ASCIIEncoding encoding = new ASCIIEncoding();            
            NetworkCredential ncred = new NetworkCredential(s.UserName, s.Password);
            // NetworkCredential.GetCredential returns the credential itself, whatever URI and
            // scheme are passed.
            ICredentials cred = ncred.GetCredential(u, "Basic");
            p.Credentials = cred;
            p.PreAuthenticate = true;
            //  Get Incidents
            //  <requestDefinition actionName='GET_INCIDENTS' systemName='EMTRACK'></requestDefinition>
            incidentRequestInfo.String_1 = "<requestDefinition actionName='" + actionName + "' systemName='EMTRACK' divisionName='" + s.Region + "'></requestDefinition>";
            // The reply's result is a string holding XML, which is parsed below.
            incidentResponseInfo = p.getUpdate(incidentRequestInfo);
            StringReader xmlresult = new StringReader(incidentResponseInfo.result);
            XmlDocument emtrackresult = new XmlDocument();
            // With a null XmlResolver the parser does not fetch external DTDs or entities named in
            // the partner's reply.
            emtrackresult.XmlResolver = null;
            // A malformed reply throws XmlException here, and the Receive callers rewrap it with
            // their own message.
            emtrackresult.Load(xmlresult);
            xmlresult.Close();
            return emtrackresult;
        }

        /// <summary>
        /// Posts the first patientUpdate element in the message as String_2, alongside a
        /// POST_PATIENT_RECORD requestDefinition as String_1. When no such element exists, nothing
        /// is sent and the returned XmlDocument is empty, with no DocumentElement.
        /// </summary>
        internal static XmlDocument SendPartnerVictimData(XmlDocument elledorMsg, InterfaceService service)
        {
            // Input Document -  <ElledorMessage><Message><patientUpdate>
            Uri u = new Uri(service.URI);            
            PartnerService p = new PartnerService();
            p.Url = service.URI;

            postMessage pMsg = new postMessage();
            postMessageResponse pMsgResponse = null;

            ASCIIEncoding encoding = new ASCIIEncoding();            
            NetworkCredential ncred = new NetworkCredential(service.UserName, service.Password);
            ICredentials cred = ncred.GetCredential(u, "Basic");
            p.Credentials = cred;
            p.PreAuthenticate = true;
            pMsg.String_1 = "<requestDefinition actionName='POST_PATIENT_RECORD' systemName='EMTRACK' divisionName='"+service.Region+"'></requestDefinition>";
            // Because no namespace manager is passed, this matches only patientUpdate elements
            // that have no namespace, found anywhere in the document.
            XmlNode node = elledorMsg.SelectSingleNode("//patientUpdate");
            XmlDocument emtrackresult = new XmlDocument();
            emtrackresult.XmlResolver = null;
            if (node != null)
            {
                // OuterXml sends the element as text, including its own tags and all of its
                // content.
                pMsg.String_2 = node.OuterXml;
                pMsgResponse = p.postMessage(pMsg);
                StringReader xmlresult = new StringReader(pMsgResponse.result);
                emtrackresult.Load(xmlresult);
                xmlresult.Close();
            }
            return emtrackresult;
        }       


        #endregion

        #region GetEMSystems

        /// <summary>
        /// Follows the same flow with the GET_VERSIONS action, but it looks up the partner's
        /// GetIncident service row, encodes with the ReceiveEMSystemsIncidentData message type, and
        /// uses error texts naming ReceiveEMSystemsIncidentData.
        /// </summary>
        public static String ReceiveEMSystemsVersionData(XmlDocument elledorMsg)
        {
            // Requestor -  partner
            // Receiver -  should be CSS

            // Validate input document 
            XmlNode partnerInterface = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message/m:PartnerInterface", ElledorMessage.InitNamespaces);
            if (partnerInterface != null)
            {
                IntegrationHandler ihandler = new IntegrationHandler();
                XmlDocument messageDoc = new XmlDocument();
                try
                {
                    // Retrieve Data
                    PartnerInterfaceTable partnerInterfaceTable = new PartnerInterfaceTable();
                    PartnerInterface iPartnerInterface = partnerInterfaceTable.LoadByName(partnerInterface.InnerText);
                    if (iPartnerInterface == null)
                        throw new Exception("Invalid Partner Name, Partner Not Found!");
                    InterfaceServiceTable dtServices = new InterfaceServiceTable();
                    dtServices.FillByServiceNameAndPartner("GetIncident", iPartnerInterface.PartnerInterfaceID);
                    if (dtServices.Rows.Count != 1)
                        throw new Exception("EMSystemsHandler Error | ReceiveEMSystemsVersionData | InterfaceService Not Found!");
                    // Only the action sent differs from the incident request, because the same
                    // service row supplies the URI, credentials and Region.
                    XmlDocument outputDoc = InvokePartnerWebService("GET_VERSIONS", dtServices[0]);
                    XmlElement message = messageDoc.CreateElement("Message");
                    message.InnerXml = outputDoc.DocumentElement.OuterXml;
                    messageDoc.AppendChild(message);
                }
                catch (Exception ex)
                {
                    throw new Exception("EMSystemsHandler Error | ReceiveEMSystemsIncidentData | " + partnerInterface.InnerText + " | ", ex);
                }
                // Output document  <Message></Message>                
                return ihandler.EncodeElledorMessageWithNamespace(MessageHandler.MessageType.ReceiveEMSystemsIncidentData, messageDoc, "Message");
            }
            else
            {
                throw new Exception("EMSystemsHandlerError | ReceiveEMSystemsIncidentData invoked with invalid Input Document");
            }
        }

        #endregion        

        #endregion
    }
}
