/*
 * Pulls partner integration data into this server and pushes patient updates back out to partners.
 * Partner XML is fetched through an InterfaceService, reshaped by XSL transforms embedded in the
 * assembly, and recorded as ElementData rows in the Integration database. Those rows are then
 * copied into the Incident database as locations, reference codes, organizations, assignments and
 * incidents. In the other direction, incident history becomes one ElledorPatient document per
 * history group; its keys are translated through keyDict and ElementData, and the result is queued
 * and optionally posted. Each entry point opens its own connections, while the private writers
 * share the caller's transactions.
 */
namespace Elledor.Web.Common {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Xml;
    using System.Xml.Xsl;
    using System.IO;
    using System.Text;
    using System.Globalization;
    using System.Reflection;
    using System.Data;
    using System.Data.Common;
    using Elledor.Common.Pii;
    using Elledor.DataAccess.Common;
    using Elledor.DataAccess.Model.Integration;
    using Elledor.DataAccess.Model.Incident;
    using Elledor.DataAccess.Views.Integration;
    using Elledor.DataAccess.Views.Incident;
    using Elledor.DataAccess.Replication;


    /// <summary>
    /// The only instance state is the cached namespace manager. Every public entry point opens its
    /// own connections and hands their transactions down to the private writers.
    /// </summary>
    public class IntegrationHandler {
        /// <summary>
        /// Stays null until the first read of NamespaceManager fills it.
        /// </summary>
        XmlNamespaceManager _namespaceManager = null;


        public IntegrationHandler() { }

        /// <summary>
        /// Resolves the prefixes used by every XPath in this class. m is the message namespace,
        /// which is the default namespace of the message templates. d is the document namespace, as
        /// QueryData shows by passing LookupNamespace("d") next to the document URN.
        /// </summary>
        public XmlNamespaceManager NamespaceManager {
            get {
                if (_namespaceManager == null) {
                    // Fetched once per handler instance and reused afterwards, so all queries on
                    // one instance share a single manager and its name table.
                    _namespaceManager = Elledor.Message.ElledorMessage.InitNamespaces;
                }
                return _namespaceManager;
            }
        }

        //this function compares the version in the DeviceData to the version in the elledor document
        //if the version is different it needs to be updated
        private bool VersionChanged(PartnerInterface pi, XmlDocument doc) {
            // Returns false only when exactly one stored ElementData row exists for this partner,
            // the Version element map and the document's Version key, and that row's TargetValue
            // equals the document's Version value. Any other case counts as changed, including a
            // first receive with no stored row. Example: stored "7" and incoming "7" give false,
            // so nothing is fetched; incoming "8" gives true.
            bool ret = true;
            ConnectionFactory cf = new ConnectionFactory("Integration");
            DbConnection conn = cf.Open();
            // The transaction is only read through and is never committed. It is rolled back on
            // error and always disposed, and the connection is handed back to the factory.
            DbTransaction trans = conn.BeginTransaction();
            try {
                //Look for the Version key
                ElementMapTable emt = new ElementMapTable();
                emt.Transaction = trans;
                // Rows are scoped to the partner's interface map, so two partners that share a map
                // also share this Version map entry.
                emt.FillByInterfaceMapElementName(pi.InterfaceMapID, "Version");
                // Requires a Version element map in the partner's interface map. Without one,
                // Rows[0] throws, the transaction is rolled back, and the exception reaches the
                // caller.
                ElementMap em = emt.Rows[0];

                // The Key and Value elements come from the version XSL output built in
                // ReceivePartnerIntegrationData. If either node is missing, reading InnerText
                // throws.
                XmlNode node = doc.SelectSingleNode("//d:ElledorReference/d:Version/d:Key", NamespaceManager);
                string Key = node.InnerText;

                ElementDataTable edt = new ElementDataTable();
                edt.Transaction = trans;
                // The stored row is looked up by target key, so each version key keeps its own
                // stored value.
                edt.FillByTargetKey(pi.PartnerInterfaceID, em.ElementMapID, Key);
                // Zero rows (a new key) or several rows (duplicates) both leave ret true, which
                // forces the caller to fetch again.
                if (edt.DataTable.Rows.Count == 1) {
                    ElementData ed = edt[0];
                    //compare the version values
                    XmlNode nodeVersion = doc.SelectSingleNode("//d:ElledorReference/d:Version/d:Value", NamespaceManager);
                    string strVersion = nodeVersion.InnerText;
                    // Equals is an exact, case-sensitive string comparison. "1.0" and "1.00"
                    // therefore count as different versions.
                    if (ed.TargetValue.Equals(strVersion)) ret = false;
                }
            } catch {
                trans.Rollback();
                throw;
            } finally {
                trans.Dispose();
                trans = null;
                cf.ReturnConnection(conn);
            }
            return ret;
        }

        /// <summary>
        /// The kind of pull requested from a partner. ToString of a value doubles as the service
        /// name looked up in InterfaceService, so each name must match a service stored for the
        /// partner.
        /// </summary>
        public enum EMTrackType {
            GetConfig,
            GetIncident,
            GetConfigAndIncident
        }

		//this function is called from the elledor message handler, to locate all partners,
			//to post a message to EM Tracks to request their data
        public string NotifyUpdatePartnerInterfaceData() {
            // Template for the message handed to ReceivePartnerIntegrationData. string.Format puts
            // the partner's organization name into PartnerInterface, and that name is later
            // resolved with LoadByName. The XML is parsed for every row, so a name containing
            // markup characters would make LoadXml throw.
            string msgInit = 
                @"<ElledorMessage xmlns=""urn:example-vendor:message"">
                    <MessageType>ReceivePartnerIntegrationData</MessageType>
                    <Message>
                        <PartnerInterface>{0}</PartnerInterface>
                    </Message>
                </ElledorMessage>";
            // ReceivePartnerIncidentData reads only the PartnerInterface element, so the message
            // type in this template does not change how the message is processed.
            string msgInit2 =
                @"<ElledorMessage xmlns=""urn:example-vendor:message"">
                    <MessageType>ReceivePartnerIncidentData</MessageType>
                    <Message>
                        <PartnerInterface>{0}</PartnerInterface>
                    </Message>
                </ElledorMessage>";
            ClientPartnerInterfaceView cpiView = new ClientPartnerInterfaceView();
            // Loads every client partner row. The string casts below throw when OrganizationName
            // or ServiceName is DBNull.
            cpiView.FillView();
            // Partners are handled one after another. Any exception ends the loop and propagates,
            // while partners handled earlier keep their data, because each call below commits its
            // own transactions.
            foreach (System.Data.DataRow row in cpiView.DataTable.Rows) {
                string orgName = (string)row["OrganizationName"];
                string serviceName = (string)row["ServiceName"];
                // Only the three exact, case-sensitive service names trigger a pull. Any other
                // name skips the pull, but the row still reaches the incident copy below.
                if (serviceName.Equals("GetConfigAndIncident")) {
                    XmlDocument xmlMsg = new XmlDocument();
                    xmlMsg.LoadXml(string.Format(msgInit, orgName));
                    ReceivePartnerIntegrationData(xmlMsg, EMTrackType.GetConfigAndIncident);
                } else if (serviceName.Equals("GetIncident")) {
                    XmlDocument xmlMsg = new XmlDocument();
                    xmlMsg.LoadXml(string.Format(msgInit, orgName));
                    ReceivePartnerIntegrationData(xmlMsg, EMTrackType.GetIncident);
                } else if (serviceName.Equals("GetConfig")) {
                    XmlDocument xmlMsg = new XmlDocument();
                    xmlMsg.LoadXml(string.Format(msgInit, orgName));
                    ReceivePartnerIntegrationData(xmlMsg, EMTrackType.GetConfig);
                }

                // Get Incident Records
                XmlDocument xmlMsg2 = new XmlDocument();
                // Runs for every row, even when no pull happened. It copies whatever ElementData
                // the partner already holds into the Incident database.
                xmlMsg2.LoadXml(string.Format(msgInit2, orgName));
                ReceivePartnerIncidentData(xmlMsg2);
            }
            // The Success status is written only after all partners are processed, because
            // failures leave this method as exceptions and never reach this point.
            XmlDocument xmlResponse = MessageHandler.CreateElledorMessage(MessageHandler.MessageType.NotifyUpdatePartnerInterfaceData, NamespaceManager);
            XmlNode node = xmlResponse.SelectSingleNode("//m:ElledorMessage/m:MessageStatus", NamespaceManager);
            node.InnerText = "Success";
            return MessageHandler.WriteXml(xmlResponse);
        }

		//this function is called by the web method, to parse messages from Partners
			//and to call their reference data and incident web function
        public void ReceivePartnerIntegrationData(XmlDocument elledorMsg, EMTrackType emtrack) {
            // Nothing is done when the message has no PartnerInterface element. An unknown partner
            // name throws instead.
            XmlNode node = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message/m:PartnerInterface", NamespaceManager);
            if (node != null) {
                PartnerInterfaceTable pit = new PartnerInterfaceTable();
                // The partner lookup runs without a transaction. The version check and the writes
                // below each open their own connection.
                PartnerInterface pi = pit.LoadByName(node.InnerText);
                if (pi == null) throw new Exception("Invalid Partner Name, Partner Not Found!");

                //Get the interface service for this request
				InterfaceServiceTable ist = new InterfaceServiceTable();
                // The service is looked up by the track type's name. Exactly one row must match,
                // and that same row is passed to the GET_VERSIONS, GET_CONFIGURATION and
                // GET_INCIDENTS calls.
                ist.FillByServiceNameAndPartner(emtrack.ToString(), pi.PartnerInterfaceID);
                if (ist.Rows.Count != 1)
                    throw new Exception(string.Format("EMSystemsHandler Error | ReceiveEMSystemsConfigData | InterfaceService Not Found!  PartnerInterfaceID={0}", pi.PartnerInterfaceID));
                // invoke partner web service
                XmlDocument xdoc = EMSystemsHandler.InvokePartnerWebService("GET_VERSIONS", ist[0]);
                // transform xml to elledor version refrence
                XmlDocument xVersionR = ReceiveXslTransform(xdoc, "Elledor.Web.CommandServer.xml.partner.ElledorVersionR.xsl");
                // The XSL output must contain an ElledorReference/PartnerInterface element, or
                // InnerText throws on null. Its text is overwritten with the partner's name.
                XmlNode nodeVersion = xVersionR.SelectSingleNode("//d:ElledorReference/d:PartnerInterface", NamespaceManager);
                nodeVersion.InnerText = pi.Name;
                // transform xml to elledor version incident
                XmlDocument xVersionI = ReceiveXslTransform(xdoc, "Elledor.Web.CommandServer.xml.partner.ElledorVersionI.xsl");
                // One GET_VERSIONS reply feeds two transforms. The reference version and the
                // incident version are compared separately below.
                nodeVersion = xVersionI.SelectSingleNode("//d:ElledorReference/d:PartnerInterface", NamespaceManager);
                nodeVersion.InnerText = pi.Name;

                //only collect reference data when specifically requested or first time data retrieved

                if ((emtrack == EMTrackType.GetConfigAndIncident) || (emtrack == EMTrackType.GetConfig)) {
                    //compare version values, if not match request config, once fully built
                    if (VersionChanged(pi, xVersionR)) {
                        //Get the interface service for this request
                        ist = new InterfaceServiceTable();
                        // The same service row is queried again. The configuration is fetched only
                        // when VersionChanged reports a new or differing reference version.
                        ist.FillByServiceNameAndPartner(emtrack.ToString(), pi.PartnerInterfaceID);
                        if (ist.Rows.Count != 1)
                            throw new Exception(string.Format("EMSystemsHandler Error | ReceiveEMSystemsConfigData | InterfaceService Not Found!  PartnerInterfaceID={0}", pi.PartnerInterfaceID));
                        // invoke partner web service
                        XmlDocument xmlPartner = EMSystemsHandler.InvokePartnerWebService("GET_CONFIGURATION", ist[0]);
                        // transform xml to elledor reference
                        XmlDocument xmlElledor = ReceiveXslTransform(xmlPartner, "Elledor.Web.CommandServer.xml.partner.ElledorReference.xsl");
                        // SendPartnerReferenceData loads the partner from this element, so the
                        // name has to be written here.
                        XmlNode sn = xmlElledor.SelectSingleNode("//d:ElledorReference/d:PartnerInterface", NamespaceManager);
                        sn.InnerText = pi.Name;
                        // encode elledor message
                        string stireference = EncodeElledorMessage(MessageHandler.MessageType.SendPartnerReferenceData, xmlElledor, "ElledorReference");
                        // The encoded string is parsed back into a document because
                        // SendPartnerReferenceData queries
                        // ElledorMessage/Message/ElledorReference/PartnerInterface, which is the
                        // shape EncodeElledorMessage produces.
                        XmlDocument xmlR = new XmlDocument();
                        xmlR.LoadXml(stireference);
                        // The reference rows and the new Version row are written in one
                        // transaction. The stored version therefore advances only when the whole
                        // reference write commits, and a failed write is retried on the next pull.
                        SendPartnerReferenceData(xmlR);
                    }
                }

                // This branch is independent of the one above. GetConfigAndIncident runs both, and
                // each is guarded by its own version comparison.
                if ((emtrack == EMTrackType.GetConfigAndIncident) || (emtrack == EMTrackType.GetIncident)) {
                    //compare version values, if not match request incident
                    if (VersionChanged(pi, xVersionI)) {
                        //Get the incident data from all partners(of this type)
                        ist = new InterfaceServiceTable();
                        // The service row is queried a third time, now for the incident call.
                        ist.FillByServiceNameAndPartner(emtrack.ToString(), pi.PartnerInterfaceID);
                        if (ist.Rows.Count != 1)
                            throw new Exception(string.Format("EMSystemsHandler Error | ReceiveEMSystemsConfigData | InterfaceService Not Found!  PartnerInterfaceID={0}", pi.PartnerInterfaceID));
                        // invoke partner web service
                        XmlDocument xmlPartner = EMSystemsHandler.InvokePartnerWebService("GET_INCIDENTS", ist[0]);
                        // transform xml to elledor incident
                        XmlDocument xmlElledor = ReceiveXslTransform(xmlPartner, "Elledor.Web.CommandServer.xml.partner.ElledorIncident.xsl");
                        // SendPartnerIncidentData loads the partner from
                        // ElledorIncident/PartnerInterface, so the name is written into that
                        // element.
                        XmlNode sn = xmlElledor.SelectSingleNode("//d:ElledorIncident/d:PartnerInterface", NamespaceManager);
                        sn.InnerText = pi.Name;
                        // encode elledor message
                        string stiincident = EncodeElledorMessage(MessageHandler.MessageType.SendPartnerIncidentData, xmlElledor, "ElledorIncident");
                        XmlDocument xmlI = new XmlDocument();
                        xmlI.LoadXml(stiincident);
                        // Incidents and the incident version are stored in one transaction. As
                        // with reference data, an unchanged incident version skips both the fetch
                        // and the store.
                        SendPartnerIncidentData(xmlI);
                    }
                }
            }
        }

		//this function is called from receive partner Integration data
			//the function writes the respective incoming reference data
        public void SendPartnerReferenceData(XmlDocument elledorMsg) {
            // A message without this element is ignored silently.
            XmlNode node = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message/d:ElledorReference/d:PartnerInterface", NamespaceManager);
            if (node != null) {
                ConnectionFactory cf = new ConnectionFactory("Integration");
                DbConnection conn = cf.Open();
                // A single transaction covers all element types and the settings. A failure in any
                // write, such as a duplicate ElementData row, therefore undoes every earlier write
                // from this message.
                DbTransaction trans = conn.BeginTransaction();
                try {
                    PartnerInterfaceTable pit = new PartnerInterfaceTable();
                    pit.Transaction = trans;
                    PartnerInterface pi = pit.LoadByName(node.InnerText);
                    if (pi == null) throw new Exception("Invalid Partner Name, Partner Not Found!");
                    // WriteConfigTable and WritePartnerSettingData select with paths that start
                    // with //. Those paths are absolute, so they search the whole document no
                    // matter which node is passed in.
                    XmlNode rootNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message", NamespaceManager);
                    //write each type from elledor message reference
                    WriteConfigTable(rootNode, "Location", pi, trans);
                    WriteConfigTable(rootNode, "TraxOrganization", pi, trans);
                    WriteConfigTable(rootNode, "ReferenceGender", pi, trans);
                    WriteConfigTable(rootNode, "ReferenceTriagePriority", pi, trans);
                    WriteConfigTable(rootNode, "ReferenceTriageComplaint", pi, trans);
                    WriteConfigTable(rootNode, "ReferenceSpecialNeeds", pi, trans);
                    WriteConfigTable(rootNode, "TraxAssignment", pi, trans);
                    // Version rows are matched by key and never purged. Each version key keeps its
                    // row, and only its value is refreshed for the next VersionChanged comparison.
                    WriteConfigTable(rootNode, "Version", pi, true, false, trans); //need to henge on the new reference attribute values <key> and <value>
                    //write partner settings
                    WritePartnerSettingData(rootNode, pi.PartnerInterfaceID, trans);

                    // Commits only after every element type and the settings have been written.
                    trans.Commit();
                } catch {
                    trans.Rollback();
                    throw;
                } finally {
                    trans.Dispose();
                    trans = null;
                    cf.ReturnConnection(conn);
                }
            }
        }

		//this function is called from receive partner Integration data
			//the function writes the respective incoming incident data
        public void SendPartnerIncidentData(XmlDocument elledorMsg) {
            // A message without ElledorIncident/PartnerInterface is ignored silently.
            XmlNode node = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message/d:ElledorIncident/d:PartnerInterface", NamespaceManager);
            if (node != null) {
                ConnectionFactory cf = new ConnectionFactory("Integration");
                DbConnection conn = cf.Open();
                DbTransaction trans = conn.BeginTransaction();
                try {
                    PartnerInterfaceTable pit = new PartnerInterfaceTable();
                    pit.Transaction = trans;
                    PartnerInterface pi = pit.LoadByName(node.InnerText);
                    if (pi == null) throw new Exception("Invalid Partner Name, Partner Not Found!");
                    XmlNode rootNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message", NamespaceManager);
                    // Brings the partner's stored Incident ElementData in line with the message:
                    // incidents are added or updated, their properties and child elements are
                    // written, and incidents missing from the message are removed.
                    WriteIncidentTable(rootNode, pi, trans);
                    // The incident version is stored in the same transaction as the incidents. It
                    // is matched by key and not purged, in the same way as the reference version.
                    WriteIncidentConfigTable(rootNode, "Version", pi, true, false, trans); //need to henge on the new reference attribute values <key> and <value>
                    trans.Commit();
                } catch {
                    trans.Rollback();
                    throw;
                } finally {
                    trans.Dispose();
                    trans = null;
                    cf.ReturnConnection(conn);
                }
            }
        }

		//this function encodes the ElledorMessage
        public string EncodeElledorMessage(MessageHandler.MessageType messageType, XmlDocument doc, string rootNode) {
            // Builds an envelope whose header elements have no namespace argument, so they take
            // the message namespace declared on ElledorMessage. The selected document content goes
            // inside Message, followed by a status text.
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.CloseOutput = true;
            xmlSettings.OmitXmlDeclaration = true;

            XmlWriter writer = XmlWriter.Create(sb, xmlSettings);
            try {
                string namespaceMessage = "urn:example-vendor:message";
                writer.WriteStartElement("ElledorMessage", namespaceMessage);
                writer.WriteElementString("MessageType", messageType.ToString());
                // DateTime.ToString() uses the current culture's format and carries no time-zone
                // marker, even though the value is UTC.
                writer.WriteElementString("MessageDateTime", DateTime.UtcNow.ToString());
                writer.WriteElementString("MessageOrigin", string.Empty);
                writer.WriteElementString("MessageDestination", string.Empty);
                writer.WriteElementString("MessageContentType", string.Empty);
                writer.WriteElementString("MessageObjectType", string.Empty);
                writer.WriteStartElement("Message");
                // For any root other than "Message", only the first matching d: element is copied,
                // including its own tag. A missing element makes WriteTo throw on null.
                if (rootNode != "Message") {

                    XmlNode node = doc.SelectSingleNode("//d:" + rootNode, NamespaceManager);
                    node.WriteTo(writer);
                } else {
                    // For "Message", the children of every d:Message element are copied, but not
                    // the Message element itself, so they sit directly under the envelope's
                    // Message element.
                    XmlNodeList nodeList = doc.SelectNodes("//d:" + rootNode + "/*", NamespaceManager);
                    foreach (XmlNode node in nodeList) {
                        node.WriteTo(writer);
                    }
                }
                writer.WriteEndElement(); // Message
                // The status is the message type name plus " Successful". For example, a QueryData
                // message gets the status "QueryData Successful".
                writer.WriteElementString("MessageStatus", messageType.ToString() + " Successful");
                writer.WriteEndElement(); // ElledorMessage

            } finally {
                // Close flushes the writer into the StringBuilder, so sb is read only after this
                // point.
                writer.Close();
            }

            return sb.ToString();

        }

        /// <summary>
        /// Like EncodeElledorMessage, but the children are selected without a namespace prefix, so
        /// they must be in no namespace to be found.
        /// </summary>
        public string EncodeElledorMessageWithNamespace(MessageHandler.MessageType messageType, XmlDocument doc, string rootNode) {
            // Builds the same header sequence as EncodeElledorMessage. Only the selection of
            // content differs.
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.CloseOutput = true;
            xmlSettings.OmitXmlDeclaration = true;

            XmlWriter writer = XmlWriter.Create(sb, xmlSettings);
            try {
                string namespaceMessage = "urn:example-vendor:message";
                writer.WriteStartElement("ElledorMessage", namespaceMessage);
                writer.WriteElementString("MessageType", messageType.ToString());
                writer.WriteElementString("MessageDateTime", DateTime.UtcNow.ToString());
                writer.WriteElementString("MessageOrigin", string.Empty);
                writer.WriteElementString("MessageDestination", string.Empty);
                writer.WriteElementString("MessageContentType", string.Empty);
                writer.WriteElementString("MessageObjectType", string.Empty);
                writer.WriteStartElement("Message");

                // The XPath has no prefix, so only a Message element in no namespace matches. Its
                // children are copied whatever their namespace, which fits the exporters below:
                // they write a bare Message root around rows in the document namespace.
                XmlNodeList nodeList = doc.SelectNodes("//" + rootNode + "/*");
                foreach (XmlNode node in nodeList) {
                    node.WriteTo(writer);
                }

                writer.WriteEndElement(); // Message
                writer.WriteElementString("MessageStatus", messageType.ToString() + " Successful");
                writer.WriteEndElement(); // ElledorMessage

            } finally {
                writer.Close();
            }

            return sb.ToString();

        }

