using System;

namespace Elledor.UIControls.Diagram.Events
{
    /// <summary>
    /// A new diagram node or note; the handler stores it and writes the new row's id back into
    /// IncidentDiagramNodeID. int.MinValue marks an id that is not set.
    /// </summary>
    public class NodeCreatedEventArgs : EventArgs
    {
        public NodeCreatedEventArgs()
        {
            TraxID = int.MinValue;
            IncidentDiagramID = int.MinValue;
            IncidentDiagramNodeID = int.MinValue;
            IncidentDiagramParentNodeID = int.MinValue;
            ParentTraxID = int.MinValue;
        }

        public int TraxID { get; set; }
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
        public float X { get; set; }
        public float Y { get; set; }
    }
}
