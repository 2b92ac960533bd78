// Stand-in for the commercial Northwoods GoDiagram library (Northwoods.Go), which can't be had here.
// GoObject: the base of every diagram object (bounds, spots, flags, parent group, document), written
// from what 029 (Elledor.UIControls.Diagram.WinGo) calls and overrides.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Northwoods.Go
{
    /// <summary>Where an input gesture is (only passed to DoResize here).</summary>
    public enum GoInputState
    {
        Start,
        Continue,
        Finish,
        Cancel
    }

    /// <summary>Mouse input in document coordinates.</summary>
    public class GoInputEventArgs : EventArgs
    {
        public GoInputEventArgs(PointF docPoint, MouseEventArgs mouseEventArgs)
        {
            DocPoint = docPoint;
            MouseEventArgs = mouseEventArgs;
        }

        public PointF DocPoint { get; private set; }
        public MouseEventArgs MouseEventArgs { get; private set; }
    }

    /// <summary>Mouse input on a document object.</summary>
    public class GoObjectEventArgs : GoInputEventArgs
    {
        public GoObjectEventArgs(GoObject obj, PointF docPoint, MouseEventArgs mouseEventArgs)
            : base(docPoint, mouseEventArgs)
        {
            GoObject = obj;
        }

        public GoObject GoObject { get; private set; }
    }

    [Serializable]
    public class GoObject
    {
        // Spots: points on an object's bounds.
        public const int NoSpot = 0;
        public const int TopLeft = 1;
        public const int TopCenter = 2;
        public const int TopRight = 3;
        public const int MiddleLeft = 4;
        public const int Middle = 5;
        public const int MiddleRight = 6;
        public const int BottomLeft = 7;
        public const int BottomCenter = 8;
        public const int BottomRight = 9;
        public const int LeftCenter = MiddleLeft;
        public const int RightCenter = MiddleRight;

        private RectangleF myBounds;
        private bool myVisible = true;
        internal GoGroup myParent;
        internal GoDocument myDocument;

        public GoObject()
        {
            Printable = true;
            Selectable = true;
            Deletable = true;
            Resizable = true;
            Reshapable = true;
            Editable = true;
        }

        #region Bounds

        public RectangleF Bounds
        {
            get { return myBounds; }
            set
            {
                if (value == myBounds)
                    return;
                RectangleF old = myBounds;
                myBounds = value;
                OnBoundsChanged(old);
                if (myParent != null)
                    myParent.OnChildBoundsChanged(this);
                InvalidateViews();
            }
        }

        /// <summary>Sets the bounds without the own reaction (a group does not move its children).</summary>
        internal void SetBoundsOnly(RectangleF value)
        {
            if (value == myBounds)
                return;
            myBounds = value;
            if (myParent != null)
                myParent.OnChildBoundsChanged(this);
            InvalidateViews();
        }

        /// <summary>Called after the bounds changed; groups move their children, ports re-route their links.</summary>
        protected virtual void OnBoundsChanged(RectangleF old)
        {
        }

        /// <summary>The bounds this object should have; plain objects keep theirs.</summary>
        protected virtual RectangleF ComputeBounds()
        {
            return myBounds;
        }

        public PointF Position
        {
            get { return myBounds.Location; }
            set { Bounds = new RectangleF(value, myBounds.Size); }
        }

        /// <summary>The point that places the object; the top-left corner unless a class says otherwise.</summary>
        public virtual PointF Location
        {
            get { return Position; }
            set { Position = value; }
        }

        public SizeF Size
        {
            get { return myBounds.Size; }
            set { Bounds = new RectangleF(myBounds.Location, value); }
        }

        public float Width
        {
            get { return myBounds.Width; }
            set { Bounds = new RectangleF(myBounds.X, myBounds.Y, value, myBounds.Height); }
        }

        public float Height
        {
            get { return myBounds.Height; }
            set { Bounds = new RectangleF(myBounds.X, myBounds.Y, myBounds.Width, value); }
        }

        public float Left
        {
            get { return myBounds.X; }
            set { Position = new PointF(value, myBounds.Y); }
        }

        public float Top
        {
            get { return myBounds.Y; }
            set { Position = new PointF(myBounds.X, value); }
        }

        public float Right
        {
            get { return myBounds.Right; }
        }

        public float Bottom
        {
            get { return myBounds.Bottom; }
        }

        public PointF Center
        {
            get { return new PointF(myBounds.X + myBounds.Width / 2f, myBounds.Y + myBounds.Height / 2f); }
        }

        public static RectangleF MakeRect(float value)
        {
            return new RectangleF(value, 0f, 0f, 0f);
        }

        public PointF GetSpotLocation(int spot)
        {
            RectangleF b = myBounds;
            switch (spot)
            {
                case TopLeft: return new PointF(b.Left, b.Top);
                case TopCenter: return new PointF(b.Left + b.Width / 2f, b.Top);
                case TopRight: return new PointF(b.Right, b.Top);
                case MiddleLeft: return new PointF(b.Left, b.Top + b.Height / 2f);
                case MiddleRight: return new PointF(b.Right, b.Top + b.Height / 2f);
                case BottomLeft: return new PointF(b.Left, b.Bottom);
                case BottomCenter: return new PointF(b.Left + b.Width / 2f, b.Bottom);
                case BottomRight: return new PointF(b.Right, b.Bottom);
                default: return Center;
            }
        }

        /// <summary>Moves the object so that its spot lies on the point.</summary>
        public void SetSpotLocation(int spot, PointF point)
        {
            PointF now = GetSpotLocation(spot);
            Position = new PointF(myBounds.X + point.X - now.X, myBounds.Y + point.Y - now.Y);
        }

        /// <summary>Moves the object so that its spot lies on the other object's spot.</summary>
        public void SetSpotLocation(int spot, GoObject obj, int otherSpot)
        {
            SetSpotLocation(spot, obj.GetSpotLocation(otherSpot));
        }

        #endregion

        #region Flags and appearance

        public bool Visible
        {
            get { return myVisible; }
            set
            {
                if (myVisible == value)
                    return;
                myVisible = value;
                if (myParent != null)
                    myParent.OnChildBoundsChanged(this);
                InvalidateViews();
            }
        }

        public bool Printable { get; set; }
        public bool Selectable { get; set; }
        public bool Deletable { get; set; }
        public bool Resizable { get; set; }
        public bool Reshapable { get; set; }
        public bool Editable { get; set; }
        /// <summary>
        /// Initializing is only stored in this stub and nothing here reads it, whereas in GoDiagram
        /// setting it suppresses change notifications while the object is being set up.
        /// </summary>
        public bool Initializing { get; set; }
        public bool Shadowed { get; set; }
        public Pen Pen { get; set; }
        public Brush Brush { get; set; }

        /// <summary>True when this object and every group holding it are visible.</summary>
        public bool CanView()
        {
            for (GoObject o = this; o != null; o = o.myParent)
                if (!o.myVisible)
                    return false;
            return true;
        }

        #endregion

        #region Structure

        public GoGroup Parent
        {
            get { return myParent; }
        }

        /// <summary>The nearest group holding this object that is a node.</summary>
        public GoNode ParentNode
        {
            get
            {
                for (GoGroup g = myParent; g != null; g = g.myParent)
                    if (g is GoNode)
                        return (GoNode)g;
                return null;
            }
        }

        public GoObject TopLevelObject
        {
            get
            {
                GoObject o = this;
                while (o.myParent != null)
                    o = o.myParent;
                return o;
            }
        }

        public GoDocument Document
        {
            get { return TopLevelObject.myDocument; }
        }

        public bool IsChildOf(GoObject group)
        {
            for (GoGroup g = myParent; g != null; g = g.myParent)
                if (g == group)
                    return true;
            return false;
        }

        /// <summary>Takes the object out of its group or document.</summary>
        public void Remove()
        {
            if (myParent != null)
                myParent.Remove(this);
            else if (myDocument != null)
                myDocument.Remove(this);
        }

        /// <summary>A copy of this object that belongs nowhere; groups copy their children.</summary>
        public virtual GoObject CopyObject()
        {
            GoObject copy = (GoObject)MemberwiseClone();
            copy.myParent = null;
            copy.myDocument = null;
            return copy;
        }

        #endregion

        #region Change notification

        public void InvalidateViews()
        {
            GoDocument doc = Document;
            if (doc != null)
                doc.InvalidateViews();
        }

        public virtual void Changed(int subhint, int oldI, object oldVal, RectangleF oldRect, int newI, object newVal, RectangleF newRect)
        {
            // Changed here only repaints the views, whereas in GoDiagram it also reports the
            // change to the document, which raises its Changed event.
            InvalidateViews();
        }

        #endregion

        #region Painting, picking, gestures

        public virtual void Paint(Graphics g, GoView view)
        {
        }

        public virtual void PaintDecoration(Graphics g, GoView view)
        {
        }

        /// <summary>The object the view outlines when this one is selected.</summary>
        public virtual GoObject SelectionObject
        {
            get { return this; }
        }

        /// <summary>True when the document point lies on the object.</summary>
        public virtual bool ContainsPoint(PointF p)
        {
            return myBounds.Contains(p);
        }

        public virtual void DoMove(GoView view, PointF origLoc, PointF newLoc)
        {
            Location = newLoc;
        }

        public virtual void DoResize(GoView view, RectangleF origRect, PointF newPoint, int whichHandle, GoInputState evttype, SizeF min, SizeF max)
        {
            Bounds = ComputeResize(origRect, newPoint, whichHandle, min, max, true);
        }

        /// <summary>The rectangle that results from dragging a handle (a spot) to the point, within min and max size.</summary>
        public virtual RectangleF ComputeResize(RectangleF origRect, PointF newPoint, int handle, SizeF min, SizeF max, bool reshape)
        {
            // The reshape argument is ignored in this stub, so width and height are clamped
            // independently, whereas in GoDiagram a false reshape keeps the aspect ratio of
            // origRect.
            float left = origRect.Left, top = origRect.Top, right = origRect.Right, bottom = origRect.Bottom;
            switch (handle)
            {
                case TopLeft: left = newPoint.X; top = newPoint.Y; break;
                case TopCenter: top = newPoint.Y; break;
                case TopRight: right = newPoint.X; top = newPoint.Y; break;
                case MiddleLeft: left = newPoint.X; break;
                case MiddleRight: right = newPoint.X; break;
                case BottomLeft: left = newPoint.X; bottom = newPoint.Y; break;
                case BottomCenter: bottom = newPoint.Y; break;
                case BottomRight: right = newPoint.X; bottom = newPoint.Y; break;
            }
            float w = Math.Max(min.Width, Math.Min(max.Width, right - left));
            float h = Math.Max(min.Height, Math.Min(max.Height, bottom - top));
            // The edge that was not dragged stays put.
            if (left != origRect.Left)
                left = right - w;
            if (top != origRect.Top)
                top = bottom - h;
            return new RectangleF(left, top, w, h);
        }

        public virtual bool OnHover(GoInputEventArgs evt, GoView view)
        {
            return false;
        }

        public virtual bool OnEnterLeave(GoObject from, GoObject to, GoView view)
        {
            return false;
        }

        #endregion
    }
}
