/*
 * Shows a diagram of assignment nodes, teams, resource items and notes, laid out as a tree, and
 * passes every user action to a GoCommandViewManager. The constructor builds the context menus
 * once, and the manager's MapLicensed and GraceCommunication flags decide which items they hold.
 * On a right-click, the menu is picked by the type of Selection.Primary and some of its items are
 * enabled or disabled by name. Drag-over highlights the parent node under the cursor, using the
 * hoverNode and oldHoverNode fields that the drop handlers also read. Drops inside the view
 * re-parent items, assignments, teams and notes. External drops either move nodes in from another
 * view or turn palette drops into PaletteItemAdded events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Northwoods.Go;
using Northwoods.Go.Layout;
using System.Drawing;
using System.Data;
using Elledor.App.Command.Conduit;
using Elledor.UIControls.Diagram.Events;

namespace Elledor.UIControls.Diagram.WinGo
{
    #region GoCommandView Class

    /// <summary>
    /// This draws a hierarchal tree of Assignment nodes and their children...
    /// </summary>
    public class GoCommandView : GoView, IElledorView
    {
        #region GoCommandView Fields...

        /// <summary>
        /// Owner of the diagram's data and persistence; every menu handler and drop handler
        /// delegates to it, and the constructor reads its flags while building menus.
        /// </summary>
        private GoCommandViewManager manager;
        /// <summary>
        /// Set by DoZoomBox and cleared by the next mouse-up, so ZoomComplete is raised once when
        /// the rubber-band zoom gesture ends.
        /// </summary>
        private bool zooming;

        /// <summary>
        /// Stays -1 only until the constructor assigns the value passed by the manager.
        /// </summary>
        private int incidentDiagramID = -1;
        private string pageName = "";

        /// <summary>
        /// Built once by InitializeContextMenu; OnObjectContextClicked shows one of them per
        /// right-click, depending on what is selected.
        /// </summary>
        private ContextMenuStrip assignmentContextMenu;
        private ContextMenuStrip assignmentItemContextMenu;
        private ContextMenuStrip teamItemContextMenu;
        private ContextMenuStrip teamContextMenu;
        private ContextMenuStrip noteContextMenu;


        #endregion

        /// <summary>
        /// The manager is stored before InitializeContextMenu runs, because building the menus
        /// reads manager.MapLicensed and manager.GraceCommunication.
        /// </summary>
        internal GoCommandView(GoCommandViewManager manager, int incidentDiagramID, string name)
        {
            this.manager = manager;
            this.incidentDiagramID = incidentDiagramID;
            this.pageName = name;
            Dock = DockStyle.Fill;
            // Copying, deleting and direct linking are turned off, so users change the tree only
            // through the menus and the drop handlers below; links the view creates use
            // GoCommandLink.
            NewGoLink = new GoCommandLink();
            AllowCopy = false;
            AllowDelete = false;
            AllowLink = false;
            ShowHorizontalScrollBar = GoViewScrollBarVisibility.IfNeeded;
            ShowVerticalScrollBar = GoViewScrollBarVisibility.IfNeeded;
            // DestinationTree keeps the document's links shaped as a tree, so a node cannot be
            // linked under a second parent or into a loop.
            Document.ValidCycle = GoDocumentValidCycle.DestinationTree;
            InitializeContextMenu();
        }

        /// <summary>
        /// Items given a Name here are later looked up by that name in OnObjectContextClicked, so
        /// renaming "removeAssignment", "entityPrint", "Leader", "leaderSet" or "leaderUnSet" makes
        /// that lookup return null.
        /// </summary>
        private void InitializeContextMenu()
        {
            #region Assignment Node Context Menu
            assignmentContextMenu = new ContextMenuStrip
            {
                Items = 
                {
                    new ToolStripMenuItem("Set as Active Assignment", null, this.nodeSetActive_Click),
                    new ToolStripMenuItem("Details", null, this.nodeDetails_Click),
                    new ToolStripSeparator(),
                    new ToolStripMenuItem("Print", null, this.nodePrint_Click),
                    new ToolStripMenuItem("Detach", null, this.nodeDetach_Click),
                    new ToolStripMenuItem("Remove", null, this.removeAssignmentMenuItem_Click){Name = "removeAssignment"},
                }
            };
            #endregion

            #region Assignment Item Context Menu
            assignmentItemContextMenu = new ContextMenuStrip();

            ToolStripMenuItem assignmentItemContextMenuItemPrint = new ToolStripMenuItem("Print", null, this.entityPrint_Click) { Name = "entityPrint" };
            ToolStripMenuItem assignmentItemContextMenuItemGrace = new ToolStripMenuItem("Grace", null, this.entityGraceReport_Click) { Name = "entityGraceReport" };

            // The item menu has four layouts from the two manager flags: Map plus Grace, Map only,
            // Grace only, or Print alone.
            if (manager.MapLicensed)
            {
                ToolStripSeparator seperator1 = new ToolStripSeparator();
                // Item map actions use the entity* handlers, which build their event args from the
                // selected GoAssignmentNodeItem.
                ToolStripMenuItem mapMenuItem = new ToolStripMenuItem("Map", null,
                new ToolStripMenuItem[]
				    {
                        new ToolStripMenuItem("Goto Location on Map...", null, entityLocate_Click),
                        new ToolStripMenuItem("Enter Location...", null, entityChangeLocation_Click),
                        new ToolStripMenuItem("Choose Location on Map...", null, this.entitySelectLocationFromMap_Click),
					});

                if (manager.GraceCommunication)
                {
                    assignmentItemContextMenu.Items.AddRange(
                                new ToolStripItem[]	{
 					                mapMenuItem,
                                    seperator1,
                                    assignmentItemContextMenuItemPrint,
                                    seperator1,
                                    assignmentItemContextMenuItemGrace
				                    });
                }
                else
                {
                    assignmentItemContextMenu.Items.AddRange(
                                new ToolStripItem[]	{
 					                mapMenuItem,
                                    seperator1,
                                    assignmentItemContextMenuItemPrint
				                    });
                }
            }
            else
            {
                ToolStripSeparator seperator1 = new ToolStripSeparator();
                if (manager.GraceCommunication)
                {
                    assignmentItemContextMenu.Items.AddRange(
                                new ToolStripItem[]	{
                                    assignmentItemContextMenuItemPrint,
                                    seperator1,
                                    assignmentItemContextMenuItemGrace
				                    });
                }
                else
                {
                    assignmentItemContextMenu.Items.Add(assignmentItemContextMenuItemPrint);
                }
            }
            #endregion

            #region Team Node Context Menu
            // Team nodes get no Remove or Detach; with a map licence they also get a Map submenu
            // whose handlers send the team's TraxID with type Team.
            teamContextMenu = new ContextMenuStrip();
            ToolStripMenuItem teamContextMenuItemSetActive = new ToolStripMenuItem("Set as Active Assignment", null, this.nodeSetActive_Click);
            ToolStripMenuItem teamContextMenuItemPrint = new ToolStripMenuItem("Print", null, this.entityPrint_Click) { Name = "entityPrint" };
            ToolStripMenuItem teamContextMenuItemDetails = new ToolStripMenuItem("Details", null, this.nodeDetails_Click);

            if (manager.MapLicensed)
            {
                ToolStripMenuItem mapMenuItem = new ToolStripMenuItem("Map", null,
                new ToolStripMenuItem[]
				    {
                        new ToolStripMenuItem("Goto Location on Map...", null, this.teamLocate_Click),
                        new ToolStripMenuItem("Enter Location...", null, this.teamChangeLocation_Click),
                        new ToolStripMenuItem("Choose Location on Map...", null, this.teamSelectLocationFromMap_Click),
					});

                teamContextMenu.Items.AddRange(
                            new ToolStripMenuItem[]	{
                                        teamContextMenuItemSetActive,
                                        teamContextMenuItemDetails,
                                        teamContextMenuItemPrint,
                                        mapMenuItem
				                        });
            }
            else
            {
                teamContextMenu.Items.AddRange(
                                    new ToolStripMenuItem[]	{
                                        teamContextMenuItemSetActive,
                                        teamContextMenuItemDetails,
                                        teamContextMenuItemPrint,
				                        });
            }
            #endregion

            #region Team Item Context Menu
            teamItemContextMenu = new ContextMenuStrip();
            ToolStripSeparator separator = new ToolStripSeparator();
            ToolStripMenuItem teamItemContextMenuItemPrint = new ToolStripMenuItem("Print", null, this.entityPrint_Click);
            // The name "Leader" is passed as the fourth constructor argument so that
            // Items["Leader"] can find this submenu when the menu is opened.
            ToolStripMenuItem teamItemContextMenuItemLeader = new ToolStripMenuItem("Leader", null, null, "Leader")
            {
                DropDownItems =
                {
                    new ToolStripMenuItem("Set", null, this.teamSetLeader_Click) { Name = "leaderSet" },
                    new ToolStripMenuItem("Unset", null, this.teamUnsetLeader_Click) { Name = "leaderUnSet" }
                }
            };
            ToolStripMenuItem teamItemContextMenuItemGrace = new ToolStripMenuItem("Grace", null, this.entityGraceReport_Click) { Name = "entityGraceReport" };

            if (manager.MapLicensed)
            {
                ToolStripMenuItem mapMenuItem = new ToolStripMenuItem("Map", null,
                new ToolStripMenuItem[]
				    {
                        new ToolStripMenuItem("Goto Location on Map...", null, entityLocate_Click),
                        new ToolStripMenuItem("Enter Location...", null, entityChangeLocation_Click),
                        new ToolStripMenuItem("Choose Location on Map...", null, this.entitySelectLocationFromMap_Click),
					});

                if (manager.GraceCommunication)
                {
                    teamItemContextMenu.Items.AddRange(
                                new ToolStripItem[]	{
                                    mapMenuItem,
 					                teamItemContextMenuItemLeader,
                                    separator,
                                    teamItemContextMenuItemPrint,
                                    separator,
                                    teamItemContextMenuItemGrace
				                    });
                }
                else
                {
                    teamItemContextMenu.Items.AddRange(
                                new ToolStripItem[]	{
                                    mapMenuItem,
 					                teamItemContextMenuItemLeader,
                                    separator,
                                    teamItemContextMenuItemPrint
				                    });
                }
            }
            else
            {
                if (manager.GraceCommunication)
                {
                    teamItemContextMenu.Items.AddRange(
                                new ToolStripItem[]	{
 					                teamItemContextMenuItemLeader,
                                    separator,
                                    teamItemContextMenuItemPrint,
                                    teamItemContextMenuItemGrace
				                    });
                }
                else
                {
                    teamItemContextMenu.Items.AddRange(
                                new ToolStripItem[]	{
 					                teamItemContextMenuItemLeader,
                                    separator,
                                    teamItemContextMenuItemPrint
				                    });
                }
            }
            #endregion

            #region Note Context Menu
            // Note menu with Edit and Remove; it has no conditional items.
            noteContextMenu = new ContextMenuStrip
            {
                Items = {
                    new ToolStripMenuItem("Edit", null, this.noteEdit_Click),
                    new ToolStripMenuItem("Remove", null, this.noteRemove_Click),
                }
            };
            #endregion
        }

        #region Teamview Context Menu Events

        /// <summary>
        /// Passes true to ToggleAssignmentVisibility; OnObjectContextClicked enables this item only
        /// when the manager reports the assignment as empty.
        /// </summary>
        private void removeAssignmentMenuItem_Click(object sender, EventArgs e)
        {
            manager.ToggleAssignmentVisibility(Selection.Primary as IGoCommandParent, true);
        }

        private void teamLocate_Click(object sender, EventArgs e)
        {
            // The team menu appears only for a GoNestedTeamItem, and this cast expects that item
            // to be usable as an IGoCommandParent so its Data.TraxID can be read.
            manager.OnFindEntityOnMap(new TraxEntityEventArgs() { TraxID = ((IGoCommandParent)Selection.Primary).Data.TraxID, Type = CommandResourceType.Team });
        }

        private void teamChangeLocation_Click(object sender, EventArgs e)
        {
            manager.OnChangeEntityMapLocation(new TraxEntityEventArgs() { TraxID = ((IGoCommandParent)Selection.Primary).Data.TraxID, Type = CommandResourceType.Team });
        }

        private void teamSelectLocationFromMap_Click(object sender, EventArgs e)
        {
            manager.OnSelectEntityLocationOnMap(new TraxEntityEventArgs() { TraxID = ((IGoCommandParent)Selection.Primary).Data.TraxID, Type = CommandResourceType.Team });
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// If the selection is not an IGoCommandParent, the as-cast hands the manager null as the
        /// active node.
        /// </summary>
        private void nodeSetActive_Click(object sender, EventArgs e)
        {
            manager.SelectedScanNode = Selection.Primary as IGoCommandParent;
        }

        private void entitySelectLocationFromMap_Click(object sender, EventArgs e)
        {
            manager.OnSelectEntityLocationOnMap(new TraxEntityEventArgs((GoAssignmentNodeItem)Selection.Primary));
        }

        private void entityChangeLocation_Click(object sender, EventArgs e)
        {
            manager.OnChangeEntityMapLocation(new TraxEntityEventArgs((GoAssignmentNodeItem)Selection.Primary));
        }

        private void entityLocate_Click(object sender, EventArgs e)
        {
            manager.OnFindEntityOnMap(new TraxEntityEventArgs((GoAssignmentNodeItem)Selection.Primary));
        }

        /// <summary>
        /// Marks the selected person as leader of the team found through the item's ParentTraxID;
        /// the unset handler below passes false instead.
        /// </summary>
        private void teamSetLeader_Click(object sender, EventArgs e)
        {
            GoAssignmentNodeItem entity = ((GoAssignmentNodeItem)Selection.Primary);
            manager.ChangeTeamEntityLeader(entity, true, entity.ParentTraxID, true);
        }

        private void teamUnsetLeader_Click(object sender, EventArgs e)
        {
            GoAssignmentNodeItem entity = ((GoAssignmentNodeItem)Selection.Primary);
            manager.ChangeTeamEntityLeader(entity, false, entity.ParentTraxID, true);
        }

        private void nodeDetails_Click(object sender, EventArgs e)
        {
            manager.OnShowAssignmentDetails(new Events.TraxAssignmentEventArgs(((IGoCommandParent)Selection.Primary).Data.TraxID));
        }

        private void nodePrint_Click(object sender, EventArgs e)
        {
            manager.OnPrintAssignment(new Events.TraxAssignmentEventArgs(((IGoCommandParent)Selection.Primary).Data.TraxID));
        }

        /// <summary>
        /// Cuts an assignment loose from its parent. It does nothing for other selections or for a
        /// node whose ParentTraxID is Int32.MinValue, the value this file uses for "no parent".
        /// </summary>
        private void nodeDetach_Click(object sender, EventArgs e)
        {
            if (Selection.Primary is GoAssignmentNode)
            {
                GoAssignmentNode node = Selection.Primary as GoAssignmentNode;
                if (node.Data.ParentTraxID != Int32.MinValue)
                {
                    // Child totals are taken off while the link and ParentTraxID are still in
                    // place. For example, a node with 5 personnel calls IncrementParent(Person,
                    // node, -5).
                    Manager.IncrementParent(CommandResourceType.Person, node, -1 * node.Data.TotalChildPersonnel);
                    Manager.IncrementParent(CommandResourceType.Equipment, node, -1 * node.Data.TotalChildEquipment);
                    Manager.IncrementParent(CommandResourceType.Patient, node, -1 * node.Data.TotalChildPatients);

                    // The old parent is captured before the incoming link is removed, because its
                    // visibility is toggled at the end; the cast expects the parent to be a
                    // GoAssignmentNode.
                    GoAssignmentNode oldParent = (GoAssignmentNode)node.Data.Parent;
                    node.RemoveIncomingLinks();
                    manager.Refresh();

                    // The old parent id is saved before ParentTraxID is reset, so the moved event
                    // can report where the node came from.
                    Int32 oldParentTraxID = node.Data.ParentTraxID;
                    node.Data.ParentTraxID = Int32.MinValue;
                    manager.OnDiagramAssignmentMoved(new ResourceMovedEventArgs() { OldParentTraxID = oldParentTraxID, TraxID = node.Data.TraxID, UserPrompted = true });
                    manager.OnNodeChanged(node);
                    manager.UpdateCounts();
                    Manager.ToggleAssignmentVisibility(oldParent, false);
                }
            }
        }

        private void noteEdit_Click(object sender, EventArgs e)
        {
            manager.OnEditNote((GoCommandNote)Selection.Primary);
        }

        /// <summary>
        /// Removes a note in several steps: drop it from the manager's Notes by
        /// IncidentDiagramNodeID, flag it Deleted, remove it from the document, then notify the
        /// manager and refresh the counts.
        /// </summary>
        private void noteRemove_Click(object sender, EventArgs e)
        {
            GoCommandNote note = (GoCommandNote)Selection.Primary;
            manager.Notes.Remove(note.IncidentDiagramNodeID);
            note.Deleted = true;
            note.Remove();
            manager.OnNodeChanged(note);
            manager.Refresh();
            manager.UpdateCounts();
            // The note's former parent is found by ParentTraxID so its visibility can be
            // re-evaluated with the note gone.
            Manager.ToggleAssignmentVisibility(manager.GetNodeFromID(note.ParentTraxID), false);
        }

        /// <summary>
        /// The same handler serves the team node menu and both item menus, so the kind of entity is
        /// chosen by testing for GoNestedTeamItem first.
        /// </summary>
        private void entityPrint_Click(object sender, EventArgs e)
        {
            if (Selection.Primary is GoNestedTeamItem)
            {
                manager.OnPrintTraxEntity(new TraxEntityEventArgs((GoNestedTeamItem)Selection.Primary));
            }
            else
            {
                manager.OnPrintTraxEntity(new TraxEntityEventArgs((GoAssignmentNodeItem)Selection.Primary));
            }
        }

        /// <summary>
        /// The Grace item appears only when GraceCommunication is on, and it reports on the
        /// selected item's TraxID.
        /// </summary>
        private void entityGraceReport_Click(object sender, EventArgs e)
        {
            GoAssignmentNodeItem entity = ((GoAssignmentNodeItem)Selection.Primary);
            manager.PrintGraceReport(entity.TraxID);
        }
        #endregion

        #region Layout Methods...
        /// <summary>
        /// This method performs the actual layout action.
        /// </summary>
        /// <param name="view"></param>
        public static void PerformTreeLayout(GoView view)
        {
            // When called off the UI thread, the call is queued with BeginInvoke and returns at
            // once, so the layout happens later on the UI thread.
            if (view.InvokeRequired)
            {
                view.BeginInvoke(new PerformTreeLayoutDelegate(PerformTreeLayout), view);
                return;
            }
            GoLayoutTree layout = new GoLayoutTree();
            layout.ArrangementOrigin = new PointF(10, 20);
            layout.ArrangementSpacing = new SizeF(20, 35);
            layout.CommentMargin = 20;
            layout.CommentSpacing = 20;
            layout.NodeSpacing = 20;
            // Siblings are sorted in ascending order by NodeComparer, which compares current X
            // positions, so the user's left-to-right order survives a relayout. Children at X 300
            // and X 100 end up with the X 100 node first.
            layout.Sorting = GoLayoutTreeSorting.Ascending;
            layout.Comparer = NodeComparer.DEFAULT;
            // An angle of 90 grows the tree downward, with parents above their children; layered
            // style with block compaction keeps each depth on one row.
            layout.Angle = 90;
            layout.Arrangement = GoLayoutTreeArrangement.Horizontal;
            layout.Alignment = GoLayoutTreeAlignment.CenterChildren;
            layout.Style = GoLayoutTreeStyle.Layered;
            layout.Compaction = GoLayoutTreeCompaction.Block;
            layout.View = view;
            layout.Document = view.Document;
            layout.PerformLayout();
        }

        private delegate void PerformTreeLayoutDelegate(GoView view);

        /// <summary>
        /// This class sorts nodes by increasing X coordinates.
        /// </summary>
        public class NodeComparer : IComparer<GoLayoutTreeNode>
        {
            public static readonly NodeComparer DEFAULT = new NodeComparer();

            /// <summary>
            /// Orders layout nodes by the X coordinate of their diagram objects' Location only; Y
            /// is ignored.
            /// </summary>
            public int Compare(GoLayoutTreeNode x, GoLayoutTreeNode y)
            {
                return x.GoObject.Location.X.CompareTo(y.GoObject.Location.X);
            }
        }
        #endregion

        #region GoCommandView Properties...

        public GoCommandViewManager Manager
        {
            get { return manager; }
        }

        public Int32 IncidentDiagramID
        {
            get { return incidentDiagramID; }
            set { incidentDiagramID = value; }
        }

        public string PageName
        {
            get { return pageName; }
            set { pageName = value; }
        }
        #endregion

        #region ZoomFit Methods...
        /// <summary>
        /// Rescale so that all parts of the document are visible.
        /// </summary>
        public void ZoomFit()
        {
            // Picks the smaller of the width and height ratios so the whole document fits. For
            // example, an 800x600 viewport and 1600x900 bounds give min(0.5, 0.667) = 0.5. An
            // empty or zero-sized document keeps a scale of 1.
            Size portSize = DisplayRectangle.Size;
            RectangleF b = ComputeDocumentBounds();
            DocPosition = b.Location;

            float scale = 1;
            if (b.Width > 0 && b.Height > 0)
            {
                scale = Math.Min((float)portSize.Width / b.Width, (float)portSize.Height / b.Height);
            }
            DocScale = scale;
            // The position is set again after the scale because the DocScale setter may scroll the
            // view when the scale is 1 or less.
            DocPosition = b.Location;
        }

        /// <summary>
        /// Scales by width alone, so a tall document may still need vertical scrolling. An 800-wide
        /// viewport over 1600-wide bounds gives 0.5.
        /// </summary>
        public void ZoomWidth()
        {
            Size portSize = DisplayRectangle.Size;
            RectangleF b = ComputeDocumentBounds();
            DocPosition = b.Location;

            float scale = 1;
            if (b.Width > 0 && b.Height > 0)
            {
                scale = (float)portSize.Width / b.Width;
            }
            DocScale = scale;
            DocPosition = b.Location;
        }

        /// <summary>
        /// Installs a modal rubber-band zoom tool, and sets zooming so that OnMouseUp raises
        /// ZoomComplete once the box is drawn.
        /// </summary>
        public void DoZoomBox()
        {
            GoToolRubberBanding t = new GoToolZooming(this);
            t.Modal = true;
            t.AutoScrolling = true;
            Tool = t;
            zooming = true;
        }

        /// <summary>
        /// Every scale assignment, including those from ZoomFit and ZoomWidth, raises ZoomComplete.
        /// At a scale of 1 or less, the setter also asks the view to scroll a rectangle anchored at
        /// the document origin into view.
        /// </summary>
        public override float DocScale
        {
            get
            {
                return base.DocScale;
            }
            set
            {
                base.DocScale = value;
                if (value <= 1f) this.ScrollRectangleToVisible(new RectangleF(0, 0, -99999, -99999));
                this.OnZoomComplete(null);
            }
        }

        #endregion ZoomFit Methods

        #region Zoom Meathods

        public event EventHandler ZoomComplete;

        /// <summary>
        /// Raised with null args from inside this class, so handlers must not read the EventArgs.
        /// </summary>
        public void OnZoomComplete(EventArgs args)
        {
            if (this.ZoomComplete != null) this.ZoomComplete(this, args);
        }

        #endregion

        #region GoView Overrides...

        /// <summary>
        /// The base handler runs first so the zoom tool finishes before listeners are told the zoom
        /// is complete.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs evt)
        {
            base.OnMouseUp(evt);

            if (zooming)
            {
                zooming = false;
                
                OnZoomComplete(null);
            }
        }

        /// <summary>
        /// IGoCommandParent is tested first, so any selection that implements it opens assignment
        /// details rather than entity details; other object types do nothing.
        /// </summary>
        protected override void OnObjectDoubleClicked(GoObjectEventArgs evt)
        {
            base.OnObjectDoubleClicked(evt);
            if (Selection.Primary is IGoCommandParent)
            {
                IGoCommandParent node = Selection.Primary as IGoCommandParent;
                manager.OnShowAssignmentDetails(new Events.TraxAssignmentEventArgs(node.Data.TraxID));
            }
            else if (Selection.Primary is GoAssignmentNodeItem)
            {
                GoAssignmentNodeItem item = Selection.Primary as GoAssignmentNodeItem;
                manager.OnShowTraxEntityDetails(new TraxEntityEventArgs(item));
            }
        }

        /// <summary>
        /// The type checks go from most to least specific: assignment node, team, item, then note.
        /// A selection that matches none of them shows no menu.
        /// </summary>
        protected override void OnObjectContextClicked(GoObjectEventArgs evt)
        {
            base.OnObjectContextClicked(evt);

            ContextMenuStrip clickedMenu = null;

            if ((Selection.Primary as GoAssignmentNode) != null)
            {   //show assignment node menu
                clickedMenu = assignmentContextMenu;
                clickedMenu.Items["removeAssignment"].Enabled = Manager.IsAssignmentEmpty(Selection.Primary as IGoCommandParent);
            }
            else if ((Selection.Primary as GoNestedTeamItem) != null)
            {   //show team menu
                clickedMenu = teamContextMenu;
            }
            else if ((Selection.Primary as GoAssignmentNodeItem) != null)
            {
                GoAssignmentNodeItem item = (GoAssignmentNodeItem)Selection.Primary;
                // A person whose parent, found by ParentTraxID, is a team gets the team item menu.
                // Exactly one of Leader Set and Leader Unset is enabled, depending on whether the
                // person is currently the leader.
                if ((manager.GetNodeFromID(item.ParentTraxID) as GoNestedTeamItem) != null && item.ResourceType == CommandResourceType.Person)
                {   //show team assignment menu
                    clickedMenu = teamItemContextMenu;
                    ((ToolStripMenuItem)clickedMenu.Items["Leader"]).DropDownItems["leaderSet"].Enabled = !(item.Role == CommandTeamRole.Leader);
                    ((ToolStripMenuItem)clickedMenu.Items["Leader"]).DropDownItems["leaderUnSet"].Enabled = item.Role == CommandTeamRole.Leader;
                }
                else
                {   //show assignment menu
                    clickedMenu = assignmentItemContextMenu;
                    // Print is disabled when the item's source type is Assignment.
                    clickedMenu.Items["entityPrint"].Enabled = !(item.SourceType == ItemType.Assignment);
                }
            }
            else if ((Selection.Primary as GoCommandNote) != null)
            {   //show note menu
                clickedMenu = noteContextMenu;
            }

            if (clickedMenu != null)
            {
                clickedMenu.Show(this, evt.MouseEventArgs.X, evt.MouseEventArgs.Y);
            }
        }

        /// <summary>
        /// Shared hover state. OnDragOver updates it, the drop handlers clear the highlight through
        /// oldHoverNode, and DoExternalDrop reads hoverNode as the link target.
        /// </summary>
        IGoCommandParent oldHoverNode = null;
        IGoCommandParent hoverNode = null;
        protected override void OnSelectionMoved(EventArgs evt)
        {
            base.OnSelectionMoved(evt);
            manager.Refresh();
        }

        protected override void OnDragOver(DragEventArgs evt)
        {
            // The cursor position goes from screen to client to document coordinates, and objects
            // that are themselves being dragged are skipped.
            hoverNode = PickUnselectedParent(ConvertViewToDoc(this.PointToClient(Cursor.Position)), Selection);

            if (hoverNode != null)
            {
                if (oldHoverNode != null)
                    oldHoverNode.ShowHighlight = false;

                oldHoverNode = hoverNode;
                hoverNode.ShowHighlight = true;
            }
            else
            {
                // Leaving every parent clears the highlight but keeps the old reference, so a
                // later clear of the same node simply repeats.
                if (oldHoverNode != null)
                    oldHoverNode.ShowHighlight = false;
            }

            base.OnDragOver(evt);
        }

        /// <summary>
        /// Returns the first unselected assignment node under the point, or the node that owns an
        /// item under it. Any exception during picking gives null.
        /// </summary>
        private GoAssignmentNode PickUnselectedGraphNode(PointF oLoc, IGoCollection iGoCollection)
        {
            try
            {
                foreach (GoObject c in this.PickUnselectedObjects(oLoc, iGoCollection))
                {
                    if (c is GoAssignmentNode && !iGoCollection.Contains(c))
                        return c as GoAssignmentNode;

                    if (c is GoAssignmentNodeItem && !iGoCollection.Contains(c))
                        return c.ParentNode as GoAssignmentNode;
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Like PickUnselectedGraphNode but accepts any IGoCommandParent, teams included. An item
        /// resolves to its parent through GetNodeFromID; the first match in the order PickObjects
        /// returns wins.
        /// </summary>
        private IGoCommandParent PickUnselectedParent(PointF oLoc, IGoCollection iGoCollection)
        {
            try
            {
                foreach (GoObject c in this.PickUnselectedObjects(oLoc, iGoCollection))
                {
                    if (c is IGoCommandParent)
                        return c as IGoCommandParent;

                    if (c is GoAssignmentNodeItem)
                        return manager.GetNodeFromID((c as GoAssignmentNodeItem).ParentTraxID);
                }
            }
            catch { }
            return null;
        }

        private GoNestedTeamItem PickUnselectedTeamItem(PointF oLoc, IGoCollection iGoCollection)
        {
            foreach (GoObject c in this.PickUnselectedObjects(oLoc, iGoCollection))
            {
                if (c is GoNestedTeamItem)
                    return c as GoNestedTeamItem;
            }
            return null;
        }

        /// <summary>
        /// Picks up to 1000 objects under the point and keeps those not in the given collection; if
        /// enumeration throws, the objects gathered so far are returned.
        /// </summary>
        private List<GoObject> PickUnselectedObjects(PointF oLoc, IGoCollection iGoCollection)
        {
            
            List<GoObject> removedObjects = new List<GoObject>();
            IGoCollection pickedObjects = PickObjects(true, true, oLoc, true, null, 1000);
            try
            {
                foreach (GoObject c in pickedObjects)
                {
                    if (!iGoCollection.Contains(c))
                    {
                        removedObjects.Add(c);
                    }
                }
            }
            catch { }
            return removedObjects;
        }
        
        protected override void OnObjectSelectionDropped(GoObjectEventArgs evt)
        {
            if (oldHoverNode != null)
                oldHoverNode.ShowHighlight = false;

            base.OnObjectSelectionDropped(evt);
            
            // The selection is copied to an array because the moves below change the document
            // while the loop runs. Both drop targets are computed once at the drop point.
            GoObject[] selectedObjects = Selection.CopyArray();
            IGoCommandParent pNode = PickUnselectedParent(evt.DocPoint, Selection);
            GoAssignmentNode aNode = PickUnselectedGraphNode(evt.DocPoint, Selection);

            foreach (GoObject gsNode in selectedObjects)
            {
                if (gsNode is GoAssignmentNodeItem)
                {
                    if (pNode != null && gsNode is GoAssignmentNodeItem)
                    {
                        GoAssignmentNodeItem item = gsNode as GoAssignmentNodeItem;
                        // Dropping on a team is refused for equipment-sourced equipment items and
                        // for assignment items; any other parent accepts the item. For example, an
                        // equipment item lands on an assignment node but is ignored when dropped
                        // on a team.
                        if (!(pNode is GoNestedTeamItem)
                            || !((item.SourceType == ItemType.Equipment &&
                            item.ResourceType == CommandResourceType.Equipment) ||
                            (item.ResourceType == CommandResourceType.Assignment)))
                        {
                            // The move is persisted through the data conduit before it is applied
                            // to the diagram. A moved person loses the leader role under the new
                            // parent.
                            manager.PersistMoveThroughDataConduit(pNode.Data.TraxID, new int[] { item.TraxID });
                            
                            manager.MoveResource(item.TraxID, pNode.Data.TraxID, true);

                            if (item.ResourceType == CommandResourceType.Person)
                            {
                                manager.ChangeTeamEntityLeader(item, false, pNode.Data.TraxID, true);
                            }
                        }
                    }
                    // Refreshes whether or not the item was allowed to move.
                    manager.Refresh();
                }
                else if (gsNode is GoAssignmentNode)
                {
                    GoToolLinkingNew linkingTool = new GoToolLinkingNew(this);
                    
                    if (gsNode is GoAssignmentNode)
                    {
                        GoAssignmentNode wNode = gsNode as GoAssignmentNode;

                        // aNode is an assignment node only, so assignments can be re-parented
                        // under assignment nodes but not under teams. The move itself happens only
                        // when AllowCreateLink approves the pair.
                        if (manager.AllowCreateLink(aNode, wNode))
                            manager.MoveAssignment(wNode.Data.TraxID, null, aNode.Data.TraxID, false, true, int.MinValue);

                        this.OnSelectionMoved(EventArgs.Empty); manager.Refresh(); this.OnSelectionMoved(EventArgs.Empty);

                        manager.OnNodeChanged(wNode);
                    }
                }
                else if (gsNode is GoNestedTeamItem)
                {
                    GoNestedTeamItem item = gsNode as GoNestedTeamItem;

                    // Teams may be dropped on any parent that AllowTeamDrop approves, including
                    // another team.
                    if (manager.AllowTeamDrop(item, pNode))
                        manager.MoveAssignment(item.Data.TraxID, null, pNode.Data.TraxID, false, true, int.MinValue);

                    manager.Refresh();
                    manager.OnNodeChanged(item);
                }
            else if (gsNode is GoCommandNote)
                {
                    GoCommandNote note = gsNode as GoCommandNote;
                    if (aNode != null && note != null)
                    {
                        // A note dragged in from another view is not moved. It is deleted from its
                        // source view, whose counts and parent visibility are refreshed, and then
                        // recreated here under aNode with the same text.
                        if (note.CommandView != aNode.Data.CommandView) //if this is a note from another command view
                        {
                            GoCommandView nodeDiagram = note.CommandView;
                            GoCommandNote pointerNote = nodeDiagram.manager.Notes[note.IncidentDiagramNodeID];
                            nodeDiagram.manager.Notes.Remove(note.IncidentDiagramNodeID);
                            note.CommandView.manager.Notes.Remove(note.IncidentDiagramNodeID);
                            manager.Notes.Remove(note.IncidentDiagramNodeID);

                            //update draw counts on both view managers
                            pointerNote.Deleted = true;
                            pointerNote.Remove();
                            nodeDiagram.manager.OnNodeChanged(pointerNote);
                            nodeDiagram.manager.Refresh();
                            nodeDiagram.manager.UpdateCounts();
                            nodeDiagram.manager.ToggleAssignmentVisibility(nodeDiagram.manager.GetNodeFromID(pointerNote.ParentTraxID), false);
                            manager.AddNote(note.Text, aNode.Data.TraxID);
                        }
                        else //note is from this command view
                        {
                            // A note from this view is re-anchored in place, and its parent ids
                            // are updated to the new assignment node. The old parent's visibility
                            // is re-evaluated only if it had a parent.
                            int oldParentID = note.ParentTraxID;
                            note.Anchor = aNode;
                            note.ParentIncidentDiagramNodeID = aNode.Data.IncidentDiagramNodeID;
                            note.ParentTraxID = aNode.Data.TraxID;
                            if (oldParentID != Int32.MinValue) manager.ToggleAssignmentVisibility(manager.GetNodeFromID(oldParentID), false);
                        }
                    }
                    manager.Refresh();
                    manager.OnNodeChanged(note);
                }
            }
        }
		
        /// <summary>
        /// Add new objects to this view based on the parts of a drag-and-drop gesture.
        /// </summary>
        protected override IGoCollection DoExternalDrop(DragEventArgs oEvt)
        {
            if (oldHoverNode != null)
                oldHoverNode.ShowHighlight = false;

            IGoCollection oCollection = null;
            try
            {
                string sPayloadArchiveFlavor = oEvt.Data.GetFormats()[0];

                if (sPayloadArchiveFlavor == typeof(GoSelection).ToString())
                {
                    GoSelection dataSelection = oEvt.Data.GetData(sPayloadArchiveFlavor) as GoSelection;

                    GoObject[] gObjects = dataSelection.CopyArray();
                    foreach (var gObject in gObjects)
                    {
                        if (gObject is GoAssignmentNode)
                        {
                            GoAssignmentNode wNode = (GoAssignmentNode)gObject;
                            manager.MoveNodeToView(wNode, this);

                            if (hoverNode != null)
                            {
                                GoToolLinkingNew linkingTool = new GoToolLinkingNew(this);
                                if (wNode != null)
                                {
                                    if (manager.AllowCreateLink(hoverNode, wNode))
                                        manager.MoveAssignment(wNode.Data.TraxID, null, hoverNode.Data.TraxID, false, true, int.MinValue);

                                    this.OnSelectionMoved(EventArgs.Empty); manager.Refresh(); this.OnSelectionMoved(EventArgs.Empty);

                                    manager.OnNodeChanged(wNode);
                                }
                            }
                        }
                    }
                }

                oCollection = base.DoExternalDrop(oEvt);
                

                if (oCollection != null)
                {
                    foreach (GoObject gObject in oCollection)
                    {
                        Document.Remove(gObject);
                        // With no CommandPalette, dropped copies are still removed but no
                        // PaletteItemAdded event is raised.
                        if (gObject is GoPaletteNode && Manager.CommandPalette != null)
                        {
                            var item = (GoPaletteNode)gObject;

                            // The parent is picked at the dropped copy's center and can be a team
                            // or an assignment.
                            var parent = PickUnselectedParent(gObject.Center, Selection);

                            var parentIsTeam = parent is GoNestedTeamItem;

                            var args = new PaletteItemAddedEventArgs() { Type = item.ResourceType, ParentIsTeam = parentIsTeam };

                            if (parent != null)
                            {
                                args.ParentAssignmentName = parent.Data.Name;
                                args.ParentIncidentAssignmentID = parent.Data.TraxID;
                            }

                            // Assignments may go at top level or under a non-team parent. Teams
                            // need a parent that is not itself a child team. Any other type needs
                            // some parent. For example, a Team dropped on empty space raises
                            // nothing.
                            if (item.ResourceType == CommandResourceType.Assignment)
                            {
                                if (parent == null || !args.ParentIsTeam)
                                    Manager.OnPaletteItemAdded(args);
                            }
                            else if(item.ResourceType == CommandResourceType.Team)
                            {
                                if (parent != null && !parent.Data.IsChildTeam())
                                    Manager.OnPaletteItemAdded(args);
                            }
                            else if (parent != null)
                            {
                                Manager.OnPaletteItemAdded(args);
                            }
                        }
                    }
                }

                manager.Refresh();

                return oCollection;
            }
            catch (Exception ex)
            {
                // Any failure, including a payload whose first format holds no GoSelection, is
                // rethrown wrapped with the original exception as its inner exception.
                throw new Exception("Could not add the new resource to the view.", ex);
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// This method is required for Windows.Forms Designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // GoCommandView
            // 
            this.ResumeLayout(false);

        }
        #endregion
    }

    #endregion
}
