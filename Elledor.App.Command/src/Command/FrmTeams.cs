/*
 * Dialog for adding a team to an incident. On load it creates a blank team row stamped with the
 * configured organisation ID and binds it to the editor. Save runs control validation, then
 * rejects or offers to reuse an identity code already held by a team or assignment. It stores the
 * result in Values and closes with OK.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Elledor.App.Command.Properties;
using Elledor.UIControls;
using Elledor.UIControls.Windows.UserControls.Incident;
using Elledor.DataAccess;
using Elledor.DataAccess.Model.Incident;
using Elledor.App.Common;
using Elledor.Common.Configuration;

namespace Elledor.App.Command
{
    public partial class FrmTeams : Form
    {
        private TraxTeam _Values;
        private Incident _incident;
        /// <summary>
        /// Used only to create the blank row on load; the duplicate checks in SaveForm use their
        /// own tables.
        /// </summary>
        private TraxTeamTable tat = new TraxTeamTable();

        public FrmTeams(Incident incident, int lastCompanyLevel)
        {
            InitializeComponent();
            _incident = incident;
            CommonMethods.ChangeFont(teamEditLandscape1, typeof(Label),
                new Font(Font.FontFamily, 10, FontStyle.Bold));
        }

        private void tsbSave_Click(object sender, EventArgs e)
        {
            SaveForm();
        }

        private void tsbCancel_Click(object sender, EventArgs e)
        {
            CancelForm();
        }

		private void FrmTeams_Load( object sender, EventArgs e )
		{
            teamEditLandscape1.IncidentID = _incident.IncidentID;

			UIControls.CControl.InitControls( this );

            // The new row is not added to any table here; it only carries the edited values.
            _Values = tat.NewRow();
            _Values.OrgTraxID = ((ProgramSettings)Program.CommandSettings).OrgID;
			teamEditLandscape1.Values = _Values;
		}

		private void FrmTeams_KeyPress( object sender, KeyPressEventArgs e )
		{
			// Character code 27 cancels and a carriage return saves, so Enter is taken by the form
			// before any control's default button handling.
			if( e.KeyChar == 27 )
			{
				e.Handled = true;
				CancelForm();
			}
			if( e.KeyChar == '\r' )
			{
				e.Handled = true;
				SaveForm();
			}
		}

		#region Form Methods

		private void CancelForm()
		{
			DialogResult = DialogResult.Cancel;
		}

		private void SaveForm()
		{
			if( !CommonMethods.ValidateControls( this ) )
				return;
            TraxTeam v = teamEditLandscape1.Values;
            if (v != null)
            {
                TraxTeamTable teamTable = new TraxTeamTable();
                // Looks up existing teams with the same identity code within the same
                // organisation.
                teamTable.FillByLk(v.IdentityCode, v.OrgTraxID);
                if (teamTable.DataTable.Rows.Count > 0)
                {
                    string msg = "A Company by this ID already exists.";
                    if ((MessageBox.Show(msg + " [" + v.IdentityCode + "]\nLoad it?",
                        "Company Exists", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                        == DialogResult.Yes)
                    {
                        // Choosing Yes swaps in the stored row, and the dialog then closes with OK
                        // returning that existing team instead of a new one.
                        teamEditLandscape1.Values = teamTable[0];
                        v = teamTable[0];
                    }
                    else
                    {
                        teamEditLandscape1.SetError(msg);
                        return;
                    }
                }
                else
                {
                    // An identity code already used by an assignment is also refused, even when no
                    // team has it.
                    TraxAssignmentTable at = new TraxAssignmentTable();
                    TraxAssignment a = at.FillByIdentityCode(v.IdentityCode, v.OrgTraxID, true);
                    if (a != null)
                    {
                        teamEditLandscape1.SetError("An Assignment by this ID already exists.");
                        return;
                    }
                }
            }
			// When the editor returned null, no duplicate checks run and Values becomes null with
			// an OK result.
			_Values = v;
			DialogResult = DialogResult.OK;
		}

		#endregion

		#region Form Properties

        public TraxTeam Values
		{ get { return _Values; } set { _Values = value; } }

		#endregion
	}
}
