/*
 * Holds one diagram node's place in the layout tree, along with its child entries and attached
 * balloons, and works out the space the node and its subtree need. Local sizes cover the node plus
 * its balloon column, and bounding sizes add the children's subtrees, computed recursively. Every
 * size is computed on first read and then cached, with float.MinValue marking a size not yet
 * computed. Nothing resets the cache, so the balloons and children must be complete before any
 * size is read.
 */
using System;
using System.Collections.Generic;
using Northwoods.Go;
using System.Drawing;

namespace Elledor.UIControls.Diagram.WinGo
{
    class GoCommandLayoutNode
    {
        private GoCommandLayout _layout;
        private GoNode _node;

        private PointF _location = new PointF();
        private List<GoCommandLayoutNode> _children = new List<GoCommandLayoutNode>();
        private List<GoBalloon> _balloons = new List<GoBalloon>();

        public List<GoBalloon> Balloons
        {
            get { return _balloons; }
        }

        #region Constructors
        internal GoCommandLayoutNode(GoCommandLayout layout, GoNode node)
        {
            _layout = layout;
            _node = node;
        }
        #endregion

        #region Properties
        internal GoNode Node
        {
            get { return _node; }
            set { _node = value; }
        }

        internal PointF Location
        {
            get { return _location; }
            set { _location = value; }
        }

        internal List<GoCommandLayoutNode> Children
        {
            get { return _children; }
        }

        internal float LocalHeight
        {
            get
            {
                if (_localHeight == float.MinValue)
                {
                    _localHeight = GetLocalHeight();
                }

                return _localHeight;
            }
        }

        internal float BoundingHeight
        {
            get
            {

                if (_boundingHeight == float.MinValue)
                {
                    _boundingHeight = GetBoundingHeight();
                }

                return _boundingHeight;
            }
        }

        private float _boundingWidth = float.MinValue;
        private float _boundingHeight = float.MinValue;
        private float _localWidth = float.MinValue;
        private float _localHeight = float.MinValue;
        #endregion

        #region Height Functions
        /// <summary>
        /// The taller of the node and its balloon stack, since the balloons start at the node's
        /// top.
        /// </summary>
        private float GetLocalHeight()
        {
            return Math.Max(_node.Height, GetBalloonHeight());
        }

        /// <summary>
        /// Adds VerticalSpacing even for a leaf, so a leaf 40 high with spacing 35 reports 75.
        /// </summary>
        private float GetBoundingHeight()
        {
            float height = 0;
            height += LocalHeight;
            height += _layout.VerticalSpacing;
            height += GetMaxHeight();

            return height;
        }

        /// <summary>
        /// Stacks the balloon heights with spacing only between them. Heights 30 and 40 with
        /// spacing 5 give 75, and no balloons give 0.
        /// </summary>
        private float GetBalloonHeight()
        {
            float height = 0;

            foreach (GoBalloon balloon in _balloons)
            {
                height += balloon.Height;
                height += _layout.VerticalBalloonSpacing;
            }

            if (_balloons.Count > 0)
            {
                height -= _layout.VerticalBalloonSpacing;
            }

            return height;
        }

        private float GetMaxHeight()
        {
            float maxHeight = 0;
            foreach (GoCommandLayoutNode node in _children)
            {
                maxHeight = Math.Max(node.BoundingHeight, maxHeight);
            }

            return maxHeight;
        }
        #endregion

        #region Width Functions
        internal float LocalWidth
        {
            get
            {
                if (_localWidth == float.MinValue)
                {
                    _localWidth = GetLocalWidth();
                }

                return _localWidth;
            }
        }

        internal float BoundingWidth
        {
            get
            {

                if (_boundingWidth == float.MinValue)
                {
                    _boundingWidth = GetBoundingWidth();
                }

                return _boundingWidth;
            }
        }

        /// <summary>
        /// Node width plus a gap and the widest balloon, matching where LayoutBalloons puts the
        /// balloon column. Without balloons it is just the node width.
        /// </summary>
        private float GetLocalWidth()
        {
            float width = 0;
            width += _node.Width;

            if (_balloons.Count > 0)
            {
                width += _layout.HorizontalBalloonSpacing;
                width += GetMaxBalloonWidth();
            }

            return width;
        }

        /// <summary>
        /// Children side by side with spacing between them, but never narrower than the node
        /// itself. Child widths 100 and 150 with spacing 20 give 270, which beats a local width of
        /// 120.
        /// </summary>
        private float GetBoundingWidth()
        {
            float width = 0;
            foreach (GoCommandLayoutNode node in _children)
            {
                width += node.BoundingWidth;
                width += _layout.HorizontalSpacing;
            }

            if (_children.Count > 0)
            {
                width -= _layout.HorizontalSpacing;
            }

            return Math.Max(LocalWidth, width);
        }

        internal float GetMaxBalloonWidth()
        {
            float maxWidth = 0;

            foreach (GoBalloon balloon in _balloons)
            {
                maxWidth = Math.Max(maxWidth, balloon.Width);
            }

            return maxWidth;
        }
        #endregion
    }

    /// <summary>
    /// Orders siblings by current X. Convert.ToInt32 rounds the difference to an int, so nodes less
    /// than half a unit apart compare equal: 10.3 against 10.0 gives 0.
    /// </summary>
    class NodeComparer : IComparer<GoCommandLayoutNode>
    {
        public NodeComparer() {}
        public int Compare(GoCommandLayoutNode x, GoCommandLayoutNode y)
        {
            GoNode n1 = x.Node;
            GoNode n2 = y.Node;

            return Convert.ToInt32(n1.Location.X - n2.Location.X);
        }
    }
}
