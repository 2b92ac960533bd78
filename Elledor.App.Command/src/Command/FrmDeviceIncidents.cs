/*
 * Shows device incidents in a checkable list and records which ones the user checks. Append adds
 * one row per device ID, and the ItemCheck handler keeps each incident's IsSelected flag and a
 * dictionary of checked incidents in step. After the dialog closes with OK, GetSelectedIncidents
 * copies that dictionary out.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;

using Elledor.UIControls.Windows.Forms;

namespace Elledor.App.Command
{
    public partial class FrmDeviceIncidents : Form
    {
        /// <summary>
        /// Keyed by device ID, so Append drops any later incident for a device already listed.
        /// </summary>
        private Dictionary<int, Conduit.IIncidentInfo> _incidents = new Dictionary<int, Conduit.IIncidentInfo>();
        /// <summary>
        /// Filled only by the ItemCheck handler, keyed by device ID.
        /// </summary>
        private Dictionary<int, Conduit.IIncidentInfo> _selectedIncidents = new Dictionary<int, Conduit.IIncidentInfo>();
        public FrmDeviceIncidents()
        {
            InitializeComponent();
            // Enter and Esc map to the header's save and back buttons.
            this.AcceptButton = _header.SaveButton;
            this.CancelButton = _header.BackButton;
        }

        public FrmDeviceIncidents(IEnumerable<Conduit.IIncidentInfo> incidents)
            : this()
        {
            Append(incidents);
        }

        public IList<Conduit.IIncidentInfo> GetSelectedIncidents()
        {
            Conduit.IIncidentInfo[] incidents;
            // Any other result, such as Cancel, yields an empty array rather than null.
            if (this.DialogResult == DialogResult.OK)
            {
                incidents = new Conduit.IIncidentInfo[_selectedIncidents.Count];
                _selectedIncidents.Values.CopyTo(incidents, 0);
            }
            else
                incidents = new Conduit.IIncidentInfo[0];
            return incidents;
        }

        public void Append(IEnumerable<Conduit.IIncidentInfo> incidents)
        {
            lvDeviceIncidents.BeginUpdate();
            ListViewItem item;
            foreach (Conduit.IIncidentInfo incident in incidents)
            {
                if (!_incidents.ContainsKey(incident.DeviceID))
                {
                    item = new ListViewItem(new string[] 
                    {
                        incident.DeviceName,
                        incident.DeviceUID,
                        incident.ID.ToString(),
                        incident.Name,
                        incident.Number,
                        incident.IsInProgress.ToString()
                    });
                    item.Checked = incident.IsSelected;
                    // The Tag lets the ItemCheck handler get the incident back from the row index.
                    item.Tag = incident;
                    lvDeviceIncidents.Items.Add(item);

                    _incidents[incident.DeviceID] = incident;
                }
            }
            lvDeviceIncidents.EndUpdate();
            UIHelper.AutoResizeListViewColumns(this.lvDeviceIncidents);
        }

        public void Clear()
        {
            lvDeviceIncidents.Items.Clear();
            _incidents.Clear();
            _selectedIncidents.Clear();
        }

        private void lvDeviceIncidents_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            Conduit.IIncidentInfo incident = (Conduit.IIncidentInfo)lvDeviceIncidents.Items[e.Index].Tag;
            // For read-only rows the check change is reverted to the incident's current
            // IsSelected, so the box does not move.
            if (incident.IsReadOnly)
            {
                e.NewValue = incident.IsSelected ? CheckState.Checked : CheckState.Unchecked;
                return;
            }
            // Writes into the incident object itself, so any caller holding it sees the new value.
            incident.IsSelected = e.NewValue == CheckState.Checked;
            if (incident.IsSelected)
                _selectedIncidents[incident.DeviceID] = incident;
            else
                _selectedIncidents.Remove(incident.DeviceID);
        }
    }
}
