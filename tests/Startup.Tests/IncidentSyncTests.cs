using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using Elledor.Common.WebServices;
using Elledor.Data.Scripting;
using Elledor.DataAccess.Model.Incident;
using Xunit;

namespace Startup.Tests
{
    public class IncidentSyncTests
    {
        [Fact]
        public void IncidentSentByDeviceIsStoredAndReceivedBack()
        {
            // The device's database is the test's; CommandServer runs in its own folder on a fresh database of its own.
            Database.Init();
            string bin = AppDomain.CurrentDomain.BaseDirectory, serverDir = Path.Combine(Database.Dir, "server");
            Directory.CreateDirectory(serverDir);
            // The server's database is created from Incident.sql in its own folder, apart from the
            // device's.
            using (var scripter = new DbScripter { ConnectionString = "Data Source=" + Path.Combine(serverDir, "Incident.sdf") })
            using (var script = File.OpenText(Path.Combine(bin, "Incident.sql")))
            {
                scripter.OpenNew(true);
                scripter.ExecuteScript(script);
            }
            int deviceID;
            Incident incident = new IncidentTable().StartIncident("Sync", "R5", "C", DateTime.UtcNow, false, 1, 1, "dev-1", "Device 1", false, out deviceID, int.MinValue);
            var people = new TraxPersonTable();
            TraxPerson person = people.AddUpdateTraxPerson(TraxType.Responder, null, int.MinValue, "R100", "Doe", "Jan", null, null, null, null, null, null, false);
            var placed = new IncidentTraxTable();
            placed.AddUpdateIncidentTrax(person.TraxID, incident.IncidentID, deviceID, null, null, null);
            placed.Update();

            // WorkingDirectory makes the host use the database in serverDir.
            var info = new ProcessStartInfo("mono", Path.Combine(bin, "CommandServerHost.exe")) { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = serverDir };
            using (var host = Process.Start(info))
            {
                try
                {
                    // The first output line signals that the server is ready. No request is sent
                    // before it.
                    Assert.StartsWith("CommandServer listening on", host.StandardOutput.ReadLine());
                    var manager = new ServerManager { DeviceUID = "dev-1" };
                    Exception error = null;
                    ServerContactStatusEventArgs finished = null;
                    manager.ServerManagerError += (s, e) => error = e.Error;
                    manager.ServerContactFinished += (s, e) => finished = e;
                    const string url = "http://127.0.0.1:9280/CommandServer/Services.svc";

                    // Sent and stored; the device is subscribed to the incident's people on the way back.
                    manager.SyncData("CommandServer", url, incident.IncidentID, false, true);
                    manager.WaitForCurrentOperation();
                    Assert.Null(error);
                    // finished is set by the ServerContactFinished handler during
                    // WaitForCurrentOperation.
                    Assert.True(finished.IsServerOnline);

                    // A change the device sends is stored and handed back to the devices subscribed to the person.
                    people.AddUpdateTraxPerson(TraxType.Responder, null, int.MinValue, "R100", "Doe", "Janet", null, null, null, null, null, null, false);
                    manager.SyncData("CommandServer", url, incident.IncidentID, false, true);
                    manager.WaitForCurrentOperation();
                    Assert.Null(error);
                    // Exactly one TraxPerson row must come back, carrying the change.
                    DataRow back = (DataRow)Assert.Single(((DataSet)finished.Result).Tables["TraxPerson"].Rows);
                    Assert.Equal("R100", back["IdentityCode"]);
                    Assert.Equal("Janet", back["FirstName"]);
                }
                finally { host.Kill(); host.WaitForExit(); }
            }
        }
    }
}
