/*
 * Handles the XML envelopes arriving on one server child socket and keeps the session and device
 * list for that connection. HandleMessage checks the envelope and sends its Body to a handler
 * chosen by Type. Session Start sets Session and answers with a Session Context envelope. Device
 * Status creates or updates GraceDeviceState entries in Devices. Session End marks every device
 * offline and then empties the list. Each device change is serialized and passed to
 * ServiceCommandInterface.Global when that instance exists, and Device Status is refused until a
 * Session Start has set Session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml.Linq;

namespace Elledor.App.GraceInterface
{
    public sealed class GraceConnection
    {
        /// <summary>
        /// Read from the socket's remote endpoint on every access rather than stored.
        /// </summary>
        public IPAddress Address { get { return Socket.RemoteEndPoint.Address; } }

        private ServerChildSocket Socket;

        /// <summary>
        /// Null until Session Start and null again after Session End; HandleMessage uses it to gate
        /// Device Status.
        /// </summary>
        public String Session { get; set; }

        /// <summary>
        /// Entries are identified by the GroupID and UserID pair through LookupDevice, not by
        /// GraceDeviceState equality.
        /// </summary>
        public List<GraceDeviceState> Devices { get; private set; }

        public GraceConnection(ServerChildSocket socket)
        {
            Devices = new List<GraceDeviceState>();
            Socket = socket;
        }

        internal void SendMessage(XElement message)
        {
            Socket.SendMessage(message);
        }

        /// <summary>
        /// The SupportedVersions check runs first, so a body without "1.0" throws before any device
        /// is touched.
        /// </summary>
        void HandleSessionEndMessage(XElement body)
        {
            var versions = body.GetElement("SupportedVersions");
            var found = false;
            foreach (var version in versions.Elements("Version"))
            {
                if (version.Value == "1.0")
                {
                    found = true;
                    break;
                }
            }
            if (!found)
                throw new InvalidDataException("Could not find version 1.0 in SupportedVersions");

            foreach (var device in Devices)
            {
                //remove all the flags, and then set offline.
                device.Flags = new GraceDeviceFlags();
                // Assigning a new GraceDeviceFlags resets every flag to its enum default, so the
                // broadcast shows only the Off state.
                device.Flags.Online = OnlineStatus.Off;
                device.DeviceStatusID = Guid.NewGuid();

                var update = device.CreateUpdate();
                // Global is null until the service instance is built, and then the change is
                // dropped without notice.
                if (ServiceCommandInterface.Global != null)
                    ServiceCommandInterface.Global.NotifyDeviceStateChanged(update.ToString(SaveOptions.DisableFormatting));
            }
            Devices.Clear();
            Session = null;
        }

        /// <summary>
        /// A client-supplied Session element is reused as is; without one, a new GUID in "D" form
        /// (hyphenated, 36 characters) is created.
        /// </summary>
        void HandleSessionStartMessage(XElement body)
        {
            var versions = body.GetElement("SupportedVersions");
            var found = false;
            foreach (var version in versions.Elements("Version"))
            {
                if (version.Value == "1.0")
                {
                    found = true;
                    break;
                }
            }
            if (!found)
                throw new InvalidDataException("Could not find version 1.0 in SupportedVersions");

            var session = body.Element("Session");
            if (session == null)
                Session = Guid.NewGuid().ToString("D");
            else
                Session = session.Value;

            SendMessage(new XElement("Envelope",
                new XElement("Type", "Session Context"),
                new XElement("Body",
                    new XElement("Version", "1.0"),
                    new XElement("Session", Session)
                    )));
        }

        /// <summary>
        /// Throws if Body has no Log child; each Log is matched to a device, applied and broadcast
        /// in document order.
        /// </summary>
        void HandleDeviceStatusMessage(XElement body)
        {
            if (body.Element("Log") == null)
                throw new InvalidDataException("Device status does not have any Log elements");

            foreach (var log in body.Elements("Log"))
            {
                var groupId = log.GetStringAttribute("Group");
                var userId = log.GetStringAttribute("UserID");


                var device = LookupDevice(groupId, userId);
                if (device == null)
                {
                    // Runs before the device is built and added, so if it throws, Devices is
                    // unchanged and later Log elements are skipped.
                    GraceInterfaceService.Global.EnsureIDIsNotTaken(groupId, userId);

                    device = new GraceDeviceState()
                    {
                        GroupID = groupId,
                        UserID = userId
                    };
                    Devices.Add(device);
                }

                // If ApplyUpdate throws partway, the device keeps the fields already set and gets
                // no broadcast, while earlier Log elements have already been sent out.
                device.ApplyUpdate(log);

                // Set after ApplyUpdate, so any DeviceStatusID in the incoming Log is replaced by
                // a fresh one.
                device.DeviceStatusID = Guid.NewGuid();
                var update = device.CreateUpdate();
                if (ServiceCommandInterface.Global != null)
                    ServiceCommandInterface.Global.NotifyDeviceStateChanged(update.ToString(SaveOptions.DisableFormatting));
            }
        }

        /// <summary>
        /// Date, Time, Direction, MessageID and Message must all parse or an InvalidDataException
        /// is thrown; what is broadcast is the original TextMessage element serialized unformatted,
        /// not the parsed values.
        /// </summary>
        private void HandleTextMessage(XElement body)
        {
            var log = body.GetElement("TextMessage");

            var date = log.GetDateAttribute("Date");
            var time = log.GetTimeAttribute("Time");
            var direction = log.GetStringAttribute("Direction");
            if (direction != "SENT" && direction != "RECEIVED")
                throw new InvalidDataException("Direction is neither SENT nor RECEIVED: " + direction);

            int messageId;
            var messageIdElement = log.GetElement("MessageID");
            if (!int.TryParse(messageIdElement.Value, out messageId))
                throw new InvalidDataException("MessageID is not an integer: " + messageIdElement.Value);

            var text = log.GetElement("Message").Value;

            if (ServiceCommandInterface.Global != null)
                ServiceCommandInterface.Global.NotifyBroadcastMessage(log.ToString(SaveOptions.DisableFormatting));
        }

        /// <summary>
        /// Type and Body are required even for "Response", which is then ignored; any other
        /// unlisted Type throws.
        /// </summary>
        public void HandleMessage(XElement message)
        {
            if (message.Name.LocalName != "Envelope")
                throw new InvalidDataException("Envelope not found");

            var type = message.GetElement("Type");
            var body = message.GetElement("Body");
            switch (type.Value)
            {
                case "Response":
                    break;
                case "Session Start":
                    HandleSessionStartMessage(body);
                    break;
                case "Session End":
                    HandleSessionEndMessage(body);
                    break;
                case "Device Status":
                    if (Session == null)
                        throw new InvalidDataException("Device Status message received before session established");
                    HandleDeviceStatusMessage(body);
                    break;
                case "Text Message":
                    HandleTextMessage(body);
                    break;
                default:
                    throw new InvalidDataException("Unknown message type: " + type.Value);
            }
        }

        /// <summary>
        /// Returns the first match, or null when no device has both IDs.
        /// </summary>
        internal GraceDeviceState LookupDevice(String groupID, String userID)
        {
            return Devices.Find(x => x.GroupID == groupID && x.UserID == userID);
        }
    }
}
