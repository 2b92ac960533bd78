/*
 * Sends a string to a SOAP endpoint and returns the string the server replies with. Invoke escapes
 * the input as text, puts it inside a fixed envelope whose body holds an input element, and POSTs
 * it with a SOAPAction header naming the operation. It then reads the text of the output element
 * in the reply's Body. Send, Receive and Notify differ only in that header. SendSuccessful and
 * ReceiveSuccessful judge a reply by the text of its first MessageType element.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace Elledor.Message
{
    public class ElledorMessage
    {
        #region Private Variables

        /// <summary>
        /// Used as the endpoint unless the caller sets URL; it must be an absolute URI because
        /// Invoke builds a Uri from it.
        /// </summary>
        private string _URL = "http://localhost/CommandServer/Services.svc";

        /// <summary>
        /// In milliseconds, passed to the request's Timeout; zero or less leaves the request's
        /// default timeout in place.
        /// </summary>
        private int _timeout = 0;

        /// <summary>
        /// Opening of the request envelope, ending inside the input element in the services
        /// namespace; the escaped input goes right after it and _soap2 closes both.
        /// </summary>
        private string _soap1 = "<?xml version=\"1.0\" encoding=\"utf-8\"?><SOAP-ENV:Envelope xmlns:SOAP-ENV=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:SOAP-ENC=\"http://schemas.xmlsoap.org/soap/encoding/\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><SOAP-ENV:Body><m:input xmlns:m=\"urn:example-vendor:services\">";

        private string _soap2 = "</m:input></SOAP-ENV:Body></SOAP-ENV:Envelope>";

        #endregion //Private Variables

        #region Constants

        private const string NS_SOAP = "http://schemas.xmlsoap.org/soap/envelope/";

        private const string NS_ITRAX = "urn:example-vendor:services";

        #endregion //Constants

        #region Properties

        public string URL
        {
            get
            {
                return _URL;
            }
            set
            {
                _URL = value;
            }
        }

        public int Timeout
        {
            get
            {
                return _timeout;
            }
            set
            {
                _timeout = value;
            }
        }

        #endregion //Properties

        #region Public Methods

        public string Send(string input)
        {
            return Invoke(input, "Send");
        }

        /// <summary>
        /// Returns false when no MessageType element is found, when its text is empty, or when it
        /// equals "SendMessageError"; any other value counts as success. Malformed XML throws an
        /// XmlException rather than returning false.
        /// </summary>
        public bool SendSuccessful(string messageFromSend)
        {
            using (StringReader sr = new StringReader(messageFromSend))
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.CloseInput = true;
                using (XmlReader reader = XmlReader.Create(sr, settings))
                {
                    string messageStatus = string.Empty;
                    try
                    {
                        if (reader.ReadToDescendant("MessageType"))
                        {
                            messageStatus = reader.ReadString();
                        }
                    }
                    finally { reader.Close(); }

                    if ((messageStatus == string.Empty) || (messageStatus == "SendMessageError"))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
        }

        public string Receive(string input)
        {
            return Invoke(input, "Receive");
        }

        public string Notify(string input)
        {
            return Invoke(input, "Notify");
        }

        /// <summary>
        /// Works the same way as SendSuccessful, but the failure value checked is
        /// "ReceiveMessageError".
        /// </summary>
        public bool ReceiveSuccessful(string messageFromReceive)
        {
            using (StringReader sr = new StringReader(messageFromReceive))
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.CloseInput = true;
                using (XmlReader reader = XmlReader.Create(sr, settings))
                {
                    string messageStatus = string.Empty;
                    try
                    {
                        if (reader.ReadToDescendant("MessageType"))
                        {
                            messageStatus = reader.ReadString();
                        }
                    }
                    catch
                    {
                        throw;
                    }
                    finally { reader.Close(); }

                    if ((messageStatus == string.Empty) || (messageStatus == "ReceiveMessageError"))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
        }
        #endregion //Public Methods

        #region Private Methods
        /// <summary>
        /// Any failure, from URI parsing through reading the reply, is rethrown as a general
        /// Exception whose message gives the request's content length and the original message,
        /// with the original kept as the inner exception.
        /// </summary>
        private string Invoke(string input, string method)
        {
            XmlReader reader = null;
            HttpWebRequest request = null;
            string result = null;

            try
            {
                StringBuilder strBuilder = new StringBuilder();
                XmlWriterSettings settings = new XmlWriterSettings();
                // Fragment conformance lets WriteValue emit bare escaped text, so "a<b" goes into
                // the envelope as "a&lt;b" and the input is carried as a string, not as markup.
                settings.ConformanceLevel = ConformanceLevel.Fragment;

                XmlWriter writer = XmlWriter.Create(strBuilder, settings);
                // Writes the input as escaped text, so an input of "<a/>" is carried as
                // "&lt;a/&gt;" and the server receives it as a string value.
                writer.WriteValue(input);
                writer.Close();

                // The format string inserts the method name unchanged, so the header reads, e.g.,
                // SOAPAction: Notify.
                string strAction = "{0}";

                Uri uri = new Uri(_URL);
                request = (HttpWebRequest)WebRequest.Create(uri);

                request.ContentType = "text/xml; charset=utf-8";
                request.Accept = "text/xml";
                request.Method = "POST";
                request.Headers.Add("SOAPAction", String.Format(strAction, method));
                request.KeepAlive = false;
                if (_timeout > 0)
                    request.Timeout = _timeout;

                StringBuilder requestmsg = new StringBuilder();
                requestmsg.Append(_soap1);
                requestmsg.Append(strBuilder.ToString());
                requestmsg.Append(_soap2);

                byte[] requestmsgByte = Encoding.UTF8.GetBytes(requestmsg.ToString());
                // The length counts UTF-8 bytes, not characters: "é" is one character but two
                // bytes.
                request.ContentLength = requestmsgByte.Length;
                using (Stream requesttream = request.GetRequestStream())
                {
                    try
                    {
                        requesttream.Write(requestmsgByte, 0, requestmsgByte.Length);
                    }
                    finally { requesttream.Flush(); requesttream.Close(); }
                }

                WebResponse response = request.GetResponse();

                XmlReaderSettings settings2 = new XmlReaderSettings();
                settings2.CloseInput = true;
                reader = XmlReader.Create(response.GetResponseStream(), settings2);

                result = null;

                bool readStatus = true;

                // The reader stays put when it already sits on a SOAP Envelope; otherwise it scans
                // forward for one, and a reply with no Envelope throws.
                if (reader.IsStartElement() && reader.NamespaceURI == NS_SOAP && reader.LocalName == "Envelope")
                {
                }
                else
                {
                    readStatus = reader.ReadToFollowing("Envelope", NS_SOAP);
                }

                if (readStatus)
                {
                    readStatus = reader.ReadToDescendant("Body", NS_SOAP);
                    if (readStatus)
                    {
                        // Moves past the Body start tag; the next element must be output in the
                        // services namespace, or ReadStartElement throws an XmlException.
                        reader.ReadStartElement();
                        reader.ReadStartElement("output", NS_ITRAX);
                        // Returns the text content of output, which is the server's reply message.
                        result = reader.ReadString();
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
            catch (Exception ex)
            {
                // An error response is closed before the rethrow so its connection is released.
                WebException webEx = ex as WebException;
                if (webEx != null && webEx.Response != null)
                    webEx.Response.Close();
                throw new Exception(String.Format("Error Sending ElledorMessage! Size: {0} Inner Exception {1}", request != null ? request.ContentLength : 0, ex.Message), ex);
            }
            finally
            {
                // CloseInput is set, so closing the reader also closes the response stream.
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
            }
            return result;
        }
        #endregion //Private Methods

        #region InitNamespaces

        /// <summary>
        /// Each read returns a new manager with the "m", "d" and "s" prefixes; "s" maps to the same
        /// namespace as the envelope's input and output elements.
        /// </summary>
        public static XmlNamespaceManager InitNamespaces
        {
            get
            {
                XmlNameTable nametable = new NameTable();
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(nametable);
                nsmgr = new XmlNamespaceManager(nametable);
                nsmgr.AddNamespace("m", "urn:example-vendor:message");
                nsmgr.AddNamespace("d", "urn:example-vendor:document");
                nsmgr.AddNamespace("s", NS_ITRAX);
                return nsmgr;
            }
        }
        #endregion //InitNamespaces
    }
}
