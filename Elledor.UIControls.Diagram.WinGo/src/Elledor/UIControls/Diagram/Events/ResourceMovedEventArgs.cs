using System;

namespace Elledor.UIControls.Diagram.Events
{
    /// <summary>
    /// A resource or assignment moved from one parent to another on the diagram; the host logs the
    /// move. UserPrompted is false for moves that came from a machine read.
    /// </summary>
    public class ResourceMovedEventArgs : EventArgs
    {
        public ResourceMovedEventArgs()
        {
            TraxID = int.MinValue;
            ParentTraxID = int.MinValue;
            OldParentTraxID = int.MinValue;
            IncidentDeviceID = int.MinValue;
        }

        public int TraxID { get; set; }
        public int ParentTraxID { get; set; }
        public int OldParentTraxID { get; set; }
        public bool UserPrompted { get; set; }
        public int IncidentDeviceID { get; set; }
    }
}
