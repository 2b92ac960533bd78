using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using System.ServiceProcess;
using System.Xml.Linq;

namespace Elledor.App.GraceInterface {
	/// <summary>
	/// A Windows Service that implements the Grace Interface API
	/// </summary>
	public class GraceInterfaceService : ServiceBase {
		/// <summary>
		/// The global instance
		/// </summary>
		public static GraceInterfaceService Global { get; private set; }

		/// <summary>
		/// ServiceName must be assigned after InitializeComponent, which sets it to "Service1".
		/// </summary>
		public GraceInterfaceService() {
			InitializeComponent();
			this.ServiceName = Name;
			Global = this;
		}

		/// <summary>
		/// Called when the service is starting
		/// </summary>
		protected override void OnStart(string[] args) {
			lock(GlobalLock.Object) {
				System.Diagnostics.Trace.Refresh();
				// Relative paths then resolve against the executable's folder rather than the
				// directory the service was started from.
				System.Environment.CurrentDirectory = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

				host = new System.ServiceModel.ServiceHost(typeof(ServiceCommandInterface));
				host.Open();

				// The handler takes the same lock, so a connection arriving on another thread
				// waits until the list below is assigned.
				socket = new ServerSocket(9260);
				socket.ConnectionEstablished += ServerConnectionEstablished;
				connections = new List<GraceConnection>();
			}
		}

		/// <summary>
		/// Called when the service is stopping
		/// </summary>
		protected override void OnStop() {
			lock(GlobalLock.Object) {
				connections = null;
				socket.Close();
				socket = null;
				host.Close();
				host = null;
				GlobalLock.TraceSource.Flush();
			}
		}

		/// <summary>
		/// A connection to the server has been established
		/// </summary>
		private void ServerConnectionEstablished(ServerChildSocket child) {
			lock(GlobalLock.Object) {
				var connection = new GraceConnection(child);
				// Each handler captures its own wrapper, so events from this child act on the
				// matching connection.
				child.MessageReceived += (message) => { ChildMessageReceived(connection, message); };
				child.SocketClosed += () => { ChildSocketClosed(connection); };
				child.SocketError += (ex) => { ChildSocketError(connection, ex); };

				var line = "Connection established to Grace Command system at " + connection.Address.ToString();
				GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 200, line);
				this.EventLog.WriteEntry(line);
				connections.Add(connection);
			}
		}

		/// <summary>
		/// A connection to the server has been gracefully closed
		/// </summary>
		private void ChildSocketClosed(GraceConnection connection) {
			lock(GlobalLock.Object) {
				var line = "Connection to Grace Command system " + connection.Address.ToString() + " was closed";
				GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 201, line);
				this.EventLog.WriteEntry(line);
				// Both close and error remove the entry; removing one that is already gone does
				// nothing.
				connections.Remove(connection);
			}
		}

		/// <summary>
		/// A connection to the server has reported an error
		/// </summary>
		private void ChildSocketError(GraceConnection connection, Exception ex) {
			lock(GlobalLock.Object) {
				var line = "Connection to Grace Command system " + connection.Address.ToString() + " had error [" + ex.GetType().Name + "] " + ex.Message;
				GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 202, line);
				this.EventLog.WriteEntry(line);
				connections.Remove(connection);
			}
		}

		/// <summary>
		/// A message has been received
		/// </summary>
		private void ChildMessageReceived(GraceConnection connection, XElement message) {
			lock(GlobalLock.Object) {
				try {
					// A failing message is logged here instead of throwing back to whatever raised
					// MessageReceived, and the connection stays open.
					connection.HandleMessage(message);
				}
				catch(Exception ex) {
					var line = "Message could not be handled."
						+ Environment.NewLine + "Message: " + message.ToString(SaveOptions.DisableFormatting)
							+ Environment.NewLine + "Error: [" + ex.GetType().Name + "] " + ex.Message;
					GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 203, line);
					this.EventLog.WriteEntry(line);
				}
			}
		}

		/// <summary>
		/// Check 'command' to see if it's a broadcast.
		/// </summary>
		private bool IsBroadcast(XElement command) {
			// A missing Group or UserID means broadcast, an unparseable one means targeted, and
			// Group="0" with UserID="0" means broadcast.
			var groupAttr = command.Attribute("Group");
			var userAttr = command.Attribute("UserID");
			if(groupAttr == null || userAttr == null) { return true; }

			int groupInt;
			if(!int.TryParse(groupAttr.Value, out groupInt)) { return false; }

			int userInt;
			if(!int.TryParse(userAttr.Value, out userInt)) { return false; }

			if(groupInt == 0 && userInt == 0) { return true; }
			return false;
		}

		/// <summary>
		/// Send an XML message
		/// </summary>
		public void SendMessage(XElement message) {
			lock(GlobalLock.Object) {
				// These faults reach the caller; the count is taken from the server socket, not
				// from the connections list.
				if(socket == null) { throw new FaultException("Request to send message ignored; server socket is not running"); }
				if(socket.Connections.Count == 0) { throw new FaultException("Request to send message ignored; no clients connected"); }

				// Route command requests to correct group/id
				var type = message.Element("Type");
				if(type != null && type.Value == "Command Request") {
					var body = message.Element("Body");
					if(body != null) {
						var command = body.Element("Command");
						if(command != null) {
							var group = command.Attribute("Group");
							var id = command.Attribute("UserID");
							// Only a Command Request with both attributes and a non-broadcast
							// target is routed to a single connection.
							if(group != null && id != null && !IsBroadcast(command)) {
								var connection = LookupConnectionForDevice(group.Value, id.Value);
								// An unknown device is rejected rather than falling back to a
								// broadcast.
								if(connection == null) { throw new FaultException("Request to send message ignored; device is unknown"); }
								connection.SendMessage(message);
								return;
							}
						}
					}
				}

				// Send a broadcast
				foreach(var connection in connections) {
					connection.SendMessage(message);
				}
			}
		}

		/// <summary>
		/// Given a group/id, look up the connection to which is associated
		/// </summary>
		private GraceConnection LookupConnectionForDevice(string groupID, string userID) {
			// The first connection that knows the group/id wins; null when none does.
			foreach(var connection in connections) {
				if(connection.LookupDevice(groupID, userID) != null) {
					return connection;
				}
			}
			return null;
		}

		/// <summary>
		/// Given a group/id, check to ensure it hasn't already been taken.
		/// </summary>
		public void EnsureIDIsNotTaken(string groupID, string userID) {
			var connection = LookupConnectionForDevice(groupID, userID);
			// The fault names the connection that already holds this group/id.
			if(connection != null) { throw new FaultException("Device already controlled through connection " + connection.Address.ToString()); }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The placeholder name set here is overwritten by the constructor.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			this.ServiceName = "Service1";
		}

		/// <summary>
		/// The name of the service
		/// </summary>
		public static readonly string Name = "AlraFen";
		/// <summary>
		/// The underlying server
		/// </summary>
		private ServerSocket socket;
		/// <summary>
		/// The host for WCF
		/// </summary>
		private ServiceHost host;

		/// <summary>
		/// The connections being managed at any one time
		/// </summary>
		internal List<GraceConnection> connections;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
	}
}
