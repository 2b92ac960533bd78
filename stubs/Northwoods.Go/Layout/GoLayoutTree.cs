// Stand-in for the commercial Northwoods GoDiagram library (Northwoods.Go.Layout), which can't be had here.
// GoLayoutTree: places the visible nodes of a document as trees along their links (parent to child =
// FromNode to ToNode), siblings in Comparer order, each level in one layer, parents centred over their
// children, and notes (GoBalloon) stacked beside the node they point at. Only the settings 029 uses.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Northwoods.Go.Layout
{
    public enum GoLayoutTreeSorting
    {
        Forwards,
        Ascending,
        Descending
    }

    /// <summary>How separate trees are placed: side by side (Horizontal) or one after another in depth (Vertical).</summary>
    public enum GoLayoutTreeArrangement
    {
        Horizontal,
        Vertical
    }

    public enum GoLayoutTreeAlignment
    {
        CenterChildren,
        Start
    }

    public enum GoLayoutTreeStyle
    {
        Layered
    }

    public enum GoLayoutTreeCompaction
    {
        Block
    }

    /// <summary>One node as the layout sees it.</summary>
    public class GoLayoutTreeNode
    {
        internal GoLayoutTreeNode(GoObject obj)
        {
            GoObject = obj;
        }

        public GoObject GoObject { get; private set; }

        internal readonly List<GoLayoutTreeNode> Children = new List<GoLayoutTreeNode>();
        internal readonly List<GoBalloon> Comments = new List<GoBalloon>();
        internal GoLayoutTreeNode Parent;
        internal int Level;
        internal float OwnBreadth;
        internal float OwnDepth;
        internal float SubtreeBreadth;
    }

    public class GoLayoutTree
    {
        private const float LayerSpacing = 50f;

        public GoLayoutTree()
        {
            ArrangementSpacing = new SizeF(50f, 50f);
            CommentMargin = 20f;
            CommentSpacing = 10f;
            NodeSpacing = 20f;
            Angle = 90f;
        }

        public PointF ArrangementOrigin { get; set; }
        public SizeF ArrangementSpacing { get; set; }
        public float CommentMargin { get; set; }
        public float CommentSpacing { get; set; }
        public float NodeSpacing { get; set; }
        public GoLayoutTreeSorting Sorting { get; set; }
        public IComparer<GoLayoutTreeNode> Comparer { get; set; }

        /// <summary>The direction trees grow: 0 right, 90 down, 180 left, 270 up.</summary>
        public float Angle { get; set; }

        public GoLayoutTreeArrangement Arrangement { get; set; }
        public GoLayoutTreeAlignment Alignment { get; set; }
        /// <summary>
        /// Style and Compaction are stored but never read in this stub, so every tree is laid out
        /// in plain layers with each subtree in its own block; the library's layout uses both
        /// settings.
        /// </summary>
        public GoLayoutTreeStyle Style { get; set; }
        public GoLayoutTreeCompaction Compaction { get; set; }
        public GoView View { get; set; }
        public GoDocument Document { get; set; }

        private bool Sideways
        {
            get { int a = AngleStep(); return a == 0 || a == 180; }
        }

        private int AngleStep()
        {
            int a = ((int)Math.Round(Angle / 90f) * 90 % 360 + 360) % 360;
            return a;
        }

        // Breadth runs across a layer, depth from layer to layer.
        private float Breadth(SizeF s) { return Sideways ? s.Height : s.Width; }
        private float Depth(SizeF s) { return Sideways ? s.Width : s.Height; }

        public void PerformLayout()
        {
            GoDocument doc = Document ?? (View != null ? View.Document : null);
            if (doc == null)
                return;

            // The nodes and the tree structure.
            Dictionary<GoNode, GoLayoutTreeNode> nodes = new Dictionary<GoNode, GoLayoutTreeNode>();
            List<GoLayoutTreeNode> order = new List<GoLayoutTreeNode>();
            foreach (GoObject obj in doc)
            {
                GoNode node = obj as GoNode;
                if (node != null && node.Visible && !nodes.ContainsKey(node))
                {
                    GoLayoutTreeNode n = new GoLayoutTreeNode(node);
                    nodes.Add(node, n);
                    order.Add(n);
                }
            }
            foreach (GoLayoutTreeNode n in order)
            {
                foreach (IGoLink link in ((GoNode)n.GoObject).DestinationLinks)
                {
                    GoNode to = link.ToNode;
                    GoLayoutTreeNode child;
                    if (to == null || to == n.GoObject || !nodes.TryGetValue(to, out child) || child.Parent != null || IsAncestor(child, n))
                        continue;
                    child.Parent = n;
                    n.Children.Add(child);
                }
            }
            List<GoLayoutTreeNode> roots = order.FindAll(n => n.Parent == null);

            // Notes go with the node they point at.
            foreach (GoObject obj in doc)
            {
                GoBalloon balloon = obj as GoBalloon;
                if (balloon == null || !balloon.Visible || balloon.Anchor == null)
                    continue;
                GoNode anchor = balloon.Anchor as GoNode ?? balloon.Anchor.ParentNode;
                GoLayoutTreeNode n;
                if (anchor != null && nodes.TryGetValue(anchor, out n))
                    n.Comments.Add(balloon);
            }

            Sort(roots);
            foreach (GoLayoutTreeNode n in order)
                Sort(n.Children);

            // Sizes and layers.
            List<float> layerDepth = new List<float>();
            foreach (GoLayoutTreeNode root in roots)
                Measure(root, 0, layerDepth);

            float originB = Sideways ? ArrangementOrigin.Y : ArrangementOrigin.X;
            float originD = Sideways ? ArrangementOrigin.X : ArrangementOrigin.Y;
            float treeDepth = 0f;
            for (int i = 0; i < layerDepth.Count; i++)
                treeDepth += layerDepth[i] + (i > 0 ? LayerSpacing : 0f);
            float b = originB, d = originD;
            foreach (GoLayoutTreeNode root in roots)
            {
                Place(root, b, d, layerDepth);
                if (Arrangement == GoLayoutTreeArrangement.Vertical)
                    d += treeDepth + Depth(ArrangementSpacing);
                else
                    b += root.SubtreeBreadth + Breadth(ArrangementSpacing);
            }

            // Links leave parents and enter children on the sides facing along the growth direction.
            int fromSpot, toSpot;
            switch (AngleStep())
            {
                case 0: fromSpot = GoObject.MiddleRight; toSpot = GoObject.MiddleLeft; break;
                case 180: fromSpot = GoObject.MiddleLeft; toSpot = GoObject.MiddleRight; break;
                case 270: fromSpot = GoObject.TopCenter; toSpot = GoObject.BottomCenter; break;
                default: fromSpot = GoObject.BottomCenter; toSpot = GoObject.TopCenter; break;
            }
            foreach (GoLayoutTreeNode n in order)
            {
                foreach (IGoPort port in ((GoNode)n.GoObject).Ports)
                {
                    GoPort p = port as GoPort;
                    if (p == null)
                        continue;
                    p.FromSpot = fromSpot;
                    p.ToSpot = toSpot;
                }
            }
            foreach (GoObject obj in doc)
                if (obj is GoLink)
                    ((GoLink)obj).CalculateStroke();
            if (View != null)
                View.Invalidate();
        }

        private static bool IsAncestor(GoLayoutTreeNode candidate, GoLayoutTreeNode node)
        {
            for (GoLayoutTreeNode p = node; p != null; p = p.Parent)
                if (p == candidate)
                    return true;
            return false;
        }

        private void Sort(List<GoLayoutTreeNode> list)
        {
            if (Sorting == GoLayoutTreeSorting.Forwards)
                return;
            IComparer<GoLayoutTreeNode> comparer = Comparer ?? Comparer<GoLayoutTreeNode>.Create((x, y) =>
                Breadth(new SizeF(x.GoObject.Position.X, x.GoObject.Position.Y)).CompareTo(Breadth(new SizeF(y.GoObject.Position.X, y.GoObject.Position.Y))));
            // A stable sort keeps the document order of equal nodes.
            List<KeyValuePair<int, GoLayoutTreeNode>> keyed = new List<KeyValuePair<int, GoLayoutTreeNode>>();
            for (int i = 0; i < list.Count; i++)
                keyed.Add(new KeyValuePair<int, GoLayoutTreeNode>(i, list[i]));
            keyed.Sort((x, y) =>
            {
                int c = comparer.Compare(x.Value, y.Value);
                if (Sorting == GoLayoutTreeSorting.Descending)
                    c = -c;
                return c != 0 ? c : x.Key.CompareTo(y.Key);
            });
            for (int i = 0; i < list.Count; i++)
                list[i] = keyed[i].Value;
        }

        private void Measure(GoLayoutTreeNode n, int level, List<float> layerDepth)
        {
            n.Level = level;
            SizeF size = n.GoObject.Size;
            float commentBreadth = 0f, commentDepth = 0f;
            foreach (GoBalloon c in n.Comments)
            {
                commentBreadth = Math.Max(commentBreadth, Breadth(c.Size));
                commentDepth += Depth(c.Size) + (commentDepth > 0f ? CommentSpacing : 0f);
            }
            n.OwnBreadth = Breadth(size) + (n.Comments.Count > 0 ? CommentMargin + commentBreadth : 0f);
            n.OwnDepth = Math.Max(Depth(size), commentDepth);
            while (layerDepth.Count <= level)
                layerDepth.Add(0f);
            layerDepth[level] = Math.Max(layerDepth[level], n.OwnDepth);
            float children = 0f;
            foreach (GoLayoutTreeNode c in n.Children)
            {
                Measure(c, level + 1, layerDepth);
                children += c.SubtreeBreadth + (children > 0f ? NodeSpacing : 0f);
            }
            n.SubtreeBreadth = Math.Max(n.OwnBreadth, children);
        }

        /// <summary>Places the subtree in the block starting at breadth b; d is the depth of the first layer.</summary>
        private void Place(GoLayoutTreeNode n, float b, float d, List<float> layerDepth)
        {
            float layerStart = d;
            for (int i = 0; i < n.Level; i++)
                layerStart += layerDepth[i] + LayerSpacing;

            float children = 0f;
            foreach (GoLayoutTreeNode c in n.Children)
                children += c.SubtreeBreadth + (children > 0f ? NodeSpacing : 0f);
            float childStart = b + (n.SubtreeBreadth - children) / 2f;
            float cb = childStart;
            foreach (GoLayoutTreeNode c in n.Children)
            {
                Place(c, cb, d, layerDepth);
                cb += c.SubtreeBreadth + NodeSpacing;
            }

            // The node itself (not its notes) is centred over its children, as far as the block allows.
            SizeF size = n.GoObject.Size;
            float ownStart;
            if (n.Children.Count == 0)
                ownStart = b + (n.SubtreeBreadth - n.OwnBreadth) / 2f;
            else if (Alignment == GoLayoutTreeAlignment.Start)
                ownStart = b;
            else
                ownStart = Math.Max(b, Math.Min(childStart + children / 2f - Breadth(size) / 2f, b + n.SubtreeBreadth - n.OwnBreadth));
            SetPosition(n.GoObject, ownStart, layerStart);

            float commentB = ownStart + Breadth(size) + CommentMargin, commentD = layerStart;
            foreach (GoBalloon c in n.Comments)
            {
                SetPosition(c, commentB, commentD);
                c.UpdateRoute();
                commentD += Depth(c.Size) + CommentSpacing;
            }
        }

        /// <summary>Turns layout coordinates (breadth, depth) into a document position for the Angle.</summary>
        private void SetPosition(GoObject obj, float b, float d)
        {
            PointF o = ArrangementOrigin;
            SizeF s = obj.Size;
            switch (AngleStep())
            {
                case 0: obj.Position = new PointF(d, b); break;
                case 180: obj.Position = new PointF(2f * o.X - d - s.Width, b); break;
                case 270: obj.Position = new PointF(b, 2f * o.Y - d - s.Height); break;
                default: obj.Position = new PointF(b, d); break;
            }
        }
    }
}
