// Stand-in for the commercial Northwoods GoDiagram library (Northwoods.Go), which can't be had here.
// Nodes (GoNode, GoBoxNode, GoIconicNode), the note balloon (GoBalloon), the link/port enumerators and
// the small interfaces 029 implements, only with the members 029 uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;

namespace Northwoods.Go
{
    /// <summary>A group that can hide and show part of itself (toggled by a GoCollapsibleHandle inside it).</summary>
    public interface IGoCollapsible
    {
        bool Collapsible { get; set; }
        bool IsExpanded { get; }
        void Collapse();
        void Expand();
    }

    /// <summary>A node with a text label.</summary>
    public interface IGoLabeledNode
    {
        GoText Label { get; }
    }

    /// <summary>Marks an object as a labelled part of a node.</summary>
    public interface IGoLabeledPart
    {
    }

    /// <summary>The links of a node (a snapshot taken when it is read, so links may be removed while walking it).</summary>
    public sealed class GoNodeLinkEnumerator : IEnumerable<IGoLink>, IEnumerator<IGoLink>
    {
        private readonly IGoLink[] myLinks;
        private int myIndex = -1;

        internal GoNodeLinkEnumerator(IGoLink[] links)
        {
            myLinks = links;
        }

        public int Count
        {
            get { return myLinks.Length; }
        }

