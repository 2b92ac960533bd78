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
      // Before Values is set (as FrmIncident does), so initialising the editor does not reset the incident shown.
      CControl.InitControls(this);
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
      // Until the form loads, the caller fills in the row it set; the editor shows it from Load on and reads it back.
      get { return _loaded ? incidentEdit1.Values : _values; }
      set { _values = value; }
    }
    private Incident _values;
    private bool _loaded;

    private void FrmEditIncident_Load(object sender, EventArgs e)
    {
      incidentEdit1.Values = _values;
      _loaded = true;
    }

    private void incidentEdit1_LocationAddEdit(object sender, LocationEditEventArgs e)
    {
      if (AddEditLocation != null)
        AddEditLocation(this, e);
    }

    private void btnSave_Click(object sender, EventArgs e)
    {
      // The editor's own check always passes; the field checks (type selected, etc.) run as in FrmIncident.
      if (!incidentEdit1.elledorValidate_Control() || !CommonMethods.ValidateControls(this))
        return;
      DialogResult = DialogResult.OK;
    }
  }
}
