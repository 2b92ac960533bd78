/*
 * Holds one diagram card's identity, its parent link, its view and manager references, and its
 * direct and total child counts. Parent and Node are resolved through the manager on every read
 * rather than stored. Each count setter writes under a lock and then raises CountsChanged.
 * GoNestedTeamItem subscribes to that event to refresh its label.
 */
using System;

using Northwoods.Go;

using Elledor.UIControls.Diagram.WinGo;

namespace Elledor.UIControls.Diagram.WinGo
{
    public class GoParentData
    {
        private GoCommandViewManager manager;
        private GoCommandView commandView;
       
        /// <summary>
        /// int.MinValue marks an unset id. ParentIncidentDiagramNodeID also returns it when no
        /// parent is found.
        /// </summary>
        private int traxID = int.MinValue;
        private string name = String.Empty;
        private string id = String.Empty;
        private int parentTraxID = int.MinValue;
        private int incidentDiagramNodeID = int.MinValue;

        private int directChildPersonnel;
        private int directChildEquipment;
        private int directChildPatients;

        private int totalChildPersonnel;
        private int totalChildEquipment;
        private int totalChildPatients;

        /// <summary>
        /// Guards the count fields. The change event is raised after the lock is released, so
        /// handlers do not run while it is held.
        /// </summary>
        object Lock = new object();

        public GoParentData(int traxID, string name, string id, int parentTraxID, GoCommandView commandView, GoCommandViewManager manager)
        {
            ID = id;

            this.traxID = traxID;
            this.name = name;
            
            this.parentTraxID = parentTraxID;
            
            this.manager = manager;
            this.commandView = commandView;
        }

        #region Public Properties

        public GoCommandView CommandView { get { return commandView; } set { commandView = value; } }
        public GoCommandViewManager Manager { get { return manager; } }

        public int TraxID { get { return traxID; } }

        public int ParentTraxID { get { return parentTraxID; } set { parentTraxID = value; } }        // ParentTraxID for person/equip cards, and parentID for events/areas
        /// <summary>
        /// Looked up in the manager on every access and may be null, which IsChildTeam checks
        /// before testing the parent.
        /// </summary>
        public IGoCommandParent Parent { get { return manager.GetNodeFromID(parentTraxID); } }

        public IGoCommandParent Node { get { return manager.GetNodeFromID(traxID); } }

        public string Name { get { return name; } set { name = value; } }              // Primary Name for card
        public string ID { get { return id; } set { id = value; } }                     // Secondary Name For card - such as area or incident nicknames

        public int IncidentDiagramNodeID { get { return incidentDiagramNodeID; }set { incidentDiagramNodeID = value; } } // for use with incident diagram
        /// <summary>
        /// Resolves Parent first, so each read costs a manager lookup.
        /// </summary>
        public int ParentIncidentDiagramNodeID { get { return Parent != null ? Parent.Data.IncidentDiagramNodeID : int.MinValue; } }

        /// <summary>
        /// The event fires on every assignment, even when the value is unchanged.
        /// </summary>
        public int DirectChildPersonnel { get { lock (Lock) { return directChildPersonnel; } } set { lock (Lock) { directChildPersonnel = value; } OnCountsChanged(); } }
        public int DirectChildEquipment { get { lock (Lock) { return directChildEquipment; } } set { lock (Lock) { directChildEquipment = value; } OnCountsChanged(); } }
        public int DirectChildPatients { get { lock (Lock) { return directChildPatients; } } set { lock (Lock) { directChildPatients = value; } OnCountsChanged(); } }

        public int TotalChildPersonnel { get { lock (Lock) { return totalChildPersonnel; } } set { lock (Lock) { totalChildPersonnel = value; } OnCountsChanged(); } }
        public int TotalChildEquipment { get { return totalChildEquipment; } set { lock (Lock) { totalChildEquipment = value; } OnCountsChanged(); } }
        public int TotalChildPatients { get { lock (Lock) { return totalChildPatients; } } set { lock (Lock) { totalChildPatients = value; } OnCountsChanged(); } }
        #endregion

        /// <summary>
        /// True when any of the direct personnel, direct patient or total counts checked here is
        /// positive.
        /// </summary>
        public bool HasChildren()
        {
            return DirectChildPersonnel > 0 || DirectChildPatients > 0 || 
                DirectChildPersonnel > 0 || TotalChildPersonnel > 0 || TotalChildPatients > 0 || TotalChildEquipment > 0 ? true : false;
        }

        public event EventHandler CountsChanged;
        /// <summary>
        /// Sends this object as the sender. With no subscribers nothing happens.
        /// </summary>
        void OnCountsChanged()
        {
            if (CountsChanged != null) CountsChanged(this, new EventArgs());
        }

        /// <summary>
        /// Is it a team and subteam?
        /// </summary>
        /// <returns></returns>
        public bool IsChildTeam()
        {
            // if not parent it cant be a team
            if (Parent == null)
                return false;

            // check if node team and also parent is a team
            return Parent is GoNestedTeamItem && Node is GoNestedTeamItem;
            
        }
    }
}
