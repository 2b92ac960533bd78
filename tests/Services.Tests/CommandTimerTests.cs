using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Xunit;

namespace Services.Tests
{
    public class CommandTimerTests
    {
        [Fact]
        public void NotifyOnStartReachesCommandServer()
        {
            // The server address CommandTimer.exe.config gives (127.0.0.1:PORT/CommandServer).
            var config = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CommandTimer.exe.config"));
            // Single throws if the config has no Server setting or more than one.
            var server = config.Descendants("setting").Single(s => (string)s.Attribute("name") == "Server").Element("value").Value;
            XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/", services = "urn:example-vendor:services", message = "urn:example-vendor:message";

            using (var listener = new HttpListener())
            {
                // The listener takes its address from the config, so a changed Server value moves
                // the test along with it.
                listener.Prefixes.Add("http://" + server + "/");
                listener.Start();
                // Started before the process is launched, so the first request cannot arrive
                // before anyone is listening.
                var received = listener.GetContextAsync();
                using (new ServiceProcess("CommandTimer.exe"))
                {
                    Assert.True(received.Wait(20000), "CommandTimer sent no Notify");
                    var context = received.Result;
                    Assert.Equal("/" + server.Split(new[] { '/' }, 2)[1] + "/Services.svc", context.Request.Url.AbsolutePath);
                    Assert.Equal("Notify", context.Request.Headers["SOAPAction"]);
                    var envelope = XDocument.Load(context.Request.InputStream);
                    // The inner message travels as escaped text in input, so its Value is parsed a
                    // second time.
                    var notify = XElement.Parse(envelope.Root.Element(soap + "Body").Element(services + "input").Value);
                    Assert.Equal(message + "ElledorMessage", notify.Name);
                    Assert.Equal("NotifyGetExternalReferenceData", notify.Element(message + "MessageType").Value);

                    // Answer as CommandServer does: the message echoed with a status, escaped inside <output>.
                    notify.Add(new XElement(message + "MessageStatus", "Success"));
                    // The reply is sent inside the using block, while CommandTimer.exe is still
                    // running.
                    var reply = new XElement(soap + "Envelope", new XElement(soap + "Body", new XElement(services + "output", notify.ToString())));
                    var bytes = Encoding.UTF8.GetBytes(reply.ToString());
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            }
        }
    }
}
