using System;

namespace Elledor.UIControls.Diagram.Events
{
    /// <summary>
    /// The stored state of one diagram node or note, raised so the host can save it
    /// (IncidentDiagramNode row). int.MinValue marks an id that is not set.
    /// </summary>
    public class NodeChangedEventArgs : EventArgs
    {
        public NodeChangedEventArgs()
        {
            IncidentDiagramID = int.MinValue;
            IncidentDiagramNodeID = int.MinValue;
            IncidentDiagramParentNodeID = int.MinValue;
            ParentTraxID = int.MinValue;
        }

        public int IncidentDiagramID { get; set; }
        public int IncidentDiagramNodeID { get; set; }
        public int IncidentDiagramParentNodeID { get; set; }
        public int ParentTraxID { get; set; }
        public string ParentAssignmentName { get; set; }
        public bool ParentIsTeam { get; set; }
        public bool IsNote { get; set; }
        public string NoteText { get; set; }
        public bool IsExpanded { get; set; }
        public bool IsVisible { get; set; }
        public bool Deleted { get; set; }
        public float X { get; set; }
        public float Y { get; set; }
    }
}
