using System;
using System.Drawing;
using System.Windows.Forms;
using Elledor.UIControls.Windows.UserControls.Incident;
using Elledor.DataAccess.Model.Incident;
using Elledor.Common.Configuration;

namespace Elledor.App.Command
{
  /// <summary>
  /// New equipment: ID, type, description, make and model of a TraxEquipment row of the
  /// configured organisation. An ID is required; an ID already used can be loaded instead. The
  /// type starts at the one last added.
  /// </summary>
  public class FrmEquipment : Form
  {
    /// <summary>
    /// Result of the dialog: the equipment row and its qualification codes.
    /// </summary>
    public class FrmEquipmentValues
    {
      public EquipmentEditValues EquipmentValues { get; set; }
    }

    private TableLayoutPanel _layout;
    private TextBox txtIdentityCode;
    private TextBox txtType;
    private TextBox txtDescription;
    private TextBox txtMake;
    private TextBox txtModel;
    private Button btnSave;
    private Button btnCancel;
    private ErrorProvider _errorProvider;
    private readonly Incident _incident;

    /// <summary>
    /// lastType is applied after InitializeComponent because txtType exists only from then on.
    /// </summary>
    public FrmEquipment(Incident incident, string lastType)
    {
      _incident = incident;
      // Values is created here, so it is never null; after OK the caller reads
      // Values.EquipmentValues.traxEquipment.
      Values = new FrmEquipmentValues { EquipmentValues = new EquipmentEditValues() };
      InitializeComponent();
      txtType.Text = lastType;
    }

    public FrmEquipmentValues Values { get; private set; }

    private TextBox AddRow(string label, string name, int row)
    {
      TextBox box = new TextBox { Dock = DockStyle.Fill, Name = name };
      _layout.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
      _layout.Controls.Add(box, 1, row);
      return box;
    }

    private void InitializeComponent()
    {
      _layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 6, Padding = new Padding(8) };
      _layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
      _layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
      txtIdentityCode = AddRow("Equipment ID", "txtIdentityCode", 0);
      txtType = AddRow("Type", "txtType", 1);
      txtDescription = AddRow("Description", "txtDescription", 2);
      txtMake = AddRow("Make", "txtMake", 3);
      txtModel = AddRow("Model", "txtModel", 4);
      btnSave = new Button { Text = "Save", Name = "btnSave" };
      btnCancel = new Button { Text = "Cancel", Name = "btnCancel", DialogResult = DialogResult.Cancel };
      btnSave.Click += btnSave_Click;
      FlowLayoutPanel buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, AutoSize = true };
      buttons.Controls.Add(btnCancel);
      buttons.Controls.Add(btnSave);
      _layout.Controls.Add(buttons, 0, 5);
      _layout.SetColumnSpan(buttons, 2);
      _errorProvider = new ErrorProvider();
      Controls.Add(_layout);
      AcceptButton = btnSave;
      CancelButton = btnCancel;
      ClientSize = new Size(400, 220);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Equipment";
      Name = "FrmEquipment";
    }

    private void btnSave_Click(object sender, EventArgs e)
    {
      _errorProvider.Clear();
      // The ID is trimmed both for the empty check and for the lookup, so " A1 " and "A1" match
      // the same row.
      string id = txtIdentityCode.Text.Trim();
      if (id.Length == 0)
      {
        _errorProvider.SetError(txtIdentityCode, "An Equipment ID is required.");
        return;
      }
      int orgID = ((ProgramSettings)Program.CommandSettings).OrgID;
      TraxEquipmentTable table = new TraxEquipmentTable();
      // The lookup is limited to the configured organisation.
      TraxEquipment equipment = table.FillByUniqueID(orgID, id);
      if (equipment != null)
      {
        // On Yes the stored row is returned as it is; the type, description, make and model typed
        // here are ignored.
        if (MessageBox.Show("Equipment by this ID already exists. [" + id + "]\nLoad it?",
              "Equipment Exists", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
        {
          _errorProvider.SetError(txtIdentityCode, "Equipment by this ID already exists.");
          return;
        }
      }
      else
      {
        // Only a new row takes the typed fields, each trimmed, so empty boxes store empty strings.
        equipment = table.AddNewRow();
        equipment.OrgTraxID = orgID;
        equipment.IdentityCode = id;
        equipment.Type = txtType.Text.Trim();
        equipment.Description = txtDescription.Text.Trim();
        equipment.MfgMake = txtMake.Text.Trim();
        equipment.Model = txtModel.Text.Trim();
      }
      Values.EquipmentValues.traxEquipment = equipment;
      DialogResult = DialogResult.OK;
    }
  }
}
