using System;

namespace Elledor.UIControls.Diagram.Events
{
    /// <summary>
    /// Names the assignment (or team) node a menu action or double click was made on.
    /// </summary>
    public class TraxAssignmentEventArgs : EventArgs
    {
        public TraxAssignmentEventArgs(int incidentAssignmentID)
        {
            IncidentAssignmentID = incidentAssignmentID;
        }

        /// <summary>The TraxID of the assignment.</summary>
        public int IncidentAssignmentID { get; private set; }
    }
}
