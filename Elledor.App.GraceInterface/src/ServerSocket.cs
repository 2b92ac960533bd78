/*
 * Listens for IPv4 TCP clients on every local address and wraps each accepted socket in a
 * ServerChildSocket. Accepts run one at a time: the constructor starts the first, and each
 * completion starts the next. All state changes happen under GlobalLock, the same lock the child
 * sockets use. Connections_ is shared with the children, which remove themselves when disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;

namespace Elledor.App.GraceInterface {
	/// <summary>
	/// A listening server socket that accepts clients from the network
	/// </summary>
	public sealed class ServerSocket : IDisposable {
		public ServerSocket(int port) {
			Connections_ = new List<ServerChildSocket>();

			GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 1,
				"Listening on port " + port.ToString()
				);

			Socket_ = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			Socket_.Bind(new IPEndPoint(IPAddress.Any, port));
			// Backlog of two: at most two connection attempts wait in the queue while an accept is
			// being handled.
			Socket_.Listen(2);

			GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 6,
				"Accepting connection"
				);
			// Returns at once; AcceptComplete runs on a pool thread when a client connects.
			Socket_.BeginAccept(AcceptComplete, null);
		}

		private void AcceptComplete(IAsyncResult result) {
			lock(GlobalLock.Object) {
				GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 2,
					"Accept completed");
				// Dispose nulls Socket_ under the same lock, so a completion that arrives after
				// shutdown returns here without starting another accept.
				if(Socket_ == null) {
					GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 3,
						"Listening socket has been disposed");
					return;
				}
				try {
					var accepted = Socket_.EndAccept(result);

					GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 4,
						"Processing new child socket from " + accepted.RemoteEndPoint.ToString()
						);
					// The child starts its keepalive timer and its first read in its constructor.
					var connection = new ServerChildSocket(this, accepted);

					if(ConnectionEstablished_ != null) {
						// Handlers run before the Add below, so during the handler the new child
						// is not yet counted in Connections.
						ConnectionEstablished_(connection);
					}
					Connections_.Add(connection);

				}
				catch(Exception ex) {
					GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 5,
						"Error during accept: [" + ex.GetType().Name + "] " + ex.Message
						);
					if(ConnectionEstablishedError_ != null) {
						ConnectionEstablishedError_(ex);
					}
				}

				GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 7,
					"Accepting connection"
					);
				// Runs after both success and a caught failure, so one bad accept does not stop
				// the server listening.
				Socket_.BeginAccept(AcceptComplete, null);
			}
		}

		/// <summary>
		/// Disconnects.
		/// </summary>
		public void Close() {
			Dispose();
		}

		#region IDisposable Members

		/// <summary>
		/// Disconnects.
		/// </summary>
		public void Dispose() {
			lock(GlobalLock.Object) {
			// A second Close or Dispose does nothing.
			if(Socket_ == null) { return; }
			GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 8,
				"Disposing listening socket"
				);

			// Handlers are cleared first so a completion racing shutdown raises no events.
			ConnectionEstablished_ = null;
			ConnectionEstablishedError_ = null;
			// Each child's Dispose removes itself from Connections_, so the list shrinks until the
			// loop ends. Children clear their own handlers before closing, so no SocketClosed
			// events fire here.
			while(Connections_.Count != 0) {
				Connections_[Connections_.Count - 1].Dispose();
			}
			Socket_.Close();
			Socket_ = null;
			}
		}

		#endregion

		/// <summary>
		/// The bound port
		/// </summary>
		public IPEndPoint LocalEndPoint { get { return (IPEndPoint)Socket_.LocalEndPoint; } }

		/// <summary>
		/// The underlying socket
		/// </summary>
		private Socket Socket_;

		/// <summary>
		/// List of accepted server-side connections
		/// </summary>
		internal List<ServerChildSocket> Connections_;
		/// <summary>
		/// List of accepted server-side connections
		/// </summary>
		public IList<ServerChildSocket> Connections { get { return Connections_; } }

		/// <summary>
		/// An event raised when a client has connected
		/// </summary>
		public event Action<ServerChildSocket> ConnectionEstablished {
			// Lock-free subscribe: builds the combined delegate and stores it only if the field
			// still holds the value it was built from; otherwise it retries with the newer value.
			add { Action<ServerChildSocket> current = ConnectionEstablished_; Action<ServerChildSocket> initial; do { initial = current; Action<ServerChildSocket> modified = (Action<ServerChildSocket>)Delegate.Combine(initial, value); current = System.Threading.Interlocked.CompareExchange(ref ConnectionEstablished_, modified, initial);} while (current != initial); }
			remove { Action<ServerChildSocket> current = ConnectionEstablished_; Action<ServerChildSocket> initial; do { initial = current; Action<ServerChildSocket> modified = (Action<ServerChildSocket>)Delegate.Remove(initial, value); current = System.Threading.Interlocked.CompareExchange(ref ConnectionEstablished_, modified, initial);} while (current != initial); }
		}
		/// <summary>
		/// An event raised when a client has connected
		/// </summary>
		private Action<ServerChildSocket> ConnectionEstablished_;

		/// <summary>
		/// An event raised when an error occurs
		/// </summary>
		public event Action<Exception> ConnectionEstablishedError {
			add { Action<Exception> current = ConnectionEstablishedError_; Action<Exception> initial; do { initial = current; Action<Exception> modified = (Action<Exception>)Delegate.Combine(initial, value); current = System.Threading.Interlocked.CompareExchange(ref ConnectionEstablishedError_, modified, initial);} while (current != initial); }
			remove { Action<Exception> current = ConnectionEstablishedError_; Action<Exception> initial; do { initial = current; Action<Exception> modified = (Action<Exception>)Delegate.Remove(initial, value); current = System.Threading.Interlocked.CompareExchange(ref ConnectionEstablishedError_, modified, initial);} while (current != initial); }
		}
		/// <summary>
		/// An event raised when an error occurs
		/// </summary>
		private Action<Exception> ConnectionEstablishedError_;
	}
}
