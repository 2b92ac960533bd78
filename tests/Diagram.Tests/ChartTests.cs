using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Elledor.App.Command.Conduit;
using Elledor.DataAccess.Model.Incident;
using Elledor.UIControls.Diagram;
using Elledor.UIControls.Diagram.Events;
using Elledor.UIControls.Diagram.WinGo;
using Northwoods.Go;
using Xunit;

namespace Diagram.Tests
{
    /// <summary>
    /// The incident chart (029) as Command (028) drives it: items reach the database through the data conduit (038),
    /// the page is built from the rows the way FrmMain.PopulateDiagram does, and moves raise the events the host saves.
    /// </summary>
    public class ChartTests : IDisposable
    {
        private const string DeviceUID = "dev-chart";
        private readonly Incident incident;
        private readonly int deviceID;
        private readonly HostSource host = new HostSource();
        private readonly GoCommandViewManager manager = new GoCommandViewManager(false, false);
        private readonly Form form = new Form { ClientSize = new Size(1000, 700) };
        private readonly List<ResourceMovedEventArgs> moved = new List<ResourceMovedEventArgs>();
        private readonly List<NodeChangedEventArgs> changed = new List<NodeChangedEventArgs>();
        private ParCounts counts;
        private GoCommandView view;

        public ChartTests()
        {
            Database.Init();
            incident = new IncidentTable().StartIncident("Chart", "R1", "C", DateTime.UtcNow, false, 1, 1, DeviceUID, "Device 1", false, out deviceID, int.MinValue);
            // ConduitManager is static and outlives each test instance. Once it is initialized,
            // later tests point it at their new incident instead of initializing it again.
            if (ConduitManager.Initialized)
                ConduitManager.ResetIncident(incident.IncidentID, DeviceUID);
            else
                ConduitManager.Initialize(incident.IncidentID, DeviceUID);
            // Registered as a source so the items it adds reach the database through the conduit.
            ConduitManager.RegisterSource(host);
            // Wired as FrmMain.InitializeManager and the conduit start do; NodeCreated stores the node like FrmMain.
            ConduitManager.RegisterSource(manager);
            ConduitManager.RegisterDestination(manager);
            // The new row's ID is written back onto the event. The page node then carries it, and
            // later NodeChanged events report it, which the hidden-assignment check matches on.
            manager.NodeCreated += (s, e) => e.IncidentDiagramNodeID = new IncidentDiagramNodeTable().AddIncidentDiagramNode(e.IncidentDiagramID,
                e.IncidentDiagramParentNodeID, e.TraxID, (decimal)e.X, (decimal)e.Y, e.IsExpanded, e.IsVisible, e.IsNote, e.NoteText).IncidentDiagramNodeID;
            manager.NodeChanged += (s, e) => changed.Add(e);
            manager.ResourceMoved += (s, e) => moved.Add(e);
            manager.CountsChanged += (s, e) => counts = e.ParCounts;
        }

        public void Dispose()
        {
            // Registrations live in the static ConduitManager. Without these calls, a finished
            // test's host and manager would keep receiving later tests' items.
            ConduitManager.UnregisterSource(host);
            ConduitManager.UnregisterSource(manager);
            ConduitManager.UnregisterDestination(manager);
            form.Dispose();
        }

