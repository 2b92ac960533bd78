/*
 * Builds the collapsible group items that show a header (handle, image, label) above a sorted list
 * of child items in the command diagram. GoNestedNodeItem holds the shared behaviour: it adds a
 * collapse handle and a GoSortedListGroup, lays the header out beside the handle, and hides or
 * shows the list to collapse or expand. GoNestedTriageItem groups patients under one triage level.
 * GoNestedTeamItem takes its label and counts from a GoParentData, whose CountsChanged event
 * refreshes the label. Adding or removing children goes through the sorted list, then the label
 * and bounds are recomputed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Northwoods.Go;

using Elledor.App.Command.Conduit;

namespace Elledor.UIControls.Diagram.WinGo
{
    public abstract class GoNestedNodeItem : GoBaseNodeItem, IGoCollapsible
    {
        /// <summary>
        /// Starts collapsed. The handle and list are added after the base constructor, so they come
        /// after whatever children the base class adds.
        /// </summary>
        public GoNestedNodeItem()
        {
            Resizable = false;
            Selectable = false;
            Visible = true;

            GoCollapsibleHandle collapsibleHandle = new GoCollapsibleHandle();
            collapsibleHandle.Visible = true;
            collapsibleHandle.Size = HANDLE_SIZE;
            collapsibleHandle.Brush = Brushes.WhiteSmoke;
            Handle = collapsibleHandle;
            Add(Handle);

            // The list is a GoSortedListGroup, which throws on any child that is not an
            // IGoCommandResource and keeps children ordered by resource type, triage, role and
            // then text.
            List = new GoSortedListGroup();
            Add(List);
            IsExpanded = false;
        }

        #region Properties

        public GoCollapsibleHandle Handle { get; private set; }
        public GoListGroup List { get; private set; }
        /// <summary>
        /// Fixed values that the sorted list compares. A team (triage Unknown, -1) therefore sorts
        /// ahead of a triage group such as Red (1), because both share ResourceType Team.
        /// </summary>
        public CommandResourceType ResourceType { get { return CommandResourceType.Team; } }
        public CommandTeamRole Role { get { return CommandTeamRole.Firefighter; } }

        #endregion

        /// <summary>
        /// Collapsed with more than three children, the bounds are the union of handle, label and
        /// image, so the hidden list takes no space. With three or fewer, the current Bounds are
        /// returned unchanged.
        /// </summary>
        protected override RectangleF ComputeBounds()
        {
            // when expanded return the union of all elements
            if (IsExpanded)
                return base.ComputeBounds();

            // computes the bounds to not include bounds of the list when collapsed
            return (Count > 3) ? RectangleF.Union(Handle.Bounds, RectangleF.Union(TextObject.Bounds, Image.Bounds)) : Bounds;
        }

        /// <summary>
        /// Layout is skipped while the group is initializing, so partly built children are not
        /// positioned.
        /// </summary>
        public override void LayoutChildren(GoObject childchanged)
        {
            if (Initializing) return;

            // first layout the manadory elements
            base.LayoutChildren(childchanged);

            // if the group holds more than its header elements then layout the list below the header
            if (Count > 3)
            {
                // layout the list below the header, aligned with the image
                List.Position = new PointF(Image.Left, RectangleF.Union(Handle.Bounds, Image.Bounds).Bottom);

                GoObject image = Image;
                GoObject label = TextObject;

                // If the image is at least as tall as the label, the image sits 7 units right of
                // the handle and the label is centred on the image's right edge, then shifted by
                // SPACING. Otherwise the label is placed SPACING right of the image at the
                // handle's top, and the image is moved so its right-centre touches the label's
                // left-centre.
                if (image.Height >= label.Height)
                {
                    // image to the right of the handle, label to the right of the image
                    image.Position = new PointF(Handle.Right + 7f, Handle.Top);
                    label.SetSpotLocation(LeftCenter, image, RightCenter);
                    label.Position = new PointF(label.Position.X + SPACING, label.Position.Y);
                    return;
                }

                // label to the right of the image, image aligned to the left of the label
                label.Position = new PointF(Image.Right + SPACING, Handle.Top);
                image.SetSpotLocation(RightCenter, label, LeftCenter);
            }
        }

        /// <summary>
        /// sets width of each assignment item and text element in the list
        /// </summary>
        public override void SetItemWidth(float width)
        {
            // Narrows the width by the list's margins before it is passed to the children.
            width = width - (List.TopLeftMargin.Width - List.BottomRightMargin.Width);

            // adjust the rest of the children
            foreach (GoObject go in List)
            {
                // Assignment items size themselves recursively. Plain text is set to the width and
                // trimmed with an ellipsis. Any other child keeps its size.
                if (go is GoAssignmentNodeItem)
                {
                    ((GoAssignmentNodeItem)go).SetItemWidth(width);
                    continue;
                }

                if (go is GoText)
                {
                    GoText text = go as GoText;
                    text.Width = width;
                    text.StringTrimming = StringTrimming.EllipsisCharacter;
                }
            }
        }

        #region IGoCollapsible implmentation

        void IGoCollapsible.Collapse()
        {
            IsExpanded = false;
        }

        /// <summary>
        /// Always collapsible; assigning this property has no effect.
        /// </summary>
        bool IGoCollapsible.Collapsible { get { return true; } set { } }

        void IGoCollapsible.Expand()
        {
            IsExpanded = true;
        }

        public void Expand()
        {
            IsExpanded = true;
        }

        /// <summary>
        /// Expanded only while the group has more than three children and the list is visible.
        /// Setting true on a group with three or fewer children makes the list visible, but this
        /// still reads false.
        /// </summary>
        public bool IsExpanded
        {
            get { return Count > 3 && List.Visible; }
            protected set
            {
                // The list is also removed from printing when collapsed, so printouts match the
                // screen.
                List.Visible = value;
                List.Printable = value;

                // Bounds are marked invalid and recomputed, so the new collapsed or expanded size
                // takes effect at once.
                InvalidBounds = true;
                Bounds = ComputeBounds();

                // if the parent is an assignment node then refresh the manager
                if (ParentNode is GoAssignmentNode)
                    ((GoAssignmentNode)ParentNode).Data.CommandView.Manager.Refresh();
            }
        }

        #endregion
    }

    /// <summary>
    /// GoNestedTriageItem is a non-working nested element that only stores information and is expandable and collapsible to list its contents.
    /// Represents a group of links of patients for a given triage. GoNestedTriageItem is not a working object.
    /// </summary>
    sealed class GoNestedTriageItem : GoNestedNodeItem, IGoCommandResource
    {
        /// <summary>
        /// The id is always the same as the name, which is used for both.
        /// </summary>
        readonly string id;
        readonly string name;
        readonly CommandPatientTriage triage;

        public GoNestedTriageItem(string name, CommandPatientTriage triage) : base()
        {
            this.id = name;
            this.triage = triage;
            this.name = name;

            // The icon path is chosen with the Team resource type, this group's triage and
            // FireService.
            Image.Name = GoCommandViewManager.GetResourceImagePath(CommandResourceType.Team, triage, CommandOrganizationType.FireService);    
        }

        /// <summary>
        /// With an empty list the item removes itself from its parent and still sets its label, to
        /// for example "Red (0)". Three members give "Red (3)".
        /// </summary>
        public void UpdateLabel()
        {
            if (List.Count == 0)
                Remove();

            TextObject.Text = name + " (" + List.Count + ")";
        }

        #region IGoCommandResource implementation

        ItemType IGoCommandResource.SourceType { get { return ItemType.Victim; } }

        string IGoCommandResource.Text { get { return name; } }
        CommandPatientTriage IGoCommandResource.Triage { get { return triage; } }

        #endregion

        #region Public Properties

        public string ID { get { return id; } }

        #endregion
    }


    public sealed class GoNestedTeamItem : GoNestedNodeItem, IGoCommandParent, IGoCommandResource
    {
        readonly GoParentData _data;

        bool _showHighlight;
        bool _selected;

        /// <summary>
        /// A null data object is rejected because the label, ID and text are all read from it.
        /// </summary>
        public GoNestedTeamItem(GoParentData data)
            : base()
        {
            if (data == null) throw new ArgumentNullException("data");

            this._data = data;
            // Any count setter on the data raises CountsChanged, which re-renders the label. The
            // handler keeps this item referenced from the data object.
            _data.CountsChanged += (sender, e) => { UpdateLabel(); };
            // Overrides the base default so teams can be selected.
            Selectable = true;
            UpdateLabel();
        }

        /// <summary>
        /// Paint the background of the selected object
        /// </summary>
        public override void Paint(Graphics g, GoView view)
        {
            // The dark green fill is drawn before the base paint, so the label text (white when
            // selected) lands on top of it. The brush is disposed after each paint.
            if (TextObject != null && _selected)
            {
                using (Brush b = new SolidBrush(Color.FromArgb(1, 106, 58)))
                {
                    g.FillRectangle(b, TextObject.Bounds);
                }
            }

            base.Paint(g, view);
        }


        public void UpdateLabel()
        {
            // When Name and ID are ordinally equal, only one is shown, for example "Engine  (4)".
            // Otherwise both appear, as "Engine  [E1]  (4)". The count is TotalChildPersonnel from
            // the data, not the number of list entries.
            if (_data != null && string.Equals(_data.Name, _data.ID, StringComparison.Ordinal))
                TextObject.Text = _data.Name + "  (" + _data.TotalChildPersonnel + ")";
            else
                TextObject.Text = _data.Name + "  [" + _data.ID + "]  (" + _data.TotalChildPersonnel + ")";
        }

        /// <summary>
        /// Checks if any of its children are teams, if so it returns true
        /// </summary>
        public bool HasChildTeam()
        {
            // Looks only at direct list children, not at teams nested deeper.
            foreach (GoObject item in List)
                if (item is GoNestedTeamItem)
                    return true;
            return false;
        }

        #region IGoCommandResource implementation

        ItemType IGoCommandResource.SourceType { get { return ItemType.Team; } }

        string IGoCommandResource.Text { get { return _data.Name; } }
        string IGoCommandResource.ID { get { return _data.ID; } }
        CommandPatientTriage IGoCommandResource.Triage { get { return CommandPatientTriage.Unknown; } }

        #endregion


        #region IGoCommandParent implementation

        /// <summary>
        /// Each add or remove goes through the sorted list, then refreshes the label and recomputes
        /// bounds so the group's size follows its contents.
        /// </summary>
        void IGoCommandParent.AddItem(GoAssignmentNodeItem item)
        {
            List.Add(item);
            UpdateLabel();
            this.Bounds = ComputeBounds();
        }

        void IGoCommandParent.AddTeam(GoNestedTeamItem team)
        {
            List.Add(team);
            UpdateLabel();
            this.Bounds = ComputeBounds();
        }

        public GoParentData Data { get { return _data; } }

        void IGoCommandParent.MakeChildrenVisible()
        {
            IsExpanded = true;
        }

        /// <summary>
        /// Intentionally does nothing for teams.
        /// </summary>
        void IGoCommandParent.RefreshChildren() { }

        void IGoCommandParent.RemoveItem(GoAssignmentNodeItem item)
        {
            List.Remove(item);
            UpdateLabel();
            this.Bounds = ComputeBounds();
        }

        void IGoCommandParent.RemoveTeam(GoNestedTeamItem team)
        {
            List.Remove(team);
            UpdateLabel();
            this.Bounds = ComputeBounds();
        }

        bool IGoCommandParent.Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                // Acts only on a real change, so repeated assignments do not recolour or
                // invalidate views.
                if (value != _selected)
                {
                    _selected = value;
                    TextObject.TextColor = _selected ? Color.White : Color.Black;

                    InvalidateViews();
                }
            }
        }

        bool IGoCommandParent.ShowHighlight
        {
            get
            {
                return _showHighlight;
            }
            set
            {
                if (value != _showHighlight)
                {
                    _showHighlight = value;
                    // The highlight is shown as a border around the label.
                    TextObject.Bordered = _showHighlight;
                    InvalidateViews();
                }
            }
        }

        #endregion
    }
}
