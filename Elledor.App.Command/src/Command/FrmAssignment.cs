using System;
using System.Drawing;
using System.Windows.Forms;
using Elledor.UIControls;
using Elledor.UIControls.Windows.UserControls.Incident;
using Elledor.DataAccess.Model.Incident;
using Elledor.Common.Configuration;

namespace Elledor.App.Command
{
  /// <summary>
  /// New assignment: the assignment editor (011) over a new TraxAssignment row of the configured
  /// organisation. An ID is required; an ID already used by an assignment can be loaded instead.
  /// </summary>
  public class FrmAssignment : Form
  {
    private AssignmentEditLandscape assignmentEditLandscape1;
    private Button btnSave;
    private Button btnCancel;
    private FlowLayoutPanel pnlButtons;
    private TraxAssignment _Values;
    private readonly Incident _incident;
    /// <summary>
    /// Level given to the new row; only values above zero are used.
    /// </summary>
    private readonly int _lastLevel;

    public FrmAssignment(Incident incident, int lastAssignmentLevel)
    {
      _incident = incident;
      _lastLevel = lastAssignmentLevel;
      InitializeComponent();
    }

    private void InitializeComponent()
    {
      assignmentEditLandscape1 = new AssignmentEditLandscape();
      btnSave = new Button();
      btnCancel = new Button();
      pnlButtons = new FlowLayoutPanel();
      SuspendLayout();
      assignmentEditLandscape1.Dock = DockStyle.Fill;
      assignmentEditLandscape1.Name = "assignmentEditLandscape1";
      btnSave.Text = "Save";
      btnSave.Name = "btnSave";
      btnSave.Click += btnSave_Click;
      btnCancel.Text = "Cancel";
      btnCancel.Name = "btnCancel";
      btnCancel.DialogResult = DialogResult.Cancel;
      pnlButtons.Dock = DockStyle.Bottom;
      pnlButtons.FlowDirection = FlowDirection.RightToLeft;
      pnlButtons.Height = 36;
      pnlButtons.Controls.Add(btnCancel);
      pnlButtons.Controls.Add(btnSave);
      Controls.Add(assignmentEditLandscape1);
      Controls.Add(pnlButtons);
      AcceptButton = btnSave;
      CancelButton = btnCancel;
      ClientSize = new Size(520, 200);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Assignment";
      Name = "FrmAssignment";
      Load += FrmAssignment_Load;
      ResumeLayout(false);
    }

    public TraxAssignment Values
    {
      get { return _Values; }
      set { _Values = value; }
    }

    /// <summary>
    /// A fresh row is made on every Load, replacing any Values the caller set before showing the
    /// dialog.
    /// </summary>
    private void FrmAssignment_Load(object sender, EventArgs e)
    {
      CControl.InitControls(this);
      TraxAssignmentTable table = new TraxAssignmentTable();
      _Values = table.NewRow();
      _Values.OrgTraxID = ((ProgramSettings)Program.CommandSettings).OrgID;
      // With zero or a negative last level the row keeps its own default level.
      if (_lastLevel > 0)
        _Values.Level = _lastLevel;
      assignmentEditLandscape1.Values = _Values;
    }

    private void btnSave_Click(object sender, EventArgs e)
    {
      // The editor's own validation runs first, then the ID check, then the lookup for a duplicate
      // ID.
      if (!assignmentEditLandscape1.elledorValidate_Control())
        return;
      TraxAssignment v = assignmentEditLandscape1.Values;
      if (string.IsNullOrEmpty(v.IdentityCode))
      {
        assignmentEditLandscape1.SetError("An Assignment ID is required.");
        return;
      }
      int orgID = ((ProgramSettings)Program.CommandSettings).OrgID;
      // The duplicate lookup is limited to the configured organisation's assignments.
      TraxAssignment existing = new TraxAssignmentTable().FillByIdentityCode(v.IdentityCode, orgID, true);
      if (existing != null)
      {
        if (MessageBox.Show("An Assignment by this ID already exists. [" + v.IdentityCode + "]\nLoad it?",
              "Assignment Exists", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
        {
          assignmentEditLandscape1.SetError("An Assignment by this ID already exists.");
          return;
        }
        // Choosing Yes returns the stored row, so anything else typed in the editor is dropped.
        v = existing;
      }
      // On both paths the result belongs to the configured organisation.
      v.OrgTraxID = orgID;
      _Values = v;
      DialogResult = DialogResult.OK;
    }
  }
}
