/*
 * A dialog that checks PAR counts for an incident. On load it fills a checkbox list view with the
 * incident's PAR counts. Save adds one incident log entry for each checked row and then closes
 * with OK. Back closes with Cancel and writes nothing.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.App.Command.Properties;

#pragma warning disable 1591

namespace Elledor.App.Command
{
    public partial class FrmPar : Form
    {
        private Incident _incident;

        int _incidentDeviceID = Int32.MinValue;

        public FrmPar()
        {
            InitializeComponent();
        }

        public FrmPar(Incident incident, int incidentDeviceId)
        {
            InitializeComponent();

            this._incident = incident;
            this._incidentDeviceID = incidentDeviceId;
        }

        /// <summary>
        /// A load failure is shown in a message box prefixed with "PARCheck:", and the form still
        /// opens with an empty list.
        /// </summary>
        private void FrmPar_Load(object sender, EventArgs e)
        {
            try
            {
                LoadParCheck();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("PARCheck: {0}", ex.Message));
            }
        }

        /// <summary>
        /// LoadParCheck 
        /// </summary>
        private void LoadParCheck()
        {
            IncidentTable objLogTable = new IncidentTable();
            DataTable dtParCounts = new DataTable();
            dtParCounts = objLogTable.GetPARCounts(this._incident.IncidentID);
            this.lvParCheck.View = System.Windows.Forms.View.Details;
            this.lvParCheck.CheckBoxes = true;
            this.lvParCheck.MultiSelect = true;

            this.lvParCheck.elledorColumnAutoSize = true;
            // The list shows the two named columns. WriteLogRecord later reads the item text and
            // subitem 1 back from these rows.
            this.lvParCheck.DisplayMember = new string[] { "PAR", "Assignment" };
            this.lvParCheck.ValueMember = TraxAssignment.C_DESCRIPTION;
            this.lvParCheck.DataSource = dtParCounts;
        }
        /// <summary>
        /// WriteLogRecord 
        /// </summary>
        private void WriteLogRecord()
        {
            // Writes one PAR_Checked entry per checked row and skips unchecked rows. If nothing is
            // checked, nothing is written and Save still closes with OK. For example, a row with
            // text "4" and subitem 1 "Roof" gives "PARCount: Roof: 4".
            IncidentLogTable objLogTable = new IncidentLogTable();
            foreach (ListViewItem i in this.lvParCheck.Items)
            {
                if (i.Checked)
                    objLogTable.AddIncidentLog(this._incident.IncidentID, "PARCount: " + i.SubItems[1].Text.ToString() + ": " + i.Text.ToString(), Enum_LogEntryTypes.PAR_Checked);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // DialogResult is set only after every write succeeds. If a write throws partway
                // through, the entries already added remain, an error box appears, and the dialog
                // stays open.
                WriteLogRecord();
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("IncidentLog: {0}", ex.Message));
            }
        }


        private void btnBack_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
