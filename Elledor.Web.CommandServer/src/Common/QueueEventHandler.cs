/*
 * Prepares a queued message for dispatch and passes it on, logging any failure instead of
 * throwing. QueueEvent takes the message, handler and key dictionary from QueueEventArgs, requires
 * a MessageOrigin node, sets the MessageQueue node to "PatientUpdate" (creating it if absent) and
 * then calls SendCreateIncidentMessages. Any exception, including its own format error, lands in
 * the catch block, which writes an error entry to the Application event log.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Xml;
using Elledor.Web.Common;
using Elledor.Message;
using System.Diagnostics;

namespace Elledor.Web.Common
{
    public class QueueEventHandler
    {
        public static void QueueEvent(object sender, QueueEventArgs args)
        {
            // Fetched before the try so the catch block can reuse it when building the error
            // message.
            XmlNamespaceManager namespaces = ElledorMessage.InitNamespaces;
            try
            {
                XmlDocument elledorMsg = args.ElledorMsg;
                XmlNode originNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:MessageOrigin", namespaces);
                XmlNode queueNode = elledorMsg.SelectSingleNode("//m:ElledorMessage/m:MessageQueue", namespaces);

                if (originNode == null)
                    throw new Exception("SendIncidentData Message Format Invalid!  Missing //ElledorMessage/MessageOrigin node.");
                if (queueNode == null)
                {
                    // The new element is appended as the last child of ElledorMessage, so its
                    // position differs from that of a queue node already present.
                    queueNode = elledorMsg.CreateElement("m", "MessageQueue", "urn:example-vendor:message");
                    XmlNode parentNode = elledorMsg.SelectSingleNode("//m:ElledorMessage", namespaces);
                    parentNode.AppendChild(queueNode);
                }
                // Any text an existing queue node had is replaced, so every message sent from here
                // carries the same queue name.
                queueNode.InnerText = "PatientUpdate";

                if (originNode != null && queueNode != null)
                {
                    args.MessageHandler.SendCreateIncidentMessages(elledorMsg, args.KeyDict);
                }
            }
            catch (Exception ex)
            {
                // Only one level of nesting is unwrapped; a deeper inner exception is not reached.
                Exception xex = ex.InnerException != null ? ex.InnerException : ex;
                string errorText = MessageHandler.CreateElledorErrorMessage(
                    MessageHandler.MessageType.QueueMessageError,
                    xex.Message + "\r\n" + xex.StackTrace,
                    namespaces);

                // The exception is not rethrown, so the event's sender sees no failure; this log
                // entry is the only trace.
                EventLog customLog = new EventLog();
                customLog.Log = "Application";
                customLog.Source = "CommandServer";
                customLog.WriteEntry(errorText, EventLogEntryType.Error);
                customLog.Close();
            }
        }
    }

    /// <summary>
    /// Carries the three values QueueEvent needs; KeyDict is passed unchanged to
    /// SendCreateIncidentMessages.
    /// </summary>
    public class QueueEventArgs : EventArgs
    {
        private XmlDocument _elledorMsg;
        private MessageHandler _messageHandler;
        private IDictionary<string, IDictionary<int, int>> _keyDict;

        public XmlDocument ElledorMsg
        {
            get { return _elledorMsg; }
            set { _elledorMsg = value; }
        }

        public MessageHandler MessageHandler
        {
            get { return _messageHandler; }
            set { _messageHandler = value; }
        }

        public IDictionary<string, IDictionary<int, int>> KeyDict
        {
            get { return _keyDict; }
            set { _keyDict = value; }
        }
    }
}
