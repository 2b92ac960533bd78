using System;
using System.Windows.Forms;

namespace Elledor.Scanner.Reader
{
	/// <summary>
	/// Reader picker of ReaderSmartCard, shown by ReaderSmartCard.ReaderShowSettings. The list holds
	/// the attached PC/SC readers; the box starts with SelectedEncoder, the configured reader name,
	/// which may be one that is not attached now. SelectedEncoder is read back only after
	/// DialogResult.OK.
	/// </summary>
	public class SmartCardSettingsForm : Form
	{
		private ComboBox comboBox1;
		private Label label1;
		private Button btnOK;
		private Button btnCancel;

		private void InitializeComponent()
		{
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(260, 20);
			this.label1.Text = "Smart card reader";
			// 
			// comboBox1
			// 
			this.comboBox1.Location = new System.Drawing.Point(12, 35);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(260, 21);
			this.comboBox1.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(116, 72);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(197, 72);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// SmartCardSettingsForm
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(284, 107);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SmartCardSettingsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SmartCard";
			this.Load += new System.EventHandler(this.SmartCardSettingsForm_Load);
			this.ResumeLayout(false);
		}

		private string[] _Readers;

		public SmartCardSettingsForm(string[] readers)
		{
			InitializeComponent();
			_Readers = readers;
		}

		private string _SelectedEncoder;
		public string SelectedEncoder
		{
			get { return _SelectedEncoder; }
			set { _SelectedEncoder = value; }
		}

		private void SmartCardSettingsForm_Load(object sender, EventArgs e)
		{
			comboBox1.Items.Clear();
			if (_Readers != null)
				comboBox1.Items.AddRange(_Readers);
			// Setting Text rather than SelectedItem keeps a configured name even when that reader
			// is not in the list.
			comboBox1.Text = SelectedEncoder;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// Text is taken as typed, so a name that is not in the list, or an empty one, is
			// accepted.
			SelectedEncoder = comboBox1.Text;
			this.DialogResult = DialogResult.OK;
		}
	}
}
