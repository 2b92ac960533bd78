namespace Elledor.UIControls.Windows.Forms {
    partial class ServerDetailControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerDetailControl));
            this._tableMainLayout = new System.Windows.Forms.TableLayoutPanel();
            this._lblName = new System.Windows.Forms.Label();
            this._lblServer = new System.Windows.Forms.Label();
            this._lblPath = new System.Windows.Forms.Label();
            this._txtName = new Elledor.UIControls.Windows.Controls.ElledorTextBox();
            this._txtServer = new Elledor.UIControls.Windows.Controls.ElledorTextBox();
            this._txtPath = new Elledor.UIControls.Windows.Controls.ElledorTextBox();
            this._chkPort = new System.Windows.Forms.CheckBox();
            this._chkHttps = new System.Windows.Forms.CheckBox();
            this._nudPort = new System.Windows.Forms.NumericUpDown();
            this._tableMainLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudPort)).BeginInit();
            this.SuspendLayout();
            // 
            // _tableMainLayout
            // 
            this._tableMainLayout.AutoSize = true;
            this._tableMainLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableMainLayout.ColumnCount = 5;
            this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableMainLayout.Controls.Add(this._lblName, 1, 0);
            this._tableMainLayout.Controls.Add(this._lblServer, 1, 1);
            this._tableMainLayout.Controls.Add(this._lblPath, 1, 2);
            this._tableMainLayout.Controls.Add(this._txtName, 2, 0);
            this._tableMainLayout.Controls.Add(this._txtServer, 2, 1);
            this._tableMainLayout.Controls.Add(this._txtPath, 2, 2);
            this._tableMainLayout.Controls.Add(this._chkPort, 2, 3);
            this._tableMainLayout.Controls.Add(this._chkHttps, 2, 4);
            this._tableMainLayout.Controls.Add(this._nudPort, 3, 3);
            this._tableMainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableMainLayout.Location = new System.Drawing.Point(0, 0);
            this._tableMainLayout.Name = "_tableMainLayout";
            this._tableMainLayout.RowCount = 6;
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableMainLayout.Size = new System.Drawing.Size(266, 127);
            this._tableMainLayout.TabIndex = 0;
            // 
            // _lblName
            // 
            this._lblName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblName.AutoSize = true;
            this._lblName.Location = new System.Drawing.Point(19, 6);
            this._lblName.Name = "_lblName";
            this._lblName.Size = new System.Drawing.Size(35, 13);
            this._lblName.TabIndex = 0;
            this._lblName.Text = "Name";
            // 
            // _lblServer
            // 
            this._lblServer.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblServer.AutoSize = true;
            this._lblServer.Location = new System.Drawing.Point(19, 32);
            this._lblServer.Name = "_lblServer";
            this._lblServer.Size = new System.Drawing.Size(38, 13);
            this._lblServer.TabIndex = 0;
            this._lblServer.Text = "Server";
            // 
            // _lblPath
            // 
            this._lblPath.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblPath.AutoSize = true;
            this._lblPath.Location = new System.Drawing.Point(19, 58);
            this._lblPath.Name = "_lblPath";
            this._lblPath.Size = new System.Drawing.Size(29, 13);
            this._lblPath.TabIndex = 0;
            this._lblPath.Text = "Path";
            // 
            // _txtName
            // 
            this._tableMainLayout.SetColumnSpan(this._txtName, 3);
            this._txtName.Dock = System.Windows.Forms.DockStyle.Fill;
            this._txtName.Location = new System.Drawing.Point(63, 3);
            this._txtName.MaxLength = 50;
            this._txtName.Name = "_txtName";
            this._txtName.Size = new System.Drawing.Size(200, 20);
            this._txtName.elledorAutoCleanDirty = false;
            this._txtName.elledorErrorTextValidationMsg = "";
            this._txtName.elledorErrPrvdrBlinkRate = 250;
            this._txtName.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this._txtName.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("_txtName.elledorErrPrvdrIcon")));
            this._txtName.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleLeft;
            this._txtName.elledorErrPrvdrIconAlignmentControl = this._lblName;
            this._txtName.elledorErrPrvdrIconPadding = 2;
            this._txtName.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this._txtName.elledorIsDirty = true;
            this._txtName.elledorIsNullable = true;
            this._txtName.elledorModel = "";
            this._txtName.elledorReadOnly = false;
            this._txtName.elledorTableFieldName = "";
            this._txtName.elledorTableName = "";
            this._txtName.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.Text;
            this._txtName.elledorTextMaximum = "";
            this._txtName.elledorTextMinimum = "";
            this._txtName.elledorTextRegularExpression = "";
            this._txtName.elledorTitle = "";
            this._txtName.elledorValidateActive = true;
            this._txtName.elledorValidateErrorMsg = "";
            this._txtName.TabIndex = 1;
            // 
            // _txtServer
            // 
            this._tableMainLayout.SetColumnSpan(this._txtServer, 3);
            this._txtServer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._txtServer.Location = new System.Drawing.Point(63, 29);
            this._txtServer.MaxLength = 50;
            this._txtServer.Name = "_txtServer";
            this._txtServer.Size = new System.Drawing.Size(200, 20);
            this._txtServer.elledorAutoCleanDirty = false;
            this._txtServer.elledorErrorTextValidationMsg = "";
            this._txtServer.elledorErrPrvdrBlinkRate = 250;
            this._txtServer.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this._txtServer.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("_txtServer.elledorErrPrvdrIcon")));
            this._txtServer.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleLeft;
            this._txtServer.elledorErrPrvdrIconAlignmentControl = this._lblServer;
            this._txtServer.elledorErrPrvdrIconPadding = 2;
            this._txtServer.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this._txtServer.elledorIsDirty = true;
            this._txtServer.elledorIsNullable = true;
            this._txtServer.elledorModel = "";
            this._txtServer.elledorReadOnly = false;
            this._txtServer.elledorTableFieldName = "";
            this._txtServer.elledorTableName = "";
            this._txtServer.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.Text;
            this._txtServer.elledorTextMaximum = "";
            this._txtServer.elledorTextMinimum = "";
            this._txtServer.elledorTextRegularExpression = "";
            this._txtServer.elledorTitle = "";
            this._txtServer.elledorValidateActive = true;
            this._txtServer.elledorValidateErrorMsg = "";
            this._txtServer.TabIndex = 2;
            // 
            // _txtPath
            // 
            this._tableMainLayout.SetColumnSpan(this._txtPath, 3);
            this._txtPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this._txtPath.Location = new System.Drawing.Point(63, 55);
            this._txtPath.MaxLength = 50;
            this._txtPath.Name = "_txtPath";
            this._txtPath.Size = new System.Drawing.Size(200, 20);
            this._txtPath.elledorAutoCleanDirty = false;
            this._txtPath.elledorErrorTextValidationMsg = "";
            this._txtPath.elledorErrPrvdrBlinkRate = 250;
            this._txtPath.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this._txtPath.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("_txtPath.elledorErrPrvdrIcon")));
            this._txtPath.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleLeft;
            this._txtPath.elledorErrPrvdrIconAlignmentControl = this._lblPath;
            this._txtPath.elledorErrPrvdrIconPadding = 2;
            this._txtPath.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this._txtPath.elledorIsDirty = true;
            this._txtPath.elledorIsNullable = true;
            this._txtPath.elledorModel = "";
            this._txtPath.elledorReadOnly = false;
            this._txtPath.elledorTableFieldName = "";
            this._txtPath.elledorTableName = "";
            this._txtPath.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.Text;
            this._txtPath.elledorTextMaximum = "";
            this._txtPath.elledorTextMinimum = "";
            this._txtPath.elledorTextRegularExpression = "";
            this._txtPath.elledorTitle = "";
            this._txtPath.elledorValidateActive = true;
            this._txtPath.elledorValidateErrorMsg = "";
            this._txtPath.TabIndex = 3;
            // 
            // _chkPort
            // 
            this._chkPort.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._chkPort.AutoSize = true;
            this._chkPort.Location = new System.Drawing.Point(63, 82);
            this._chkPort.Name = "_chkPort";
            this._chkPort.Size = new System.Drawing.Size(83, 17);
            this._chkPort.TabIndex = 4;
            this._chkPort.Text = "Specify Port";
            this._chkPort.UseVisualStyleBackColor = true;
            // 
            // _chkHttps
            // 
            this._chkHttps.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._chkHttps.AutoSize = true;
            this._chkHttps.Location = new System.Drawing.Point(63, 107);
            this._chkHttps.Name = "_chkHttps";
            this._chkHttps.Size = new System.Drawing.Size(84, 17);
            this._chkHttps.TabIndex = 6;
            this._chkHttps.Text = "Use HTTPS";
            this._chkHttps.UseVisualStyleBackColor = true;
            // 
            // _nudPort
            // 
            this._nudPort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._nudPort.Enabled = false;
            this._nudPort.Location = new System.Drawing.Point(153, 81);
            this._nudPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this._nudPort.Name = "_nudPort";
            this._nudPort.Size = new System.Drawing.Size(75, 20);
            this._nudPort.TabIndex = 5;
            this._nudPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ServerDetailControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._tableMainLayout);
            this.Name = "ServerDetailControl";
            this.Size = new System.Drawing.Size(266, 127);
            this._tableMainLayout.ResumeLayout(false);
            this._tableMainLayout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudPort)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Component Designer generated code

        private System.Windows.Forms.TableLayoutPanel _tableMainLayout;
        private System.Windows.Forms.Label _lblName;
        private System.Windows.Forms.Label _lblServer;
        private System.Windows.Forms.Label _lblPath;
        private Controls.ElledorTextBox _txtName;
        private Controls.ElledorTextBox _txtServer;
        private Controls.ElledorTextBox _txtPath;
        private System.Windows.Forms.CheckBox _chkPort;
        private System.Windows.Forms.CheckBox _chkHttps;
        private System.Windows.Forms.NumericUpDown _nudPort;
    }
}
