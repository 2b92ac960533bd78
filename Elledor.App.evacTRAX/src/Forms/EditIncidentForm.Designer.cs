namespace Elledor.App.evacTRAX.Forms {
    sealed partial class EditIncidentForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this._btnOk = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._lblNum = new System.Windows.Forms.Label();
            this._lblName = new System.Windows.Forms.Label();
            this._txtNum = new System.Windows.Forms.TextBox();
            this._txtName = new System.Windows.Forms.TextBox();
            this._grpInfo = new System.Windows.Forms.GroupBox();
            this._tableInfoLayout = new System.Windows.Forms.TableLayoutPanel();
            this._tableIncidentLayout = new System.Windows.Forms.TableLayoutPanel();
            this._grpExtIncident = new System.Windows.Forms.GroupBox();
            this._tableExtIncidentLayout = new System.Windows.Forms.TableLayoutPanel();
            this._cboAssignment = new System.Windows.Forms.ComboBox();
            this._lblIncident = new System.Windows.Forms.Label();
            this._lblAssignment = new System.Windows.Forms.Label();
            this._cboIncident = new System.Windows.Forms.ComboBox();
            this._tabs = new System.Windows.Forms.TabControl();
            this._tpgIncident = new System.Windows.Forms.TabPage();
            this._tpgDevice = new System.Windows.Forms.TabPage();
            this._tableDeviceLayout = new System.Windows.Forms.TableLayoutPanel();
            this._lblDeviceName = new System.Windows.Forms.Label();
            this._lblDeviceUid = new System.Windows.Forms.Label();
            this._txtDeviceName = new System.Windows.Forms.TextBox();
            this._txtDeviceUid = new System.Windows.Forms.TextBox();
            this._flowButtonLayout = new System.Windows.Forms.FlowLayoutPanel();
            this._pnlIncident = new System.Windows.Forms.Panel();
            this._pnlAssignment = new System.Windows.Forms.Panel();
            this._grpInfo.SuspendLayout();
            this._tableInfoLayout.SuspendLayout();
            this._tableIncidentLayout.SuspendLayout();
            this._grpExtIncident.SuspendLayout();
            this._tableExtIncidentLayout.SuspendLayout();
            this._tabs.SuspendLayout();
            this._tpgIncident.SuspendLayout();
            this._tpgDevice.SuspendLayout();
            this._tableDeviceLayout.SuspendLayout();
            this._flowButtonLayout.SuspendLayout();
            this._pnlIncident.SuspendLayout();
            this._pnlAssignment.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btnOk
            // 
            this._btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOk.Location = new System.Drawing.Point(265, 3);
            this._btnOk.Name = "_btnOk";
            this._btnOk.Size = global::Elledor.App.evacTRAX.Properties.Settings.Default.ButtonSize;
            this._btnOk.TabIndex = 1;
            this._btnOk.Text = "OK";
            this._btnOk.UseVisualStyleBackColor = true;
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(371, 3);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = global::Elledor.App.evacTRAX.Properties.Settings.Default.ButtonSize;
            this._btnCancel.TabIndex = 2;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _lblNum
            // 
            this._lblNum.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblNum.AutoSize = true;
            this._lblNum.Location = new System.Drawing.Point(3, 37);
            this._lblNum.Name = "_lblNum";
            this._lblNum.Size = new System.Drawing.Size(69, 22);
            this._lblNum.TabIndex = 2;
            this._lblNum.Text = "Number";
            // 
            // _lblName
            // 
            this._lblName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblName.AutoSize = true;
            this._lblName.Location = new System.Drawing.Point(3, 5);
            this._lblName.Name = "_lblName";
            this._lblName.Size = new System.Drawing.Size(53, 22);
            this._lblName.TabIndex = 0;
            this._lblName.Text = "Name";
            // 
            // _txtNum
            // 
            this._txtNum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtNum.Location = new System.Drawing.Point(78, 35);
            this._txtNum.MaxLength = 50;
            this._txtNum.Name = "_txtNum";
            this._txtNum.Size = new System.Drawing.Size(367, 26);
            this._txtNum.TabIndex = 3;
            // 
            // _txtName
            // 
            this._txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtName.Location = new System.Drawing.Point(78, 3);
            this._txtName.MaxLength = 50;
            this._txtName.Name = "_txtName";
            this._txtName.Size = new System.Drawing.Size(367, 26);
            this._txtName.TabIndex = 1;
            // 
            // _grpInfo
            // 
            this._grpInfo.AutoSize = true;
            this._grpInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._grpInfo.Controls.Add(this._tableInfoLayout);
            this._grpInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this._grpInfo.Location = new System.Drawing.Point(3, 3);
            this._grpInfo.Name = "_grpInfo";
            this._grpInfo.Size = new System.Drawing.Size(454, 89);
            this._grpInfo.TabIndex = 0;
            this._grpInfo.TabStop = false;
            this._grpInfo.Text = "Enter Incident Information";
            // 
            // _tableInfoLayout
            // 
            this._tableInfoLayout.AutoSize = true;
            this._tableInfoLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableInfoLayout.ColumnCount = 2;
            this._tableInfoLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableInfoLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableInfoLayout.Controls.Add(this._lblNum, 0, 1);
            this._tableInfoLayout.Controls.Add(this._txtName, 1, 0);
            this._tableInfoLayout.Controls.Add(this._txtNum, 1, 1);
            this._tableInfoLayout.Controls.Add(this._lblName, 0, 0);
            this._tableInfoLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableInfoLayout.Location = new System.Drawing.Point(3, 22);
            this._tableInfoLayout.Name = "_tableInfoLayout";
            this._tableInfoLayout.RowCount = 2;
            this._tableInfoLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableInfoLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableInfoLayout.Size = new System.Drawing.Size(448, 64);
            this._tableInfoLayout.TabIndex = 4;
            // 
            // _tableIncidentLayout
            // 
            this._tableIncidentLayout.AutoSize = true;
            this._tableIncidentLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableIncidentLayout.ColumnCount = 1;
            this._tableIncidentLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableIncidentLayout.Controls.Add(this._grpInfo, 0, 0);
            this._tableIncidentLayout.Controls.Add(this._grpExtIncident, 0, 1);
            this._tableIncidentLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableIncidentLayout.Location = new System.Drawing.Point(3, 3);
            this._tableIncidentLayout.Name = "_tableIncidentLayout";
            this._tableIncidentLayout.RowCount = 3;
            this._tableIncidentLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableIncidentLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableIncidentLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableIncidentLayout.Size = new System.Drawing.Size(460, 237);
            this._tableIncidentLayout.TabIndex = 3;
            // 
            // _grpExtIncident
            // 
            this._grpExtIncident.AutoSize = true;
            this._grpExtIncident.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._grpExtIncident.Controls.Add(this._tableExtIncidentLayout);
            this._grpExtIncident.Dock = System.Windows.Forms.DockStyle.Top;
            this._grpExtIncident.Location = new System.Drawing.Point(3, 98);
            this._grpExtIncident.Name = "_grpExtIncident";
            this._grpExtIncident.Size = new System.Drawing.Size(454, 97);
            this._grpExtIncident.TabIndex = 3;
            this._grpExtIncident.TabStop = false;
            this._grpExtIncident.Text = "External Incident";
            // 
            // _tableExtIncidentLayout
            // 
            this._tableExtIncidentLayout.AutoSize = true;
            this._tableExtIncidentLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableExtIncidentLayout.ColumnCount = 2;
            this._tableExtIncidentLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableExtIncidentLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableExtIncidentLayout.Controls.Add(this._pnlAssignment, 1, 1);
            this._tableExtIncidentLayout.Controls.Add(this._lblIncident, 0, 0);
            this._tableExtIncidentLayout.Controls.Add(this._lblAssignment, 0, 1);
            this._tableExtIncidentLayout.Controls.Add(this._pnlIncident, 1, 0);
            this._tableExtIncidentLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableExtIncidentLayout.Location = new System.Drawing.Point(3, 22);
            this._tableExtIncidentLayout.Name = "_tableExtIncidentLayout";
            this._tableExtIncidentLayout.RowCount = 2;
            this._tableExtIncidentLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableExtIncidentLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableExtIncidentLayout.Size = new System.Drawing.Size(448, 72);
            this._tableExtIncidentLayout.TabIndex = 4;
            // 
            // _cboAssignment
            // 
            this._cboAssignment.Dock = System.Windows.Forms.DockStyle.Top;
            this._cboAssignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboAssignment.Enabled = false;
            this._cboAssignment.FormattingEnabled = true;
            this._cboAssignment.Location = new System.Drawing.Point(0, 0);
            this._cboAssignment.Name = "_cboAssignment";
            this._cboAssignment.Size = new System.Drawing.Size(340, 30);
            this._cboAssignment.TabIndex = 1;
            // 
            // _lblIncident
            // 
            this._lblIncident.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblIncident.AutoSize = true;
            this._lblIncident.Location = new System.Drawing.Point(3, 7);
            this._lblIncident.Name = "_lblIncident";
            this._lblIncident.Size = new System.Drawing.Size(70, 22);
            this._lblIncident.TabIndex = 2;
            this._lblIncident.Text = "Incident";
            // 
            // _lblAssignment
            // 
            this._lblAssignment.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblAssignment.AutoSize = true;
            this._lblAssignment.Location = new System.Drawing.Point(3, 43);
            this._lblAssignment.Name = "_lblAssignment";
            this._lblAssignment.Size = new System.Drawing.Size(96, 22);
            this._lblAssignment.TabIndex = 3;
            this._lblAssignment.Text = "Assignment";
            // 
            // _cboIncident
            // 
            this._cboIncident.Dock = System.Windows.Forms.DockStyle.Top;
            this._cboIncident.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboIncident.Enabled = false;
            this._cboIncident.FormattingEnabled = true;
            this._cboIncident.Location = new System.Drawing.Point(0, 0);
            this._cboIncident.MinimumSize = new System.Drawing.Size(220, 0);
            this._cboIncident.Name = "_cboIncident";
            this._cboIncident.Size = new System.Drawing.Size(340, 30);
            this._cboIncident.TabIndex = 0;
            this._cboIncident.SelectedIndexChanged += new System.EventHandler(this._cboIncident_SelectedIndexChanged);
            // 
            // _tabs
            // 
            this._tabs.Controls.Add(this._tpgIncident);
            this._tabs.Controls.Add(this._tpgDevice);
            this._tabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabs.Location = new System.Drawing.Point(5, 5);
            this._tabs.Name = "_tabs";
            this._tabs.SelectedIndex = 0;
            this._tabs.Size = new System.Drawing.Size(474, 278);
            this._tabs.TabIndex = 4;
            // 
            // _tpgIncident
            // 
            this._tpgIncident.Controls.Add(this._tableIncidentLayout);
            this._tpgIncident.Location = new System.Drawing.Point(4, 31);
            this._tpgIncident.Name = "_tpgIncident";
            this._tpgIncident.Padding = new System.Windows.Forms.Padding(3);
            this._tpgIncident.Size = new System.Drawing.Size(466, 243);
            this._tpgIncident.TabIndex = 0;
            this._tpgIncident.Text = "Incident";
            this._tpgIncident.UseVisualStyleBackColor = true;
            // 
            // _tpgDevice
            // 
            this._tpgDevice.Controls.Add(this._tableDeviceLayout);
            this._tpgDevice.Location = new System.Drawing.Point(4, 31);
            this._tpgDevice.Name = "_tpgDevice";
            this._tpgDevice.Padding = new System.Windows.Forms.Padding(3);
            this._tpgDevice.Size = new System.Drawing.Size(466, 243);
            this._tpgDevice.TabIndex = 1;
            this._tpgDevice.Text = "Device";
            this._tpgDevice.UseVisualStyleBackColor = true;
            // 
            // _tableDeviceLayout
            // 
            this._tableDeviceLayout.AutoSize = true;
            this._tableDeviceLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableDeviceLayout.ColumnCount = 2;
            this._tableDeviceLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableDeviceLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableDeviceLayout.Controls.Add(this._lblDeviceName, 0, 0);
            this._tableDeviceLayout.Controls.Add(this._lblDeviceUid, 0, 1);
            this._tableDeviceLayout.Controls.Add(this._txtDeviceName, 1, 0);
            this._tableDeviceLayout.Controls.Add(this._txtDeviceUid, 1, 1);
            this._tableDeviceLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableDeviceLayout.Location = new System.Drawing.Point(3, 3);
            this._tableDeviceLayout.Name = "_tableDeviceLayout";
            this._tableDeviceLayout.RowCount = 3;
            this._tableDeviceLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableDeviceLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableDeviceLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableDeviceLayout.Size = new System.Drawing.Size(460, 237);
            this._tableDeviceLayout.TabIndex = 0;
            // 
            // _lblDeviceName
            // 
            this._lblDeviceName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblDeviceName.AutoSize = true;
            this._lblDeviceName.Location = new System.Drawing.Point(3, 5);
            this._lblDeviceName.Name = "_lblDeviceName";
            this._lblDeviceName.Size = new System.Drawing.Size(53, 22);
            this._lblDeviceName.TabIndex = 0;
            this._lblDeviceName.Text = "Name";
            // 
            // _lblDeviceUid
            // 
            this._lblDeviceUid.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblDeviceUid.AutoSize = true;
            this._lblDeviceUid.Location = new System.Drawing.Point(3, 37);
            this._lblDeviceUid.Name = "_lblDeviceUid";
            this._lblDeviceUid.Size = new System.Drawing.Size(81, 22);
            this._lblDeviceUid.TabIndex = 1;
            this._lblDeviceUid.Text = "Unique ID";
            // 
            // _txtDeviceName
            // 
            this._txtDeviceName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._txtDeviceName.Location = new System.Drawing.Point(90, 3);
            this._txtDeviceName.Name = "_txtDeviceName";
            this._txtDeviceName.ReadOnly = true;
            this._txtDeviceName.Size = new System.Drawing.Size(367, 26);
            this._txtDeviceName.TabIndex = 2;
            // 
            // _txtDeviceUid
            // 
            this._txtDeviceUid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._txtDeviceUid.Location = new System.Drawing.Point(90, 35);
            this._txtDeviceUid.Name = "_txtDeviceUid";
            this._txtDeviceUid.ReadOnly = true;
            this._txtDeviceUid.Size = new System.Drawing.Size(367, 26);
            this._txtDeviceUid.TabIndex = 3;
            // 
            // _flowButtonLayout
            // 
            this._flowButtonLayout.AutoSize = true;
            this._flowButtonLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._flowButtonLayout.Controls.Add(this._btnCancel);
            this._flowButtonLayout.Controls.Add(this._btnOk);
            this._flowButtonLayout.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._flowButtonLayout.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._flowButtonLayout.Location = new System.Drawing.Point(5, 283);
            this._flowButtonLayout.Name = "_flowButtonLayout";
            this._flowButtonLayout.Size = new System.Drawing.Size(474, 56);
            this._flowButtonLayout.TabIndex = 5;
            // 
            // _pnlIncident
            // 
            this._pnlIncident.AutoSize = true;
            this._pnlIncident.Controls.Add(this._cboIncident);
            this._pnlIncident.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pnlIncident.Location = new System.Drawing.Point(105, 3);
            this._pnlIncident.Name = "_pnlIncident";
            this._pnlIncident.Size = new System.Drawing.Size(340, 30);
            this._pnlIncident.TabIndex = 6;
            // 
            // _pnlAssignment
            // 
            this._pnlAssignment.AutoSize = true;
            this._pnlAssignment.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._pnlAssignment.Controls.Add(this._cboAssignment);
            this._pnlAssignment.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pnlAssignment.Location = new System.Drawing.Point(105, 39);
            this._pnlAssignment.Name = "_pnlAssignment";
            this._pnlAssignment.Size = new System.Drawing.Size(340, 30);
            this._pnlAssignment.TabIndex = 7;
            // 
            // EditIncidentForm
            // 
            this.AcceptButton = this._btnOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(484, 344);
            this.Controls.Add(this._tabs);
            this.Controls.Add(this._flowButtonLayout);
            this.Font = global::Elledor.App.evacTRAX.Properties.Settings.Default.ApplicationFont;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 380);
            this.Name = "EditIncidentForm";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Incident Information";
            this._grpInfo.ResumeLayout(false);
            this._grpInfo.PerformLayout();
            this._tableInfoLayout.ResumeLayout(false);
            this._tableInfoLayout.PerformLayout();
            this._tableIncidentLayout.ResumeLayout(false);
            this._tableIncidentLayout.PerformLayout();
            this._grpExtIncident.ResumeLayout(false);
            this._grpExtIncident.PerformLayout();
            this._tableExtIncidentLayout.ResumeLayout(false);
            this._tableExtIncidentLayout.PerformLayout();
            this._tabs.ResumeLayout(false);
            this._tpgIncident.ResumeLayout(false);
            this._tpgIncident.PerformLayout();
            this._tpgDevice.ResumeLayout(false);
            this._tpgDevice.PerformLayout();
            this._tableDeviceLayout.ResumeLayout(false);
            this._tableDeviceLayout.PerformLayout();
            this._flowButtonLayout.ResumeLayout(false);
            this._pnlIncident.ResumeLayout(false);
            this._pnlAssignment.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button _btnOk;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Label _lblNum;
        private System.Windows.Forms.Label _lblName;
        private System.Windows.Forms.TextBox _txtNum;
        private System.Windows.Forms.TextBox _txtName;
        private System.Windows.Forms.GroupBox _grpInfo;
        private System.Windows.Forms.TableLayoutPanel _tableIncidentLayout;
        private System.Windows.Forms.GroupBox _grpExtIncident;
        private System.Windows.Forms.ComboBox _cboAssignment;
        private System.Windows.Forms.ComboBox _cboIncident;
        private System.Windows.Forms.Label _lblAssignment;
        private System.Windows.Forms.Label _lblIncident;
        private System.Windows.Forms.TabControl _tabs;
        private System.Windows.Forms.TabPage _tpgIncident;
        private System.Windows.Forms.TabPage _tpgDevice;
        private System.Windows.Forms.FlowLayoutPanel _flowButtonLayout;
        private System.Windows.Forms.TableLayoutPanel _tableDeviceLayout;
        private System.Windows.Forms.Label _lblDeviceName;
        private System.Windows.Forms.Label _lblDeviceUid;
        private System.Windows.Forms.TextBox _txtDeviceName;
        private System.Windows.Forms.TextBox _txtDeviceUid;
        private System.Windows.Forms.TableLayoutPanel _tableInfoLayout;
        private System.Windows.Forms.TableLayoutPanel _tableExtIncidentLayout;
        private System.Windows.Forms.Panel _pnlIncident;
        private System.Windows.Forms.Panel _pnlAssignment;
    }
}
