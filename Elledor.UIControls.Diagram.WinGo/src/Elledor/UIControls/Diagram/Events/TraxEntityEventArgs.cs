using System;
using Elledor.UIControls.Diagram.WinGo;

namespace Elledor.UIControls.Diagram.Events
{
    /// <summary>
    /// Names one entity on the diagram (a resource item or a team) for the host: which TraxID, what
    /// kind, and for team members the new and previous role.
    /// </summary>
    public class TraxEntityEventArgs : EventArgs
    {
        public TraxEntityEventArgs()
        {
            TraxID = int.MinValue;
        }

        /// <summary>
        /// Takes the id, kind and current role of a resource item.
        /// </summary>
        public TraxEntityEventArgs(GoAssignmentNodeItem item)
        {
            TraxID = item.TraxID;
            Type = item.ResourceType;
            TeamRole = item.Role;
            PrevTeamRole = item.Role;
        }

        /// <summary>
        /// Takes the id of a team node.
        /// </summary>
        public TraxEntityEventArgs(GoNestedTeamItem team)
        {
            TraxID = team.Data.TraxID;
            Type = CommandResourceType.Team;
        }

        public int TraxID { get; set; }
        public CommandResourceType Type { get; set; }
        public CommandTeamRole TeamRole { get; set; }
        public CommandTeamRole PrevTeamRole { get; set; }

        /// <summary>
        /// True when the host should record the change in the history and log (a user action).
        /// </summary>
        public bool CreateHistory { get; set; }
    }
}
