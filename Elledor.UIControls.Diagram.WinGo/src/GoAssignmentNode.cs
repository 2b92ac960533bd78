/*
 * Diagram node whose body holds three things: a hidden collapse handle, a spacer of fixed height
 * and a list of assignment items. The base constructor runs CreateBody to build them, and this
 * constructor then loads patient items and attaches a command port. LayoutChildren pins the spacer
 * and the item list to the body's top-left corner. ItemWidth, SetItemWidth and DoResize push one
 * width to every text and item list in the body. Child nodes are the targets of outgoing links.
 * Collapse, Expand and RefreshChildren toggle the item list and report each change to the manager
 * reached through Data.
 */
#region Namespace

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;

using Northwoods.Go;

using Elledor.UIControls.Diagram.WinGo;
#endregion

namespace Elledor.UIControls.Diagram.WinGo
{
    [Serializable]
    public class GoAssignmentNode : GoBoxNode, IGoCommandParent, IGoCollapsible
    {
        #region Private Variables

        /// <summary>
        /// Sub-hint passed to Changed when ItemWidth is set, so this width change is reported apart
        /// from other property changes.
        /// </summary>
        private const int changedItemWidth = 12321;

        // Components.
        private ToolTip toolTip;

        // Current Items.
        private GoAssignmentNodeItemList children;

        // Spacing.
        private float myItemWidth = -1f;
        /// <summary>
        /// Transparent, unselectable rectangle 106 high that LayoutChildren keeps at the body's
        /// top-left corner.
        /// </summary>
        private GoRectangle spacerRect;

        // Collapsable handle.
        private GoCollapsibleHandle collapseHandle;

        // Data.
        private GoParentData data;

        // Highlighting.
        private bool showHighlight = false;
        #endregion

        #region Constructor
        /// <summary>
        /// children is assigned only in CreateBody, so it must already exist when this body runs.
        /// data must be non-null because its Manager is read at once.
        /// </summary>
        public GoAssignmentNode(GoParentData data)
            : base()
        {
            this.data = data;

            children.LoadPatientItems(data.Manager.TriageStrings);

            // Create the port.
            this.Port = new GoCommandPort();
            // A zero margin lets links attach at the port's edge. DoResize also subtracts twice
            // this margin when it derives the item width.
            this.PortBorderMargin = new SizeF(0, 0);
            this.LinkPointsSpread = true;
            
            // Create the tooltip.
            toolTip = new ToolTip();

            // Update.
            MyBody.ForceUpdateBound();
        }
        #endregion

        #region Properties
        public GoParentData Data
        {
            get { return data; }
        }

        /// <summary>
        /// While true, the next DoMove is ignored and the flag is cleared, so it suppresses exactly
        /// one move.
        /// </summary>
        public bool IsChangingPages
        {
            get;
            set;
        }

