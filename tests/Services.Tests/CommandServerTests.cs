using System;
using System.Diagnostics;
using System.IO;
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
            var info = new ProcessStartInfo("mono", "CommandServerHost.exe") { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory };
            using (var host = Process.Start(info))
            {
                try
                {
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
    }
}
