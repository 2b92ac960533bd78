using System;
using System.Drawing;
using System.Windows.Forms;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.App.Command
{
  /// <summary>
  /// Add or edit a location row (name and address). A name is required.
  /// </summary>
  public class FrmAddLocation : Form
  {
    private TableLayoutPanel _layout;
    private TextBox txtName;
    private TextBox txtAddress1;
    private TextBox txtAddress2;
    private TextBox txtCity;
    private TextBox txtState;
    private TextBox txtPostalCode;
    private Button btnSave;
    private Button btnCancel;
    private ErrorProvider _errorProvider;
    private Location _values;

    public FrmAddLocation()
    {
      InitializeComponent();
    }

    private TextBox AddRow(string label, int row)
    {
      // The control name is "txt" plus the label without spaces, e.g. "Postal Code" gives
      // "txtPostalCode".
      TextBox box = new TextBox { Dock = DockStyle.Fill, Name = "txt" + label.Replace(" ", "") };
      _layout.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
      _layout.Controls.Add(box, 1, row);
      return box;
    }

    private void InitializeComponent()
    {
      _layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 7, Padding = new Padding(8) };
      _layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
      _layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
      txtName = AddRow("Name", 0);
      txtAddress1 = AddRow("Address 1", 1);
      txtAddress2 = AddRow("Address 2", 2);
      txtCity = AddRow("City", 3);
      txtState = AddRow("State", 4);
      txtPostalCode = AddRow("Postal Code", 5);
      btnSave = new Button { Text = "Save", Name = "btnSave" };
      btnCancel = new Button { Text = "Cancel", Name = "btnCancel", DialogResult = DialogResult.Cancel };
      btnSave.Click += btnSave_Click;
      FlowLayoutPanel buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, AutoSize = true };
      buttons.Controls.Add(btnCancel);
      buttons.Controls.Add(btnSave);
      _layout.Controls.Add(buttons, 0, 6);
      _layout.SetColumnSpan(buttons, 2);
      _errorProvider = new ErrorProvider();
      Controls.Add(_layout);
      AcceptButton = btnSave;
      CancelButton = btnCancel;
      ClientSize = new Size(400, 240);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Text = "Location";
      Name = "FrmAddLocation";
    }

    /// <summary>
    /// The location row edited; the fields are written back to it on Save.
    /// </summary>
    public Location Values
    {
      get { return _values; }
      // The value must not be null: the boxes are filled from it at once, and Save writes back
      // into this same object.
      set
      {
        _values = value;
        txtName.Text = value.Name;
        txtAddress1.Text = value.AddressLine1;
        txtAddress2.Text = value.AddressLine2;
        txtCity.Text = value.City;
        txtState.Text = value.StateTerritoryCode;
        txtPostalCode.Text = value.PostalCode;
      }
    }

    /// <summary>
    /// Values must have been set before Save, since _values is never created in this form.
    /// </summary>
    private void btnSave_Click(object sender, EventArgs e)
    {
      _errorProvider.Clear();
      // A name of only spaces counts as empty; the dialog stays open and no field is written back.
      if (txtName.Text.Trim().Length == 0)
      {
        _errorProvider.SetError(txtName, "A location name is required.");
        return;
      }
      // Every field is trimmed on the way back, so empty boxes store empty strings.
      _values.Name = txtName.Text.Trim();
      _values.AddressLine1 = txtAddress1.Text.Trim();
      _values.AddressLine2 = txtAddress2.Text.Trim();
      _values.City = txtCity.Text.Trim();
      _values.StateTerritoryCode = txtState.Text.Trim();
      _values.PostalCode = txtPostalCode.Text.Trim();
      DialogResult = DialogResult.OK;
    }
  }
}
