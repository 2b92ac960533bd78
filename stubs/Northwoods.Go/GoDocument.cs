// Stand-in for the commercial Northwoods GoDiagram library (Northwoods.Go), which can't be had here.
// The document (top-level objects in two layers: links below, everything else above), object
// collections and a view's selection. Only the members 029 and 028 use.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Northwoods.Go
{
    public enum GoDocumentValidCycle
    {
        All,
        DestinationTree
    }

    public interface IGoCollection : IEnumerable<GoObject>
    {
        int Count { get; }
        bool Contains(GoObject obj);
        void Add(GoObject obj);
        bool Remove(GoObject obj);
        GoObject[] CopyArray();
    }

    [Serializable]
    public class GoCollection : IGoCollection
    {
        private readonly List<GoObject> myItems = new List<GoObject>();

        public int Count
        {
            get { return myItems.Count; }
        }

        public bool Contains(GoObject obj)
        {
            return obj != null && myItems.Contains(obj);
        }

        public virtual void Add(GoObject obj)
        {
            if (obj != null && !myItems.Contains(obj))
                myItems.Add(obj);
        }

        public virtual bool Remove(GoObject obj)
        {
            return myItems.Remove(obj);
        }

        public virtual void Clear()
        {
            myItems.Clear();
        }

        public GoObject[] CopyArray()
        {
            return myItems.ToArray();
        }

        public IEnumerator<GoObject> GetEnumerator()
        {
            return ((IEnumerable<GoObject>)myItems.ToArray()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>The objects selected in one view; the first one added is the primary selection.</summary>
    [Serializable]
    public class GoSelection : GoCollection
    {
        [NonSerialized]
        private readonly GoView myView;

        public GoSelection(GoView view)
        {
            myView = view;
        }

        public GoView View
        {
            get { return myView; }
        }

        public GoObject Primary
        {
            get { return Count > 0 ? CopyArray()[0] : null; }
        }

        /// <summary>
        /// Adding only repaints the view here; GoDiagram also gives the object its selection
        /// handles and raises the view's ObjectGotSelection event.
        /// </summary>
        public override void Add(GoObject obj)
        {
            base.Add(obj);
            Repaint();
        }

        public override bool Remove(GoObject obj)
        {
            bool removed = base.Remove(obj);
            if (removed)
                Repaint();
            return removed;
        }

        public override void Clear()
        {
            base.Clear();
            Repaint();
        }

        private void Repaint()
        {
            if (myView != null)
                myView.InvalidateDocument();
        }
    }

    /// <summary>One drawing layer of a document.</summary>
    internal sealed class GoLayer
    {
        public readonly List<GoObject> Objects = new List<GoObject>();
    }

    /// <summary>The objects shown by one or more views.</summary>
    [Serializable]
    public class GoDocument : IEnumerable<GoObject>
    {
        private readonly GoLayer myLinksLayer = new GoLayer();
        private readonly GoLayer myDefaultLayer = new GoLayer();
        [NonSerialized]
        private readonly List<GoView> myViews = new List<GoView>();

        /// <summary>What link cycles are allowed (kept for the linking tools; links made in code are not checked).</summary>
        public GoDocumentValidCycle ValidCycle { get; set; }

        private IEnumerable<GoLayer> Layers
        {
            get { return new[] { myLinksLayer, myDefaultLayer }; }
        }

        /// <summary>
        /// Nothing here raises a document Changed event, unlike GoDiagram, where each insertion and
        /// removal is reported to Changed listeners and the undo manager.
        /// </summary>
        public void Add(GoObject obj)
        {
            if (obj == null || (obj.myDocument == this && obj.myParent == null))
                return;
            if (obj.myParent != null || obj.myDocument != null)
                obj.Remove();
            (obj is GoLink ? myLinksLayer : myDefaultLayer).Objects.Add(obj);
            obj.myDocument = this;
            if (obj is GoLink)
            {
                ((GoLink)obj).Connect();
                ((GoLink)obj).CalculateStroke();
            }
            InvalidateViews();
        }

        /// <summary>Removes a top-level object; a node takes its links with it.</summary>
        public bool Remove(GoObject obj)
        {
            if (obj == null)
                return false;
            if (obj.myParent != null)
                return obj.Document == this && obj.myParent.Remove(obj);
            if (obj.myDocument != this)
                return false;
            foreach (GoLayer layer in Layers)
                layer.Objects.Remove(obj);
            obj.myDocument = null;
            if (obj is GoLink)
                ((GoLink)obj).Disconnect();
            if (obj is GoNode)
                foreach (IGoLink link in ((GoNode)obj).Links)
                    Remove(link.GoObject);
            ObjectRemoved(obj);
            InvalidateViews();
            return true;
        }

        /// <summary>Drops a removed object (and its parts) from the views' selections.</summary>
        internal void ObjectRemoved(GoObject obj)
        {
            foreach (GoView view in myViews.ToArray())
                foreach (GoObject sel in view.Selection.CopyArray())
                    if (sel == obj || sel.IsChildOf(obj))
                        view.Selection.Remove(sel);
        }

        public IEnumerator<GoObject> GetEnumerator()
        {
            List<GoObject> all = new List<GoObject>();
            foreach (GoLayer layer in Layers)
                all.AddRange(layer.Objects);
            return all.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal void AddView(GoView view)
        {
            if (!myViews.Contains(view))
                myViews.Add(view);
        }

        internal void InvalidateViews()
        {
            foreach (GoView view in myViews.ToArray())
                view.InvalidateDocument();
        }
    }
}
