/*
 * Answers two organization-scoped requests by finding the sender's organization from the incoming
 * MessageOrigin/Organization element and returning a reply message as a string.
 * ReceivePivSubscriberFiles packs the organization, subscriber and setting rows into a DataSet and
 * embeds its XML in a fixed reply template. ReceiveIvConfig streams an ivConfig document built
 * from subscribers, settings, trusted issuers, treatments and issuer organizations. Both resolve
 * XPath through NamespaceManager, and both require exactly one matching organization before any
 * other query runs.
 */
namespace Elledor.Web.Common
{
    using Elledor.DataAccess.Common;
    using Elledor.DataAccess.Model.PIV;
    using Elledor.DataAccess.Views.PIV;
    using System;
    using System.Data;
    using System.Text;
    using System.Web.Services;
    using System.Xml;
    using System.IO;

    public class PIVHandler
    {
	    /// <summary>
	    /// The reply is built from a template rather than by editing the incoming message; only
	    /// MessageType, MessageDateTime and Message are filled, and the other template elements
	    /// stay empty.
	    /// </summary>
	    public string ReceivePivSubscriberFiles(XmlDocument elledorMsg) {
            XmlNamespaceManager xmlns = NamespaceManager;

            string msgTemplate = @"<ElledorMessage xmlns=""urn:example-vendor:message""><MessageType/><MessageVersion/><MessageDateTime/><MessageOrigin/><MessageDesination/>	<MessageContentType/><MessageObjectType/><Message/><MessageStatus/></ElledorMessage>";

            DataSet ds = new DataSet();

            // The IdentityCode, StateTerritoryCode and TypeCode children must also be present,
            // because their InnerText is read without a null check.
            XmlNode messageNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:MessageOrigin/m:Organization", xmlns);
            if (messageNode == null)
            {
                throw new System.Exception("Invalid ElledorMessage for ReceiveMessageDestination message type!  Organization Node Not Found!");
            }
            string identity = messageNode.SelectSingleNode("m:IdentityCode", xmlns).InnerText;
            string state = messageNode.SelectSingleNode("m:StateTerritoryCode", xmlns).InnerText;
            string typeCode = messageNode.SelectSingleNode("m:TypeCode", xmlns).InnerText;

            OrganizationTable TraxOrg = new OrganizationTable();
            TraxOrg.Fill(state, typeCode, identity);
            // Zero rows and more than one row are both rejected, so TraxOrg[0] below always refers
            // to the single matching organization.
            if (TraxOrg.DataTable.Rows.Count != 1)
            {
                throw new Exception("PIV Handler - Organization Not Found");
            }
            ds.Tables.Add(TraxOrg.DataTable);

            // The organization's OrganizationID keys both the subscriber and the setting lookups,
            // and adding each table to the DataSet lets WriteXml below serialize all three
            // together.
            var dtSubs = new PivSubscriberTable();
            dtSubs.FillByOrg(TraxOrg[0].OrganizationID);
            ds.Tables.Add(dtSubs.DataTable);

            var dtAppSettings = new PivSettingTable();
            dtAppSettings.FillByOrg(TraxOrg[0].OrganizationID);
            ds.Tables.Add(dtAppSettings.DataTable);

            StringWriter xsdw = new StringWriter();
            ds.WriteXmlSchema(xsdw);
            xsdw.Flush();
            xsdw.Close();
            string vendorXsd = xsdw.ToString();

            XmlDocument replyDoc = new XmlDocument();
            replyDoc.InnerXml = msgTemplate;

            // Set MESSAGE
            XmlNode msgNode = replyDoc.SelectSingleNode("//m:ElledorMessage/m:Message", xmlns);
            StringWriter sw = new StringWriter();
            ds.WriteXml(sw);
            sw.Flush();
            sw.Close();
            // Setting InnerXml parses the DataSet text, so it lands as child elements of Message
            // rather than as escaped text.
            msgNode.InnerXml = sw.ToString();

            // Set REPLY MessageType
            msgNode = replyDoc.SelectSingleNode("//m:ElledorMessage/m:MessageType", xmlns);
            msgNode.InnerText = "ReceivePivSubscriberFiles";

            // Set MESSAGEDATETIME
            msgNode = replyDoc.SelectSingleNode("//m:ElledorMessage/m:MessageDateTime", xmlns);
            // DateTime.ToString uses the current culture's format, so this text varies with the
            // server's locale.
            msgNode.InnerText = System.DateTime.UtcNow.ToString();

            StringWriter sww = new StringWriter();
            XmlWriterSettings wrSettings = new XmlWriterSettings();
            wrSettings.OmitXmlDeclaration = true;
            wrSettings.Indent = false;
            // The reply is written without an XML declaration or indentation; Close flushes the
            // content into sww before it is read.
            XmlWriter xw = XmlWriter.Create(sww, wrSettings);
            replyDoc.WriteContentTo(xw);
            xw.Flush();
            xw.Close();

            return sww.ToString();
        }

