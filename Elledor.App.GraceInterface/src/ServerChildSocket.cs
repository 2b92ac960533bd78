using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace Elledor.App.GraceInterface {
	/// <summary>
	/// A connection accepted to a listening server socket
	/// </summary>
	public sealed class ServerChildSocket : IDisposable {
		/// <summary>
		/// Create a child from an accepted socket.
		/// </summary>
		internal ServerChildSocket(ServerSocket parent, Socket socket) {
			Parent = parent;
			Socket_ = socket;
			RemoteEndPoint = (IPEndPoint)socket.RemoteEndPoint;

			Timer_ = new Timer(TimerComplete, null, TimeSpan.FromSeconds(10), TimeSpan.FromMilliseconds(-1));

			lengthBuffer = new byte[4];
			ContinueReading();
		}

		/// <summary>
		/// Called when the keepalive timer expires
		/// </summary>
		private void TimerComplete(object state) {
			lock(GlobalLock.Object) {
				if(Socket_ == null) {
					GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 33,
						"Timer completed for already-disposed socket"
						);
					return;
				}
				GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 34,
					"Timer completed for " + RemoteEndPoint.ToString()
					);
				try {
					var data = BitConverter.GetBytes(0);
					GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 30,
						"Writing length 0 to " + RemoteEndPoint.ToString()
						);
					GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 31,
						"Writing [" + BitConverter.ToString(data).Replace('-', ' ') + "] to " + RemoteEndPoint.ToString()
						);

					Socket_.BeginSend(data, 0, 4, SocketFlags.None, WriteComplete, null);
					Timer_.Change(TimeSpan.FromSeconds(10), TimeSpan.FromMilliseconds(-1));
				}
				catch(Exception ex) {
					GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 32,
						"Error during send: [" + ex.GetType().Name + "] " + ex.Message + " for " + RemoteEndPoint.ToString()
						);
					if(SocketError_ != null) {
						SocketError_(ex);
					}
					Dispose();
				}
			}
		}

		/// <summary>
		/// Close the connection
		/// </summary>
		public void Close() {
			Dispose();
		}

		/// <summary>
		/// Close the connection
		/// </summary>
		public void Dispose() {
			if(Socket_ == null) { return; }
			GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 28,
				"Disposing socket for " + RemoteEndPoint.ToString()
				);

			MessageReceived_ = null;
			SocketClosed_ = null;
			SocketError_ = null;
			Socket_.Close();
			Socket_ = null;
			Timer_.Dispose();
			Timer_ = null;
			Parent.Connections_.Remove(this);
		}

		/// <summary>
		/// Begin reading the next part of a message from the other end.
		/// </summary>
		private void ContinueReading() {
			if(dataBuffer == null) {
				GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 9,
					"Receiving into length buffer for " + RemoteEndPoint.ToString()
					);
				Socket_.BeginReceive(lengthBuffer, bytesReceived, 4 - bytesReceived, SocketFlags.None, ReceiveComplete, null);
			}
			else {
				GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 10,
					"Receiving into data buffer for " + RemoteEndPoint.ToString()
					);
				Socket_.BeginReceive(dataBuffer, bytesReceived, dataBuffer.Length - bytesReceived, SocketFlags.None, ReceiveComplete, null);
			}
		}

		/// <summary>
		/// Called when some data has been received.
		/// </summary>
		private void ReceiveComplete(IAsyncResult result) {
			lock(GlobalLock.Object) {
				if(Socket_ == null) {
					GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 35,
						"Receive completed for already-disposed socket"
						);
					return;
				}
				GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 11,
					"Receive completed for " + RemoteEndPoint.ToString()
					);
				try {
					var bytes = Socket_.EndReceive(result);
					bytesReceived += bytes;

					if(bytes == 0) {
						GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 12,
							"Graceful close detected for " + RemoteEndPoint.ToString()
							);
						if(SocketClosed_ != null) {
							SocketClosed_();
						}
						Dispose();
						return;
					}

					if(dataBuffer == null) {
						if(bytesReceived != 4) {
							GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 13,
								"Length incomplete (has " + bytesReceived.ToString() + "; needs 4) for " + RemoteEndPoint.ToString()
								);
							ContinueReading();
						}
						else {
							var length = BitConverter.ToUInt32(lengthBuffer, 0);
							if(length == 0) {
								GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 15,
									"Keepalive block received for " + RemoteEndPoint.ToString()
									);
								bytesReceived = 0;
								ContinueReading();
							}
							else {
								GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 16,
									"Length received (" + length.ToString() + ") for " + RemoteEndPoint.ToString()
									);
								dataLength = checked((int)length);
								dataBuffer = new byte[Math.Min(dataLength, InitialDataBufferSize)];
								bytesReceived = 0;
								ContinueReading();
							}
						}
					}
					else {
						if(bytesReceived != dataLength) {
							GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 14,
								"Data incomplete (has " + bytesReceived.ToString() + "; needs " + dataLength.ToString() + ") for " + RemoteEndPoint.ToString()
								);
							if(bytesReceived == dataBuffer.Length) {
								Array.Resize(ref dataBuffer, (int)Math.Min((long)dataLength, (long)dataBuffer.Length * 2));
							}
							ContinueReading();
						}
						else {
							GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 17,
								"Data complete for " + RemoteEndPoint.ToString()
								);

							GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 18,
								"Data: [" + BitConverter.ToString(dataBuffer).Replace('-', ' ') + "] from " + RemoteEndPoint.ToString()
								);
							using(var memory = new MemoryStream(dataBuffer)) {
								using(var reader = new StreamReader(memory, Encoding.UTF8, false)) {
									var readerSettings = new XmlReaderSettings();
									readerSettings.DtdProcessing = DtdProcessing.Prohibit;
									readerSettings.XmlResolver = null;
									readerSettings.IgnoreWhitespace = true;
									using(var xmlReader = XmlReader.Create(reader, readerSettings)) {
										var message = XElement.Load(xmlReader);

										GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 19,
											"Message: " + message.ToString(SaveOptions.DisableFormatting).Replace(Environment.NewLine, " ") + " from " + RemoteEndPoint.ToString()
											);
										if(MessageReceived_ != null) {
											MessageReceived_(message);
										}
									}
								}
							}

							dataBuffer = null;
							bytesReceived = 0;
							ContinueReading();
						}
					}
				}
				catch(Exception ex) {
					GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 20,
						"Error during receive: [" + ex.GetType().Name + "] " + ex.Message + " for " + RemoteEndPoint.ToString()
						);
					if(SocketError_ != null) {
						SocketError_(ex);
					}
					Dispose();
				}
			}
		}

		/// <summary>
		/// Called when some data has been written.
		/// </summary>
		private void WriteComplete(IAsyncResult result) {
			lock(GlobalLock.Object) {
				if(Socket_ == null) {
					GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 36,
						"Write completed for already-disposed socket"
						);
					return;
				}
				GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 21,
					"Write completed for " + RemoteEndPoint.ToString()
					);
				try {
					Socket_.EndSend(result);
				}
				catch(Exception ex) {
					GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 22,
						"Error during write: [" + ex.GetType().Name + "] " + ex.Message + " for " + RemoteEndPoint.ToString()
						);
					if(SocketError_ != null) {
						SocketError_(ex);
					}
					Dispose();
				}
			}
		}

		/// <summary>
		/// The local end point of the socket
		/// </summary>
		public IPEndPoint LocalEndPoint { get { return (IPEndPoint)Socket_.LocalEndPoint; } }
		/// <summary>
		/// The remote end point that the socket is connected to
		/// </summary>
		// Kept from the accept: Mono's Socket.RemoteEndPoint throws once the peer has reset the connection.
		public IPEndPoint RemoteEndPoint { get; private set; }

		/// <summary>
		/// The underlying server socket
		/// </summary>
		public ServerSocket Parent { get; private set; }

		/// <summary>
		/// Send a message to the other end
		/// </summary>
		public void SendMessage(XElement message) {
			GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 23,
				"Writing message " + message.ToString(SaveOptions.DisableFormatting) + " to " + RemoteEndPoint.ToString()
				);

			byte[] buffer;
			using(var data = new MemoryStream()) {
				var unicode = new UTF8Encoding(false);
				var settings = new XmlWriterSettings();
				settings.ConformanceLevel = ConformanceLevel.Document;
				settings.Encoding = unicode;
				settings.Indent = false;
				settings.NewLineHandling = NewLineHandling.None;
				settings.NewLineOnAttributes = false;
				settings.OmitXmlDeclaration = true;
				using(var writer = XmlWriter.Create(data, settings)) {
					message.Save(writer);
				}
				buffer = data.ToArray();
			}
			var len = BitConverter.GetBytes(buffer.Length);
			GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 24,
				"Writing length " + buffer.Length.ToString() + " to " + RemoteEndPoint.ToString()
				);
			GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 25,
				"Writing [" + BitConverter.ToString(len).Replace('-', ' ') + "] to " + RemoteEndPoint.ToString()
				);

			Socket_.BeginSend(len, 0, 4, SocketFlags.None, WriteComplete, null);
			GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Information, 26,
				"Writing message to " + RemoteEndPoint.ToString()
				);
			GlobalLock.TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 27,
				"Writing [" + BitConverter.ToString(buffer).Replace('-', ' ') + "] to " + RemoteEndPoint.ToString()
				);

			Socket_.BeginSend(buffer, 0, buffer.Length, SocketFlags.None, WriteComplete, null);
		}

		/// <summary>
		/// An event triggered when a message is received
		/// </summary>
		public event Action<XElement> MessageReceived {
			add { Action<XElement> current = MessageReceived_; Action<XElement> initial; do { initial = current; Action<XElement> modified = (Action<XElement>)Delegate.Combine(initial, value); current = System.Threading.Interlocked.CompareExchange(ref MessageReceived_, modified, initial);} while (current != initial); }
			remove { Action<XElement> current = MessageReceived_; Action<XElement> initial; do { initial = current; Action<XElement> modified = (Action<XElement>)Delegate.Remove(initial, value); current = System.Threading.Interlocked.CompareExchange(ref MessageReceived_, modified, initial);} while (current != initial); }
		}
		/// <summary>
		/// An event triggered when a message is received
		/// </summary>
		private Action<XElement> MessageReceived_;

		/// <summary>
		/// An event triggered when the other side gracefully closes the socket
		/// </summary>
		public event Action SocketClosed {
			add { Action current = SocketClosed_; Action initial; do { initial = current; Action modified = (Action)Delegate.Combine(initial, value); current = System.Threading.Interlocked.CompareExchange(ref SocketClosed_, modified, initial);} while (current != initial); }
			remove { Action current = SocketClosed_; Action initial; do { initial = current; Action modified = (Action)Delegate.Remove(initial, value); current = System.Threading.Interlocked.CompareExchange(ref SocketClosed_, modified, initial);} while (current != initial); }
		}
		/// <summary>
		/// An event triggered when the other side gracefully closes the socket
		/// </summary>
		private Action SocketClosed_;

		/// <summary>
		/// An event triggered when an error occurs for the socket
		/// </summary>
		public event Action<Exception> SocketError {
			add { Action<Exception> current = SocketError_; Action<Exception> initial; do { initial = current; Action<Exception> modified = (Action<Exception>)Delegate.Combine(initial, value); current = System.Threading.Interlocked.CompareExchange(ref SocketError_, modified, initial);} while (current != initial); }
			remove { Action<Exception> current = SocketError_; Action<Exception> initial; do { initial = current; Action<Exception> modified = (Action<Exception>)Delegate.Remove(initial, value); current = System.Threading.Interlocked.CompareExchange(ref SocketError_, modified, initial);} while (current != initial); }
		}
		/// <summary>
		/// An event triggered when an error occurs for the socket
		/// </summary>
		private Action<Exception> SocketError_;

		/// <summary>
		/// The underlying connection
		/// </summary>
		private Socket Socket_;

		/// <summary>
		/// A place to receive 4 bytes of message length
		/// </summary>
		private byte[] lengthBuffer;
		/// <summary>
		/// A place to receive the remainder of a message; grows as data arrives
		/// </summary>
		private byte[] dataBuffer;
		/// <summary>
		/// The announced length of the message being received
		/// </summary>
		private int dataLength;
		/// <summary>
		/// The size of the data buffer when a message starts
		/// </summary>
		private const int InitialDataBufferSize = 65536;
		/// <summary>
		/// The total number of bytes received in the current buffer
		/// </summary>
		private int bytesReceived;

		/// <summary>
		/// Timer for keepalives
		/// </summary>
		private Timer Timer_;
	}
}
