// Stand-in for the commercial Northwoods GoDiagram library (Northwoods.Go), which can't be had here.
// Mouse tools a GoView can be switched to (GoView.Tool): rubber-band selection, rubber-band zoom, and the
// new-link tool 029 constructs. A tool gives the mouse back to the view after one gesture.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Northwoods.Go
{
    public abstract class GoTool
    {
        protected GoTool(GoView view)
        {
            View = view;
        }

        public GoView View { get; private set; }

        internal virtual void DoMouseDown(MouseEventArgs e, PointF docPoint)
        {
        }

        internal virtual void DoMouseMove(MouseEventArgs e, PointF docPoint)
        {
        }

        internal virtual void DoMouseUp(MouseEventArgs e, PointF docPoint)
        {
        }

        /// <summary>Paints the tool's feedback in view coordinates.</summary>
        internal virtual void Paint(Graphics g)
        {
        }

        protected void StopTool()
        {
            if (View.Tool == this)
                View.Tool = null;
        }
    }

    /// <summary>Drag a box; the objects inside it are selected.</summary>
    public class GoToolRubberBanding : GoTool
    {
        private Point? myStart;
        private Rectangle myBox;
        private PointF myDocStart;

        public GoToolRubberBanding(GoView view)
            : base(view)
        {
        }

        public bool Modal { get; set; }
        public bool AutoScrolling { get; set; }

        internal override void DoMouseDown(MouseEventArgs e, PointF docPoint)
        {
            if (e.Button != MouseButtons.Left)
                return;
            myStart = e.Location;
            myDocStart = docPoint;
            myBox = Rectangle.Empty;
        }

        internal override void DoMouseMove(MouseEventArgs e, PointF docPoint)
        {
            if (myStart == null)
                return;
            Point s = myStart.Value;
            myBox = Rectangle.FromLTRB(Math.Min(s.X, e.X), Math.Min(s.Y, e.Y), Math.Max(s.X, e.X), Math.Max(s.Y, e.Y));
            View.Invalidate();
        }

        internal override void DoMouseUp(MouseEventArgs e, PointF docPoint)
        {
            if (myStart == null)
                return;
            myStart = null;
            RectangleF box = RectangleF.FromLTRB(Math.Min(myDocStart.X, docPoint.X), Math.Min(myDocStart.Y, docPoint.Y),
                                                 Math.Max(myDocStart.X, docPoint.X), Math.Max(myDocStart.Y, docPoint.Y));
            myBox = Rectangle.Empty;
            StopTool();
            DoRubberBand(box);
            View.Invalidate();
        }

        internal override void Paint(Graphics g)
        {
            if (myStart != null && myBox.Width > 0 && myBox.Height > 0)
                using (Pen pen = new Pen(Color.Black) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot })
                    g.DrawRectangle(pen, myBox);
        }

        /// <summary>Selects the selectable top-level objects lying wholly inside the box.</summary>
        protected virtual void DoRubberBand(RectangleF box)
        {
            View.Selection.Clear();
            foreach (GoObject obj in View.Document)
                if (obj.Visible && obj.Selectable && box.Contains(obj.Bounds))
                    View.Selection.Add(obj);
        }
    }

    /// <summary>Drag a box; the view zooms so that the box fills it.</summary>
    public class GoToolZooming : GoToolRubberBanding
    {
        public GoToolZooming(GoView view)
            : base(view)
        {
        }

        protected override void DoRubberBand(RectangleF box)
        {
            if (box.Width <= 0f || box.Height <= 0f)
                return;
            Size s = View.ClientSize;
            View.DocScale = Math.Min(s.Width / box.Width, s.Height / box.Height);
            View.DocPosition = box.Location;
        }
    }

    /// <summary>The new-link tool: 029 constructs it but never makes it a view's Tool, so it does nothing here.</summary>
    public class GoToolLinkingNew : GoTool
    {
        public GoToolLinkingNew(GoView view)
            : base(view)
        {
        }
    }
}