        /// <summary>
        /// Each access builds a new manager. XPath 1.0 has no default namespace, so every query
        /// against the message namespace must use the m prefix bound here.
        /// </summary>
        public System.Xml.XmlNamespaceManager NamespaceManager
        {
            get
            {
                var nt = new NameTable();
                var xmlns = new System.Xml.XmlNamespaceManager(nt);
                xmlns = new System.Xml.XmlNamespaceManager(nt);
                xmlns.AddNamespace("m", "urn:example-vendor:message");
                return xmlns;
            }
        }

        /// <summary>
        /// Unlike ReceivePivSubscriberFiles, this builds the reply with an XmlWriter, and it also
        /// emits a MessageStatus element.
        /// </summary>
        public string ReceiveIvConfig(System.Xml.XmlDocument elledorMsg)
        {
            XmlNamespaceManager xmlns = NamespaceManager;

            XmlNode messageNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:MessageOrigin/m:Organization", xmlns);
            if (messageNode == null)
            {
                throw new System.Exception("Invalid ElledorMessage for ReceiveMessageDestination message type!  Organization Node Not Found!");
            }
            string identity = messageNode.SelectSingleNode("m:IdentityCode", xmlns).InnerText;
            string state = messageNode.SelectSingleNode("m:StateTerritoryCode", xmlns).InnerText;
            string typeCode = messageNode.SelectSingleNode("m:TypeCode", xmlns).InnerText;

            OrganizationTable TraxOrg = new OrganizationTable();
            TraxOrg.Fill(state, typeCode, identity);
            if (TraxOrg.DataTable.Rows.Count != 1)
            {
                throw new Exception("PIV Handler - Organization Not Found");
            }
            // orgId scopes every table filled inside the writer block below.
            int orgId = TraxOrg[0].OrganizationID;

            StringBuilder output = new StringBuilder();
            
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.CloseOutput = true;
            settings.OmitXmlDeclaration = true;
            XmlWriter writer = XmlWriter.Create(output, settings);
            try
            {
                string ns = "urn:example-vendor:message";
                string pivns = "http://www.vendor.example/identityVerification/config";
                
                writer.WriteStartElement("ElledorMessage", ns);
                writer.WriteElementString("MessageType", MessageHandler.MessageType.ReceiveIvConfig.ToString());
                writer.WriteElementString("MessageDateTime", DateTime.UtcNow.ToString());
                writer.WriteElementString("MessageOrigin", string.Empty);
                writer.WriteElementString("MessageDestination", string.Empty);
                writer.WriteElementString("MessageContentType", string.Empty);
                writer.WriteElementString("MessageObjectType", string.Empty);
                writer.WriteStartElement("Message");

                // ivConfig
                writer.WriteStartElement("ivConfig", pivns);
                
                // subscriptions
                writer.WriteStartElement("subscriptions", pivns);
                var subTable = new PivSubscriberTable();
                subTable.FillByOrg(orgId);
                foreach(PivSubscriber sub in subTable.Rows)
                {
                    writer.WriteStartElement("sub", pivns);
                    // The row version is converted to UTC and written with XmlConvert in UTC mode,
                    // so the text does not depend on culture and ends in Z.
                    writer.WriteAttributeString("version", XmlConvert.ToString(sub.RowVersion.ToUniversalTime(), XmlDateTimeSerializationMode.Utc));
                    writer.WriteAttributeString("path", sub.RelativePath);
                    writer.WriteEndElement(); // sub
                }
                writer.WriteEndElement(); // subscriptions

                // appSettings
                writer.WriteStartElement("appSettings", pivns);
                var settingTable = new PivSettingTable();
                settingTable.FillByOrg(orgId);
                foreach(PivSetting setting in settingTable.Rows)
                {
                    writer.WriteStartElement("add", pivns);
                    writer.WriteAttributeString("key", setting.Setting);
                    writer.WriteAttributeString("value", setting.Value);
                    writer.WriteEndElement(); // add
                }
                writer.WriteEndElement(); // appSettings

                // trustedIssuers
                writer.WriteStartElement("trustedIssuers", pivns);
                // issuerView is filled once, and its rows are reused by the issuers section, so
                // trustedIssuers and issuers list the same issuers in the same order.
                var issuerView = new TrustedIssuer();
                issuerView.Fill(orgId);
                foreach(DataRow dr in issuerView.DataTable.Rows)
                {
                    writer.WriteStartElement("accept", pivns);
                    // DName is read by column name and cast directly, so each row must hold a
                    // non-null string there.
                    writer.WriteAttributeString("dname", (string)dr["DName"]);
                    writer.WriteEndElement(); // accept
                }
                writer.WriteEndElement(); // trustedIssuers

                // treatments
                writer.WriteStartElement("treatments", pivns);
                writer.WriteStartElement("siv", pivns);
                var treatments = new IvTreatmentTable();
                treatments.Fill(orgId);
                foreach(IvTreatment treatment in treatments.Rows)
                {
                    writer.WriteStartElement("method", pivns);
                    writer.WriteAttributeString("result", treatment.Result);
                    // JoinIncident is written as lowercase true or false, which matches the
                    // xs:boolean text form.
                    writer.WriteAttributeString("include", treatment.JoinIncident.ToString().ToLower());
                    if (!string.IsNullOrEmpty(treatment.AssignmentName))
                    {
                        writer.WriteAttributeString("assignment", treatment.AssignmentName);
                    }
                    // overrideCardResult is added only when a treatment joins an incident without
                    // an assignment. For example, JoinIncident true with an empty name gives
                    // include="true" overrideCardResult="Valid", while JoinIncident false with no
                    // name gives only result and include.
                    if (treatment.JoinIncident && string.IsNullOrEmpty(treatment.AssignmentName))
                    {
                        writer.WriteAttributeString("overrideCardResult", "Valid");
                    }
                    writer.WriteEndElement(); // method
                }
                writer.WriteEndElement(); // siv
                writer.WriteEndElement(); // treatments

                // issuers
                writer.WriteStartElement("issuers", pivns);
                foreach(DataRow dr in issuerView.DataTable.Rows)
                {
                    writer.WriteStartElement("define", pivns);
                    writer.WriteAttributeString("dname", (string)dr["DName"]);
                    // Each issuer runs its own IvIssuerOrgTable query keyed by IvIssuerID, listing
                    // the organizations defined under that issuer.
                    var issuerOrgTable = new IvIssuerOrgTable();
                    issuerOrgTable.Fill((int)dr["IvIssuerID"]);
                    foreach (IvIssuerOrg issuerOrg in issuerOrgTable.Rows)
                    {
                        writer.WriteStartElement("org", pivns);
                        writer.WriteAttributeString("dname", issuerOrg.DName);
                        writer.WriteEndElement(); // org
                    }
                    writer.WriteEndElement(); // define
                }
                writer.WriteEndElement(); // issuers
                
                writer.WriteEndElement(); // ivConfig

                writer.WriteEndElement(); // Message

                // MessageStatus is the message type name followed by Successful. It is written
                // only when every section above completed without an exception.
                writer.WriteElementString("MessageStatus", MessageHandler.MessageType.ReceiveIvConfig.ToString() + " Successful");
                                
                writer.WriteEndElement(); // ElledorMessage
            }
            finally
            {
                // Close runs even when a query throws, and on success it flushes the remaining
                // buffered XML into output, which is why output is read only after this block.
                writer.Close();
            }

            return output.ToString();
        }
    }
}
