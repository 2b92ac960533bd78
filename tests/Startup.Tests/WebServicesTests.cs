using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using System.Linq;
using System.Xml.Linq;
using Elledor.Common.WebServices;
using Xunit;

namespace Startup.Tests
{
    public class WebServicesTests
    {
        /// <summary>
        /// A one-shot command server on 127.0.0.1: records the request and answers with the given ElledorMessage as
        /// the text of a SOAP output element, as Services.svc does.
        /// </summary>
        private sealed class Listener : IDisposable
        {
            private readonly HttpListener _http = new HttpListener();
            private readonly Task _task;
            public string SoapAction, Body;
            public readonly string Url;

            public Listener(string reply)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                Url = "http://127.0.0.1:" + port + "/CommandServer/Services.svc";
                _http.Prefixes.Add("http://127.0.0.1:" + port + "/CommandServer/");
                _http.Start();
                _task = Task.Run(() =>
                {
                    var ctx = _http.GetContext();
                    SoapAction = ctx.Request.Headers["SOAPAction"];
                    using (var r = new StreamReader(ctx.Request.InputStream)) Body = r.ReadToEnd();
                    var bytes = Encoding.UTF8.GetBytes("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>"
                        + "<output xmlns=\"urn:example-vendor:services\">" + SecurityElement.Escape(reply) + "</output></s:Body></s:Envelope>");
                    ctx.Response.ContentType = "text/xml; charset=utf-8";
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                });
            }

            public void Wait() { Assert.True(_task.Wait(10000)); }
            public void Dispose() { _http.Close(); }
        }

        private static string Message(string type, string status, string content = "")
        {
            return "<ElledorMessage xmlns=\"urn:example-vendor:message\"><MessageType>" + type + "</MessageType><Message>" + content
                + "</Message><MessageStatus>" + status + "</MessageStatus></ElledorMessage>";
        }

        /// <summary>
        /// The server test (ServerManager.TestServer, as evacTRAX runs it): the request is a Send of SendTestConnection
        /// in the shared namespaces, carrying the device; the server counts as online only on the status it expects,
        /// and an error reply is reported as an error.
        /// </summary>
        [Theory]
        [InlineData("SendTestConnection", "Test Connection Successful", true)]
        [InlineData("SendMessageError", "Unknown message", false)]
        public void ServerTestAgainstLoopbackListener(string type, string status, bool online)
        {
            using (var server = new Listener(Message(type, status)))
            {
                var mgr = new ServerManager { DeviceUID = "device-1" };
                ServerContactStatusEventArgs finished = null;
                Exception error = null;
                mgr.ServerContactFinished += (o, e) => finished = e;
                mgr.ServerManagerError += (o, e) => error = e.Error;
                mgr.TestServer("local", server.Url);
                mgr.WaitForCurrentOperation();
                server.Wait();

                Assert.Equal("Send", server.SoapAction);
                XNamespace svc = "urn:example-vendor:services", m = "urn:example-vendor:message";
                var msg = XElement.Parse(XDocument.Parse(server.Body).Descendants(svc + "input").Single().Value);
                Assert.Equal(m + "ElledorMessage", msg.Name);
                Assert.Equal("SendTestConnection", msg.Element(m + "MessageType").Value);
                Assert.Equal("device-1", msg.Element(m + "MessageOrigin").Element(m + "DeviceUID").Value);
                Assert.Equal(online, finished.IsServerOnline);
                Assert.Equal(online, error == null);
            }
        }

        private sealed class SyncActions : ISyncActions
        {
            public int Ended;
            public object BeginSync() { return null; }
            public void EndSync(object data) { Ended++; }
        }

        /// <summary>
        /// A sync for an incident with no incident or device row fails on the worker thread: the failure is reported as
        /// an error, the contact is reported finished (evacTRAX enables its server controls again) and EndSync runs.
        /// </summary>
        [Fact]
        public void SyncOfUnknownIncidentIsReportedAndFinished()
        {
            Database.Init();
            using (var server = new Listener(Message("SendIncidentData", "Update Successful")))
            {
                var actions = new SyncActions();
                var mgr = new ServerManager(actions) { DeviceUID = "device-1" };
                ServerContactStatusEventArgs finished = null;
                Exception error = null;
                mgr.ServerContactFinished += (o, e) => finished = e;
                mgr.ServerManagerError += (o, e) => error = e.Error;
                mgr.SyncData("local", server.Url, int.MaxValue, false);
                mgr.WaitForCurrentOperation();
                Assert.NotNull(error);
                Assert.Same(error, finished.Error);
                Assert.Equal(1, actions.Ended);
            }
        }

        /// <summary>
        /// Received data is read against the schema resource named by the caller (026's embedded
        /// Elledor.DataAccess.xml.externalreferencedata.xsd): tables and column types come from the schema.
        /// </summary>
        [Fact]
        public void ReceivedDataReadWithEmbeddedSchema()
        {
            string data = "<NewDataSet xmlns=\"urn:example-vendor:message\"><ExternalReference><ExternalReferenceID>7</ExternalReferenceID><Code>M</Code><SortOrder>3</SortOrder></ExternalReference></NewDataSet>";
            using (var server = new Listener(Message("ReceiveExternalReferenceData", "ReceiveExternalReferenceData Success", data)))
            {
                var client = new CommandServer(null, "device-1", server.Url);
                var ds = client.ReceiveExternalReferenceData(DateTime.MinValue, "Elledor.DataAccess.xml.externalreferencedata.xsd");
                server.Wait();
                Assert.Null(client.Error);
                Assert.Equal("Receive", server.SoapAction);
                Assert.True(ds.Tables.Contains("AppSetting"));
                var row = ds.Tables["ExternalReference"].Rows[0];
                Assert.Equal(3, row["SortOrder"]);
                Assert.Equal("M", row["Code"]);
            }
        }

        /// <summary>
        /// The server time comes back as Services.svc writes it: Message/DateTimeNow.
        /// </summary>
        [Fact]
        public void ServerTimeReceived()
        {
            var now = new DateTime(2024, 5, 6, 7, 8, 9);
            using (var server = new Listener(Message("ReceiveDateTime", "Receive DateTime Successful", "<DateTimeNow>" + now + "</DateTimeNow>")))
            {
                Assert.Equal(now, new CommandServer(null, "device-1", server.Url).ReceiveDateTime());
            }
        }

        /// <summary>
        /// Reference data comes back as Services.svc writes it: the data set inside Message.
        /// </summary>
        [Fact]
        public void ReferenceDataReceived()
        {
            string data = "<NewDataSet><Reference><ReferenceID>4</ReferenceID><Name>Red</Name></Reference></NewDataSet>";
            using (var server = new Listener(Message("ReceiveReferenceData", "", data)))
            {
                var ds = new CommandServer(null, "device-1", server.Url).ReceiveReferenceData(null);
                Assert.Equal("Red", ds.Tables["Reference"].Rows[0]["Name"]);
            }
        }
    }
}
