/*
 * Forwards XML text to a WCF triage tracking service using a stored endpoint URL and
 * username/password credentials. Each processing call builds a fresh client and points it at the
 * stored URL with those credentials. It logs the input before and after StripNamespace rewrites
 * it, sends the rewritten text, and closes or aborts the client. Url, Username and Password are
 * read only when a call starts, so they must be set through the constructor or the properties
 * beforehand. LogMessage writes to the Windows Application event log, and both processing methods
 * call it twice per request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ServiceModel;
using System.Diagnostics;

namespace Elledor.Web.Common
{
    /// <summary>
    /// The handler to connect to the Delta service
    /// </summary>
    public class DeltaHandler 
    {
        /// <summary>
        /// These start as null and are copied into each new client when a call starts, so a change
        /// takes effect on the next call.
        /// </summary>
        private string _Url = null;
        private string _Username = null;
        private string _Password = null;

        /// <summary>
        /// Leaves the URL and credentials null, so Url, Username and Password must be assigned
        /// before either processing method builds its endpoint address.
        /// </summary>
        public DeltaHandler()
        {
            
        }
        /// <summary>
        /// Constructor that sets the username, password, and Url
        /// </summary>
        /// <param name="url">The URL</param>
        /// <param name="username">Username</param>
        /// <param name="password">password</param>
        public DeltaHandler(string url,string username,string password)
        {
            _Url = url;
            _Username = username;
            _Password = password;
        }
        /// <summary>
        /// Sets the Username
        /// </summary>
        public string Username 
        { 
            get 
            {
                return _Username;
            }
            set 
            {
                _Username = value;
            }
        }
        /// <summary>
        /// Sets the Password
        /// </summary>
        public string Password 
        {
            get
            {
                return _Password;
            }
            set
            {
                _Password = value;
            }
        }
        /// <summary>
        /// Sets the Delta Service URL
        /// </summary>
        public string Url
        {
            get
            {
                return _Url;
            }
            set
            {                
                _Url = value;
            }
        }
        /// <summary>
        /// Writes one Information entry of the form "method | input" under source CommandServer,
        /// opening and closing a new EventLog on each call; one request therefore yields two
        /// entries, showing the text before and after rewriting.
        /// </summary>
        public void LogMessage(string input, string method)
        {
            EventLog log = new EventLog();
            log.Log = "Application";
            log.Source = "CommandServer";
            log.WriteEntry(method + " | " + input, EventLogEntryType.Information);
            log.Close();
        }
        /// <summary>
        /// Process
        /// </summary>
        /// <param name="input"></param>
        public bool Process(string input)
        {
            // This stays false unless the service call returns, and the service's boolean reply is
            // passed through unchanged.
            bool result = false;
            CommandServer.DeltaServiceReference.TriageTrackingServiceClient client = null;
            try
            {
                client = new CommandServer.DeltaServiceReference.TriageTrackingServiceClient();
                // Replaces the address from the client's default configuration with the stored
                // Url, while binding settings still come from configuration.
                client.Endpoint.Address = new EndpointAddress(_Url);
                // set the creds
                client.ClientCredentials.UserName.UserName = _Username;
                // Credentials have to be in place before the first operation call, because that
                // call opens the channel.
                client.ClientCredentials.UserName.Password = _Password;

                LogMessage(input, "Process - Before");
                // The service receives the rewritten text, not the original input.
                string output = StripNamespace(input);                
                LogMessage(output, "Process - After");

                // invoke it
                result = client.Process(output);
                // close it
                client.Close();
            }
            catch (Exception ex)
            {
                // Abort tears the channel down without the close handshake, which is needed after
                // a failure because Close on a faulted channel throws.
                client.Abort();
                throw ex;
            }
            finally
            {
                // Success ends with Close and failure ends with Abort, and both leave the client
                // Closed. This block therefore acts only when the client is in another state, and
                // a failing Close falls back to Abort so that cleanup throws nothing.
                if (client != null)
                    if ((client.State != CommunicationState.Closed))
                    {
                        try
                        {
                            client.Close();
                        }
                        catch
                        {
                            client.Abort();
                        }
                    }
            }
            return result;
        }

        /// <summary>
        /// Rewrites the XML as plain text, not through a parser. The ns0-prefixed namespace
        /// declaration becomes the default namespace and every "ns0:" prefix is dropped, so
        /// &lt;ns0:A xmlns:ns0="u"&gt; becomes &lt;A xmlns="u"&gt;.
        /// </summary>
        private string StripNamespace(string input)
        {
            // Matching is exact, so a declaration with different spacing or quoting is kept while
            // the prefixes are still stripped. The later numeric replacement also acts on every
            // occurrence anywhere in the text, not within one element.
            string output = input.Replace(" xmlns:ns0=\"http://www.deltaone.com\"", " xmlns=\"http://www.deltaone.com\"");
           
            // Replace all ns0 namespace prefix
            output = output.Replace("ns0:", "");

            // Fix the stupid bug on the vendor side
            output = output.Replace("86.23", "86.28");

            // remove extraneous element
            int index = output.IndexOf("<Sector>3</Sector>");
            // Check to see if the issues still exist
            if (index < 0)
            {
                // This runs only when no "<Sector>3</Sector>" text is present, and it uses the
                // first opening and first closing E05 tags; for example "a<E05>x</E05>b" becomes
                // "ab".
                int startElement = output.IndexOf("<E05>");
                int endElement = output.IndexOf("</E05>");
                // If either tag is missing, the text is returned unchanged.
                if (startElement >= 0 && endElement >= 0)
                    output = output.Substring(0, startElement) + output.Substring(endElement + "</E05>".Length);
            }
        
            return output;
        }

        /// <summary>
        /// Process
        /// </summary>
        /// <param name="input"></param>
        public string[] ProcessWithErrorReporting(string input)
        {
            // This stays null unless the service call returns, and the string array from the
            // service is passed through unchanged.
            string[] result = null;
            CommandServer.DeltaServiceReference.TriageTrackingServiceClient client = null;
            try
            {
                // Client setup, logging, rewriting and cleanup match Process; only the operation
                // invoked and the result type differ.
                client = new CommandServer.DeltaServiceReference.TriageTrackingServiceClient();
                client.Endpoint.Address = new EndpointAddress(_Url);
                // set the creds
                client.ClientCredentials.UserName.UserName = _Username;
                client.ClientCredentials.UserName.Password = _Password;

                LogMessage(input, "ProcessWithErrorReporting - Before");
                string output = StripNamespace(input);
                LogMessage(output, "ProcessWithErrorReporting - After");

                // invoke it
                result = client.ProcessWithErrorReporting(output);
                // close it
                client.Close();
            }
            catch (Exception ex)
            {
                client.Abort();
                throw ex;
            }
            finally
            {
                if (client != null)
                    if ((client.State != CommunicationState.Closed))
                    {
                        try
                        {
                            client.Close();
                        }
                        catch
                        {
                            client.Abort();
                        }
                    }
            }
            return result;
        }
    }
}