        /// <summary>
        /// Exports every client partner row and returns the result inside a
        /// ReceivePartnerInterfaceData envelope. Each row becomes an element named after the view's
        /// table, holding one child per column in the document namespace. The incoming message is
        /// not read.
        /// </summary>
        public string ReceivePartnerInterfaceData(XmlDocument elledorMsg) {
            // Get ClientPartnerInterface View
            ClientPartnerInterfaceView view = new ClientPartnerInterfaceView();
            view.FillView();

            // Create XML from the results
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.CloseOutput = true;
            xmlSettings.OmitXmlDeclaration = true;

            XmlWriter writer = null;
            try {
                writer = XmlWriter.Create(sb, xmlSettings);

                // A Message root in no namespace is exactly what EncodeElledorMessageWithNamespace
                // matches with its unprefixed XPath.
                writer.WriteStartElement("Message");

                string namespaceDocument = "urn:example-vendor:document";
                foreach (System.Data.DataRow row in view.DataTable.Rows) {
                    writer.WriteStartElement(view.TableName, namespaceDocument);
                    for (int i = 0; i < view.DataTable.Columns.Count; i++) {
                        string columnName = view.DataTable.Columns[i].ColumnName;
                        // The cast requires every column value to be a string, so a DBNull or
                        // numeric value throws. ReceivePartnerMessageCounts uses ToString instead,
                        // which writes numbers and writes DBNull as empty text.
                        writer.WriteElementString(columnName, namespaceDocument, (string)row[i]);
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();

            } finally {
                writer.Close();
            }
            XmlDocument doc = new XmlDocument();
            // Reparsed so that the encoder can select the rows by XPath.
            doc.LoadXml(sb.ToString());
            return EncodeElledorMessageWithNamespace(MessageHandler.MessageType.ReceivePartnerInterfaceData, doc, "Message");
        }

        /// <summary>
        /// Builds the same export as ReceivePartnerInterfaceData, here for the partner message
        /// counts. The incoming message is not read.
        /// </summary>
        public string ReceivePartnerMessageCounts(XmlDocument elledorMsg) {
            // Get ClientPartnerInterface View
            PartnerInterfaceView view = new PartnerInterfaceView();
            view.FillPartnerMessageCounts();

            // Create XML from the results
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.CloseOutput = true;
            xmlSettings.OmitXmlDeclaration = true;

            XmlWriter writer = null;
            try {
                writer = XmlWriter.Create(sb, xmlSettings);

                writer.WriteStartElement("Message");

                string namespaceDocument = "urn:example-vendor:document";
                foreach (System.Data.DataRow row in view.DataTable.Rows) {
                    writer.WriteStartElement(view.TableName, namespaceDocument);
                    for (int i = 0; i < view.DataTable.Columns.Count; i++) {
                        string columnName = view.DataTable.Columns[i].ColumnName;
                        // ToString accepts any column type, so counts are written as decimal text
                        // and DBNull as an empty element.
                        writer.WriteElementString(columnName, namespaceDocument, row[i].ToString());
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();

            } finally {
                writer.Close();
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(sb.ToString());
            return EncodeElledorMessageWithNamespace(MessageHandler.MessageType.ReceivePartnerMessageCounts, doc, "Message");
        }

        //processes incoming EM Track incident data from any partner
        public void ReceivePartnerIncidentData(XmlDocument elledorMsg) {
            // The partner is named by the message text. Without that element the method does
            // nothing.
            XmlNode node = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message/m:PartnerInterface", NamespaceManager);
            if (node != null) {
                ConnectionFactory cf = new ConnectionFactory("Integration");
                DbConnection conn = cf.Open();
                DbTransaction trans = conn.BeginTransaction();

                // A second connection serves the Incident database. The Integration transaction
                // covers the ElementData bookkeeping, and this one covers the copied rows.
                ConnectionFactory cfi = new ConnectionFactory("Incident");
                DbConnection conni = cfi.Open();
                DbTransaction transi = conni.BeginTransaction();

                try {
                    //verify valid partner parameter
                    PartnerInterfaceTable pit = new PartnerInterfaceTable();
                    pit.Transaction = trans;
                    PartnerInterface pi = pit.LoadByName(node.InnerText);
                    if (pi == null) throw new Exception("Invalid Partner Name, Partner Not Found!");
                    //determine partner org and create a new incident organization
                    TraxOrganization org = WritePartnerInterfaceOrganizationData(pi, trans, transi);
                    //process application settings
					WriteAppSettingData(pi.PartnerInterfaceID, org.TraxID, trans, transi);
                    //process incident data
					WriteLocationData(pi, org, trans, transi);
                    // The order matters. WriteAppSettingData has just deleted and rebuilt the
                    // organization's app settings, and the reference writers then add their own
                    // flags, which would be lost if the deletion ran after them.
                    WriteReferenceGenderData(pi, org, trans, transi);
                    WriteReferenceTriagePriorityData(pi, org, trans, transi);
                    WriteReferenceComplaintCodeData(pi, org, trans, transi);
                    WriteReferenceSpecialNeedsData(pi, org, trans, transi);
                    WriteTraxOrganizationData(pi, org, trans, transi);
                    WriteTraxAssignmentData(pi, org, trans, transi);
                    // Incidents come last among the data writers. Their assignments are created
                    // inside this call.
                    WriteIncidentData(pi, org, trans, transi);
                    //write an ElementDataDate record, to save the last receive
                    WriteElementDataDate(org.TraxID, transi);

                    // The two commits run one after the other on separate connections, so the
                    // Integration commit is already final when the Incident commit starts.
                    trans.Commit();
                    transi.Commit();

                } catch {
                    trans.Rollback();
                    transi.Rollback();
                    throw;
                } finally {
                    trans.Dispose();
                    trans = null;
                    transi.Dispose();
                    transi = null;
                    cf.ReturnConnection(conn);
                    cfi.ReturnConnection(conni);
                }
            }
        }

        #region Integration

        /// <summary>
        /// Gets the destination for the web service that is identified by the parameters in the message.
        /// </summary>
        /// <param name="elledorMsg">The destination will be set on this message.</param>
        /// <returns>The message with the destination set, or an empty string.</returns>
        public string ReceiveMessageDestination(XmlDocument elledorMsg)
        {
            // Returned unchanged when the message has no InterfaceService element.
            string ret = string.Empty;
            string destination = string.Empty;

            XmlNode orgNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:MessageOrigin/m:Organization", this.NamespaceManager);
            if (orgNode == null) throw new Exception("Invalid ElledorMessage for ReceiveMessageDestination message type!  Organization Node Not Found!");
            // IdentityCode, StateTerritoryCode and TypeCode must all be present. A missing one
            // makes InnerText throw on null before any database work starts.
            string identityCode = orgNode.SelectSingleNode("m:IdentityCode", this.NamespaceManager).InnerText;
            string stateTerritoryCode = orgNode.SelectSingleNode("m:StateTerritoryCode", this.NamespaceManager).InnerText;
            string type = orgNode.SelectSingleNode("m:TypeCode", this.NamespaceManager).InnerText;

            XmlNode node = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message/m:InterfaceService", this.NamespaceManager);
            if (node != null)
            {
                ConnectionFactory cf = new ConnectionFactory("Integration");
                DbConnection conn = cf.Open();
                DbTransaction trans = conn.BeginTransaction();
                try
                {
                PartnerInterfaceView piView = new PartnerInterfaceView();
                piView.Transaction = trans;
                piView.FillByOrganization(stateTerritoryCode, type, identityCode);
                // Zero matching partners throws, which rolls back the read-only transaction.
                if (piView.DataTable.Rows.Count == 0)
                    throw new Exception(string.Format("ReceiveMessageDestination - PartnerInterfaceView(s) record not found!  StateTerritory={0} Type={1} IdentityCode={2}", stateTerritoryCode, type, identityCode));

                // When several partners share the organization, only the first row's Name is used.
                string partnerName = (string)piView.DataTable.Rows[0]["Name"];

                    // Returns an XML fragment built from the partner's service rows. It is
                    // embedded below.
                    destination = GetMessageDestination(partnerName, node.InnerText, trans);
                    trans.Commit();
                }
                catch
                {
                    trans.Rollback();
                    throw;
                }
                finally
                {
                    trans.Dispose();
                    trans = null;
                    cf.ReturnConnection(conn);
                }

                StringWriter sw = new StringWriter();
                XmlWriterSettings xmlSettings = new XmlWriterSettings();
                xmlSettings.OmitXmlDeclaration = true;
                // The reply is returned as a string with no declaration and no indentation.
                xmlSettings.Indent = false;
                // Have to create the document manually because the MessageHandler needs this writer to have the
                // xmlns attribute set on the root element, ElledorMessage.  The destination would not be escaped using
                // the XmlWriter without this root element.
                XmlWriter writer = XmlWriter.Create(sw, xmlSettings);
                try
                {
                    writer.WriteStartElement("ElledorMessage", "urn:example-vendor:message");
                    writer.WriteElementString("MessageType", MessageHandler.MessageType.ReceiveMessageDestination.ToString());
                    writer.WriteElementString("MessageDateTime", DateTime.UtcNow.ToString());
                    writer.WriteStartElement("MessageDestination");
                    // WriteRaw inserts the fragment from GetMessageDestination as markup, not as
                    // text, so its row elements become children of MessageDestination.
                    writer.WriteRaw(destination);
                    writer.WriteEndElement();
                    // Closes ElledorMessage and any other element still open.
                    writer.WriteEndDocument();
                }
                finally
                {
                    writer.Close();
                    writer = null;
                    sw.Close();
                }

                // Read after the writer and the StringWriter are closed. StringWriter.ToString
                // still returns the text after Close.
                ret = sw.ToString();
            }

            return ret;
        }

        #endregion

        //saves the date of the last incident data receive as an app setting of the organization
        private void WriteElementDataDate(int orgTraxID, DbTransaction iTrans) {
            // The view is read through the Incident transaction, so it sees the incident rows
            // written earlier in the same receive.
            IncidentDataDateView view = new IncidentDataDateView();
            view.Transaction = iTrans;
            view.Fill(orgTraxID);
            // Only a single row is stored. Zero or several rows leave ExternalDataDate untouched.
            if (view.DataTable.Rows.Count == 1) {
                DateTime rowVersion = (DateTime)view.DataTable.Rows[0]["RowVersion"];
                AppSettingTable ast = new AppSettingTable();
                ast.Transaction = iTrans;
                // Converted to UTC and stored in XML date form, the form that GetExternalDataDate
                // parses back with universal styles.
                ast.AddAppSetting("Elledor.App.MobileCE", "ExternalDataDate", XmlConvert.ToString(rowVersion.ToUniversalTime(), XmlDateTimeSerializationMode.Utc), orgTraxID);
            }
        }

        //sends the local incident data to the external server and marks it replicated
        internal string NotifySendIncidentDataHandler(XmlDocument elledorMsg) {
            // Each validation failure is returned as a NotifyMessageError reply instead of being
            // thrown.
            OrganizationInfo org = MessageHandler.GetOrgForCommand(elledorMsg, NamespaceManager);
            if (org == null) {
                return MessageHandler.CreateElledorErrorMessage(MessageHandler.MessageType.NotifyMessageError, "No organization has been set or the organization information is incomplete.", NamespaceManager);
            }
            string server = MessageHandler.GetServerForCommand(elledorMsg, NamespaceManager);
            if (string.IsNullOrEmpty(server)) {
                return MessageHandler.CreateElledorErrorMessage(MessageHandler.MessageType.NotifyMessageError, "No external server has been specified.", NamespaceManager);
            }

            IncidentDataHandler dataHandler = new IncidentDataHandler();
            // FillCS loads the data to send. If it fails, the set is disposed and the exception
            // text is returned as an error reply.
            DataSet set = dataHandler.CreateFillSet();
            try {
                dataHandler.FillCS(set);
            } catch (Exception ex) {
                set.Dispose();
                set = null;
                // Returns before any network call, so nothing is sent and nothing is marked.
                return MessageHandler.CreateElledorErrorMessage(MessageHandler.MessageType.NotifyMessageError, ex.Message, NamespaceManager);
            }

            StringWriter sw = new StringWriter();
            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.OmitXmlDeclaration = true;
            xmlSettings.Indent = false;
            XmlWriter writer = XmlWriter.Create(sw, xmlSettings);
            try {
                writer.WriteStartElement("ElledorMessage", "urn:example-vendor:message");
                writer.WriteElementString("MessageType", "SendIncidentData");
                writer.WriteElementString("MessageDateTime", DateTime.UtcNow.ToString());
                writer.WriteStartElement("MessageOrigin");
                // The origin carries the organization's own XML followed by this device's physical
                // address.
                org.WriteXml(writer);
                writer.WriteElementString("DeviceUID", MessageHandler.GetPhysicalAddress());
                writer.WriteEndElement();
                writer.WriteStartElement("Message");
                // The data set writes its tables inside Message, using its own dataset root
                // element.
                set.WriteXml(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndDocument();
            } finally {
                writer.Close();
                writer = null;
                sw.Close();
            }

            Elledor.Message.ElledorMessage message = new Elledor.Message.ElledorMessage();
            message.URL = server;
            message.Timeout = MessageHandler.GetElledorMessageTimeout();
            string response = null;
            try {
                // A transport failure disposes the set and rethrows. MarkReplicated is never
                // reached in that case.
                response = message.Send(sw.ToString());
            } catch {
                set.Dispose();
                set = null;
                throw;
            } finally {
                sw.Dispose();
                sw = null;
            }

            XmlDocument responseDoc = new XmlDocument();
            // With no resolver, LoadXml cannot fetch external DTDs or entities named in the reply.
            responseDoc.XmlResolver = null;
            responseDoc.LoadXml(response);
            response = null;
            XmlNode node = responseDoc.SelectSingleNode("//m:ElledorMessage/m:MessageType/text()", NamespaceManager);
            string messageType = node != null ? node.Value : string.Empty;
            node = responseDoc.SelectSingleNode("//m:ElledorMessage/m:MessageStatus/text()", NamespaceManager);
            string messageStatus = node != null ? node.Value : string.Empty;
            try {
                // The reply must echo SendIncidentData with the status exactly "Update
                // Successful". Any other pair, including a missing node (read as empty), yields an
                // error reply, and the rows stay unmarked.
                if (messageType != "SendIncidentData" || messageStatus != "Update Successful") {
                    return MessageHandler.CreateElledorErrorMessage(MessageHandler.MessageType.NotifyMessageError, "The external server did not successfully receive the sent data.", NamespaceManager);
                }
                // Rows are marked only after the server has confirmed receipt. The set is disposed
                // in the finally block on both paths.
                dataHandler.MarkReplicated(set);
            } finally {
                set.Dispose();
                set = null;
            }

            responseDoc = MessageHandler.CreateElledorMessage(MessageHandler.MessageType.NotifySendIncidentData, NamespaceManager);
            XmlNode statusNode = responseDoc.SelectSingleNode("//m:ElledorMessage/m:MessageStatus", NamespaceManager);
            statusNode.InnerText = "Success";
            return MessageHandler.WriteXml(responseDoc);
        }

        //requests the incident data of a device from the external server and stores it
        internal string NotifyReceiveIncidentDataHandler(XmlDocument elledorMsg) {
            // The organization and server checks match those of NotifySendIncidentDataHandler.
            OrganizationInfo org = MessageHandler.GetOrgForCommand(elledorMsg, NamespaceManager);
            if (org == null) {
                return MessageHandler.CreateElledorErrorMessage(MessageHandler.MessageType.NotifyMessageError, "No organization has been set or the organization information is incomplete.", NamespaceManager);
            }
            string server = MessageHandler.GetServerForCommand(elledorMsg, NamespaceManager);
            if (string.IsNullOrEmpty(server)) {
                return MessageHandler.CreateElledorErrorMessage(MessageHandler.MessageType.NotifyMessageError, "No external server has been specified.", NamespaceManager);
            }

            // DeviceRowID must be present. A missing node makes InnerText throw.
            XmlNode rowNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message/m:DeviceRowID", NamespaceManager);
            string deviceRowID = rowNode.InnerText;
            Elledor.Message.ElledorMessage message = new Elledor.Message.ElledorMessage();
            message.URL = server;
            message.Timeout = MessageHandler.GetElledorMessageTimeout();
            string response = null;
            StringWriter sw = null;
            XmlWriter writer = null;
            try {
                XmlWriterSettings xmlSettings = new XmlWriterSettings();
                xmlSettings.OmitXmlDeclaration = true;
                xmlSettings.Indent = false;
                sw = new StringWriter();
                writer = XmlWriter.Create(sw, xmlSettings);
                // WriteStartDocument writes no declaration, because OmitXmlDeclaration is set.
                writer.WriteStartDocument();
                writer.WriteStartElement("ElledorMessage", "urn:example-vendor:message");
                writer.WriteElementString("MessageType", "ReceiveIncidentData");
                writer.WriteElementString("MessageDateTime", DateTime.UtcNow.ToString());
                writer.WriteStartElement("MessageOrigin");
                org.WriteXml(writer);
                writer.WriteEndElement();
                writer.WriteStartElement("Message");
                writer.WriteElementString("DeviceRowID", deviceRowID);
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndDocument();
            } catch (Exception ex) {
                throw new Exception("The message could not be created.", ex);
            } finally {
                if (writer != null) writer.Close();
                if (sw != null) sw.Close();
            }

            string request = sw.ToString();
            sw = null;
            try {
                // Transport errors are wrapped with a fixed message and the original as inner
                // exception.
                response = message.Receive(request);
            } catch (Exception ex) {
                throw new Exception("There was an error connecting to the external server.", ex);
            }

            XmlDocument responseDoc = new XmlDocument();
            responseDoc.XmlResolver = null;
            // A reply that is not well-formed XML makes LoadXml throw.
            responseDoc.LoadXml(response);
            MessageHandler mh = new MessageHandler();
            // The reply document is passed to MessageHandler.SendIncidentDataHandler. The Success
            // reply below is built only if that call returns without an exception.
            mh.SendIncidentDataHandler(responseDoc);

            responseDoc = MessageHandler.CreateElledorMessage(MessageHandler.MessageType.NotifyReceiveIncidentData, NamespaceManager);
            XmlNode statusNode = responseDoc.SelectSingleNode("//m:ElledorMessage/m:MessageStatus", NamespaceManager);
            statusNode.InnerText = "Success";
            return MessageHandler.WriteXml(responseDoc);
        }

        //reads the date of the last external data receive, MinValue if it is not known
        private DateTime GetExternalDataDate(int orgTraxId) {
            // MinValue marked as UTC serves as the unknown result. NotifyGetExternalReferenceData
            // then leaves the date out of its request.
            DateTime ret = DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc);
            ConnectionFactory cf = null;
            DbConnection conn = null;
            DbTransaction trans = null;
            try {
                cf = new ConnectionFactory("Incident");
                conn = cf.Open();
                trans = conn.BeginTransaction();
                AppSettingTable ast = new AppSettingTable();
                ast.FillByUniqueID("Elledor.App.MobileCE", "ExternalDataDate", orgTraxId);
                if (ast.DataTable.Rows.Count > 0) {
                    // Parses with the current culture. A value without an offset is read as UTC
                    // and the result is UTC. Example: a stored value ending in Z comes back as the
                    // same instant with Kind Utc.
                    ret = DateTime.Parse(ast[0].Value, CultureInfo.CurrentCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                }
            } catch (Exception ex) {
                // Any failure, whether in connecting or in parsing, is written only to debug
                // output, and the unknown result is returned.
                Debug.WriteLine(string.Format("{0}: Unable to determine a value for ExternalDataDate - {1}", DateTime.Now, ex));
            } finally {
                if (trans != null) {
                    trans.Dispose();
                    trans = null;
                }
                if (conn != null) {
                    cf.ReturnConnection(conn);
                    conn = null;
                }
                cf = null;
            }
            return ret;
        }

        //requests the external reference data from the external server and stores it
        public string NotifyGetExternalReferenceData(XmlDocument elledorMsg) {
            OrganizationInfo org = MessageHandler.GetOrgForCommand(elledorMsg, NamespaceManager);
            if (org == null) {
                return MessageHandler.CreateElledorErrorMessage(MessageHandler.MessageType.NotifyMessageError, "No organization has been set or the organization information is incomplete.", NamespaceManager);
            }

            // Read before the request is built. The server check happens only after the request
            // text exists.
            DateTime dataDate = GetExternalDataDate(org.TraxId);
            StringWriter sw = null;
            XmlWriter writer = null;
            try {
                XmlWriterSettings xmlSettings = new XmlWriterSettings();
                xmlSettings.OmitXmlDeclaration = true;
                xmlSettings.Indent = false;
                sw = new StringWriter();
                writer = XmlWriter.Create(sw, xmlSettings);
                writer.WriteStartElement("ElledorMessage", "urn:example-vendor:message");
                writer.WriteElementString("MessageType", "ReceiveExternalReferenceData");
                writer.WriteElementString("MessageDateTime", DateTime.UtcNow.ToString());
                writer.WriteStartElement("MessageOrigin");
                org.WriteXml(writer);
                writer.WriteElementString("DeviceUID", MessageHandler.GetPhysicalAddress());
                writer.WriteEndElement();
                // Strictly between MinValue and MaxValue. The unknown result compares equal to
                // MinValue, because DateTime comparison ignores Kind, so a first request has no
                // Message element at all.
                if (DateTime.MinValue < dataDate && dataDate < DateTime.MaxValue) {
                    writer.WriteStartElement("Message");
                    writer.WriteStartElement("ElementDataDate");
                    // WriteValue writes the date in XML dateTime form.
                    writer.WriteValue(dataDate);
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            } catch (Exception ex) {
                throw new Exception("The message could not be created.", ex);
            } finally {
                if (writer != null) writer.Close();
                if (sw != null) sw.Close();
            }

            string request = sw.ToString();
            sw = null;
            string response = null;
            // The server is checked after the request is built. A missing server still returns an
            // error reply before any call is made.
            string server = MessageHandler.GetServerForCommand(elledorMsg, NamespaceManager);
            if (string.IsNullOrEmpty(server)) {
                return MessageHandler.CreateElledorErrorMessage(MessageHandler.MessageType.NotifyMessageError, "No external server has been specified.", NamespaceManager);
            }

            try {
                Elledor.Message.ElledorMessage message = new Elledor.Message.ElledorMessage();
                message.Timeout = MessageHandler.GetElledorMessageTimeout();
                message.URL = server;
                response = message.Receive(request);
            } catch (Exception ex) {
                throw new Exception("There was an error connecting to the external server.", ex);
            }

            XmlDocument responseDoc = new XmlDocument();
            responseDoc.XmlResolver = null;
            responseDoc.LoadXml(response);
            XmlNode node = responseDoc.SelectSingleNode("//m:ElledorMessage/m:MessageType/text()", NamespaceManager);
            string messageType = node == null ? null : node.Value;
            node = responseDoc.SelectSingleNode("//m:ElledorMessage/m:MessageStatus/text()", NamespaceManager);
            string messageStatus = node == null ? null : node.Value;
            // Type and status are compared case-insensitively. Only this exact pair leads to
            // storing data.
            if (string.Equals(messageType, "ReceiveExternalReferenceData", StringComparison.InvariantCultureIgnoreCase)
                && string.Equals(messageStatus, "ReceiveExternalReferenceData Success", StringComparison.InvariantCultureIgnoreCase)) {
                responseDoc = null;
                string schema = string.Empty;
                // The schema is read from a resource of the data-access assembly.
                // ReferenceDataHandler receives it together with the raw reply string, not the
                // parsed document.
                using (Stream stream = typeof(Elledor.DataAccess.Common.Table).Assembly.GetManifestResourceStream("Elledor.DataAccess.xml.externalreferencedata.xsd")) {
                    using (StreamReader reader = new StreamReader(stream)) {
                        schema = reader.ReadToEnd();
                    }
                }
                try {
                    ReferenceDataHandler referenceHandler = new ReferenceDataHandler(org.IdentityCode, org.TypeCode, org.StateTerritoryCode);
                    referenceHandler.UpdateExternalReferenceData(response, schema);
                } catch (Exception ex) {
                    throw new Exception("The external reference data was not committed.", ex);
                }
            } else if ((!string.IsNullOrEmpty(messageType) && messageType.IndexOf("error", StringComparison.InvariantCultureIgnoreCase) > -1)
                || (string.Equals(messageType, "ReceiveExternalReferenceData", StringComparison.InvariantCultureIgnoreCase)
                    && !string.Equals(messageStatus, "ReceiveExternalReferenceData ClientDataCurrent", StringComparison.InvariantCultureIgnoreCase)
                    && !string.Equals(messageStatus, "ReceiveExternalReferenceData Not Found", StringComparison.InvariantCultureIgnoreCase))) {
                // Reached when the type contains "error" anywhere, or when the type is
                // ReceiveExternalReferenceData but the status is none of Success,
                // ClientDataCurrent and Not Found. Example: the status ClientDataCurrent falls
                // through to the Success reply without storing anything.
                return MessageHandler.CreateElledorErrorMessage(MessageHandler.MessageType.NotifyMessageError, "The external server returned an unexpected result.", NamespaceManager);
            }

            // Also reached when the type is neither an error nor ReceiveExternalReferenceData. In
            // that case the reply is ignored and Success is reported.
            responseDoc = MessageHandler.CreateElledorMessage(MessageHandler.MessageType.NotifyGetExternalReferenceData, NamespaceManager);
            XmlNode statusNode = responseDoc.SelectSingleNode("//m:ElledorMessage/m:MessageStatus", NamespaceManager);
            statusNode.InnerText = "Success";
            return MessageHandler.WriteXml(responseDoc);
        }

        //this function invokes the passed through xsl file, to transform the call to partner specific configuration message
        public XmlDocument ReceiveXslTransform(XmlDocument elledorMsg, string xslPath) {
            // The resource name is resolved in the executing assembly by ProcessXslTransform.
            return ProcessXslTransform(elledorMsg, xslPath);
        }

        /// <summary>
        /// Saves the input as text, reads it back through an XmlReader, runs the embedded XSLT
        /// named by file, and parses the output into a new document. XslCompiledTransform(true)
        /// enables debugging. XsltSettings(false, true) turns off the document() function and turns
        /// on embedded script blocks, and the stylesheet is loaded with a null resolver.
        /// </summary>
        public XmlDocument ProcessXslTransform(XmlDocument inDoc, string file) {
            //protect against lengthy document
            StringWriter sw = new StringWriter();
            // The input is serialized and read back, so the transform always works on a fresh
            // reader over the text, never on the live document.
            inDoc.Save(sw);
            sw.Flush();
            sw.Close();
            StringReader sr = new StringReader(sw.ToString());
            StringWriter writer = new StringWriter();
            XmlReader xmlReader = XmlReader.Create(sr);
            XmlWriter xmlWriter = XmlWriter.Create(writer);
            XmlReader xslReader;
            // A wrong resource name gives a null stream, and XmlReader.Create then throws.
            using (Stream xslStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(file)) {
                xslReader = XmlReader.Create(xslStream);
                XslCompiledTransform xslTransform = new XslCompiledTransform(true);
                // Loading compiles the stylesheet on every call, since nothing is cached between
                // calls.
                xslTransform.Load(xslReader, new XsltSettings(false, true), null);
                xslTransform.Transform(xmlReader, xmlWriter);
            }
            xslReader.Close();

            //close xml reader object
            xmlReader.Close();
            xmlReader = null;
            xmlWriter.Flush();
            xmlWriter.Close();
            writer.Flush();
            writer.Close();
            XmlDocument doc = new XmlDocument();
            // The transform output must be one well-formed document. Text output or several
            // top-level elements fail here.
            doc.LoadXml(writer.ToString());
            return doc;
        }

        // sometimes a small incoming xml document has more than one incident, fix ELLEDOR doc to send SendCreateIncidentMessages.
        public XmlDocument ReceiveCreateElledorDocument_TraxUpdate(DataSet set, int traxID, IDictionary<string, IDictionary<int, int>> keyDict) {
            // Serializes the data set, runs the TraxUpdate XSLT with traxID as parameter, and then
            // rewrites the source keys in the result through keyDict.
            XmlDocument xinDoc = new XmlDocument();
            StringWriter writer = new StringWriter();
            XmlWriter xmlWriter = XmlWriter.Create(writer);
            set.WriteXml(xmlWriter);
            xmlWriter.Flush();
            xmlWriter.Close();
            writer.Flush();
            writer.Close();
            StringReader sr = new StringReader(writer.ToString());
            StringWriter sw = new StringWriter();

            XsltArgumentList args = new XsltArgumentList();
            // Passed in no namespace, so the stylesheet must declare a top-level parameter named
            // traxID.
            args.AddParam("traxID", "", (object)traxID);

            XmlReader xmlReader = XmlReader.Create(sr);
            XmlWriter xmlWriter1 = XmlWriter.Create(sw);
            XmlReader xslReader;
            using (Stream xslStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Elledor.Web.CommandServer.xml.ElledorDocument_TraxUpdate.xsl")) {
                xslReader = XmlReader.Create(xslStream);
                XslCompiledTransform xslTransform = new XslCompiledTransform();
                xslTransform.Load(xslReader);
                xslTransform.Transform(xmlReader, args, xmlWriter1);
            }
            xslReader.Close();
            xmlReader.Close();
            xmlWriter1.Flush();
            xmlWriter1.Close();
            sw.Flush();
            sw.Close();
            xinDoc.LoadXml(sw.ToString());
            // Each path is rewritten through the keyDict table named next to it. Person,
            // organization and incident keys each have their own table.
            ReplaceNodeSourceKey("//d:ElledorPatient/d:Person/d:SourceKey", "TraxPerson", xinDoc, keyDict);
            ReplaceNodeSourceKey("//d:ElledorPatient/d:Person/d:Organization/d:SourceKey", "TraxOrganization", xinDoc, keyDict);
            ReplaceNodeSourceKey("//d:ElledorPatient/d:Incident/d:SourceKey", "Incident", xinDoc, keyDict);
            ReplaceNodeSourceKey("//d:ElledorPatient/d:Incident/d:ExternalIncident/d:SourceKey", "Incident", xinDoc, keyDict);
            ReplaceNodeSourceKey("//d:ElledorPatient/d:Incident/d:Organization/d:SourceKey", "TraxOrganization", xinDoc, keyDict);
            return xinDoc;
        }


        /// <summary>
        /// Builds one ElledorPatient document for a history group. The data set is serialized and
        /// run through the History XSLT, with the history and medical IDs as parameters, and then
        /// every source key path is rewritten through keyDict.
        /// </summary>
        public XmlDocument ReceiveCreateElledorDocument_History(DataSet set, int incidentHistoryID, int incidentMedicalID, IDictionary<string, IDictionary<int, int>> keyDict) {

                XmlDocument xinDoc = new XmlDocument();
                StringWriter writer = new StringWriter();
                XmlWriter xmlWriter = XmlWriter.Create(writer);
                set.WriteXml(xmlWriter);
                xmlWriter.Flush();
                xmlWriter.Close();
                writer.Flush();
                writer.Close();
                StringReader sr = new StringReader(writer.ToString());
                StringWriter sw = new StringWriter();

                XsltArgumentList args = new XsltArgumentList();
                // int.MinValue marks "no row" in HistoryKey, and the stylesheet receives 0
                // instead. Example: a group that has only a medical record passes
                // incidentHistoryID 0 together with its medical ID.
                args.AddParam("incidentHistoryID", "", (object)((incidentHistoryID == int.MinValue) ? 0 : incidentHistoryID));
                args.AddParam("incidentMedicalID", "", (object)((incidentMedicalID == int.MinValue) ? 0 : incidentMedicalID));

                XmlReader xmlReader = XmlReader.Create(sr);
                XmlWriter xmlWriter1 = XmlWriter.Create(sw);
                XmlReader xslReader;
                using (Stream xslStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Elledor.Web.CommandServer.xml.ElledorDocument_History.xsl")) {
                    xslReader = XmlReader.Create(xslStream);
                    XslCompiledTransform xslTransform = new XslCompiledTransform();
                    xslTransform.Load(xslReader);
                    xslTransform.Transform(xmlReader, args, xmlWriter1);
                }
                xslReader.Close();
                xmlReader.Close();
                xmlWriter1.Flush();
                xmlWriter1.Close();
                sw.Flush();
                sw.Close();
                xinDoc.LoadXml(sw.ToString());
                // Each rewrite touches only the first node matching its path. An unmapped key
                // becomes int.MinValue text, as ReplaceNodeSourceKey shows.
                ReplaceNodeSourceKey("//d:ElledorPatient/d:Person/d:SourceKey", "TraxPerson", xinDoc, keyDict);
                ReplaceNodeSourceKey("//d:ElledorPatient/d:Person/d:Organization/d:SourceKey", "TraxOrganization", xinDoc, keyDict);
                ReplaceNodeSourceKey("//d:ElledorPatient/d:Incident/d:SourceKey", "Incident", xinDoc, keyDict);
                ReplaceNodeSourceKey("//d:ElledorPatient/d:Incident/d:ExternalIncident/d:SourceKey", "Incident", xinDoc, keyDict);
                ReplaceNodeSourceKey("//d:ElledorPatient/d:Incident/d:Organization/d:SourceKey", "TraxOrganization", xinDoc, keyDict);
                ReplaceNodeSourceKey("//d:ElledorPatient/d:IncidentAssignment/d:SourceKey", "TraxAssignment", xinDoc, keyDict);
                ReplaceNodeSourceKey("//d:ElledorPatient/d:IncidentAssignment/d:Incident/d:SourceKey", "Incident", xinDoc, keyDict);
                ReplaceNodeSourceKey("//d:ElledorPatient/d:IncidentAssignment/d:Device/d:SourceKey", "IncidentDevice", xinDoc, keyDict);
                ReplaceNodeSourceKey("//d:ElledorPatient/d:IncidentHistory/d:SourceKey", "IncidentTraxHistory", xinDoc, keyDict);
                ReplaceNodeSourceKey("//d:ElledorPatient/d:IncidentHistory/d:FromAssignment/d:SourceKey", "TraxAssignment", xinDoc, keyDict);
                ReplaceNodeSourceKey("//d:ElledorPatient/d:IncidentHistory/d:ToAssignment/d:SourceKey", "TraxAssignment", xinDoc, keyDict);
                ReplaceNodeSourceKey("//d:ElledorPatient/d:IncidentHistory/d:Location/d:SourceKey", "Location", xinDoc, keyDict);
                ReplaceNodeSourceKey("//d:ElledorPatient/d:IncidentHistory/d:AssignedLocation/d:SourceKey", "Location", xinDoc, keyDict);
                // This path starts at ElledorDocument while all others start at ElledorPatient; it
                // only changes documents that have that root.
                ReplaceNodeSourceKey("//d:ElledorDocument/d:Incident/d:IncidentHistory/d:Device/d:SourceKey", "IncidentDevice", xinDoc, keyDict);
                ReplaceNodeSourceKey("//d:ElledorPatient/d:IncidentMedicalHistory/d:SourceKey", "IncidentTraxMedicalHistory", xinDoc, keyDict);
                ReplaceNodeSourceKey("//d:ElledorPatient/d:IncidentMedicalHistory/d:TransportEquipment/d:SourceKey", "TraxEquipment", xinDoc, keyDict);
                ReplaceNodeSourceKey("//d:ElledorPatient/d:IncidentMedicalHistory/d:TransportEquipment/d:Organization/d:SourceKey", "TraxOrganization", xinDoc, keyDict);
                // The ParentOrgTraxID element itself holds the key here, not a SourceKey child.
                ReplaceNodeSourceKey("//d:ElledorPatient/d:IncidentMedicalHistory/d:TransportEquipment/d:Organization/d:ParentOrgTraxID", "TraxOrganization", xinDoc, keyDict);

                return xinDoc;
        }

        /// <summary>
        /// Fits an outgoing ElledorPatient document to one partner. Keys and texts are looked up in
        /// ElementData through the caller's Integration transaction and turned into SourceKey,
        /// SourceValue, Key and Value children. An unknown gender is filled from the stored PII,
        /// and the birth date is normalized. A TransportETADateTime is computed, or the latest
        /// triage entry is appended when the document has no medical history. The document is
        /// changed in place and returned.
        /// </summary>
        public XmlDocument ReceivePartnerKeysValues(XmlDocument doc, int partnerInterfaceID, DbTransaction trans) {
            //est partner org.
            XmlNode node = doc.SelectSingleNode("//d:ElledorPatient/d:Person/d:Organization", NamespaceManager);
            // A node that is null or has no SourceKey is skipped. A match is applied only when
            // exactly one ElementData row is found.
            ReplaceNodeBySourceKey(node, "TraxOrganization", partnerInterfaceID, false, trans);

            //est. gender and gender code
            XmlNode genderCode = doc.SelectSingleNode("//d:ElledorPatient/d:Person/d:PII/d:GenderCode", NamespaceManager);
            // A "U" gender code is replaced only when the stored PII of the person holds a known
            // gender. The Gender text is changed too, so the lookup below uses the new value.
            if (genderCode != null && genderCode.InnerText == "U") {
                XmlNode personSourceKeyNode = doc.SelectSingleNode("//d:ElledorPatient/d:Person/d:SourceKey", NamespaceManager);
                if (personSourceKeyNode != null) {
                    // The person SourceKey must be numeric, or Convert.ToInt32 throws.
                    int personSourceKey = Convert.ToInt32(personSourceKeyNode.InnerText);
                    TraxPIITable tpttmp = new TraxPIITable();
                    tpttmp.FillByPk(personSourceKey);
                    if (tpttmp.Rows.Count == 1) {
                        TraxPII tpii = tpttmp[0];
                        PiiObject poii = tpii.ReadPiiObject();
                        if (poii != null && poii.PiiObjectType == PiiType.Person) {
                            IPersonPii ppii = (IPersonPii)poii;
                            if (ppii.GenderCode != GenderCode.Unknown) {
                                genderCode.InnerText = PiiHelper.FormatGenderCode(ppii.GenderCode);
                                XmlNode gender = doc.SelectSingleNode("//d:ElledorPatient/d:Person/d:PII/d:Gender", NamespaceManager);
                                if (gender != null) gender.InnerText = ppii.Gender;
                            }
                        }
                    }
                }
            }

            //gender
            XmlNode genderNode = doc.SelectSingleNode("//d:ElledorPatient/d:Person/d:PII/d:Gender", NamespaceManager);
            // The gender text is the lookup value. clearInnerText true first empties the node, so
            // the text "Male", for example, is replaced by the four key and value children.
            ReplaceNodeByInnerText(genderNode, "ReferenceGender", partnerInterfaceID, true, trans);


            //Parse birthdate to yyyy-MM-dd
            XmlNode bd = doc.SelectSingleNode("//d:ElledorPatient/d:Person/d:PII/d:BirthDate", NamespaceManager);
            if (bd != null) {
                string birthDate = bd.InnerText;
                // Empty birth dates are kept as they are.
                if (birthDate != null && birthDate != string.Empty) {
                    try {
                        // yyyyMMdd is tried first. Example: 19800412 becomes 1980-04-12.
                        DateTime dt = DateTime.ParseExact(bd.InnerText, "yyyyMMdd", CultureInfo.CurrentCulture);
                        bd.InnerText = dt.ToString("yyyy-MM-dd");
                    } catch (FormatException) {
                        try {
                            // In this pattern the slash stands for the current culture's date
                            // separator. A value that matches neither pattern throws out of the
                            // method and stops the message.
                            DateTime dt = DateTime.ParseExact(bd.InnerText, "MM/dd/yyyy", CultureInfo.CurrentCulture);
                            bd.InnerText = dt.ToString("yyyy-MM-dd");
                        } catch (FormatException fe) {
                            throw fe;
                        }
                    }
                }
            }

            //est. incident and organization - transform for external incident sourceKey
            XmlNode incidentNode = doc.SelectSingleNode("//d:ElledorPatient/d:Incident", NamespaceManager);
            if (incidentNode != null) {
                XmlNode externalIncidentNode = incidentNode.SelectSingleNode("d:ExternalIncident", NamespaceManager);
                // ExternalIncident is matched by its own SourceKey against Incident rows, and the
                // Organization below against TraxOrganization rows.
                ReplaceNodeBySourceKey(externalIncidentNode, "Incident", partnerInterfaceID, false, trans);
                XmlNode orgNode = incidentNode.SelectSingleNode("d:Organization", NamespaceManager);
                ReplaceNodeBySourceKey(orgNode, "TraxOrganization", partnerInterfaceID, false, trans);
            }

            //est. IncidentAssignment
            XmlNode iassignNode = doc.SelectSingleNode("//d:ElledorPatient/d:IncidentAssignment", NamespaceManager);
            if (iassignNode != null) {
                XmlNode inode = iassignNode.SelectSingleNode("d:Incident", NamespaceManager);
                // The Incident under IncidentAssignment is matched together with the assignment:
                // the view is filtered by both keys. The Incident node then gets the view's Parent
                // columns and the assignment node its plain columns, and both change only when
                // exactly one row matches.
                ReplaceNodeByParentAndChildSourceKeys(inode, "Incident", iassignNode, "TraxAssignment", partnerInterfaceID, false, trans);
                XmlNode orgNode = iassignNode.SelectSingleNode("d:Organization", NamespaceManager);
                ReplaceNodeBySourceKey(orgNode, "TraxOrganization", partnerInterfaceID, false, trans);
            }

            //est. IncidentLocation
            XmlNode ilocationNode = doc.SelectSingleNode("//d:ElledorPatient/d:IncidentLocation", NamespaceManager);
            if (ilocationNode != null) {
                XmlNode inode = ilocationNode.SelectSingleNode("d:Location", NamespaceManager);
                // Locations are matched by their SourceValue child. The SourceKey they already
                // carry is overwritten.
                ReplaceNodeBySourceValue(inode, "Location", partnerInterfaceID, false, trans);
                XmlNode anode = ilocationNode.SelectSingleNode("d:AssignedLocation", NamespaceManager);
                ReplaceNodeBySourceValue(anode, "Location", partnerInterfaceID, false, trans);
            }

            //est. IncidentHistory
            XmlNode ihistoryNode = doc.SelectSingleNode("//d:ElledorPatient/d:IncidentHistory", NamespaceManager);
            if (ihistoryNode != null) {
                XmlNode fnode = ihistoryNode.SelectSingleNode("d:FromAssignment", NamespaceManager);
                // Both assignment nodes are matched against the same TraxAssignment map.
                ReplaceNodeBySourceKey(fnode, "TraxAssignment", partnerInterfaceID, false, trans);
                XmlNode tnode = ihistoryNode.SelectSingleNode("d:ToAssignment", NamespaceManager);
                ReplaceNodeBySourceKey(tnode, "TraxAssignment", partnerInterfaceID, false, trans);
                XmlNode fvnode = ihistoryNode.SelectSingleNode("d:Location", NamespaceManager);
                ReplaceNodeBySourceValue(fvnode, "Location", partnerInterfaceID, false, trans);
                XmlNode tvnode = ihistoryNode.SelectSingleNode("d:AssignedLocation", NamespaceManager);
                ReplaceNodeBySourceValue(tvnode, "Location", partnerInterfaceID, false, trans);
            }

            //est. IncidentMedicalHistory
            XmlNode imhistoryNode = doc.SelectSingleNode("//d:ElledorPatient/d:IncidentMedicalHistory", NamespaceManager);
            if (imhistoryNode != null) {
                XmlNode trcnode = imhistoryNode.SelectSingleNode("d:TriageComplaint", NamespaceManager);
                // Triage complaint and priority are matched by their full text and then cleared,
                // so their text is replaced by the four mapped children.
                ReplaceNodeByInnerText(trcnode, "ReferenceTriageComplaint", partnerInterfaceID, true, trans);
                XmlNode trpnode = imhistoryNode.SelectSingleNode("d:TriagePriority", NamespaceManager);
                ReplaceNodeByInnerText(trpnode, "ReferenceTriagePriority", partnerInterfaceID, true, trans);

                //calc ETA
                XmlNode transEtaNode = imhistoryNode.SelectSingleNode("d:TransportETAMinutes", NamespaceManager);
                // The ETA element is added only when TransportETAMinutes exists.
                if (transEtaNode != null) {
                    XmlNode transActivityDateNode = imhistoryNode.SelectSingleNode("d:ActivityDate", NamespaceManager);
                    // ActivityDate must be present and parseable. Example: 10:15 plus 30 minutes
                    // gives 10:45.
                    DateTime etaDT = Convert.ToDateTime(transActivityDateNode.InnerText);
                    etaDT = etaDT.AddMinutes(Convert.ToDouble(transEtaNode.InnerText));
                    XmlNode etaDateTime = doc.CreateElement("TransportETADateTime", "urn:example-vendor:document");
                    imhistoryNode.InsertAfter(etaDateTime, transEtaNode);
                    // With Utc mode, a local value is converted to UTC before it is formatted.
                    etaDateTime.InnerText = XmlConvert.ToString(etaDT, XmlDateTimeSerializationMode.Utc);
                }

                XmlNode eqnode = imhistoryNode.SelectSingleNode("d:TransportEquipment/d:Organization", NamespaceManager);
                // The equipment organization is matched by its SourceKey.
                ReplaceNodeBySourceKey(eqnode, "TraxOrganization", partnerInterfaceID, false, trans);

            } else {
                //add pi occurance if it does not exist
                int personSourceKey = int.MinValue;
                // int.MinValue marks a missing key node.
                int incidentSourceKey = int.MinValue;

                XmlNode personSourceKeyNode = doc.SelectSingleNode("//d:ElledorPatient/d:Person/d:SourceKey", NamespaceManager);
                if (personSourceKeyNode != null) {
                    personSourceKey = Convert.ToInt32(personSourceKeyNode.InnerText);
                }
                XmlNode incidentSourceKeyNode = doc.SelectSingleNode("//d:ElledorPatient/d:Incident/d:SourceKey", NamespaceManager);
                if (incidentSourceKeyNode != null) {
                    incidentSourceKey = Convert.ToInt32(incidentSourceKeyNode.InnerText);
                }

                // A key that ReplaceNodeSourceKey wrote as int.MinValue text parses back to
                // int.MinValue, so an unmapped person or incident also skips this step.
                if (incidentSourceKey != int.MinValue && personSourceKey != int.MinValue) {
                    IncidentTraxMedicalHistoryTable theTable = new IncidentTraxMedicalHistoryTable();
                    // The lookup runs without a transaction. A null result leaves the document
                    // without any medical history.
                    IncidentTraxMedicalHistory theRow = theTable.GetMaxByIncidentIDAndTraxID(incidentSourceKey, personSourceKey);
                    if (theRow != null) {
                        //insert triage record
                        XmlElement emhNode = doc.CreateElement("IncidentMedicalHistory", "urn:example-vendor:document");
                        // The new entry is appended as the last child of ElledorPatient.
                        XmlNode patNode = doc.SelectSingleNode("//d:ElledorPatient", NamespaceManager);
                        patNode.AppendChild(emhNode);
                        XmlElement sourceNode = doc.CreateElement("SourceType", "urn:example-vendor:document");
                        sourceNode.InnerText = "IncidentTraxMedicalHistory";
                        emhNode.AppendChild(sourceNode);
                        XmlElement sourceKeyNode = doc.CreateElement("SourceKey", "urn:example-vendor:document");
                        sourceKeyNode.InnerText = theRow.IncidentTraxMedicalHistoryID.ToString();
                        emhNode.AppendChild(sourceKeyNode);
                        XmlElement typeNode = doc.CreateElement("TypeCode", "urn:example-vendor:document");
                        typeNode.InnerText = "TRIAGE";
                        emhNode.AppendChild(typeNode);
                        XmlElement activityDateNode = doc.CreateElement("ActivityDate", "urn:example-vendor:document");
                        // The stored activity date is converted to UTC in XML form, like the other
                        // dates in the document.
                        activityDateNode.InnerText = XmlConvert.ToString(theRow.ActivityDate.ToUniversalTime(), XmlDateTimeSerializationMode.Utc);
                        emhNode.AppendChild(activityDateNode);
                        XmlElement triCodeNode = doc.CreateElement("TriagePriorityCode", "urn:example-vendor:document");
                        triCodeNode.InnerText = theRow.TriagePriorityCode;
                        emhNode.AppendChild(triCodeNode);
                        XmlElement triDescNode = doc.CreateElement("TriagePriority", "urn:example-vendor:document");
                        triDescNode.InnerText = theRow.TriagePriority;
                        emhNode.AppendChild(triDescNode);

                        // The element just created is selected again and mapped like every other
                        // triage priority.
                        XmlNode trpnode = emhNode.SelectSingleNode("d:TriagePriority", NamespaceManager);
                        ReplaceNodeByInnerText(trpnode, "ReferenceTriagePriority", partnerInterfaceID, true, trans);
                    }
                }
            }
            return doc;
        }

        /// <summary>
        /// Replaces the text of the first node matching xPath with the key mapped in
        /// keyDict[tableName]. Missing or empty nodes are left alone, and non-numeric text throws.
        /// Example: "12" with keyDict["Incident"][12] = 40 becomes "40". With no entry, or no such
        /// table, it becomes "-2147483648".
        /// </summary>
        private void ReplaceNodeSourceKey(string xPath, string tableName, XmlDocument doc, IDictionary<string, IDictionary<int, int>> keyDict) {
            XmlNode nodeToChange = doc.SelectSingleNode(xPath, NamespaceManager);
            // Only the first match is rewritten. Further nodes on the same path keep their local
            // keys.
            if (nodeToChange != null && nodeToChange.InnerText != string.Empty) {
                int nodeValue = int.MinValue;
                int localKey = Convert.ToInt32(nodeToChange.InnerText);
                // A table missing from the dictionary gives the same int.MinValue result as a
                // missing key.
                if (keyDict.ContainsKey(tableName)) {
                    IDictionary<int, int> tableKeys = keyDict[tableName];
                    if (tableKeys.ContainsKey(localKey)) {
                        nodeValue = tableKeys[localKey];
                    }
                }
                // Written even when no mapping exists, so an unmapped local key never reaches the
                // partner.
                nodeToChange.InnerText = nodeValue.ToString();
            }
        }

        /// <summary>
        /// Looks up ElementData with the node's whole text as source value for the named element
        /// and partner, then applies the shared single-row replacement.
        /// </summary>
        private void ReplaceNodeByInnerText(XmlNode node, string SourceElementName, int PartnerInterfaceID, bool clearInnerText, DbTransaction trans) {
            if (node != null) {
                ElementDataView edView = new ElementDataView();
                edView.Transaction = trans;
                // Because InnerText includes all descendant text, a node that already has child
                // elements is looked up by their joined text.
                edView.FillBySourceValue(SourceElementName, node.InnerText, PartnerInterfaceID);
                ReplaceNodeBySourceValue(node, SourceElementName, node.InnerText, clearInnerText, edView);
            }
        }

        /// <summary>
        /// Uses the node's SourceValue child as the lookup value. Nodes without that child are
        /// skipped.
        /// </summary>
        private void ReplaceNodeBySourceValue(XmlNode node, string SourceElementName, int PartnerInterfaceID, bool clearInnerText, DbTransaction trans) {
            if (node != null) {
                XmlNode svnode = node.SelectSingleNode("d:SourceValue", NamespaceManager);
                if (svnode != null) {
                    ElementDataView edView = new ElementDataView();
                    edView.Transaction = trans;
                    edView.FillBySourceValue(SourceElementName, svnode.InnerText, PartnerInterfaceID);
                    ReplaceNodeBySourceValue(node, SourceElementName, svnode.InnerText, clearInnerText, edView);
                }
            }
        }

        /// <summary>
        /// Shared writer for value lookups. Only when the view has exactly one row does it
        /// optionally clear the node and then create SourceKey, SourceValue, Key and Value in that
        /// order. They are filled from the row's SourceKey, SourceValue, TargetKey and TargetValue.
        /// Zero or several rows leave the node untouched.
        /// </summary>
        private void ReplaceNodeBySourceValue(XmlNode node, string SourceElementName, string SourceValue, bool clearInnerText, ElementDataView view) {

            XmlDocument doc = node.OwnerDocument;

            // Clearing happens only inside this check, so a failed lookup never erases the
            // original text.
            if (view.DataTable.Rows.Count == 1) {
                if (clearInnerText) {
                    // Setting InnerText to empty removes every child, which is why each element
                    // below may have to be recreated.
                    node.InnerText = string.Empty;
                }

                //locate the node in view and convert it to SourceKey
                XmlNode skNode = node.SelectSingleNode("d:SourceKey", NamespaceManager);
                if (skNode == null) {
                    skNode = doc.CreateElement("SourceKey", "urn:example-vendor:document");
                    // Prepended so that SourceKey is the first child. Each later element is
                    // inserted after the one before, which keeps the four in order.
                    node.PrependChild(skNode);
                }
                // The casts require string columns. A DBNull in the view throws.
                skNode.InnerText = (string)view.DataTable.Rows[0]["SourceKey"];

                //check for the sourcekey, and create it if it doesn't exist
                XmlNode svNode = node.SelectSingleNode("d:SourceValue", NamespaceManager);
                if (svNode == null) {
                    svNode = doc.CreateElement("SourceValue", "urn:example-vendor:document");
                    // Existing elements are reused wherever they stand. Only new elements are
                    // placed after their predecessor.
                    node.InsertAfter(svNode, skNode);
                }
                svNode.InnerText = (string)view.DataTable.Rows[0]["SourceValue"];

                //check for the key, and create it if it doesn't exist
                XmlNode kNode = node.SelectSingleNode("d:Key", NamespaceManager);
                if (kNode == null) {
                    kNode = doc.CreateElement("Key", "urn:example-vendor:document");
                    node.InsertAfter(kNode, svNode);
                }
                kNode.InnerText = (string)view.DataTable.Rows[0]["TargetKey"];

                //check for the value, and create it if it doesn't exist
                XmlNode vNode = node.SelectSingleNode("d:Value", NamespaceManager);
                if (vNode == null) {
                    vNode = doc.CreateElement("Value", "urn:example-vendor:document");
                    node.InsertAfter(vNode, kNode);
                }
                vNode.InnerText = (string)view.DataTable.Rows[0]["TargetValue"];

            }
        }

        /// <summary>
        /// Looks up ElementData by the node's SourceKey child. Nodes without that child are
        /// skipped.
        /// </summary>
        private void ReplaceNodeBySourceKey(XmlNode node, string SourceElementName, int PartnerInterfaceID, bool clearInnerText, DbTransaction trans) {
            if (node != null) {
                XmlNode snode = node.SelectSingleNode("d:SourceKey", NamespaceManager);
                if (snode != null) {
                    ElementDataView edView = new ElementDataView();
                    edView.Transaction = trans;
                    edView.FillBySourceKey(SourceElementName, snode.InnerText, PartnerInterfaceID);
                    ReplaceNodeBySourceKey(node, SourceElementName, snode.InnerText, clearInnerText, edView);
                }
            }
        }

        /// <summary>
        /// Both nodes need a SourceKey child. A single view row filtered by both keys fills the
        /// parent node and the child node from its different columns.
        /// </summary>
        private void ReplaceNodeByParentAndChildSourceKeys(XmlNode parentNode, string ParentSourceElementName, XmlNode node, string SourceElementName, int PartnerInterfaceID, bool clearInnerText, DbTransaction trans) {
            if (parentNode != null && node != null) {
                XmlNode psnode = parentNode.SelectSingleNode("d:SourceKey", NamespaceManager);
                XmlNode snode = node.SelectSingleNode("d:SourceKey", NamespaceManager);
                if (psnode != null && snode != null) {
                    ElementDataView edView = new ElementDataView();
                    edView.Transaction = trans;
                    // The parent-side columns describe the parentNode argument, which in
                    // ReceivePartnerKeysValues is the Incident under the assignment.
                    edView.FillByParentChildSourceKeys(ParentSourceElementName, psnode.InnerText, SourceElementName, snode.InnerText, PartnerInterfaceID);
                    ReplaceParentNodeBySourceKey(parentNode, ParentSourceElementName, psnode.InnerText, clearInnerText, edView);
                    ReplaceNodeBySourceKey(node, SourceElementName, snode.InnerText, clearInnerText, edView);
                }
            }
        }

        /// <summary>
        /// Same rules as the value variant: it acts only on exactly one row and fills from
        /// SourceKey, SourceValue, TargetKey and TargetValue.
        /// </summary>
        private void ReplaceNodeBySourceKey(XmlNode node, string SourceElementName, string SourceKey, bool clearInnerText, ElementDataView view) {

            XmlDocument doc = node.OwnerDocument;

            if (view.DataTable.Rows.Count == 1) {
                if (clearInnerText) {
                    node.InnerText = string.Empty;
                }

                //locate the node in view and convert it to SourceKey
                XmlNode skNode = node.SelectSingleNode("d:SourceKey", NamespaceManager);
                if (skNode == null) {
                    skNode = doc.CreateElement("SourceKey", "urn:example-vendor:document");
                    node.PrependChild(skNode);
                }
                skNode.InnerText = (string)view.DataTable.Rows[0]["SourceKey"];

                //check for the sourcekey, and create it if it doesn't exist
                XmlNode svNode = node.SelectSingleNode("d:SourceValue", NamespaceManager);
                if (svNode == null) {
                    svNode = doc.CreateElement("SourceValue", "urn:example-vendor:document");
                    node.InsertAfter(svNode, skNode);
                }
                svNode.InnerText = (string)view.DataTable.Rows[0]["SourceValue"];

                //check for the key, and create it if it doesn't exist
                XmlNode kNode = node.SelectSingleNode("d:Key", NamespaceManager);
                if (kNode == null) {
                    kNode = doc.CreateElement("Key", "urn:example-vendor:document");
                    node.InsertAfter(kNode, svNode);
                }
                kNode.InnerText = (string)view.DataTable.Rows[0]["TargetKey"];

                //check for the value, and create it if it doesn't exist
                XmlNode vNode = node.SelectSingleNode("d:Value", NamespaceManager);
                if (vNode == null) {
                    vNode = doc.CreateElement("Value", "urn:example-vendor:document");
                    node.InsertAfter(vNode, kNode);
                }
                vNode.InnerText = (string)view.DataTable.Rows[0]["TargetValue"];

            }
        }

        /// <summary>
        /// Parent counterpart of the key writer. It fills the four children from the
        /// ParentSourceKey, ParentSourceValue, ParentTargetKey and ParentTargetValue columns of the
        /// single matching row.
        /// </summary>
        private void ReplaceParentNodeBySourceKey(XmlNode node, string SourceElementName, string SourceKey, bool clearInnerText, ElementDataView view) {

            XmlDocument doc = node.OwnerDocument;

            if (view.DataTable.Rows.Count == 1) {
                if (clearInnerText) {
                    node.InnerText = string.Empty;
                }

                //locate the node in view and convert it to SourceKey
                XmlNode skNode = node.SelectSingleNode("d:SourceKey", NamespaceManager);
                if (skNode == null) {
                    skNode = doc.CreateElement("SourceKey", "urn:example-vendor:document");
                    node.PrependChild(skNode);
                }
                // The columns are the Parent variants of the same four values.
                skNode.InnerText = (string)view.DataTable.Rows[0]["ParentSourceKey"];

                //check for the sourcekey, and create it if it doesn't exist
                XmlNode svNode = node.SelectSingleNode("d:SourceValue", NamespaceManager);
                if (svNode == null) {
                    svNode = doc.CreateElement("SourceValue", "urn:example-vendor:document");
                    node.InsertAfter(svNode, skNode);
                }
                svNode.InnerText = (string)view.DataTable.Rows[0]["ParentSourceValue"];

                //check for the key, and create it if it doesn't exist
                XmlNode kNode = node.SelectSingleNode("d:Key", NamespaceManager);
                if (kNode == null) {
                    kNode = doc.CreateElement("Key", "urn:example-vendor:document");
                    node.InsertAfter(kNode, svNode);
                }
                kNode.InnerText = (string)view.DataTable.Rows[0]["ParentTargetKey"];

                //check for the value, and create it if it doesn't exist
                XmlNode vNode = node.SelectSingleNode("d:Value", NamespaceManager);
                if (vNode == null) {
                    vNode = doc.CreateElement("Value", "urn:example-vendor:document");
                    node.InsertAfter(vNode, kNode);
                }
                vNode.InnerText = (string)view.DataTable.Rows[0]["ParentTargetValue"];

            }
        }

        /// <summary>
        /// Default form: match by target value and purge rows that are missing from the message.
        /// </summary>
        private void WriteConfigTable(XmlNode doc, string elementName, PartnerInterface pi, DbTransaction trans) {
            WriteConfigTable(doc, elementName, pi, false, true, trans);
        }

        /// <summary>
        /// Brings the ElementData rows of one element type in line with the reference message. The
        /// ElementMap names the XML element, its value child and its key child. Each element's
        /// stored row is found by target value, or by target key when lookupByKey is set; it is
        /// then updated, or a new row is added, and its TargetKey|TargetValue pair is recorded.
        /// With purgeRows, rows of this partner and map whose pair was not seen are deleted.
        /// </summary>
        private void WriteConfigTable(XmlNode doc, string elementName, PartnerInterface pi, bool lookupByKey, bool purgeRows, DbTransaction trans) {
            IDictionary<string, int> keys = new Dictionary<string, int>();

            ElementMapTable emt = new ElementMapTable();
            emt.Transaction = trans;
            emt.FillByInterfaceMapElementName(pi.InterfaceMapID, elementName);
            // Requires a map entry for elementName in the partner's interface map, or Rows[0]
            // throws.
            ElementMap em = emt.Rows[0];

            // The path starts with //, so the whole document is searched regardless of the node
            // passed in.
            XmlNodeList nodeList = doc.SelectNodes("//d:ElledorReference/d:" + em.TargetElementName, NamespaceManager);
            ElementDataTable edt = new ElementDataTable();
            edt.Transaction = trans;
            foreach (XmlNode node in nodeList) {
                // Cleared so that this element's lookup does not mix with rows left from the
                // previous element.
                edt.Clear();
                // The value child must exist, or InnerText throws.
                string tvattr = node.SelectSingleNode("d:" + em.TargetValueName, NamespaceManager).InnerText;
                if (!lookupByKey) {
                    edt.FillByTargetValue(pi.PartnerInterfaceID, em.ElementMapID, tvattr);
                } else {
                    string tkattr = node.SelectSingleNode("d:" + em.TargetKeyName, NamespaceManager).InnerText;
                    edt.FillByTargetKey(pi.PartnerInterfaceID, em.ElementMapID, tkattr);
                }
                // With no target match, a source value equal to the value cut to MaxValueLength is
                // tried next. A single hit there is logged as a warning and the element is
                // skipped, so no row is added or changed for it.
                if (edt.Rows.Count == 0) {
                    //check if the value exists from the von tx, if so no need to log an error, just log a warning.  Note:tx run first
                    edt.FillBySourceValue(pi.PartnerInterfaceID, em.ElementMapID, CheckElementValue(em.MaxValueLength, tvattr));
                    //if there is a row here with the value, log a warning and skip it
                    if (edt.DataTable.Rows.Count == 1) {
                        // The warning goes to the Application event log under the CommandServer
                        // source.
                        string msg = string.Format("ElementData Table has sourceValue row for Partner {0}, MapId {1}, and Value {2}",
                            pi.PartnerInterfaceID, em.ElementMapID, CheckElementValue(em.MaxValueLength, tvattr));
                        EventLog el = new EventLog();
                        el.Log = "Application";
                        el.Source = "CommandServer";
                        el.WriteEntry(msg, EventLogEntryType.Warning);
                        el.Close();
                        continue;
                    }
                }
                // Two or more matches throw InvalidDataException, and the caller's transaction
                // rolls back.
                if (edt.DataTable.Rows.Count > 1)
                    throw new System.IO.InvalidDataException(string.Format("ElementData Table has duplicate rows for Partner {0}, MapId {1}, and Value {2}", pi.PartnerInterfaceID, em.ElementMapID, tvattr));
                ElementData ed = null;
                if (edt.DataTable.Rows.Count == 1) {
                    ed = edt.Rows[0];
                    // TargetKey is always refreshed from the message. When matching by value, a
                    // changed key therefore updates the existing row instead of adding one.
                    ed.TargetKey = node.SelectSingleNode("d:" + em.TargetKeyName, NamespaceManager).InnerText;
                    XmlNode codeNode = node.SelectSingleNode("d:Code", NamespaceManager);
                    if (codeNode != null) ed.SourceCode = codeNode.InnerText;
                    XmlNode typeNode = node.SelectSingleNode("d:Type", NamespaceManager);
                    if (typeNode != null) ed.SourceType = typeNode.InnerText;
                    XmlNode soNode = node.SelectSingleNode("d:SortOrder", NamespaceManager);
                    // SortOrder changes only when a non-empty value is present. A non-numeric
                    // value throws.
                    if (soNode != null && !string.IsNullOrEmpty(soNode.InnerText)) ed.SortOrder = Convert.ToInt32(soNode.InnerText);
                    // SourceValue is the value cut to MaxValueLength. Example: "Community
                    // Hospital" with a limit of 9 becomes "Community". int.MinValue means no
                    // limit.
                    ed.SourceValue = CheckElementValue(em.MaxValueLength, tvattr);
                    ed.TargetValue = tvattr;
                } else {
                    // A new row takes the partner and map IDs, and the same Code, Type and
                    // SortOrder handling as an update.
                    ed = edt.AddNewRow();
                    ed.ElementMapID = em.ElementMapID;
                    ed.TargetKey = node.SelectSingleNode("d:" + em.TargetKeyName, NamespaceManager).InnerText;
                    ed.SourceValue = CheckElementValue(em.MaxValueLength, tvattr);
                    ed.TargetValue = tvattr;
                    XmlNode codeNode = node.SelectSingleNode("d:Code", NamespaceManager);
                    if (codeNode != null) ed.SourceCode = codeNode.InnerText;
                    XmlNode typeNode = node.SelectSingleNode("d:Type", NamespaceManager);
                    if (typeNode != null) ed.SourceType = typeNode.InnerText;
                    XmlNode soNode = node.SelectSingleNode("d:SortOrder", NamespaceManager);
                    if (soNode != null && !string.IsNullOrEmpty(soNode.InnerText)) ed.SortOrder = Convert.ToInt32(soNode.InnerText);
                    ed.PartnerInterfaceID = pi.PartnerInterfaceID;
                }
                // Saved per element, and the row's ElementDataID is recorded right after the save.
                edt.Update();
                // A pair seen twice keeps its first ID. Purging compares pairs only, so both
                // occurrences survive.
                string uniqueKey = ed.TargetKey + "|" + ed.TargetValue;
                if (!keys.Keys.Contains(uniqueKey)) keys[uniqueKey] = ed.ElementDataID;
            }
            // Purging reloads every row of this partner and map. Example: stored pairs 1|A and 2|B
            // with a message holding only 1|A leave 1|A and delete 2|B.
            if (purgeRows) {
                edt.Clear();
                edt.FillByPartnerElementMap(pi.PartnerInterfaceID, em.ElementMapID);
                foreach (ElementData row in edt.Rows) {
                    ElementData ed = row;
                    if (!keys.ContainsKey(ed.TargetKey + "|" + ed.TargetValue)) {
                        // Rows are only marked deleted here. The deletes reach the database at the
                        // Update after the loop.
                        ed.DataRow.Delete();
                    }
                }
                edt.Update();
            }
        }

        /// <summary>
        /// Determines if the current message is allowed for the given operation.
        /// </summary>
        /// <param name="elledorMsg">The message that contains the message origin information.</param>
        /// <returns></returns>
        internal bool AllowOperation(XmlDocument elledorMsg, int operation)
        {
            // False unless exactly one matching, non-obsolete organization shares a privilege bit
            // with the operation.
            bool ret = false;
            XmlNode orgNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:MessageOrigin/m:Organization", this.NamespaceManager);
            if (orgNode == null) throw new Exception("Invalid ElledorMessage for ReceiveMessageDestination message type!  Organization Node Not Found!");
            string identityCode = orgNode.SelectSingleNode("m:IdentityCode", this.NamespaceManager).InnerText;
            string stateTerritoryCode = orgNode.SelectSingleNode("m:StateTerritoryCode", this.NamespaceManager).InnerText;
            string type = orgNode.SelectSingleNode("m:TypeCode", this.NamespaceManager).InnerText;

            OrganizationTable org = new OrganizationTable();
            // The lookup runs without a transaction and needs all three origin codes, each of
            // which throws when missing.
            org.FillByUniqueID(identityCode, stateTerritoryCode, type);
            if (org.DataTable.Rows.Count == 1)
            {
                Organization theOrg = org[0];
                // Privilege is a bit mask. Example: Privilege 6 with operation 4 gives 4, allowed.
                // With operation 1 it gives 0, denied.
                bool allowed = Convert.ToBoolean(theOrg.Privilege & operation);
                // An obsolete organization is denied whatever its privileges.
                if (!theOrg.IsObsolete && allowed)
                {
                    ret = true;
                }
            }

            return ret;
        }

        /// <summary>
        /// Cuts Value to at most len characters. Example: len 3 turns "ABCDE" into "ABC" and leaves
        /// "AB" as it is.
        /// </summary>
        private string CheckElementValue(int len, string Value) {
            string ret = Value;
            // int.MinValue means the map has no length limit. Null and empty values are returned
            // unchanged.
            if (len == int.MinValue || string.IsNullOrEmpty(Value)) return ret;
            else {
                // Values already within the limit are returned as the same string.
                if (Value.Length > len) {
                    ret = Value.Substring(0, len);
                }
                return ret;
            }
        }

		//this function reads the incident message and calls their respective function to write the incident data;
			//on this data returned, the code also sends messages to other interface services, like incident response
        private void WriteIncidentTable(XmlNode doc, PartnerInterface pi, DbTransaction trans) {

            // Maps each written incident's TargetKey to its ElementDataID. keys.Add throws when
            // two incidents in one message share a TargetKey, which rolls back the receive.
            IDictionary<string, int> keys = new Dictionary<string, int>();

            bool purgeRows = false;
            PartnerSettingTable pst = new PartnerSettingTable();
            // AppRules is read without the transaction. Bit 1 makes incidents marked IsDefault "Y"
            // be skipped.
            PartnerSetting ps = pst.GetSetting(pi.PartnerInterfaceID, (int)PartnerSettingType.System, "CommandServer", "AppRules");
            if (ps != null) {
                // The setting is parsed as a decimal number. Example: "3" sets bits 1 and 2, while
                // "2" sets only bit 2, which WriteReferenceSpecialNeedsData reads.
                uint hexValue = Convert.ToUInt32(ps.Value);
                // bit 1
                if ((hexValue & 1) != 0) {
                    purgeRows = true;
                }
            }

            string elementName = "Incident";
            ElementMapTable emt = new ElementMapTable();
            emt.Transaction = trans;
            emt.FillByInterfaceMapElementName(pi.InterfaceMapID, elementName);
            ElementMap em = emt.Rows[0];

            ElementPropertyTable ept = new ElementPropertyTable();
            ept.Transaction = trans;
            // All properties defined for the Incident map. Each incident below gets one
            // ElementPropertyData row per property.
            ept.FillByElementMap(em.ElementMapID);

            // The path starts with //, so every Incident under any ElledorIncident in the document
            // is processed.
            XmlNodeList nodeList = doc.SelectNodes("//d:ElledorIncident/d:Incident", NamespaceManager);
            ElementDataTable edt = new ElementDataTable();
            edt.Transaction = trans;
            foreach (XmlNode node in nodeList) {
                
                // A skipped default incident is not recorded in keys, so the cleanup at the end
                // removes its stored row.
                if (purgeRows) {
                    XmlNode do_node = node.SelectSingleNode("d:IsDefault", NamespaceManager);
                    if (do_node != null  && do_node.InnerText.Equals("Y")){ continue; }
                }
                
                //needed to clear the results somehow
                string tvattr = node.SelectSingleNode("d:" + em.TargetValueName, NamespaceManager).InnerText;
                // Unlike WriteConfigTable, incidents are always matched by target value.
                edt.DataTable.Clear();
                edt.FillByTargetValue(pi.PartnerInterfaceID, em.ElementMapID, tvattr);
                if (edt.Rows.Count == 0) {
                    //check if the value exists from the von tx, if so no need to log an error, just log a warning.  Note:tx run first
                    edt.FillBySourceValue(pi.PartnerInterfaceID, em.ElementMapID, CheckElementValue(em.MaxValueLength, tvattr));
                    //if there is a row here with the value, log a warning and skip it
                    if (edt.DataTable.Rows.Count == 1) {
                        string msg = string.Format("ElementData Table has sourceValue row for Partner {0}, MapId {1}, and Value {2}",
                            pi.PartnerInterfaceID, em.ElementMapID, CheckElementValue(em.MaxValueLength, tvattr));
                        EventLog el = new EventLog();
                        el.Log = "Application";
                        el.Source = "CommandServer";
                        el.WriteEntry(msg, EventLogEntryType.Warning);
                        el.Close();
                        continue;
                    }
                }
                // Duplicate stored rows for one value throw and stop the whole incident write.
                if (edt.DataTable.Rows.Count > 1)
                    throw new System.IO.InvalidDataException(string.Format("ElementData Table has duplicate rows for Partner {0}, MapId {1}, and Value {2}", pi.PartnerInterfaceID, em.ElementMapID, tvattr));
                ElementData ed = null;
                if (edt.DataTable.Rows.Count == 1) {
                    ed = edt.Rows[0];
                    ed.TargetKey = node.SelectSingleNode("d:" + em.TargetKeyName, NamespaceManager).InnerText;
                    XmlNode codeNode = node.SelectSingleNode("d:Code", NamespaceManager);
                    if (codeNode != null) ed.SourceCode = codeNode.InnerText;
                    XmlNode typeNode = node.SelectSingleNode("d:Type", NamespaceManager);
                    if (typeNode != null) ed.SourceType = typeNode.InnerText;
                    ed.SourceValue = CheckElementValue(em.MaxValueLength, tvattr);
                    ed.TargetValue = tvattr;
                } else {
                    ed = edt.AddNewRow();
                    ed.ElementMapID = em.ElementMapID;
                    ed.TargetKey = node.SelectSingleNode("d:" + em.TargetKeyName, NamespaceManager).InnerText;
                    ed.SourceValue = CheckElementValue(em.MaxValueLength, tvattr);
                    ed.TargetValue = tvattr;
                    XmlNode codeNode = node.SelectSingleNode("d:Code", NamespaceManager);
                    if (codeNode != null) ed.SourceCode = codeNode.InnerText;
                    XmlNode typeNode = node.SelectSingleNode("d:Type", NamespaceManager);
                    if (typeNode != null) ed.SourceType = typeNode.InnerText;
                    ed.PartnerInterfaceID = pi.PartnerInterfaceID;
                }
                edt.Update();

                //handle ElementPropertyData for all properties in Incident
                ElementPropertyDataTable epdt = new ElementPropertyDataTable();
                epdt.Transaction = trans;
                // Each property row is saved on its own, after the incident's ElementData row,
                // because it needs that row's ElementDataID.
                foreach (ElementProperty ep in ept.Rows) {
                    epdt.DataTable.Clear();
                    epdt.FillByDataIDPropertyID(ed.ElementDataID, ep.ElementPropertyID);
                    if (epdt.DataTable.Rows.Count > 0) {
                        ElementPropertyData epd = epdt.Rows[0];
                        // A scalar property takes the first matching child's text. A missing or
                        // empty child stores null.
                        if (!ep.TargetDataType.Equals("list")) {
                            XmlNode propertyNode = node.SelectSingleNode("d:" + ep.TargetName, NamespaceManager);
                            if (propertyNode != null && !string.IsNullOrEmpty(propertyNode.InnerText)) epd.PropertyValue = propertyNode.InnerText;
                            else epd.PropertyValue = null;
                        } else {
                            XmlNodeList propNodeList = node.SelectNodes("d:" + ep.TargetName, NamespaceManager);
                            // Only the DisableForInput list is stored, as a bit mask: destination
                            // 1, mobileOrganizationId 2, mobileOrganizationUnitName 4, unitTypeId
                            // 8, eta 16. Example: children "destination" and "eta" give "17".
                            // Unknown names add nothing, and other list properties keep their old
                            // value.
                            if (ep.TargetName.Equals("DisableForInput")) {
                                uint bitWiseValue = 0;
                                foreach (XmlNode propertyNode in propNodeList) {
                                    string pv = propertyNode.InnerText;
                                    switch (pv) {
                                        case "destination":
                                            bitWiseValue = bitWiseValue | Convert.ToUInt32(1);
                                            break;
                                        case "mobileOrganizationId":
                                            bitWiseValue = bitWiseValue | Convert.ToUInt32(2);
                                            break;
                                        case "mobileOrganizationUnitName":
                                            bitWiseValue = bitWiseValue | Convert.ToUInt32(4);
                                            break;
                                        case "unitTypeId":
                                            bitWiseValue = bitWiseValue | Convert.ToUInt32(8);
                                            break;
                                        case "eta":
                                            bitWiseValue = bitWiseValue | Convert.ToUInt32(16);
                                            break;
                                    }
                                }
                                epd.PropertyValue = Convert.ToString(bitWiseValue);
                            }
                        }
                    } else {
                        // A new property row gets the same value rules. For a list property other
                        // than DisableForInput, its value is left unset.
                        ElementPropertyData epd = epdt.AddNewRow();
                        epd.ElementDataID = ed.ElementDataID;
                        epd.ElementPropertyID = ep.ElementPropertyID;
                        if (!ep.TargetDataType.Equals("list")) {
                            XmlNode propertyNode = node.SelectSingleNode("d:" + ep.TargetName, NamespaceManager);
                            if (propertyNode != null && !string.IsNullOrEmpty(propertyNode.InnerText)) epd.PropertyValue = propertyNode.InnerText;
                            else epd.PropertyValue = null;
                        } else {
                            XmlNodeList propNodeList = node.SelectNodes("d:" + ep.TargetName, NamespaceManager);
                            if (ep.TargetName.Equals("DisableForInput")) {
                                // Same flag folding for a newly added property row.
                                uint bitWiseValue = 0;
                                foreach (XmlNode propertyNode in propNodeList) {
                                    string pv = propertyNode.InnerText;
                                    switch (pv) {
                                        case "destination":
                                            bitWiseValue = bitWiseValue | Convert.ToUInt32(1);
                                            break;
                                        case "mobileOrganizationId":
                                            bitWiseValue = bitWiseValue | Convert.ToUInt32(2);
                                            break;
                                        case "mobileOrganizationUnitName":
                                            bitWiseValue = bitWiseValue | Convert.ToUInt32(4);
                                            break;
                                        case "unitTypeId":
                                            bitWiseValue = bitWiseValue | Convert.ToUInt32(8);
                                            break;
                                        case "eta":
                                            bitWiseValue = bitWiseValue | Convert.ToUInt32(16);
                                            break;
                                    }
                                }
                                epd.PropertyValue = Convert.ToString(bitWiseValue);
                            }
                        }
                    }
                    // Saved after each property, inside the caller's Integration transaction.
                    epdt.Update();
                }

                //handle child elements
                ElementMapTable emt1 = new ElementMapTable();
                emt1.Transaction = trans;
                // Child maps of Incident are written under this incident's row by
                // WriteChildConfigTable, one call per child map.
                emt1.FillByParentElementMap(em.ElementMapID);
                foreach (ElementMap em1 in emt1.Rows) {
                    WriteChildConfigTable(node, em1, ed, trans);
                }
                // Recorded only after the children are written. An exception before this line
                // therefore stops the receive instead of purging the row.
                keys.Add(ed.TargetKey, ed.ElementDataID);
            }
            // Cleanup: stored incidents of this partner and map whose TargetKey did not appear are
            // removed, together with their property rows and their child ElementData rows.
            edt.Clear();
            edt.FillByPartnerElementMap(pi.PartnerInterfaceID, em.ElementMapID);
            foreach (ElementData row in edt.Rows) {
                ElementData ed = row;
                if (!keys.ContainsKey(ed.TargetKey)) {
                    //also do the children
                    ElementPropertyDataTable epdt = new ElementPropertyDataTable();
                    epdt.Transaction = trans;
                    // The incident's property rows are loaded by its data ID and removed before
                    // the incident itself.
                    epdt.FillByDataID(ed.ElementDataID);
                    foreach (ElementPropertyData epd in epdt.Rows) {
                        epdt.Remove(epd);
                    }
                    if (epdt.Rows.Count > 0) epdt.Update();

                    ElementDataTable edt1 = new ElementDataTable();
                    edt1.Transaction = trans;
                    // Child ElementData rows are loaded by parent ID and removed before the
                    // incident itself.
                    edt1.FillByParent(ed.ElementDataID);
                    foreach (ElementData ed1 in edt1.Rows) {
                        edt1.Remove(ed1);
                    }
                    if (edt1.Rows.Count > 0) edt1.Update();

                    // The incident row's removal is saved by the single Update after the loop.
                    edt.Remove(ed);
                }
            }
            edt.Update();
        }

        private void WriteChildConfigTable(XmlNode node, ElementMap em, ElementData edParent, DbTransaction trans) {
            // Same matching as the top-level writers, scoped to one parent row. Lookups filter by
            // the parent's ElementDataID, and new rows take it as ParentElementDataID. Rows under
            // the parent whose TargetKey was not seen are deleted at the end, always, not only on
            // request.
            IDictionary<string, int> keys = new Dictionary<string, int>();

            // Relative path, so only direct children of this incident element are read.
            XmlNodeList nodeList = node.SelectNodes("d:" + em.TargetElementName, NamespaceManager);
            ElementDataTable edt = new ElementDataTable();
            edt.Transaction = trans;
            foreach (XmlNode childNode in nodeList) {
                string tvattr = childNode.SelectSingleNode("d:" + em.TargetValueName, NamespaceManager).InnerText;
                edt.DataTable.Clear();
                // The parent filter keeps the same value under two different incidents as separate
                // rows.
                edt.FillByTargetValueAndParent(edParent.PartnerInterfaceID, em.ElementMapID, tvattr, edParent.ElementDataID);
                if (edt.Rows.Count == 0) {
                    edt.FillBySourceValueAndParent(edParent.PartnerInterfaceID, em.ElementMapID, CheckElementValue(em.MaxValueLength, tvattr), edParent.ElementDataID);
                    //if there is a row here with the value, log a warning and skip it
                    if (edt.DataTable.Rows.Count == 1) {
                        string msg = string.Format("ElementData Table has sourceValue row for Partner {0}, MapId {1}, and Value {2}",
                            edParent.PartnerInterfaceID, em.ElementMapID, CheckElementValue(em.MaxValueLength, tvattr));
                        EventLog el = new EventLog();
                        el.Log = "Application";
                        el.Source = "CommandServer";
                        el.WriteEntry(msg, EventLogEntryType.Warning);
                        el.Close();
                        continue;
                    }
                }
                // Duplicate rows under one parent throw and roll back the receive.
                if (edt.DataTable.Rows.Count > 1)
                    throw new System.IO.InvalidDataException(string.Format("ElementData Table has duplicate rows for Partner {0}, MapId {1}, and Value {2}", edParent.PartnerInterfaceID, em.ElementMapID, tvattr));
                ElementData ed = null;
                if (edt.DataTable.Rows.Count == 1) {
                    ed = edt.Rows[0];
                    ed.TargetKey = childNode.SelectSingleNode("d:" + em.TargetKeyName, NamespaceManager).InnerText;
                    XmlNode codeNode = node.SelectSingleNode("d:Code", NamespaceManager);
                    if (codeNode != null) ed.SourceCode = codeNode.InnerText;
                    XmlNode typeNode = node.SelectSingleNode("d:Type", NamespaceManager);
                    if (typeNode != null) ed.SourceType = typeNode.InnerText;
                    ed.SourceValue = CheckElementValue(em.MaxValueLength, tvattr);
                    ed.TargetValue = tvattr;
                } else {
                    ed = edt.AddNewRow();
                    ed.ElementMapID = em.ElementMapID;
                    // The key child must exist for a new row, or InnerText throws.
                    ed.TargetKey = childNode.SelectSingleNode("d:" + em.TargetKeyName, NamespaceManager).InnerText;
                    ed.SourceValue = CheckElementValue(em.MaxValueLength, tvattr);
                    ed.TargetValue = tvattr;
                    XmlNode codeNode = node.SelectSingleNode("d:Code", NamespaceManager);
                    if (codeNode != null) ed.SourceCode = codeNode.InnerText;
                    XmlNode typeNode = node.SelectSingleNode("d:Type", NamespaceManager);
                    if (typeNode != null) ed.SourceType = typeNode.InnerText;
                    ed.PartnerInterfaceID = edParent.PartnerInterfaceID;
                    // The parent link is set only on new rows. An existing row already matched
                    // under this parent.
                    ed.ParentElementDataID = edParent.ElementDataID;
                }
                edt.Update();
                string uniqueKey = ed.TargetKey;
                if (!keys.Keys.Contains(uniqueKey)) keys[uniqueKey] = ed.ElementDataID;
            }
            // Deletes every row under the parent whose TargetKey was not seen in this message.
            edt.Clear();
            edt.FillByParent(edParent.ElementDataID);
            foreach (ElementData row in edt.Rows) {
                ElementData ed = row;
                if (!keys.ContainsKey(ed.TargetKey)) {
                    ed.DataRow.Delete();
                }
            }
            edt.Update();
        }

        /// <summary>
        /// Same matching and purge rules as WriteConfigTable, applied to elements under
        /// ElledorIncident instead of ElledorReference.
        /// </summary>
        private void WriteIncidentConfigTable(XmlNode doc, string elementName, PartnerInterface pi, bool lookupByKey, bool purgeRows, DbTransaction trans) {
            // Matches WriteConfigTable step for step, but reads elements under ElledorIncident. It
            // is used for the incident Version rows.
            IDictionary<string, int> keys = new Dictionary<string, int>();

            ElementMapTable emt = new ElementMapTable();
            emt.Transaction = trans;
            emt.FillByInterfaceMapElementName(pi.InterfaceMapID, elementName);
            ElementMap em = emt.Rows[0];

            // The path starts with //, so the whole incident message is searched.
            XmlNodeList nodeList = doc.SelectNodes("//d:ElledorIncident/d:" + em.TargetElementName, NamespaceManager);
            ElementDataTable edt = new ElementDataTable();
            edt.Transaction = trans;
            // The table is cleared between nodes, as in WriteConfigTable.
            foreach (XmlNode node in nodeList) {
                edt.Clear();
                string tvattr = node.SelectSingleNode("d:" + em.TargetValueName, NamespaceManager).InnerText;
                if (!lookupByKey) {
                    edt.FillByTargetValue(pi.PartnerInterfaceID, em.ElementMapID, tvattr);
                } else {
                    string tkattr = node.SelectSingleNode("d:" + em.TargetKeyName, NamespaceManager).InnerText;
                    // Key lookup is used for Version, so each version key keeps one row whose
                    // value is refreshed.
                    edt.FillByTargetKey(pi.PartnerInterfaceID, em.ElementMapID, tkattr);
                }
                if (edt.Rows.Count == 0) {
                    //check if the value exists from the von tx, if so no need to log an error, just log a warning.  Note:tx run first
                    edt.FillBySourceValue(pi.PartnerInterfaceID, em.ElementMapID, CheckElementValue(em.MaxValueLength, tvattr));
                    //if there is a row here with the value, log a warning and skip it
                    if (edt.DataTable.Rows.Count == 1) {
                        string msg = string.Format("ElementData Table has sourceValue row for Partner {0}, MapId {1}, and Value {2}",
                            pi.PartnerInterfaceID, em.ElementMapID, CheckElementValue(em.MaxValueLength, tvattr));
                        EventLog el = new EventLog();
                        el.Log = "Application";
                        el.Source = "CommandServer";
                        el.WriteEntry(msg, EventLogEntryType.Warning);
                        el.Close();
                        continue;
                    }
                }
                if (edt.DataTable.Rows.Count > 1)
                    throw new System.IO.InvalidDataException(string.Format("ElementData Table has duplicate rows for Partner {0}, MapId {1}, and Value {2}", pi.PartnerInterfaceID, em.ElementMapID, tvattr));
                ElementData ed = null;
                if (edt.DataTable.Rows.Count == 1) {
                    ed = edt.Rows[0];
                    ed.TargetKey = node.SelectSingleNode("d:" + em.TargetKeyName, NamespaceManager).InnerText;
                    XmlNode codeNode = node.SelectSingleNode("d:Code", NamespaceManager);
                    if (codeNode != null) ed.SourceCode = codeNode.InnerText;
                    XmlNode typeNode = node.SelectSingleNode("d:Type", NamespaceManager);
                    if (typeNode != null) ed.SourceType = typeNode.InnerText;
                    XmlNode soNode = node.SelectSingleNode("d:SortOrder", NamespaceManager);
                    if (soNode != null && !string.IsNullOrEmpty(soNode.InnerText)) ed.SortOrder = Convert.ToInt32(soNode.InnerText);
                    ed.SourceValue = CheckElementValue(em.MaxValueLength, tvattr);
                    ed.TargetValue = tvattr;
                } else {
                    ed = edt.AddNewRow();
                    ed.ElementMapID = em.ElementMapID;
                    ed.TargetKey = node.SelectSingleNode("d:" + em.TargetKeyName, NamespaceManager).InnerText;
                    ed.SourceValue = CheckElementValue(em.MaxValueLength, tvattr);
                    ed.TargetValue = tvattr;
                    XmlNode codeNode = node.SelectSingleNode("d:Code", NamespaceManager);
                    if (codeNode != null) ed.SourceCode = codeNode.InnerText;
                    XmlNode typeNode = node.SelectSingleNode("d:Type", NamespaceManager);
                    if (typeNode != null) ed.SourceType = typeNode.InnerText;
                    XmlNode soNode = node.SelectSingleNode("d:SortOrder", NamespaceManager);
                    if (soNode != null && !string.IsNullOrEmpty(soNode.InnerText)) ed.SortOrder = Convert.ToInt32(soNode.InnerText);
                    ed.PartnerInterfaceID = pi.PartnerInterfaceID;
                }
                edt.Update();
                string uniqueKey = ed.TargetKey + "|" + ed.TargetValue;
                if (!keys.Keys.Contains(uniqueKey)) keys[uniqueKey] = ed.ElementDataID;
            }
            // Callers pass purgeRows false for Version, so stored version keys are never deleted
            // here.
            if (purgeRows) {
                edt.Clear();
                edt.FillByPartnerElementMap(pi.PartnerInterfaceID, em.ElementMapID);
                foreach (ElementData row in edt.Rows) {
                    ElementData ed = row;
                    if (!keys.ContainsKey(ed.TargetKey + "|" + ed.TargetValue)) {
                        ed.DataRow.Delete();
                    }
                }
                edt.Update();
            }
        }
        //End of Incident

        //this function returns a TraxOrganization bo, for a partner EM Tracks instance
        private TraxOrganization WritePartnerInterfaceOrganizationData(PartnerInterface pi, DbTransaction itTrans, DbTransaction iTrans) {
            // The view runs on the Integration transaction, and the organization row is then
            // written on the Incident transaction.
            Elledor.DataAccess.Views.Integration.OrganizationView oView = new Elledor.DataAccess.Views.Integration.OrganizationView();
            oView.Transaction = itTrans;
            oView.FillByPartnerInterface(pi.PartnerInterfaceID);
            // Exactly one organization must be linked to the partner. Otherwise the receive throws
            // and both transactions roll back.
            if (oView.DataTable.Rows.Count != 1)
                throw new Exception(string.Format("Organization not found for PartnerInterface Record!  PartnerInterfaceID={0}", pi.PartnerInterfaceID));

            DataRow theRow = oView.DataTable.Rows[0];
            // The casts require all four organization columns to be non-null strings.
            string identityCode = (string)theRow[Organization.C_IDENTITYCODE];
            string stateTerritoryCode = (string)theRow[Organization.C_STATETERRITORYCODE];
            string typeCode = (string)theRow[Organization.C_TYPECODE];
            string name = (string)theRow[Organization.C_NAME];

            TraxOrganizationTable trax = new TraxOrganizationTable();
            trax.Transaction = iTrans;
            // The returned row's TraxID is the organization ID used by every later writer in
            // ReceivePartnerIncidentData.
            return trax.AddTraxOrganizationRow(stateTerritoryCode, typeCode, identityCode, name, false);
        }

        /// <summary>
        /// Copies Location ElementData into the organization's Location rows. Each value is matched
        /// by name, or created, and is set external and not obsolete. The ElementData row gets the
        /// location's ID and RowID. Afterwards, locations returned by FillByOrg for code "H" whose
        /// ID was not touched are marked obsolete.
        /// </summary>
        private void WriteLocationData(PartnerInterface pi, TraxOrganization org, DbTransaction itTrans, DbTransaction iTrans) {
            //read all the getreferencedata for Location for this partner org
            ElementMapTable emt = new ElementMapTable();
            emt.Transaction = itTrans;
            emt.FillByInterfaceMapElementName(pi.InterfaceMapID, "Location");
            ElementMap em = emt[0];
            ElementDataTable edt = new ElementDataTable();
            edt.Transaction = itTrans;
            edt.FillByPartnerElementMap(pi.PartnerInterfaceID, em.ElementMapID);

            //To keep the code understandable there are two repeat code blocks...
            LocationTable lt = new LocationTable();
            lt.Transaction = iTrans;
            foreach (ElementData ed in edt.Rows) {
                lt.DataTable.Clear();
                // Cleared on every pass. FillByNameAndOrg returns null when the name is new for
                // the organization.
                Location theRow = lt.FillByNameAndOrg(ed.SourceValue, org.TraxID);
                if (theRow == null) {
                    theRow = lt.AddNewRow();
                    theRow.Name = ed.SourceValue;
                    // A new location takes its type from the ElementData SourceType.
                    theRow.TypeCode = ed.SourceType;
                    theRow.OrgTraxID = org.TraxID;
                    theRow.IsExternal = true;
                    theRow.IsObsolete = false;
                    lt.Update(); 
                }
                else{
                    theRow.IsExternal=true;
                    theRow.IsObsolete=false;
                    lt.Update();
                }
                // Links the ElementData row to the location just written. It is saved with the
                // Integration transaction after the loop.
                ed.SourceKey = theRow.LocationID.ToString();
                ed.SourceRowID = theRow.RowID;
            }
            edt.Update();

            IDictionary<int, int> keys = new Dictionary<int, int>();
            foreach (ElementData ed in edt.Rows) {
                // keys.Add throws when two ElementData rows resolve to the same location, for
                // example the same name twice, and that rolls back the whole receive.
                keys.Add(Convert.ToInt32(ed.SourceKey), 0);
            }

            lt.Clear();
            // Only locations returned for code "H" are candidates. Locations of other codes are
            // never marked obsolete here.
            lt.FillByOrg(org.TraxID, "H");
            foreach (Location theRow in lt.Rows) {
                // Untouched locations become obsolete instead of being deleted, so they can be
                // revived by a later receive.
                if (!keys.ContainsKey(theRow.LocationID)) {
                    theRow.IsObsolete = true;
                }
            }
            lt.Update();
        }

        /// <summary>
        /// Copies ReferenceGender ElementData into the Gender category of ExternalReference for the
        /// organization. Each description is matched and its code and sort order refreshed,
        /// untouched entries are marked obsolete, and ExternalGender is set to "true" for both
        /// application names.
        /// </summary>
        private void WriteReferenceGenderData(PartnerInterface pi, TraxOrganization org, DbTransaction itTrans, DbTransaction iTrans) {
            //read all the getreferencedata for ExternalReference for this partner org
            ElementMapTable emt = new ElementMapTable();
            emt.Transaction = itTrans;
            emt.FillByInterfaceMapElementName(pi.InterfaceMapID, "ReferenceGender");
            ElementMap em = emt[0];
            ElementDataTable edt = new ElementDataTable();
            edt.Transaction = itTrans;
            edt.FillByPartnerElementMap(pi.PartnerInterfaceID, em.ElementMapID);

            //To keep the code understandable there are two repeat code blocks...
            ExternalReferenceTable ert = new ExternalReferenceTable();
            ert.Transaction = iTrans;
            foreach (ElementData ed in edt.Rows) {
                // Rows lacking a code or a value are skipped here and in the key pass below, so
                // their references may end up obsolete.
                if (string.IsNullOrEmpty(ed.SourceCode) || string.IsNullOrEmpty(ed.SourceValue)) continue;
                ert.DataTable.Clear();
                // Matched by description, so a changed code updates the existing row. A changed
                // description creates a new row, and the old one is marked obsolete below.
                ExternalReference theRow = ert.FillByCategoryDescription((int)Enum_ReferenceCategory.Gender, ed.SourceValue, org.TraxID);
                if (theRow == null) {
                    theRow = ert.AddNewRow();
                    theRow.Code = ed.SourceCode;
                    theRow.Description = ed.SourceValue;
                    theRow.SortOrder = ed.SortOrder;
                    theRow.ReferenceCategoryID = (int)Enum_ReferenceCategory.Gender; //External Gender categoryID
                    theRow.OrgTraxID = org.TraxID;
                    theRow.IsObsolete = false;
                    ert.Update();
                } else {
                    // Reactivates a reference that an earlier receive marked obsolete.
                    theRow.Code = ed.SourceCode;
                    theRow.SortOrder = ed.SortOrder;
                    theRow.IsObsolete = false;
                    ert.Update();
                }
                ed.SourceKey = theRow.ExternalReferenceID.ToString();
                ed.SourceRowID = theRow.RowID;
            }
            edt.Update();

            IDictionary<int, int> keys = new Dictionary<int, int>();
            foreach (ElementData ed in edt.Rows) {
                // The same skip rule as the first pass keeps SourceKey reads away from rows that
                // were never linked.
                if (string.IsNullOrEmpty(ed.SourceCode) || string.IsNullOrEmpty(ed.SourceValue)) continue;
                keys.Add(Convert.ToInt32(ed.SourceKey), 0);
            }

            ert.Clear();
            // Every gender reference of the organization is checked, including ones created by
            // earlier receives.
            ert.FillByCategory((int)Enum_ReferenceCategory.Gender, org.TraxID);
            foreach (ExternalReference theRow in ert.Rows) {
                if (!keys.ContainsKey(theRow.ExternalReferenceID)) {
                    theRow.IsObsolete = true;
                }
            }
            ert.Update();

            AppSettingTable ast = new AppSettingTable();
            ast.Transaction = iTrans;
            // Set after WriteAppSettingData has rebuilt the organization's settings, so the flag
            // survives this receive.
            ast.AddAppSetting("Elledor.App.MobileCE", "ExternalGender", "true", org.TraxID);
            ast.AddAppSetting("evacTRAX", "ExternalGender", "true", org.TraxID);
        }

        /// <summary>
        /// Follows the gender flow for the Triage_Priority category and sets the
        /// ExternalTriagePriority flag for both application names.
        /// </summary>
        private void WriteReferenceTriagePriorityData(PartnerInterface pi, TraxOrganization org, DbTransaction itTrans, DbTransaction iTrans) {
            //read all the getreferencedata for ExternalReference for this partner org
            ElementMapTable emt = new ElementMapTable();
            emt.Transaction = itTrans;
            emt.FillByInterfaceMapElementName(pi.InterfaceMapID, "ReferenceTriagePriority");
            ElementMap em = emt[0];
            ElementDataTable edt = new ElementDataTable();
            edt.Transaction = itTrans;
            edt.FillByPartnerElementMap(pi.PartnerInterfaceID, em.ElementMapID);

            //To keep the code understandable there are two repeat code blocks...
            ExternalReferenceTable ert = new ExternalReferenceTable();
            ert.Transaction = iTrans;
            foreach (ElementData ed in edt.Rows) {
                // Rows lacking a code or a value are skipped in both passes, as in the gender
                // writer.
                if (string.IsNullOrEmpty(ed.SourceCode) || string.IsNullOrEmpty(ed.SourceValue)) continue;
                ert.DataTable.Clear();
                ExternalReference theRow = ert.FillByCategoryDescription((int)Enum_ReferenceCategory.Triage_Priority, ed.SourceValue, org.TraxID);
                if (theRow == null) {
                    theRow = ert.AddNewRow();
                    theRow.Code = ed.SourceCode;
                    theRow.Description = ed.SourceValue;
                    theRow.SortOrder = ed.SortOrder;
                    theRow.ReferenceCategoryID = (int)Enum_ReferenceCategory.Triage_Priority; //External TriagePriority categoryID
                    theRow.OrgTraxID = org.TraxID;
                    theRow.IsObsolete = false;
                    ert.Update();
                } else {
                    theRow.Code = ed.SourceCode;
                    theRow.SortOrder = ed.SortOrder;
                    theRow.IsObsolete = false;
                    ert.Update();
                }
                ed.SourceKey = theRow.ExternalReferenceID.ToString();
                ed.SourceRowID = theRow.RowID;
            }
            edt.Update();

            IDictionary<int, int> keys = new Dictionary<int, int>();
            foreach (ElementData ed in edt.Rows) {
                if (string.IsNullOrEmpty(ed.SourceCode) || string.IsNullOrEmpty(ed.SourceValue)) continue;
                keys.Add(Convert.ToInt32(ed.SourceKey), 0);
            }

            ert.Clear();
            ert.FillByCategory((int)Enum_ReferenceCategory.Triage_Priority, org.TraxID);
            foreach (ExternalReference theRow in ert.Rows) {
                if (!keys.ContainsKey(theRow.ExternalReferenceID)) {
                    theRow.IsObsolete = true;
                }
            }
            ert.Update();

            AppSettingTable ast = new AppSettingTable();
            ast.Transaction = iTrans;
            // Written after WriteAppSettingData, like the other reference flags.
            ast.AddAppSetting("Elledor.App.MobileCE", "ExternalTriagePriority", "true", org.TraxID);
            ast.AddAppSetting("evacTRAX", "ExternalTriagePriority", "true", org.TraxID);
        }

        /// <summary>
        /// Copies ReferenceTriageComplaint ElementData into the ComplaintCode category. The
        /// ElementData value serves as the code, there is no description, and no rows are skipped.
        /// Untouched codes become obsolete, and ExternalComplaintCode is set for one application
        /// only.
        /// </summary>
        private void WriteReferenceComplaintCodeData(PartnerInterface pi, TraxOrganization org, DbTransaction itTrans, DbTransaction iTrans) {
            //read all the getreferencedata for ExternalReference for this partner org
            ElementMapTable emt = new ElementMapTable();
            emt.Transaction = itTrans;
            emt.FillByInterfaceMapElementName(pi.InterfaceMapID, "ReferenceTriageComplaint");
            ElementMap em = emt[0];
            ElementDataTable edt = new ElementDataTable();
            edt.Transaction = itTrans;
            edt.FillByPartnerElementMap(pi.PartnerInterfaceID, em.ElementMapID);

            ExternalReferenceTable ert = new ExternalReferenceTable();
            ert.Transaction = iTrans;
            foreach (ElementData ed in edt.Rows) {
                ert.DataTable.Clear();
                // Matched by code equal to SourceValue, so a changed text creates a new code and
                // the old one is marked obsolete.
                ExternalReference theRow = ert.FillByCategoryCode((int)Enum_ReferenceCategory.ComplaintCode, ed.SourceValue, org.TraxID);
                if (theRow == null) {
                    theRow = ert.AddNewRow();
                    // Only the code is written. Description and sort order stay unset.
                    theRow.Code = ed.SourceValue;
                    theRow.ReferenceCategoryID = (int)Enum_ReferenceCategory.ComplaintCode; //External ComplaintCode categoryID
                    theRow.OrgTraxID = org.TraxID;
                    theRow.IsObsolete = false;
                    ert.Update();
                } else {
                    theRow.IsObsolete = false;
                    ert.Update();
                }
                ed.SourceKey = theRow.ExternalReferenceID.ToString();
                ed.SourceRowID = theRow.RowID;
            }
            edt.Update();

            // Every ElementData row received a SourceKey in the loop above, so the conversion sees
            // only numeric keys.
            IDictionary<int, int> keys = new Dictionary<int, int>();
            foreach (ElementData ed in edt.Rows) {
                keys.Add(Convert.ToInt32(ed.SourceKey), 0);
            }

            ert.Clear();
            ert.FillByCategory((int)Enum_ReferenceCategory.ComplaintCode, org.TraxID);
            foreach (ExternalReference theRow in ert.Rows) {
                if (!keys.ContainsKey(theRow.ExternalReferenceID)) {
                    theRow.IsObsolete = true;
                }
            }
            ert.Update();

            AppSettingTable ast = new AppSettingTable();
            ast.Transaction = iTrans;
            // Unlike gender and priority, the flag is set for a single application name.
            ast.AddAppSetting("Elledor.App.MobileCE", "ExternalComplaintCode", "true", org.TraxID);
        }

        /// <summary>
        /// Copies ReferenceSpecialNeeds only when AppRules has bit 2 set, for example values 2, 3
        /// or 6. Then codes are matched, untouched ones are marked obsolete, and
        /// ExternalSpecialNeeds records whether any rows came in. Without the bit, every
        /// special-needs reference of the organization is marked obsolete and the flag is set to
        /// "false".
        /// </summary>
        private void WriteReferenceSpecialNeedsData(PartnerInterface pi, TraxOrganization org, DbTransaction itTrans, DbTransaction iTrans) {

            bool purgeRows = false;
            PartnerSettingTable pst = new PartnerSettingTable();
            PartnerSetting ps = pst.GetSetting(pi.PartnerInterfaceID, (int)PartnerSettingType.System, "CommandServer", "AppRules");
            if (ps != null) {
                // A non-numeric AppRules value throws and rolls back the receive.
                uint hexValue = Convert.ToUInt32(ps.Value);
                // bit 2
                if ((hexValue & 2) != 0) {
                    purgeRows = true;
                }
            }

            // With AppRules 1, or no setting at all, the else branch runs.
            if (purgeRows) {
                //read all the getreferencedata for ExternalReference for this partner org
                ElementMapTable emt = new ElementMapTable();
                emt.Transaction = itTrans;
                emt.FillByInterfaceMapElementName(pi.InterfaceMapID, "ReferenceSpecialNeeds");
                ElementMap em = emt[0];
                ElementDataTable edt = new ElementDataTable();
                edt.Transaction = itTrans;
                edt.FillByPartnerElementMap(pi.PartnerInterfaceID, em.ElementMapID);

                ExternalReferenceTable ert = new ExternalReferenceTable();
                ert.Transaction = iTrans;
                foreach (ElementData ed in edt.Rows) {
                    ert.DataTable.Clear();
                    // Matched by SourceCode, unlike gender's description match, so a changed
                    // description is updated in place.
                    ExternalReference theRow = ert.FillByCategoryCode((int)Enum_ReferenceCategory.SpecialNeedsCodes, ed.SourceCode, org.TraxID);
                    if (theRow == null) {
                        theRow = ert.AddNewRow();
                        theRow.Code = ed.SourceCode;
                        theRow.Description = ed.SourceValue;
                        theRow.SortOrder = ed.SortOrder;
                        theRow.ReferenceCategoryID = (int)Enum_ReferenceCategory.SpecialNeedsCodes; //External SpecialNeeds categoryID
                        theRow.OrgTraxID = org.TraxID;
                        theRow.IsObsolete = false;
                        ert.Update();
                    } else {
                        // Description and sort order are refreshed, and an obsolete code is
                        // revived.
                        theRow.Description = ed.SourceValue;
                        theRow.SortOrder = ed.SortOrder;
                        theRow.IsObsolete = false;
                        ert.Update();
                    }
                    ed.SourceKey = theRow.ExternalReferenceID.ToString();
                    ed.SourceRowID = theRow.RowID;
                }
                edt.Update();

                IDictionary<int, int> keys = new Dictionary<int, int>();
                foreach (ElementData ed in edt.Rows) {
                    keys.Add(Convert.ToInt32(ed.SourceKey), 0);
                }

                ert.Clear();
                ert.FillByCategory((int)Enum_ReferenceCategory.SpecialNeedsCodes, org.TraxID);
                foreach (ExternalReference theRow in ert.Rows) {
                    if (!keys.ContainsKey(theRow.ExternalReferenceID)) {
                        theRow.IsObsolete = true;
                    }
                }
                ert.Update();

                // "true" only when the partner sent at least one row. An empty list gives "false",
                // and every existing code is marked obsolete.
                string haveRows = "false";
                if (edt.Rows.Count > 0) haveRows = "true";
                AppSettingTable ast = new AppSettingTable();
                ast.Transaction = iTrans;
                ast.AddAppSetting( "evacTRAX", "ExternalSpecialNeeds", haveRows, org.TraxID);
            } else {
                // Without the bit, nothing is read from ElementData at all.
                ExternalReferenceTable ert = new ExternalReferenceTable();
                ert.Transaction = iTrans;
                ert.FillByCategory((int)Enum_ReferenceCategory.SpecialNeedsCodes, org.TraxID);
                foreach (ExternalReference theRow in ert.Rows) {
                    theRow.IsObsolete = true;
                }
                ert.Update();

                AppSettingTable ast = new AppSettingTable();
                ast.Transaction = iTrans;
                ast.AddAppSetting( "evacTRAX", "ExternalSpecialNeeds", "false", org.TraxID);
            }
        }

        /// <summary>
        /// Copies TraxOrganization ElementData into child organizations under the partner's
        /// organization. Each child is found by a derived identity code, or created with a new Trax
        /// row first. Each ElementData row is linked to the child's TraxID, and children listed by
        /// FillForMedical that were not touched are marked obsolete.
        /// </summary>
        private void WriteTraxOrganizationData(PartnerInterface pi, TraxOrganization org, DbTransaction itTrans, DbTransaction iTrans) {
            //read all the getreferencedata for TraxOrganization for this partner org
            ElementMapTable emt = new ElementMapTable();
            emt.Transaction = itTrans;
            emt.FillByInterfaceMapElementName(pi.InterfaceMapID, "TraxOrganization");
            ElementMap em = emt[0];
            ElementDataTable edt = new ElementDataTable();
            edt.Transaction = itTrans;
            edt.FillByPartnerElementMap(pi.PartnerInterfaceID, em.ElementMapID);

            TraxOrganizationTable trt = new TraxOrganizationTable();
            trt.Transaction = iTrans;
            TraxTable tt = new TraxTable();
            tt.Transaction = iTrans;
            foreach (ElementData ed in edt.Rows) {
                // The state code, SourceType, parent identity code and name are joined without
                // separators before hashing.
                string identityCode = org.StateTerritoryCode + ed.SourceType + org.IdentityCode + ed.SourceValue;
                // The joined text is replaced by its GetHashCode value as a decimal string, which
                // is then looked up together with state, type and parent TraxID.
                identityCode = identityCode.GetHashCode().ToString(); //identityCode must be unique across the organization table

                trt.DataTable.Clear();
                // Cleared on every pass. Returns null when no child with this derived identity
                // exists under the parent.
                TraxOrganization theRow = trt.FillByParentOrganization(org.StateTerritoryCode, ed.SourceType, identityCode, org.TraxID);
                if (theRow == null) {
                    // The Trax row is saved first because the organization row takes its TraxID as
                    // its key.
                    Trax theTrax = tt.AddNewRow();
                    theTrax.DecodeType = "Organization";
                    theTrax.DecodeData = ed.SourceValue;
                    // The cast uses the TraxType enum. No number is written by hand.
                    theTrax.ReferenceTraxTypeID = (int)TraxType.Organization; //TraxOrganization = 1
                    tt.Update();
                    
                    theRow = trt.AddNewRow();
                    theRow.TraxID = theTrax.TraxID;
                    theRow.StateTerritoryCode = org.StateTerritoryCode;
                    theRow.IdentityCode = identityCode;
                    theRow.Name = ed.SourceValue;
                    theRow.TypeCode = ed.SourceType;
                    // The child hangs under the partner's organization through ParentOrgTraxID.
                    theRow.ParentOrgTraxID = org.TraxID;
                    theRow.IsExternal = true;
                    theRow.IsObsolete = false;
                    trt.Update();
                }else{
                    theRow.IsExternal=true;
                    theRow.IsObsolete=false;
                    trt.Update();
                }
                // The child's TraxID becomes the ElementData SourceKey, which the obsolete pass
                // below collects.
                ed.SourceKey = theRow.TraxID.ToString();
                ed.SourceRowID = theRow.RowID;
            }
            edt.Update();

            IDictionary<int, int> keys = new Dictionary<int, int>();
            foreach (ElementData ed in edt.Rows) {
                keys.Add(Convert.ToInt32(ed.SourceKey), 0);
            }

            trt.Clear();
            // Candidates for obsolete marking come from FillForMedical for the parent
            // organization.
            trt.FillForMedical(null, org.TraxID, false);
            foreach (TraxOrganization theRow in trt.Rows) {
                if (!keys.ContainsKey(theRow.TraxID)) {
                    theRow.IsObsolete = true;
                }
            }
            trt.Update();
        }

        
        /// <summary>
        /// Creates or reuses an assignment for each TraxAssignment ElementData row through
        /// AddTraxAssignment, and links the row to its TraxID and RowID. There is no obsolete pass
        /// here.
        /// </summary>
        private void WriteTraxAssignmentData(PartnerInterface pi, TraxOrganization org, DbTransaction itTrans, DbTransaction iTrans) {
            //read all the getreferencedata for IncidentAssignment for this partner org
            ElementMapTable emt = new ElementMapTable();
            emt.Transaction = itTrans;
            emt.FillByInterfaceMapElementName(pi.InterfaceMapID, "TraxAssignment");
            ElementMap em = emt[0];
            ElementDataTable edt = new ElementDataTable();
            edt.Transaction = itTrans;
            edt.FillByPartnerElementMap(pi.PartnerInterfaceID, em.ElementMapID);

            TraxAssignmentTable ita = new TraxAssignmentTable();
            ita.Transaction = iTrans;
            foreach (ElementData ed in edt.Rows) {
                string uniqueID = ed.SourceValue;
                // Values longer than 25 characters are replaced by their hash code text as the
                // unique ID. A value such as "Engine 5" is used as it is.
                if (!string.IsNullOrEmpty(uniqueID) && uniqueID.Length > 25) {
                    uniqueID = uniqueID.GetHashCode().ToString();
                }

                // The full value is still passed as the name. Only the unique ID is shortened.
                TraxAssignment theRow = ita.AddTraxAssignment(org.TraxID, uniqueID, ed.SourceValue, 1, false, false);

                // Both IDs are saved on the ElementData row with the single Update after the loop.
                ed.SourceKey = theRow.TraxID.ToString();
                ed.SourceRowID = theRow.RowID;
            }
            edt.Update();
        }

        /// <summary>
        /// For each Incident ElementData row, loads the incident by its SourceKey, or creates a new
        /// external incident. Name, type and property values are then applied, and the assignments
        /// and DisableForInput reference are written. External incidents of the organization that
        /// are absent from this receive are closed at the end.
        /// </summary>
        private void WriteIncidentData(PartnerInterface pi, TraxOrganization org, DbTransaction itTrans, DbTransaction iTrans) {
            //read all the getreferencedata for Incident for this partner org
            ElementMapTable emt = new ElementMapTable();
            emt.Transaction = itTrans;
            emt.FillByInterfaceMapElementName(pi.InterfaceMapID, "Incident");
            ElementMap em = emt[0];
            ElementDataTable edt = new ElementDataTable();
            edt.Transaction = itTrans;
            // These rows were just synchronized by WriteIncidentTable, so they reflect the latest
            // incident message.
            edt.FillByPartnerElementMap(pi.PartnerInterfaceID, em.ElementMapID);

            IncidentTable incidentTable = new IncidentTable();
            incidentTable.Transaction = iTrans;
            foreach (ElementData ed in edt.Rows) {
                incidentTable.Clear();
                string name = ed.SourceValue;
                // An empty SourceKey means the incident has not been created yet. A key that no
                // longer loads a row also leads to a new incident.
                if (!string.IsNullOrEmpty(ed.SourceKey)) {
                    incidentTable.FillByPk(Convert.ToInt32(ed.SourceKey));
                }
                Incident theRow = null;
                // Both branches set the same fields, except that a new row also gets fixed
                // defaults and only an update clears EndDate.
                if (incidentTable.DataTable.Rows.Count == 0) {
                    theRow = incidentTable.AddNewRow();
                    theRow.Name = name;
                    // SourceType must be numeric, since it becomes the incident type ID.
                    theRow.TypeID = Convert.ToInt32(ed.SourceType);
                    theRow.InProgress = true;
                    theRow.IsExternal = true;
                    theRow.IsTraining = false;
                    theRow.OrgTraxID = org.TraxID;
                    theRow.IsObsolete = false;

                    // GetElementPropertyValue returns null when the property is not defined for
                    // the map or is empty, and a null keeps the default.
                    string runNumber = GetElementPropertyValue(ed, "RunNumber");
                    if (runNumber != null) {
                        theRow.RunNumber = runNumber;
                    }
                    string startDateSts = GetElementPropertyValue(ed, "StartDate");
                    if (startDateSts != null) {
                        // The start date is converted to UTC, as in the update branch.
                        theRow.StartDate = Convert.ToDateTime(startDateSts).ToUniversalTime();
                    } else if (theRow.StartDate == DateTime.MinValue) {
                        // Without a StartDate property, a row still at MinValue gets the current
                        // UTC time.
                        theRow.StartDate = DateTime.UtcNow;
                    }
                    string endDateSts = GetElementPropertyValue(ed, "EndDate");
                    // Stays MinValue unless an EndDate property is present. The InProgress
                    // fallback below depends on it.
                    DateTime endDate = DateTime.MinValue;
                    if (endDateSts != null) {
                        endDate = Convert.ToDateTime(endDateSts).ToUniversalTime();
                        theRow.EndDate = endDate;
                    }
                    string isTraining = GetElementPropertyValue(ed, "IsTraining");
                    if (isTraining != null) {
                        // "1" means true. Any other text means false.
                        theRow.IsTraining = isTraining == "1" ? true : false;
                    }
                    string isInProgress = GetElementPropertyValue(ed, "InProgress");
                    // An explicit InProgress property wins. Without it, a past EndDate ends
                    // progress. Example: an end an hour ago gives false, and no end date gives
                    // true.
                    if (isInProgress != null) {
                        theRow.InProgress = isInProgress == "1" ? true : false;
                    } else {
                        // Both conditions must hold, so a row whose EndDate was never set stays in
                        // progress.
                        if (theRow.EndDate != DateTime.MinValue && endDate < DateTime.UtcNow) {
                            theRow.InProgress = false;
                        } else {
                            theRow.InProgress = true;
                        }
                    }
                    // ApplicationCode is written only when the property has a value.
                    string appCode = GetElementPropertyValue(ed, "ApplicationCode");
                    if (appCode != null) {
                        theRow.ApplicationCode = appCode;
                    }
                    
                    incidentTable.Update();
                } else {
                    // An existing row is updated in place and revived if it was obsolete.
                    theRow = incidentTable.Rows[0];
                    theRow.Name = name;
                    theRow.TypeID = Convert.ToInt32(ed.SourceType);
                    theRow.OrgTraxID = org.TraxID;
                    theRow.IsObsolete = false;
                    string runNumber = GetElementPropertyValue(ed, "RunNumber");
                    if (runNumber != null) {
                        theRow.RunNumber = runNumber;
                    }
                    string startDateSts = GetElementPropertyValue(ed, "StartDate");
                    if (startDateSts != null) {
                        theRow.StartDate = Convert.ToDateTime(startDateSts).ToUniversalTime();
                    } else if (theRow.StartDate == DateTime.MinValue) {
                        theRow.StartDate = DateTime.UtcNow;
                    }
                    string endDateSts = GetElementPropertyValue(ed, "EndDate");
                    DateTime endDate = DateTime.MinValue;
                    
                    // On update, a missing EndDate property resets the stored end date to
                    // MinValue, which reopens the incident in the fallback below.
                    if (endDateSts != null) {
                        endDate = Convert.ToDateTime(endDateSts).ToUniversalTime();
                        theRow.EndDate = endDate;
                    } else theRow.EndDate = DateTime.MinValue;

                    string isTraining = GetElementPropertyValue(ed, "IsTraining");
                    if (isTraining != null) {
                        theRow.IsTraining = isTraining == "1" ? true : false;
                    }
                    string isInProgress = GetElementPropertyValue(ed, "InProgress");
                    if (isInProgress != null) {
                        theRow.InProgress = isInProgress == "1" ? true : false;
                    } else {
                        // The same fallback as for a new row, applied after EndDate has been reset
                        // or set.
                        if (theRow.EndDate != DateTime.MinValue && endDate < DateTime.UtcNow) {
                            theRow.InProgress = false;
                        } else {
                            theRow.InProgress = true;
                        }
                    }
                    string appCode = GetElementPropertyValue(ed, "ApplicationCode");
                    if (appCode != null) {
                        theRow.ApplicationCode = appCode;
                    }
                    
                    incidentTable.Update();
                }
                // The incident ID goes back into the ElementData row, so the next receive finds
                // the same incident.
                ed.SourceKey = theRow.IncidentID.ToString();
                ed.SourceRowID = theRow.RowID;
                // Assignments need the incident ID, so they are written after the incident has
                // been saved.
                WriteIncidentAssignmentData(ed, theRow.IncidentID, org.TraxID, itTrans, iTrans);
                // Stores the DisableForInput mask that WriteIncidentTable folded into a property.
                WriteIncidentReferenceData(ed, theRow.IncidentID, itTrans, iTrans);
            }
            edt.Update();

            // keys.Add throws when two ElementData rows point to the same incident, which rolls
            // back the receive.
            IDictionary<int, int> keys = new Dictionary<int, int>();
            foreach (ElementData ed in edt.Rows) {
                keys.Add(Convert.ToInt32(ed.SourceKey), 0);
            }

            incidentTable.Clear();
            // Only external incidents of this organization are candidates for closing.
            incidentTable.FillWithExternalIncidents(org.TraxID);
            foreach (Incident theRow in incidentTable.Rows) {
                if (!keys.ContainsKey(theRow.IncidentID)) {
                    // Incidents that are already obsolete, not in progress and not ending in the
                    // future are left alone, which keeps the end date from an earlier close. All
                    // others are closed now, and their assignments are marked obsolete.
                    if (!(theRow.IsObsolete && !theRow.InProgress && !(theRow.EndDate > DateTime.UtcNow))) {
                        theRow.IsObsolete = true;
                        theRow.InProgress = false;
                        theRow.EndDate = DateTime.UtcNow;
                        // The assignments of a closed incident are loaded and saved on the
                        // Incident transaction.
                        IncidentAssignmentTable iat = new IncidentAssignmentTable();
                        iat.Transaction = iTrans;
                        iat.FillByIncident(theRow.IncidentID);
                        foreach (IncidentAssignment iarow in iat.Rows) {
                            iarow.IsObsolete = true;
                        }
                        iat.Update();
                    }
                }
            }
            incidentTable.Update();
        }

        /// <summary>
        /// Stores the DisableForInput mask as the Description of one IncidentReference, with code
        /// DisableForInput in the incident dictionary category, and creates that reference when
        /// missing.
        /// </summary>
        private void WriteIncidentReferenceData(ElementData ed, int incidentID, DbTransaction itTrans, DbTransaction iTrans) {
            string disableForInput = GetElementPropertyValue(ed, "DisableForInput");
            // An empty or missing property leaves any existing reference with its old value.
            if (!string.IsNullOrEmpty(disableForInput)) {
                IncidentReferenceTable irt = new IncidentReferenceTable();
                irt.Transaction = iTrans;
                irt.FillByCode(incidentID, (int)Enum_ReferenceCategory.IncidentDictionary, "DisableForInput");
                IncidentReference ir = null;
                // FillByCode returns rows for this incident, category and code only.
                if (irt.DataTable.Rows.Count == 0) {
                    ir = irt.AddNewRow();
                    ir.IncidentID = incidentID;
                    ir.ReferenceCategoryID = (int)Enum_ReferenceCategory.IncidentDictionary;
                    ir.Code = "DisableForInput";
                } else {
                    ir = irt[0];
                }
                // The mask is stored as decimal text, for example "17".
                ir.Description = disableForInput;
                irt.Update();
            }
        }

        /// <summary>
        /// Returns the value of one named property for an ElementData row, or null. The property
        /// must be defined exactly once for the row's map and have exactly one data row with a
        /// non-empty value.
        /// </summary>
        private string GetElementPropertyValue(ElementData ed, string propertyName) {
            ElementPropertyTable ept = new ElementPropertyTable();
            // Uses the transaction of the table that holds ed, so values saved earlier in the same
            // uncommitted transaction are visible.
            ept.Transaction = ed.Table.Transaction;
            ept.FillByElementMapAndSourceName(ed.ElementMapID, propertyName);
            // No definition or duplicate definitions give null instead of an error.
            if (ept.DataTable.Rows.Count == 1) {
                ElementProperty mep = ept.Rows[0];
                ElementPropertyDataTable epdt = new ElementPropertyDataTable();
                epdt.Transaction = ed.Table.Transaction;
                epdt.FillByDataIDPropertyID(ed.ElementDataID, mep.ElementPropertyID);
                if (epdt.DataTable.Rows.Count == 1) {
                    ElementPropertyData epd = epdt.Rows[0];
                    // An empty value is treated like a missing one.
                    if (!string.IsNullOrEmpty(epd.PropertyValue)) return epd.PropertyValue; else return null;
                } else return null;
            } else return null;
        }

        /// <summary>
        /// For each child ElementData row of the incident, creates or reuses an assignment and
        /// links it to the incident. The 25-character hash rule is the same as in
        /// WriteTraxAssignmentData. Links of the incident that were not seen become obsolete, and
        /// seen ones are revived.
        /// </summary>
        private void WriteIncidentAssignmentData(ElementData parentEd, int incidentID, int orgTraxID, DbTransaction itTrans, DbTransaction iTrans) {
            TraxAssignmentTable ita = new TraxAssignmentTable();
            ita.Transaction = iTrans;
            IncidentAssignmentTable ia = new IncidentAssignmentTable();
            ia.Transaction = iTrans;

            ElementDataTable edt = new ElementDataTable();
            edt.Transaction = itTrans;
            edt.FillByParent(parentEd.ElementDataID);
            foreach (ElementData ed in edt.Rows) {
                // Long values are shortened to their hash code text exactly as in
                // WriteTraxAssignmentData, so both writers resolve a value to the same assignment.
                string uniqueID = ed.SourceValue;
                if (!string.IsNullOrEmpty(uniqueID) && uniqueID.Length > 25) {
                    uniqueID = uniqueID.GetHashCode().ToString();
                }

                // The full value is still passed as the name.
                TraxAssignment theRow = ita.AddTraxAssignment(orgTraxID, uniqueID, ed.SourceValue, 1, false, false);
                // No third argument is given, so the link is created or updated with a null value
                // for that parameter.
                IncidentAssignment theIARow = ia.AddUpdateIncidentAssignment(incidentID, theRow.TraxID, default(int?));

                ed.SourceKey = theRow.TraxID.ToString();
                ed.SourceRowID = theRow.RowID;
                // The link's RowID is stored on the ElementData row and later identifies which
                // links were seen.
                ed.SourceRelatedRowID = theIARow.RowID;
            }
            edt.Update();

            // keys.Add throws if two child rows were stored with the same link RowID.
            IDictionary<Guid, int> keys = new Dictionary<Guid, int>();
            foreach (ElementData ed in edt.Rows) {
                keys.Add(ed.SourceRelatedRowID, 0);
            }

            ia.Clear();
            // Every link of the incident is reloaded, including links from earlier receives.
            ia.FillByIncident(incidentID);
            foreach (IncidentAssignment theRow in ia.Rows) {
                // Links seen this time are explicitly set not obsolete, which reverses an earlier
                // close.
                if (!keys.ContainsKey(theRow.RowID)) {
                    theRow.IsObsolete = true;
                } else {
                    theRow.IsObsolete = false;
                }
            }
            ia.Update();
        }

        /// <summary>
        /// Upserts each Setting element of the reference message as a PartnerSetting keyed by type,
        /// AppName and Key. The Code element gives the type, with START_INTEGRATION as the default.
        /// START_INTEGRATION settings that are absent from the message are deleted afterwards,
        /// while settings of other types are never purged here.
        /// </summary>
        private void WritePartnerSettingData(XmlNode doc, int partnerInterfaceID, DbTransaction itTrans) {
            XmlNodeList nodeList = doc.SelectNodes("//d:ElledorReference/d:Setting", NamespaceManager);
            PartnerSettingTable pst = new PartnerSettingTable();
            pst.Transaction = itTrans;
            IDictionary<string, int> keys = new Dictionary<string, int>();
            foreach (XmlNode node in nodeList) {
                // Cleared on every pass so that GetSetting finds only this element's row.
                pst.Clear();
                XmlNode aNode = node.SelectSingleNode("d:AppName", NamespaceManager);
                XmlNode kNode = node.SelectSingleNode("d:Key", NamespaceManager);
                XmlNode vNode = node.SelectSingleNode("d:Value", NamespaceManager);
                XmlNode tNode = node.SelectSingleNode("d:Code", NamespaceManager);
                // Used when the element has no Code child.
                int type = (int)PartnerSettingType.START_INTEGRATION;
                // A non-numeric Code throws and rolls back the reference write.
                if (tNode != null) type = Convert.ToInt32(tNode.InnerText);
                // Elements missing AppName, Key or Value are ignored and do not count as seen.
                if (aNode != null && kNode != null && vNode != null) {
                    // GetSetting finds the row by partner, type, application and key.
                    PartnerSetting ps = pst.GetSetting(partnerInterfaceID, type, aNode.InnerText, kNode.InnerText);
                    if (ps == null) {
                        ps = pst.AddNewRow();
                        ps.PartnerInterfaceID = partnerInterfaceID;
                        ps.AppName = aNode.InnerText;
                        ps.Setting = kNode.InnerText;
                        ps.Value = vNode.InnerText;
                        ps.Type = type;
                    } else {
                        ps.Value = vNode.InnerText;
                    }
                    pst.Update();
                    // keys.Add throws when the message repeats the same AppName and Key, even with
                    // different types.
                    keys.Add(ps.AppName + "|" + ps.Setting, ps.PartnerSettingID);
                }
            }
            // The purge compares only AppName|Key. A START_INTEGRATION row whose pair appeared
            // under another type is therefore kept.
            pst.Clear();
            // Only START_INTEGRATION settings are candidates for deletion.
            pst.FillByPartnerInterfaceID(partnerInterfaceID, (int)PartnerSettingType.START_INTEGRATION);
            foreach (PartnerSetting row in pst.Rows) {
                PartnerSetting ps = row;
                if (!keys.ContainsKey(ps.AppName + "|" + ps.Setting)) {
                    ps.DataRow.Delete();
                }
            }
            pst.Update();
        }

        /// <summary>
        /// Replaces every app setting of the organization in the Incident database with the
        /// partner's START_INTEGRATION settings from the Integration database.
        /// </summary>
        private void WriteAppSettingData(int partnerInterfaceID, int orgTraxID, DbTransaction itTrans, DbTransaction iTrans) {
            PartnerSettingTable pst = new PartnerSettingTable();
            pst.Transaction = itTrans;
            // Read through the Integration transaction. These are the rows WritePartnerSettingData
            // keeps in line with reference messages.
            pst.FillByPartnerInterfaceID(partnerInterfaceID, (int)PartnerSettingType.START_INTEGRATION);

            AppSettingTable ast = new AppSettingTable();
            ast.Transaction = iTrans;
            // Every setting of the organization is loaded, whatever its application.
            ast.FillByOrgID(orgTraxID);
            //remove all the orgs appsetting, because everything now comes from the partner
            foreach (AppSetting row in ast.Rows) {
                row.DataRow.Delete();
            }
            // The deletions are saved before any setting is added again.
            ast.Update();

            // The table is cleared before each AddAppSetting, and one Update after the loop saves
            // the rest.
            foreach (PartnerSetting row in pst.Rows) {
                ast.Clear(true);
                ast.AddAppSetting(row.AppName, row.Setting, row.Value, orgTraxID);
            }
            ast.Update();
        }

        /// <summary>
        /// Answers a query with stored ElementData for the partner. Each Filter element names an
        /// element type in its name attribute and may give a key. The matching rows become elements
        /// with Key and Value children under ElledorQuery, returned in a QueryData envelope.
        /// Unknown element names are skipped, and a message without a partner returns an empty
        /// string.
        /// </summary>
        public string QueryData(XmlDocument elledorMsg) {
            string elledorMessage = string.Empty;

            ConnectionFactory cf = new ConnectionFactory("Integration");
            DbConnection conn = cf.Open();
            DbTransaction trans = conn.BeginTransaction();
            try {
                // The transaction is only read through. It is never committed and is disposed in
                // the finally block.
                XmlNode node = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message/m:PartnerInterface", NamespaceManager);
                if (node != null) {
                    PartnerInterfaceTable pit = new PartnerInterfaceTable();
                    pit.Transaction = trans;
                    PartnerInterface pi = pit.LoadByName(node.InnerText);
                    if (pi == null) throw new Exception("Invalid Partner Name, Partner Not Found!");

                    // Filters are handled in document order, and their results are appended in
                    // that order.
                    XmlNodeList filterNodeList = elledorMsg.SelectNodes("//m:ElledorMessage/m:Message/m:Filter", NamespaceManager);

                    // Built on the manager's name table, so the d prefix resolves without extra
                    // setup.
                    XmlDocument elledorQueryDoc = new XmlDocument(NamespaceManager.NameTable);
                    elledorQueryDoc.AppendChild(elledorQueryDoc.CreateElement("d", "ElledorQuery", "urn:example-vendor:document"));
                    XmlNode elledorQueryNode = elledorQueryDoc.SelectSingleNode("d:ElledorQuery", NamespaceManager);
                    foreach (XmlNode filterNode in filterNodeList) {
                        // The name attribute is required. A filter without it makes Value throw on
                        // null.
                        string elementName = filterNode.Attributes["name"].Value;
                        ElementMapTable emt = new ElementMapTable();
                        emt.Transaction = trans;
                        emt.FillByInterfaceMapElementName(pi.InterfaceMapID, elementName);
                        // An element name that is not in the partner's interface map adds nothing.
                        if (emt.DataTable.Rows.Count == 1) {
                            ElementDataTable edt = new ElementDataTable();
                            edt.Transaction = trans;
                            // Without a key attribute, every stored row of the element type is
                            // returned. With one, only rows with that target key.
                            XmlAttribute keyAttr = filterNode.Attributes["key"];
                            if (keyAttr == null) edt.FillByPartnerElementMap(pi.PartnerInterfaceID, emt[0].ElementMapID);
                            else {
                                string key = keyAttr.Value;
                                edt.FillByTargetKey(pi.PartnerInterfaceID, emt[0].ElementMapID, key);
                            }
                            foreach (ElementData ed in edt.Rows) {
                                // Created in the namespace that d resolves to, which is what
                                // EncodeElledorMessage's //d:ElledorQuery selection needs.
                                XmlElement keyNode = elledorQueryDoc.CreateElement("d", elementName, NamespaceManager.LookupNamespace("d"));
                                XmlElement xmlKeyNode = elledorQueryDoc.CreateElement("d:Key", "urn:example-vendor:document");
                                xmlKeyNode.InnerText = ed.TargetKey;
                                keyNode.AppendChild(xmlKeyNode);
                                XmlElement valueNode = elledorQueryDoc.CreateElement("d:Value", "urn:example-vendor:document");
                                valueNode.InnerText = ed.TargetValue;
                                keyNode.AppendChild(valueNode);
                                elledorQueryNode.AppendChild(keyNode);
                            }
                        }
                    }
                    // The whole ElledorQuery element, including its own tag, goes inside the
                    // envelope's Message element.
                    elledorMessage = EncodeElledorMessage(MessageHandler.MessageType.QueryData, elledorQueryDoc, "ElledorQuery");
                }
            } catch {
                trans.Rollback();
                throw;
            } finally {
                trans.Dispose();
                trans = null;
                cf.ReturnConnection(conn);
            }
            return elledorMessage;
        }

        /// <summary>
        /// Orders HistoryKey objects by ActivityDate, earliest first. ArrayList.Sort is not stable,
        /// so groups with equal dates may come out in any order.
        /// </summary>
        public class HistorySortClass : System.Collections.IComparer {
            int System.Collections.IComparer.Compare(object x, object y) {
                HistoryKey c1 = (HistoryKey)x;
                HistoryKey c2 = (HistoryKey)y;
                // The casts throw when the list holds anything other than HistoryKey objects.
                return DateTime.Compare(c1.ActivityDate, c2.ActivityDate);
            }
        }

        /// <summary>
        /// Pairs history and medical history rows that share an incident trax ID and an activity
        /// date. Each ID stays int.MinValue until a row of its kind is found.
        /// </summary>
        protected class HistoryKey {
            /// <summary>
            /// int.MinValue marks "not set", and ReceiveCreateElledorDocument_History turns it into
            /// 0.
            /// </summary>
            int _incidentTraxID = int.MinValue;
            DateTime _activityDate = DateTime.MinValue;
            int _historyID = int.MinValue;
            int _medicalID = int.MinValue;

            public HistoryKey(int incidentTraxID, DateTime activityDate) {
                _incidentTraxID = incidentTraxID;
                _activityDate = activityDate;
            }

            public int IncidentTraxID {
                get { return _incidentTraxID; }
            }
            public DateTime ActivityDate {
                get { return _activityDate; }
            }
            public int HistoryID {
                get { return _historyID; }
                set { _historyID = value; }
            }
            public int MedicalID {
                get { return _medicalID; }
                set { _medicalID = value; }
            }
        }

        /// <summary>
        /// Groups the history and medical history rows of the data set by incident trax ID plus
        /// activity date text, keeps the first ID of each kind per group, and returns the groups
        /// sorted by date. Example: a history row and a medical row for trax 7 at the same instant
        /// form one group with both IDs. A medical row at another time forms its own group with
        /// HistoryID int.MinValue.
        /// </summary>
        protected ArrayList ProcessIncidentHistory(DataSet set) {
            IDictionary<string, HistoryKey> keyDict = new Dictionary<string, HistoryKey>();

            IncidentTraxHistoryTable itht = new IncidentTraxHistoryTable();
            itht.ImportFromDataSet(set);
            IncidentTraxMedicalHistoryTable itmht = new IncidentTraxMedicalHistoryTable();
            itmht.ImportFromDataSet(set);

            foreach (IncidentTraxHistory ith in itht.Rows) {
                // Dates are written in XML UTC form, so equal instants give the same key text.
                string activityDate = XmlConvert.ToString(ith.ActivityDate, XmlDateTimeSerializationMode.Utc);
                string key = ith.IncidentTraxID + "|" + activityDate;
                // A new group is created on the first row with this trax and date.
                if (!keyDict.ContainsKey(key)) {
                    keyDict[key] = new HistoryKey(ith.IncidentTraxID, ith.ActivityDate);
                }
                HistoryKey hk = keyDict[key];
                // Only the first row of each kind per group is kept. Later rows with the same trax
                // and date are ignored.
                if (hk.HistoryID == int.MinValue) {
                    hk.HistoryID = ith.IncidentTraxHistoryID;
                }
            }

            foreach (IncidentTraxMedicalHistory itmh in itmht.Rows) {
                string activityDate = XmlConvert.ToString(itmh.ActivityDate, XmlDateTimeSerializationMode.Utc);
                string key = itmh.IncidentTraxID + "|" + activityDate;
                if (!keyDict.ContainsKey(key)) {
                    keyDict[key] = new HistoryKey(itmh.IncidentTraxID, itmh.ActivityDate);
                }
                HistoryKey hk = keyDict[key];
                if (hk.MedicalID == int.MinValue) {
                    hk.MedicalID = itmh.IncidentTraxMedicalHistoryID;
                }
            }

            // The dictionary order is discarded. Only the sort below decides the order.
            ArrayList al = new ArrayList();
            foreach (HistoryKey hk in keyDict.Values) {
                al.Add(hk);
            }
            // Sorting puts messages in activity order for CreateIncidentMessages.
            IComparer c = new HistorySortClass();                        
            al.Sort(c);

            return al;
        }

        /// <summary>
        /// Returns the TraxIDs of subscriptions that have no row in the set's IncidentTrax table,
        /// as boxed ints.
        /// </summary>
        protected ArrayList ProcessSubscribeTrax(DataSet set) {
            ArrayList responseList = new ArrayList();

            SubscribeTraxTable st = new SubscribeTraxTable();
            st.ImportFromDataSet(set);
            // The set must contain an IncidentTrax table. A missing one makes Select throw on
            // null.
            DataTable itt = set.Tables["IncidentTrax"];
            foreach (SubscribeTrax tmp in st.Rows) {
                // The filter compares TraxID with the number formatted into the expression.
                DataRow[] rows = itt.Select(string.Format("TraxID = {0}", tmp.TraxID));
                if (rows.Length == 0) {
                    responseList.Add(tmp.TraxID);
                }
            }
            return responseList;
        }

        //this function calls the replication fill method, then calls the xsl from the ElledorDocument
        public void CreateIncidentMessages(XmlDocument inElledorMsg, IDictionary<string, IDictionary<int, int>> keyDict) {
            // Each history group and each subscription becomes its own message. Queuing happens in
            // ProcessElledorMessage, which commits separately, while this transaction covers only
            // the lookups.
            ConnectionFactory cf = new ConnectionFactory("Integration");
            DbConnection conn = cf.Open();
            DbTransaction trans = conn.BeginTransaction();
            try {
                XmlNode messageNode = inElledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message", NamespaceManager);
                // The MessageQueue text is the service name used to find each partner's
                // InterfaceService.
                XmlNode messageQueue = inElledorMsg.SelectSingleNode("//m:ElledorMessage/m:MessageQueue", NamespaceManager);
                if (messageQueue == null) throw new Exception("Invalid ElledorMessage!  MessageQueue node missing!");
                string serviceName = messageQueue.InnerText;
                XmlNode orgNode = inElledorMsg.SelectSingleNode("//m:ElledorMessage/m:MessageOrigin/m:Organization", NamespaceManager);
                // The origin organization decides which partners receive the messages.
                if (orgNode == null) throw new Exception("Invalid ElledorMessage for CreateIncidentMessages message type!  Organization Node Not Found!");
                string identityCode = orgNode.SelectSingleNode("m:IdentityCode", NamespaceManager).InnerText;
                string stateTerritoryCode = orgNode.SelectSingleNode("m:StateTerritoryCode", NamespaceManager).InnerText;
                string type = orgNode.SelectSingleNode("m:TypeCode", NamespaceManager).InnerText;

                PartnerInterfaceView piView = new PartnerInterfaceView();
                piView.Transaction = trans;
                // Every partner of the origin organization is found. At least one must exist.
                piView.FillByOrganization(stateTerritoryCode, type, identityCode);
                if (piView.DataTable.Rows.Count == 0)
                    throw new Exception(string.Format("CreateIncidentMessages - PartnerInterfaceView(s) record not found!  StateTerritory={0} Type={1} IdentityCode={2}", stateTerritoryCode, type, identityCode));

                // The schema is taken from the incident XSD embedded in the data-access assembly
                // before any data is read.
                DataSet set = new DataSet();
                //Incident Schema - all from command server
                using (System.IO.Stream stream = typeof(Elledor.DataAccess.Common.Table).Assembly.GetManifestResourceStream("Elledor.DataAccess.xml.incident.xsd")) {
                    set.ReadXmlSchema(stream);
                }
                // DateTime columns are switched to UTC before ReadXml, so the values read stay in
                // UTC.
                foreach (DataTable tmp in set.Tables) {
                    foreach (DataColumn dc in tmp.Columns) {
                        if (dc.DataType == typeof(DateTime)) dc.DateTimeMode = DataSetDateTime.Utc;
                    }
                }
                // Only the content of Message is read as data set XML.
                StringReader sread = new StringReader(messageNode.InnerXml);
                set.ReadXml(sread);
                // Cleared after reading, so later WriteXml output has no namespace when the XSL
                // transforms read it.
                set.Namespace = string.Empty;
                //we want one message per incident, in case the messages hit multiple partners and different custom handlers
                ArrayList aHistory = ProcessIncidentHistory(set);
                // One message is built per history group, in activity date order.
                foreach (HistoryKey hk in aHistory) {
                    // History messages go only to the first partner row. Subscriptions below go to
                    // every row.
                    DataRow theRow = piView.DataTable.Rows[0];
                    int partnerInterfaceID = (int)theRow[PartnerInterface.C_PARTNERINTERFACEID];

                    // History and medical IDs of int.MinValue reach the stylesheet as 0.
                    XmlDocument elledorMsg = ReceiveCreateElledorDocument_History(set, hk.HistoryID, hk.MedicalID, keyDict);
                    // Partner mapping runs through this method's Integration transaction.
                    elledorMsg = ReceivePartnerKeysValues(elledorMsg, partnerInterfaceID, trans);

                    StringWriter sw = new StringWriter();
                    XmlWriterSettings xmlSettings = new XmlWriterSettings();
                    xmlSettings.OmitXmlDeclaration = true;
                    xmlSettings.Indent = false;
                    XmlWriter xw = XmlWriter.Create(sw, xmlSettings);
                    // Writes the document's content without a declaration, so it can be placed
                    // inside Message.
                    elledorMsg.WriteContentTo(xw);
                    xw.Flush();
                    xw.Close();

                    MessageHandler mh = new MessageHandler();
                    // The header comes from MessageHandler, and the status and body are filled in
                    // below.
                    XmlDocument doc = mh.CreateElledorMessage(MessageHandler.MessageType.SendCreateIncidentMessages);
                    XmlNode resNode = doc.SelectSingleNode("//m:ElledorMessage/m:MessageStatus", this.NamespaceManager);
                    resNode.InnerText = MessageHandler.MessageType.SendCreateIncidentMessages.ToString() + " Successful";
                    resNode = doc.SelectSingleNode("//m:ElledorMessage/m:Message", this.NamespaceManager);
                    // The patient document becomes the content of the envelope's Message element.
                    resNode.InnerXml = sw.ToString();

                    // Each message commits on its own. Messages queued before a later failure stay
                    // queued, even though this transaction rolls back.
                    ProcessElledorMessage(doc, partnerInterfaceID, serviceName);
                }

                //Now do the subscriptions, to feed any/multiple partners with an update
                ArrayList aSubscribe = ProcessSubscribeTrax(set);
                // Every unmatched subscription is sent to every partner of the organization.
                foreach (int subTraxID in aSubscribe) {
                    // Each partner gets its own mapped copy, because ElementData differs between
                    // partners.
                    foreach (DataRow theRow in piView.DataTable.Rows) {
                        int partnerInterfaceID = (int)theRow[PartnerInterface.C_PARTNERINTERFACEID];

                        // The TraxUpdate stylesheet selects data for one subscribed trax.
                        XmlDocument elledorMsg = ReceiveCreateElledorDocument_TraxUpdate(set, subTraxID, keyDict);
                        elledorMsg = ReceivePartnerKeysValues(elledorMsg, partnerInterfaceID, trans);

                        StringWriter sw = new StringWriter();
                        XmlWriterSettings xmlSettings = new XmlWriterSettings();
                        xmlSettings.OmitXmlDeclaration = true;
                        xmlSettings.Indent = false;
                        XmlWriter xw = XmlWriter.Create(sw, xmlSettings);
                        elledorMsg.WriteContentTo(xw);
                        xw.Flush();
                        xw.Close();

                        MessageHandler mh = new MessageHandler();
                        XmlDocument doc = mh.CreateElledorMessage(MessageHandler.MessageType.SendCreateIncidentMessages);
                        XmlNode resNode = doc.SelectSingleNode("//m:ElledorMessage/m:MessageStatus", this.NamespaceManager);
                        resNode.InnerText = MessageHandler.MessageType.SendCreateIncidentMessages.ToString() + " Successful";
                        resNode = doc.SelectSingleNode("//m:ElledorMessage/m:Message", this.NamespaceManager);
                        resNode.InnerXml = sw.ToString();

                        ProcessElledorMessage(doc, partnerInterfaceID, serviceName);
                    }
                }
                // Commits the lookups once every message has been handed on.
                trans.Commit();
            } catch (Exception ex) {
                // The error and stack trace are written to the Application log under CommandServer
                // before rethrowing.
                trans.Rollback();
                string msg = ex.Message + "\r\n" + ex.StackTrace;
                EventLog el = new EventLog();
                el.Log = "Application";
                el.Source = "CommandServer";
                el.WriteEntry(msg, EventLogEntryType.Error);
                el.Close();
                // throw ex restarts the stack trace at this point. The logged text above keeps the
                // original one.
                throw ex;
            } finally {
                trans.Dispose();
                trans = null;
                cf.ReturnConnection(conn);
            }
        }

        /// <summary>
        /// Queues a ElledorPatient message for the partner's enabled "PatientUpdate" service as
        /// envelope, stream and QUEUED queue row, committing in its own transaction. Services using
        /// the POST transfer method are then sent at once.
        /// </summary>
        public void ProcessElledorMessage(XmlDocument elledorMsg, int partnerInterfaceID, string serviceName) {
            // Uses its own connection, so queuing commits independently of the caller's
            // transaction.
            ConnectionFactory cf = new ConnectionFactory("Integration");
            DbConnection conn = cf.Open();
            DbTransaction trans = conn.BeginTransaction();
            // Stays 0 unless a queue row is written.
            int messageQueueID = 0;
            int interfaceServiceID = 0;
            // Stays empty for an unknown service, so no POST follows.
            string transferMethod = string.Empty;
            try {
                //need to get the interface service
                InterfaceServiceTable st = new InterfaceServiceTable();
                st.Transaction = trans;
                // The service is looked up by name and partner.
                InterfaceService s = st.LoadByServiceNameAndPartner(serviceName, partnerInterfaceID);
                if (s != null)
                {
                    interfaceServiceID = s.InterfaceServiceID;
                    transferMethod = s.TransferMethod;

                    XmlNode msgNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message", this.NamespaceManager);
                    // A disabled service commits nothing. Its transaction is disposed without a
                    // commit.
                    if (s != null && s.IsEnabled) {
                        //need to do some processing based on the service used
                        if (s.ServiceName == "PatientUpdate" && msgNode != null && msgNode.FirstChild.LocalName == "ElledorPatient") {
                            // Only a PatientUpdate service whose message starts with an
                            // ElledorPatient element is queued. Other services or content are
                            // ignored.
                            MessageEnvelopeTable met = new MessageEnvelopeTable();
                            met.Transaction = trans;
                            MessageEnvelope me = met.AddNewRow();
                            XmlNode theNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:MessageType", this.NamespaceManager);
                            me.MessageType = theNode.InnerText;
                            theNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:MessageDateTime", this.NamespaceManager);
                            // MessageDateTime must parse with Convert.ToDateTime, or the queue
                            // write rolls back.
                            me.MessageDateTime = Convert.ToDateTime(theNode.InnerText);
                            met.Update();

                            MessageStreamTable mst = new MessageStreamTable();
                            mst.Transaction = trans;
                            MessageStream ms = mst.AddNewRow();
                            ms.MessageEnvelopeID = me.MessageEnvelopeID;
                            // The stream stores Message's inner XML, so the sender later loads the
                            // patient document itself.
                            ms.Stream = msgNode.InnerXml;
                            mst.Update();

                            MessageQueueTable mqt = new MessageQueueTable();
                            mqt.Transaction = trans;
                            MessageQueue mq = mqt.AddNewRow();
                            mq.InterfaceServiceID = s.InterfaceServiceID;
                            mq.MessageEnvelopeID = me.MessageEnvelopeID;
                            // New queue rows start as QUEUED. SendVictimMessage sets SENT.
                            mq.Status = "QUEUED";
                            mqt.Update();
                            // Committed before the ID is read. The queue row is durable even if
                            // posting fails afterwards.
                            trans.Commit();

                            messageQueueID = mq.MessageQueueID;
                        }
                    }
                } else {
                    // An unknown service rolls back at once and leaves nothing queued.
                    trans.Rollback();
                }
            } catch (Exception ex) {
                trans.Rollback();
                throw ex;
            } finally {
                trans.Dispose();
                trans = null;
                cf.ReturnConnection(conn);
            }
            // Posting happens after the queue transaction is released. SendVictimMessage loads the
            // row again in a new transaction, and an ID of 0 loads nothing unless such a row
            // exists.
            if (transferMethod == "POST") {
                SendVictimMessage(messageQueueID, interfaceServiceID, partnerInterfaceID);
            }
        }

        /// <summary>
        /// Sends every QUEUED message of the named service to the partner named in
        /// MessageDestination. No transaction is used.
        /// </summary>
        public void SendPartnerVictimData(XmlDocument elledorMsg) {

            // MessageDestination must hold a partner name. A missing node throws.
            XmlNode destNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:MessageDestination", this.NamespaceManager);
            PartnerInterfaceTable pit = new PartnerInterfaceTable();
            PartnerInterface pi = pit.LoadByName(destNode.InnerText);
            if (pi == null) throw new Exception("Invalid Partner Name, Partner Not Found!");

            //need to get the service
            XmlNode q = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:MessageQueue", this.NamespaceManager);
            string serviceName = q.InnerText;
            InterfaceServiceTable st = new InterfaceServiceTable();
            // The service comes from the MessageQueue text and must exist for the partner.
            InterfaceService s = st.LoadByServiceNameAndPartner(serviceName, pi.PartnerInterfaceID);  
            if (s == null) throw new Exception("SendPartnerVictimData - InterfaceService record not found!");

            MessageQueueTable mqt = new MessageQueueTable();
            // Only rows still QUEUED are sent.
            mqt.Fill(s.InterfaceServiceID, "QUEUED");
            foreach (MessageQueue mq in mqt.Rows) {
                // A null transaction means each queue row is saved without a transaction.
                SendVictimMessage(mq, s, pi, null);
            }
        }

        /// <summary>
        /// Fills PatientListByIncident from the PII fields found in the message, passing null for
        /// each missing field, and returns the rows as a SendPatientData message. These paths use
        /// the m prefix down to the PII fields.
        /// </summary>
        public XmlDocument SendPatientData(XmlDocument elledorMsg) {
            XmlNode identityCodeNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message/m:ElledorPatient/m:Person/m:PII/m:IdentityCode", this.NamespaceManager);
            XmlNode ssnNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message/m:ElledorPatient/m:Person/m:PII/m:SocialSecurityNumber", this.NamespaceManager);
            XmlNode mmnNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message/m:ElledorPatient/m:Person/m:PII/m:MothersMaidenName", this.NamespaceManager);
            XmlNode fnNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message/m:ElledorPatient/m:Person/m:PII/m:FirstName", this.NamespaceManager);
            XmlNode lnNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message/m:ElledorPatient/m:Person/m:PII/m:LastName", this.NamespaceManager);
            XmlNode dlNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message/m:ElledorPatient/m:Person/m:PII/m:DriverLicense/m:Number", this.NamespaceManager);
            XmlNode dsNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message/m:ElledorPatient/m:Person/m:PII/m:DriverLicense/m:StateCode", this.NamespaceManager);

            // The seven values are passed in a fixed order: identity code, license number and
            // state, SSN, mother's maiden name, first name and last name.
            PatientListByIncident view = new PatientListByIncident();
            view.Fill(
                identityCodeNode == null ? null : identityCodeNode.InnerText, 
                dlNode == null ? null : dlNode.InnerText, 
                dsNode == null ? null : dsNode.InnerText,
                ssnNode == null ? null : ssnNode.InnerText, 
                mmnNode == null ? null : mmnNode.InnerText,
                fnNode == null ? null : fnNode.InnerText, 
                lnNode == null ? null : lnNode.InnerText);

            if (view == null && view.DataTable.Rows.Count <= 0) throw new Exception("SendPatientData - Patient or Evacuee record not found!");
            // The result table's XML is wrapped by the DataTable overload.
            return SendPatientData(view.DataTable);
        }

        /// <summary>
        /// Loads the partner, service and queue row by key in one transaction, and sends only when
        /// all three exist. Otherwise it commits without doing anything.
        /// </summary>
        public void SendVictimMessage(int messageQueueID, int interfaceServiceID, int partnerInterfaceID) {
            ConnectionFactory cf = new ConnectionFactory("Integration");
            DbConnection conn = cf.Open();
            DbTransaction trans = conn.BeginTransaction();
            try {

                PartnerInterfaceTable pit = new PartnerInterfaceTable();
                pit.Transaction = trans;
                // Each lookup is by primary key, so it yields one row or none.
                pit.FillByPk(partnerInterfaceID);
                InterfaceServiceTable ist = new InterfaceServiceTable();
                ist.Transaction = trans;
                ist.FillByPk(interfaceServiceID);
                MessageQueueTable mqt = new MessageQueueTable();
                mqt.Transaction = trans;
                mqt.FillByPk(messageQueueID);
                // Any missing row skips sending quietly.
                if (pit.Rows.Count == 1 && ist.Rows.Count == 1 && mqt.Rows.Count == 1) {
                    SendVictimMessage(mqt[0], ist[0], pit[0], trans);
                }

                // Commits the SENT status written by the overload below.
                trans.Commit();
            } catch (Exception ex) {
                trans.Rollback();
                throw ex;
            } finally {
                trans.Dispose();
                trans = null;
                cf.ReturnConnection(conn);
            }
        }

        /// <summary>
        /// Sends a queued message when the service's MethodName is VersusAddUpdateName. The stored
        /// stream is loaded as the patient document and passed with the partner's organization ID
        /// and the service URI. The queue row is then marked SENT with the processing time, and the
        /// handler's return text is kept as ErrorMessage.
        /// </summary>
        public void SendVictimMessage(MessageQueue mq, InterfaceService s, PartnerInterface pi, DbTransaction trans) {
            MessageEnvelopeTable met = new MessageEnvelopeTable();
            met.Transaction = trans;
            met.FillByPk(mq.MessageEnvelopeID);

            // A queue row whose envelope or stream is missing stays QUEUED.
            if (met.DataTable.Rows.Count == 1) {
                MessageEnvelope me = met[0];

                MessageStreamTable mst = new MessageStreamTable();
                mst.Transaction = trans;
                mst.Fill(me.MessageEnvelopeID);

                if (mst.DataTable.Rows.Count == 1) {
                    // Other method names leave the row QUEUED, so it is picked up again by the
                    // next SendPartnerVictimData.
                    if (s.MethodName == "VersusAddUpdateName") {
                        XmlDocument elledorMsg = new XmlDocument();
                        // The stream must be a single well-formed element, as
                        // ProcessElledorMessage stores it.
                        elledorMsg.LoadXml(mst[0].Stream);
                        VersusHandler vh = new VersusHandler();
                        // Whatever text the handler returns is stored as ErrorMessage, even when
                        // the send succeeds.
                        string versusOut = vh.SendAddUpdateName(elledorMsg, pi.OrganizationID, s.URI);
                        mq.ProcessedDate = DateTime.UtcNow;
                        mq.ErrorMessage = versusOut;
                        mq.Status = "SENT";
                        // Saved through the queue row's own table, and therefore under whatever
                        // transaction that table carries.
                        mq.Table.Update();
                    }
                }
            }
        }

        /// <summary>
        /// Wraps a DataTable's XML in a new SendPatientData message. The table is written without
        /// declaration or indentation and placed as the content of Message.
        /// </summary>
        public XmlDocument SendPatientData(DataTable dt) {
            //Create ElledorMessage Doc
            MessageHandler mh = new MessageHandler();
            MessageHandler.MessageType msgtype = MessageHandler.MessageType.SendPatientData;
            // Header and status come from MessageHandler. This method fills only Message.
            XmlDocument doc = mh.CreateElledorMessage(msgtype);

            //Build the string builder for the result
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.OmitXmlDeclaration = true;
            xmlSettings.Indent = false;
            XmlWriter sw = XmlWriter.Create(sb, xmlSettings);
            dt.WriteXml(sw);
            sw.Flush();
            sw.Close();

            //Insert into ElledorMessage doc
            XmlNode messageNode = doc.SelectSingleNode("//m:ElledorMessage/m:Message", this.NamespaceManager);
            // Replaces any content Message had with the table XML.
            messageNode.InnerXml = sb.ToString();

            XmlNode node = doc.SelectSingleNode("//m:ElledorMessage/m:MessageID", this.NamespaceManager);

            return doc;
        }

        /// <summary>
        /// Writes each service row of the partner and service as an element named after the view's
        /// table, with one document-namespace child per column. Null columns become empty elements.
        /// The result has no surrounding root, and ReceiveMessageDestination inserts it raw.
        /// </summary>
        private string GetMessageDestination(string partnerName, string serviceName, DbTransaction trans)
        {
            PartnerInterfaceServiceView piView = new PartnerInterfaceServiceView();
            piView.Transaction = trans;
            // Filtered by partner name and service name, as given in the message.
            piView.FillByPartnerServiceName(partnerName, serviceName);

            StringBuilder sb = new StringBuilder();
            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.CloseOutput = true;
            xmlSettings.OmitXmlDeclaration = true;
            XmlWriter writer = null;
            try
            {
                writer = XmlWriter.Create(sb, xmlSettings);

                string namespaceDocument = "urn:example-vendor:document";
                foreach (System.Data.DataRow row in piView.DataTable.Rows)
                {
                    writer.WriteStartElement(piView.TableName, namespaceDocument);
                    for (int i = 0; i < piView.DataTable.Columns.Count; i++)
                    {
                        string columnName = piView.DataTable.Columns[i].ColumnName;
                        // A non-null value must be a string, or the cast throws.
                        if (row[i] != DBNull.Value)
                        {
                            writer.WriteElementString(columnName, namespaceDocument, (string)row[i]);
                        }
                        else
                        {
                            writer.WriteStartElement(columnName, namespaceDocument);
                            writer.WriteEndElement();
                        }
                    }
                    writer.WriteEndElement();
                }
            }
            finally
            {
                writer.Close();
            }

            return sb.ToString();
        }

        /// <summary>
        /// Reports both connection pools inside a Pools element. IncidentModel and IntegrationModel
        /// each hold their factory's Status text, appended as it is without escaping.
        /// </summary>
        public string ReceiveConnectionStatus() {
            StringBuilder sb = new StringBuilder();
            sb.Append("<Pools>");
            ConnectionFactory cf = new ConnectionFactory("Incident");
            sb.Append("<IncidentModel>");
            // Status is read without opening a connection. Only a factory is created.
            sb.Append(cf.Status());
            sb.Append("</IncidentModel>");
            // this module
            cf = new ConnectionFactory("Integration");
            sb.Append("<IntegrationModel>");
            sb.Append(cf.Status());
            sb.Append("</IntegrationModel>");
            sb.Append("</Pools>");
            return sb.ToString();
        }

        #region ElledorDocument
        private enum ElledorDocumentTrax {
            Responder,
            Team,
            Equipment,
            Victim,
            Unknown
        }
        #endregion        
    }
}
