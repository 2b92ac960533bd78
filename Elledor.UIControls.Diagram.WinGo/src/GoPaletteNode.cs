/*
 * Palette icon node that exposes its text and a settable resource type, which defaults to
 * Assignment, through IElledorPaletteNode.
 */
using Northwoods.Go;

namespace Elledor.UIControls.Diagram.WinGo
{
    public class GoPaletteNode : GoIconicNode, IElledorPaletteNode
    {
        CommandResourceType resourceType = CommandResourceType.Assignment;

        public GoPaletteNode()
            : base()
        {
        }

        #region IElledorNode

        public string NodeText { get { return Text; } }
        public CommandResourceType ResourceType { get { return this.resourceType; } set { this.resourceType = value; } }

        #endregion
    }
}
