/*
 * Arranges the document's nodes as top-down trees. Every visible node without incoming links
 * becomes a root, and ProcessNode follows outgoing links to visible targets to build a matching
 * tree of GoCommandLayoutNode objects, indexing each one in _allNodes. Balloons are then attached
 * to their anchor's entry, root subtrees are placed side by side from LayoutOrigin, and children
 * are ordered by their current X. Positions go into the layout nodes first and reach the diagram
 * only in RestoreNodes, after which RestoreLinks recalculates the link strokes against the moved
 * nodes.
 */
using System;
using System.Collections.Generic;
using Northwoods.Go;
using System.Drawing;

namespace Elledor.UIControls.Diagram.WinGo
{
    public class GoCommandLayout
    {
        private PointF _layoutOrigin = new PointF();
        private float _horizontalSpacing = 20;
        private float _verticalSpacing = 35;

        private float _horizontalBalloonSpacing = 10;
        private float _verticalBalloonSpacing = 5;

        private IComparer<GoCommandLayoutNode> _horizontalComparer = new NodeComparer();

        private GoDocument _document = null;

        private List<GoCommandLayoutNode> _nodes = new List<GoCommandLayoutNode>();
        /// <summary>
        /// Maps each diagram node reached from a root to its layout node, and balloons find their
        /// anchor here. Like _nodes, it is never emptied, so entries remain between PerformLayout
        /// calls.
        /// </summary>
        private Dictionary<GoObject, GoCommandLayoutNode> _allNodes = new Dictionary<GoObject, GoCommandLayoutNode>();

        public GoCommandLayout(GoDocument document)
        {
            _document = document;
        }

        #region Layout Functions

        private void RestoreNodes()
        {
            foreach (GoCommandLayoutNode c in _nodes)
            {
                RestoreNode(c);
            }
        }

        private void RestoreNode(GoCommandLayoutNode node)
        {
            node.Node.Location = node.Location;
            // Balloons are placed from the node's new location, so this call must follow the
            // location assignment.
            LayoutBalloons(node);

            GoNodePortEnumerator port_enumerator = node.Node.Ports;
            foreach (GoPort port in port_enumerator)
            {
                // Links leave from the bottom centre and enter at the top centre, which matches
                // the top-down placement.
                port.FromSpot = GoObject.BottomCenter;
                port.ToSpot = GoObject.TopCenter;
            }

            foreach (GoCommandLayoutNode c in node.Children)
            {
                RestoreNode(c);
            }
        }

        private void RestoreLinks()
        {
            foreach (GoCommandLayoutNode node in _nodes)
            {
                RestoreLinks(node);
            }
        }

        private void RestoreLinks(GoCommandLayoutNode node)
        {
            GoNodeLinkEnumerator linkIenum = node.Node.DestinationLinks;
            foreach (IGoLink ilink in linkIenum)
            {
                GoLink link = ilink as GoLink;
                // Recomputes each outgoing link's route once RestoreNodes has moved both of its
                // ends.
                link.CalculateStroke();
            }

            foreach (GoCommandLayoutNode c in node.Children)
            {
                RestoreLinks(c);
            }
        }

        /// <summary>
        /// Roots are laid out left to right, each taking its subtree's bounding width plus
        /// HorizontalSpacing. With widths 200 and 150 and spacing 20, the roots start at origin X
        /// and origin X plus 220.
        /// </summary>
        public void PerformLayout()
        {
            BuildLayoutNodes();
            float x = _layoutOrigin.X;
            foreach (GoCommandLayoutNode node in _nodes)
            {
                LayoutChildren(node, x, _layoutOrigin.Y, 0);
                x += node.BoundingWidth;
                x += HorizontalSpacing;
            }
            RestoreNodes();
            RestoreLinks();
        }