        [Fact]
        public void PageFromDatabaseRowsAndResponderDraggedToAnotherAssignment()
        {
            IAssignmentInfo a = Add(new AssignmentInfo { IdentityCode = "Division A", Name = "Division A", Level = 1 });
            IAssignmentInfo b = Add(new AssignmentInfo { IdentityCode = "Division B", Name = "Division B", Level = 1 });
            PersonInfo ann = Add(Responder("Smith", "Ann", "R-1", a.TraxID));
            Add(Responder("Jones", "Bob", "R-2", a.TraxID));
            Add(Patient("P-1", b.TraxID, "1", "Immediate"));

            // The page is built only after the adds, from what the database then holds, not from
            // the info objects above.
            LoadPage();

            // Both assignments are boxes on the page, each stored by the host as a diagram node row.
            Assert.Equal(2, view.Document.OfType<GoAssignmentNode>().Count());
            var rows = new IncidentDiagramNodeTable();
            rows.FillByIncidentDiagramID(view.IncidentDiagramID);
            Assert.Equal(2, rows.DataTable.Rows.Count);
            Assert.Equal(2, counts.Responders);
            Assert.Equal(1, counts.PatientRed);
            string assignment, page;
            Assert.True(manager.FindParentInfo(ann.TraxID, out assignment, out page));
            Assert.Equal("Division A", assignment);
            Assert.Equal("Page 1", page);

            // The user drags Ann onto Division B.
            manager.SelectResource(ann.TraxID);
            // Both ends are document points, from the selected node's centre to the centre of
            // Division B's box.
            Drag(view.Selection.Primary.Center, ((GoObject)manager.Assignments[b.TraxID]).Center);

            ResourceMovedEventArgs e = Assert.Single(moved);
            Assert.Equal(ann.TraxID, e.TraxID);
            Assert.Equal(a.TraxID, e.OldParentTraxID);
            Assert.Equal(b.TraxID, e.ParentTraxID);
            // A mouse drag counts as user prompted; a move arriving through the conduit does not.
            Assert.True(e.UserPrompted);
            Assert.True(manager.FindParentInfo(ann.TraxID, out assignment, out page));
            Assert.Equal("Division B", assignment);
            // The move went through the conduit into the database.
            var trax = new IncidentTraxTable();
            trax.FillByIncident(incident.IncidentID, ann.TraxID);
            var target = new IncidentAssignmentTable();
            target.FillByIncident(incident.IncidentID, b.TraxID);
            // The responder's trax row now points at Division B's incident assignment.
            Assert.Equal(target[0].IncidentAssignmentID, trax[0].IncidentAssignmentID);
            // Moving between assignments of one incident leaves the responder count unchanged.
            Assert.Equal(2, counts.Responders);
        }

        [Fact]
        public void SignalledMoveEmptiesAndHidesAssignmentAndUnknownParentIsRefused()
        {
            IAssignmentInfo a = Add(new AssignmentInfo { IdentityCode = "Rescue", Name = "Rescue", Level = 1 });
            IAssignmentInfo b = Add(new AssignmentInfo { IdentityCode = "Staging", Name = "Staging", Level = 1 });
            PersonInfo ann = Add(Responder("Smith", "Ann", "R-1", a.TraxID));
            LoadPage();
            // Cleared so that Last below sees only events raised by the move.
            changed.Clear();

            // A move read on another device arrives through the conduit: not user prompted, and the device is kept.
            ((IUIDestination)manager).MoveResources(this, new ListedEventArgs<IMovedItem>(
                new MovedItem { ID = ann.TraxID, ToParentTraxId = b.TraxID, IsMachineRead = true, IncidentDeviceId = deviceID }));

            ResourceMovedEventArgs e = Assert.Single(moved);
            Assert.False(e.UserPrompted);
            Assert.Equal(deviceID, e.IncidentDeviceID);
            // Rescue is empty now: it is hidden on the hidden page, and the host is told so it can store that.
            Assert.False(((GoObject)manager.Assignments[a.TraxID]).Visible);
            NodeChangedEventArgs hidden = changed.Last(c => c.IncidentDiagramNodeID == manager.Assignments[a.TraxID].Data.IncidentDiagramNodeID);
            Assert.False(hidden.IsVisible);
            // -1 is the ID LoadPage gives the hidden page.
            Assert.Equal(-1, hidden.IncidentDiagramID);

            // 987654 matches no assignment on the page. The move is refused and raises no
            // ResourceMoved.
            Assert.Throws<DiagramException>(() => manager.MoveResource(new MovedItem { ID = ann.TraxID, ToParentTraxId = 987654 }));
            Assert.Single(moved);
        }

        private T Add<T>(T item) where T : IItemInfo
        {
            host.Add(new AddedUIEventArgs { Item = item, IncidentID = incident.IncidentID, DeviceUID = DeviceUID });
            return item;
        }

        private static PersonInfo Responder(string last, string first, string code, int parent)
        {
            return new PersonInfo { PersonType = ItemType.Responder, LastName = last, FirstName = first, IdentityCode = code, ParentTraxID = parent };
        }

        private static PersonInfo Patient(string code, int parent, string priorityCode, string priorityName)
        {
            var p = new PersonInfo { PersonType = ItemType.Victim, IdentityCode = code, ParentTraxID = parent };
            p.InitTriage();
            p.Triage.PriorityCode = priorityCode;
            p.Triage.PriorityName = priorityName;
            return p;
        }

