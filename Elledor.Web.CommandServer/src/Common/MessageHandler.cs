/*
 * Receives XML envelope messages as strings through three public entry points, SendMessageHandler,
 * ReceiveMessageHandler and NotifyMessageHandler, and parses each one. It then reads the
 * MessageType element and passes the parsed document to a private handler chosen for that type.
 * Each handler does its work, mostly by delegating to IntegrationHandler, IncidentDataHandler or
 * other data classes, and returns a response envelope. CreateElledorMessage builds that envelope
 * from an embedded template, stamps the type and UTC time on it, and WriteXml serializes it. Any
 * exception in a handler becomes an error envelope from CreateElledorErrorMessage and is written
 * to the Application event log. Static state (the privilege flag, the queue event subscription and
 * the cached MAC address) is set once and shared by all requests; merged incident data also fires
 * that queue event on a separate thread.
 */
namespace Elledor.Web.Common {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Diagnostics;
    using System.IO;
    using System.Net.NetworkInformation;
    using System.Reflection;
    using System.Security.Cryptography.X509Certificates;
    using System.ServiceModel;
    using System.Text;
    using System.Threading;
    using System.Web.Services.Description;
    using System.Xml;
    using System.Xml.Linq;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Elledor.DataAccess.Model.Incident;
    using Elledor.App.Command.Remoting;
    using Elledor.DataAccess.Common;
    using Elledor.DataAccess.Model.Integration;
    using Elledor.DataAccess.Replication;
    using Elledor.DataAccess.Views.Integration;
    using Elledor.Message;
using System.Web;

    /// <summary>
    /// An instance holds only a lazily created namespace manager, so instances are cheap to make
    /// and any number can exist; SendLegacyIncidentDataHandler creates extra ones just to build
    /// envelopes. All other state is static and shared by every instance and every request thread.
    /// </summary>
    public class MessageHandler {
        /// <summary>
        /// Read by SendIncidentDataHandler, ReceiveIncidentData and
        /// ReceiveExternalReferenceDataHandler. While it is false those handlers skip the
        /// IntegrationHandler.AllowOperation call entirely. The static constructor is the only
        /// place that sets it to true.
        /// </summary>
        private static bool _checkPrivileges = false;

        #region //--- enums

        /// <summary>
        /// Member names are written into response envelopes through ToString, and MessageTypes
        /// lists them, so renaming a member changes what callers receive. The dispatch switches
        /// compare the incoming text against string literals, not against these members. A type
        /// such as ReceiveEMSystemsVersionData or ReceivePivSubscriberFiles is accepted there even
        /// though it is not declared here.
        /// </summary>
        public enum MessageType {
            SendTestConnection,
            ReceiveDateTime,
            SendPartnerVictimData,
            SendIncidentData,
            SendLegacyIncidentData,
            SendCreateIncidentMessages,
            SendMessageException,
            ReceiveIncidentData,
            ReceiveReferenceData,
            ReceiveExternalReferenceData,
            SendPartnerReferenceData,
            SendPartnerIncidentData,
            ReceivePartnerIntegrationData,
            ReceivePartnerIncidentData,
            ReceiveXslTransform,
            ReceiveXpathExpression,
            ReceivePartnerInterfaceData,
            NotifyGetExternalReferenceData,
            NotifySendIncidentData,
            NotifyReceiveIncidentData,
            NotifyQueueIncidentData,
            NotifyUpdatePartnerInterfaceData,
            ReceivePartnerMessageCounts,
            SendMessageError,
            ReceiveMessageError,
            NotifyMessageError,
            QueueMessageError,
            SendESiPartnerVictimData,
            SendEMSPartnerVictimData,
            SendDeltaPartnerVictimData,
            ReceiveEMSystemsConfigData,
            ReceiveEMSystemsIncidentData,
            ItProcessPatient,
            SendPatientData,
            ReceiveConnectionStatus,
            ReceiveIvConfig,
            QueryData,
            ReceiveMessageDestination
        }

        #endregion //--- enums

        #region //--- fields

        /// <summary>
        /// Cache for GetPhysicalAddress. The empty string means no address has been found yet, and
        /// every request thread shares this one value.
        /// </summary>
        private static string _physicalAddress = string.Empty;

        // Setting enable call-backs for MessageQueueProcess.  
        static MessageHandler()
        {
            // Runs once per AppDomain, before the first use of the class.
            // QueueEventHandler.QueueEvent is subscribed only when EnableQueue is set; without it
            // _queueEvent stays null and FireQueueEvent returns at once. A settings change made
            // after start-up has no effect until the AppDomain restarts.
            if (Elledor.Web.CommandServer.Properties.Settings.Default.EnableQueue)
                QueueEvent += new QueueEventDelegate(QueueEventHandler.QueueEvent);

            // The CheckPrivileges setting is copied once into the static field, so it is not read
            // again on later requests.
            if (Elledor.Web.CommandServer.Properties.Settings.Default.CheckPrivileges) _checkPrivileges = true;
        }

        /// <summary>
        /// The result is never negative. A configured timeout of 30 is returned as 30, while 0 or
        /// -5 both give 0.
        /// </summary>
        internal static int GetElledorMessageTimeout()
        {
            if (Elledor.Web.CommandServer.Properties.Settings.Default.ElledorMessageTimeout > 0)
                return Elledor.Web.CommandServer.Properties.Settings.Default.ElledorMessageTimeout; 
            else 
                return 0;
        }

        /// <summary>
        /// Stays null until the NamespaceManager property is first read on this instance.
        /// </summary>
        private XmlNamespaceManager _namespaceManager = null;

        #endregion //--- fields

        #region //--- properties

        /// <summary>
        ///     Get NamespaceManager for this component
        /// </summary>
        public XmlNamespaceManager NamespaceManager {
            // Every XPath query in this class uses the m and d prefixes, so the manager returned
            // here must bind both of them. Otherwise SelectSingleNode throws an XPathException for
            // an undefined prefix.
            get {
                // Fetched on the first read and then reused by this instance. The getter takes no
                // lock.
                if (_namespaceManager == null) _namespaceManager = Elledor.Message.ElledorMessage.InitNamespaces;
                return _namespaceManager;
            }
        }

        #endregion //--- properties

        #region //--- events
        /// <summary>
        /// Backing delegate list for QueueEvent. It is null when there are no subscribers, which is
        /// what FireQueueEvent checks before it starts a thread.
        /// </summary>
        private static event QueueEventDelegate _queueEvent = null;

        public static event QueueEventDelegate QueueEvent
        {
            // A compare-and-swap loop. It reads the current list, combines it with the new
            // handler, and CompareExchange installs the result only if the field still holds the
            // list that was read. If another thread changed the list in between, the loop retries
            // with the value CompareExchange returned, so concurrent subscriptions are never lost
            // and no lock is needed.
            add
            {
                QueueEventDelegate currentHandler = _queueEvent;
                QueueEventDelegate prev;
                do
                {
                    prev = currentHandler;
                    QueueEventDelegate next = (QueueEventDelegate)Delegate.Combine(prev, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref _queueEvent, next, prev);
                }
                while (currentHandler != prev);
            }
            // The same retry loop as add, using Delegate.Remove. Removing a handler that is not
            // subscribed leaves the list unchanged. Removing the last handler sets the field back
            // to null, which stops FireQueueEvent from starting threads.
            remove
            {
                QueueEventDelegate currentHandler = _queueEvent;
                QueueEventDelegate prev;
                do
                {
                    prev = currentHandler;
                    QueueEventDelegate next = (QueueEventDelegate)Delegate.Remove(prev, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref _queueEvent, next, prev);
                }
                while (currentHandler != prev);
            }
        }
        #endregion //--- events

        #region //-- web methods ----
        /// <summary>
        ///     Returns the set of MessageTypes
        /// </summary>
        public string MessageTypes() {
            // Builds the fragment in enum declaration order, for example
            // <m:MessageTypes><m:Type>SendTestConnection</m:Type>…</m:MessageTypes>. It declares
            // no namespace for the m prefix, so the string parses only when embedded in a context
            // that already binds m.
            StringBuilder sb = new StringBuilder();
            sb.Append("<m:MessageTypes>");
            string[] arr = Enum.GetNames(typeof(MessageHandler.MessageType));
            for (int i = 0; i < arr.Length; i++) {
                sb.Append("<m:Type>");
                sb.Append(arr[i]);
                sb.Append("</m:Type>");
            }
            sb.Append("</m:MessageTypes>");
            return sb.ToString();
        }

