using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Xml.Linq;
using Elledor.App.GraceInterface;
using Xunit;

namespace Services.Tests
{
    /// <summary>
    /// Starts GraceInterface.exe and plays a base station over raw TCP, with a WCF duplex client
    /// watching what the service forwards.
    /// </summary>
    public class GraceInterfaceTests
    {
        // Ports of GraceInterface.exe.config (WCF) and GraceInterfaceService (Grace protocol).
        const int GracePort = 9260;
        const string WcfAddress = "net.tcp://127.0.0.1:9261/GraceInterface";

        /// <summary>
        /// Callbacks run on WCF threads and not the test's synchronization context, so they still
        /// arrive while the test thread blocks in TryTake.
        /// </summary>
        [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
        sealed class Callbacks : ICallbacks
        {
            public readonly BlockingCollection<XElement> States = new BlockingCollection<XElement>();
            /// <summary>
            /// Each forwarded state is queued as parsed XML for Next to take in arrival order.
            /// </summary>
            public void DeviceStateChanged(string state) { States.Add(XElement.Parse(state)); }
            public void BroadcastMessage(string message) { }
        }

        /// <summary>The base station's side: 4-byte little-endian length, then UTF-8 XML; length 0 is a keep-alive.</summary>
        static void Write(NetworkStream stream, string xml)
        {
            var data = Encoding.UTF8.GetBytes(xml);
            stream.Write(BitConverter.GetBytes(data.Length), 0, 4);
            stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// BinaryReader.ReadInt32 reads little-endian, matching Write. The reader is not disposed
        /// because disposing it would close the socket stream.
        /// </summary>
        static XElement Read(NetworkStream stream)
        {
            var reader = new BinaryReader(stream);
            int length;
            // Skips zero-length keep-alive frames and returns the first frame that has content.
            while ((length = reader.ReadInt32()) == 0) { }
            return XElement.Parse(Encoding.UTF8.GetString(reader.ReadBytes(length)));
        }

        static XElement Next(Callbacks callbacks)
        {
            XElement state;
            // Waits up to 10 s for one forwarded state.
            Assert.True(callbacks.States.TryTake(out state, 10000), "no device status reached the WCF client");
            return state;
        }

        [Fact]
        public void GraceSessionForwardsDeviceStatusToWcfClient()
        {
            using (new ServiceProcess("GraceInterface.exe"))
            {
                // The service must accept connections before the WCF channel is created or a base
                // station connects.
                ServiceProcess.WaitForPort(GracePort);
                var callbacks = new Callbacks();
                var binding = new NetTcpBinding(SecurityMode.None);
                var factory = new DuplexChannelFactory<IGraceConnection>(new InstanceContext(callbacks), binding, WcfAddress);
                var client = factory.CreateChannel();
                client.Init();
                // A base station that resets its connection must not take the service down.
                using (var dropped = new TcpClient("127.0.0.1", GracePort))
                {
                    // A complete handshake before the reset, so the service has a live session
                    // when the connection drops.
                    Write(dropped.GetStream(), "<Envelope><Type>Session Start</Type><Body><SupportedVersions><Version>1.0</Version></SupportedVersions></Body></Envelope>");
                    Read(dropped.GetStream());
                    Write(dropped.GetStream(), "<Envelope><Type>Response</Type><Body/></Envelope>");
                    // Linger on with a zero timeout makes the close send a TCP reset instead of an
                    // orderly FIN.
                    dropped.LingerState = new LingerOption(true, 0);
                }
                using (var station = new TcpClient("127.0.0.1", GracePort))
                {
                    var stream = station.GetStream();
                    // A zero length is sent first, before any message, so the service must skip a
                    // keep-alive.
                    stream.Write(new byte[4], 0, 4); // keep-alive
                    const string versions = "<SupportedVersions><Version>1.0</Version></SupportedVersions>";
                    const string log = "<Log Group=\"1\" UserID=\"7\" Name=\"FF Smith\" Date=\"03/04/2024\" Time=\"01:05:00 PM\"><Online>01</Online><Alarm>10</Alarm><Location>0003</Location></Log>";

                    Write(stream, "<Envelope><Type>Session Start</Type><Body>" + versions + "</Body></Envelope>");
                    var context = Read(stream);
                    Assert.Equal("Session Context", context.Element("Type").Value);
                    Assert.NotEmpty(context.Element("Body").Element("Session").Value);

                    Write(stream, "<Envelope><Type>Device Status</Type><Body>" + log + "</Body></Envelope>");
                    var state = Next(callbacks);
                    Assert.Equal("FF Smith", state.Attribute("Name").Value);
                    Assert.Equal("01", state.Element("Online").Value);
                    Assert.Equal("10", state.Element("Alarm").Value);
                    // Date and time are forwarded as the station's strings, unchanged.
                    Assert.Equal("01:05:00 PM", state.Attribute("Time").Value);

                    // Ending the session announces each device Off with its flags cleared.
                    Write(stream, "<Envelope><Type>Session End</Type><Body>" + versions + "</Body></Envelope>");
                    state = Next(callbacks);
                    Assert.Equal("7", state.Attribute("UserID").Value);
                    Assert.Equal("02", state.Element("Online").Value);
                    Assert.Equal("00", state.Element("Alarm").Value);

                    // Without a session, device status is refused and nothing is forwarded.
                    Write(stream, "<Envelope><Type>Device Status</Type><Body>" + log + "</Body></Envelope>");
                    // A WCF round trip before the 1 s wait, which asserts that no state arrives in
                    // that time.
                    client.KeepAlive();
                    XElement none;
                    Assert.False(callbacks.States.TryTake(out none, 1000));
                }
                factory.Abort(); // Mono's duplex Close waits for a close handshake that never comes
            }
        }
    }
}
