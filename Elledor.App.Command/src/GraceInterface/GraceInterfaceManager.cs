/*
 * Opens a duplex service connection through GraceConnectionClient, sends a keepalive every two
 * seconds, and routes incoming callbacks. EventReceiver gets each callback and queues it with
 * ISynchronizeInvoke.BeginInvoke onto the synchronizing object's thread. Device status XML goes to
 * the HandleDeviceStatusMessage delegate. Text messages are checked and their text is passed to
 * WPFFormMessage.ShowMessage. Init must run before SendMessage. Close stops the timer, closes or
 * aborts the connection and empties GraceDevices. Errors on the receive path and during Init and
 * Close are written to Trace and not thrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.Timers;
using System.Xml.Linq;

namespace Elledor.App.GraceInterface
{
    public sealed class GraceInterfaceManager
    {
        private GraceConnectionClient connection;
        private EventReceiver connectionEventReceiver;

        /// <summary>
        /// When this is null, status messages are dropped without being parsed.
        /// </summary>
        public Action<XElement> HandleDeviceStatusMessage;
        
        /// <summary>
        /// Within this class the dictionary is only created and, in Close, cleared.
        /// </summary>
        public Dictionary<string, GraceDeviceState> GraceDevices { get; private set; }

        public GraceInterfaceManager(ISynchronizeInvoke synchronizingObject)
        {
            GraceDevices = new Dictionary<string, GraceDeviceState>();
            // The receiver is built once and is reused by every connection that Init creates.
            connectionEventReceiver = new EventReceiver()
            { 
                Parent = synchronizingObject,
                ReceiveDeviceStatus = Connection_ReceiveDeviceStatus, 
                ReceiveTextMessage = Connection_ReceiveTextMessage 
            };
        }

        private System.Timers.Timer keepaliveTimer;

        /// <summary>
        /// Any exception from creating or initialising the connection is traced and swallowed. If
        /// connection.Init throws, the keepalive timer is never started.
        /// </summary>
        public void Init()
        {
            try
            {
                connection = new GraceConnectionClient(new InstanceContext(connectionEventReceiver));
                connection.Init();

                // Elapsed runs on a thread-pool thread, not the synchronizing object's thread. So
                // KeepAlive, and any Close it triggers, run off that thread.
                keepaliveTimer = new Timer();
                keepaliveTimer.Interval = (2000);
                // Hook up the Elapsed event for the timer. 
                keepaliveTimer.Elapsed += new ElapsedEventHandler(keepaliveTimer_Elapsed);
                keepaliveTimer.Enabled = true;

            }
            catch (Exception ex)
            {
                Trace.WriteLine("[" + ex.GetType() + "]: " + ex.Message);
            }
        }

        private void keepaliveTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // A failed KeepAlive shuts down the whole connection through Close. After that,
            // connection is null and later ticks do nothing.
            if (connection != null && connection.State == CommunicationState.Opened)
            {
                try
                {
                    connection.KeepAlive();
                }
                catch
                {
                    Close();
                }
            }
        }

        public void Close()
        {
            try
            {
                if (keepaliveTimer != null)
                {
                    keepaliveTimer.Enabled = false;
                    keepaliveTimer.Elapsed -= (sender, args) => connection.KeepAlive();
                }

                if (connection != null)
                {
                    try
                    {
                        // Close can throw on a faulted channel. Abort then tears the channel down
                        // without the graceful exchange.
                        connection.Close();
                    }
                    catch
                    {
                        connection.Abort();
                    }
                    // From here on, SendMessage throws NullReferenceException until Init runs
                    // again.
                    connection = null;
                }

                if (GraceDevices != null)
                    GraceDevices.Clear();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[" + ex.GetType() + "]: " + ex.Message);
            }
        }

        /// <summary>
        /// Runs on the synchronizing object's thread. Parse errors and exceptions from the handler
        /// are both traced.
        /// </summary>
        public void Connection_ReceiveDeviceStatus(string message)
        {
            try
            {
                if (HandleDeviceStatusMessage != null)
                {
                    XElement messageXml = XElement.Parse(message);
                    HandleDeviceStatusMessage.Invoke(messageXml);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[" + ex.GetType() + "]: " + ex.Message);
            }
        }

        public void Connection_ReceiveTextMessage(string message)
        {
            try
            {
                HandleTextMessage(XElement.Parse(message));
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[" + ex.GetType() + "]: " + ex.Message);
            }
        }

        /// <summary>
        /// Date, Time, Direction and MessageID are checked, but only the Message text is shown. For
        /// example, MessageID "42" passes, while "4.2" throws InvalidDataException, which
        /// Connection_ReceiveTextMessage catches and traces.
        /// </summary>
        private void HandleTextMessage(XElement textMessage)
        {
            DateTime date = textMessage.GetDateAttribute("Date");
            TimeSpan time = textMessage.GetTimeAttribute("Time");
            string direction = textMessage.GetStringAttribute("Direction");
            if ((direction != "SENT") && (direction != "RECEIVED"))
                throw new InvalidDataException("Direction is neither SENT nor RECEIVED: " + direction);

            XElement messageIDElement = textMessage.GetElement("MessageID");
            int messageID;
            if (!Int32.TryParse(messageIDElement.Value, out messageID))
                throw new InvalidDataException("MessageID is not an integer: " + messageIDElement.Value);

            XElement messageElement = textMessage.GetElement("Message");
            string message = messageElement.Value;

            WPFFormMessage.ShowMessage(message);
        }

        /// <summary>
        /// Exceptions propagate to the caller, unlike the receive path.
        /// </summary>
        public void SendMessage(XElement message)
        {
            connection.Send(message.ToString());
        }

        /// <summary>
        /// These settings let callbacks arrive concurrently on any service thread. Each callback
        /// only queues work on Parent, so the handlers run wherever Parent marshals them.
        /// </summary>
        [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false, IncludeExceptionDetailInFaults = true)]
        private sealed class EventReceiver : IGraceConnectionCallback
        {
            public ISynchronizeInvoke Parent { get; set; }
            public Action<string> ReceiveDeviceStatus { get; set; }
            public Action<string> ReceiveTextMessage { get; set; }

            public void DeviceStateChanged(string state)
            {
                // BeginInvoke returns at once, so the service callback does not wait for the
                // message to be handled.
                Parent.BeginInvoke(ReceiveDeviceStatus, new object[] { state });
            }

            public void BroadcastMessage(string message)
            {
                Parent.BeginInvoke(ReceiveTextMessage, new object[] { message });
            }
        }
    }

}
