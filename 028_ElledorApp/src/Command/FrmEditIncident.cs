using System;
using System.Drawing;
using System.Windows.Forms;
using Elledor.UIControls;
using Elledor.UIControls.Windows.UserControls.Incident;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.App.Command
{
  /// <summary>
  /// Edit incident details: the incident editor (011) over a copy of the open incident. Location
  /// add/edit requests from the editor go out on AddEditLocation.
  /// </summary>
  public class FrmEditIncident : Form
  {
    private IncidentEdit incidentEdit1;
    private Button btnSave;
    private Button btnCancel;
    private FlowLayoutPanel pnlButtons;

    public event EventHandler<LocationEditEventArgs> AddEditLocation;

    public FrmEditIncident()
    {
      InitializeComponent();
    }

    private void InitializeComponent()
    {
      incidentEdit1 = new IncidentEdit();
      btnSave = new Button();
      btnCancel = new Button();
      pnlButtons = new FlowLayoutPanel();
      SuspendLayout();
      incidentEdit1.Dock = DockStyle.Fill;
      incidentEdit1.Name = "incidentEdit1";
      incidentEdit1.ShowTemplate = false;
      incidentEdit1.LocationAddEdit += incidentEdit1_LocationAddEdit;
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
      Controls.Add(incidentEdit1);
      Controls.Add(pnlButtons);
      AcceptButton = btnSave;
      CancelButton = btnCancel;
      ClientSize = new Size(640, 420);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Edit Incident";
      Name = "FrmEditIncident";
      Load += FrmEditIncident_Load;
      ResumeLayout(false);
    }

    /// <summary>
    /// The incident being edited; read back from the editor after OK.
    /// </summary>
    public Incident Values
    {
      get { return incidentEdit1.Values; }
      set { incidentEdit1.Values = value; }
    }

    private void FrmEditIncident_Load(object sender, EventArgs e)
    {
      CControl.InitControls(this);
    }

    private void incidentEdit1_LocationAddEdit(object sender, LocationEditEventArgs e)
    {
      if (AddEditLocation != null)
        AddEditLocation(this, e);
    }

    private void btnSave_Click(object sender, EventArgs e)
    {
      if (!incidentEdit1.elledorValidate_Control())
        return;
      DialogResult = DialogResult.OK;
    }
  }
}