        private void LayoutChildren(GoCommandLayoutNode node, float x, float y, float parentWidth)
        {
            // Centres the node within the wider of its subtree and its parent's width. With x 0,
            // bounding width 300, parent width 0 and local width 100, the node gets X 100.
            // Children start at the same x, one row lower by this node's local height plus the
            // vertical spacing.
            node.Location = new PointF(x + (Math.Max(node.BoundingWidth, parentWidth) / 2 - node.LocalWidth / 2), y);

            float tempX = x;
            // Sorting by current X keeps siblings in their existing left-to-right order.
            node.Children.Sort(HorizontalComparer);
            foreach (GoCommandLayoutNode node2 in node.Children)
            {
                LayoutChildren(node2, tempX, y + node.LocalHeight + _verticalSpacing, Math.Max(node.LocalWidth, parentWidth));
                tempX += node2.BoundingWidth;
                tempX += HorizontalSpacing;
            }
        }

        private void LayoutBalloons(GoCommandLayoutNode node)
        {
            float x, y, localHeight;

            localHeight = node.Location.Y;
            foreach (GoBalloon balloon in node.Balloons)
            {
                // Each balloon sits to the right of the node by HorizontalBalloonSpacing, and each
                // one below the previous. For a node at (100, 0) that is 120 wide, balloons go at
                // X 230, and the second one at Y equal to the first's height plus 5.
                x = node.Location.X + node.Node.Width + HorizontalBalloonSpacing;
                y = localHeight;

                balloon.Position = new PointF(x, y);
                localHeight += balloon.Height + VerticalBalloonSpacing;

                balloon.UpdateRoute();
            }
        }

        private float GetMaxLocalHeight(List<GoCommandLayoutNode> nodes)
        {
            float result = 0.0f;
            foreach (GoCommandLayoutNode node in nodes)
            {
                result = Math.Max(node.LocalHeight, result);
            }
            return result;
        }

        private void BuildLayoutNodes()
        {
            GoNode node;

            foreach (GoObject obj in _document)
            {
                if (obj is GoNode)
                {
                    node = obj as GoNode;

                    // Only visible nodes with no incoming links start trees, so nodes reachable
                    // only through hidden parents are not laid out at all.
                    if (node.SourceLinks.Count == 0 && node.Visible)
                    {
                        _nodes.Add(ProcessNode(node));
                    }
                }
            }

            GoBalloon balloon;
            foreach (GoObject obj in _document)
            {
                if (obj is GoBalloon)
                {
                    balloon = obj as GoBalloon;

                    // Every balloon's anchor must have been reached from a root, otherwise the
                    // lookup throws KeyNotFoundException. Balloons are attached before any size is
                    // read, which matters because layout nodes cache their sizes on first use.
                    _allNodes[balloon.Anchor].Balloons.Add(balloon);
                }
            }
        }

        private GoCommandLayoutNode ProcessNode(GoNode node)
        {
            GoCommandLayoutNode cNode = new GoCommandLayoutNode(this, node);
            // Any exception while walking the links ends this node's walk. The children gathered
            // so far are kept and the node is still registered.
            try
            {
                GoNodeLinkEnumerator linkIenum = node.DestinationLinks;
                foreach (IGoLink ilink in linkIenum)
                {
                    GoLink link = ilink as GoLink;
                    GoNode cNode2 = link.ToNode as GoNode;

                    // Hidden targets are skipped along with their whole subtrees.
                    if(cNode2.Visible)
                        cNode.Children.Add(ProcessNode(cNode2));
                }
            }
            catch (Exception) { }

            _allNodes.Add(node, cNode);
            return cNode;
        }
        #endregion

        #region Properties

        public PointF LayoutOrigin
        {
            get { return _layoutOrigin; }
            set { _layoutOrigin = value; }
        }

        internal IComparer<GoCommandLayoutNode> HorizontalComparer
        {
            get { return _horizontalComparer; }
            set { _horizontalComparer = value; }
        }

        public GoDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }

        public float VerticalSpacing
        {
            get { return _verticalSpacing; }
            set { _verticalSpacing = value; }
        }

        public float HorizontalSpacing
        {
            get { return _horizontalSpacing; }
            set { _horizontalSpacing = value; }
        }

        public float VerticalBalloonSpacing
        {
            get { return _verticalBalloonSpacing; }
            set { _verticalBalloonSpacing = value; }
        }

        public float HorizontalBalloonSpacing
        {
            get { return _horizontalBalloonSpacing; }
            set { _horizontalBalloonSpacing = value; }
        }
        #endregion
    }
}
