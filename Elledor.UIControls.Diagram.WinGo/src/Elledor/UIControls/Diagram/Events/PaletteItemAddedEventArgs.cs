using System;

namespace Elledor.UIControls.Diagram.Events
{
    /// <summary>
    /// A palette item was dropped on a view; the host creates the real resource of that type under
    /// the parent (ParentIncidentAssignmentID is int.MinValue when it was dropped on no parent).
    /// </summary>
    public class PaletteItemAddedEventArgs : EventArgs
    {
        public PaletteItemAddedEventArgs()
        {
            ParentIncidentAssignmentID = int.MinValue;
        }

        public CommandResourceType Type { get; set; }
        public bool ParentIsTeam { get; set; }
        public string ParentAssignmentName { get; set; }
        public int ParentIncidentAssignmentID { get; set; }
    }
}
