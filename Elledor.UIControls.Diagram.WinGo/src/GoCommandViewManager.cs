/*
 * Keeps the in-memory model of an incident's command diagram. Assignment and team nodes are keyed
 * by TraxID, resource items by TraxID, and notes by diagram node ID, spread over several
 * GoCommandView pages. Lists from the data conduit arrive through the IUIDestination handlers,
 * which marshal onto the active view's thread and call AddParentType, AddResource, MoveResource or
 * MoveAssignment. Those methods update the dictionaries, the child totals up the ancestor chain,
 * visibility and links, then raise NodeCreated/NodeChanged and move events for persistence. Hidden
 * assignment nodes are parked on the view stored under key -1, and Refresh plus UpdateCounts
 * follow most changes. Reset and at least one CreateNewCommandView call must come before nodes are
 * added, because RecreateAssignmentNode does nothing without an active view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Northwoods.Go;
using Northwoods.Go.Layout;
using Elledor.App.Command.Conduit;
using Elledor.UIControls.Diagram.Events;

namespace Elledor.UIControls.Diagram.WinGo
{
    /// <summary>
    /// One instance plays three roles: it receives conduit lists as a destination, raises move and
    /// triage requests as a source, and serves the diagram controls as their view manager, so all
    /// three share the same dictionaries.
    /// </summary>
    public class GoCommandViewManager : IElledorViewManager, IUIDestination, IUISource
    {
        #region Member Variables

        /// <summary>
        /// Holds whichever view was active before the last non-null assignment to ActiveView;
        /// nothing else writes it.
        /// </summary>
        private GoCommandView previousView;
        private GoCommandView activeView;
        /// <summary>
        /// The node whose Selected flag is on; the SelectedScanNode setter keeps at most one node
        /// flagged this way.
        /// </summary>
        private IGoCommandParent selectedScanNode;
        /// <summary>
        /// Filled by Reset from the RequestTriageStrings handler; stays null when Reset is given an
        /// incident ID below 1.
        /// </summary>
        private TriagePriorityCollection _triageStrings;
        private bool mapLicensed;

        /// <summary>
        /// On by default; while on, Refresh, RecreateAssignmentNode, MoveAssignment, RecreateNote
        /// and the view moves re-run PerformTreeLayout after each change.
        /// </summary>
        private bool autoTreeLayout = true;
        /// <summary>
        /// int.MinValue until Reset supplies a value; passed to every ResourcesMovedUIEventArgs
        /// together with deviceUID.
        /// </summary>
        private int incidentID = int.MinValue;
        private string deviceUID = string.Empty;
        /// <summary>
        /// Keyed by IncidentDiagramNodeID, which is either the stored ID handed to RecreateNote or
        /// the ID a NodeCreated handler wrote back.
        /// </summary>
        private readonly SafeDictionary<int, GoCommandNote> notes = new SafeDictionary<int, GoCommandNote>();
        /// <summary>
        /// Keyed by incident diagram ID. Nodes that are hidden are moved into the view stored under
        /// key -1, so that entry has to exist before anything is hidden.
        /// </summary>
        private readonly SafeDictionary<int, IElledorView> views = new SafeDictionary<int, IElledorView>();
        /// <summary>
        /// Holds both GoAssignmentNode and GoNestedTeamItem entries keyed by TraxID. ParentTraxID
        /// values on nodes and resources point back into this dictionary, and UpdateCounts and
        /// MakeAssignmentVisible walk chains through it.
        /// </summary>
        private readonly SafeDictionary<int, IGoCommandParent> assignmentDict = new SafeDictionary<int, IGoCommandParent>();
        /// <summary>
        /// Resource items (people, cards, equipment, patients) keyed by TraxID; each item's
        /// ParentTraxID names the assignment or team in assignmentDict that holds it.
        /// </summary>
        private readonly SafeDictionary<int, GoAssignmentNodeItem> resourceDict = new SafeDictionary<int, GoAssignmentNodeItem>();
            
        #endregion

        /// <summary>
        /// AutoHideEmptyAssignment starts true, so ToggleAssignmentVisibility hides an assignment
        /// as soon as it becomes empty unless a caller turns this off.
        /// </summary>
        public GoCommandViewManager(bool mapLicensed, bool graceCommunication)
        {
            AutoHideEmptyAssignment = true;
            this.mapLicensed = mapLicensed;
            GraceCommunication = graceCommunication;
        }
        
        #region Properties

        public IElledorView PreviousView { get { return previousView; } }

        public bool MapLicensed { get { return mapLicensed; } }

        public bool GraceCommunication { get; private set; }
        
        public TriagePriorityCollection TriageStrings { get { return _triageStrings; } }

        /// <summary>
        /// Setting a node clears the previous node's flag before setting the new one, so setting
        /// the same node again ends with it still selected: prior and new are the same object,
        /// Selected goes false and then true. Setting null only clears.
        /// </summary>
        public IGoCommandParent SelectedScanNode
        {
            get { return selectedScanNode; }

            set
            {
                var priorSelectedScanNode = selectedScanNode;
                selectedScanNode = value;

                if (priorSelectedScanNode != null)
                {
                    priorSelectedScanNode.Selected = false;
                }
                if (selectedScanNode != null)
                {
                    selectedScanNode.Selected = true;
                }

                //Rerender the diagram.
                Refresh();
            }
        }

        /// <summary>
        /// Reads int.MinValue when nothing is selected. Writing int.MinValue or a TraxID that is
        /// not in assignmentDict is ignored, so the current selection is left as it was.
        /// </summary>
        public int SelectedAssignmentID
        {
            get
            {
                if (selectedScanNode == null)
                {
                    return int.MinValue;
                }
                return selectedScanNode.Data.TraxID;
            }

            set
            {
                IGoCommandParent assignmentNode;
                if (value != int.MinValue && assignmentDict.TryGetValue(value, out assignmentNode))
                {
                    SelectedScanNode = assignmentNode;
                    // make the assignment and its ancestors visible
                    MakeAssignmentVisible(value);
                }
            }
        }

        /// <summary>
        /// Any TraxID missing from assignmentDict, including the int.MinValue used for "no parent",
        /// is reported as "Master".
        /// </summary>
        public string GetAssignmentName(int traxID)
        {
            IGoCommandParent assignment;
            if (!assignmentDict.TryGetValue(traxID, out assignment))
                return "Master";
            return assignment.Data.Name;
        }

        public SafeDictionary<int, IGoCommandParent> Assignments
        {
            get { return assignmentDict; }
        }

        internal SafeDictionary<int, GoCommandNote> Notes
        {
            get { return notes; }
        }

        /// <summary>
        /// Turning the flag on lays out the active view at once; turning it off leaves nodes where
        /// they are and only stops later automatic layouts.
        /// </summary>
        public bool AutoTreeLayout
        {
            get { return autoTreeLayout; }
            set
            {
                autoTreeLayout = value;
                if (activeView != null)
                {
                    if (value)
                    {
                        GoCommandView.PerformTreeLayout(activeView);
                    }
                }
            }
        }

        public bool AutoHideEmptyAssignment { get; set; }

        /// <summary>
        /// True when the primary selection of the active view is an assignment node or a nested
        /// team; a resource item or note yields false.
        /// </summary>
        public bool AssignmentSelected
        {
            get { return (activeView.Selection.Primary is IGoCommandParent); }
        }

        public IElledorPalette CommandPalette { get; set; }

        /// <summary>
        /// Null is ignored, so the setter cannot clear the active view; Reset clears the field
        /// directly. A value that is not a GoCommandView leaves activeView null through the as
        /// cast. ActiveViewChanged fires on every non-null assignment, even when the same view is
        /// set again.
        /// </summary>
        public IElledorView ActiveView
        {
            get { return activeView; }
            set
            {
                if (value != null)
                {
                    previousView = activeView;
                    activeView = value as GoCommandView;
                    if (ActiveViewChanged != null)
                    {
                        ActiveViewChanged(this, EventArgs.Empty);
                    }
                }
            }
        }
        
        public SafeDictionary<int,IElledorView> Views
        {
            get { return views; }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Linear scan over all notes, matching on the note's ParentTraxID rather than its anchor
        /// object.
        /// </summary>
        internal bool HasChildNotes(GoAssignmentNode node)
        {
            foreach (var note in notes.Values)
            {
                if (note.ParentTraxID == node.Data.TraxID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// An assignment counts as empty only with no items, no notes, no child nodes and a name
        /// other than "on scene" or "off scene" (current culture, case ignored), so those two never
        /// auto-hide. For other parents, anything that is not a team with children counts as empty.
        /// </summary>
        internal bool IsAssignmentEmpty(IGoCommandParent node)
        {
            if (node is GoAssignmentNode)
            {
                var assignmentNode = node as GoAssignmentNode;
                return assignmentNode.Items.GetItemCount() == 0 &&
                    !HasChildNotes(assignmentNode) && !assignmentNode.HasChildren &&
                    !"on scene".Equals(node.Data.Name, StringComparison.CurrentCultureIgnoreCase) &&
                    !"off scene".Equals(node.Data.Name, StringComparison.CurrentCultureIgnoreCase);
            }
            else
            {
                return (!(node is GoNestedTeamItem) || !node.Data.HasChildren());
            }
        }

        /// <summary>
        /// Acts only on GoAssignmentNode. An empty visible node is hidden when
        /// AutoHideEmptyAssignment or force is set; a hidden node is revealed through
        /// MakeAssignmentVisible; a visible non-empty node only triggers the refresh and recount at
        /// the end.
        /// </summary>
        internal void ToggleAssignmentVisibility(IGoCommandParent parent, bool force)
        {
            if (!(parent is GoAssignmentNode))
            {
                return;
            }

            if (IsAssignmentEmpty(parent) && parent.Visible)
            {
                if (!AutoHideEmptyAssignment && !force)
                {
                    return;
                }
                // Hidden nodes are also made unprintable, then moved with their whole link subtree
                // into the view stored under key -1.
                parent.Visible = false;
                parent.Printable = false;
                MoveAssignmentToView((GoAssignmentNode)parent, (GoCommandView)views[-1]);
                //Hiding node, tell parent to refresh child count.
                if (parent.Data.Parent != null)
                {
                    // Recursion with force false lets a parent that has just lost its last child
                    // hide too, so a chain of emptied assignments collapses upward while auto-hide
                    // is on.
                    ToggleAssignmentVisibility(parent.Data.Parent, false);
                    parent.Data.Parent.RefreshChildren();
                }

                //If type is assignment, clear all incoming links
                if (parent is GoAssignmentNode)
                {
                    ((GoAssignmentNode)parent).RemoveIncomingLinks();
                    // Clearing the parent ID detaches the hidden node from the tree, so later
                    // ancestor walks in UpdateCounts and MakeAssignmentVisible stop here.
                    parent.Data.ParentTraxID = int.MinValue;
                }

                // The change event carries IsVisible false and the ID of the view it now sits in,
                // so a listener can store the hidden state.
                OnNodeChanged(parent);
            }
            else
            {
                if (!parent.Visible)
                {
                    MakeAssignmentVisible(parent.Data.TraxID);
                }
            }

            Refresh();
            UpdateCounts();
        }

        /// <summary>
        /// Recursive over ParentTraxID: reveals the node if hidden, moves it into the active view,
        /// shows its links and refreshes its parent, then always recurses to the parent. For C
        /// under B under A with C hidden, C is revealed, then B and A are checked, and the walk
        /// stops at A because int.MinValue is not a key.
        /// </summary>
        private void MakeAssignmentVisible(int traxID)
        {
            IGoCommandParent parent;

            if (assignmentDict.TryGetValue(traxID, out parent))
            {
                if (!parent.Visible)
                {
                    parent.Visible = true;
                    parent.Printable = true;
                    // A revealed node goes to whichever view is active now, not the view it came
                    // from.
                    MoveAssignmentToView((GoAssignmentNode)parent, activeView);
                    OnNodeChanged(parent);

                    //Make any child links visible, since we are revealing this node.
                    if (parent is GoAssignmentNode)
                    {
                        GoLink link;
                        IGoLink goLink;
                        // Every link of the node is shown, incoming and outgoing; CreateLink may
                        // have hidden them while either end was hidden.
                        var gnle = ((GoAssignmentNode)parent).Links;
                        while (gnle.MoveNext())
                        {
                            goLink = gnle.Current;
                            link = goLink as GoLink;
                            link.Visible = true;
                        }
                    }

                    if (parent.Data.Parent != null)
                    {
                        parent.Data.Parent.RefreshChildren();
                    }
                }

                MakeAssignmentVisible(parent.Data.ParentTraxID);
            }
        }

        /// <summary>
        /// Moves a node and everything linked below it into another view. Links are copied to a
        /// list first because removing them while enumerating would change the collection. Each
        /// outgoing link's child is moved depth-first and relinked after this node is in the new
        /// document; incoming links are removed and not recreated. Anchored notes and nested teams
        /// follow the node. Returns the node so the caller's recursion can relink it.
        /// </summary>
        private GoAssignmentNode MoveAssignmentToView(GoAssignmentNode assignmentNode, GoCommandView newView)
        {
            var links = new List<GoAssignmentNode>();
            var nodeLinks = new List<GoLink>();
            var linkEnum = assignmentNode.Links;
            while (linkEnum.MoveNext())
            {
                nodeLinks.Add(linkEnum.Current as GoLink);
            }
            foreach (var link in nodeLinks)
            {
                if (link.FromNode == assignmentNode)
                {
                    // The child subtree moves before this node leaves its document, and the
                    // returned child is collected so a link can be rebuilt once both are in the
                    // new view.
                    links.Add(MoveAssignmentToView(link.ToNode as GoAssignmentNode, newView));
                }
                // Each link is removed whether it points to or from this node, so the node leaves
                // its old view with no links attached.
                link.Remove();
            }

            var movedNotes = new List<GoCommandNote>();
            foreach (var note in notes.Values)
            {
                if (note.Anchor == assignmentNode)
                {
                    movedNotes.Add(note);
                    // Anchored notes are detached now and re-added after the node, so they land in
                    // the same new document.
                    note.Remove();
                }
            }

            // IsChangingPages is set before Remove and the CommandView is switched first, so code
            // reacting to the removal sees the node's new view.
            assignmentNode.IsChangingPages = true;
            assignmentNode.Data.CommandView = newView;
            assignmentNode.Remove();

            // The node must be in the new document before CreateLink runs, because CreateLink
            // builds the link through parentNode.Data.CommandView, which is now newView.
            newView.Document.Add(assignmentNode);
            foreach (var node in links)
            {
                CreateLink(assignmentNode, node);
            }

            // Only two levels of teams are updated: teams directly in the node and teams directly
            // inside those. Each reports its new view through NodeChanged.
            foreach (var item in assignmentNode.Items.List)
            {
                if (item is GoNestedTeamItem)
                {
                    var nestedTeamItem = (GoNestedTeamItem)item;
                    nestedTeamItem.Data.CommandView = assignmentNode.Data.CommandView;
                    OnNodeChanged(nestedTeamItem);

                    foreach (var childItem in nestedTeamItem.List)
                    {
                        if (childItem is GoNestedTeamItem)
                        {
                            var childTeam = (GoNestedTeamItem)childItem;
                            childTeam.Data.CommandView = assignmentNode.Data.CommandView;
                            OnNodeChanged(childTeam);
                        }
                    }
                }
            }

            foreach (var movedNote in movedNotes)
            {
                // The anchor is set again after the note's removal and before it joins the new
                // document.
                movedNote.Anchor = assignmentNode;
                newView.Document.Add(movedNote);
                movedNote.CommandView = assignmentNode.Data.CommandView;
                OnNodeChanged(movedNote);
            }
            
            OnNodeChanged(assignmentNode);
            return assignmentNode;
        }

        /// <summary>
        /// Returns null instead of throwing when the ID is not a node.
        /// </summary>
        internal IGoCommandParent GetNodeFromID(int id)
        {
            IGoCommandParent toReturn;
            return assignmentDict.TryGetValue(id, out toReturn) ? toReturn : null;
        }
        
        /// <summary>
        /// Builds creation data from the node and raises NodeCreated; the handler is expected to
        /// fill IncidentDiagramNodeID, which is copied back into the node's data and later sent
        /// with every NodeChanged. Teams report position 0,0 because they are placed inside their
        /// parent node rather than on the page.
        /// </summary>
        internal void OnNodeCreated(IGoCommandParent cmdParent)
        {
            NodeCreatedEventArgs args = null;
            if (cmdParent is GoAssignmentNode)
            {
                var assignmentNode = (GoAssignmentNode)cmdParent;
                args = new NodeCreatedEventArgs
                {
                    TraxID = assignmentNode.Data.TraxID,
                    IncidentDiagramParentNodeID = assignmentNode.Data.ParentIncidentDiagramNodeID,
                    IncidentDiagramID = assignmentNode.Data.CommandView.IncidentDiagramID,
                    ParentTraxID = assignmentNode.Data.ParentTraxID,
                    X = assignmentNode.Location.X,
                    Y = assignmentNode.Location.Y,
                    IsExpanded = false,
                    IsVisible = true,
                    IsNote = false
                };
            }
            else if (cmdParent is GoNestedTeamItem)
            {
                var assignmentNode = (GoNestedTeamItem)cmdParent;
                args = new NodeCreatedEventArgs
                {
                    TraxID = assignmentNode.Data.TraxID,
                    IncidentDiagramParentNodeID = assignmentNode.Data.ParentIncidentDiagramNodeID,
                    IncidentDiagramID = assignmentNode.Data.CommandView.IncidentDiagramID,
                    ParentTraxID = assignmentNode.Data.ParentTraxID,
                    X = 0,
                    Y = 0,
                    IsExpanded = false,
                    IsVisible = true,
                    IsNote = false
                };
            }
            // Handlers run synchronously, so any ID they set on args is already there when the
            // next line reads it; with no handler the value copied back is whatever the args
            // object held.
            OnEvent(NodeCreated, args);
            cmdParent.Data.IncidentDiagramNodeID = args.IncidentDiagramNodeID;
        }
        
        /// <summary>
        /// Same round trip for notes: the ID written back by the NodeCreated handler becomes the
        /// note's key in notes when RecreateNote adds it.
        /// </summary>
        internal void OnNodeCreated(GoCommandNote note)
        {
            var args = new NodeCreatedEventArgs
                {
                    IncidentDiagramParentNodeID = note.ParentIncidentDiagramNodeID,
                    IncidentDiagramID = note.CommandView.IncidentDiagramID,
                    ParentTraxID = note.ParentTraxID,
                    ParentAssignmentName = note.ParentAssignmentName,
                    ParentIsTeam = note.ParentIsTeam,
                    X = note.Location.X,
                    Y = note.Location.Y,
                    IsExpanded = false,
                    IsVisible = true,
                    IsNote = true,
                    NoteText = note.Text
                };

            OnEvent(NodeCreated, args);
            note.IncidentDiagramNodeID = args.IncidentDiagramNodeID;
        }
        
        /// <summary>
        /// Reports the current stored ID, parent, view, position, expanded and visible state, so a
        /// listener can update the row it created on NodeCreated. Teams again report 0,0.
        /// </summary>
        internal void OnNodeChanged(IGoCommandParent cmdParent)
        {
            NodeChangedEventArgs args = null;
            if (cmdParent is GoAssignmentNode)
            {
                var assignmentNode = (GoAssignmentNode)cmdParent;
                args = new NodeChangedEventArgs
                {
                    IncidentDiagramNodeID = assignmentNode.Data.IncidentDiagramNodeID,
                    IncidentDiagramParentNodeID = assignmentNode.Data.ParentIncidentDiagramNodeID,
                    IncidentDiagramID = assignmentNode.Data.CommandView.IncidentDiagramID,
                    ParentTraxID = assignmentNode.Data.ParentTraxID,
                    X = assignmentNode.Location.X,
                    Y = assignmentNode.Location.Y,
                    IsExpanded = assignmentNode.IsExpanded,
                    IsVisible = assignmentNode.Visible,
                    IsNote = false
                };
            }
            else if (cmdParent is GoNestedTeamItem)
            {
                var assignmentNode = (GoNestedTeamItem)cmdParent;
                args = new NodeChangedEventArgs
                {
                    IncidentDiagramNodeID = assignmentNode.Data.IncidentDiagramNodeID,
                    IncidentDiagramParentNodeID = assignmentNode.Data.ParentIncidentDiagramNodeID,
                    IncidentDiagramID = assignmentNode.Data.CommandView.IncidentDiagramID,
                    ParentTraxID = assignmentNode.Data.ParentTraxID,
                    X = 0,
                    Y = 0,
                    IsExpanded = assignmentNode.IsExpanded,
                    IsVisible = assignmentNode.Visible,
                    IsNote = false
                };
            }
            OnEvent(NodeChanged, args);
        }
        
        internal void OnNodeChanged(GoCommandNote note)
        {
            // Notes share BuildNodeChangedEventArgs with OnEditNote, so both events carry the same
            // fields including Deleted.
            OnEvent(NodeChanged, BuildNodeChangedEventArgs(note));
        }

        /// <summary>
        /// Builds a NodeChangedEventArgs from the GoCommandNote.
        /// </summary>
        /// <param name="note"></param>
        /// <returns></returns>
        private NodeChangedEventArgs BuildNodeChangedEventArgs(GoCommandNote note)
        {
            // Notes always report IsExpanded false and IsVisible true; only Deleted and the text,
            // position and parent details vary.
            return new NodeChangedEventArgs
                {
                    IncidentDiagramNodeID = note.IncidentDiagramNodeID,
                    IncidentDiagramParentNodeID = note.ParentIncidentDiagramNodeID,
                    IncidentDiagramID = note.CommandView.IncidentDiagramID,
                    ParentTraxID = note.ParentTraxID,
                    ParentAssignmentName = note.ParentAssignmentName,
                    ParentIsTeam = note.ParentIsTeam,
                    X = note.Location.X,
                    Y = note.Location.Y,
                    IsExpanded = false,
                    IsVisible = true,
                    IsNote = true,
                    NoteText = note.Text,
                    Deleted = note.Deleted
                };
        }

        /// <summary>
        /// Raises EditNote rather than NodeChanged, letting a listener open an editor instead of
        /// saving.
        /// </summary>
        internal void OnEditNote(GoCommandNote note)
        {
            // Raise EditNote
            OnEvent(EditNote, BuildNodeChangedEventArgs(note));
        }

        #endregion

        #region IElledorViewManager Members

        public event EventHandler ActiveViewChanged;

        public event EventHandler<PaletteItemAddedEventArgs> PaletteItemAdded;
        public event EventHandler<ResourceMovedEventArgs> ResourceMoved;
        public event EventHandler<AddedUIEventArgs> ResourceAdded;
        public event EventHandler<ResourceMovedEventArgs> DiagramAssignmentMoved;
        /// <summary>
        /// NodeCreated handlers write IncidentDiagramNodeID into the args; OnNodeCreated copies it
        /// back into the node or note.
        /// </summary>
        public event EventHandler<NodeCreatedEventArgs> NodeCreated;
        public event EventHandler<NodeChangedEventArgs> NodeChanged;
        
        public event EventHandler<TraxAssignmentEventArgs> ShowAssignmentDetails;
        public event EventHandler<TraxAssignmentEventArgs> PrintAssignment;
        public event EventHandler<TraxEntityEventArgs> PrintTraxEntity;
        public event EventHandler<TraxEntityEventArgs> ShowTraxEntityDetails;
        public event EventHandler<TraxEntityEventArgs> FindEntityOnMap;
        public event EventHandler<TraxEntityEventArgs> ChangeEntityMapLocation;
        public event EventHandler<TraxEntityEventArgs> SelectEntityLocationOnMap;
        public event EventHandler<NodeChangedEventArgs> EditNote;
        public event EventHandler<TraxEntityEventArgs> TeamPersonRoleChanged;
        public event EventHandler<TraxEntityEventArgs> TeamPersonLeaderChanged;

        /// <summary>
        /// A handler fills TimeRemaining on the args; OnGetRemainingTime returns that value.
        /// </summary>
        public event EventHandler<GetRemainingTimeEventArgs> GetRemainingTime;
        /// <summary>
        /// Raised at the end of every UpdateCounts call, whether or not any count changed.
        /// </summary>
        public event EventHandler<CountsChangedEventArgs> CountsChanged;

        public Action<int> PrintGraceReport;

        /// <summary>
        /// Skips raising when nobody has subscribed. Handlers run on the caller's thread before
        /// this returns, which is why OnNodeCreated and OnGetRemainingTime can read values a
        /// handler wrote into args.
        /// </summary>
        private void OnEvent<T>(EventHandler<T> e, T args) where T : EventArgs
        {
            if (e != null)
            {
                e(this, args);
            }
        }

        internal void OnPaletteItemAdded(PaletteItemAddedEventArgs args)
        {
            OnEvent(PaletteItemAdded, args);
        }

        internal void OnResourceMoved(ResourceMovedEventArgs args)
        {
            OnEvent(ResourceMoved, args);
        }

        internal void OnDiagramAssignmentMoved(ResourceMovedEventArgs args)
        {
            OnEvent(DiagramAssignmentMoved, args);
        }

        internal void OnPrintAssignment(TraxAssignmentEventArgs args)
        {
            OnEvent(PrintAssignment, args);
        }

        internal void OnPrintTraxEntity(TraxEntityEventArgs args)
        {
            OnEvent(PrintTraxEntity, args);
        }

        internal void OnShowTraxEntityDetails(TraxEntityEventArgs args)
        {
            OnEvent(ShowTraxEntityDetails, args);
        }

        internal void OnFindEntityOnMap(TraxEntityEventArgs args)
        {
            OnEvent(FindEntityOnMap, args);
        }

        internal void OnChangeEntityMapLocation(TraxEntityEventArgs args)
        {
            OnEvent(ChangeEntityMapLocation, args);
        }

        internal void OnSelectEntityLocationOnMap(TraxEntityEventArgs args)
        {
            OnEvent(SelectEntityLocationOnMap, args);
        }

        internal void OnShowAssignmentDetails(TraxAssignmentEventArgs args)
        {
            OnEvent(ShowAssignmentDetails, args);
        }

        internal void OnTeamPersonRoleChanged(TraxEntityEventArgs args)
        {
            OnEvent(TeamPersonRoleChanged, args);
        }

        internal void OnTeamPersonLeaderChanged(TraxEntityEventArgs args)
        {
            OnEvent(TeamPersonLeaderChanged, args);
        }

        /// <summary>
        /// Returns whatever TimeRemaining holds after the handlers ran; with no handler that is the
        /// value the args object started with.
        /// </summary>
        internal int OnGetRemainingTime(int traxID)
        {
            var args = new GetRemainingTimeEventArgs { TraxID = traxID };
            OnEvent(GetRemainingTime, args);
            return args.TimeRemaining;
        }
        
        /// <summary>
        /// Checks resources only; an assignment or team TraxID returns false.
        /// </summary>
        public bool ContainsResource(Int32 traxId)
        {
            return resourceDict.ContainsKey(traxId);
        }
        
        /// <summary>
        /// Looks the ID up as a resource first, then as an assignment. For a resource, the parent
        /// is climbed through up to two team levels to the enclosing node, whose view is made
        /// active; the item is selected, scrolled into view and the enclosing node expanded.
        /// Example: item in team T2 inside team T1 inside assignment A climbs T2, T1, A. An
        /// assignment ID selects the node itself and expands the chain above it.
        /// </summary>
        public void SelectResource(int traxID)
        {
            GoAssignmentNodeItem item;
            IGoCommandParent assignmentNode;
            if (resourceDict.TryGetValue(traxID, out item))
            {
                IGoCommandParent parent;
                if (assignmentDict.TryGetValue(item.ParentTraxID, out parent))
                {
                    if (parent is GoNestedTeamItem)
                    {
                        parent = parent.Data.Parent;
                        if (parent is GoNestedTeamItem)
                            parent = parent.Data.Parent;
                    }
                    ActiveView = parent.Data.CommandView;
                    parent.Data.CommandView.Selection.Clear();
                    parent.Data.CommandView.Selection.Add(item);
                    parent.Data.CommandView.ScrollRectangleToVisible(item.Bounds);
                    ExpandToParent(parent);
                }
            }
            else if (assignmentDict.TryGetValue(traxID, out assignmentNode))
            {
                ActiveView = assignmentNode.Data.CommandView;
                assignmentNode.Data.CommandView.Selection.Clear();
                assignmentNode.Data.CommandView.Selection.Add((GoObject)assignmentNode);
                assignmentNode.Data.CommandView.ScrollRectangleToVisible(((GoObject)assignmentNode).Bounds);
                ExpandToParent(assignmentNode.Data.Parent);
            }
        }

        /// <summary>
        /// Walks upward expanding each team until it reaches an assignment node, which it expands
        /// and then stops. Takes Object so a null or other type does nothing.
        /// </summary>
        private void ExpandToParent(Object parent)
        {
            if (parent is GoNestedTeamItem)
            {
                var team = (GoNestedTeamItem)parent;
                if (!team.IsExpanded)
                {
                    team.Expand();
                }
                ExpandToParent(team.Data.Parent);
            }

            if (parent is GoAssignmentNode)
            {
                var assignment = (GoAssignmentNode)parent;
                if (!assignment.IsExpanded)
                {
                    assignment.Expand();
                }
            }
        }

        /// <summary>
        /// Finds the node above a resource or assignment, climbs through up to two team levels, and
        /// reports that node's name and page name. Returns false with empty strings when the ID is
        /// unknown or the assignment has no parent; for an item in team T inside assignment A it
        /// returns A's name and page.
        /// </summary>
        public bool FindParentInfo(int traxID, out string assignmentName, out string viewName)
        {
            IGoCommandParent parent = null;
            IGoCommandParent assignmentNode;
            GoAssignmentNodeItem item;

            if (resourceDict.TryGetValue(traxID, out item))
            {
                assignmentDict.TryGetValue(item.ParentTraxID, out parent);
            }
            else if (assignmentDict.TryGetValue(traxID, out assignmentNode))
            {
                parent = assignmentNode.Data.Parent;
            }

            if (parent == null)
            {
                assignmentName = string.Empty;
                viewName = string.Empty;
                return false;
            }

            if (parent is GoNestedTeamItem)
            {
                parent = parent.Data.Parent;
                if (parent is GoNestedTeamItem)
                    parent = parent.Data.Parent;
            }

            assignmentName = parent.Data.Name;
            viewName = parent.Data.CommandView.PageName;
            return true;
        }
        
        /// <summary>
        /// Recomputes all par counts from scratch on every call. Each resource is traced to its
        /// top-level node; if that node is named "off scene" (current culture, case ignored) the
        /// resource is skipped. Example: an item in team T under an "Off Scene" assignment walks T,
        /// then Off Scene, whose parent ID is int.MinValue, so the filter holds "Off Scene" and the
        /// item is not counted.
        /// </summary>
        public void UpdateCounts()
        {
            var counts = new ParCounts();
            foreach (var item in resourceDict.Values)
            {
                // filter out off scene
                // find the top items name
                var parentTrax = item.ParentTraxID;
                var offSceneFilter = string.Empty;
                // The loop keeps the name of the last node reached, which is the root; a resource
                // with no parent leaves the filter empty and is counted.
                while (parentTrax != int.MinValue)
                {
                    var assignNode = assignmentDict[parentTrax];
                    offSceneFilter = assignNode.Data.Name;
                    parentTrax = assignNode.Data.ParentTraxID;
                }

                if ("off scene".Equals(offSceneFilter, StringComparison.CurrentCultureIgnoreCase))
                {
                    // don't count off-scene resources
                    continue;
                }
                
                switch (item.ResourceType)
                {
                    // Cards are counted as responders along with people.
                    case CommandResourceType.Person:
                    case CommandResourceType.Card:
                        counts.Responders++;
                        break;
                    case CommandResourceType.Equipment:
                        counts.Equipment++;
                        break;
                    case CommandResourceType.Patient:
                        // Patients are counted per triage color; a triage of Unknown matches no
                        // case and the patient is not counted.
                        switch (item.Triage)
                        {
                            case CommandPatientTriage.White:
                                counts.PatientWhite++;
                                break;
                            case CommandPatientTriage.Black:
                                counts.PatientBlack++;
                                break;
                            case CommandPatientTriage.Red:
                                counts.PatientRed++;
                                break;
                            case CommandPatientTriage.Yellow:
                                counts.PatientYellow++;
                                break;
                            case CommandPatientTriage.Green:
                                counts.PatientGreen++;
                                break;
                        }
                        break;
                    default:
                        break;
                }
            }

            // Companies are visible nested teams whose root, reached through Data.Parent this
            // time, is not named "off scene"; hidden teams and plain assignments are not counted.
            foreach (var node in assignmentDict.Values)
            {
                // filter out off scene
                var curNode = node;
                var offSceneFilter = string.Empty;
                while (curNode != null)
                {
                    offSceneFilter = curNode.Data.Name;
                    curNode = curNode.Data.Parent;
                }

                // count only visible teams
                if (!"off scene".Equals(offSceneFilter, StringComparison.CurrentCultureIgnoreCase) &&
                    node is GoNestedTeamItem && node.Visible)
                {
                    counts.Companies++;
                }
            }

            OnEvent(CountsChanged, new CountsChangedEventArgs {ParCounts = counts});

        }

        #endregion

        #region IElledorManager Members

        /// <summary>
        /// Disposes every view and clears all dictionaries and the selection before switching
        /// incidents, so no node from the old incident survives. An incident ID below 1 leaves no
        /// triage strings. Otherwise triage strings are requested synchronously through
        /// RequestTriageStrings; if the handler reports an error, a message box is shown and
        /// whatever strings it returned are kept.
        /// </summary>
        public void Reset(int incidentID, string deviceUID)
        {
            activeView = null;
            foreach (GoCommandView view in views.Values)
            {
                view.Dispose();
            }
            views.Clear();
            assignmentDict.Clear();
            resourceDict.Clear();
            notes.Clear();

            this.incidentID = incidentID;
            this.deviceUID = deviceUID;
            selectedScanNode = null;
            
            if (incidentID < 1)
            {
                _triageStrings = null;
                return;
            }

            // The true flag and null third argument are passed through to the handler as given.
            var evtArgs = new RequestTriageStringsUIEventArgs(incidentID, true, null);
            RequestTriageStrings(this, evtArgs);
            _triageStrings = evtArgs.TriageStrings;

            if (evtArgs.Error != null)
            {
                MessageBox.Show("Some data required to initialize the incident could not be read. Check the log for details.",
                    "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Returns the existing view when the diagram ID is already registered, so repeated calls
        /// are harmless. The first view created, or the first requested while none is active,
        /// becomes the active view.
        /// </summary>
        public IElledorView CreateNewCommandView(int incidentDiagramID, string name)
        {
            IElledorView commandView;

            if (views.ContainsKey(incidentDiagramID))
            {
                commandView = views[incidentDiagramID];
            }
            else
            {
                commandView = new GoCommandView(this, incidentDiagramID, name);
                views.Add(incidentDiagramID, commandView);
            }

            if (ActiveView == null)
            {
                ActiveView = commandView;
            }

            return commandView;
        }

        /// <summary>
        /// Lays out and redraws the active view only; other pages are not touched. Does nothing
        /// when no view is active.
        /// </summary>
        public void Refresh()
        {
            if (activeView == null)
            {
                return;
            }
            if (AutoTreeLayout)
            {
                GoCommandView.PerformTreeLayout(activeView);
            }

            activeView.UpdateView();
        }

        /// <summary>
        /// Raises NodeChanged for every assignment, team and note so a listener can write the
        /// current positions and states; resources have no entry of their own here.
        /// </summary>
        public void Save()
        {
            foreach (var node in assignmentDict.Values)
            {
                OnNodeChanged(node);
            }

            foreach (var note in notes.Values)
            {
                OnNodeChanged(note);
            }
        }

        /// <summary>
        /// Applies only to GoAssignmentNode; team IDs and unknown IDs are ignored. An empty path
        /// clears the icon. A file that cannot be loaded is written to the trace and the previous
        /// icon stays.
        /// </summary>
        public void SetAssignmentImagePath(Int32 traxID, String path)
        {
            if (!assignmentDict.ContainsKey(traxID))
            {
                return;
            }

            var assignmentNode = assignmentDict[traxID] as GoAssignmentNode;
            if (assignmentNode == null)
            {
                return;
            }

            if (String.IsNullOrEmpty(path))
            {
                assignmentNode.MyBody.Icon = null;
            }
            else
            {
                try
                {
                    assignmentNode.MyBody.Icon = Image.FromFile(path);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(String.Format("{0}: Unable to load image from path '{1}' for node '{2}' - {3}", 
                        DateTime.Now, path, assignmentNode.Data.Name, ex));
                }
            }
        }

        /// <summary>
        /// Checks that two assignments can be linked. From and To assignments must be non-null, To must not
        /// already be a child of From, To cannot be the On Scene or Off Scene assignment and From cannot be
        /// the Off Scene assignment.
        /// </summary>
        /// <param name="from">The potential link parent.</param>
        /// <param name="to">The potential link child.</param>
        /// <returns>True if a link can be established; otherwise, false.</returns>
        public Boolean AllowCreateLink(IGoCommandParent from, IGoCommandParent to)
        {
            var fromNode = from as GoAssignmentNode;
            var toNode = to as GoAssignmentNode;
            // The as casts make any team argument fail the check, so RecreateAssignmentNode never
            // links an assignment under a team parent. IsChild rejects a link that would put From
            // below To, and the names are compared with the invariant culture.
            return fromNode != null && toNode != null &&
                   !toNode.IsChild(fromNode) &&
                   !"On Scene".Equals(toNode.Data.Name, StringComparison.InvariantCultureIgnoreCase) &&
                   !"Off Scene".Equals(toNode.Data.Name, StringComparison.InvariantCultureIgnoreCase) &&
                   !"Off Scene".Equals(fromNode.Data.Name, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Checks if a team can be dropped on a destination node. Prevents team nodes from being dropped
        /// onto team item nodes or onto any node that would cause a circular reference in Northwood's tree layout.
        /// </summary>
        /// <param name="team">The node to move.</param>
        /// <param name="dest">The destination node.</param>
        /// <returns>True if team can be dropped on dest node.</returns>
        public Boolean AllowTeamDrop(GoNestedTeamItem team, IGoCommandParent dest)
        {
            // The destination may not be a child of the team being moved. When the destination is
            // itself a team, it must not already be a child team and the moving team must have no
            // child team, which keeps nesting at two levels. Example: team T holding team U
            // dropped onto top-level team D fails because T has a child team.
            return dest.Data.Parent != team && (!(dest is GoNestedTeamItem) || (!dest.Data.IsChildTeam() && !team.HasChildTeam()));
        }

        /// <summary>
        /// Sets the role of a person inside newAssignmentTraxID's node and raises
        /// TeamPersonLeaderChanged for each role change. In a team with isLeader set, the item
        /// becomes Leader and any other leader is demoted to Firefighter; in every other case the
        /// item becomes Firefighter. The item, and each demoted person, is removed and added back
        /// so the node rebuilds them.
        /// </summary>
        public void ChangeTeamEntityLeader(GoAssignmentNodeItem item, bool isLeader, Int32 newAssignmentTraxID, Boolean createHistory)
        {
            var newParent = assignmentDict[newAssignmentTraxID];
            var removeList = new List<GoAssignmentNodeItem>();

            if (isLeader && newParent is GoNestedTeamItem)
            {
                var list = ((GoNestedTeamItem) newParent).List;
                
                foreach (var node in list)
                {
                    var nl = node as GoAssignmentNodeItem;
                    if (nl != null)
                    {
                        // The leader event and Leader role are applied only when the item is
                        // already in the team's list; AddResource adds it before calling here.
                        if (nl.TraxID == item.TraxID)
                        {
                            var tpeArgs = new TraxEntityEventArgs
                            {
                                TraxID = item.TraxID,
                                Type = CommandResourceType.Person,
                                TeamRole = CommandTeamRole.Leader,
                                PrevTeamRole = item.Role,
                                CreateHistory = createHistory
                            };
                            OnTeamPersonLeaderChanged(tpeArgs);
                            
                            // set the team role
                            item.Role = CommandTeamRole.Leader;
                        }
                        else if (nl.Role == CommandTeamRole.Leader)
                        {
                            var tpeArgs = new TraxEntityEventArgs
                            {
                                TraxID = ((GoAssignmentNodeItem)node).TraxID,
                                Type = CommandResourceType.Person,
                                TeamRole = CommandTeamRole.Firefighter,
                                PrevTeamRole = nl.Role,
                                CreateHistory = createHistory
                            };
                            OnTeamPersonLeaderChanged(tpeArgs);

                            // set the team role
                            nl.Role = CommandTeamRole.Firefighter;
                            // reset links
                            removeList.Add(nl);
                        }
                    }
                }
                // The item goes back in first, then each demoted leader, so all changed entries
                // are rebuilt in the parent.
                item.Remove();
                newParent.AddItem(item);

                foreach (var rl in removeList)
                {
                    rl.Remove();
                    newParent.AddItem(rl);
                }
            }
            else
            {
                // Used for plain assignments and for non-leaders; the event is raised even when
                // the role was already Firefighter.
                var tpeArgs = new TraxEntityEventArgs
                {
                    TraxID = item.TraxID,
                    Type = CommandResourceType.Person,
                    TeamRole = CommandTeamRole.Firefighter,
                    PrevTeamRole = item.Role,
                    CreateHistory = createHistory
                };
                OnTeamPersonLeaderChanged(tpeArgs);

                item.Role = CommandTeamRole.Firefighter;
                item.Remove();
                newParent.AddItem(item);
            }

            // Re-added items may still be hidden, so the parent's children are shown again at the
            // end.
            newParent.MakeChildrenVisible();
        }
        
        /// <summary>
        /// Creates a new parent node when a unit is deployed in dispatch but does not exist in the diagram.
        /// Places the node where the user last left it when they removed it from the diagram or allows the 
        /// application to place it.
        /// </summary>
        /// <param name="parentType"></param>
        public void AddParentType(IResourceParentInfo parentType, Boolean createLogEntry)
        {
            // need to default create the node visible
            var newParentTypeCreatedInDiagram = assignmentDict.ContainsKey(parentType.TraxID);
            // newParentTypeCreatedInDiagram is true when the TraxID is already in assignmentDict.
            // A visible existing assignment needs no work; teams, hidden assignments and unknown
            // IDs go on to RecreateAssignmentNode, which reveals and re-parents existing ones.
            if (!(parentType is ITeamInfo) && newParentTypeCreatedInDiagram && assignmentDict[parentType.TraxID].Visible)
            {
                return;
            }

            RecreateAssignmentNode(parentType, int.MinValue, int.MinValue, true);
            // Coordinates are int.MinValue, so the node is placed under its parent or in the
            // active view and obtains a new ID through NodeCreated.
            if (!newParentTypeCreatedInDiagram)
            {
                // ResourceAdded is raised only for TraxIDs that were not in the diagram before,
                // and only when the caller asked for a log entry.
                if (createLogEntry)
                    OnEvent(ResourceAdded, new AddedUIEventArgs{ Item = parentType});
            }
        }
        
        /// <summary>
        /// Recreates an assignment or team node. 
        /// These are nodes that are created from dispatch assignments or unit positions in unit command.
        /// </summary>
        public void RecreateAssignmentNode(IResourceParentInfo info, Int32 incidentDiagramId, Int32 incidentDiagramNodeId, Boolean isVisible)
        {
            // With no active view nothing is created, though counts are still published.
            if (activeView == null)
            {
                // No active view, cannot create an assignment.
                UpdateCounts();
                return;
            }

            // An existing node is revealed and then moved under info.ParentTraxID with
            // isCommandMove true, so a move can be sent back out; isVisible is not applied in this
            // branch.
            if (assignmentDict.ContainsKey(info.TraxID))
            {
                // this assignment node already exists
                MakeAssignmentVisible(info.TraxID);
                MoveAssignment(info.TraxID, info.Name, info.ParentTraxID, false, true, info.IncidentDeviceID);
                UpdateCounts();
                return;
            }

            var parentData = new GoParentData(info.TraxID,
                                              info.Name,
                                              info.IdentityCode,
                                              info.ParentTraxID,
                                              null,
                                              this);
            parentData.IncidentDiagramNodeID = incidentDiagramNodeId;

            IGoCommandParent assignment;
            if (info is ITeamInfo) // Nested Team
            {
                // Teams get the organization-based team icon, because triage Unknown selects the
                // organization switch in GetResourceImagePath.
                var nestedTeamCard = new GoNestedTeamItem(parentData)
                {
                    ImagePath = GetResourceImagePath(new ResourceImageArgs
                        {
                            OrganizationType = GetOrgTypeFromCode(info.Organization.OrgType),
                            ResourceType = CommandResourceType.Team,
                            Triage = CommandPatientTriage.Unknown
                        })
                };

                assignment = nestedTeamCard;
            }
            else
            {
                assignment = new GoAssignmentNode(parentData);
            }

            // Visibility and printability are set together, as ToggleAssignmentVisibility and
            // MakeAssignmentVisible also do.
            assignment.Visible = isVisible;
            assignment.Printable = isVisible;
            if (!assignmentDict.ContainsKey(info.TraxID))
            {
                assignmentDict[info.TraxID] = assignment;
            }

            var parent = parentData.Parent;

            var linkMade = false;
            // Placement under the parent happens only for new nodes, whose diagram node ID is
            // below 1; nodes restored with a stored ID go to their stored view, and their links
            // come from ResolveNodeRelationships.
            if (parent != null && incidentDiagramNodeId < 1)
            {
                // An assignment is linked under its parent only when AllowCreateLink agrees; under
                // a team parent, an "Off Scene" parent, or when named "On Scene", it falls through
                // to the unplaced path.
                if (assignment is GoAssignmentNode && AllowCreateLink(assignment.Data.Parent, assignment))
                {
                    // not adding to collection, AcceptNode adds automatically
                    parentData.CommandView = parent.Data.CommandView;
                    parent.Data.CommandView.Document.Add(assignment as GoAssignmentNode);
                    CreateLink((GoAssignmentNode) parent, (GoAssignmentNode) assignment);
                    MakeAssignmentVisible(parent.Data.TraxID);
                    linkMade = true;
                }
                else if (assignment is GoNestedTeamItem)
                {
                    // A team is nested only under a parent that is not itself a child team, which
                    // keeps the two-level limit. It counts as placed even when it is not nested,
                    // and takes its parent's view.
                    parentData.CommandView = parent.Data.CommandView;
                    // A team is nested only under a parent that is not itself a child team, which
                    // keeps the two-level limit. It counts as placed even when it is not nested,
                    // and takes its parent's view.
                    if (!parent.Data.IsChildTeam())
                    {
                        parent.AddTeam((GoNestedTeamItem) assignment);
                        MakeAssignmentVisible(parent.Data.TraxID);
                        parent.MakeChildrenVisible();
                    }
                    linkMade = true;
                }
            }

            if (!linkMade)
            {
                // Set the assignment's Diagram View
                if (incidentDiagramId > 0)
                {
                    assignment.Data.CommandView = views[incidentDiagramId] as GoCommandView;
                }
                else
                {
                    assignment.Data.CommandView = activeView;
                }

                // Only assignment nodes join a document directly; a team outside a parent is given
                // a view but is not added to any document here.
                if (assignment is GoAssignmentNode)
                {
                    assignment.Data.CommandView.Document.Add(assignment as GoAssignmentNode);
                }
            }

            // A node created hidden is moved at once into the view stored under key -1.
            if (assignment is GoAssignmentNode && !assignment.Visible)
            {
                MoveAssignmentToView((GoAssignmentNode)assignment, (GoCommandView)views[-1]);
            }

            // New nodes raise NodeCreated so a listener assigns a diagram node ID; restored nodes
            // already have one and raise NodeChanged instead.
            if (incidentDiagramNodeId < 1)
            {
                OnNodeCreated(assignment);
            }
            else
            {
                OnNodeChanged(assignment);
            }

            if (AutoTreeLayout)
            {
                // Lays out the node's own view, which may not be the active one.
                GoCommandView.PerformTreeLayout(assignment.Data.CommandView);
            }

            UpdateCounts();
        }

        /// <summary>
        /// Does nothing if either end is null. The link is made through the parent's view, so the
        /// parent must already be in that view's document; the link starts hidden when either end
        /// is hidden, and MakeAssignmentVisible shows it later.
        /// </summary>
        private void CreateLink(GoAssignmentNode parentNode, GoAssignmentNode node)
        {
            if (parentNode == null || node == null)
            {
                return;
            }
                        
            var link = parentNode.Data.CommandView.CreateLink(parentNode.Port, node.Port) as GoLink;
            link.CalculateStroke();

            if (!node.Visible || !parentNode.Visible)
            {
                link.Visible = false;
            }
        }

        /// <summary>
        /// Rebuilds parent links and team nesting for every node, typically after nodes were
        /// restored with stored IDs and views. Assignments are relinked only when the parent sits
        /// in the same view, so a node whose parent is on another page stays unlinked. Incoming
        /// links are removed first, so repeated calls do not stack duplicate links.
        /// </summary>
        public void ResolveNodeRelationships()
        {
            foreach (var node in assignmentDict.Values)
            {
                if (node.Data.ParentTraxID != int.MinValue)
                {
                    if (node is GoAssignmentNode)
                    {
                        var gaNode = node as GoAssignmentNode;
                        // The parent is cast to GoAssignmentNode, so this branch relies on the
                        // parent of an assignment also being an assignment.
                        var gaParentNode = assignmentDict[node.Data.ParentTraxID] as GoAssignmentNode;
                        // only link for nodes of the same view
                        if (gaNode.Data.CommandView == gaParentNode.Data.CommandView)
                        {                            
                            gaNode.RemoveIncomingLinks();
                            CreateLink(gaParentNode, gaNode);
                        }
                    }
                    else if (node is GoNestedTeamItem)
                    {
                        // Teams are added to their parent again and the parent's children shown,
                        // even if the team was already nested there.
                        var parent = assignmentDict[node.Data.ParentTraxID];
                        parent.AddTeam(node as GoNestedTeamItem);
                        parent.MakeChildrenVisible();
                    }
                }                
            }

            // refresh the layout at the end
            Refresh();
        }
        
        /// <summary>
        /// Walks upward from the proposed new parent. If it meets a node whose parent is the node
        /// being moved, that node is detached: its parent ID cleared and its incoming links or team
        /// nesting removed. Example: A over B over C, moving A under C; the walk checks C, whose
        /// parent is B, then B, whose parent is A, so B is detached and A can go under C without a
        /// loop.
        /// </summary>
        private void BreakCircularReference(IGoCommandParent node, IGoCommandParent parentNode)
        {
            while (parentNode != null)
            {
                if (parentNode.Data.Parent == node)
                {
                    // Clear the ParentTraxID here so that additional calls to
                    // MoveAssignment won't probagate the break up the chain.
                    parentNode.Data.ParentTraxID = int.MinValue;

                    // Found it: break the circular reference and return
                    if (parentNode is GoAssignmentNode)
                    {
                        (parentNode as GoAssignmentNode).RemoveIncomingLinks();
                    }
                    else if (parentNode is GoNestedTeamItem)
                    {
                        (parentNode as GoNestedTeamItem).Remove();
                    }
                    return;
                }
                parentNode = parentNode.Data.Parent;
            }
        }

        /// <summary>
        /// Throws ArgumentException for an unknown TraxID. A non-empty name renames the node; if
        /// the parent is unchanged and no name was given, nothing else happens. Otherwise the node
        /// is detached, its totals are removed from the old ancestors, and it is attached under
        /// parentTraxID, or left as a root when that is 0 or less. Move events follow, then the old
        /// parent may auto-hide. Failures inside the try are wrapped in DiagramException.
        /// </summary>
        public void MoveAssignment(Int32 traxID, String name, Int32 parentTraxID, bool isMachineRead, 
            Boolean isCommandMove, int incidentDeviceID)
        {
            if (!assignmentDict.ContainsKey(traxID))
            {
                throw new ArgumentException(string.Format("The Trax ID {0} does not exist.", traxID), "traxID");
            }

            var assignmentNode = assignmentDict[traxID];

            if (!string.IsNullOrEmpty(name))
            {
                assignmentNode.Data.Name = name;
            }

            var oldParent = assignmentNode.Data.Parent;
            var oldParentTraxID = assignmentNode.Data.ParentTraxID;

            if (oldParentTraxID == parentTraxID && string.IsNullOrEmpty(name))
            {
                return;
            }

            // Detaching comes first so the node has no old link or team slot when it is attached
            // again.
            if (assignmentNode is GoAssignmentNode)
            {
                ((GoAssignmentNode) assignmentNode).RemoveIncomingLinks();
            }
            else if (assignmentNode is GoNestedTeamItem)
            {
                (assignmentNode as GoNestedTeamItem).Remove();
            }

            // update the total child personnel and equipment counts for all ancestors
            IncrementParent(CommandResourceType.Person, assignmentNode, -1 * assignmentNode.Data.TotalChildPersonnel);
            // The subtraction runs while the node still has its old parent, so the walk in
            // IncrementParent reaches the old ancestors. Example: a node with 5 personnel under B
            // under A takes 5 off both B and A.
            IncrementParent(CommandResourceType.Equipment, assignmentNode, -1 * assignmentNode.Data.TotalChildEquipment);
            IncrementParent(CommandResourceType.Patient, assignmentNode, -1 * assignmentNode.Data.TotalChildPatients);
            
            try
            {
                // Any value of 0 or below, including int.MinValue, means the node becomes a root.
                if (parentTraxID > 0)
                {
                    var parentNode = assignmentDict[parentTraxID];
                    // try to break any possible circular references
                    BreakCircularReference(assignmentNode, parentNode);

                    if (assignmentNode is GoAssignmentNode)
                    {
                        // An assignment moving under a parent on another page switches to that
                        // page through direct Document calls rather than MoveAssignmentToView.
                        if (assignmentNode.Data.CommandView != parentNode.Data.CommandView)
                        {
                            assignmentNode.Data.CommandView.Document.Remove(assignmentNode as GoAssignmentNode);

                            // reparent the node and set the Diagram View
                            assignmentNode.Data.CommandView = parentNode.Data.CommandView;

                            // not adding to collection, AcceptNode adds automatically
                            assignmentNode.Data.CommandView.Document.Add(assignmentNode as GoAssignmentNode);
                        }
                    }

                    // Both ends are revealed before the link is made, so CreateLink sees visible
                    // nodes and the new link is shown.
                    MakeAssignmentVisible(parentTraxID);
                    MakeAssignmentVisible(traxID);

                    if (assignmentNode is GoAssignmentNode)
                    {
                        CreateLink(parentNode as GoAssignmentNode, assignmentNode as GoAssignmentNode);
                    }
                    else if (assignmentNode is GoNestedTeamItem)
                    {
                        if (!string.IsNullOrEmpty(name))
                        {
                            (assignmentNode as GoNestedTeamItem).UpdateLabel();
                        }
                        parentNode.AddTeam(assignmentNode as GoNestedTeamItem);
                        parentNode.MakeChildrenVisible();
                    }
                    
                    // Recorded only after attaching; the totals added below follow Data.Parent
                    // from this point, and the comment above them names the new ancestors.
                    assignmentNode.Data.ParentTraxID = parentTraxID;

                    // bump up the totals on the new ancestors
                    IncrementParent(CommandResourceType.Person, assignmentNode, assignmentNode.Data.TotalChildPersonnel);
                    IncrementParent(CommandResourceType.Equipment, assignmentNode, assignmentNode.Data.TotalChildEquipment);
                    IncrementParent(CommandResourceType.Patient, assignmentNode, assignmentNode.Data.TotalChildPatients);
                    
                    if (AutoTreeLayout)
                    {
                        // Lays out the parent's view, where the node now lives.
                        GoCommandView.PerformTreeLayout(parentNode.Data.CommandView);
                    }
                }
                else
                {
                    // Old view code assigned parentTraxID to traxID.
                    // Set the parentTraxID to an invalid value.
                    assignmentNode.Data.ParentTraxID = int.MinValue;
                }

                // call this at the end so that the node is not bounced aound...
                if (ResourcesMoved != null && assignmentNode is GoNestedTeamItem)
                {
                    // Teams send ResourcesMoved only for command moves, such as the call from
                    // RecreateAssignmentNode; ResourceMoved is raised either way, but only when
                    // ResourcesMoved has subscribers.
                    if (isCommandMove)
                    {
                        var arg = new ResourcesMovedUIEventArgs(incidentID, deviceUID, parentTraxID);
                        arg.AddTraxIDs(new[] { assignmentNode.Data.TraxID });
                        ResourcesMoved(this, arg);
                    }

                    var args = new ResourceMovedEventArgs
                    {
                        IncidentDeviceID = incidentDeviceID,
                        OldParentTraxID = oldParentTraxID,
                        ParentTraxID = parentTraxID,
                        TraxID = assignmentNode.Data.TraxID,
                        UserPrompted = !isMachineRead
                    };

                    OnResourceMoved(args);
                }
                else if (AssignmentMoved != null && !(assignmentNode is GoNestedTeamItem))
                {
                    var arg = new AssignmentMovedUIEventArgs(assignmentNode.Data.TraxID, parentTraxID, incidentID, !isMachineRead);
                    // AssignmentMoved goes out only for command moves that actually change the
                    // parent; DiagramAssignmentMoved is raised whenever AssignmentMoved has
                    // subscribers.
                    if (isCommandMove && parentTraxID != oldParentTraxID)
                        AssignmentMoved(this, arg);

                    var args = new ResourceMovedEventArgs
                    {
                        IncidentDeviceID = incidentDeviceID,
                        OldParentTraxID = oldParentTraxID,
                        ParentTraxID = parentTraxID,
                        TraxID = assignmentNode.Data.TraxID,
                        UserPrompted = !isMachineRead
                    };

                    OnDiagramAssignmentMoved(args);
                }

                // The old parent may now be empty, so it gets a chance to auto-hide.
                if (oldParent != null)
                {
                    oldParent.RefreshChildren();
                    ToggleAssignmentVisibility(oldParent, false);
                }

                OnNodeChanged(assignmentNode);
                Refresh();
                UpdateCounts();
            }
            catch (Exception ex)
            {
                // Any failure after the totals were subtracted is wrapped with the node's name and
                // TraxID.
                throw new DiagramException(
                    String.Format("Unable to move assignment '{0}' ({1}).", (assignmentNode != null) ? assignmentNode.Data.Name : string.Empty, traxID), ex);
            }
        }

        /// <summary>
        /// Adds a new resource or updates one already present. Both paths build the icon from type,
        /// organization, triage and trust, and set the label. An existing resource may be moved to
        /// a new parent, re-added when its triage changes, or given a new trust icon; it never
        /// counts as a log-worthy addition. A new resource needs a known parent, updates the counts
        /// up the chain and is added to its node. People then get their team role, and the layout
        /// and counts are refreshed.
        /// </summary>
        public void AddResource(IResourceInfo rinfo, Boolean createLogEntry)
        {
            GoAssignmentNodeItem resource;

            // create the logic based on what is for resources and what ins't
            var person = rinfo as PersonInfo;

            // newResource is true when the TraxID has not been seen; otherwise resource is the
            // item already in the diagram.
            var newResource = !resourceDict.TryGetValue(rinfo.TraxID, out resource);
            if (newResource)
            {
                if (person != null)
                {
                    resource = new GoAssignmentNodeItem(person.IdentityCode) { TraxID = rinfo.TraxID };
                }
                else
                {
                    resource = new GoAssignmentNodeItem { TraxID = rinfo.TraxID };
                }
            }

            // New resources start as White triage with an unknown organization; existing ones keep
            // their current triage, so an update without a triage code keeps the same icon.
            var imageArgs = new ResourceImageArgs
            {
                Triage = CommandPatientTriage.White,
                OrganizationType = CommandOrganizationType.Unknown
            };
            if (rinfo.Organization != null)
            {
                imageArgs.OrganizationType = GetOrgTypeFromCode(rinfo.Organization.OrgType);
            }
            if (!newResource)
            {
                imageArgs.Triage = resource.Triage;
            }

            // The type is checked card first, then equipment, then person. Any other type throws
            // before anything is stored, so a rejected new resource leaves no trace.
            if (rinfo is ICardInfo)
            {
                imageArgs.ResourceType = CommandResourceType.Card;
                // Cast this as ICardInfo if we need to know something about Cards later,
                // otherwize just save a few CPU cycles.
                imageArgs.CardType = ((ICardInfo)rinfo).CardType;
                resource.SourceType = ItemType.Card;
            }
            else if (rinfo is IEquipmentInfo)
            {
                imageArgs.ResourceType = CommandResourceType.Equipment;
                resource.SourceType = ItemType.Equipment;
            }
            else if (rinfo is IPersonInfo)
            {
                var pInfo = (IPersonInfo)rinfo;
                resource.SourceType = pInfo.PersonType;

                if (pInfo.PersonType == ItemType.Victim)
                {
                    imageArgs.ResourceType = CommandResourceType.Patient;
                    if (pInfo.Triage != null)
                    {
                        // The current triage is passed as the default, so an unrecognized code
                        // keeps it. Example: code "2" gives Yellow; "yellow" in lower case matches
                        // no case and stays White for a new patient.
                        imageArgs.Triage = GetTriageValue(pInfo.Triage.PriorityCode, imageArgs.Triage);
                    }
                }
                else
                {
                    imageArgs.ResourceType = CommandResourceType.Person;
                    // Trust only matters for non-patient people; it selects the medium-trust icon
                    // in GetResourceImagePath.
                    imageArgs.Trust = pInfo.Trust;
                    imageArgs.TrustChanged = pInfo.TrustChanged;
                }
            }
            else
            {
                throw new ArgumentException("Unsupported item type.");
            }

            resource.ResourceType = imageArgs.ResourceType;
            resource.Text = CreateNodeLabel(rinfo);
            var imagePath = GetResourceImagePath(imageArgs);

            IGoCommandParent assignment = null;

            if (!newResource)
            {
                // Find current assignment
                assignmentDict.TryGetValue(resource.ParentTraxID, out assignment);

                // This resource exists but does not exist in current parent.
                if (rinfo.ParentTraxID > 0 && resource.ParentTraxID != rinfo.ParentTraxID)
                {
                    MoveResource(new MovedItem(rinfo, resource.ParentTraxID));

                    if (!assignmentDict.TryGetValue(resource.ParentTraxID, out assignment))
                    {
                        throw new DiagramException(string.Format(
                            "The new parent node ({0}) for resource '{1}' could not be found.",
                            resource.ParentTraxID,
                            resource.Text));
                    }
                }

                // Unknown triage is never applied. A real change removes and re-adds the item so
                // its node shows the new image.
                if (imageArgs.Triage != CommandPatientTriage.Unknown && resource.Triage != imageArgs.Triage)
                {
                    try
                    {
                        assignment.RemoveItem(resource);
                        resource.ImagePath = imagePath;
                        resource.Triage = imageArgs.Triage;
                        assignment.AddItem(resource);
                    }
                    catch (Exception ex)
                    {
                        throw new DiagramException(
                            string.Format("There was a problem updating the triage code for '{0}'.",
                                          resource.Text),
                            ex);
                    }
                }

                // Trust is applied only when the source flags it as changed, and the icon path is
                // refreshed with it.
                if (imageArgs.TrustChanged && imageArgs.Trust != resource.Trust)
                {
                    // Since we are not removing the resource from the assignment, just setting the 
                    // trust, we don't need to call assignment.RemoveItem and ResolveNodeRelationships
                    // here.
                    resource.Trust = imageArgs.Trust;
                    resource.ImagePath = imagePath;
                }

                // this is actually a move and should not be treated like an addition...
                createLogEntry = false;
            }
            else
            {
                // A new resource whose parent is unknown throws before it is stored, so a later
                // retry is still treated as new.
                if (!assignmentDict.TryGetValue(rinfo.ParentTraxID, out assignment))
                {
                    throw new DiagramException(string.Format(
                        "The parent node with ID '{0}' could not be found for '{1}'.",
                        rinfo.ParentTraxID, resource.Text));
                }

                resource.ImagePath = imagePath;
                resource.Triage = imageArgs.Triage;
                resource.Trust = imageArgs.Trust;
                resource.ParentTraxID = rinfo.ParentTraxID;
                // Stored before being added to its node, so later lookups by TraxID find it even
                // if the add below fails.
                resourceDict[rinfo.TraxID] = resource;

                try
                {
                    // The parent and its ancestors are revealed first, so the resource is not
                    // added to a hidden node.
                    MakeAssignmentVisible(rinfo.ParentTraxID);

                    // increment the count in the parent's direct list
                    switch (resource.ResourceType)
                    {
                        case CommandResourceType.Person:
                        case CommandResourceType.Card:
                            assignment.Data.DirectChildPersonnel += 1;
                            assignment.Data.TotalChildPersonnel += 1;
                            break;
                        case CommandResourceType.Equipment:
                            assignment.Data.DirectChildEquipment += 1;
                            assignment.Data.TotalChildEquipment += 1;
                            break;
                        case CommandResourceType.Patient:
                            assignment.Data.DirectChildPatients += 1;
                            assignment.Data.TotalChildPatients += 1;
                            break;
                    }

                    // update the total child personnel and equipment counts for all ancestors
                    IncrementParent(resource.ResourceType, assignment, 1);

                    // call add to the node, passing resource, which will end up in AcceptNode
                    assignment.AddItem(resource);

                    assignment.MakeChildrenVisible();
                }
                catch (Exception ex)
                {
                    throw new DiagramException("Could not add the resource with TraxID: " + rinfo.TraxID, ex);
                }
            }

            // People and patients land in either a team or a plain assignment. In a team, IsLeader
            // chooses leader or firefighter; in a plain assignment they are always firefighter.
            // createHistory is false for these role changes.
            if (rinfo is IPersonInfo)
            {
                var pInfo = rinfo as IPersonInfo;
                var newParent = assignmentDict[rinfo.ParentTraxID];
                if (newParent is GoNestedTeamItem)
                {
                    if (pInfo.IsLeader)
                    {
                        ChangeTeamEntityLeader(resource, true, rinfo.ParentTraxID, false);
                    }
                    else
                    {
                        ChangeTeamEntityLeader(resource, false, rinfo.ParentTraxID, false);
                    }
                }
                else if (newParent is GoAssignmentNode)
                {
                    ChangeTeamEntityLeader(resource, false, rinfo.ParentTraxID, false);
                }
            }

            // Only new resources reach this with createLogEntry still true, since updates cleared
            // it above.
            if (createLogEntry)
            {
                if (ResourceAdded != null)
                    ResourceAdded(this, new AddedUIEventArgs { Item = rinfo });
            }

            Refresh();
            // update the counts
            UpdateCounts();
        }

        /// <summary>
        /// Adds val to the matching total of every ancestor, starting at the node's parent and not
        /// the node itself, whose counts callers adjust on their own. Cards count as personnel. A
        /// val of 0 or a null node does nothing. Example: val -3 for Person on C under B under A
        /// takes 3 off B and off A.
        /// </summary>
        internal void IncrementParent(CommandResourceType type, IGoCommandParent node, int val)
        {
            if (val == 0 || node == null)
            {
                return;
            }
            for (var parentNode = node.Data.Parent; parentNode != null; parentNode = parentNode.Data.Parent)
            {
                switch (type)
                {
                    case CommandResourceType.Person:
                    case CommandResourceType.Card:
                        parentNode.Data.TotalChildPersonnel += val;
                        break;
                    case CommandResourceType.Equipment:
                        parentNode.Data.TotalChildEquipment += val;
                        break;
                    case CommandResourceType.Patient:
                        parentNode.Data.TotalChildPatients += val;
                        break;
                }
            }
        }

        /// <summary>
        /// Persist changes to dispatch by sending a ResourcesMoved event through Data conduit.
        /// </summary>
        /// <param name="destinationTraxID">The resources destination assignment.</param>
        /// <param name="resourceTraxIds">The resources to move</param>
        internal void PersistMoveThroughDataConduit(int destinationTraxID, params int[] resourceTraxIds)
        {
            // Does nothing without subscribers; the incident and device IDs are the ones set by
            // the last Reset.
            if (ResourcesMoved != null)
            {
                var arg = new ResourcesMovedUIEventArgs(incidentID, deviceUID, resourceTraxIds, destinationTraxID);
                ResourcesMoved(this, arg);
            }
        }
        
        /// <summary>
        /// Throws DiagramException before any change if the resource, its current parent or the
        /// target parent is unknown. When the parents differ, the item is moved, both parents'
        /// direct and total counts are adjusted, and the same adjustment is made up both ancestor
        /// chains. Both parents then get a visibility check, and ResourceMoved is raised even when
        /// the parent did not change.
        /// </summary>
        public void MoveResource(IMovedItem item)
        {
            if (!resourceDict.ContainsKey(item.ID))
            {
                throw new DiagramException(string.Format("The diagram does not recognize TraxID '{0}'.", item.ID));
            }
            if (!assignmentDict.ContainsKey(item.ToParentTraxId))
            {
                throw new DiagramException(string.Format("Could not find assignment node for new parent '{0}'.", item.ToParentTraxId));
            }

            var resource = resourceDict[item.ID];
            if (!assignmentDict.ContainsKey(resource.ParentTraxID))
            {
                throw new DiagramException(string.Format("Could not find assignment node for current parent '{0}'.", resource.ParentTraxID));
            }
            var oldParent = assignmentDict[resource.ParentTraxID];
            var newParent = assignmentDict[item.ToParentTraxId];

            try
            {
                if (oldParent != newParent)
                {
                    // The item leaves the old node and the old node refreshes before the item's
                    // parent ID changes.
                    resource.Remove();
                    oldParent.RefreshChildren();

                    // add resource to new assignment
                    resource.ParentTraxID = item.ToParentTraxId;
                    newParent.AddItem(resource);
                    newParent.MakeChildrenVisible();

                    // update child personnel and equipment counts
                    switch (resource.ResourceType)
                    {
                        case CommandResourceType.Person:
                        case CommandResourceType.Card:
                            oldParent.Data.TotalChildPersonnel -= 1;
                            oldParent.Data.DirectChildPersonnel -= 1;
                            newParent.Data.TotalChildPersonnel += 1;
                            newParent.Data.DirectChildPersonnel += 1;
                            break;
                        case CommandResourceType.Equipment:
                            oldParent.Data.TotalChildEquipment -= 1;
                            oldParent.Data.DirectChildEquipment -= 1;
                            newParent.Data.TotalChildEquipment += 1;
                            newParent.Data.DirectChildEquipment += 1;
                            break;
                        case CommandResourceType.Patient:
                            oldParent.Data.TotalChildPatients -= 1;
                            oldParent.Data.DirectChildPatients -= 1;
                            newParent.Data.TotalChildPatients += 1;
                            newParent.Data.DirectChildPatients += 1;
                            break;
                    }

                    // update the total child personnel and equipment counts for all ancestors
                    IncrementParent(resource.ResourceType, oldParent, -1);
                    IncrementParent(resource.ResourceType, newParent, 1);
                }

                // The old parent may now be empty and hide; the new parent is revealed if it was
                // hidden.
                ToggleAssignmentVisibility(oldParent, false);
                ToggleAssignmentVisibility(newParent, false);

                var args = new ResourceMovedEventArgs
                {
                    TraxID = item.ID,
                    ParentTraxID = item.ToParentTraxId,
                    OldParentTraxID = oldParent.Data.TraxID,
                    UserPrompted = !item.IsMachineRead,
                    IncidentDeviceID = item.IncidentDeviceId,
                };

                OnResourceMoved(args);

                // Refresh the layout
                Refresh();

                UpdateCounts();
            }
            catch (Exception ex)
            {
                // The message uses the old parent's TraxID, which was known before the try began.
                var msg = string.Format(
                    "An error occurred while moving '{0}' from '{1}' to '{2}'.",
                    item.ID, oldParent.Data.TraxID, item.ToParentTraxId);
                throw new DiagramException(msg, ex);
            }
        }

        /// <summary>
        /// userPrompted is stored inverted as IsMachineRead; the overload then goes through the
        /// same validation and events.
        /// </summary>
        public void MoveResource(int traxID, int parentIncidentAssignment, Boolean userPrompted)
        {
            // machine read needs to be negated
            MoveResource(new MovedItem
            {
                ID = traxID,
                IsMachineRead = !userPrompted,
                ToParentTraxId = parentIncidentAssignment
            });
        }

        public void AddNote(string text, Int32 parentTraxID)
        {
            // With int.MinValue as the stored ID and userEdited false, RecreateNote obtains a new
            // ID through NodeCreated.
            RecreateNote(text, parentTraxID, int.MinValue, false);
        }

        /// <summary>
        /// Reuses the note under a known diagram node ID and only updates its text; otherwise
        /// builds a new note. With a valid parent the note is anchored to that assignment and
        /// placed in its view; otherwise it floats in the active view. New notes get their ID from
        /// NodeCreated, restored ones keep the given ID. userEdited also raises NodeChanged, and
        /// the active view is laid out.
        /// </summary>
        public void RecreateNote(string text, Int32 parentTraxID, Int32 incidentDiagramNodeID, Boolean userEdited)
        {
            GoCommandNote noteNode = null;
            if (notes.ContainsKey(incidentDiagramNodeID))
            {
                noteNode = notes[incidentDiagramNodeID];
                // just set the text of the node since the rest of the data
                // is not going to change (provided the DB wasn't messed with)
                noteNode.Text = text;
            }
            else
            {
                noteNode = new GoCommandNote(text);
            }

            // A parent ID below 0 or unknown leaves the note floating in the active view.
            if (parentTraxID >= 0 && assignmentDict.ContainsKey(parentTraxID))
            {
                var anchor = assignmentDict[parentTraxID] as GoAssignmentNode;
                if (anchor == null)
                {
                    // A team parent fails the cast, and the method returns before the note joins
                    // any document or the notes dictionary.
                    return;
                }
                noteNode.Anchor = anchor;
                anchor.Data.CommandView.Document.Add(noteNode);
                noteNode.ParentTraxID = parentTraxID;
                noteNode.ParentIncidentDiagramNodeID = anchor.Data.IncidentDiagramNodeID;
                noteNode.ParentAssignmentName = anchor.Data.Name;
                noteNode.ParentIsTeam = false;
                noteNode.CommandView = anchor.Data.CommandView;
            }
            else
            {
                noteNode.CommandView = activeView;
                activeView.Document.Add(noteNode);
            }

            if (incidentDiagramNodeID == Int32.MinValue)
            {
                OnNodeCreated(noteNode);
            }
            else
            {
                noteNode.IncidentDiagramNodeID = incidentDiagramNodeID;
            }

            // A note is added under its ID once; recreating a known note only changes its text and
            // placement.
            if (!notes.ContainsKey(noteNode.IncidentDiagramNodeID))
            {
                notes.Add(noteNode.IncidentDiagramNodeID, noteNode);
            }

            if (userEdited)
            {
                OnNodeChanged(noteNode);
            }

            if (AutoTreeLayout)
            {
                GoCommandView.PerformTreeLayout(activeView);
            }
        }
        
        /// <summary>
        /// Only acts when the node is not already in newView. Incoming links are dropped because
        /// the parent stays where it is; the node and its linked subtree move, the new view is laid
        /// out, and ResolveNodeRelationships relinks any node whose parent now shares its view.
        /// </summary>
        public void MoveNodeToView(GoAssignmentNode node, IElledorView newView)
        {
            if (node.Data.CommandView != newView)
            {
                node.RemoveIncomingLinks();
                MoveAssignmentToView(node, newView as GoCommandView);

                if (AutoTreeLayout)
                {
                    GoCommandView.PerformTreeLayout(newView as GoCommandView);
                }

                // possibly change the tree layout to regular layout
                ResolveNodeRelationships();
            }
        }

        public void MoveActiveSelectionToView(IElledorView newView, DragEventArgs e)
        {
            // The dragged data is read as a GoSelection, and CopyArray takes a snapshot so moving
            // nodes does not disturb the loop.
            var sel = (GoSelection) e.Data.GetData(typeof (GoSelection));
            foreach (var node in sel.CopyArray())
            {
                // Only assignment nodes are moved; dragged teams, items and notes are skipped.
                // ResolveNodeRelationships runs after each node that actually changed view.
                if (node is GoAssignmentNode)
                {
                    var gaNode = (GoAssignmentNode)node;
                    if (gaNode.Data.CommandView != newView)
                    {
                        gaNode.RemoveIncomingLinks();
                        MoveAssignmentToView(gaNode, newView as GoCommandView);

                        if (AutoTreeLayout)
                        {
                            GoCommandView.PerformTreeLayout(newView as GoCommandView);
                        }

                        // possibly change the tree layout to regular layout
                        ResolveNodeRelationships();
                    }
                }
            }

        }

        /// <summary>
        /// Returns false for an unknown TraxID rather than throwing.
        /// </summary>
        public bool IsParentChildTeam(Int32 traxID)
        {
            IGoCommandParent parent;
            return (assignmentDict.TryGetValue(traxID, out parent) ? parent.Data.IsChildTeam() : false);
        }

        #endregion

        #region IUIDestination Members

        void IUIDestination.AddDeviceIncidents(object sender, ListedEventArgs<IIncidentInfo> e)
        {

        }

        void IUIDestination.LogEntriesAdded(object sender, ListedEventArgs<IIncidentLogEntry> e)
        {

        }
        /// <summary>
        /// Handles the case where DC does not have all the data it needs and needs to retrieve data from
        /// a remote Server. Once this data has been received, this event will be raised.
        /// </summary>
        void IUIDestination.SyncInProgressBegin(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Handles the case where a sync operation is complete. The UI can update any non-current data.
        /// </summary>
        void IUIDestination.SyncInProgressEnd(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// Conduit lists may arrive on another thread; Invoke re-enters this method on the active
        /// view's thread and waits for it. With no active view it runs on the caller's thread. Each
        /// parent is added with a log entry.
        /// </summary>
        public void AddParentTypes(object sender, ListedEventArgs<IResourceParentInfo> e)
        {
            if (activeView != null && activeView.InvokeRequired)
            {
                activeView.Invoke(new EventHandler<ListedEventArgs<IResourceParentInfo>>(AddParentTypes), sender, e);
                return;
            }

            foreach (var parent in e.Items)
            {
                AddParentType(parent, true);
            }
        }

        void IUIDestination.UpdateParentTypes(object sender, ListedEventArgs<IResourceParentInfo> e)
        {

        }

        /// <summary>
        /// Same marshaling as AddParentTypes; AddResource treats known TraxIDs as updates, which is
        /// why UpdateEquipment can route here.
        /// </summary>
        public void AddEquipment(object sender, ListedEventArgs<IEquipmentInfo> e)
        {
            if (activeView != null && activeView.InvokeRequired)
            {
                activeView.Invoke(new EventHandler<ListedEventArgs<IEquipmentInfo>>(AddEquipment), sender, e);
                return;
            }

            foreach (var resource in e.Items)
            {
                AddResource(resource, true);
            }
        }

        /// <summary>
        /// Updates reuse the add path, which detects existing TraxIDs.
        /// </summary>
        void IUIDestination.UpdateEquipment(object sender, ListedEventArgs<IEquipmentInfo> e)
        {
            AddEquipment(sender, e);
        }

        /// <summary>
        /// Only cards and persons are accepted; any other type is written to the trace and skipped,
        /// so one bad entry does not stop the rest of the list.
        /// </summary>
        public void AddPeople(object sender, ListedEventArgs<IResourceInfo> e)
        {
            if (activeView != null && activeView.InvokeRequired)
            {
                activeView.Invoke(new EventHandler<ListedEventArgs<IResourceInfo>>(AddPeople), sender, e);
                return;
            }
            
            foreach (var personInfo in e.Items)
            {
                if (personInfo is ICardInfo || personInfo is IPersonInfo)
                {
                    AddResource(personInfo, true);
                }
                else
                {
                    Trace.WriteLine(String.Format("{0}: Unsupported person type '{1}' received from DataConduit.", DateTime.Now, personInfo.GetType().FullName));
                }
            }
        }

        /// <summary>
        /// Updates reuse the add path, which detects existing TraxIDs.
        /// </summary>
        void IUIDestination.UpdatePeople(object sender, ListedEventArgs<IResourceInfo> e)
        {
            AddPeople(sender, e);
        }

        /// <summary>
        /// Each ID is tried as a resource first, then as an assignment; IDs in neither dictionary
        /// are skipped without error.
        /// </summary>
        public void MoveResources(object sender, ListedEventArgs<IMovedItem> e)
        {
            if (activeView != null && activeView.InvokeRequired)
            {
                activeView.Invoke(new EventHandler<ListedEventArgs<IMovedItem>>(MoveResources), sender, e);
                return;
            }

            foreach (var item in e.Items)
            {
                if (resourceDict.ContainsKey(item.ID))
                {
                    // MoveResource throws when the target parent is unknown, which stops the rest
                    // of the list.
                    MoveResource(item);
                }
                else if (assignmentDict.ContainsKey(item.ID))
                {
                    // Move an assignment
                    MoveAssignment(item.ID, null, item.ToParentTraxId, item.IsMachineRead, false, item.IncidentDeviceId);
                }
            }
        }
        
        string IUIDestination.DestinationName
        {
            get { return "GoCommandViewManager"; }
        }

        #endregion

        #region IUISource Members

        /// <summary>
        /// The explicit interface events keep no handlers: add and remove discard them, so these
        /// events are never raised.
        /// </summary>
        event EventHandler<AddedUIEventArgs> IUISource.ItemAdded
        {
            add { ; }
            remove { ; }
        }

        /// <summary>
        /// AssignmentMoved and ResourcesMoved carry diagram moves back out, from MoveAssignment and
        /// PersistMoveThroughDataConduit; RequestTriageStrings is raised by Reset.
        /// </summary>
        public event EventHandler<AssignmentMovedUIEventArgs> AssignmentMoved;
        public event EventHandler<ResourcesMovedUIEventArgs> ResourcesMoved;
        public event EventHandler<RequestTriageStringsUIEventArgs> RequestTriageStrings;

        event EventHandler<ListedEventArgs<IIncidentInfo>> IUISource.DeviceIncidentsAttached
        {
            add { ; }
            remove { ; }
        }

        event EventHandler<RequestInfoUIEventArgs> IUISource.RequestInfo
        {
            add { ; }
            remove { ; }
        }

        string IUISource.SourceName
        {
            get { return "GoCommandViewManager"; }
        }
        #endregion

        #region Static Helper Methods

        /// <summary>
        /// Convenience overload; with no CardType set, a Card type would reach the card branch with
        /// a null value.
        /// </summary>
        public static string GetResourceImagePath(CommandResourceType type, CommandPatientTriage triage, CommandOrganizationType org)
        {
            return GetResourceImagePath(new ResourceImageArgs {OrganizationType = org, ResourceType = type, Triage = triage});
        }

        /// <summary>
        /// Chooses a relative asset name from resource type, then from trust, organization or
        /// triage, and joins it to the application's startup directory. Combinations with no case,
        /// such as a patient with Unknown triage or a resource type not listed, return an empty
        /// string rather than a path.
        /// </summary>
        public static string GetResourceImagePath(ResourceImageArgs args)
        {
            var imagePath = String.Empty;
            switch (args.ResourceType)
            {
                case CommandResourceType.Card:
                    // The "elledor.id.dl" card type uses the generic responder image, and every
                    // other card type uses the card image. A null CardType throws here.
                    if (args.CardType.Equals("elledor.id.dl"))
                    {
                        imagePath = @"Assets\responder_other.png";
                    }
                    else
                    {
                        imagePath = @"Assets\card.png";
                    }
                    break;
                case CommandResourceType.Person:
                    // Medium trust overrides organization, so every medium-trust person shares one
                    // icon whatever their organization.
                    if (args.Trust == TrustLevel.Medium)
                    {
                        imagePath = @"Assets\responder_trust_medium.png";
                    }
                    else
                    {
                        switch (args.OrganizationType)
                        {
                            case CommandOrganizationType.EmergencyManagementAgency:
                                imagePath = @"Assets\responder_ema.png";
                                break;
                            case CommandOrganizationType.EmergencyMedicalServices:
                                imagePath = @"Assets\responder_med.png";
                                break;
                            case CommandOrganizationType.FireService:
                                imagePath = @"Assets\responder_fire.png";
                                break;
                            case CommandOrganizationType.GovernmentAdministrative:
                                imagePath = @"Assets\responder_admin.png";
                                break;
                            case CommandOrganizationType.Hazmat:
                                imagePath = @"Assets\responder_hazmat.png";
                                break;
                            case CommandOrganizationType.HealthCare:
                                imagePath = @"Assets\responder_med.png";
                                break;
                            case CommandOrganizationType.LawEnforcement:
                                imagePath = @"Assets\responder_police.png";
                                break;
                            case CommandOrganizationType.Other:
                                imagePath = @"Assets\responder_other.png";
                                break;
                            case CommandOrganizationType.PublicHealth:
                                imagePath = @"Assets\responder_med.png";
                                break;
                            case CommandOrganizationType.PublicSafetyCommunications:
                                imagePath = @"Assets\responder_com.png";
                                break;
                            case CommandOrganizationType.PublicWorks:
                                imagePath = @"Assets\responder_public.png";
                                break;
                            case CommandOrganizationType.SearchAndRescue:
                                imagePath = @"Assets\responder_search.png";
                                break;
                            case CommandOrganizationType.Volunteer:
                                imagePath = @"Assets\responder_vol.png";
                                break;
                            case CommandOrganizationType.Education:
                                imagePath = @"Assets\responder_education.png";
                                break;
                            case CommandOrganizationType.Unknown:
                                imagePath = @"Assets\responder_other.png";
                                break;
                            default:
                                imagePath = @"Assets\responder_other.png";
                                break;
                        }
                    }
                    break;
                // Equipment uses one icon regardless of organization or triage.
                case CommandResourceType.Equipment:
                    imagePath = @"Assets\equipment.png";
                    break;
                case CommandResourceType.Patient:
                    // Patients are chosen by triage alone; Unknown has no case and leaves the path
                    // empty.
                    switch (args.Triage)
                    {
                        case CommandPatientTriage.White:
                            imagePath = @"Assets\patient_evacuee.png";
                            break;
                        case CommandPatientTriage.Green:
                            imagePath = @"Assets\patient_minor.png";
                            break;
                        case CommandPatientTriage.Yellow:
                            imagePath = @"Assets\patient_delayed.png";
                            break;
                        case CommandPatientTriage.Red:
                            imagePath = @"Assets\patient_immediate.png";
                            break;
                        case CommandPatientTriage.Black:
                            imagePath = @"Assets\patient_black.png";
                            break;
                    }
                    break;
                case CommandResourceType.Team:
                    // Teams use triage Unknown to mean "pick by organization"; any triage color
                    // gives the team triage icon instead.
                    switch (args.Triage)
                    {
                        case CommandPatientTriage.Unknown:
                            switch (args.OrganizationType)
                            {
                                case CommandOrganizationType.EmergencyManagementAgency:
                                    imagePath = @"Assets\team_ema.png";
                                    break;
                                case CommandOrganizationType.EmergencyMedicalServices:
                                    imagePath = @"Assets\team_med.png";
                                    break;
                                case CommandOrganizationType.FireService:
                                    imagePath = @"Assets\team_fire.png";
                                    break;
                                case CommandOrganizationType.GovernmentAdministrative:
                                    imagePath = @"Assets\team_admin.png";
                                    break;
                                case CommandOrganizationType.Hazmat:
                                    imagePath = @"Assets\team_hazmat.png";
                                    break;
                                case CommandOrganizationType.HealthCare:
                                    imagePath = @"Assets\team_med.png";
                                    break;
                                case CommandOrganizationType.LawEnforcement:
                                    imagePath = @"Assets\team_police.png";
                                    break;
                                case CommandOrganizationType.Other:
                                    imagePath = @"Assets\team_other.png";
                                    break;
                                case CommandOrganizationType.PublicHealth:
                                    imagePath = @"Assets\team_med.png";
                                    break;
                                case CommandOrganizationType.PublicSafetyCommunications:
                                    imagePath = @"Assets\team_com.png";
                                    break;
                                case CommandOrganizationType.PublicWorks:
                                    imagePath = @"Assets\team_public.png";
                                    break;
                                case CommandOrganizationType.SearchAndRescue:
                                    imagePath = @"Assets\team_search.png";
                                    break;
                                case CommandOrganizationType.Volunteer:
                                    imagePath = @"Assets\team_volunteer.png";
                                    break;
                                case CommandOrganizationType.Education:
                                    imagePath = @"Assets\team_education.png";
                                    break;
                                default:
                                    imagePath = @"Assets\team_other.png";
                                    break;
                            }
                            break;
                        case CommandPatientTriage.White:
                            imagePath = @"Assets\team_evacuee.png";
                            break;
                        case CommandPatientTriage.Green:
                            imagePath = @"Assets\team_minor.png";
                            break;
                        case CommandPatientTriage.Yellow:
                            imagePath = @"Assets\team_delayed.png";
                            break;
                        case CommandPatientTriage.Red:
                            imagePath = @"Assets\team_immediate.png";
                            break;
                        case CommandPatientTriage.Black:
                            imagePath = @"Assets\team_black.png";
                            break;
                    }
                    break;
            }

            // The relative asset name is combined with Application.StartupPath, so the images are
            // expected beside the executable; an empty name returns empty instead of the bare
            // directory.
            return !String.IsNullOrEmpty(imagePath) ? System.IO.Path.Combine(Application.StartupPath, imagePath) : String.Empty;
        }
        
        /// <summary>
        /// Builds display text by info type, checked in this order: parent info gives its Name, a
        /// card its holder name, equipment "Description [IdentityCode]", a responder "LastName,
        /// FirstName", and any other person their identity code. An unknown type gives an empty
        /// string.
        /// </summary>
        public static string CreateNodeLabel(IItemInfo item)
        {
            if (item is IResourceParentInfo)
            {
                return ((IResourceParentInfo)item).Name;
            }
            else if (item is ICardInfo)
            {
                return ((ICardInfo)item).CardholderName;
            }
            else if (item is IEquipmentInfo)
            {
                var equipment = ((IEquipmentInfo)item);
                // The capacity adds 3 for the space and two brackets on top of the code and
                // description lengths.
                var labelHelper =
                    new StringBuilder(item.IdentityCode.Length + 3 +
                                      (!string.IsNullOrEmpty(equipment.Description)
                                           ? equipment.Description.Length
                                           : 0));
                if (!string.IsNullOrEmpty(equipment.Description))
                {
                    labelHelper.Append(equipment.Description.Trim());
                    // The equality check uses the untrimmed description. Example: Description
                    // "Engine" and IdentityCode "E1" give "Engine [E1]"; an empty description
                    // gives "[E1]"; a description equal to the code gives just the description.
                    if (!string.Equals(equipment.Description, equipment.IdentityCode))
                    {
                        labelHelper.Append(' ');
                    }
                }
                if (!string.Equals(equipment.Description, equipment.IdentityCode))
                {
                    labelHelper.Append('[');
                    labelHelper.Append(equipment.IdentityCode);
                    labelHelper.Append(']');
                }
                return labelHelper.ToString();
            }
            else if (item is IPersonInfo)
            {
                var pInfo = (IPersonInfo)item;
                if (pInfo.PersonType == ItemType.Responder)
                {
                    var strBuilder = new StringBuilder();
                    // Only the first name is optional; the last name is always trimmed and
                    // appended.
                    strBuilder.Append(pInfo.LastName.Trim());
                    if (!string.IsNullOrEmpty(pInfo.FirstName))
                    {
                        strBuilder.Append(", ");
                        strBuilder.Append(pInfo.FirstName.Trim());
                    }
                    return strBuilder.ToString();
                }
                else
                {
                    return pInfo.IdentityCode;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Null or empty codes map to Unknown. Example: code "fire" upper-cases to 'F', byte 70; if
        /// 70 is a defined value of the enum, that member is returned, otherwise Unknown.
        /// </summary>
        public static CommandOrganizationType GetOrgTypeFromCode(string code)
        {
            if (String.IsNullOrEmpty(code))
            {
                return CommandOrganizationType.Unknown;
            }

            // Cast the first char in the code to a byte, which should match the first char in the corresponding
            // enum name, then check if the enum contains the validated value. If it does, we have a resolved
            // enum type.
            var orgTypeByte = (byte)Char.ToUpper(code[0]);
            return Enum.IsDefined(typeof (CommandOrganizationType), orgTypeByte)
                       ? (CommandOrganizationType) orgTypeByte
                       : CommandOrganizationType.Unknown;
        }

        /// <summary>
        /// Reads the priority to determine the patient triage.
        /// </summary>
        /// <param name="code">Either the PriorityCode or the PriorityName.</param>
        /// <param name="defaultValue">A user defined for false pathways.</param>
        /// <returns></returns>
        public static CommandPatientTriage GetTriageValue(string code, CommandPatientTriage defaultValue)
        {
            // Matching is exact and case-sensitive: digits "0" to "4" and the listed names and
            // colors. Example: "Delayed" and "2" both give Yellow, while "delayed" falls to the
            // default. A null code also falls to the default.
            switch (code)
            {
                case "4":
                case "Uninjured":
                case "White":
                    return CommandPatientTriage.White;
                case "3":
                case "Minor":
                case "Green":
                    return CommandPatientTriage.Green;
                case "2":
                case "Delayed":
                case "Yellow":
                    return CommandPatientTriage.Yellow;
                case "1":
                case "Immediate":
                case "Red":
                    return CommandPatientTriage.Red;
                case "0":
                case "Deceased":
                case "Black":
                    return CommandPatientTriage.Black;
                default:
                    return defaultValue;
            }
        }

        public static CommandPatientTriage GetTriageValue(string code)
        {
            // Unknown as the default lets callers tell "no usable code" apart from a real color;
            // AddResource never applies Unknown to an existing resource.
            return GetTriageValue(code, CommandPatientTriage.Unknown);
        }

        #endregion
    }
}
