/*
 * Exercises the data conduit with a fake UI source and a fake destination. Each conduit test
 * starts its own incident on its own device, calls ConduitManager.Initialize with that incident
 * and device, registers the fakes, and then drives data in two ways: UI adds raised through the
 * source, or a signal (simulated or sent over remoting). It waits on the destination's SyncEnded,
 * then checks the database or what was pushed. A finally block unregisters the fakes and calls
 * Terminate, so the next test's Initialize starts with no registrations left over. The last two
 * tests reach the internal CommandTree and the nested SignalTracker through reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting;
using System.Threading;
using System.Threading.Tasks;
using Elledor.App.Command.Remoting;
using Elledor.App.Command.Conduit;
using Elledor.DataAccess.Model.Incident;
using Xunit;

namespace Conduit.Tests
{
    /// <summary>A UI source as 028's FrmMain is one: it raises the events the conduit listens to.</summary>
    internal sealed class FakeSource : IUISource
    {
        public event EventHandler<ListedEventArgs<IIncidentInfo>> DeviceIncidentsAttached;
        public event EventHandler<AddedUIEventArgs> ItemAdded;
        public event EventHandler<AssignmentMovedUIEventArgs> AssignmentMoved;
        public event EventHandler<ResourcesMovedUIEventArgs> ResourcesMoved;
        public event EventHandler<RequestInfoUIEventArgs> RequestInfo;
        public event EventHandler<RequestTriageStringsUIEventArgs> RequestTriageStrings;
        public string SourceName { get { return "Test source"; } }

        /// <summary>
        /// Raises ItemAdded on the calling thread, so the conduit has handled the add before Add
        /// returns. RegisterSource must have subscribed first, because invoking an event with no
        /// handlers throws NullReferenceException.
        /// </summary>
        public void Add(AddedUIEventArgs e) { ItemAdded(this, e); }
    }

    /// <summary>A UI destination that records what the conduit pushes to it.</summary>
    internal sealed class FakeDestination : IUIDestination
    {
        /// <summary>
        /// Adds and updates both land in this list, so Assert.Single fails if a person is pushed
        /// twice in any form.
        /// </summary>
        public readonly List<IResourceInfo> People = new List<IResourceInfo>();
        public readonly List<IIncidentLogEntry> Log = new List<IIncidentLogEntry>();
        /// <summary>
        /// A manual reset event stays set once a sync ends, so each test builds its own destination
        /// instead of reusing one.
        /// </summary>
        public readonly ManualResetEvent SyncEnded = new ManualResetEvent(false);

        public void AddDeviceIncidents(object sender, ListedEventArgs<IIncidentInfo> e) { }
        public void AddParentTypes(object sender, ListedEventArgs<IResourceParentInfo> e) { }
        public void UpdateParentTypes(object sender, ListedEventArgs<IResourceParentInfo> e) { }
        public void AddEquipment(object sender, ListedEventArgs<IEquipmentInfo> e) { }
        public void UpdateEquipment(object sender, ListedEventArgs<IEquipmentInfo> e) { }
        /// <summary>
        /// The lock guards against pushes that arrive on a thread other than the test thread
        /// reading the list.
        /// </summary>
        public void AddPeople(object sender, ListedEventArgs<IResourceInfo> e) { lock (People) People.AddRange(e.Items); }
        public void UpdatePeople(object sender, ListedEventArgs<IResourceInfo> e) { lock (People) People.AddRange(e.Items); }
        public void MoveResources(object sender, ListedEventArgs<IMovedItem> e) { }
        public void LogEntriesAdded(object sender, ListedEventArgs<IIncidentLogEntry> e) { lock (Log) Log.AddRange(e.Items); }
        public void SyncInProgressBegin(object sender, EventArgs e) { }
        public void SyncInProgressEnd(object sender, EventArgs e) { SyncEnded.Set(); }
        public string DestinationName { get { return "Test destination"; } }
    }

    /// <summary>
    /// The data conduit as Command (028) drives it: one incident on this device, a source writing UI adds to the
    /// database, and a signal pushing subscribed changes to the registered destinations.
    /// </summary>
    [Collection("Conduit")]
    public class ConduitTests
    {
        /// <summary>
        /// Touching Database runs its static constructor, which builds the test database and points
        /// DbConfig at it before any table class is used.
        /// </summary>
        public ConduitTests()
        {
            Database.Init();
        }

        [Fact]
        public void ItemAddedThroughSourceIsStoredAndSignalPushesItToDestination()
        {
            int deviceID;
            // The device uid given here must match the one passed to Initialize and to every
            // AddedUIEventArgs. deviceID comes back for the subscription made later.
            var incident = new IncidentTable().StartIncident("Conduit", "R1", "C", DateTime.UtcNow, false, 1, 1, "cmd-1", "Command", false, out deviceID, int.MinValue);
            var source = new FakeSource();
            var destination = new FakeDestination();
            ConduitManager.Initialize(incident.IncidentID, "cmd-1");
            try
            {
                Assert.True(ConduitManager.RegisterSource(source));
                Assert.True(ConduitManager.RegisterDestination(destination));

                // The assignment is added first because the person's ParentTraxID reads
                // assignment.TraxID, which the test expects the add to have filled in.
                var assignment = new AssignmentInfo { IdentityCode = "DIV-A", Name = "Division A", Level = 1 };
                source.Add(new AddedUIEventArgs { Item = assignment, IncidentID = incident.IncidentID, DeviceUID = "cmd-1" });
                var person = new PersonInfo { PersonType = ItemType.Responder, IdentityCode = "R100", LastName = "Doe", FirstName = "Jan", ParentTraxID = assignment.TraxID };
                source.Add(new AddedUIEventArgs { Item = person, IncidentID = incident.IncidentID, DeviceUID = "cmd-1" });

                // The person is in the database, placed in the incident under the assignment.
                var stored = new TraxPersonTable().FillByPk(person.TraxID, false);
                Assert.Equal("Doe", stored.LastName);
                // The person's incident placement row names an IncidentAssignmentID, and that row
                // must point back to the assignment's TraxID.
                var placed = new IncidentTraxTable();
                placed.FillByUniqueID(person.TraxID, incident.IncidentID, true);
                var incidentAssignment = new IncidentAssignmentTable().FillByPk(placed[0].IncidentAssignmentID, false);
                Assert.Equal(assignment.TraxID, incidentAssignment.AssignmentTraxID);

                // The device subscribes to the person (as a linked handheld's subscription would); the signal pushes it.
                new SubscribeTraxTable().AddSubscription(deviceID, person.TraxID, false, new DateTime(1900, 1, 1));
                // The sync runs apart from the test, so the wait of up to 30 seconds on SyncEnded
                // is what orders the checks after the push.
                ConduitManager.SimulateSignal(this);
                Assert.True(destination.SyncEnded.WaitOne(TimeSpan.FromSeconds(30)));
                var pushed = Assert.Single(destination.People);
                Assert.Equal("R100", pushed.IdentityCode);
                Assert.Equal(assignment.TraxID, pushed.ParentTraxID);
            }
            finally
            {
                // Unregistering before Terminate leaves ConduitManager empty for the next test in
                // the "Conduit" collection.
                ConduitManager.UnregisterDestination(destination);
                ConduitManager.UnregisterSource(source);
                ConduitManager.Terminate();
            }
        }
        [Fact]
        public void EquipmentWithoutOrganizationIsStored()
        {
            int deviceID;
            var incident = new IncidentTable().StartIncident("Equipment", "R4", "C", DateTime.UtcNow, false, 1, 1, "cmd-4", "Command", false, out deviceID, int.MinValue);
            var source = new FakeSource();
            ConduitManager.Initialize(incident.IncidentID, "cmd-4");
            try
            {
                Assert.True(ConduitManager.RegisterSource(source));
                var assignment = new AssignmentInfo { IdentityCode = "DIV-E", Name = "Division E", Level = 1 };
                source.Add(new AddedUIEventArgs { Item = assignment, IncidentID = incident.IncidentID, DeviceUID = "cmd-4" });
                // A scanned engine whose badge names no organization.
                var engine = new EquipmentInfo { IdentityCode = "E100", Description = "Engine", ParentTraxID = assignment.TraxID };
                source.Add(new AddedUIEventArgs { Item = engine, IncidentID = incident.IncidentID, DeviceUID = "cmd-4" });

                var stored = new TraxEquipmentTable().FillByPk(engine.TraxID, false);
                Assert.Equal("Engine", stored.Description);
                // The test expects int.MinValue as the stored "no organization" value, the same
                // sentinel StartIncident takes as its last argument.
                Assert.Equal(int.MinValue, stored.OrgTraxID);
            }
            finally
            {
                ConduitManager.UnregisterSource(source);
                ConduitManager.Terminate();
            }
        }

            [Fact]
        public void RemoteSignalReachesCommandReceiver()
        {
            int deviceID;
            var incident = new IncidentTable().StartIncident("Remote", "R2", "C", DateTime.UtcNow, false, 1, 1, "cmd-2", "Command", false, out deviceID, int.MinValue);
            // Command's server registration (by type name, CommandReceiver is internal) and 015/032's client entry, on a free loopback port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            string config = Path.Combine(Database.Dir, "remoting.config");
            // One file configures both the server side (the CommandReceiver singleton and a tcp
            // channel) and a client entry for ISignaler at the same address, so this process
            // signals itself.
            File.WriteAllText(config, "<configuration><system.runtime.remoting><application>"
                + "<service><wellknown mode=\"Singleton\" type=\"Elledor.App.Command.Conduit.CommandReceiver, Elledor.App.Command.Conduit\" objectUri=\"CommandReceiver.rem\" /></service>"
                + "<client><wellknown type=\"Elledor.App.Command.Remoting.ISignaler, Elledor.App.Command.Remoting\" url=\"tcp://127.0.0.1:" + port + "/CommandReceiver.rem\" /></client>"
                + "<channels><channel ref=\"tcp\" port=\"" + port + "\" bindTo=\"127.0.0.1\" /></channels>"
                + "</application></system.runtime.remoting></configuration>");
            RemotingConfiguration.Configure(config, false);

            var destination = new FakeDestination();
            ConduitManager.Initialize(incident.IncidentID, "cmd-2");
            try
            {
                ConduitManager.RegisterDestination(destination);

                // 032 signals after storing incoming data; the conduit then syncs its destinations.
                Assert.True(RemotingUtil.SignalCommand().Result.Success);
                Assert.True(destination.SyncEnded.WaitOne(TimeSpan.FromSeconds(30)));

                // 015 asks for the incident shown in Command.
                CommandIncident remote;
                // The remote answer must carry the incident and device uid given to Initialize.
                Assert.True(RemotingUtil.GetCommandIncident(out remote));
                Assert.Equal(incident.IncidentID, remote.Id);
                Assert.Equal("cmd-2", remote.Device.Uid);
            }
            finally
            {
                ConduitManager.UnregisterDestination(destination);
                ConduitManager.Terminate();
            }
        }

        [Fact]
        public void SignalPushesCommandIncidentOwnLogEntries()
        {
            int deviceID;
            var incident = new IncidentTable().StartIncident("Log", "R3", "C", DateTime.UtcNow, false, 1, 1, "cmd-3", "Command", false, out deviceID, int.MinValue);
            // The log entry exists before Initialize, so it reaches the destination only through
            // the signal's sync.
            new IncidentLogTable().AddIncidentLog(incident.IncidentID, "Staging area set", IncidentLog.TYPE_ADDLOGENTRY);
            var destination = new FakeDestination();
            ConduitManager.Initialize(incident.IncidentID, "cmd-3");
            try
            {
                ConduitManager.RegisterDestination(destination);
                ConduitManager.SimulateSignal(this);
                Assert.True(destination.SyncEnded.WaitOne(TimeSpan.FromSeconds(30)));
                Assert.Contains(destination.Log, l => l.Entry == "Staging area set");
            }
            finally
            {
                ConduitManager.UnregisterDestination(destination);
                ConduitManager.Terminate();
            }
        }

        [Fact]
        public void TreeFlattensWithoutARemovedFirstChild()
        {
            // SignalResponder's tree of new assignments: an assignment with two sub-assignments, the first one removed.
            var type = typeof(ConduitManager).Assembly.GetType("Elledor.App.Command.Conduit.CommandTree");
            // Passing true lets Activator use a non-public constructor.
            var tree = Activator.CreateInstance(type, true);
            // Item 1 is the root, and items 2 and 3 are both its children, so removing 2 removes
            // the first child.
            var items = new[] { new AssignmentInfo { TraxID = 1 }, new AssignmentInfo { TraxID = 2, ParentTraxID = 1 }, new AssignmentInfo { TraxID = 3, ParentTraxID = 1 } };
            foreach (var item in items)
                type.GetMethod("Add").Invoke(tree, new object[] { item });
            Assert.True((bool) type.GetMethod("Remove").Invoke(tree, new object[] { items[1] }));
            var list = new List<IAssignmentInfo>();
            // Flatten runs on a task with a 10-second limit, so a Flatten that never returns fails
            // the test instead of hanging the run. The expected result is [1, 3].
            var flatten = Task.Run(() => type.GetMethod("Flatten").MakeGenericMethod(typeof(IAssignmentInfo)).Invoke(tree, new object[] { list }));
            Assert.True(flatten.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(new[] { 1, 3 }, list.ConvertAll(a => a.TraxID));
        }

        [Fact]
        public void SignalDuringHandOffToWaiterDoesNotRunAlongsideIt()
        {
            // ConduitManager's signal tracker: one handler runs, one waits; the running one ends and releases the waiter.
            var type = typeof(ConduitManager).GetNestedType("SignalTracker", BindingFlags.NonPublic);
            var tracker = Activator.CreateInstance(type, true);
            var argsType = typeof(ConduitManager).Assembly.GetType("Elledor.App.Command.Conduit.SignalledEventArgs");
            // A fresh SignalledEventArgs is built for each call because BeginSignalHandler takes
            // one.
            Func<bool> begin = () => (bool) type.GetMethod("BeginSignalHandler").Invoke(tracker, new[] { Activator.CreateInstance(argsType) });
            Action end = () => type.GetMethod("EndSignalHandler").Invoke(tracker, null);
            var waiting = type.GetField("_handlerIsWaiting", BindingFlags.NonPublic | BindingFlags.Instance);

            // The first begin finds no handler and returns true, meaning the caller runs.
            Assert.True(begin());
            // The second begin blocks on its own task. The spin below waits until the private
            // _handlerIsWaiting field shows it is parked.
            var waiter = Task.Run(begin);
            Assert.True(SpinWait.SpinUntil(() => (bool) waiting.GetValue(tracker), TimeSpan.FromSeconds(10)));
            bool third;
            // End and a third begin run back to back under the tracker's lock. The released waiter
            // therefore cannot take over before the third call asks, and that call must return
            // false.
            lock (tracker)
            {
                // A new signal between the end and the waiter taking over is left to the waiter.
                end();
                third = begin();
            }
            Assert.False(third);
            // The waiter then returns true. After it ends, nothing is running or waiting, so a new
            // begin returns true again.
            Assert.True(waiter.Wait(TimeSpan.FromSeconds(10)) && waiter.Result);
            end();
            Assert.True(begin());
        }
    }
}