        /// <summary>
        ///     Handles SendMessage web requests.
        /// </summary>
        public string SendMessageHandler(string input) {

            // Log incoming message.
            if (Elledor.Web.CommandServer.Properties.Settings.Default.EnableInputLog && input.Length < 4096) {
                // Only runs when EnableInputLog is on and the input is under 4096 characters;
                // longer messages are never logged. Because of the && order, a null input throws
                // NullReferenceException here, outside the try, when logging is on. When logging
                // is off, the null reaches StringReader inside the try and comes back as an error
                // envelope instead.
                EventLog eventLog = new EventLog();
                eventLog.Log = "Application";
                eventLog.Source = "CommandServer";
                // MaskSecrets replaces the text of every Password element with *** before the
                // message reaches the event log.
                eventLog.WriteEntry(MaskSecrets(input), EventLogEntryType.Information);
                eventLog.Close();
            }

            string output = string.Empty;
            // process the incoming messageType
            string messageType = string.Empty;
            try {
                StringReader stringReader = new StringReader(input);
                XmlDocument inElledorMsg = new XmlDocument();
                // With no resolver, the parser does not fetch external DTDs or entities that the
                // incoming text refers to.
                inElledorMsg.XmlResolver = null;
                // Malformed XML throws XmlException here. The catch below turns it into a
                // SendMessageError envelope in which messageType is still empty.
                inElledorMsg.Load(stringReader);

                // Determine the correct message handler to call.
                XmlNode node = inElledorMsg.SelectSingleNode("//m:ElledorMessage/m:MessageType", NamespaceManager);
                // If node not found, return an error message
                if (node != null) {
                    messageType = node.InnerText;
                    #region switch MessageType
                    // The string switch is ordinal and case-sensitive, so "sendIncidentData" falls
                    // to the default branch and gets an "Invalid Message Type Specified" error
                    // envelope.
                    switch (messageType) {
                        #region case SendIncidentData
                        case "SendIncidentData":
                            output = this.SendIncidentDataHandler(inElledorMsg);
                            break;
                        #endregion //case SendIncidentData
                        #region case SendLegacyIncidentData
                        case "SendLegacyIncidentData":
                            output = this.SendLegacyIncidentDataHandler(inElledorMsg);
                            break;
                        #endregion //case SendLegacyIncidentData
                        #region case SendPartnerVictimData
                        case "SendPartnerVictimData":
                            output = this.SendPartnerVictimData(inElledorMsg);
                            break;
                        #endregion //case SendPartnerVictimData
                        #region case SendPatientData
                        case "SendPatientData":
                            output = this.SendPatientData(inElledorMsg);
                            break;
                        #endregion //case SendPatientData
                        #region case TestConnection
                        case "SendTestConnection":
                            output = this.SendTestConnectionHandler(inElledorMsg);
                            break;
                        #endregion //case TestConnection
                        #region case SendPartnerReferenceData
                        case "SendPartnerReferenceData":
                            output = this.SendPartnerReferenceDataHandler(inElledorMsg);
                            break;
                        #endregion //case SendPartnerReferenceData
                        #region case SendPartnerIncidentData
                        case "SendPartnerIncidentData":
                            output = this.SendPartnerIncidentDataHandler(inElledorMsg);
                            break;
                        #endregion //case SendPartnerIncidentData
                        #region case SendEMSPartnerVictimData
                        case "SendEMSPartnerVictimData":
                            output = this.SendEMSPartnerVictimDataHandler(inElledorMsg);
                            break;
                        #endregion //case SendEMSPartnerVictimData
                        #region case SendDeltaPartnerVictimData
                        case "SendDeltaPartnerVictimData":
                            output = SendDeltaHandler(inElledorMsg);
                            break;
                        #endregion //case SendDeltaPartnerVictimData
                        #region case SendMessageException
                        case "SendMessageException":
                            output = SendMessageException(inElledorMsg);
                            break;
                        #endregion //case SendMessageException

                        #region default case
                        default:
                            output = this.CreateElledorErrorMessage(MessageType.SendMessageError, "Invalid Message Type Specified");
                            break;
                        #endregion //default case
                    }
                    #endregion //switch MessageType
                }
                else {
                    output = this.CreateElledorErrorMessage(MessageType.SendMessageError, "Message Type Not Specified");
                }
            }
            catch (Exception e) {
                // The returned error text holds the message type, the exception message and one
                // level of inner exception message. The stack traces go only into the event log
                // entry, appended after the envelope, and are not sent back to the caller. A
                // failure inside CreateElledorErrorMessage itself is not caught here.
                StringBuilder msg = new StringBuilder();
                msg.Append(messageType);
                msg.Append("\r\n Exception: ");
                msg.Append(e.Message);
                if (e.InnerException != null) {
                    msg.Append("\r\n Inner Exception: ");
                    msg.Append(e.InnerException.Message);
                }
                StringBuilder stack = new StringBuilder();
                stack.Append("\r\n Stack Trace: ");
                stack.Append(e.StackTrace);
                if (e.InnerException != null) {
                    stack.Append("\r\n Inner Stack Trace: ");
                    stack.Append(e.InnerException.StackTrace);
                }
                output = this.CreateElledorErrorMessage(MessageType.SendMessageError, msg.ToString());
                EventLog eventLog = new EventLog();
                eventLog.Log = "Application";
                eventLog.Source = "CommandServer";
                eventLog.WriteEntry(output + stack.ToString(), EventLogEntryType.Error);
                eventLog.Close();
                return output;
            }
            return output;
        }
        #endregion //-- methods

        #region // --- internal methods
        /// <summary>
        /// Not reached from the dispatch switches. Any exception from
        /// IntegrationHandler.CreateIncidentMessages propagates to the caller, and the success
        /// envelope is built only after that call returns.
        /// </summary>
        internal string SendCreateIncidentMessages(XmlDocument elledorMsg, IDictionary<string, IDictionary<int, int>> keyDict) {
            IntegrationHandler intHandler = new IntegrationHandler();
            intHandler.CreateIncidentMessages(elledorMsg, keyDict);
            XmlDocument response = this.CreateElledorMessage(MessageType.SendCreateIncidentMessages);
            XmlNode resNode = response.SelectSingleNode("//m:ElledorMessage/m:MessageStatus", NamespaceManager);
            resNode.InnerText = MessageType.SendCreateIncidentMessages.ToString() + " Successful";
            return MessageHandler.WriteXml(response);
        }

        /// <summary>
        /// The flow is: optional privilege check, load the schema, force UTC on date columns, read
        /// the Message payload, merge it, signal listeners, fire the queue event, then reply. When
        /// the Message element is missing or empty, the method writes nothing, signals nobody, and
        /// still replies "Update Successful". NotifyQueueIncidentData also calls this method with
        /// an envelope it builds itself.
        /// </summary>
        internal string SendIncidentDataHandler(XmlDocument elledorMsg) {
            if (_checkPrivileges) {
                IntegrationHandler intHandler = new IntegrationHandler();
                // The refusal is returned as a SendMessageError envelope rather than thrown, so
                // the dispatcher logs nothing for it.
                if (!intHandler.AllowOperation(elledorMsg, 1)) {
                    String errorMsg = "Organization Not Permitted to Send Incident Data to InterTrax Server!";
                    return this.CreateElledorErrorMessage(MessageType.SendMessageError, errorMsg);
                }
            }
            XmlNode oNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message", NamespaceManager);
            if (oNode != null && !string.IsNullOrEmpty(oNode.InnerXml)) {
                DataSet ds = new DataSet();

                // The schema is loaded before the data so that ReadXml fills the tables and column
                // types defined in the incident.xsd resource of the Table type's assembly, rather
                // than inferring them from the payload.
                using (System.IO.Stream schemaStream =
                    typeof(Table).Assembly.GetManifestResourceStream("Elledor.DataAccess.xml.incident.xsd"))
                    ds.ReadXmlSchema(schemaStream);

                //--- we want all datetime to be of DateTimeKind.UTC
                foreach (DataTable table in ds.Tables) {
                    foreach (DataColumn column in table.Columns) {
                        if (column.DataType == typeof(DateTime)) column.DateTimeMode = DataSetDateTime.Utc;
                    }
                }

                // InnerXml keeps the payload's markup, so the dataset's XML appears as child
                // elements of Message.
                StringReader sr = new StringReader(oNode.InnerXml);
                ds.ReadXml(sr);

                // This calls IncidentDataHandler.UpdateCS which merges dataset into SQL
                IncidentDataHandler incidentDataHandler = new IncidentDataHandler();
                // The merge runs on the caller's thread, and any exception from it propagates to
                // the dispatcher's catch. The returned key dictionary goes unchanged into the
                // queue event arguments.
                IDictionary<string, IDictionary<int, int>> keyDict = incidentDataHandler.UpdateCS(ds);

                //--- signal other client services that new data has arrived.
                RemotingUtil.SignalCommand();
                // Starts a separate thread and returns at once. The response below does not wait
                // for queue handlers, and failures in those handlers cannot change it.
                FireQueueEvent(keyDict, elledorMsg);
            }

            // The same success reply is built whether or not any data was merged.
            XmlDocument response = this.CreateElledorMessage(MessageType.SendIncidentData);
            XmlNode resNode = response.SelectSingleNode("//m:ElledorMessage/m:MessageStatus", NamespaceManager);
            resNode.InnerText = "Update Successful";
            return MessageHandler.WriteXml(response);
        }

