/*
 * Declares the contract for an object that holds a set of views keyed by integer, one of them
 * active, plus a command palette. It adds, moves, looks up and selects resources, assignments and
 * notes, each identified by an integer traxID. Callers push changes in through its methods. The
 * implementer reports outward through events for map actions, printing, detail display, node edits
 * and count changes.
 */
using System;
using System.Windows.Forms;
using Elledor.App.Command.Conduit;
using Elledor.UIControls.Diagram.Events;
using Elledor.UIControls.Diagram.WinGo;

namespace Elledor.UIControls.Diagram
{
    public interface IElledorViewManager : IUIDestination, IUISource
    {
        IElledorPalette CommandPalette { get; set; }
        IElledorView ActiveView { get; set; }
        /// <summary>
        /// Get-only, so callers can work with the returned dictionary but cannot replace it.
        /// </summary>
        SafeDictionary<int, IElledorView> Views { get; }
        IElledorView CreateNewCommandView(int incidentDiagramID, string name);
        bool AutoTreeLayout { get; set; }
        bool AssignmentSelected { get; }

        /// <summary>
        /// Takes the DragEventArgs of a Windows Forms drag-and-drop together with the target view.
        /// </summary>
        void MoveActiveSelectionToView(IElledorView newView, DragEventArgs e);

        void SetAssignmentImagePath(int traxID, string path);
        bool ContainsResource(int traxID);
        /// <summary>
        /// The bool tells whether the lookup succeeded; C# requires both out names to be assigned
        /// on every return path.
        /// </summary>
        bool FindParentInfo(int traxID, out string assignmentName, out string viewName);
        bool IsParentChildTeam(int traxID);
        void SelectResource(int traxID);

        event EventHandler<TraxEntityEventArgs> FindEntityOnMap;
        event EventHandler<TraxEntityEventArgs> ChangeEntityMapLocation;
        event EventHandler<TraxEntityEventArgs> SelectEntityLocationOnMap;
        event EventHandler<TraxAssignmentEventArgs> ShowAssignmentDetails;
        event EventHandler<TraxAssignmentEventArgs> PrintAssignment;
        event EventHandler<TraxEntityEventArgs> PrintTraxEntity;
        event EventHandler<TraxEntityEventArgs> ShowTraxEntityDetails;
        event EventHandler<NodeChangedEventArgs> EditNote;        
        event EventHandler ActiveViewChanged;
        event EventHandler<GetRemainingTimeEventArgs> GetRemainingTime;
        event EventHandler<CountsChangedEventArgs> CountsChanged;
        int SelectedAssignmentID { get; set; }
        string GetAssignmentName(int traxID);
        void AddNote(string text, int parentTraxID);
        void MoveAssignment(int traxID, string name, int parentTraxID, bool isMachineRead, bool isCommandMove, int incidentDeviceID);

        void AddParentType(IResourceParentInfo assignment, bool createLogEntry);
        void AddResource(IResourceInfo resource, bool createLogEntry);
        /// <summary>
        /// Overloaded: this form takes the IDs and a userPrompted flag directly, while the next
        /// takes a single IMovedItem.
        /// </summary>
        void MoveResource(int traxID, int parentTraxID, bool userPrompted);
        void MoveResource(IMovedItem movedItem);
        /// <summary>
        /// Unlike AddParentType, this takes existing incidentDiagramId and incidentDiagramNodeId
        /// values and a visibility flag.
        /// </summary>
        void RecreateAssignmentNode(IResourceParentInfo info, int incidentDiagramId, int incidentDiagramNodeId, bool isVisible);
        void RecreateNote(string text, int parentTraxID, int incidentDiagramNodeID, bool noteEdited);
        void ResolveNodeRelationships();
        void Refresh();
        void Save();
        /// <summary>
        /// Takes an incident ID and a device UID string.
        /// </summary>
        void Reset(int incidentID, string deviceUID);

        event EventHandler<ResourceMovedEventArgs> ResourceMoved;
        event EventHandler<AddedUIEventArgs> ResourceAdded;
        event EventHandler<ResourceMovedEventArgs> DiagramAssignmentMoved;
        event EventHandler<PaletteItemAddedEventArgs> PaletteItemAdded;
        event EventHandler<TraxEntityEventArgs> TeamPersonRoleChanged;
        event EventHandler<TraxEntityEventArgs> TeamPersonLeaderChanged;
        event EventHandler<NodeCreatedEventArgs> NodeCreated;
        event EventHandler<NodeChangedEventArgs> NodeChanged;
    }
}
