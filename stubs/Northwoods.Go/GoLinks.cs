// Stand-in for the commercial Northwoods GoDiagram library (Northwoods.Go), which can't be had here.
// Ports and links: a GoLink joins two GoPorts and is routed (straight or orthogonal) between spots on the
// ports' bounds, re-routed when a port moves. Only the members 029 uses.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Northwoods.Go
{
    public enum GoPortStyle
    {
        None
    }

    public enum GoLinkAdjustingStyle
    {
        Calculate
    }

    public interface IGoPort
    {
        GoObject GoObject { get; }
        GoNode Node { get; }
    }

    public interface IGoLink
    {
        GoObject GoObject { get; }
        IGoPort FromPort { get; set; }
        IGoPort ToPort { get; set; }
        GoNode FromNode { get; }
        GoNode ToNode { get; }
    }

    /// <summary>Where links attach to a node; it is not painted.</summary>
    [Serializable]
    public class GoPort : GoObject, IGoPort
    {
        private List<GoLink> myLinks = new List<GoLink>();
        private float myEndSegmentLength = 10f;

        public GoPort()
        {
            Selectable = false;
            Style = GoPortStyle.None;
        }

        public GoPortStyle Style { get; set; }

        /// <summary>The length of a link's first/last segment, straight out of the port.</summary>
        public virtual float EndSegmentLength
        {
            get { return myEndSegmentLength; }
            set { myEndSegmentLength = value; }
        }

        /// <summary>The spot links leave from (NoSpot: the side facing the other end).</summary>
        public int FromSpot { get; set; }

        /// <summary>The spot links arrive at (NoSpot: the side facing the other end).</summary>
        public int ToSpot { get; set; }

        public GoObject GoObject
        {
            get { return this; }
        }

        public GoNode Node
        {
            get { return ParentNode; }
        }

        internal List<GoLink> LinkList
        {
            get { return myLinks; }
        }

        protected override void OnBoundsChanged(RectangleF old)
        {
            foreach (GoLink link in myLinks.ToArray())
                link.CalculateStroke();
        }

        public override bool ContainsPoint(PointF p)
        {
            return false;
        }

        public override GoObject CopyObject()
        {
            GoPort copy = (GoPort)base.CopyObject();
            copy.myLinks = new List<GoLink>();
            return copy;
        }
    }

    /// <summary>A line between two ports.</summary>
    [Serializable]
    public class GoLink : GoObject, IGoLink
    {
        private IGoPort myFromPort;
        private IGoPort myToPort;
        private PointF[] myPoints = new PointF[0];
        private bool myRouting;

        public GoLink()
        {
            Pen = Pens.Black;
        }

        public GoObject GoObject
        {
            get { return this; }
        }

        public IGoPort FromPort
        {
            get { return myFromPort; }
            set { Attach(ref myFromPort, value); }
        }

        public IGoPort ToPort
        {
            get { return myToPort; }
            set { Attach(ref myToPort, value); }
        }

        public GoNode FromNode
        {
            get { return myFromPort != null ? myFromPort.Node : null; }
        }

        public GoNode ToNode
        {
            get { return myToPort != null ? myToPort.Node : null; }
        }

        /// <summary>
        /// AvoidsNodes, HighlightWhenSelected, AdjustingStyle and both arrow flags are only stored
        /// in this stub. CalculateStroke and Paint ignore them, while GoDiagram routes orthogonal
        /// links around nodes and draws arrowheads when ToArrow or FromArrow is set.
        /// </summary>
        public bool AvoidsNodes { get; set; }
        public bool Orthogonal { get; set; }
        public bool HighlightWhenSelected { get; set; }
        public GoLinkAdjustingStyle AdjustingStyle { get; set; }
        public bool ToArrow { get; set; }
        public bool FromArrow { get; set; }

        private void Attach(ref IGoPort field, IGoPort port)
        {
            if (field == port)
                return;
            IGoPort old = field;
            field = port;
            if (old is GoPort && old != myFromPort && old != myToPort)
                ((GoPort)old).LinkList.Remove(this);
            Connect();
            CalculateStroke();
        }

        /// <summary>Registers the link with its ports.</summary>
        internal void Connect()
        {
            GoPort f = myFromPort as GoPort, t = myToPort as GoPort;
            if (f != null && !f.LinkList.Contains(this))
                f.LinkList.Add(this);
            if (t != null && !t.LinkList.Contains(this))
                t.LinkList.Add(this);
        }

        internal void Disconnect()
        {
            GoPort f = myFromPort as GoPort, t = myToPort as GoPort;
            if (f != null)
                f.LinkList.Remove(this);
            if (t != null)
                t.LinkList.Remove(this);
        }

        /// <summary>Recomputes the link's points from its ports' current bounds.</summary>
        public virtual void CalculateStroke()
        {
            if (myFromPort == null || myToPort == null)
                return;
            GoObject from = myFromPort.GoObject, to = myToPort.GoObject;
            RectangleF fb = from.Bounds, tb = to.Bounds;
            int fromSpot = ((GoPort)from).FromSpot, toSpot = ((GoPort)to).ToSpot;
            PointF fc = from.Center, tc = to.Center;
            bool vertical = Math.Abs(tc.Y - fc.Y) >= Math.Abs(tc.X - fc.X);
            if (fromSpot == NoSpot)
                fromSpot = vertical ? (tc.Y >= fc.Y ? BottomCenter : TopCenter) : (tc.X >= fc.X ? MiddleRight : MiddleLeft);
            if (toSpot == NoSpot)
                toSpot = vertical ? (tc.Y >= fc.Y ? TopCenter : BottomCenter) : (tc.X >= fc.X ? MiddleLeft : MiddleRight);
            PointF p0 = SpreadPoint((GoPort)from, fromSpot, true);
            PointF p3 = SpreadPoint((GoPort)to, toSpot, false);
            PointF d0 = Direction(fromSpot), d3 = Direction(toSpot);
            PointF[] points;
            if (Orthogonal)
            {
                float s0 = ((GoPort)from).EndSegmentLength, s3 = ((GoPort)to).EndSegmentLength;
                PointF p1 = new PointF(p0.X + d0.X * s0, p0.Y + d0.Y * s0);
                PointF p2 = new PointF(p3.X + d3.X * s3, p3.Y + d3.Y * s3);
                if (d0.Y != 0f)
                {
                    float midY = (p1.Y + p2.Y) / 2f;
                    points = new[] { p0, new PointF(p0.X, midY), new PointF(p3.X, midY), p3 };
                }
                else
                {
                    float midX = (p1.X + p2.X) / 2f;
                    points = new[] { p0, new PointF(midX, p0.Y), new PointF(midX, p3.Y), p3 };
                }
            }
            else
            {
                points = new[] { p0, p3 };
            }
            myPoints = points;
            RectangleF b = new RectangleF(points[0], SizeF.Empty);
            foreach (PointF p in points)
                b = RectangleF.Union(b, new RectangleF(p, SizeF.Empty));
            float w = Pen != null ? Pen.Width : 1f;
            b.Inflate(w, w);
            myRouting = true;
            try
            {
                Bounds = b;
            }
            finally
            {
                myRouting = false;
            }
            InvalidateViews();
        }

        private static PointF Direction(int spot)
        {
            switch (spot)
            {
                case TopCenter: return new PointF(0f, -1f);
                case BottomCenter: return new PointF(0f, 1f);
                case MiddleLeft: return new PointF(-1f, 0f);
                case MiddleRight: return new PointF(1f, 0f);
                default: return new PointF(0f, 0f);
            }
        }

        /// <summary>The spot on the port; with LinkPointsSpread, the links on one side share it out in order.</summary>
        private PointF SpreadPoint(GoPort port, int spot, bool fromEnd)
        {
            PointF p = port.GetSpotLocation(spot);
            GoBoxNode node = port.Node as GoBoxNode;
            if (node == null || !node.LinkPointsSpread || (spot != TopCenter && spot != BottomCenter && spot != MiddleLeft && spot != MiddleRight))
                return p;
            bool horizontalSide = spot == TopCenter || spot == BottomCenter;
            List<GoLink> side = new List<GoLink>();
            foreach (GoLink l in port.LinkList)
                if ((fromEnd ? l.FromPort : l.ToPort) == port && l.myToPort != null && l.myFromPort != null)
                    side.Add(l);
            if (side.Count < 2)
                return p;
            side.Sort((a, b) =>
            {
                PointF ca = (fromEnd ? a.myToPort : a.myFromPort).GoObject.Center;
                PointF cb = (fromEnd ? b.myToPort : b.myFromPort).GoObject.Center;
                return horizontalSide ? ca.X.CompareTo(cb.X) : ca.Y.CompareTo(cb.Y);
            });
            float f = (side.IndexOf(this) + 1f) / (side.Count + 1f);
            RectangleF r = port.Bounds;
            return horizontalSide ? new PointF(r.Left + r.Width * f, p.Y) : new PointF(p.X, r.Top + r.Height * f);
        }

        protected override void OnBoundsChanged(RectangleF old)
        {
            if (myRouting)
                return;
            float dx = Bounds.X - old.X, dy = Bounds.Y - old.Y;
            for (int i = 0; i < myPoints.Length; i++)
                myPoints[i] = new PointF(myPoints[i].X + dx, myPoints[i].Y + dy);
        }

        public override void Paint(Graphics g, GoView view)
        {
            if (myPoints.Length >= 2 && Pen != null)
                g.DrawLines(Pen, myPoints);
        }

        public override bool ContainsPoint(PointF p)
        {
            float tol = (Pen != null ? Pen.Width / 2f : 0.5f) + 2f;
            for (int i = 0; i + 1 < myPoints.Length; i++)
            {
                PointF a = myPoints[i], b = myPoints[i + 1];
                float dx = b.X - a.X, dy = b.Y - a.Y, len = dx * dx + dy * dy;
                float t = len > 0f ? Math.Max(0f, Math.Min(1f, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len)) : 0f;
                float ex = a.X + t * dx - p.X, ey = a.Y + t * dy - p.Y;
                if (ex * ex + ey * ey <= tol * tol)
                    return true;
            }
            return false;
        }

        public override GoObject CopyObject()
        {
            GoLink copy = (GoLink)base.CopyObject();
            copy.myFromPort = null;
            copy.myToPort = null;
            copy.myPoints = new PointF[0];
            return copy;
        }
    }
}