        /// <summary>
        /// True as soon as one link leaves this node. Incoming links are ignored, and a node with
        /// no links returns false.
        /// </summary>
        public bool HasChildren
        {
            get
            {
                foreach (GoLink link in this.Links)
                {
                    if (link.FromNode == this)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Searches depth-first through outgoing links, so grandchildren and deeper nodes count
        /// too. Every outgoing link target must be a GoAssignmentNode or the cast throws, and the
        /// recursion needs the outgoing links to form no cycle.
        /// </summary>
        public bool IsChild(GoAssignmentNode node)
        {
            foreach (GoLink link in this.Links)
            {
                if (link.FromNode == this)
                {
                    if (link.ToNode == node || ((GoAssignmentNode)link.ToNode).IsChild(node))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public GoAssignmentBaseGroup MyBody
        {
            get { return this.Body as GoAssignmentBaseGroup; }
        }

        public GoAssignmentNodeItemList Items
        {
            get { return children; }
        }

        public GoRectangle Spacer
        {
            get { return spacerRect; }
        }
        #endregion

        #region Width Properties
        public float ItemWidth
        {
            get
            {
                return myItemWidth;
            }
            set
            {
                // Equal values and anything below 50 are ignored: setting 40 leaves the width as
                // it was and raises no change.
                if (myItemWidth == value || value < 50 ) return;

                float oldvalue = myItemWidth;
                SetItemWidth(value);
                // Old and new widths are wrapped by MakeRect so the change notification can carry
                // both.
                this.Changed(changedItemWidth, 0, null, GoObject.MakeRect(oldvalue), 0, null, GoObject.MakeRect(value));
            }
        }
        #endregion

        #region Highlighting
        public bool ShowHighlight
        {
            get { return showHighlight; }
            // Setting the flag repaints every view showing this node, even when the value is
            // unchanged.
            set { showHighlight = value; InvalidateViews(); }
        }

        public bool Selected
        {
            get; set;
        }
        #endregion

        #region Functions

        public override void DoMove(GoView view, PointF origLoc, PointF newLoc)
        {
            // During a page change the move is dropped instead of applied, and the flag is reset.
            if (!IsChangingPages)
            {
                base.DoMove(view, origLoc, newLoc);
            }
            else
            {
                IsChangingPages = false;
            }
        }

        public override bool OnHover(GoInputEventArgs evt, GoView view)
        {
            // check for mouse over "Remaining" time
            Point point = new Point((int)(evt.DocPoint.X - Location.X), (int)(evt.DocPoint.Y - Location.Y));
            // Hot zone in node-local coordinates, 20 by 20, starting 25 left of the right edge and
            // 4 below the top. For a node 200 wide it spans x 175 to 195 and y 4 to 24.
            Rectangle r = new Rectangle((int)Width - 25, 4, 20, 20);

            // The remaining time is shown only when the body has an icon. Anywhere else the
            // tooltip is cleared and hidden.
            if (r.Contains(point) && MyBody.Icon != null)
            {
                toolTip.SetToolTip(Data.CommandView, Data.CommandView.Manager.OnGetRemainingTime(Data.TraxID) + " Min. Remaining");
            }
            else
            {
                toolTip.SetToolTip(Data.CommandView, "");
                toolTip.Hide(Data.CommandView);
            }

            return base.OnHover(evt, view);
        }

        public override bool OnEnterLeave(GoObject from, GoObject to, GoView view)
        {
            // Entering or leaving any object clears the tooltip, so an old remaining-time text
            // does not linger.
            toolTip.SetToolTip(Data.CommandView, "");
            toolTip.Hide(Data.CommandView);
            return base.OnEnterLeave(from, to, view);
        }

        /// <summary>
        /// Collects the targets of outgoing links in link order. A target that is not a
        /// GoAssignmentNode becomes a null entry.
        /// </summary>
        public List<GoAssignmentNode> GetChildNodes()
        {
            List<GoAssignmentNode> list = new List<GoAssignmentNode>();

            foreach (GoLink link in this.Links)
            {
                if (link.FromNode == this)
                {
                    list.Add(link.ToNode as GoAssignmentNode);
                }
            }

            return list;
        }

        public void RemoveIncomingLinks()
        {
            // Removing links while enumerating Links may invalidate the enumeration, so they are collected first.
            List<GoLink> incoming = new List<GoLink>();
            foreach (GoLink link in this.Links)
            {
                if (link.ToNode == this)
                {
                    incoming.Add(link);
                }
            }

            foreach (GoLink link in incoming)
            {
                link.Remove();
            }
        }

        /// <summary>
        /// Layout is skipped during initialization. After the base layout, the spacer and the item
        /// list are placed relative to the body.
        /// </summary>
        public override void LayoutChildren(GoObject childchanged)
        {
            // Dont do anything while initializing.
            if (this.Initializing)
            { return; }

            // Call the base.
            base.LayoutChildren(childchanged);

            // If we have a body.
            if (this.MyBody != null)
            {
                // Update the spacing rectangle.
                spacerRect.Position = new PointF(MyBody.Left, MyBody.Top);
                // The item list sits 2 right of and 100 below the body's top-left corner.
                children.Position = new PointF(MyBody.Left + 2, MyBody.Top + 100);
            }
        }

        /// <summary>
        /// Runs during base construction and is the only place that assigns collapseHandle,
        /// spacerRect and children, which are added to the body in that order.
        /// </summary>
        protected override GoObject CreateBody()
        {
            // Setup the body.
            GoAssignmentBaseGroup body = new GoAssignmentBaseGroup(this);
                body.Selectable = false;
                body.Spacing = 0;

                // Setup the margin.
                body.TopLeftMargin = new SizeF(2, 4);
                body.BottomRightMargin = new SizeF(10, 4);

            // Create.
            collapseHandle = new GoCollapsibleHandle() { Visible = false, Size = new SizeF(16, 16), Brush = Brushes.WhiteSmoke };
            // The handle starts hidden and is exposed through the Handle property.
            body.Add(collapseHandle);
            spacerRect = new GoRectangle() { Selectable = false, Pen = Pens.Transparent, Height = 106 };
            body.Add(spacerRect);
            children = new GoAssignmentNodeItemList() { Selectable = false };
            body.Add(children);

            // Return.
            return body;
        }

        /// <summary>
        /// An empty list is hidden. Otherwise the list is shown expanded when the node is expanded
        /// or holds exactly one item, so a single item always shows in full. Nested labels are
        /// updated in both cases.
        /// </summary>
        public void RefreshChildren()
        {
            int count = children.GetItemCount();
            if (count == 0)
            {
                children.HideElements();
            }
            else
            {
                children.ShowElements(IsExpanded || count == 1);
            }

            children.UpdateNestedLabels();
        }

        /// <summary>
        /// Uses the same visibility rule as RefreshChildren, but leaves an empty list untouched and
        /// skips the label update.
        /// </summary>
        public void MakeChildrenVisible()
        {
            if (children.GetItemCount() > 0)
            {
                children.ShowElements(IsExpanded || children.GetItemCount() == 1);
            }
        }

        public void AddItem(GoAssignmentNodeItem item)
        {
            children.AddItem(item);
        }

        public void RemoveItem(GoAssignmentNodeItem item)
        {
            children.RemoveItem(item);
        }

        public void AddTeam(GoNestedTeamItem team)
        {
            children.AddTeam(team);
        }

        public void RemoveTeam(GoNestedTeamItem team)
        {
            children.RemoveTeam(team);
        }
        #endregion

        #region Resize

        /// <summary>
        /// ComputeResize is given a minimum width of 50. Only the left-side handles move Left,
        /// while right-side handles keep the left edge fixed.
        /// </summary>
        public override void DoResize(GoView view, RectangleF origRect, PointF newPoint, int whichHandle, GoInputState evttype, SizeF min, SizeF max)
        {
            // The manager refresh after this block runs whether or not the node is reshapable.
            if (Reshapable)
            {
                // Get the computed resize.
                RectangleF r = ComputeResize(origRect, newPoint, whichHandle, new SizeF(50, min.Height), max, true);

                switch (whichHandle)
                {
                    case GoObject.MiddleLeft:
                    case GoObject.TopLeft:
                    case GoObject.BottomLeft:
                    {
                        Left = r.Left;
                    }
                    break;
                }

                // Get the port bordermargin.
                SizeF margin = PortBorderMargin;
                // The item width excludes twice the port margin and the handle width plus 7. With
                // the zero margin set in the constructor, a 300-wide rectangle gives 293 minus the
                // handle width. SetItemWidth is called directly, which bypasses the 50 floor and
                // the change notification of the ItemWidth setter.
                float scrollermargin = GoBaseNodeItem.HANDLE_SIZE.Width + 7;

                // Set the node width.
                SetItemWidth(r.Width - (margin.Width * 2) - scrollermargin);
            }

            // Refresh all viewers.
            data.CommandView.Manager.Refresh();
        }

        /// <summary>
        /// Stores the width and pushes it only to the body's direct members. Texts get the wrapping
        /// width, the width and ellipsis trimming, item lists receive the width themselves, and
        /// other objects are left as they are.
        /// </summary>
        public virtual void SetItemWidth(float w)
        {
            // Set the width.
            myItemWidth = w;

            // Update the width of every item.
            foreach (GoObject item in (GoGroup)MyBody)
            {
                if (item is GoText)
                {
                    GoText text = (GoText)item;
                    text.WrappingWidth = ItemWidth;
                    text.Width = ItemWidth;
                    text.StringTrimming = StringTrimming.EllipsisCharacter;
                    continue;
                }
                else if (item is GoAssignmentNodeItemList)
                {
                    ((GoAssignmentNodeItemList)item).SetItemWidth(ItemWidth);
                }
            }
        }
        #endregion

        #region IGoCollapsible Members

        public GoCollapsibleHandle Handle
        {
            get { return collapseHandle; }
        }

        /// <summary>
        /// Always reports collapsible, and anything assigned to it is ignored.
        /// </summary>
        public bool Collapsible { get { return true; } set { } }

        /// <summary>
        /// Hides the item list from view and from printing, then notifies the manager of the node
        /// change before refreshing. Expand runs the same steps with the list shown again.
        /// </summary>
        public void Collapse()
        {
            // Hide the children.
            children.List.Visible = false;
            children.List.Printable = false;

            // Refresh.
            children.RefreshBounds();
            data.CommandView.Manager.OnNodeChanged(this);
            data.CommandView.Manager.Refresh();
        }

        public void Expand()
        {
            // Show the children.
            children.List.Visible = true;
            children.List.Printable = true;

            // Refresh.
            children.RefreshBounds();
            data.CommandView.Manager.OnNodeChanged(this);
            data.CommandView.Manager.Refresh();
        }

        public bool IsExpanded
        {
            // An empty node never counts as expanded, even when its list is visible.
            get { return children.Count > 0 && children.List.Visible; }
        }
        #endregion
    }
}