        /// <summary>
        /// Opens the incident's chart as FrmMain does: reset, the hidden page and a first page, then the assignments and
        /// the responders and patients from the incident's rows, then the links.
        /// </summary>
        private void LoadPage()
        {
            manager.Reset(incident.IncidentID, DeviceUID);
            // The hidden page, ID -1, is made before the real page; empty assignments are put
            // there.
            manager.CreateNewCommandView(-1, "Hidden View");
            IncidentDiagram diagram = new IncidentDiagramTable().AddIncidentDiagram(incident.IncidentID, "Page 1", 0, 1);
            view = (GoCommandView)manager.CreateNewCommandView(diagram.IncidentDiagramID, diagram.PageName);
            manager.ActiveView = view;
            form.Controls.Add(view);
            form.Show();
            // Lets the shown form handle its pending messages before nodes are added.
            Application.DoEvents();

            var assignments = new IncidentAssignmentTable();
            assignments.FillByIncident(incident.IncidentID);
            for (int i = 0; i < assignments.Rows.Count; i++)
                manager.AddParentType(new AssignmentInfo(assignments[i].TraxAssignment) { IsItemMachineRead = true, IsAssignmentMachineRead = true }, false);

            var incidentTrax = new IncidentTraxTable();
            incidentTrax.FillByIncident(incident.IncidentID);
            // Only trax rows placed in an assignment get a spot on the page.
            foreach (IncidentTrax it in incidentTrax.Rows.Where(r => r.IncidentAssignmentID > 0))
            {
                var ia = new IncidentAssignmentTable();
                ia.FillByPk(it.IncidentAssignmentID);
                var traxTable = new TraxTable();
                traxTable.FillByPk(it.TraxID);
                var people = new TraxPersonTable();
                people.FillByPk(it.TraxID);
                PersonInfo info;
                // Trax types other than responder and victim are skipped by continue.
                switch ((TraxType)traxTable[0].ReferenceTraxTypeID)
                {
                    case TraxType.Responder:
                        info = new PersonInfo(people[0], ItemType.Responder, it.IsLeader);
                        break;
                    case TraxType.Victim:
                        info = new PersonInfo(people[0], ItemType.Victim);
                        info.InitTriage();
                        IncidentTraxMedicalHistory med = new IncidentTraxMedicalHistoryTable().GetMaxByIncidentIDAndTraxID(incident.IncidentID, it.TraxID);
                        info.Triage.PriorityCode = med.TriagePriorityCode;
                        info.Triage.PriorityName = med.TriagePriority;
                        break;
                    default:
                        continue;
                }
                // The parent is taken from the assignment row's trax, so the node lands under the
                // box stored in the database.
                info.ParentTraxID = ia[0].TraxAssignment.TraxID;
                info.IsItemMachineRead = true;
                manager.AddResource(info, false);
            }
            // Links are resolved only once every node exists.
            manager.ResolveNodeRelationships();
            Application.DoEvents();
        }

        /// <summary>A left-button drag in the view from one document point to another, as the mouse gives it.</summary>
        private void Drag(PointF from, PointF to)
        {
            Mouse("OnMouseDown", from);
            Mouse("OnMouseMove", to);
            Mouse("OnMouseUp", to);
        }

        private void Mouse(string handler, PointF doc)
        {
            // Converts document to control coordinates as (doc − DocPosition) × DocScale. Example:
            // X 300 with DocPosition.X 100 and scale 0.5 gives pixel 100.
            var p = new Point((int)((doc.X - view.DocPosition.X) * view.DocScale), (int)((doc.Y - view.DocPosition.Y) * view.DocScale));
            // Control.OnMouseDown and the other handlers are protected, so reflection calls them
            // on the view. The overload is picked by its single MouseEventArgs parameter.
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(MouseEventArgs) }, null)
                .Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
        }

        /// <summary>The host window's side of the conduit: items the user adds go to the database through ItemAdded.</summary>
        private sealed class HostSource : IUISource
        {
            /// <summary>
            /// Empty accessors: the host never raises these events, and only ItemAdded is used.
            /// </summary>
            public event EventHandler<ListedEventArgs<IIncidentInfo>> DeviceIncidentsAttached { add { } remove { } }
            public event EventHandler<AddedUIEventArgs> ItemAdded;
            public event EventHandler<AssignmentMovedUIEventArgs> AssignmentMoved { add { } remove { } }
            public event EventHandler<ResourcesMovedUIEventArgs> ResourcesMoved { add { } remove { } }
            public event EventHandler<RequestInfoUIEventArgs> RequestInfo { add { } remove { } }
            public event EventHandler<RequestTriageStringsUIEventArgs> RequestTriageStrings { add { } remove { } }
            public string SourceName { get { return "Host"; } }

            public void Add(AddedUIEventArgs e)
            {
                ItemAdded(this, e);
            }
        }
    }
}
