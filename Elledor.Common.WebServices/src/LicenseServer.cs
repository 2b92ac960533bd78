/*
 * Calls the license service's ActivateLicense and GetLicense SOAP methods through the inherited
 * Invoke. Each call names its method and arguments in a LicenseServerMethod. OnGenerateRequest
 * writes them as a method element with one child per argument, ProcessSoapBody reads the text of
 * the method's Result element into MethodResponse, and ParseResult classifies that text into
 * MethodResult. The public methods return MethodResponse only when MethodResult is Success, and
 * null otherwise.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Elledor.Common.WebServices
{
	public sealed class LicenseServer : ElledorService
	{
		private const string NS_LSERV = "url:salamander-technologies:message";
		private const string DEFAULT_URL = "https://license-server.example/LicenseServer/License.asmx";

		public LicenseServer()
			: this(new Uri(LicenseServer.DEFAULT_URL))
		{
		}
		public LicenseServer(Uri serviceUrl)
			: base(serviceUrl)
		{
		}

		public string ActivateLicense(LicenseRequest request)
		{
			if (request == null)
				throw new ArgumentNullException("request");
			if (request.Key == Guid.Empty)
				throw new ArgumentException("The request contains an invalid guid.", "request");
			if (String.IsNullOrEmpty(request.Hostname))
				throw new ArgumentException("The request does not contain a host name.", "request");
			if (String.IsNullOrEmpty(request.DeviceID))
				throw new ArgumentException("The request does not contain a device ID.", "request");

			// The Base64 text built by GetAsServiceInput is the single argument, named input.
			var serviceData = new LicenseServerMethod("ActivateLicense", 1);
			serviceData.Arguments["input"] = request.GetAsServiceInput();
			this.Invoke(serviceData);
			if (this.MethodResult == ServerResult.Success)
				return this.MethodResponse;
			return null;
		}

		public string GetLicense(Guid licenseKey)
		{
			if (licenseKey == Guid.Empty)
				throw new ArgumentException("The guid is an invalid license key.");

			var serviceData = new LicenseServerMethod("GetLicense", 1);
			serviceData.Arguments["licenseKey"] = licenseKey.ToString();
			this.Invoke(serviceData);
			if (this.MethodResult == ServerResult.Success)
				return this.MethodResponse;
			return null;
		}

		protected override byte[] OnGenerateRequest(ElledorService.IServiceData data)
		{
			var method				= (LicenseServerMethod)data;
			var mem					= new MemoryStream();
			var xmlDoc				= (XmlWriter)null;
			var soap				= (byte[])null;

			try
			{
				var writerSettings = new XmlWriterSettings()
				{
					Encoding = new UTF8Encoding(false) // Barebones UTF8
				};
				xmlDoc = XmlWriter.Create(mem, writerSettings);
				xmlDoc.WriteStartElement("soap", "Envelope", NS_SOAP);
				xmlDoc.WriteStartElement("soap", "Body", NS_SOAP);
				xmlDoc.WriteStartElement(method.MethodName, NS_LSERV);
				foreach (var arg in method.Arguments)
				{
					xmlDoc.WriteStartElement(arg.Key, NS_LSERV);
					xmlDoc.WriteValue(arg.Value);
					xmlDoc.WriteEndElement(); // Name of the current argument
				}
				xmlDoc.WriteEndElement(); // Method Name
				xmlDoc.WriteEndElement(); // Soap Body
				xmlDoc.WriteEndElement(); // Soap Envelope
			}
			finally
			{
				if (xmlDoc != null)
				{
					// Closing the writer flushes its buffer into mem before ToArray takes the
					// bytes.
					xmlDoc.Close();
					xmlDoc = null;
				}
				if (mem != null)
				{
					mem.Close();
					soap = mem.ToArray();
					mem = null;
				}
			}

			return soap;
		}

		protected override void OnInvokeBegin(ElledorService.IServiceData data)
		{
			base.OnInvokeBegin(data);
			this.MethodResponse = null;
			// Unknown survives when Invoke fails or is canceled before ParseResult runs, which
			// sets those cases apart from Error and Failure.
			this.MethodResult = ServerResult.Unknown;
		}

		protected override object ProcessSoapBody(XmlReader reader, ElledorService.IServiceData data)
		{
			var method = (LicenseServerMethod)data;
			// For GetLicense this expects Body, then GetLicenseResponse, then GetLicenseResult,
			// each a direct child of the one before. Any other shape leaves MethodResponse at the
			// null set in OnInvokeBegin.
			if (reader.ReadToDescendant(method.MethodName + "Response", NS_LSERV)
				&& reader.Depth == 1
				&& reader.ReadToDescendant(method.MethodName + "Result", NS_LSERV)
				&& reader.Depth == 2)
			{
				this.MethodResponse = reader.ReadString();
			}

			return this.MethodResponse;
		}

		protected override void ParseResult(object result, ElledorService.IServiceData data)
		{
			var str = result as string;
			// A missing or empty result counts as Error.
			if (String.IsNullOrEmpty(str))
			{
				this.MethodResult = ServerResult.Error;
				return;
			}
			
			// Check for lic server error
			var fail = "^\\s*error";
			// Text starting with "error" after optional whitespace, in any case, such as "  Error:
			// key not found", counts as Failure.
			if (Regex.IsMatch(str, fail, RegexOptions.IgnoreCase | RegexOptions.Compiled))
			{
				this.MethodResult = ServerResult.Failure;
				return;
			}

			this.MethodResult = ServerResult.Success;
		}

		public string MethodResponse { get; private set; }
		public ServerResult MethodResult { get; private set; }

		private sealed class LicenseServerMethod : ElledorService.IServiceData
		{
			string ElledorService.IServiceData.SoapAction
			{
				// The SOAPAction is the namespace constant, a slash and the method name, built
				// once.
				get { return _soapAction ?? (_soapAction = LicenseServer.NS_LSERV + '/' + this.MethodName); }
			}
			private string _soapAction;

			public LicenseServerMethod(string methodName, int argumentCount)
			{
				// argumentCount only presizes the dictionary; it does not limit how many arguments
				// are added.
				this.Arguments = new Dictionary<string, object>(argumentCount);
				this.MethodName = methodName;
			}

			public string MethodName { get; private set; }
			public IDictionary<string, object> Arguments { get; private set; }
		}

		public enum ServerResult
		{
			Success,
			Failure,
			Error,
			Unknown
		}
	}
}
