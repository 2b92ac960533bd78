using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elledor.App.evacTRAX.Controls
{
   public partial class DriversLicenseControl
   {
      private IContainer components;
      private GroupBox _grpDL;
      private TableLayoutPanel _tableContentLayout;
      private Label _lblNum;
      private Label _lblState;
      private Label _lblIssued;
      private Label _lblExpires;
      private DateTimePicker _dtpIssued;
      private DateTimePicker _dtpExpires;
      private TextBox _txtNum;
      private Panel _pnlState;
      private ComboBox _cboState;

      protected override void Dispose(bool disposing)
      {
         if(disposing && components != null)
            components.Dispose();
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         _grpDL = new GroupBox();
         _tableContentLayout = new TableLayoutPanel();
         _lblNum = new Label();
         _lblState = new Label();
         _lblIssued = new Label();
         _lblExpires = new Label();
         _dtpIssued = new DateTimePicker();
         _dtpExpires = new DateTimePicker();
         _txtNum = new TextBox();
         _pnlState = new Panel();
         _cboState = new ComboBox();
         _grpDL.SuspendLayout();
         _tableContentLayout.SuspendLayout();
         _pnlState.SuspendLayout();
         SuspendLayout();
         //
         // _grpDL
         //
         _grpDL.AutoSize = true;
         _grpDL.AutoSizeMode = AutoSizeMode.GrowAndShrink;
         _grpDL.Controls.Add(_tableContentLayout);
         _grpDL.Dock = DockStyle.Fill;
         _grpDL.Location = new Point(0, 0);
         _grpDL.Name = "_grpDL";
         _grpDL.Size = new Size(480, 72);
         _grpDL.TabIndex = 0;
         _grpDL.TabStop = false;
         _grpDL.Text = "Driver's License (State or Military ID)";
         //
         // _tableContentLayout
         //
         _tableContentLayout.AutoSize = true;
         _tableContentLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
         _tableContentLayout.ColumnCount = 4;
         _tableContentLayout.ColumnStyles.Add(new ColumnStyle());
         _tableContentLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70F));
         _tableContentLayout.ColumnStyles.Add(new ColumnStyle());
         _tableContentLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
         _tableContentLayout.Controls.Add(_lblNum, 0, 0);
         _tableContentLayout.Controls.Add(_lblState, 0, 1);
         _tableContentLayout.Controls.Add(_lblIssued, 2, 0);
         _tableContentLayout.Controls.Add(_lblExpires, 2, 1);
         _tableContentLayout.Controls.Add(_dtpIssued, 3, 0);
         _tableContentLayout.Controls.Add(_dtpExpires, 3, 1);
         _tableContentLayout.Controls.Add(_txtNum, 1, 0);
         _tableContentLayout.Controls.Add(_pnlState, 1, 1);
         _tableContentLayout.Dock = DockStyle.Top;
         _tableContentLayout.Location = new Point(3, 16);
         _tableContentLayout.Name = "_tableContentLayout";
         _tableContentLayout.RowCount = 2;
         _tableContentLayout.RowStyles.Add(new RowStyle());
         _tableContentLayout.RowStyles.Add(new RowStyle());
         _tableContentLayout.Size = new Size(474, 53);
         _tableContentLayout.TabIndex = 0;
         //
         // _lblNum
         //
         _lblNum.Anchor = AnchorStyles.Right;
         _lblNum.AutoSize = true;
         _lblNum.Location = new Point(3, 6);
         _lblNum.Name = "_lblNum";
         _lblNum.Size = new Size(44, 13);
         _lblNum.TabIndex = 4;
         _lblNum.Text = "Number";
         //
         // _lblState
         //
         _lblState.Anchor = AnchorStyles.Right;
         _lblState.AutoSize = true;
         _lblState.Location = new Point(15, 33);
         _lblState.Name = "_lblState";
         _lblState.Size = new Size(32, 13);
         _lblState.TabIndex = 5;
         _lblState.Text = "State";
         //
         // _lblIssued
         //
         _lblIssued.Anchor = AnchorStyles.Right;
         _lblIssued.AutoSize = true;
         _lblIssued.Location = new Point(308, 6);
         _lblIssued.Name = "_lblIssued";
         _lblIssued.Size = new Size(55, 13);
         _lblIssued.TabIndex = 6;
         _lblIssued.Text = "Issued On";
         //
         // _lblExpires
         //
         _lblExpires.Anchor = AnchorStyles.Right;
         _lblExpires.AutoSize = true;
         _lblExpires.Location = new Point(305, 33);
         _lblExpires.Name = "_lblExpires";
         _lblExpires.Size = new Size(58, 13);
         _lblExpires.TabIndex = 7;
         _lblExpires.Text = "Expires On";
         //
         // _dtpIssued
         //
         _dtpIssued.Anchor = AnchorStyles.Left | AnchorStyles.Right;
         _dtpIssued.Checked = false;
         _dtpIssued.Format = DateTimePickerFormat.Short;
         _dtpIssued.Location = new Point(369, 3);
         _dtpIssued.Name = "_dtpIssued";
         _dtpIssued.ShowCheckBox = true;
         _dtpIssued.Size = new Size(102, 20);
         _dtpIssued.TabIndex = 2;
         //
         // _dtpExpires
         //
         _dtpExpires.Anchor = AnchorStyles.Left | AnchorStyles.Right;
         _dtpExpires.Checked = false;
         _dtpExpires.Format = DateTimePickerFormat.Short;
         _dtpExpires.Location = new Point(369, 29);
         _dtpExpires.Name = "_dtpExpires";
         _dtpExpires.ShowCheckBox = true;
         _dtpExpires.Size = new Size(102, 20);
         _dtpExpires.TabIndex = 3;
         //
         // _txtNum
         //
         _txtNum.Anchor = AnchorStyles.Left | AnchorStyles.Right;
         _txtNum.Location = new Point(53, 3);
         _txtNum.MaxLength = 25;
         _txtNum.Name = "_txtNum";
         _txtNum.Size = new Size(246, 20);
         _txtNum.TabIndex = 0;
         //
         // _pnlState
         //
         _pnlState.AutoSize = true;
         _pnlState.AutoSizeMode = AutoSizeMode.GrowAndShrink;
         _pnlState.Controls.Add(_cboState);
         _pnlState.Dock = DockStyle.Fill;
         _pnlState.Location = new Point(53, 29);
         _pnlState.Name = "_pnlState";
         _pnlState.Size = new Size(246, 21);
         _pnlState.TabIndex = 1;
         //
         // _cboState
         //
         _cboState.Dock = DockStyle.Top;
         _cboState.DropDownStyle = ComboBoxStyle.DropDownList;
         _cboState.FormattingEnabled = true;
         _cboState.Location = new Point(0, 0);
         _cboState.Name = "_cboState";
         _cboState.Size = new Size(246, 21);
         _cboState.TabIndex = 1;
         //
         // DriversLicenseControl
         //
         AutoScaleMode = AutoScaleMode.None;
         AutoSize = true;
         AutoSizeMode = AutoSizeMode.GrowAndShrink;
         Controls.Add(_grpDL);
         Name = "DriversLicenseControl";
         Size = new Size(480, 72);
         _grpDL.ResumeLayout(false);
         _grpDL.PerformLayout();
         _tableContentLayout.ResumeLayout(false);
         _tableContentLayout.PerformLayout();
         _pnlState.ResumeLayout(false);
         ResumeLayout(false);
         PerformLayout();
      }
   }
}
