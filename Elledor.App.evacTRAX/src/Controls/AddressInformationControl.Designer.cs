using System.Text.RegularExpressions;
using System.Windows.Forms;
namespace Elledor.App.evacTRAX.Controls {
    partial class AddressInformationControl {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private GroupBox _grpAddress;
        private TableLayoutPanel _tableContentLayout;
        private Label _lblLine1;
        private Label _lblLine2;
        private Label _lblCity;
        private Label _lblCountry;
        private Label _lblZip;
        private Label _lblState;
        private TextBox _txtCity;
        private TextBox _txtZip;
        private TextBox _txtLine1;
        private TextBox _txtLine2;
        private Panel _pnlCountry;
        private ComboBox _cboCountry;
        private Panel _pnlState;
        private ComboBox _cboState;
        private static readonly Regex _zipValidator = new Regex(//
            "[a-z0-9\\-]", //
            RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex _textValidator = new Regex(//
            "[a-z0-9,.'/\\\\\\- ]", //
            RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            _grpAddress = new GroupBox();
            _tableContentLayout = new TableLayoutPanel();
            _lblLine1 = new Label();
            _lblLine2 = new Label();
            _lblCity = new Label();
            _lblCountry = new Label();
            _lblState = new Label();
            _lblZip = new Label();
            _txtCity = new TextBox();
            _pnlState = new Panel();
            _cboState = new ComboBox();
            _txtLine1 = new TextBox();
            _txtLine2 = new TextBox();
            _pnlCountry = new Panel();
            _cboCountry = new ComboBox();
            _txtZip = new TextBox();
            _grpAddress.SuspendLayout();
            _tableContentLayout.SuspendLayout();
            _pnlState.SuspendLayout();
            _pnlCountry.SuspendLayout();
            this.SuspendLayout();
            // 
            // _grpAddress
            // 
            _grpAddress.AutoSize = true;
            _grpAddress.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _grpAddress.Controls.Add(_tableContentLayout);
            _grpAddress.Dock = DockStyle.Fill;
            _grpAddress.Location = new System.Drawing.Point(0, 0);
            _grpAddress.Name = "_grpAddress";
            _grpAddress.Size = new System.Drawing.Size(358, 125);
            _grpAddress.TabIndex = 0;
            _grpAddress.TabStop = false;
            _grpAddress.Text = "Address";
            // 
            // _tableContentLayout
            // 
            _tableContentLayout.AutoSize = true;
            _tableContentLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _tableContentLayout.ColumnCount = 4;
            _tableContentLayout.ColumnStyles.Add(new ColumnStyle());
            _tableContentLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent,
                                                                 50F));
            _tableContentLayout.ColumnStyles.Add(new ColumnStyle());
            _tableContentLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent,
                                                                 50F));
            _tableContentLayout.Controls.Add(_lblLine1, 0, 0);
            _tableContentLayout.Controls.Add(_lblLine2, 0, 1);
            _tableContentLayout.Controls.Add(_lblCity, 0, 2);
            _tableContentLayout.Controls.Add(_lblCountry, 2, 2);
            _tableContentLayout.Controls.Add(_lblState, 0, 3);
            _tableContentLayout.Controls.Add(_lblZip, 2, 3);
            _tableContentLayout.Controls.Add(_txtCity, 1, 2);
            _tableContentLayout.Controls.Add(_pnlState, 1, 3);
            _tableContentLayout.Controls.Add(_txtLine1, 1, 0);
            _tableContentLayout.Controls.Add(_txtLine2, 1, 1);
            _tableContentLayout.Controls.Add(_pnlCountry, 3, 2);
            _tableContentLayout.Controls.Add(_txtZip, 3, 3);
            _tableContentLayout.Dock = DockStyle.Top;
            _tableContentLayout.Location = new System.Drawing.Point(3, 16);
            _tableContentLayout.Name = "_tableContentLayout";
            _tableContentLayout.RowCount = 4;
            _tableContentLayout.RowStyles.Add(new RowStyle());
            _tableContentLayout.RowStyles.Add(new RowStyle());
            _tableContentLayout.RowStyles.Add(new RowStyle());
            _tableContentLayout.RowStyles.Add(new RowStyle());
            _tableContentLayout.Size = new System.Drawing.Size(352, 106);
            _tableContentLayout.TabIndex = 0;
            // 
            // _lblLine1
            // 
            _lblLine1.Anchor = AnchorStyles.Right;
            _lblLine1.AutoSize = true;
            _lblLine1.Location = new System.Drawing.Point(3, 6);
            _lblLine1.Name = "_lblLine1";
            _lblLine1.Size = new System.Drawing.Size(36, 13);
            _lblLine1.TabIndex = 0;
            _lblLine1.Text = "Line 1";
            // 
            // _lblLine2
            // 
            _lblLine2.Anchor = AnchorStyles.Right;
            _lblLine2.AutoSize = true;
            _lblLine2.Location = new System.Drawing.Point(3, 32);
            _lblLine2.Name = "_lblLine2";
            _lblLine2.Size = new System.Drawing.Size(36, 13);
            _lblLine2.TabIndex = 0;
            _lblLine2.Text = "Line 2";
            // 
            // _lblCity
            // 
            _lblCity.Anchor = AnchorStyles.Right;
            _lblCity.AutoSize = true;
            _lblCity.Location = new System.Drawing.Point(15, 59);
            _lblCity.Name = "_lblCity";
            _lblCity.Size = new System.Drawing.Size(24, 13);
            _lblCity.TabIndex = 0;
            _lblCity.Text = "City";
            // 
            // _lblCountry
            // 
            _lblCountry.Anchor = AnchorStyles.Right;
            _lblCountry.AutoSize = true;
            _lblCountry.Location = new System.Drawing.Point(179, 59);
            _lblCountry.Name = "_lblCountry";
            _lblCountry.Size = new System.Drawing.Size(43, 13);
            _lblCountry.TabIndex = 0;
            _lblCountry.Text = "Country";
            // 
            // _lblState
            // 
            _lblState.Anchor = AnchorStyles.Right;
            _lblState.AutoSize = true;
            _lblState.Location = new System.Drawing.Point(7, 86);
            _lblState.Name = "_lblState";
            _lblState.Size = new System.Drawing.Size(32, 13);
            _lblState.TabIndex = 0;
            _lblState.Text = "State";
            // 
            // _lblZip
            // 
            _lblZip.Anchor = AnchorStyles.Right;
            _lblZip.AutoSize = true;
            _lblZip.Location = new System.Drawing.Point(172, 86);
            _lblZip.Name = "_lblZip";
            _lblZip.Size = new System.Drawing.Size(50, 13);
            _lblZip.TabIndex = 0;
            _lblZip.Text = "Zip Code";
            // 
            // _txtCity
            // 
            _txtCity.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            _txtCity.Location = new System.Drawing.Point(45, 55);
            _txtCity.Name = "_txtCity";
            _txtCity.Size = new System.Drawing.Size(121, 20);
            _txtCity.TabIndex = 3;
            // 
            // _pnlState
            // 
            _pnlState.AutoSize = true;
            _pnlState.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _pnlState.Controls.Add(_cboState);
            _pnlState.Dock = DockStyle.Fill;
            _pnlState.Location = new System.Drawing.Point(45, 82);
            _pnlState.Name = "_pnlState";
            _pnlState.Size = new System.Drawing.Size(121, 21);
            _pnlState.TabIndex = 4;
            // 
            // _cboState
            // 
            _cboState.Dock = DockStyle.Top;
            _cboState.DropDownStyle = ComboBoxStyle.DropDownList;
            _cboState.FormattingEnabled = true;
            _cboState.Location = new System.Drawing.Point(0, 0);
            _cboState.Name = "_cboState";
            _cboState.Size = new System.Drawing.Size(121, 21);
            _cboState.TabIndex = 0;
            // 
            // _txtLine1
            // 
            _txtLine1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            _tableContentLayout.SetColumnSpan(_txtLine1, 3);
            _txtLine1.Location = new System.Drawing.Point(45, 3);
            _txtLine1.Name = "_txtLine1";
            _txtLine1.Size = new System.Drawing.Size(304, 20);
            _txtLine1.TabIndex = 1;
            // 
            // _txtLine2
            // 
            _txtLine2.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            _tableContentLayout.SetColumnSpan(_txtLine2, 3);
            _txtLine2.Location = new System.Drawing.Point(45, 29);
            _txtLine2.Name = "_txtLine2";
            _txtLine2.Size = new System.Drawing.Size(304, 20);
            _txtLine2.TabIndex = 2;
            // 
            // _pnlCountry
            // 
            _pnlCountry.AutoSize = true;
            _pnlCountry.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _pnlCountry.Controls.Add(_cboCountry);
            _pnlCountry.Dock = DockStyle.Fill;
            _pnlCountry.Location = new System.Drawing.Point(228, 55);
            _pnlCountry.Name = "_pnlCountry";
            _pnlCountry.Size = new System.Drawing.Size(121, 21);
            _pnlCountry.TabIndex = 6;
            // 
            // _cboCountry
            // 
            _cboCountry.Dock = DockStyle.Top;
            _cboCountry.DropDownStyle = ComboBoxStyle.DropDownList;
            _cboCountry.FormattingEnabled = true;
            _cboCountry.Location = new System.Drawing.Point(0, 0);
            _cboCountry.Name = "_cboCountry";
            _cboCountry.Size = new System.Drawing.Size(121, 21);
            _cboCountry.TabIndex = 0;
            // 
            // _txtZip
            // 
            _txtZip.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            _txtZip.CharacterCasing = CharacterCasing.Upper;
            _txtZip.Location = new System.Drawing.Point(228, 82);
            _txtZip.MaxLength = 10;
            _txtZip.Name = "_txtZip";
            _txtZip.Size = new System.Drawing.Size(121, 20);
            _txtZip.TabIndex = 5;
            // 
            // AddressInformationControl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(_grpAddress);
            this.Name = "AddressInformationControl";
            this.Size = new System.Drawing.Size(358, 125);
            _grpAddress.ResumeLayout(false);
            _grpAddress.PerformLayout();
            _tableContentLayout.ResumeLayout(false);
            _tableContentLayout.PerformLayout();
            _pnlState.ResumeLayout(false);
            _pnlCountry.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
