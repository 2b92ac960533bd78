/*
 * Connector style for the command diagram: orthogonal links that can't be selected, edited or
 * reshaped, drawn with a 3-wide dark blue pen and no arrowheads.
 */
using Northwoods.Go;
using System.Drawing;

namespace Elledor.UIControls.Diagram.WinGo
{
    public class GoCommandLink : GoLink
    {
        #region Constructors
        public GoCommandLink()
        {
            AvoidsNodes = false;
            Orthogonal = true;
            Reshapable = false;
            Editable = false;
            HighlightWhenSelected = false;
            Pen = new Pen(Color.FromArgb(9, 54, 120), 3);
            Brush = Brushes.Black;
            Selectable = false;
            // When an end node moves, the route is recalculated rather than adjusted.
            AdjustingStyle = GoLinkAdjustingStyle.Calculate;
            ToArrow = false;
            FromArrow = false;
        }
        #endregion
    }
}