        public IGoLink Current
        {
            get { return myIndex >= 0 && myIndex < myLinks.Length ? myLinks[myIndex] : null; }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public bool MoveNext()
        {
            if (myIndex < myLinks.Length)
                myIndex++;
            return myIndex < myLinks.Length;
        }

        public void Reset()
        {
            myIndex = -1;
        }

        public void Dispose()
        {
        }

        public GoNodeLinkEnumerator GetEnumerator()
        {
            return new GoNodeLinkEnumerator(myLinks);
        }

        IEnumerator<IGoLink> IEnumerable<IGoLink>.GetEnumerator()
        {
            return GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>The ports of a node.</summary>
    public sealed class GoNodePortEnumerator : IEnumerable<IGoPort>, IEnumerator<IGoPort>
    {
        private readonly IGoPort[] myPorts;
        private int myIndex = -1;

        internal GoNodePortEnumerator(IGoPort[] ports)
        {
            myPorts = ports;
        }

        public int Count
        {
            get { return myPorts.Length; }
        }

        public IGoPort Current
        {
            get { return myIndex >= 0 && myIndex < myPorts.Length ? myPorts[myIndex] : null; }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public bool MoveNext()
        {
            if (myIndex < myPorts.Length)
                myIndex++;
            return myIndex < myPorts.Length;
        }

        public void Reset()
        {
            myIndex = -1;
        }

        public void Dispose()
        {
        }

        public GoNodePortEnumerator GetEnumerator()
        {
            return new GoNodePortEnumerator(myPorts);
        }

        IEnumerator<IGoPort> IEnumerable<IGoPort>.GetEnumerator()
        {
            return GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>A group that links connect to through its ports.</summary>
    [Serializable]
    public class GoNode : GoGroup
    {
        public GoNodePortEnumerator Ports
        {
            get
            {
                List<IGoPort> ports = new List<IGoPort>();
                CollectPorts(this, ports);
                return new GoNodePortEnumerator(ports.ToArray());
            }
        }

        private static void CollectPorts(GoGroup group, List<IGoPort> ports)
        {
            foreach (GoObject child in group.Children)
            {
                if (child is IGoPort)
                    ports.Add((IGoPort)child);
                else if (child is GoGroup && !(child is GoNode))
                    CollectPorts((GoGroup)child, ports);
            }
        }

        /// <summary>Every link at any of this node's ports.</summary>
        public GoNodeLinkEnumerator Links
        {
            get { return new GoNodeLinkEnumerator(CollectLinks(true, true)); }
        }

        /// <summary>The links coming in from other nodes (this node is their ToNode).</summary>
        public GoNodeLinkEnumerator SourceLinks
        {
            get { return new GoNodeLinkEnumerator(CollectLinks(false, true)); }
        }

        /// <summary>The links going out to other nodes (this node is their FromNode).</summary>
        public GoNodeLinkEnumerator DestinationLinks
        {
            get { return new GoNodeLinkEnumerator(CollectLinks(true, false)); }
        }

        private IGoLink[] CollectLinks(bool outgoing, bool incoming)
        {
            List<IGoLink> links = new List<IGoLink>();
            foreach (IGoPort port in Ports)
            {
                GoPort p = port as GoPort;
                if (p == null)
                    continue;
                foreach (GoLink link in p.LinkList)
                {
                    if (links.Contains(link))
                        continue;
                    if ((outgoing && link.FromPort == port) || (incoming && link.ToPort == port))
                        links.Add(link);
                }
            }
            return links.ToArray();
        }
    }

    /// <summary>A node made of a body (from CreateBody) with one port around it.</summary>
    [Serializable]
    public class GoBoxNode : GoNode
    {
        private GoObject myBody;
        private GoPort myPort;
        private SizeF myPortBorderMargin = new SizeF(4f, 4f);

        public GoBoxNode()
        {
            // The body comes from the virtual CreateBody, which runs before the subclass constructor.
            myBody = CreateBody();
            if (myBody != null)
                Add(myBody);
            Port = new GoPort();
        }

        protected virtual GoObject CreateBody()
        {
            GoRectangle rect = new GoRectangle();
            rect.Selectable = false;
            rect.Brush = Brushes.White;
            rect.Size = new SizeF(60f, 40f);
            return rect;
        }

        public GoObject Body
        {
            get { return myBody; }
        }

        public GoPort Port
        {
            get { return myPort; }
            set
            {
                if (myPort == value)
                    return;
                if (myPort != null)
                    Remove(myPort);
                myPort = value;
                if (myPort != null)
                {
                    myPort.Selectable = false;
                    // The port lies behind the body.
                    InsertBefore(myBody, myPort);
                }
            }
        }

        public SizeF PortBorderMargin
        {
            get { return myPortBorderMargin; }
            set { myPortBorderMargin = value; ChildrenChanged(null); }
        }

        /// <summary>Links at one side of the port are spread along it instead of meeting in one point.</summary>
        public bool LinkPointsSpread { get; set; }

        public override void LayoutChildren(GoObject childchanged)
        {
            FitPort();
        }

        internal override void BeforeUpdateBounds()
        {
            FitPort();
        }

        private void FitPort()
        {
            if (myPort == null || myBody == null)
                return;
            RectangleF b = myBody.Bounds;
            b.Inflate(myPortBorderMargin);
            myPort.Bounds = b;
        }

        internal override void CopyFixup(Dictionary<GoObject, GoObject> map)
        {
            myBody = Mapped(map, myBody);
            myPort = Mapped(map, myPort);
        }
    }

    /// <summary>A node shown as an icon (from a ResourceManager) with an optional label below it; its Location is the icon's centre.</summary>
    [Serializable]
    public class GoIconicNode : GoNode
    {
        private GoImage myIcon;
        private GoText myLabel;

        public void Initialize(ResourceManager res, string iconname, string name)
        {
            if (myIcon != null)
                Remove(myIcon);
            if (myLabel != null)
                Remove(myLabel);
            myLabel = null;
            // This stub adds no port, so Ports stays empty and no link can attach to the node.
            // GoDiagram's GoIconicNode also makes a port over the icon.
            myIcon = new GoImage();
            myIcon.Selectable = false;
            myIcon.LoadResource(res, iconname);
            if (myIcon.Width <= 0f || myIcon.Height <= 0f)
                myIcon.Size = new SizeF(32f, 32f);
            Add(myIcon);
            if (name != null)
                Text = name;
        }

        public GoImage Icon
        {
            get { return myIcon; }
        }

        public GoText Label
        {
            get { return myLabel; }
        }

        public string Text
        {
            get { return myLabel != null ? myLabel.Text : string.Empty; }
            set
            {
                if (myLabel == null)
                {
                    myLabel = new GoText();
                    myLabel.Selectable = false;
                    myLabel.Text = value;
                    Add(myLabel);
                }
                else
                {
                    myLabel.Text = value;
                }
            }
        }

        public override PointF Location
        {
            get { return myIcon != null ? myIcon.Center : Center; }
            set
            {
                PointF now = Location;
                Position = new PointF(Left + value.X - now.X, Top + value.Y - now.Y);
            }
        }

        public override void LayoutChildren(GoObject childchanged)
        {
            if (myIcon != null && myLabel != null)
                myLabel.SetSpotLocation(TopCenter, myIcon, BottomCenter);
        }

        internal override void CopyFixup(Dictionary<GoObject, GoObject> map)
        {
            myIcon = Mapped(map, myIcon);
            myLabel = Mapped(map, myLabel);
        }
    }

    /// <summary>A note: a label on a background shape (from CreateBackground) that points at its Anchor.</summary>
    [Serializable]
    public class GoBalloon : GoGroup
    {
        private const float MarginX = 6f;
        private const float MarginY = 4f;
        private const float PointerBase = 16f;
        private GoObject myBackground;
        private GoText myLabel;
        private GoObject myAnchor;

        public GoBalloon()
        {
            myBackground = CreateBackground();
            if (myBackground != null)
                Add(myBackground);
            myLabel = new GoText();
            myLabel.Selectable = false;
            myLabel.Wrapping = true;
            Add(myLabel);
        }

        protected virtual GoObject CreateBackground()
        {
            GoPolygon poly = new GoPolygon();
            poly.Selectable = false;
            poly.Brush = Brushes.LightYellow;
            return poly;
        }

        public GoObject Background
        {
            get { return myBackground; }
        }

        public GoText Label
        {
            get { return myLabel; }
        }

        public string Text
        {
            get { return myLabel.Text; }
            set { myLabel.Text = value; }
        }

        public GoObject Anchor
        {
            get { return myAnchor; }
            set
            {
                myAnchor = value;
                UpdateRoute();
            }
        }

        /// <summary>Where an unanchored balloon's pointer would go, relative to the balloon.</summary>
        public SizeF UnanchoredOffset { get; set; }

        /// <summary>The label area plus the margin (the pointer is outside the bounds).</summary>
        protected override RectangleF ComputeBounds()
        {
            if (myLabel == null)
                return Bounds;
            RectangleF body = myLabel.Bounds;
            body.Inflate(MarginX, MarginY);
            return body;
        }

        public override void LayoutChildren(GoObject childchanged)
        {
            if (childchanged != null && childchanged == myBackground)
                return;
            UpdateRoute();
        }

        protected override void OnBoundsChanged(RectangleF old)
        {
            base.OnBoundsChanged(old);
            UpdateRoute();
        }

        /// <summary>Reshapes the background: a box round the label with a pointer toward the anchor.</summary>
        public void UpdateRoute()
        {
            if (myBackground == null || myLabel == null)
                return;
            RectangleF body = myLabel.Bounds;
            body.Inflate(MarginX, MarginY);
            GoPolygon poly = myBackground as GoPolygon;
            if (poly == null)
            {
                myBackground.Bounds = body;
                return;
            }
            // UnanchoredOffset is ignored here: without an anchor in the same document the
            // background is a plain box. GoDiagram still draws the pointer at that offset.
            PointF? tip = null;
            if (myAnchor != null && myAnchor.Document != null && myAnchor.Document == Document)
            {
                RectangleF a = myAnchor.Bounds;
                PointF c = new PointF(body.X + body.Width / 2f, body.Y + body.Height / 2f);
                PointF t = new PointF(Math.Max(a.Left, Math.Min(a.Right, c.X)), Math.Max(a.Top, Math.Min(a.Bottom, c.Y)));
                if (!body.Contains(t))
                    tip = t;
            }
            poly.SetPoints(Outline(body, tip));
        }

        private static PointF[] Outline(RectangleF b, PointF? tip)
        {
            PointF tl = new PointF(b.Left, b.Top), tr = new PointF(b.Right, b.Top);
            PointF br = new PointF(b.Right, b.Bottom), bl = new PointF(b.Left, b.Bottom);
            if (tip == null)
                return new[] { tl, tr, br, bl };
            PointF t = tip.Value;
            float h = PointerBase / 2f;
            float cy = Math.Max(b.Top + h, Math.Min(b.Bottom - h, t.Y));
            float cx = Math.Max(b.Left + h, Math.Min(b.Right - h, t.X));
            if (t.X < b.Left)
                return new[] { tl, tr, br, bl, new PointF(b.Left, cy + h), t, new PointF(b.Left, cy - h) };
            if (t.X > b.Right)
                return new[] { tl, tr, new PointF(b.Right, cy - h), t, new PointF(b.Right, cy + h), br, bl };
            if (t.Y < b.Top)
                return new[] { tl, new PointF(cx - h, b.Top), t, new PointF(cx + h, b.Top), tr, br, bl };
            return new[] { tl, tr, br, new PointF(cx + h, b.Bottom), t, new PointF(cx - h, b.Bottom), bl };
        }

        internal override void CopyFixup(Dictionary<GoObject, GoObject> map)
        {
            myBackground = Mapped(map, myBackground);
            myLabel = Mapped(map, myLabel);
        }
    }
}
