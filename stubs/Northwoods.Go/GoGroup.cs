// Stand-in for the commercial Northwoods GoDiagram library (Northwoods.Go), which can't be had here.
// GoGroup (an object made of child objects, whose bounds follow its children) and GoListGroup (children
// stacked in a column on a plain background), written from what 029 calls and overrides.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Northwoods.Go
{
    [Serializable]
    public class GoGroup : GoObject, IEnumerable<GoObject>
    {
        private List<GoObject> myChildren = new List<GoObject>();
        // >0 while this group lays out or moves its children: their changes do not call back.
        private int myBusy;

        public int Count
        {
            get { return myChildren.Count; }
        }

        protected bool InvalidBounds { get; set; }

        public bool Contains(GoObject obj)
        {
            return obj != null && obj.myParent == this;
        }

        public virtual void Add(GoObject obj)
        {
            Insert(myChildren.Count, obj);
        }

        /// <summary>Puts the new object just before the existing child (at the end if that is no child).</summary>
        public void InsertBefore(GoObject child, GoObject obj)
        {
            int index = child != null && child.myParent == this ? myChildren.IndexOf(child) : myChildren.Count;
            Insert(index, obj);
        }

        private void Insert(int index, GoObject obj)
        {
            if (obj == null || obj == this)
                return;
            if (obj.myParent != null || obj.myDocument != null)
                obj.Remove();
            myChildren.Insert(Math.Min(index, myChildren.Count), obj);
            obj.myParent = this;
            ChildrenChanged(obj);
        }

        public virtual bool Remove(GoObject obj)
        {
            if (obj == null || obj.myParent != this)
                return false;
            myChildren.Remove(obj);
            obj.myParent = null;
            GoDocument doc = Document;
            if (doc != null)
                doc.ObjectRemoved(obj);
            ChildrenChanged(null);
            return true;
        }

        public IEnumerator<GoObject> GetEnumerator()
        {
            return ((IEnumerable<GoObject>)myChildren.ToArray()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>Lets a subclass place its children after one of them changed (or after an add/remove, with null).</summary>
        public virtual void LayoutChildren(GoObject childchanged)
        {
        }

        /// <summary>The union of the children's bounds; an empty group keeps its bounds.</summary>
        protected override RectangleF ComputeBounds()
        {
            bool any = false;
            RectangleF r = RectangleF.Empty;
            foreach (GoObject child in myChildren)
            {
                if (!IncludeInBounds(child))
                    continue;
                r = any ? RectangleF.Union(r, child.Bounds) : child.Bounds;
                any = true;
            }
            return any ? r : Bounds;
        }

        /// <summary>Lets a class keep a child in step before the bounds are taken (GoBoxNode fits its port).</summary>
        internal virtual void BeforeUpdateBounds()
        {
        }

        internal virtual bool IncludeInBounds(GoObject child)
        {
            return true;
        }

        internal bool IsBusy
        {
            get
            {
                for (GoGroup g = this; g != null; g = g.myParent)
                    if (g.myBusy > 0)
                        return true;
                return false;
            }
        }

        internal void ChildrenChanged(GoObject child)
        {
            myBusy++;
            try
            {
                LayoutChildren(child);
            }
            finally
            {
                myBusy--;
            }
            UpdateBounds();
        }

        internal void OnChildBoundsChanged(GoObject child)
        {
            if (myBusy > 0)
                return;
            // A group above that is laying out its descendants decides where they go.
            if (!IsBusy)
            {
                myBusy++;
                try
                {
                    LayoutChildren(child);
                }
                finally
                {
                    myBusy--;
                }
            }
            UpdateBounds();
        }

        private void UpdateBounds()
        {
            myBusy++;
            try
            {
                BeforeUpdateBounds();
            }
            finally
            {
                myBusy--;
            }
            SetBoundsOnly(ComputeBounds());
            InvalidBounds = false;
        }

        /// <summary>Moving the group moves its children along.</summary>
        protected override void OnBoundsChanged(RectangleF old)
        {
            float dx = Bounds.X - old.X, dy = Bounds.Y - old.Y;
            if (dx == 0f && dy == 0f)
                return;
            myBusy++;
            try
            {
                foreach (GoObject child in myChildren)
                    child.Position = new PointF(child.Left + dx, child.Top + dy);
            }
            finally
            {
                myBusy--;
            }
        }

        /// <summary>Paints the decoration, then every visible child in order.</summary>
        public override void Paint(Graphics g, GoView view)
        {
            PaintDecoration(g, view);
            foreach (GoObject child in myChildren.ToArray())
                if (child.Visible)
                    child.Paint(g, view);
        }


        internal IList<GoObject> Children
        {
            get { return myChildren; }
        }

        public override GoObject CopyObject()
        {
            GoGroup copy = (GoGroup)base.CopyObject();
            copy.myBusy = 0;
            copy.myChildren = new List<GoObject>();
            Dictionary<GoObject, GoObject> map = new Dictionary<GoObject, GoObject>();
            foreach (GoObject child in myChildren)
            {
                GoObject c = child.CopyObject();
                c.myParent = copy;
                copy.myChildren.Add(c);
                map[child] = c;
            }
            copy.CopyFixup(map);
            return copy;
        }

        /// <summary>Points this copy's references to children at the copied children.</summary>
        internal virtual void CopyFixup(Dictionary<GoObject, GoObject> map)
        {
        }

        internal static T Mapped<T>(Dictionary<GoObject, GoObject> map, T obj) where T : GoObject
        {
            GoObject c;
            return obj != null && map.TryGetValue(obj, out c) ? (T)c : obj;
        }
    }

    /// <summary>A group whose visible children are stacked top to bottom on a (rounded) background.</summary>
    [Serializable]
    public class GoListGroup : GoGroup
    {
        private float mySpacing;
        private SizeF myTopLeftMargin = new SizeF(2f, 2f);
        private SizeF myBottomRightMargin = new SizeF(2f, 2f);

        public float Spacing
        {
            get { return mySpacing; }
            set { mySpacing = value; ChildrenChanged(null); }
        }

        public SizeF Corner { get; set; }

        public SizeF TopLeftMargin
        {
            get { return myTopLeftMargin; }
            set { myTopLeftMargin = value; ChildrenChanged(null); }
        }

        public SizeF BottomRightMargin
        {
            get { return myBottomRightMargin; }
            set { myBottomRightMargin = value; ChildrenChanged(null); }
        }

        public override void LayoutChildren(GoObject childchanged)
        {
            float x = Left + myTopLeftMargin.Width;
            float y = Top + myTopLeftMargin.Height;
            foreach (GoObject child in Children)
            {
                if (!child.Visible)
                    continue;
                child.Position = new PointF(x, y);
                y += child.Height + mySpacing;
            }
        }

        internal override bool IncludeInBounds(GoObject child)
        {
            return child.Visible;
        }

        protected override RectangleF ComputeBounds()
        {
            bool any = false;
            RectangleF r = RectangleF.Empty;
            foreach (GoObject child in Children)
            {
                if (!child.Visible)
                    continue;
                r = any ? RectangleF.Union(r, child.Bounds) : child.Bounds;
                any = true;
            }
            if (!any)
                r = new RectangleF(Left + myTopLeftMargin.Width, Top + myTopLeftMargin.Height, 0f, 0f);
            return new RectangleF(r.X - myTopLeftMargin.Width, r.Y - myTopLeftMargin.Height,
                r.Width + myTopLeftMargin.Width + myBottomRightMargin.Width,
                r.Height + myTopLeftMargin.Height + myBottomRightMargin.Height);
        }

        /// <summary>The background: Brush and Pen (none by default) over the bounds, with rounded corners when Corner is set.</summary>
        public override void PaintDecoration(Graphics g, GoView view)
        {
            RectangleF b = Bounds;
            if (b.Width <= 0f || b.Height <= 0f)
                return;
            using (GraphicsPath path = GoShapes.RoundRect(b, Corner))
            {
                if (Brush != null)
                    g.FillPath(Brush, path);
                if (Pen != null)
                    g.DrawPath(Pen, path);
            }
        }
    }
}
