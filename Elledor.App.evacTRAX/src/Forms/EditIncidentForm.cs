/*
 * Edits an incident's name and number, shows its device read-only, and can link it to an external
 * incident and a default assignment. The constructor copies the incoming IncidentData into working
 * NamedID fields and text boxes, then fills the external-incident list. Picking an entry in that
 * list loads its assignments through _cboIncident_SelectedIndexChanged. The Values getter builds a
 * new IncidentData from the edited fields and list selections, and its setter pushes data back
 * into the controls. Under the RequireMedicalIncident rule, OK stays disabled while no external
 * incident is selected.
 */
using System;
using System.Windows.Forms;
using Elledor.App.evacTRAX.Data;
using Elledor.App.evacTRAX.Properties;

namespace Elledor.App.evacTRAX.Forms {
    internal sealed partial class EditIncidentForm : Form {
        /// <summary>
        /// Decides in OnShown whether the number box or the name box gets focus.
        /// </summary>
        private bool _focusNum;
        /// <summary>
        /// Working copies of the incoming data; the Values getter writes the text box edits into
        /// _incident before copying it out.
        /// </summary>
        private NamedID _incident;
        private NamedID _device;
        private NamedID _assignment;

        public IncidentData Values
        {
            get 
            { 
                // Each read returns a fresh IncidentData and also overwrites _incident's Name and
                // Code with the current text.
                IncidentData data = new IncidentData();

                _incident.Name = _txtName.Text;
                _incident.Code = _txtNum.Text;
                data.Incident.Set(_incident);
                data.Device.Set(_device);

                // Only positive IDs are stored, so the -1 placeholder leaves ExternalIncident
                // unset.
                if (_cboIncident.SelectedItem is NamedID) {
                    NamedID i = (NamedID)_cboIncident.SelectedItem;

                    if (i.ID > 0) data.ExternalIncident.Set(i);
                }

                // The original assignment is the fallback, replaced whenever the assignment list
                // has a selected item, including the -1 placeholder entry.
                data.IncidentAssignment.Set(_assignment);

                if (_cboAssignment.SelectedItem is NamedID) {
                    NamedID i = (NamedID)_cboAssignment.SelectedItem;
                    data.IncidentAssignment.Set(i);
                }

                return data;
            }

            set 
            {
                _incident.Set(value.Incident);
                _txtName.Text = _incident.Name;
                _txtNum.Text = _incident.Code;

                _device.Set(value.Device);
                _txtDeviceName.Text = _device.Name;
                _txtDeviceUid.Text = _device.Code;

                _assignment.Set(value.IncidentAssignment);

                // List selections are applied only to enabled lists, and the assignment only when
                // both lists are enabled.
                if(_cboIncident.Enabled) {
                    _cboIncident.SelectedValue = value.ExternalIncident.ID;

                    if(_cboAssignment.Enabled) 
                        _cboAssignment.SelectedValue = value.IncidentAssignment.ID;
                }
            }
        }

        /// <summary>
        /// Only toggles Enabled; it does not load any items into the list.
        /// </summary>
        public bool AllowExternalIncidentSelection
        {
            get { return _cboIncident.Enabled; }
            set { _cboIncident.Enabled = value; }
        }

        public EditIncidentForm(int orgTraxId, IncidentData data, bool focusNumberField)
        {
            InitializeComponent();
            this.Icon = Resources.ApplicationIcon;

            _focusNum = focusNumberField;

            _incident = new NamedID(data.Incident);
            _device = new NamedID(data.Device);
            _assignment = new NamedID(data.IncidentAssignment);

            _txtName.Text = data.Incident.Name;
            _txtNum.Text = data.Incident.Code;
            _txtDeviceName.Text = data.Device.Name;
            _txtDeviceUid.Text = data.Device.Code;

            _cboIncident.DisplayMember = "Name";
            _cboIncident.ValueMember = "ID";
            _cboAssignment.DisplayMember = "Name";
            _cboAssignment.ValueMember = "ID";

            // Element 0 is overwritten with a placeholder, so the list is used only when more than
            // one entry comes back. For example, three results become the placeholder plus two
            // real incidents. With zero or one result, the list stays disabled as the designer
            // left it.
            NamedID[] incidents = NamedID.GetValidExternalIncidents(orgTraxId, 1, false);
            if(incidents.Length > 1) {
                incidents[0] = new NamedID(-1, "[Select External Incident]");
                _cboIncident.Enabled = true;
                _cboIncident.DataSource = incidents;
                if (data.ExternalIncident.ID > 0) {
                    _cboIncident.SelectedValue = data.ExternalIncident.ID;
                }

                // Select the incident assignment
                if (_cboAssignment.Enabled && data.IncidentAssignment.ID > 0)
                    _cboAssignment.SelectedValue = data.IncidentAssignment.ID;
            }

            //For Low-Level Rule External Incident Only, Disable OK button if no external incident was selected
            if( (Program.Config.AppRules & Elledor.DataAccess.Common.AppRules.RequireMedicalIncident) != 0 ) {
                // Under the external-incident-only rule, OK starts disabled unless a real external
                // incident is already selected. It is enabled again only once a real external incident is chosen.
                if (!(_cboIncident.SelectedValue is int) || (int)_cboIncident.SelectedValue < 0)
                    _btnOk.Enabled = false;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Focus is set here rather than in the constructor so it lands on a visible control.
            if(_focusNum) _txtNum.Focus();
            else _txtName.Focus();
        }

        /// <summary>
        /// Casts SelectedValue to int, relying on ValueMember "ID".
        /// </summary>
        private void _cboIncident_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Default is no assignments
            if( (int)_cboIncident.SelectedValue < 0 ) {
                // Clears and disables the assignment list only if it was in use.
                if (_cboAssignment.Enabled) {
                    _cboAssignment.DataSource = null;
                    _cboAssignment.Enabled = false;
                }

                //For Low-Level Rule External Incident Only, 
                //  Disable OK button if no external incident was selected
                if( (Program.Config.AppRules & Elledor.DataAccess.Common.AppRules.RequireMedicalIncident) != 0 ) {
                    _btnOk.Enabled = false;
                }
            }
            // External Incident was selected
            else {
                //Re-Enable our button in case this is for the External Incident only rule
                _btnOk.Enabled = true;
                // Allow assignments and get new assignments
                _cboAssignment.Enabled = true;
                // The assignment list is rebuilt on every non-negative selection, and its first
                // returned entry is replaced by a placeholder.
                NamedID[] assignments = 
                            NamedID.GetIncidentAssignments((int)_cboIncident.SelectedValue, 1, false);
                assignments[0] = new NamedID(-1, "[Choose Default Assignment]");
                _cboAssignment.DataSource = assignments;
            }
        }
    }
}
