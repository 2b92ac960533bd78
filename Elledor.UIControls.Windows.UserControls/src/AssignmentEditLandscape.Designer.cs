namespace Elledor.UIControls.Windows.UserControls.Incident
{
    partial class AssignmentEditLandscape
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssignmentEditLandscape));
            this.lblIdentityCode = new System.Windows.Forms.Label();
            this.lblLevel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.cboLevel = new Elledor.UIControls.Windows.Controls.ElledorComboBox();
            this.txtIdentityCode = new Elledor.UIControls.Windows.Controls.ElledorTextBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblIdentityCode
            // 
            this.lblIdentityCode.AutoSize = true;
            this.lblIdentityCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblIdentityCode.ForeColor = System.Drawing.Color.Red;
            this.lblIdentityCode.Location = new System.Drawing.Point(20, 0);
            this.lblIdentityCode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblIdentityCode.Name = "lblIdentityCode";
            this.lblIdentityCode.Size = new System.Drawing.Size(60, 36);
            this.lblIdentityCode.TabIndex = 0;
            this.lblIdentityCode.Text = "*Name";
            this.lblIdentityCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblLevel
            // 
            this.lblLevel.AutoSize = true;
            this.lblLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLevel.ForeColor = System.Drawing.Color.Red;
            this.lblLevel.Location = new System.Drawing.Point(20, 36);
            this.lblLevel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLevel.Name = "lblLevel";
            this.lblLevel.Size = new System.Drawing.Size(60, 40);
            this.lblLevel.TabIndex = 0;
            this.lblLevel.Text = "*Level";
            this.lblLevel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblIdentityCode, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.cboLevel, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblLevel, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtIdentityCode, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(404, 116);
            this.tableLayoutPanel1.TabIndex = 6;
            // 
            // cboLevel
            // 
            this.cboLevel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboLevel.DataSource = null;
            this.cboLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLevel.FormattingEnabled = true;
            this.cboLevel.Location = new System.Drawing.Point(88, 41);
            this.cboLevel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cboLevel.Name = "cboLevel";
            this.cboLevel.Size = new System.Drawing.Size(312, 30);
            this.cboLevel.elledorAutoCleanDirty = false;
            this.cboLevel.elledorColorBackgroundMember = "";
            this.cboLevel.elledorColorForgroundMember = "";
            this.cboLevel.elledorErrorMaxSelected = "";
            this.cboLevel.elledorErrorMinSelected = "";
            this.cboLevel.elledorErrorTextValidationMsg = "";
            this.cboLevel.elledorErrPrvdrBlinkRate = 250;
            this.cboLevel.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.cboLevel.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("cboLevel.elledorErrPrvdrIcon")));
            this.cboLevel.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleLeft;
            this.cboLevel.elledorErrPrvdrIconAlignmentControl = this.cboLevel;
            this.cboLevel.elledorErrPrvdrIconPadding = 2;
            this.cboLevel.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.cboLevel.elledorInValidValues = new string[0];
            this.cboLevel.elledorIsDirty = false;
            this.cboLevel.elledorIsNullable = true;
            this.cboLevel.elledorModel = "";
            this.cboLevel.elledorReadOnly = false;
            this.cboLevel.elledorSelectedMax = -1;
            this.cboLevel.elledorSelectedMin = 0;
            this.cboLevel.elledorSelectedValues = new string[0];
            this.cboLevel.elledorTableFieldName = "";
            this.cboLevel.elledorTableName = "";
            this.cboLevel.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.None;
            this.cboLevel.elledorTextMaximum = "";
            this.cboLevel.elledorTextMinimum = "";
            this.cboLevel.elledorTextRegularExpression = "";
            this.cboLevel.elledorTitle = "";
            this.cboLevel.elledorValidateActive = true;
            this.cboLevel.elledorValidateErrorMsg = "";
            this.cboLevel.TabIndex = 2;
            // 
            // txtIdentityCode
            // 
            this.txtIdentityCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtIdentityCode.Location = new System.Drawing.Point(88, 5);
            this.txtIdentityCode.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtIdentityCode.Name = "txtIdentityCode";
            this.txtIdentityCode.Size = new System.Drawing.Size(312, 26);
            this.txtIdentityCode.elledorAutoCleanDirty = false;
            this.txtIdentityCode.elledorErrorTextValidationMsg = "";
            this.txtIdentityCode.elledorErrPrvdrBlinkRate = 250;
            this.txtIdentityCode.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.txtIdentityCode.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("txtIdentityCode.elledorErrPrvdrIcon")));
            this.txtIdentityCode.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleLeft;
            this.txtIdentityCode.elledorErrPrvdrIconAlignmentControl = this.txtIdentityCode;
            this.txtIdentityCode.elledorErrPrvdrIconPadding = 2;
            this.txtIdentityCode.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.txtIdentityCode.elledorIsDirty = false;
            this.txtIdentityCode.elledorIsNullable = true;
            this.txtIdentityCode.elledorModel = "";
            this.txtIdentityCode.elledorReadOnly = false;
            this.txtIdentityCode.elledorTableFieldName = "";
            this.txtIdentityCode.elledorTableName = "";
            this.txtIdentityCode.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.None;
            this.txtIdentityCode.elledorTextMaximum = "";
            this.txtIdentityCode.elledorTextMinimum = "";
            this.txtIdentityCode.elledorTextRegularExpression = "";
            this.txtIdentityCode.elledorTitle = "";
            this.txtIdentityCode.elledorValidateActive = true;
            this.txtIdentityCode.elledorValidateErrorMsg = "";
            this.txtIdentityCode.TabIndex = 1;
            // 
            // AssignmentEditLandscape
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 22F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Location = new System.Drawing.Point(288, 0);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "AssignmentEditLandscape";
            this.Size = new System.Drawing.Size(404, 116);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Elledor.UIControls.Windows.Controls.ElledorTextBox txtIdentityCode;
        private System.Windows.Forms.Label lblIdentityCode;
        private Elledor.UIControls.Windows.Controls.ElledorComboBox cboLevel;
        private System.Windows.Forms.Label lblLevel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
