using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Elledor.Message;
using Xunit;

namespace Services.Tests
{
    public class CommandServerTests
    {
        [Fact]
        public void ElledorMessageClientAndServerAgree()
        {
            // The host runs from the test's output directory. Its first output line is awaited
            // before any request, so the call does not race the listener's startup.
            var info = new ProcessStartInfo("mono", "CommandServerHost.exe") { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory };
            using (var host = Process.Start(info))
            {
                try
                {
                    // ReadLine blocks until the host prints. If the host exits first, ReadLine
                    // returns null and StartsWith fails.
                    Assert.StartsWith("CommandServer listening on", host.StandardOutput.ReadLine());
                    var message = new ElledorMessage { URL = "http://127.0.0.1:9280/CommandServer/Services.svc" };
                    XNamespace m = "urn:example-vendor:message";
                    var reply = XElement.Parse(message.Send("<ElledorMessage xmlns=\"urn:example-vendor:message\"><MessageType>SendTestConnection</MessageType></ElledorMessage>"));
                    Assert.Equal("SendTestConnection", reply.Element(m + "MessageType").Value);
                    Assert.Equal("Test Connection Successful", reply.Element(m + "MessageStatus").Value);
                }
                finally { host.Kill(); }
            }
        }

        [Fact]
        public void ExternalReferenceFailureStatusIsNotSuccess()
        {
            // CommandServer on a fresh database with its site data; the upstream server it names (127.0.0.1:9282) is this test.
            string bin = AppDomain.CurrentDomain.BaseDirectory, dir = Path.Combine(Path.GetTempPath(), "cs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // WaitForExit makes sure the database file exists before the host starts. The host's
            // working directory is dir, so it opens this file.
            Process.Start(new ProcessStartInfo("sh", "-c \"cat Incident.sql CommandServer.sql | sqlite3 '" + dir + "/Incident.sdf'\"") { UseShellExecute = false, WorkingDirectory = bin }).WaitForExit();
            XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/", services = "urn:example-vendor:services", m = "urn:example-vendor:message";
            var info = new ProcessStartInfo("mono", Path.Combine(bin, "CommandServerHost.exe")) { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = dir };
            using (var upstream = new HttpListener())
            using (var host = Process.Start(info))
            {
                try
                {
                    // The prefix must match the upstream address named in the site data. Otherwise
                    // the host's call never reaches this listener.
                    upstream.Prefixes.Add("http://127.0.0.1:9282/CommandServer/");
                    upstream.Start();
                    Assert.StartsWith("CommandServer listening on", host.StandardOutput.ReadLine());
                    var message = new ElledorMessage { URL = "http://127.0.0.1:9280/CommandServer/Services.svc" };
                    foreach (var answer in new[] { "ReceiveExternalReferenceData Failed|The external server returned an unexpected result.", "ReceiveExternalReferenceData ClientDataCurrent|Success" })
                    {
                        // Notify runs on another task because the host calls upstream before it
                        // replies. A blocking call here would keep GetContext below from ever
                        // answering.
                        var reply = Task.Run(() => message.Notify("<ElledorMessage xmlns=\"urn:example-vendor:message\"><MessageType>NotifyGetExternalReferenceData</MessageType></ElledorMessage>"));
                        var context = upstream.GetContext();
                        // The part before '|' is the status upstream returns, and the part after
                        // is what the client must see. A Failed upstream status must not reach the
                        // client as Success.
                        var status = new XElement(m + "ElledorMessage", new XElement(m + "MessageType", "ReceiveExternalReferenceData"), new XElement(m + "MessageStatus", answer.Split('|')[0]));
                        // The message is placed as escaped text inside output, the same shape the
                        // host's own replies use.
                        var bytes = Encoding.UTF8.GetBytes(new XElement(soap + "Envelope", new XElement(soap + "Body", new XElement(services + "output", status.ToString()))).ToString());
                        context.Response.ContentType = "text/xml; charset=utf-8";
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                        Assert.Equal(answer.Split('|')[1], XElement.Parse(reply.Result).Element(m + "MessageStatus").Value);
                    }
                }
                finally { host.Kill(); Directory.Delete(dir, true); }
            }
        }
    }
}
