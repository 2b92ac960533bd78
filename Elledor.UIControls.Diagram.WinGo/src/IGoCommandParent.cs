using Northwoods.Go;

namespace Elledor.UIControls.Diagram.WinGo
{
    /// <summary>
    /// An interface for the components of the
    /// GoCommandParent that will be printed.
    /// </summary>
    public interface IGoCommandParent
    {
        /// <summary>
        /// Items and teams are added and removed separately, so each has its own pair of methods.
        /// </summary>
        void AddItem(GoAssignmentNodeItem item);
        void RemoveItem(GoAssignmentNodeItem item);

        void AddTeam(GoNestedTeamItem team);
        void RemoveTeam(GoNestedTeamItem team);

        #region Properties
        GoParentData Data { get; }
        bool Selected { get; set; }
        bool Visible { get; set; }
        bool Printable { get; set; }
        bool ShowHighlight { get; set; }
        #endregion

        /// <summary>
        /// Shows the child items of this parent, and RefreshChildren redraws them.
        /// </summary>
        void MakeChildrenVisible();
        void RefreshChildren();
    }
}
