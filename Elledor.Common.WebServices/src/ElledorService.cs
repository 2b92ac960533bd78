/*
 * Base for SOAP-over-HTTP clients, where Invoke drives one call. It resets Error and
 * RequestCanceled, lets the subclass clear its state in OnInvokeBegin and build the request bytes
 * in OnGenerateRequest, and posts them. It then finds the SOAP Envelope and Body in the response
 * and passes a reader on the Body to ProcessSoapBody, whose return value goes to ParseResult.
 * Exceptions do not leave Invoke: they end up in Error, or set RequestCanceled when Abort stopped
 * the request.
 */
using System;
using System.Net;
using System.Xml;

namespace Elledor.Common.WebServices
{
	public abstract class ElledorService
	{
		protected const string NS_SOAP = "http://schemas.xmlsoap.org/soap/envelope/";

		/// <summary>
		/// A timeout of -1 means none is set on the request, so the HttpWebRequest default applies.
		/// </summary>
		protected ElledorService() : this((Uri)null, -1) { }
		protected ElledorService(Uri url) : this(url, -1) { }
		protected ElledorService(Uri url, int timeout)
		{
			this.ServiceUri	= url;
			this.Timeout	= timeout;
		}

		public void Abort()
		{
			// Has an effect only while Invoke holds a request; the resulting cancellation is
			// reported through RequestCanceled, not Error.
			if (_request != null) _request.Abort();
		}

		public Exception Error { get; protected set; }

		protected void Invoke(IServiceData serviceData)
		{
			this.RequestCanceled	= false;
			this.Error				= null;

			this.OnInvokeBegin(serviceData);
			try
			{
				byte[] request = this.OnGenerateRequest(serviceData);

				_request					= (HttpWebRequest)WebRequest.Create(this.ServiceUri);
				_request.ContentType		= "text/xml; charset=utf-8";
				_request.ContentLength		= request.Length;
				_request.Method				= "POST";
				_request.KeepAlive			= false;
				_request.Headers.Add("SOAPAction", serviceData.SoapAction);
				if (this.Timeout >= 0) _request.Timeout = this.Timeout;
				using (var w = _request.GetRequestStream())
				{
					w.Write(request, 0, request.Length);
				}
				request = null;

				var response	= _request.GetResponse();
				var xmlSettings	= new XmlReaderSettings() { CloseInput = true };
				object result;
				using (var xmlBuffer = XmlReader.Create(response.GetResponseStream(), xmlSettings))
				{
					bool foundStart;
					// The response may start at the Envelope or have it further in;
					// ReadToFollowing searches the rest of the document.
					if (!(foundStart = xmlBuffer.IsStartElement() && xmlBuffer.NamespaceURI == ElledorService.NS_SOAP && xmlBuffer.LocalName == "Envelope"))
						foundStart = xmlBuffer.ReadToFollowing("Envelope", ElledorService.NS_SOAP);
					if (foundStart)
					{
						foundStart = xmlBuffer.ReadToDescendant("Body", ElledorService.NS_SOAP);
						if (foundStart)
						{
							using (var bodyReader = xmlBuffer.ReadSubtree())
							{
								// Moves the subtree reader onto Body itself, the position
								// ProcessSoapBody implementations start from.
								bodyReader.Read();
								result = this.ProcessSoapBody(bodyReader, serviceData);
							}
						}
						else
						{
							throw new XmlException("The message received from the server does not contain a 'Body' element.");
						}
					}
					else
					{
						throw new XmlException("The message received from the server does not contain an 'Envelope' element.");
					}
				}

				this.ParseResult(result, serviceData);
			}
			catch (Exception x)
			{
				// Closes the response an HTTP error status (e.g. a SOAP fault) comes with, freeing its connection.
				if (x is WebException && ((WebException)x).Response != null) ((WebException)x).Response.Close();
				if (x is WebException && ((WebException)x).Status == WebExceptionStatus.RequestCanceled)
					this.RequestCanceled = true;
				else
					this.Error = x;
			}
			finally
			{
				// Clearing the field makes a later Abort do nothing once the call has ended.
				_request = null;
			}
		}

		protected virtual void OnInvokeBegin(IServiceData data) { }
		protected abstract void ParseResult(object result, IServiceData data);
		protected abstract byte[] OnGenerateRequest(IServiceData data);
		protected abstract object ProcessSoapBody(XmlReader reader, IServiceData data);

		public bool RequestCanceled { get; protected set; }
		public Uri ServiceUri { get; set; }

		public int Timeout { get; set; }

		public string Url
		{
			get { return this.ServiceUri.ToString(); }
			set { this.ServiceUri = new Uri(value); }
		}

		protected interface IServiceData
		{
			string SoapAction { get; }
		}

		private HttpWebRequest _request;
	}
}
