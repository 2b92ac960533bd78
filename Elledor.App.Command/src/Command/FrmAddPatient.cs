using System;
using System.Drawing;
using System.Windows.Forms;
using Elledor.UIControls.Windows.UserControls.Incident;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.App.Command
{
  /// <summary>
  /// New patient: name, triage priority (from the Triage_Priority reference rows), gender and
  /// birth date over the values the caller fills in (person row, organisation); the edited values
  /// come back in Values after OK. 011's PatientEdit is left out of its build, so the fields are
  /// laid out here.
  /// </summary>
  public class FrmAddPatient : Form
  {
    private TableLayoutPanel _layout;
    private TextBox txtFirstName;
    private TextBox txtLastName;
    private ComboBox cboTriage;
    private ComboBox cboGender;
    private DateTimePicker dtBirthDate;
    private Button btnSave;
    private Button btnCancel;
    /// <summary>
    /// Starts as an empty value set so Load and Save run when the caller never sets Values.
    /// traxPerson then stays null, and the name boxes are neither filled nor written back.
    /// </summary>
    private PatientEditValues _values = new PatientEditValues();

    public FrmAddPatient()
    {
      InitializeComponent();
    }

    private void AddRow(string label, Control control, int row)
    {
      control.Dock = DockStyle.Fill;
      _layout.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
      _layout.Controls.Add(control, 1, row);
    }

    private void InitializeComponent()
    {
      _layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 6, Padding = new Padding(8) };
      _layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
      _layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
      AddRow("First Name", txtFirstName = new TextBox { Name = "txtFirstName" }, 0);
      AddRow("Last Name", txtLastName = new TextBox { Name = "txtLastName" }, 1);
      AddRow("Triage", cboTriage = new ComboBox { Name = "cboTriage", DropDownStyle = ComboBoxStyle.DropDownList }, 2);
      AddRow("Gender", cboGender = new ComboBox { Name = "cboGender", DropDownStyle = ComboBoxStyle.DropDownList }, 3);
      AddRow("Birth Date", dtBirthDate = new DateTimePicker { Name = "dtBirthDate", ShowCheckBox = true, Checked = false, Format = DateTimePickerFormat.Short }, 4);
      cboGender.Items.AddRange(new object[] { "Unknown", "Female", "Male" });
      cboGender.SelectedIndex = 0;
      btnSave = new Button { Text = "Save", Name = "btnSave" };
      btnCancel = new Button { Text = "Cancel", Name = "btnCancel", DialogResult = DialogResult.Cancel };
      btnSave.Click += btnSave_Click;
      FlowLayoutPanel buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, AutoSize = true };
      buttons.Controls.Add(btnCancel);
      buttons.Controls.Add(btnSave);
      _layout.Controls.Add(buttons, 0, 5);
      _layout.SetColumnSpan(buttons, 2);
      Controls.Add(_layout);
      AcceptButton = btnSave;
      CancelButton = btnCancel;
      ClientSize = new Size(400, 230);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Patient";
      Name = "FrmAddPatient";
      Load += FrmAddPatient_Load;
    }

    public PatientEditValues Values
    {
      get { return _values; }
      set { _values = value; }
    }

    /// <summary>
    /// Runs when the form is first shown, so Values set between construction and ShowDialog is the
    /// one whose person fills the name boxes.
    /// </summary>
    private void FrmAddPatient_Load(object sender, EventArgs e)
    {
      ReferenceTable triage = new ReferenceTable();
      triage.FillByCategory(Enum_ReferenceCategory.Triage_Priority);
      foreach (Reference r in triage.Rows)
        cboTriage.Items.Add(new KeyValuePairItem(r.Code, r.Description));
      // With no Triage_Priority rows nothing is selected, and Save then stores null for both the
      // triage code and name.
      if (cboTriage.Items.Count > 0)
        cboTriage.SelectedIndex = 0;
      if (_values.traxPerson != null)
      {
        txtFirstName.Text = _values.traxPerson.FirstName;
        txtLastName.Text = _values.traxPerson.LastName;
      }
    }

    private void btnSave_Click(object sender, EventArgs e)
    {
      if (_values.traxPerson != null)
      {
        _values.traxPerson.FirstName = txtFirstName.Text.Trim();
        _values.traxPerson.LastName = txtLastName.Text.Trim();
      }
      KeyValuePairItem t = cboTriage.SelectedItem as KeyValuePairItem;
      _values.TriagePriorityCode = t != null ? t.Code : null;
      _values.TriagePriorityName = t != null ? t.Name : null;
      _values.GenderName = (string)cboGender.SelectedItem;
      // SelectedItem is never null here because the list is DropDownList and starts at index 0.
      _values.GenderCode = _values.GenderName.Substring(0, 1);
      // An unchecked birth date is stored as DateTime.MinValue; a checked one keeps only its date
      // part.
      _values.BirthDate = dtBirthDate.Checked ? dtBirthDate.Value.Date : DateTime.MinValue;
      DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// The combo shows Name through ToString while Code travels with it for Save.
    /// </summary>
    private sealed class KeyValuePairItem
    {
      public KeyValuePairItem(string code, string name) { Code = code; Name = name; }
      public string Code { get; private set; }
      public string Name { get; private set; }
      public override string ToString() { return Name; }
    }
  }
}