        /// <summary>
        /// Opens transactions on the Integration and Incident connections. For each partner
        /// interface of the origin organization, it clones the Message payload, remaps coded values
        /// and keys on the clone, and lets IntegrationHandler run it as a "PatientUpdate". All
        /// partners share the two transactions, so one failure rolls back the work for every
        /// partner. When there is no Message element, the method skips everything and still replies
        /// "Update Successful".
        /// </summary>
        private string SendLegacyIncidentDataHandler(XmlDocument inElledorMsg) {
            XmlNode oNode = inElledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message", NamespaceManager);
            if (oNode != null) {
                ConnectionFactory integrationConnectionFactory = new ConnectionFactory("Integration");
                DbConnection integrationConnection = integrationConnectionFactory.Open();
                // Both transactions are begun before the try block. Each lookup that is given one
                // of them reads inside that unit of work.
                DbTransaction integrationTransaction = integrationConnection.BeginTransaction();

                ConnectionFactory incidentConnectionFactory = new ConnectionFactory("Incident");
                DbConnection incidentConnection = incidentConnectionFactory.Open();
                DbTransaction incidentTransaction = incidentConnection.BeginTransaction();

                try {
                    IntegrationHandler inHdlr = new IntegrationHandler();
                    // Passed to ProcessElledorMessage for every partner interface. This string is
                    // not a MessageType member.
                    string messageType = "PatientUpdate";

                    XmlNode organizationNode = inElledorMsg.SelectSingleNode("//m:ElledorMessage/m:MessageOrigin/m:Organization", NamespaceManager);
                    // Thrown inside the try, so both transactions roll back and the error is
                    // logged here. The rethrown exception is then logged a second time by
                    // SendMessageHandler's catch.
                    if (organizationNode == null) throw new Exception("Invalid ElledorMessage for CreateIncidentMessages message type!  Organization Node Not Found!");
                    // A missing IdentityCode, StateTerritoryCode or TypeCode child makes
                    // SelectSingleNode return null. The InnerText access then throws
                    // NullReferenceException, which takes the same rollback path.
                    string identityCode = organizationNode.SelectSingleNode("m:IdentityCode", NamespaceManager).InnerText;
                    string stateTerritoryCode = organizationNode.SelectSingleNode("m:StateTerritoryCode", NamespaceManager).InnerText;
                    string type = organizationNode.SelectSingleNode("m:TypeCode", NamespaceManager).InnerText;

                    PartnerInterfaceView partnerInterface = new PartnerInterfaceView();
                    partnerInterface.Transaction = integrationTransaction;
                    partnerInterface.FillByOrganization(stateTerritoryCode, type, identityCode);
                    // No partner interface for the origin organization counts as a failure, not an
                    // empty success.
                    if (partnerInterface.DataTable.Rows.Count == 0) throw new Exception(string.Format("CreateIncidentMessages - PartnerInterfaceView(s) record not found!  StateTerritory={0} Type={1} IdentityCode={2}", stateTerritoryCode, type, identityCode));

                    // This selects the same node as oNode above. It is only read from, never
                    // changed, because every edit goes to a per-partner clone.
                    XmlNode sourceMessageNode = inElledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message", NamespaceManager);
                    foreach (DataRow row in partnerInterface.DataTable.Rows) {
                        // A deep clone for each partner keeps one partner's remapped values out of
                        // the next partner's copy. Relative XPath queries still work on the clone
                        // while it is detached from the document.
                        XmlNode elledorMessageNode = sourceMessageNode.CloneNode(true);
                        // ... If found, it must be remapped as an internal trax value for the partner
                        int partnerInterfaceId = (int)row[PartnerInterface.C_PARTNERINTERFACEID];

                        // The gender code is replaced only when ElementDataView finds exactly one
                        // ReferenceGender row for this partner. With zero or several matches, the
                        // original value is kept. This view is filled without either open
                        // transaction.
                        XmlNode node = elledorMessageNode.SelectSingleNode("d:ElledorPatient/d:Person/d:PII/d:Gender/d:Value", NamespaceManager);
                        if (node != null) {
                            ElementDataView ed = new ElementDataView();
                            ed.FillBySourceCode("ReferenceGender", node.InnerText, partnerInterfaceId);
                            if (ed.DataTable.Rows.Count == 1) {
                                string traxValue = (string)ed.DataTable.Rows[0]["SourceValue"];
                                node.InnerText = traxValue;
                            }
                        }

                        // Uses the same exactly-one-row rule as the gender mapping, applied to the
                        // ReferenceTriagePriority element data.
                        node = elledorMessageNode.SelectSingleNode("d:ElledorPatient/d:IncidentMedicalHistory/d:TriagePriority/d:Value", NamespaceManager);
                        if (node != null) {
                            ElementDataView ed = new ElementDataView();
                            ed.FillBySourceCode("ReferenceTriagePriority", node.InnerText, partnerInterfaceId);
                            if (ed.DataTable.Rows.Count == 1) {
                                string traxValue = (string)ed.DataTable.Rows[0]["SourceValue"];
                                node.InnerText = traxValue;
                            }
                        }

                        //--- get the incident assignment record for TraxID using trax backend
                        XmlNode parentNode = elledorMessageNode.SelectSingleNode("d:ElledorPatient/d:IncidentAssignment", NamespaceManager);
                        // SourceValue must hold a GUID string. Any other non-empty text makes new
                        // Guid throw FormatException, which rolls back both transactions. An empty
                        // value skips the lookup entirely.
                        if (parentNode != null) {
                            XmlNode subNode = parentNode.SelectSingleNode("d:SourceValue", NamespaceManager);
                            if (subNode != null) {
                                string traxIdentity = subNode.InnerText;
                                if (!string.IsNullOrEmpty(traxIdentity)) {
                                    IncidentAssignmentTable incidentAssignmentTable = new IncidentAssignmentTable();
                                    incidentAssignmentTable.Transaction = incidentTransaction;
                                    incidentAssignmentTable.FillByLk(new Guid(traxIdentity));
                                    // When exactly one assignment matches, its AssignmentTraxID
                                    // goes into SourceKey and its IncidentID into
                                    // Incident/SourceKey. Either node must exist, or the InnerText
                                    // assignment throws NullReferenceException.
                                    if (incidentAssignmentTable.DataTable.Rows.Count == 1) {
                                        IncidentAssignment incidentAssignment = incidentAssignmentTable[0];

                                        XmlNode keyNode = parentNode.SelectSingleNode("d:SourceKey", NamespaceManager);
                                        keyNode.InnerText = incidentAssignment.AssignmentTraxID.ToString();

                                        XmlNode incidentKeyNode = parentNode.SelectSingleNode("d:Incident/d:SourceKey", NamespaceManager);
                                        incidentKeyNode.InnerText = incidentAssignment.IncidentID.ToString();
                                    }
                                    else {
                                        // Fallback when the assignment GUID does not match exactly
                                        // one row. The incident is then looked up by the
                                        // ExternalIncident SourceValue GUID, and its IncidentID is
                                        // written into that node's SourceKey. This IncidentTable
                                        // lookup is not given the incident transaction.
                                        XmlNode incidentNode = elledorMessageNode.SelectSingleNode("d:ElledorPatient/d:Incident/d:ExternalIncident", NamespaceManager);
                                        if (incidentNode != null) {
                                            XmlNode incidentSubNode = incidentNode.SelectSingleNode("d:SourceValue", NamespaceManager);
                                            if (incidentSubNode != null) {
                                                string incidentTraxIdentity = incidentSubNode.InnerText;
                                                if (!string.IsNullOrEmpty(incidentTraxIdentity)) {
                                                    IncidentTable incidentTable = new IncidentTable();
                                                    incidentTable.FillByLk(new Guid(incidentTraxIdentity));
                                                    if (incidentTable.DataTable.Rows.Count == 1) {
                                                        Incident incident = incidentTable[0];
                                                        XmlNode keyNode = incidentNode.SelectSingleNode("d:SourceKey", NamespaceManager);
                                                        keyNode.InnerText = incident.IncidentID.ToString();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        //--- get the transport equipment record for TraxID using trax backend
                        XmlNode equipmentNode = elledorMessageNode.SelectSingleNode("d:ElledorPatient/d:IncidentMedicalHistory/d:TransportEquipment/d:Organization", NamespaceManager);
                        if (equipmentNode != null) {
                            XmlNode organizationSubNode = equipmentNode.SelectSingleNode("d:SourceValue", NamespaceManager);
                            if (organizationSubNode != null) {
                                string traxIdentity = organizationSubNode.InnerText;
                                if (!string.IsNullOrEmpty(traxIdentity)) {
                                    ElementDataView ed = new ElementDataView();
                                    ed.Transaction = integrationTransaction;
                                    ed.FillBySourceValue("TraxOrganization", traxIdentity, partnerInterfaceId);
                                    if (ed.DataTable.Rows.Count == 1) {
                                        TraxOrganizationTable traxOrganizationTable = new TraxOrganizationTable();
                                        traxOrganizationTable.Transaction = incidentTransaction;
                                        // Convert.ToInt32 accepts a numeric value or numeric text.
                                        // Anything else throws and rolls back both transactions.
                                        traxOrganizationTable.FillByPk(Convert.ToInt32(ed.DataTable.Rows[0][ElementData.C_SOURCEKEY]));
                                        if (traxOrganizationTable.DataTable.Rows.Count == 1) {
                                            TraxOrganization traxOrganization = traxOrganizationTable[0];
                                            XmlNode keyNode = equipmentNode.SelectSingleNode("d:SourceKey", NamespaceManager);
                                            keyNode.InnerText = traxOrganization.TraxID.ToString();
                                        }
                                    }
                                }
                            }
                        }

                        //--- get the from assignment record for TraxID using trax backend
                        XmlNode fromNode = elledorMessageNode.SelectSingleNode("d:ElledorPatient/d:IncidentHistory/d:FromAssignment", NamespaceManager);
                        if (fromNode != null) {
                            XmlNode subNode = fromNode.SelectSingleNode("d:SourceValue", NamespaceManager);
                            if (subNode != null) {
                                string traxIdentity = subNode.InnerText;
                                if (!string.IsNullOrEmpty(traxIdentity)) {
                                    IncidentAssignmentTable incidentAssignmentTable = new IncidentAssignmentTable();
                                    incidentAssignmentTable.Transaction = incidentTransaction;
                                    incidentAssignmentTable.FillByLk(new Guid(traxIdentity));
                                    if (incidentAssignmentTable.DataTable.Rows.Count == 1) {
                                        IncidentAssignment incidentAssignment = incidentAssignmentTable[0];
                                        XmlNode keyNode = fromNode.SelectSingleNode("d:SourceKey", NamespaceManager);
                                        keyNode.InnerText = incidentAssignment.AssignmentTraxID.ToString();
                                    }
                                }
                            }
                        }

                        //--- get the to assignment record for TraxID using trax backend
                        XmlNode toNode = elledorMessageNode.SelectSingleNode("d:ElledorPatient/d:IncidentHistory/d:ToAssignment", NamespaceManager);
                        if (toNode != null) {
                            XmlNode subNode = toNode.SelectSingleNode("d:SourceValue", NamespaceManager);
                            if (subNode != null) {
                                string traxIdentity = subNode.InnerText;
                                if (!string.IsNullOrEmpty(traxIdentity)) {
                                    IncidentAssignmentTable incidentAssignmentTable = new IncidentAssignmentTable();
                                    incidentAssignmentTable.Transaction = incidentTransaction;
                                    incidentAssignmentTable.FillByLk(new Guid(traxIdentity));
                                    if (incidentAssignmentTable.DataTable.Rows.Count == 1) {
                                        IncidentAssignment incidentAssignment = incidentAssignmentTable[0];
                                        XmlNode keyNode = toNode.SelectSingleNode("d:SourceKey", NamespaceManager);
                                        keyNode.InnerText = incidentAssignment.AssignmentTraxID.ToString();
                                    }
                                }
                            }
                        }

                        XmlDocument xmlDocument = new XmlDocument();
                        // The clone's children become the new document's content. They must form a
                        // single root element, or the InnerXml setter throws XmlException.
                        xmlDocument.InnerXml = elledorMessageNode.InnerXml;
                        // Key and value remapping for the partner runs inside the integration
                        // transaction and returns a new document rather than changing xmlDocument.
                        XmlDocument elledorMessage = inHdlr.ReceivePartnerKeysValues(xmlDocument, partnerInterfaceId, integrationTransaction);
                        StringWriter writer = new StringWriter();
                        // The settings match WriteXml: no XML declaration and no indenting. That
                        // lets the string be inserted below as InnerXml without a declaration
                        // inside an element.
                        XmlWriterSettings settings = new XmlWriterSettings();
                        settings.OmitXmlDeclaration = true;
                        settings.Indent = false;
                        XmlWriter xmlWriter = XmlWriter.Create(writer, settings);
                        elledorMessage.WriteContentTo(xmlWriter);
                        xmlWriter.Flush();
                        xmlWriter.Close();

                        // A fresh handler is used only to build the template envelope. Its
                        // namespace manager comes from the same InitNamespaces source as this
                        // instance's.
                        MessageHandler messageHandler = new MessageHandler();
                        XmlDocument createResponse = messageHandler.CreateElledorMessage(MessageType.SendCreateIncidentMessages);
                        XmlNode createNode = createResponse.SelectSingleNode("//m:ElledorMessage/m:MessageStatus", NamespaceManager);
                        createNode.InnerText = MessageType.SendCreateIncidentMessages.ToString() + " Successful";

                        createNode = createResponse.SelectSingleNode("//m:ElledorMessage/m:Message", NamespaceManager);
                        createNode.InnerXml = writer.ToString();

                        // Runs once per partner interface, with the remapped payload wrapped in a
                        // SendCreateIncidentMessages envelope.
                        inHdlr.ProcessElledorMessage(createResponse, partnerInterfaceId, messageType);
                    }
                    // Both commits happen only after every partner has been processed. Integration
                    // is committed first, then Incident.
                    integrationTransaction.Commit();
                    incidentTransaction.Commit();
                }
                catch (Exception ex) {
                    // Both transactions are rolled back before logging, and then the exception is
                    // rethrown. The caller receives no success reply and the dispatcher's catch
                    // produces the error envelope.
                    integrationTransaction.Rollback();
                    incidentTransaction.Rollback();

                    string errorMsg = ex.Message + "\r\n" + ex.StackTrace;
                    EventLog eventLog = new EventLog();
                    eventLog.Log = "Application";
                    eventLog.Source = "CommandServer";
                    eventLog.WriteEntry(errorMsg, EventLogEntryType.Error);
                    eventLog.Close();

                    throw ex;
                }
                finally {
                    // Runs on success and on failure. It disposes both transactions and hands each
                    // connection back to the factory that opened it.
                    integrationTransaction.Dispose();
                    integrationTransaction = null;
                    integrationConnectionFactory.ReturnConnection(integrationConnection);

                    incidentTransaction.Dispose();
                    incidentTransaction = null;
                    incidentConnectionFactory.ReturnConnection(incidentConnection);
                }
            }

            XmlDocument response = this.CreateElledorMessage(MessageType.SendIncidentData);
            XmlNode resNode = response.SelectSingleNode("//m:ElledorMessage/m:MessageStatus", NamespaceManager);
            resNode.InnerText = "Update Successful";
            return MessageHandler.WriteXml(response);
        }

        /// <summary>
        /// Ignores the incoming message. It only proves that the template loads and the envelope
        /// round-trips.
        /// </summary>
        private string SendTestConnectionHandler(XmlDocument elledorMsg) {
            XmlDocument response = this.CreateElledorMessage(MessageType.SendTestConnection);
            XmlNode resNode = response.SelectSingleNode("//m:ElledorMessage/m:MessageStatus", NamespaceManager);
            resNode.InnerText = "Test Connection Successful";
            return MessageHandler.WriteXml(response);
        }

        /// <summary>
        /// The status text says SendPartnerConfigData, not the message type name. Anything that
        /// checks for the status string has to match this exact wording.
        /// </summary>
        private string SendPartnerReferenceDataHandler(XmlDocument elledorMsg) {
            IntegrationHandler intHandler = new IntegrationHandler();
            intHandler.SendPartnerReferenceData(elledorMsg);
            XmlDocument response = this.CreateElledorMessage(MessageType.SendPartnerReferenceData);
            XmlNode resNode = response.SelectSingleNode("//m:ElledorMessage/m:MessageStatus", NamespaceManager);
            resNode.InnerText = "SendPartnerConfigData Successful";
            return MessageHandler.WriteXml(response);
        }

        private string SendPartnerIncidentDataHandler(XmlDocument elledorMsg) {
            IntegrationHandler intHandler = new IntegrationHandler();
            intHandler.SendPartnerIncidentData(elledorMsg);
            XmlDocument response = this.CreateElledorMessage(MessageType.SendPartnerIncidentData);
            XmlNode resNode = response.SelectSingleNode("//m:ElledorMessage/m:MessageStatus", NamespaceManager);
            resNode.InnerText = "SendPartnerIncidentData Successful";
            return MessageHandler.WriteXml(response);
        }

        /// <summary>
        /// Always loads the InterfaceService row with primary key 3 as the target service. The
        /// Message payload must exist and must have a single root element. Otherwise the oNode
        /// access or the InnerXml setter throws, and the dispatcher returns an error envelope.
        /// </summary>
        private string SendEMSPartnerVictimDataHandler(XmlDocument elledorMsg) {
            
            InterfaceServiceTable interfacesService = new InterfaceServiceTable();
            interfacesService.FillByPk(3);
            InterfaceService emsService = interfacesService[0];

            XmlNode oNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message", NamespaceManager);
            XmlDocument msgDoc = new XmlDocument();
            msgDoc.InnerXml = oNode.InnerXml;
            EMSystemsHandler.SendPartnerVictimData(msgDoc, emsService);

            XmlDocument response = this.CreateElledorMessage(MessageType.SendEMSPartnerVictimData);
            XmlNode resNode = response.SelectSingleNode("//m:ElledorMessage/m:MessageStatus", NamespaceManager);
            resNode.InnerText = "SendEMSPartnerVictimData Successful";
            return MessageHandler.WriteXml(response);
        }

        /// <summary>
        /// Handles the Delta call for processing triage events over-riding the default Delta Events
        /// </summary>
        /// <param name="elledorMsg">Xml document with incoming message and params</param>
        /// <returns> The response back to the calling Xserver</returns>
        private string SendDeltaHandler(XmlDocument elledorMsg) {

            #region // -- initialize Delta URL params and message
            // All three settings come from MessageDestination/d:ElledorPartner in the incoming
            // message, not from configuration.
            string deltaDefaultURL = null;
            string deltaDefaultUserName = null;
            string deltaDefaultPassword = null;
            XmlNode routeNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:MessageDestination/d:ElledorPartner", NamespaceManager);
            if (routeNode != null) {
                XmlNode node = routeNode.SelectSingleNode("d:URI", NamespaceManager);
                if (node != null) deltaDefaultURL = node.InnerText;
                node = routeNode.SelectSingleNode("d:UserName", NamespaceManager);
                if (node != null) deltaDefaultUserName= node.InnerText;
                node = routeNode.SelectSingleNode("d:Password", NamespaceManager);
                if (node != null) deltaDefaultPassword = node.InnerText;
            }

            string output;
            // Only a missing element leaves its value null. An element that is present but empty
            // gives an empty string and passes this check.
            if (deltaDefaultUserName != null && deltaDefaultPassword != null && deltaDefaultURL != null) {
                XmlNode oNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message", NamespaceManager);
                // InnerText flattens any markup in Message, so the Delta handler receives only its
                // text content.
                string input = oNode.InnerText;
                DeltaHandler deltaHandler = new DeltaHandler(deltaDefaultURL, deltaDefaultUserName, deltaDefaultPassword);
                // Each returned error is wrapped as <Response>…</Response>. Because the result is
                // assigned through InnerText, the tags are escaped as text and do not become child
                // elements. Errors {"a","b"} become the text
                // "<Response>a</Response><Response>b</Response>" and a "Failed" status, while an
                // empty array gives an empty Message and a "Successful" status.
                string[] errors = deltaHandler.ProcessWithErrorReporting(input);
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < errors.Length; i++) {
                    sb.Append("<Response>" + errors[i] + "</Response>");
                }
                XmlDocument response = this.CreateElledorMessage(MessageType.SendDeltaPartnerVictimData);
                oNode = response.SelectSingleNode("//m:ElledorMessage/m:Message", NamespaceManager);
                oNode.InnerText = sb.ToString();
                oNode = response.SelectSingleNode("//m:ElledorMessage/m:MessageStatus", NamespaceManager);
                if (errors.Length == 0)
                    oNode.InnerText = "SendDeltaPartnerVictimData Successful";
                else
                    oNode.InnerText = "SendDeltaPartnerVictimData Failed";

                output = WriteXml(response);
            }
            else {
                // A missing URL, user name or password is reported with the
                // SendDeltaPartnerVictimData type rather than SendMessageError.
                output = this.CreateElledorErrorMessage(MessageType.SendDeltaPartnerVictimData, "SendDeltaPartnerVictimData Failed!  URL, Username, or Password Not Specified!");
            }
            #endregion //-- URL, message and response
            return output;
        }

        /// <summary>
        /// Records the whole incoming envelope, via OuterXml, as a new MessageException row linked
        /// to the queue id given in MessageID. Without a MessageID element nothing is stored, yet
        /// the reply still reads "SendMessageException Successful".
        /// </summary>
        private string SendMessageException(XmlDocument elledorMsg) {
            string output = null;

            #region - get MessageProcessingException parameters
            XmlNode oNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:MessageID", NamespaceManager);
            if (oNode != null) {
                // Non-numeric or out-of-range text throws FormatException or OverflowException.
                // The dispatcher turns either into an error envelope before any row is added.
                int messageQueueID = Convert.ToInt32(oNode.InnerText);
                MessageExceptionTable messageExceptionTable = new MessageExceptionTable();
                MessageException messageException = messageExceptionTable.AddNewRow();
                messageException.ElledorMessage = elledorMsg.OuterXml;
                messageException.MessageQueueID = messageQueueID;
                messageExceptionTable.Update();
            }
            #endregion - end of add Message Exception

            XmlDocument response = CreateElledorMessage(MessageType.SendMessageException, NamespaceManager);
            oNode = response.SelectSingleNode("//m:ElledorMessage/m:MessageStatus", NamespaceManager);
            oNode.InnerText = "SendMessageException Successful";

            output = WriteXml(response);
            return output;
        } 
        #endregion // --- internal methods


        #region //-- web methods ----
        /// <summary>
        ///     Handles ReceiveMessage web requests.
        /// </summary>
        public string ReceiveMessageHandler(string input) {

            // Log incoming message.
            if (Elledor.Web.CommandServer.Properties.Settings.Default.EnableInputLog && input.Length < 4096) {
                EventLog eventLog = new EventLog();
                eventLog.Log = "Application"; 
                eventLog.Source = "CommandServer";
                eventLog.WriteEntry(MaskSecrets(input), EventLogEntryType.Information);
                eventLog.Close();
            }

            string output = string.Empty;
            // process the incoming messageType
            string messageType = string.Empty;
            // Created only for the two PIV message types. Each request gets its own instance.
            PIVHandler pivHandler = null;
            try {
                StringReader stringReader = new StringReader(input);
                XmlDocument inElledorMsg = new XmlDocument();
                // As in SendMessageHandler, external DTD and entity references in the input are
                // not resolved.
                inElledorMsg.XmlResolver = null;
                inElledorMsg.Load(stringReader);

                // Determine the correct message handler to call.
                XmlNode node = inElledorMsg.SelectSingleNode("//m:ElledorMessage/m:MessageType", NamespaceManager);
                // If node not found, return an error message
                if (node != null) {
                    messageType = node.InnerText;
                    #region switch MessageType
                    // Uses the same ordinal, case-sensitive string matching as SendMessageHandler.
                    // Unknown types get a ReceiveMessageError envelope.
                    switch (messageType) {
                        #region case ReceiveIncidentData
                        case "ReceiveIncidentData":
                            output = this.ReceiveIncidentData(inElledorMsg);
                            break;
                        #endregion //case ReceiveIncidentData
                        #region case ReferenceData
                        case "ReceiveReferenceData":
                            output = this.ReceiveReferenceDataHandler(inElledorMsg);
                            break;
                        #endregion //case ReferenceData
                        #region case External ReferenceData
                        case "ReceiveExternalReferenceData":
                            output = this.ReceiveExternalReferenceDataHandler(inElledorMsg);
                            break;
                        #endregion //case External ReferenceData
                        #region case ReceiveDateTime
                        case "ReceiveDateTime":
                            output = this.ReceiveDateTimeHandler(inElledorMsg);
                            break;
                        #endregion //case ReceiveDateTime
                        #region case ReceivePartnerIntegrationData
                        case "ReceivePartnerIntegrationData":
                            output = this.ReceivePartnerIntegrationData(inElledorMsg);
                            break;
                        #endregion //case ReceivePartnerIntegrationData
                        #region case ReceivePartnerIncidentData
                        case "ReceivePartnerIncidentData":
                            output = this.ReceivePartnerIncidentData(inElledorMsg);
                            break;
                        #endregion //case ReceivePartnerIncidentData
                        #region case ReceiveXpathExpression
                        case "ReceiveXpathExpression":
                            output = this.ReceiveXpathExpression(inElledorMsg);
                            break;
                        #endregion //case ReceiveXpathExpression
                        #region case ReceiveXslTransform
                        case "ReceiveXslTransform":
                            output = this.ReceiveXslTransform(inElledorMsg);
                            break;
                        #endregion //case ReceiveXslTransform
                        #region case ReceivePartnerInterfaceData
                        case "ReceivePartnerInterfaceData":
                            output = this.ReceivePartnerInterfaceData(inElledorMsg);
                            break;
                        #endregion //case ReceivePartnerInterfaceData
                        #region case ReceivePartnerMessageCounts
                        case "ReceivePartnerMessageCounts":
                            output = this.ReceivePartnerMessageCounts(inElledorMsg);
                            break;
                        #endregion //case ReceivePartnerMessageCounts
                        #region case ReceiveEMSystemsConfigData
                        case "ReceiveEMSystemsConfigData":
                            output = EMSystemsHandler.ReceiveEMSystemsConfigData(inElledorMsg);
                            break;
                        #endregion //case ReceiveEMSystemsConfigData
                        #region case ReceiveEMSystemsIncidentData
                        case "ReceiveEMSystemsIncidentData":
                            output = EMSystemsHandler.ReceiveEMSystemsIncidentData(inElledorMsg);
                            break;
                        #endregion //case ReceiveEMSystemsIncidentData
                        #region case Receive EMTrack Version Data
                        case "ReceiveEMSystemsVersionData":
                            output = EMSystemsHandler.ReceiveEMSystemsVersionData(inElledorMsg);
                            break;
                        #endregion //case ReceiveEMSystemsVersionData
                        #region case ReceiveConectionStatus
                        case "ReceiveConnectionStatus":
                            output = ReceiveConnectionStatus(inElledorMsg);
                            break;
                        #endregion //case ReceiveConectionStatus
                        #region case ReceiveMessageDestination
                        case "ReceiveMessageDestination":
                            output = ReceiveMessageDestination(inElledorMsg);
                            break;
                        #endregion //case ReceiveMessageDestination
                        #region case ReceivePivSubscriberFiles
                        case "ReceivePivSubscriberFiles":
                            pivHandler = new PIVHandler();
                            output = pivHandler.ReceivePivSubscriberFiles(inElledorMsg);
                            break;
                        #endregion //case ReceivePivSubscriberFiles
                        #region case ReceiveIvConfig
                        case "ReceiveIvConfig":
                            pivHandler = new PIVHandler();
                            output = pivHandler.ReceiveIvConfig(inElledorMsg);
                            break;
                        #endregion //case ReceiveIvConfig
                        #region case QueryData
                        case "QueryData":
                            output = this.QueryData(inElledorMsg);
                            break;
                        #endregion //case QueryData
                        #region default case
                        default:
                            output = this.CreateElledorErrorMessage(MessageType.ReceiveMessageError, "Invalid Message Type Specified");
                            break;
                        #endregion //default case
                    }
                    #endregion //switch MessageType
                }
                else {
                    output = this.CreateElledorErrorMessage(MessageType.ReceiveMessageError, "Message Type Not Specified");
                }
            }
            catch (Exception e) {
                StringBuilder msg = new StringBuilder();
                msg.Append(messageType);
                msg.Append("\r\n Exception: ");
                msg.Append(e.Message);
                if (e.InnerException != null) {
                    msg.Append("\r\n Inner Exception: ");
                    msg.Append(e.InnerException.Message);
                }
                StringBuilder stack = new StringBuilder();
                stack.Append("\r\n Stack Trace: ");
                stack.Append(e.StackTrace);
                if (e.InnerException != null) {
                    stack.Append("\r\n Inner Stack Trace: ");
                    stack.Append(e.InnerException.StackTrace);
                }
                // The envelope is built once for the log entry and again for the return value. The
                // returned copy can therefore carry a later MessageDateTime than the one that was
                // logged.
                output = this.CreateElledorErrorMessage(MessageType.ReceiveMessageError, msg.ToString());
                EventLog eventLog = new EventLog();
                eventLog.Log = "Application"; 
                eventLog.Source = "CommandServer";
                eventLog.WriteEntry(output + stack.ToString(), EventLogEntryType.Error);
                eventLog.Close();
                output = this.CreateElledorErrorMessage(MessageType.ReceiveMessageError, msg.ToString());
                return output;
            }
            return output;
        }


        /// <summary>
        /// Finds the device subscription, either by DeviceRowID or by the DeviceUID and
        /// IncidentRowID pair, and returns that device's subscribed incident data inside Message.
        /// If no device matches, the reply is the bare template with its default status and an
        /// empty Message.
        /// </summary>
        private string ReceiveIncidentData(XmlDocument elledorMsg) {
            if (_checkPrivileges) {
                IntegrationHandler intHandler = new IntegrationHandler();
                if (!intHandler.AllowOperation(elledorMsg, 1)) {
                    String errorMsg = "Organization Not Permitted to Receive Incident Data from InterTrax Server!";
                    // The refusal is reported as SendMessageError even though this is a receive
                    // path.
                    return this.CreateElledorErrorMessage(MessageType.SendMessageError, errorMsg);
                }
            }
            XmlDocument response = this.CreateElledorMessage(MessageType.ReceiveIncidentData);

            IncidentDevice incidentDevice = null;

            //look for optional <DeviceRowID> node
            XmlNode node = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message/m:DeviceRowID", NamespaceManager);
            if (node != null) {
                string DeviceRowID = node.InnerText;
                IncidentDeviceTable incidentDeviceTable = new IncidentDeviceTable();
                // Guid.Parse throws FormatException on text that is not a GUID. The dispatcher
                // turns that into an error envelope.
                incidentDeviceTable.FillByLk(Guid.Parse(DeviceRowID));
                if (incidentDeviceTable.DataTable.Rows.Count == 1) incidentDevice = incidentDeviceTable[0];
            }
            else {
                //otherwise get <DeviceUID> node
                node = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:MessageOrigin/m:DeviceUID", NamespaceManager);
                string deviceUID = node.InnerText;
                //and the incident node
                node = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message/m:IncidentRowID", NamespaceManager);
                Guid incidentRowID = new Guid(node.InnerText);
                IncidentDeviceTable incidentDeviceTable = new IncidentDeviceTable();
                incidentDevice = incidentDeviceTable.GetIncidentDevice(deviceUID, incidentRowID);
            }

            if (incidentDevice != null) {
                DataSet ds = new DataSet("IncidentDataSet");
                IncidentDataHandler incidentDataHandler = new IncidentDataHandler();
                // Fills the dataset for this device's subscriptions, passing a new empty
                // Dictionary<int, DateTime>.
                incidentDataHandler.FillSubscriptions(ds, new Dictionary<int, DateTime>(), incidentDevice.IncidentDeviceID);

                StringWriter sw = new StringWriter();
                // WriteXml without a schema emits only the data, under an IncidentDataSet root
                // named after the DataSet.
                ds.WriteXml(sw);
                sw.Flush();
                sw.Close();

                node = response.SelectSingleNode("//m:ElledorMessage/m:Message", NamespaceManager);
                node.InnerXml = sw.ToString();
                node = response.SelectSingleNode("//m:ElledorMessage/m:MessageDateTime", NamespaceManager);
                // ToString with no format uses the server's current culture, so the text form of
                // this timestamp depends on server settings.
                node.InnerText = DateTime.UtcNow.ToString();

                node = response.SelectSingleNode("//m:ElledorMessage/m:MessageStatus", NamespaceManager);
                node.InnerText = "ReceiveIncidentData Successful";
            }
            return MessageHandler.WriteXml(response);
        }


        private string ReceiveDateTimeHandler(XmlDocument elledorMsg) {
            XmlDocument response = this.CreateElledorMessage(MessageType.ReceiveDateTime);

            XmlNode node = response.SelectSingleNode("//m:ElledorMessage/m:Message", NamespaceManager);
            // The unprefixed element takes the default namespace in scope at Message. The m: query
            // below finds it only if the template's default namespace is the one bound to m;
            // otherwise node is null and the next line throws.
            node.InnerXml = "<DateTimeNow/>";
            node = node.SelectSingleNode("m:DateTimeNow", NamespaceManager);
            node.InnerText = DateTime.UtcNow.ToString();

            node = response.SelectSingleNode("//m:ElledorMessage/m:MessageStatus", NamespaceManager);
            node.InnerText = "Receive DateTime Successful";

            return MessageHandler.WriteXml(response);
        }

        private string ReceiveReferenceDataHandler(XmlDocument elledorMsg) {
            ReferenceDataHandler refDataHandler = new ReferenceDataHandler();
            // The incoming message is ignored. ReferenceDataHandler builds the complete response
            // string itself.
            return refDataHandler.ReceiveReferenceData();
        }

        private string ReceiveExternalReferenceDataHandler(XmlDocument elledorMsg) {
            // The same privilege gate as ReceiveIncidentData, but AllowOperation is passed 2
            // instead of 1.
            if (_checkPrivileges) {
                IntegrationHandler intHandler = new IntegrationHandler();
                if (!intHandler.AllowOperation(elledorMsg, 2)) {
                    String errorMsg = "Organization Not Permitted to Receive Reference Data from InterTrax Server!";
                    return this.CreateElledorErrorMessage(MessageType.SendMessageError, errorMsg);
                }
            }
            ReferenceDataHandler refDataHandler = new ReferenceDataHandler();
            return refDataHandler.ReceiveExternalReferenceData(elledorMsg);
        }

        private string ReceivePartnerIntegrationData(XmlDocument elledorMsg) {
            IntegrationHandler intHandler = new IntegrationHandler();
            // Always requests GetConfigAndIncident. The caller cannot choose another EMTrackType
            // through this message.
            intHandler.ReceivePartnerIntegrationData(elledorMsg, IntegrationHandler.EMTrackType.GetConfigAndIncident);
            XmlDocument response = this.CreateElledorMessage(MessageType.ReceivePartnerIntegrationData);
            XmlNode resNode = response.SelectSingleNode("//m:ElledorMessage/m:MessageStatus", NamespaceManager);
            resNode.InnerText = "Receive Partner Integration Data Successful";
            return MessageHandler.WriteXml(response);
        }

        private string ReceivePartnerMessageCounts(XmlDocument elledorMsg) {
            IntegrationHandler intHandler = new IntegrationHandler();
            // IntegrationHandler returns a complete serialized response, so no envelope is built
            // here.
            return intHandler.ReceivePartnerMessageCounts(elledorMsg);
        }

        private string ReceivePartnerIncidentData(XmlDocument elledorMsg) {
            IntegrationHandler intHandler = new IntegrationHandler();
            intHandler.ReceivePartnerIncidentData(elledorMsg);
            XmlDocument response = this.CreateElledorMessage(MessageType.ReceivePartnerIncidentData);
            XmlNode resNode = response.SelectSingleNode("//m:ElledorMessage/m:MessageStatus", NamespaceManager);
            resNode.InnerText = "Receive Partner Incident Data Successful";
            return MessageHandler.WriteXml(response);
        }

        private string ReceivePartnerInterfaceData(XmlDocument elledorMsg) {
            IntegrationHandler intHandler = new IntegrationHandler();
            // Passes the message through unchanged. The response string comes entirely from
            // IntegrationHandler.
            return intHandler.ReceivePartnerInterfaceData(elledorMsg);
        }

        private string ReceiveConnectionStatus(XmlDocument elledorMsg) {
            IntegrationHandler intHandler = new IntegrationHandler();
            // The incoming message is not passed on. IntegrationHandler builds the connection
            // status reply on its own.
            return intHandler.ReceiveConnectionStatus();
        }

        private string ReceiveMessageDestination(XmlDocument elledorMsg) {
            IntegrationHandler intHandler = new IntegrationHandler();
            // Passes the message through unchanged. The response string comes entirely from
            // IntegrationHandler.
            return intHandler.ReceiveMessageDestination(elledorMsg);
        }

        #region // -- SendMessage from ESTripak to the ESI Server
        private string SendPartnerVictimData(XmlDocument elledorMsg) {
            IntegrationHandler intHandler = new IntegrationHandler();
            intHandler.SendPartnerVictimData(elledorMsg);
            XmlDocument response = this.CreateElledorMessage(MessageType.SendPartnerVictimData);
            XmlNode resNode = response.SelectSingleNode("//m:ElledorMessage/m:MessageStatus", NamespaceManager);
            resNode.InnerText = "SendPartnerVictimData Successful";
            return MessageHandler.WriteXml(response);
        }
        private string SendPatientData(XmlDocument elledorMsg) {
            IntegrationHandler intHandler = new IntegrationHandler();
            // The response document comes from IntegrationHandler rather than the template. It
            // must contain a MessageStatus element, or the InnerText assignment below throws.
            XmlDocument response = intHandler.SendPatientData(elledorMsg);
            XmlNode resNode = response.SelectSingleNode("//m:ElledorMessage/m:MessageStatus", NamespaceManager);
            resNode.InnerText = "SendPatientData Successful";
            return MessageHandler.WriteXml(response);
        }

        #endregion

        #region // -- experimental XslTransform call
        private string ReceiveXslTransform(XmlDocument elledorMsg) {
            IntegrationHandler intHandler = new IntegrationHandler();
            // The stylesheet is always the embedded emspatientupdate.xsl resource. The message
            // chooses only the input it is applied to.
            XmlDocument outMessage = intHandler.ReceiveXslTransform(elledorMsg, "Elledor.Web.CommandServer.xml.partner.emspatientupdate.xsl");
            StringWriter sw = new StringWriter();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            settings.Indent = false;
            XmlWriter writer = XmlWriter.Create(sw, settings);
            outMessage.WriteContentTo(writer);
            writer.Flush();
            writer.Close();
            XmlDocument response = this.CreateElledorMessage(MessageType.ReceiveXslTransform);
            XmlNode resNode = response.SelectSingleNode("//m:ElledorMessage/m:MessageStatus", NamespaceManager);
            resNode.InnerText = "Receive XslTransform Successful";
            resNode = response.SelectSingleNode("//m:ElledorMessage/m:Message", NamespaceManager);
            // The transformed content replaces Message, so it must be XML that can be parsed in
            // place, as a single element or a well-formed fragment.
            resNode.InnerXml = sw.ToString();
            return MessageHandler.WriteXml(response);
        }

        /// <summary>
        /// Applies the expression in the Xpath child to the document in the Xml child, and returns
        /// the first matching node's inner XML inside &lt;Result&gt;. For example, Xml
        /// &lt;a&gt;&lt;b&gt;5&lt;/b&gt;&lt;/a&gt; with Xpath /a/b returns
        /// &lt;Result&gt;5&lt;/Result&gt;. Xml and Xpath are matched with no namespace prefix, and
        /// the status always reports success.
        /// </summary>
        private string ReceiveXpathExpression(XmlDocument elledorMsg) {
            XmlNode xmlNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message/Xml", NamespaceManager);
            XmlNode xpathNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message/Xpath", NamespaceManager);
            string result = string.Empty;
            if (xmlNode != null && xpathNode != null) {
                try {
                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.LoadXml(xmlNode.InnerXml);
                    // The expression is read with InnerXml, so characters escaped in the message,
                    // such as &lt;, reach XPath still escaped. No namespace manager is given, so a
                    // prefixed expression throws.
                    XmlNode node = xmlDocument.SelectSingleNode(xpathNode.InnerXml);
                    if (node != null) result = node.InnerXml;
                }
                catch {
                }
            }
            XmlDocument response = this.CreateElledorMessage(MessageType.ReceiveXpathExpression);
            XmlNode resNode = response.SelectSingleNode("//m:ElledorMessage/m:MessageStatus", NamespaceManager);
            resNode.InnerText = "Receive ReceiveXpathExpression Successful";
            resNode = response.SelectSingleNode("//m:ElledorMessage/m:Message", NamespaceManager);
            resNode.InnerXml = "<Result>" + result + "</Result>";
            return MessageHandler.WriteXml(response);
        }

        private string QueryData(XmlDocument elledorMsg) {
            IntegrationHandler intHandler = new IntegrationHandler();
            // Passes the message through unchanged. IntegrationHandler returns the complete
            // serialized response.
            return intHandler.QueryData(elledorMsg);
        }
        #endregion // -- experimental XslTransform call
        #endregion //-- methods

        #region // --- internal methods
        /// <summary>
        /// WriteContentTo writes the document node's children, with no XML declaration and no
        /// indenting. The string can therefore be returned to callers or embedded as InnerXml
        /// elsewhere.
        /// </summary>
        internal static string WriteXml(XmlDocument doc) {
            StringWriter sw = new StringWriter();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            settings.Indent = false;
            XmlWriter writer = XmlWriter.Create(sw, settings);
            doc.WriteContentTo(writer);
            writer.Flush();
            writer.Close();
            return sw.ToString();
        }

        internal XmlDocument CreateElledorMessage(MessageType messageType) {
            return CreateElledorMessage(messageType, NamespaceManager);
        }

        internal string CreateElledorErrorMessage(MessageType messageType, string error) {
            return CreateElledorErrorMessage(messageType, error, NamespaceManager);
        }

        /// <summary>
        /// The template is reloaded on every call, so each caller gets its own document to change
        /// without affecting anyone else. The stimessage.xml resource must contain MessageType and
        /// MessageDateTime under ElledorMessage, or the InnerText assignments throw
        /// NullReferenceException.
        /// </summary>
        internal static XmlDocument CreateElledorMessage(MessageType type, XmlNamespaceManager nsMgr)
        {
            XmlDocument doc = new XmlDocument();

            using (System.IO.Stream resStream = typeof(MessageHandler).Assembly.GetManifestResourceStream("Elledor.Web.CommandServer.xml.stimessage.xml"))
            {
                XmlReader reader = XmlReader.Create(resStream);
                doc.Load(reader);
                reader.Close();
            }
            
            XmlNode node = doc.SelectSingleNode("//m:ElledorMessage/m:MessageType", nsMgr);
            node.InnerText = type.ToString();
            node = doc.SelectSingleNode("//m:ElledorMessage/m:MessageDateTime", nsMgr);
            // The timestamp uses the current culture's default format, in the same way as the
            // timestamps set elsewhere in this class.
            node.InnerText = DateTime.UtcNow.ToString();

            return doc;
        }

        /// <summary>
        /// The error text goes into MessageStatus, the same element success replies use. Callers
        /// tell an error apart by that text and by the MessageType value.
        /// </summary>
        internal static string CreateElledorErrorMessage(MessageType type, string error, XmlNamespaceManager nsMgr) {
            XmlDocument doc = CreateElledorMessage(type, nsMgr);
            XmlNode node = doc.SelectSingleNode("//m:ElledorMessage/m:MessageStatus", nsMgr);
            node.InnerText = error;
            return WriteXml(doc);
        }

        private static string MaskSecrets(string input) {
            // Replaces the text between a Password start tag, which may have a prefix and
            // attributes, and its end tag with ***. For example, <d:Password>abc</d:Password>
            // becomes <d:Password>***</d:Password>. The match is case-sensitive and stops at '<',
            // so a lowercase password tag or a CDATA value is not masked. An element such as
            // PasswordHint does not match.
            return Regex.Replace(input, @"(<(?:\w+:)?Password(?:\s[^>]*)?>)[^<]*(</(?:\w+:)?Password>)", "$1***$2");
        }
        #endregion //--- internal methods

        #region //-- public web methods ----

        /// <summary>
        /// Follows the same parse, dispatch and catch pattern as SendMessageHandler, but uses
        /// NotifyMessageError as the error type. On an exception, the catch falls through to the
        /// shared return instead of returning early.
        /// </summary>
        public string NotifyMessageHandler(string input) {

            // Log incoming message.
            if (Elledor.Web.CommandServer.Properties.Settings.Default.EnableInputLog && input.Length < 4096) {
                EventLog eventLog = new EventLog();
                eventLog.Log = "Application"; 
                eventLog.Source = "CommandServer";
                eventLog.WriteEntry(MaskSecrets(input), EventLogEntryType.Information);
                eventLog.Close();
            }

            string output = string.Empty;
            // process the incoming messageType
            string messageType = string.Empty;
            try {
                StringReader stringReader = new StringReader(input);
                XmlDocument inElledorMsg = new XmlDocument();
                // External DTD and entity references in the input are not resolved, as in the
                // other two entry points.
                inElledorMsg.XmlResolver = null;
                inElledorMsg.Load(stringReader);

                // Determine the correct message handler to call.
                XmlNode node = inElledorMsg.SelectSingleNode("//m:ElledorMessage/m:MessageType", NamespaceManager);
                // If node not found, return an error message
                if (node != null) {
                    messageType = node.InnerText;
                    #region switch MessageType
                    switch (messageType) {
                        #region case NotifyGetExternalReferenceData
                        case "NotifyGetExternalReferenceData":
                            output = this.NotifyGetExternalReferenceDataHandler(inElledorMsg);
                            break;
                        #endregion case NotifyGetExternalReferenceData
                        #region case NotifySendIncidentData
                        case "NotifySendIncidentData":
                            output = this.NotifySendIncidentDataHandler(inElledorMsg);
                            break;
                        #endregion //case
                        #region case NotifyReceiveIncidentData
                        case "NotifyReceiveIncidentData":
                            output = this.NotifyReceiveIncidentDataHandler(inElledorMsg);
                            break;
                        #endregion //case NotifyReceiveIncidentData
                        #region case NotifyQueueIncidentData
                        case "NotifyQueueIncidentData":
                            output = this.NotifyQueueIncidentData(inElledorMsg);
                            break;
                        #endregion //case NotifyQueueIncidentData
                        #region case NotifyUpdatePartnerInterfaceData
                        case "NotifyUpdatePartnerInterfaceData":
                            // Handled inline. The incoming message is not passed to
                            // IntegrationHandler for this type.
                            IntegrationHandler intHandler = new IntegrationHandler();
                            output = intHandler.NotifyUpdatePartnerInterfaceData();
                            break;
                        #endregion
                        #region default case
                        default:
                            output = this.CreateElledorErrorMessage(MessageType.NotifyMessageError, "Invalid Message Type Specified");
                            break;
                        #endregion //default case
                    }
                    #endregion //switch MessageType
                }
                else {
                    output = this.CreateElledorErrorMessage(MessageType.NotifyMessageError, "Message Type Not Specified");
                }
            }
            catch (Exception e) {
                StringBuilder msg = new StringBuilder();
                msg.Append(messageType);
                msg.Append("\r\n Exception: ");
                msg.Append(e.Message);
                if (e.InnerException != null) {
                    msg.Append("\r\n Inner Exception: ");
                    msg.Append(e.InnerException.Message);
                }
                StringBuilder stack = new StringBuilder();
                stack.Append("\r\n Stack Trace: ");
                stack.Append(e.StackTrace);
                if (e.InnerException != null) {
                    stack.Append("\r\n Inner Stack Trace: ");
                    stack.Append(e.InnerException.StackTrace);
                }
                output = this.CreateElledorErrorMessage(MessageType.NotifyMessageError, msg.ToString());
                EventLog eventLog = new EventLog();
                eventLog.Log = "Application"; 
                eventLog.Source = "CommandServer";
                eventLog.WriteEntry(output + stack.ToString(), EventLogEntryType.Error);
                eventLog.Close();
            }
            return output;
        }

        /// <summary>
        /// Notify handler that we should call the foreign server and request staged data so we can udpate our stage.
        /// </summary>
        private string NotifyGetExternalReferenceDataHandler(XmlDocument elledorMsg) {
            
            IntegrationHandler intHandler = new IntegrationHandler();
            return intHandler.NotifyGetExternalReferenceData(elledorMsg);

        }

        /// <summary>
        /// Notify handler that we should send the specified incident data to foreign handler.
        /// </summary>
        private string NotifySendIncidentDataHandler(XmlDocument elledorMsg) {
            
            IntegrationHandler intHandler = new IntegrationHandler();
            return intHandler.NotifySendIncidentDataHandler(elledorMsg);

        }

        /// <summary>
        /// Passes the message through unchanged. IntegrationHandler builds the full response.
        /// </summary>
        private string NotifyReceiveIncidentDataHandler(XmlDocument elledorMsg) {
            
            IntegrationHandler intHandler = new IntegrationHandler();
            return intHandler.NotifyReceiveIncidentDataHandler(elledorMsg);

        }

        /// <summary>
        /// Turns a notification into a SendIncidentData call. It copies the incoming origin into a
        /// new envelope, fills it with every incident for the victim identified by IdentityCode,
        /// and runs SendIncidentDataHandler on it. That reruns the privilege check against the
        /// copied origin, merges the data and fires the queue event, so the reply is
        /// SendIncidentData's "Update Successful".
        /// </summary>
        private string NotifyQueueIncidentData(XmlDocument elledorMsg) {

            XmlNode originNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:MessageOrigin", this.NamespaceManager);
            // Both of these checks throw instead of returning an error. NotifyMessageHandler's
            // catch turns the exception into a NotifyMessageError envelope.
            if (originNode == null) throw new Exception("NotifyQueueIncidentData Message Format Invalid!  Missing //ElledorMessage/MessageOrigin node.");
            XmlNode identityNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message/m:IdentityCode", this.NamespaceManager);
            if (identityNode == null) throw new Exception("NotifyQueueIncidentData Message Format Invalid!  Missing //ElledorMessage/Message/IdentityCode node.");

            XmlDocument sendElledorMsg = this.CreateElledorMessage(MessageHandler.MessageType.SendIncidentData);
            XmlNode clone = sendElledorMsg.SelectSingleNode("//m:ElledorMessage/m:MessageOrigin", this.NamespaceManager);
            // Only the children of the origin are copied. The template's MessageOrigin element
            // itself is kept, together with its namespace.
            clone.InnerXml = originNode.InnerXml;

            DataSet ds = new DataSet("IncidentDataSet");
            IncidentDataHandler myHandler = new IncidentDataHandler();
            //Fill the incidents for the victim identified by identityCode
            myHandler.FillByVictimIdentity(ds, identityNode.InnerText);
            StringWriter sw = new StringWriter();
            ds.WriteXml(sw);
            sw.Flush();
            sw.Close();

            XmlNode node = sendElledorMsg.SelectSingleNode("//m:ElledorMessage/m:Message", this.NamespaceManager);
            node.InnerXml = sw.ToString();
            node = sendElledorMsg.SelectSingleNode("//m:ElledorMessage/m:MessageDateTime", this.NamespaceManager);
            node.InnerText = DateTime.UtcNow.ToString();

            return this.SendIncidentDataHandler(sendElledorMsg);
        }
        #endregion //-- methods

        #region //--- utility methods

        /// <summary>
        /// Walks the interfaces in the order returned and keeps the first non-empty address.
        /// Interfaces with no hardware address give an empty string and are skipped. The result is
        /// uppercase hex with no separators, such as "00155D012345". If no interface has an
        /// address, the trace line is written and the cache stays empty, so the next call scans
        /// again.
        /// </summary>
        internal static string GetPhysicalAddress() {
            if (_physicalAddress.Length < 1) {
                // Find the first valid MAC address.
                NetworkInterface[] networkIntefaces = NetworkInterface.GetAllNetworkInterfaces();
                int ni = -1;
                // ni starts at -1 and the pre-increment runs before each index is used, so the
                // first interface read is index 0. The loop ends on the first hit or when the
                // array is exhausted.
                while (_physicalAddress == string.Empty && ++ni < networkIntefaces.Length)
                    _physicalAddress = networkIntefaces[ni].GetPhysicalAddress().ToString();

                if (_physicalAddress == string.Empty) Trace.WriteLine(string.Format("{0}: A valid MAC address could not be found, you may experience problems with this application.", DateTime.Now));
            }
            return _physicalAddress;
        }

        /// <summary>
        /// A direct text value in MessageDestination is used as the server URI exactly as given. A
        /// destination with only element children, or none at all, falls back to the selected
        /// TraxServer row. The method returns null when no server is selected.
        /// </summary>
        internal static string GetServerForCommand(XmlDocument elledorMsg, XmlNamespaceManager namespaceManager) {
            string serverUri = null;

            XmlNode routeNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:MessageDestination/text()", namespaceManager);
            if (routeNode == null) {
                TraxServerTable traxServerTable = new TraxServerTable();
                TraxServer traxServer = traxServerTable.FindSelectedServer();
                
                if (traxServer != null) serverUri = MakeServerAddress(traxServer);
            }
            else serverUri = routeNode.Value;
            return serverUri;
        }

        /// <summary>
        /// Without an origin Organization, the organization comes from the Command application's
        /// OrgID setting, which also supplies traxID. With an origin, only the three codes are read
        /// from the message and traxID stays int.MinValue. In either case, a missing or empty
        /// IdentityCode, StateTerritoryCode or TypeCode makes the method return null.
        /// </summary>
        internal static OrganizationInfo GetOrgForCommand(XmlDocument elledorMsg, XmlNamespaceManager namespaceManager) {
            string identityCode = null;
            string stateTerritoryCode = null;
            string type = null;
            int traxID = int.MinValue;

            XmlNode originNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:MessageOrigin/m:Organization", namespaceManager);
            if (originNode == null) {
                // We are sending from the command server, i.e., commands, then origin should be the local TRAX organization
                AppSettingTable appSettingTable = new AppSettingTable();
                appSettingTable.FillByApplication("Command");
                DataRow[] rows = appSettingTable.DataTable.Select("Setting = 'OrgID'");
                if (rows.Length > 0) {
                    AppSetting appSetting = new AppSetting(appSettingTable, rows[0]);
                    TraxOrganizationTable traxOrganizationTable = new TraxOrganizationTable();
                    // int.Parse throws on a non-numeric OrgID, and that exception propagates to
                    // the caller.
                    traxOrganizationTable.FillByPk((int.Parse(appSetting.Value)));
                    if (traxOrganizationTable.DataTable.Rows.Count > 0) {
                        TraxOrganization traxOrganization = traxOrganizationTable[0];
                        identityCode = traxOrganization.IdentityCode;
                        stateTerritoryCode = traxOrganization.StateTerritoryCode;
                        type = traxOrganization.TypeCode;
                        traxID = traxOrganization.TraxID;
                    }
                }
            }
            else {
                XmlNode orgNode = originNode.SelectSingleNode("m:IdentityCode/text()", namespaceManager);
                if (orgNode != null) identityCode = orgNode.Value;
                orgNode = originNode.SelectSingleNode("m:StateTerritoryCode/text()", namespaceManager);
                if (orgNode != null) stateTerritoryCode = orgNode.Value;
                orgNode = originNode.SelectSingleNode("m:TypeCode/text()", namespaceManager);
                if (orgNode != null) type = orgNode.Value;
            }
            if (string.IsNullOrEmpty(identityCode) || string.IsNullOrEmpty(stateTerritoryCode) || string.IsNullOrEmpty(type)) return null;
            else return new OrganizationInfo(traxID, identityCode, stateTerritoryCode, type);
        }

        internal static string MakeServerAddress(TraxServer server) {
            StringBuilder uriBldr = new StringBuilder(server.Protocol);
            uriBldr.Append(Uri.SchemeDelimiter);
            uriBldr.Append(server.Address);
            if (server.Port > 0) {
                uriBldr.Append(':');
                uriBldr.Append(server.Port);
            }
            if (!string.IsNullOrEmpty(server.Path)) {
                if (server.Path[0] != '/') uriBldr.Append('/');
                uriBldr.Append(server.Path);
            }
            if (uriBldr[uriBldr.Length - 1] != '/') uriBldr.Append("/Services.svc");
            else uriBldr.Append("Services.svc");
            return uriBldr.ToString();
        }
        #endregion //--- methods

        #region //--- call back event methods

        /// <summary>
        /// Returns at once when nothing is subscribed. Otherwise it packs the keys, the source
        /// message and this handler into QueueEventArgs and starts one new thread per call, with no
        /// pooling.
        /// </summary>
        private void FireQueueEvent(IDictionary<string, IDictionary<int, int>> keyDict, XmlDocument elledorMsg) {
            if (_queueEvent == null) return;

            QueueEventArgs args = new QueueEventArgs();
            args.KeyDict = keyDict;
            args.ElledorMsg = elledorMsg;
            args.MessageHandler = this;

            Thread queueEventThread = new Thread(new ParameterizedThreadStart(FireQueueEvent));
            // A foreground thread keeps the process alive until the handlers finish, so queued
            // work is not cut off when the request ends.
            queueEventThread.IsBackground = false;
            queueEventThread.Name = "FireQueueEvent thread";
            queueEventThread.Start(args);
        }

        /// <summary>
        /// Runs on the new thread and invokes every subscribed handler in order. Exceptions thrown
        /// by a handler are not caught in this method.
        /// </summary>
        private void FireQueueEvent(object data) {
            _queueEvent(this, (QueueEventArgs)data);
        }
        #endregion
    }
}
