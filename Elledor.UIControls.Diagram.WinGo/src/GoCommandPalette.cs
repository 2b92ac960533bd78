/*
 * Palette offering seven nodes to drag: assignment, team, responder, equipment, patient, note and
 * timer. Each is built from a named resource and tagged with a CommandResourceType.
 * InitializeNodePalette creates the nodes, places them in one row at Y 40 and turns off the
 * palette's own sorting and layout so those positions hold, then adds them to the palette
 * document. The IElledorPalette properties hand out the same node instances through the interface.
 */
using System.Windows.Forms;
using System.Drawing;

using Northwoods.Go;

namespace Elledor.UIControls.Diagram.WinGo
{
    public class GoCommandPalette : GoPalette,
                                    IElledorPalette
    {
        private GoPaletteNode assignmentNode;
        private GoPaletteNode teamNode;
        private GoPaletteNode personnelNode;
        private GoPaletteNode equipmentNode;
        private GoPaletteNode patientNode;
        private GoPaletteNode noteNode;
        private GoPaletteNode timerNode;

        public GoCommandPalette() : base()
        {
            InitializeNodePalette();
        }

        private void InitializeNodePalette()
        {
            // Running X coordinate for the row, with the first node placed at 50.
            int autoAdjustBuffer = 50;

            #region Node Palette Setup
            assignmentNode = new GoPaletteNode();
            assignmentNode.Initialize(Elledor.UIControls.Diagram.Properties.Resources.ResourceManager, "Palette_Assignment", null);
            // Tags the node with the resource kind it stands for, which other code can read
            // through IElledorPaletteNode.
            assignmentNode.ResourceType = CommandResourceType.Assignment;

            teamNode = new GoPaletteNode();
            teamNode.Initialize(Elledor.UIControls.Diagram.Properties.Resources.ResourceManager, "Palette_Company", null);
            teamNode.ResourceType = CommandResourceType.Team;

            personnelNode = new GoPaletteNode();
            personnelNode.Initialize(Elledor.UIControls.Diagram.Properties.Resources.ResourceManager, "Palette_Responder", null);
            personnelNode.ResourceType = CommandResourceType.Person;

            equipmentNode = new GoPaletteNode();
            equipmentNode.Initialize(Elledor.UIControls.Diagram.Properties.Resources.ResourceManager, "Palette_Equipment", null);
            equipmentNode.ResourceType = CommandResourceType.Equipment;

            patientNode = new GoPaletteNode();
            patientNode.Initialize(Elledor.UIControls.Diagram.Properties.Resources.ResourceManager, "Palette_Patient", null);
            patientNode.ResourceType = CommandResourceType.Patient;

            noteNode = new GoPaletteNode();
            noteNode.Initialize(Elledor.UIControls.Diagram.Properties.Resources.ResourceManager, "Palette_Note", null);
            noteNode.ResourceType = CommandResourceType.Note;

            timerNode = new GoPaletteNode();
            timerNode.Initialize(Elledor.UIControls.Diagram.Properties.Resources.ResourceManager, "Palette_Timer", null);
            timerNode.ResourceType = CommandResourceType.Timer;
            #endregion

            #region Auto Position
            assignmentNode.Location = new PointF(autoAdjustBuffer, 40);
            // Each step adds half the width of the node just placed, half the width of the next
            // one, and 22. With widths 40 and 60 the second location is 50 + 22 + 20 + 30 = 122.
            // The int cast drops any fraction at each step.
            autoAdjustBuffer += 22 + (int)(assignmentNode.Width / 2 + teamNode.Width / 2);
            teamNode.Location = new PointF(autoAdjustBuffer, 40);
            autoAdjustBuffer += 22 + (int)(teamNode.Width / 2 + personnelNode.Width / 2);
            personnelNode.Location = new PointF(autoAdjustBuffer, 40);
            autoAdjustBuffer += 22 + (int)(personnelNode.Width / 2 + equipmentNode.Width / 2);
            equipmentNode.Location = new PointF(autoAdjustBuffer, 40);
            autoAdjustBuffer += 22 + (int)(equipmentNode.Width / 2 + patientNode.Width / 2);
            patientNode.Location = new PointF(autoAdjustBuffer, 40);
            autoAdjustBuffer += 22 + (int)(patientNode.Width / 2 + noteNode.Width / 2);
            noteNode.Location = new PointF(autoAdjustBuffer, 40);
            autoAdjustBuffer += 22 + (int)(noteNode.Width / 2 + timerNode.Width / 2);
            timerNode.Location = new PointF(autoAdjustBuffer, 40);
            #endregion

            #region Propertys
            // Without these settings the palette could reorder or reposition the nodes and undo
            // the row computed above.
            this.Sorting = SortOrder.None;
            this.AutomaticLayout = false;
            #endregion

            #region Add Nodes
            this.Document.Add(assignmentNode);
            this.Document.Add(teamNode);
            this.Document.Add(personnelNode);
            // Patient is added before equipment, unlike in the row, which does not matter because
            // every location is already set.
            this.Document.Add(patientNode);
            this.Document.Add(equipmentNode);
            this.Document.Add(noteNode);
            this.Document.Add(timerNode);
            #endregion
        }

        #region IElledorPalette Members

        /// <summary>
        /// Each property returns the instance created in InitializeNodePalette, so changes made
        /// through the interface affect the palette's own nodes.
        /// </summary>
        public IElledorPaletteNode AssignmentNode
        {
            get { return assignmentNode; }
        }

        public IElledorPaletteNode TeamNode
        {
            get { return teamNode; }
        }

        public IElledorPaletteNode PersonnelNode
        {
            get { return personnelNode; }
        }

        public IElledorPaletteNode EquipmentNode
        {
            get { return equipmentNode; }
        }

        public IElledorPaletteNode PatientNode
        {
            get { return patientNode; }
        }

        public IElledorPaletteNode NoteNode
        {
            get { return noteNode; }
        }

        public IElledorPaletteNode TimerNode
        {
            get { return timerNode; }
        }
        #endregion
    }
}
