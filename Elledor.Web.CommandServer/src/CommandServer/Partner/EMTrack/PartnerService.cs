// The EMTrack web-reference proxy (SOAP document/literal, calls getUpdate and postMessage): the members
// EMSystemsHandler calls.
namespace Elledor.Web.CommandServer.Partner.EMTrack
{
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [WebServiceBinding(Name = "PartnerEndpointBinding", Namespace = PartnerService.Ns)]
    public class PartnerService : SoapHttpClientProtocol
    {
        /// <summary>
        /// This namespace is shared by the binding and every message type below. Changing it moves
        /// every element to a different namespace on the wire.
        /// </summary>
        internal const string Ns = "http://partnergateway.emsystem.com/";

        public PartnerService()
        {
            // The endpoint is read from application settings each time an instance is created.
            this.Url = global::Elledor.Web.CommandServer.Properties.Settings.Default.CommandServer_Partner_EMTrack_PartnerService;
        }

        /// <summary>
        /// Bare style sends the request object itself as the SOAP body content, with an empty
        /// SOAPAction header.
        /// </summary>
        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("getUpdateResponse", Namespace = Ns)]
        public getUpdateResponse getUpdate([XmlElement(Namespace = Ns)] getUpdate getUpdate1)
        {
            // Invoke returns the reply object at index 0 of its result array.
            return (getUpdateResponse)this.Invoke("getUpdate", new object[] { getUpdate1 })[0];
        }

        [SoapDocumentMethod("", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("postMessageResponse", Namespace = Ns)]
        public postMessageResponse postMessage([XmlElement(Namespace = Ns)] postMessage postMessage1)
        {
            return (postMessageResponse)this.Invoke("postMessage", new object[] { postMessage1 })[0];
        }
    }

    [XmlType(Namespace = PartnerService.Ns)]
    public class getUpdate { [XmlElement(IsNullable = true)] public string String_1; }

    [XmlType(Namespace = PartnerService.Ns)]
    public class getUpdateResponse { [XmlElement(IsNullable = true)] public string result; }

    [XmlType(Namespace = PartnerService.Ns)]
    public class postMessage { [XmlElement(IsNullable = true)] public string String_1; [XmlElement(IsNullable = true)] public string String_2; }

    [XmlType(Namespace = PartnerService.Ns)]
    public class postMessageResponse { [XmlElement(IsNullable = true)] public string result; }
}
