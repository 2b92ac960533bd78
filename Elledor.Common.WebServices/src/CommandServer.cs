/*
 * Talks to a SOAP command service. Each public call wraps its arguments in a CommandServerData and
 * passes it to the inherited Invoke. Invoke calls OnInvokeBegin to clear the shared _msg, then
 * OnGenerateRequest to build an envelope whose input element holds an ElledorMessage.
 * ProcessSoapBody then pulls out the output element's text, and ParseResult parses that text as a
 * second XML document into _msg, with ParseContent decoding the Message element by the MessageType
 * read before it. Each public method reads its answer from _msg, so every call overwrites what the
 * previous one left there, including what ServerResponse shows.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Elledor.Common.Interfaces.Data;
using Elledor.DataAccess.Common;

namespace Elledor.Common.WebServices
{
	public sealed class CommandServer : ElledorService
	{
		private const string DEFAULT_URL = "http://localhost/CommandServer/Services.svc";
		/// <summary>
		/// Namespace of the input element in requests and of the output element looked for in
		/// responses.
		/// </summary>
		private const string NS_ITRAX = "urn:example-vendor:services";
		/// <summary>
		/// Namespace given to the ElledorMessage element that WriteInput writes.
		/// </summary>
		private const string NS_STIMSG = "urn:example-vendor:message";

		public CommandServer(IOrganization org, string deviceUID) : this (org, deviceUID, CommandServer.DEFAULT_URL) { }
		/// <summary>
		/// new Uri(url) throws on a null or malformed string before the base constructor runs.
		/// </summary>
		public CommandServer(IOrganization org, string deviceUID, string url) : this(org, deviceUID, new Uri(url)) { }
		/// <summary>
		/// No timeout is passed, so the base default of -1 leaves the HTTP request's own timeout in
		/// place.
		/// </summary>
		public CommandServer(IOrganization org, string deviceUID, Uri url) : base(url)
		{
			this.Organization	= org;
			this.DeviceUID		= deviceUID;
		}

		/// <summary>
		/// The override organization goes to WriteMessageOrigin, which writes no MessageOrigin at
		/// all when it is null. The server name becomes a MessageDestination only when it is
		/// non-empty. True only when the call was not canceled, raised no error, the reply echoes
		/// the same message type and its status is exactly "Success".
		/// </summary>
		public bool NotifyGetExternalReferenceData(IOrganization overrideOrg, string overrideServerName)
		{
			var method = new CommandServerData(ElledorServiceType.Notify, ElledorMessageType.NotifyGetExternalReferenceData, new object[] { overrideOrg, overrideServerName });
			this.Invoke(method);
			return !this.RequestCanceled && this.Error == null && _msg.Type == ElledorMessageType.NotifyGetExternalReferenceData && _msg.Status == "Success";
		}

		/// <summary>
		/// Same checks as NotifyGetExternalReferenceData, but the reply must echo
		/// NotifySendIncidentData.
		/// </summary>
		public bool NotifySendIncidentData(IOrganization overrideOrg, string overrideServerName)
		{
			var method = new CommandServerData(ElledorServiceType.Notify, ElledorMessageType.NotifySendIncidentData, new object[] { overrideOrg, overrideServerName });
			this.Invoke(method);
			return !this.RequestCanceled && this.Error == null && _msg.Type == ElledorMessageType.NotifySendIncidentData && _msg.Status == "Success";
		}

		public bool TestConnection()
		{
			var method = new CommandServerData(ElledorServiceType.Send, ElledorMessageType.SendTestConnection, null);
			this.Invoke(method);
			// Status stays null after a canceled call or a reply without MessageStatus, because
			// OnInvokeBegin cleared it; this guard keeps Equals from being called on null.
			if (this.Error != null || _msg.Status == null)
				return false;
			// Unlike the other status checks, this one ignores case.
			return _msg.Status.Equals("Test Connection Successful", StringComparison.InvariantCultureIgnoreCase);
		}

		public bool SendIncidentData(DataSet data)
		{
			var method = new CommandServerData(ElledorServiceType.Send, ElledorMessageType.SendIncidentData, new object[] { data });
			this.Invoke(method);
			// The status must match "Update Successful" exactly, including case.
			return this.Error == null && !this.RequestCanceled && _msg.Status == "Update Successful";
		}

		public DateTime ReceiveDateTime()
		{
			var method = new CommandServerData(ElledorServiceType.Receive, ElledorMessageType.ReceiveDateTime, null);
			this.Invoke(method);
			// Content is null after a failed or canceled call or a reply without a Message
			// element, and that case yields DateTime.MinValue.
			return _msg.Content != null ? (DateTime)_msg.Content : DateTime.MinValue;
		}

		public DataSet ReceiveIncidentData(Guid incidentRowID, Guid deviceRowID, string xsdPath)
		{
			// xsdPath is the manifest resource name of the schema read into the DataSet; a null or
			// empty name reads the XML without a schema. Returns null when the call failed or the
			// Message element was empty.
			var method = new CommandServerData(ElledorServiceType.Receive, ElledorMessageType.ReceiveIncidentData, new object[] { incidentRowID, deviceRowID, xsdPath });
			this.Invoke(method);
			return _msg.Content as DataSet;
		}

		public DataSet ReceiveExternalReferenceData(DateTime externalDataDate, string xsdPath)
		{
			// The date is sent only when it lies strictly between DateTime.MinValue and
			// DateTime.MaxValue; otherwise the request has no Message element.
			var method = new CommandServerData(ElledorServiceType.Receive, ElledorMessageType.ReceiveExternalReferenceData, new object[] { externalDataDate, xsdPath });
			this.Invoke(method);
			return _msg.Content as DataSet;
		}

		public DataSet ReceiveReferenceData(string xsdPath)
		{
			var method = new CommandServerData(ElledorServiceType.Receive, ElledorMessageType.ReceiveReferenceData, new object[] { xsdPath });
			this.Invoke(method);
			// ParseContent stores a DataSet for this message type, read with the schema named by
			// xsdPath.
			return _msg.Content as DataSet;
		}

		public XElement ReceiveIvConfig()
		{
			var method = new CommandServerData(ElledorServiceType.Receive, ElledorMessageType.ReceiveIvConfig, null);
			this.Invoke(method);
			// Null unless the reply's Message element held a child element, which becomes the
			// returned XElement.
			return _msg.Content as XElement;
		}

		/// <summary>
		/// Returns the shared message object itself, so its fields change on the next call.
		/// </summary>
		public ElledorMessage ServerResponse { get { return _msg; } }

		public IOrganization Organization { get; set; }
		public string DeviceUID { get; set; }

		/// <summary>
		/// Returns null for an empty element such as &lt;Message/&gt;. Otherwise it reads the named
		/// schema, if any, from the manifest resources of the assembly that defines Table. It marks
		/// every DateTime column as UTC before loading, so loaded values come back with
		/// DateTimeKind.Utc, and then fills the DataSet from r.
		/// </summary>
		private DataSet ReadMessageDataSet(XmlReader r, string xsdPath)
		{
			DataSet ds = null;
			if (!r.IsEmptyElement)
			{
				ds = new DataSet();
				try
				{
					if (!string.IsNullOrEmpty(xsdPath))
						using (var xsd = typeof(Table).Assembly.GetManifestResourceStream(xsdPath))
						{
							ds.ReadXmlSchema(xsd);
							foreach (DataTable table in ds.Tables)
							{
								foreach (DataColumn column in table.Columns)
								{
									if (column.DataType == typeof(DateTime))
										column.DateTimeMode = DataSetDateTime.Utc;
								}
							}
						}
					ds.ReadXml(r);
				}
				catch
				{
					// A partly filled DataSet is disposed and the exception rethrown, and Invoke
					// records it in Error.
					ds.Dispose();
					ds = null;
					throw;
				}
			}
			return ds;
		}

		protected override void OnInvokeBegin(IServiceData data)
		{
			base.OnInvokeBegin(data);
			// Clearing here, before the request is built, means a failed or canceled call leaves
			// _msg at its defaults rather than holding the previous reply.
			_msg.Clear();
		}

		protected override object ProcessSoapBody(XmlReader reader, IServiceData data)
		{
			// The reader starts on the SOAP Body element, and Depth 1 accepts output only as its
			// direct child. Its text is returned for ParseResult to parse as XML.
			if (reader.ReadToDescendant("output", NS_ITRAX) && reader.Depth == 1)
				return reader.ReadString();
			return null;
		}

		protected override byte[] OnGenerateRequest(IServiceData data)
		{
			var method				= (CommandServerData)data;
			var mem					= new MemoryStream();
			var xmlDoc				= (XmlWriter)null;
			var soap				= (byte[])null;

			try
			{
				var writerSettings	= new XmlWriterSettings() { Encoding = Encoding.UTF8 };
				xmlDoc				= XmlWriter.Create(mem, writerSettings);
				xmlDoc.WriteStartElement("soap", "Envelope", ElledorService.NS_SOAP);
				xmlDoc.WriteStartElement("soap", "Body", ElledorService.NS_SOAP);
				// The input element is left open: WriteInput writes the message inside it, and
				// WriteEndDocument then closes input, Body and Envelope together.
				xmlDoc.WriteStartElement("input", CommandServer.NS_ITRAX);

				this.WriteInput(xmlDoc, method.MethodType, method.Arguments);

				xmlDoc.WriteEndDocument();
			}
			finally
			{
				if (xmlDoc != null)
				{
					// The writer must be closed before ToArray so that its buffered output reaches
					// the stream.
					xmlDoc.Close();
					xmlDoc.Dispose();
					xmlDoc = null;
				}
				if (mem != null)
				{
					mem.Close();
					// MemoryStream.ToArray still works after Close, so the bytes are taken here.
					soap = mem.ToArray();
					mem.Dispose();
					mem = null;
				}
			}

			return soap;
		}

		protected override void ParseResult(object result, IServiceData data)
		{
			var stringResult = result as string;
			// Nothing is parsed when the body had no output element, so _msg keeps the defaults
			// set in OnInvokeBegin.
			if (string.IsNullOrEmpty(stringResult)) return;
			var method	= (CommandServerData)data;
			var sr		= new StringReader(stringResult);
			var xmlr	= XmlReader.Create(sr, new XmlReaderSettings() { CloseInput = true, IgnoreComments = true, IgnoreProcessingInstructions = true });
			try
			{
				// Elements are matched by name at any depth, so MessageType must come before
				// Message in the reply for ParseContent to see the right type. Otherwise the type
				// is still Undefined and Content is set to null.
				while (xmlr.Read())
				{
					if (xmlr.NodeType == XmlNodeType.Element)
					{
						switch (xmlr.Name)
						{
							case "MessageType":
								var msgType = xmlr.ReadString();
								// The match is case-sensitive; an unknown name such as
								// "sendtestconnection" maps to Undefined instead of throwing.
								if (Enum.IsDefined(typeof(ElledorMessageType), msgType))
									_msg.Type = (ElledorMessageType)Enum.Parse(typeof(ElledorMessageType), msgType, false);
								else
									_msg.Type = ElledorMessageType.Undefined;
								break;

							case "MessageVersion":
								_msg.Version = xmlr.ReadString();
								break;

							case "MessageDateTime":
								// A timestamp DateTime.Parse cannot read throws FormatException,
								// which stops parsing of later elements and lands in Error through
								// Invoke.
								_msg.Timestamp = DateTime.Parse(xmlr.ReadString());
								break;

							case "MessageOrigin":
								_msg.Origin = xmlr.ReadString();
								break;

							case "MessageDestination":
								_msg.Destination = xmlr.ReadString();
								break;

							case "MessageContentType":
								_msg.ContentType = xmlr.ReadString();
								break;

							case "MessageObjectType":
								_msg.ObjectType = xmlr.ReadString();
								break;

							case "MessageXSD":
								_msg.Xsd = xmlr.ReadString();
								break;

							case "Message":
								// ParseContent closes the subtree reader, which leaves xmlr on the
								// end of Message so the loop resumes with the elements after it.
								this.ParseContent(_msg.Type, xmlr.ReadSubtree(), method.Arguments);
								break;

							case "MessageStatus":
								_msg.Status = xmlr.ReadString();
								break;
						}
					}
				}
			}
			finally
			{
				xmlr.Close();
				xmlr.Dispose();
			}
		}

		private void WriteInput(XmlWriter destination, ElledorMessageType method, object[] args)
		{
			var w = new XmlWriterWrapper(destination);
			// Fragment conformance lets the inner writer start with ElledorMessage inside the
			// already open input element without writing an XML declaration.
			var settings = new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Fragment };
			using (w)
			using (var xml = XmlWriter.Create(w, settings))
			{
				//
				// WRITE INPUT MESSAGE HEADER.
				//
				xml.WriteStartElement("ElledorMessage", NS_STIMSG);
				// The enum member name is the wire value, so renaming a member changes what the
				// server receives and what ParseResult accepts back.
				xml.WriteElementString("MessageType", method.ToString());
				xml.WriteStartElement("MessageDateTime");
				// WriteValue writes the current UTC time as an xsd:dateTime string.
				xml.WriteValue(DateTime.UtcNow);
				xml.WriteEndElement(); // MessageDateTime
				this.WriteMessageOrigin(method, args, xml);

				//
				// WRITE INPUT MESSAGE CONTENT
				//
				switch (method)
				{
					case ElledorMessageType.SendIncidentData:
						xml.WriteStartElement("Message");
						// args[0] must be the DataSet passed to SendIncidentData; its XML is
						// nested inside Message.
						var ds = (DataSet)args[0];
						ds.WriteXml(xml);
						xml.WriteEndElement(); // Message
						break;

					case ElledorMessageType.ReceiveIncidentData:
						xml.WriteStartElement("Message");
						xml.WriteElementString("IncidentRowID", ((Guid)args[0]).ToString());
						xml.WriteElementString("DeviceRowID", ((Guid)args[1]).ToString());
						xml.WriteEndElement(); // Message
						break;

					case ElledorMessageType.ReceiveExternalReferenceData:
						// Dates at either extreme count as no date, and then no Message element is
						// written.
						var date = (DateTime)args[0];
						if (date > DateTime.MinValue && date < DateTime.MaxValue)
						{
							xml.WriteStartElement("Message");
							xml.WriteStartElement("ElementDataDate");
							if (DateTime.MinValue < date && date < DateTime.MaxValue)
							{
								// Local and unspecified dates are converted to UTC; for example, a
								// local 10:00 at UTC+2 is sent as 08:00 UTC.
								xml.WriteValue(date.Kind != DateTimeKind.Utc ? date.ToUniversalTime() : date);
							}
							else
							{
								xml.WriteValue(DateTime.SpecifyKind(date, DateTimeKind.Utc));
							}
							xml.WriteEndElement(); // ElementDataDate
							xml.WriteEndElement(); // Message
						}
						break;

					case ElledorMessageType.NotifyGetExternalReferenceData:
					case ElledorMessageType.NotifySendIncidentData:
						// args[1] is the override server name; args[0], the override organization,
						// is handled by WriteMessageOrigin.
						if (!string.IsNullOrEmpty((string)args[1]))
							xml.WriteElementString("MessageDestination", (string)args[1]);
						break;
				}
				
				xml.WriteEndElement(); // ElledorMessage
			}
		}

		/// <summary>
		/// Notify types take the organization from args[0] and omit DeviceUID. Every other type
		/// uses the Organization property and always writes DeviceUID, so only a Notify call with a
		/// null organization produces no MessageOrigin element.
		/// </summary>
		private void WriteMessageOrigin(ElledorMessageType type, object[] args, XmlWriter w)
		{
			var org = (IOrganization)null;
			var writeDevice = true;

			if (type == ElledorMessageType.NotifySendIncidentData || type == ElledorMessageType.NotifyGetExternalReferenceData)
			{
				org = (IOrganization)args[0];
				writeDevice = false;
			}
			else
			{
				org = this.Organization;
			}

			var writeOrg = org != null;
			if (writeOrg || writeDevice)
			{
				w.WriteStartElement("MessageOrigin");
				if (writeOrg)
				{
					w.WriteStartElement("Organization");
					w.WriteElementString("IdentityCode", org.OrgCode);
					w.WriteElementString("StateTerritoryCode", org.OrgState);
					w.WriteElementString("TypeCode", org.OrgType);
					w.WriteEndElement(); // Organization
				}
				if (writeDevice)
					w.WriteElementString("DeviceUID", this.DeviceUID);
				w.WriteEndElement(); // MessageOrigin
			}
		}

		/// <summary>
		/// Fills _msg.Content from the Message subtree according to the type read earlier. The
		/// finally block closes r in every case, which moves the outer reader past Message.
		/// </summary>
		private void ParseContent(ElledorMessageType type, XmlReader r, object[] args)
		{
			try
			{
				switch (type)
				{
					case ElledorMessageType.ReceiveDateTime:
						// ReadToDescendant finds DateTimeNow anywhere below Message;
						// DateTime.Parse reads its text, so an unreadable value ends up in Error.
						r.ReadToDescendant("DateTimeNow");
						_msg.Content = DateTime.Parse(r.ReadElementContentAsString());
						break;
					case ElledorMessageType.ReceiveIncidentData:
						_msg.Content = this.ReadMessageDataSet(r, (string)args[2]);
						break;
					case ElledorMessageType.ReceiveExternalReferenceData:
						_msg.Content = this.ReadMessageDataSet(r, (string)args[1]);
						break;
					case ElledorMessageType.ReceiveReferenceData:
						// ReadStartElement consumes the Message start tag and MoveToContent skips
						// whitespace. Only a child element is passed on, so a Message holding just
						// text leaves Content null.
						r.ReadStartElement();
						if (r.MoveToContent() == XmlNodeType.Element)
						{
							_msg.Content = this.ReadMessageDataSet(r, (string)args[0]);
						}
						break;
					case ElledorMessageType.ReceiveIvConfig:
						r.ReadStartElement();
						if (r.MoveToContent() == XmlNodeType.Element)
						{
							using (var subr = r.ReadSubtree())
							{
								// Only the first child element under Message is loaded; later
								// siblings are ignored.
								_msg.Content = System.Xml.Linq.XElement.Load(subr);
							}
						}
						break;
					default:
						_msg.Content = null;
						break;
				}
			}
			finally
			{
				r.Close();
				r.Dispose();
			}
		}

		/// <summary>
		/// The one message object reused by every call; OnInvokeBegin clears it and ParseResult
		/// refills it.
		/// </summary>
		private readonly ElledorMessage _msg = new ElledorMessage();

		/// <summary>
		/// Holds the header fields, status and decoded content of the last reply; Clear restores
		/// the same defaults as the field initializers.
		/// </summary>
		public sealed class ElledorMessage
		{
			public string Version;
			public string Origin;
			public string Destination;
			public string ContentType;
			public string ObjectType;
			public object Content;
			public string Status;
			public string Xsd;

			public void Clear()
			{
				this.Type			= ElledorMessageType.Undefined;
				this.Version		= null;
				this.Timestamp		= DateTime.MinValue;
				this.Origin			= null;
				this.Destination	= null;
				this.ContentType	= null;
				this.ObjectType		= null;
				this.Content		= null;
				this.Status			= null;
				this.Xsd			= null;
			}

			public ElledorMessageType Type = ElledorMessageType.Undefined;
			public DateTime Timestamp = DateTime.MinValue;
		}

		/// <summary>
		/// Member names are sent and parsed as text, so they form part of the message format.
		/// </summary>
		public enum ElledorMessageType
		{
			// Send Message Types
			SendTestConnection,
			SendIncidentData,
			SendMessageError,
			// Receive Message Types
			ReceiveDateTime,
			ReceiveIncidentData,
			ReceiveExternalReferenceData,
			ReceiveReferenceData,
			ReceiveIvConfig,
			ReceiveMessageError,
			// Notify Server Message Types
			NotifyGetExternalReferenceData,
			NotifySendIncidentData,
			NotifyMessageError,
			// Undefined
			Undefined
		}

		/// <summary>
		/// The name of the chosen member is sent as the SOAPAction header.
		/// </summary>
		public enum ElledorServiceType
		{
			Notify,
			Receive,
			Send,
			MessageTypes
		}

		private class CommandServerData : IServiceData
		{
			private string _soapAction;

			public CommandServerData(ElledorServiceType service, ElledorMessageType method, object[] args)
			{
				this.ServiceType	= service;
				this.MethodType		= method;
				this.Arguments		= args;
			}

			public ElledorServiceType ServiceType { get; private set; }
			public ElledorMessageType MethodType { get; private set; }
			public object[] Arguments { get; private set; }

			string IServiceData.SoapAction
			{
				// The SOAPAction is the service type's name, for example "Receive" for every
				// Receive call, computed once and cached.
				get { return _soapAction ?? (_soapAction = this.ServiceType.ToString()); }
			}
		}
	}
}
