/*
 * Balloon note for the command diagram, with a fixed green background and white wrapped text.
 * Because it is a GoBalloon, GoCommandLayout stacks it to the right of its anchor node. Beyond its
 * styling it stores identifiers for itself and its parent, the parent's team flag and assignment
 * name, the owning command view and a Deleted flag, all as plain values.
 */
#region Namespace

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using Northwoods.Go;
using Northwoods.Go.Layout;
#endregion

namespace Elledor.UIControls.Diagram.WinGo
{
    public class GoCommandNote : GoBalloon
    {

        #region Private Variables

        /// <summary>
        /// The int identifiers stay at int.MinValue until assigned.
        /// </summary>
        private int incidentDiagramNodeID = int.MinValue;
        private int parentIncidentDiagramNodeID = int.MinValue;
        private int parentTraxID = int.MinValue;
        private bool parentisTeam = false;
        private string parentAssignmentName = string.Empty;
        private GoCommandView commandView;
        private bool deleted;
        #endregion

        #region Constructor
        public GoCommandNote(string text)
        {
            this.UnanchoredOffset = new SizeF(0, 0);
            this.Shadowed = false;
            this.Text = text;
            this.Editable = false;
            this.Label.TextColor = Color.White;
            this.Label.Font = new Font("Tahoma", 10);
            this.Label.Editable = false;
            this.Label.Wrapping = true;
            // Text wraps at 165, so longer notes grow downward rather than sideways. This keeps
            // the balloon column that GoCommandLayoutNode reserves narrow.
            this.Label.WrappingWidth = 165;
        }
        #endregion

        #region Properties
        public int IncidentDiagramNodeID
        {
            get { return incidentDiagramNodeID; }
            set { incidentDiagramNodeID = value; }
        }
        public int ParentIncidentDiagramNodeID
        {
            get { return parentIncidentDiagramNodeID; }
            set { parentIncidentDiagramNodeID = value; }
        }
        public int ParentTraxID
        {
            get { return parentTraxID; }
            set { parentTraxID = value; }
        }
        public bool ParentIsTeam
        {
            get { return parentisTeam; }
            set { parentisTeam = value; }
        }
        public string ParentAssignmentName
        {
            get { return parentAssignmentName; }
            set { parentAssignmentName = value; }
        }
        public GoCommandView CommandView
        {
            get { return commandView; }
            set { commandView = value; }
        }
        public bool Deleted
        {
            get { return deleted; }
            set { deleted = value; }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// The background is a shadowed polygon outlined and filled in the same green, so no
        /// separate border colour shows.
        /// </summary>
        protected override GoObject CreateBackground()
        {
            GoPolygon poly = new GoPolygon();
            poly.Shadowed = true;
            poly.Selectable = false;
            Color baseColor = Color.FromArgb(171, 218, 77); 
            poly.Pen = new Pen(baseColor);
            poly.Brush = new SolidBrush(baseColor);
            return poly;
        }
        #endregion
    }
}
