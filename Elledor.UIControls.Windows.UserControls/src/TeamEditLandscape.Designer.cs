namespace Elledor.UIControls.Windows.UserControls.Incident
{
    partial class TeamEditLandscape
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TeamEditLandscape));
            this.cboOrganization = new Elledor.UIControls.Windows.Controls.ElledorComboBox();
            this.lblOrganization = new System.Windows.Forms.Label();
            this.txtIdentityCode = new Elledor.UIControls.Windows.Controls.ElledorTextBox();
            this.lblIdentityCode = new System.Windows.Forms.Label();
            this.cboNIMSType = new Elledor.UIControls.Windows.Controls.ElledorComboBox();
            this.lblNIMSType = new System.Windows.Forms.Label();
            this._tableMainLayout = new System.Windows.Forms.TableLayoutPanel();
            this.cboSubKind = new Elledor.UIControls.Windows.Controls.ElledorComboBox();
            this.lblSubKind = new System.Windows.Forms.Label();
            this.cboDesignation = new Elledor.UIControls.Windows.Controls.ElledorComboBox();
            this.lblDesignation = new System.Windows.Forms.Label();
            this.txtName = new Elledor.UIControls.Windows.Controls.ElledorTextBox();
            this.lblName = new System.Windows.Forms.Label();
            this._tableMainLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // cboOrganization
            // 
            this.cboOrganization.DataSource = null;
            this.cboOrganization.Dock = System.Windows.Forms.DockStyle.Top;
            this.cboOrganization.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOrganization.FormattingEnabled = true;
            this.cboOrganization.Location = new System.Drawing.Point(143, 84);
            this.cboOrganization.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cboOrganization.Name = "cboOrganization";
            this.cboOrganization.Size = new System.Drawing.Size(194, 30);
            this.cboOrganization.elledorAutoCleanDirty = false;
            this.cboOrganization.elledorColorBackgroundMember = "";
            this.cboOrganization.elledorColorForgroundMember = "";
            this.cboOrganization.elledorErrorMaxSelected = "";
            this.cboOrganization.elledorErrorMinSelected = "";
            this.cboOrganization.elledorErrorTextValidationMsg = "";
            this.cboOrganization.elledorErrPrvdrBlinkRate = 250;
            this.cboOrganization.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.cboOrganization.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("cboOrganization.elledorErrPrvdrIcon")));
            this.cboOrganization.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleLeft;
            this.cboOrganization.elledorErrPrvdrIconAlignmentControl = this.lblOrganization;
            this.cboOrganization.elledorErrPrvdrIconPadding = 2;
            this.cboOrganization.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.cboOrganization.elledorInValidValues = new string[0];
            this.cboOrganization.elledorIsDirty = false;
            this.cboOrganization.elledorIsNullable = true;
            this.cboOrganization.elledorModel = "";
            this.cboOrganization.elledorReadOnly = false;
            this.cboOrganization.elledorSelectedMax = -1;
            this.cboOrganization.elledorSelectedMin = 0;
            this.cboOrganization.elledorSelectedValues = new string[0];
            this.cboOrganization.elledorTableFieldName = "";
            this.cboOrganization.elledorTableName = "";
            this.cboOrganization.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.None;
            this.cboOrganization.elledorTextMaximum = "";
            this.cboOrganization.elledorTextMinimum = "";
            this.cboOrganization.elledorTextRegularExpression = "";
            this.cboOrganization.elledorTitle = "";
            this.cboOrganization.elledorValidateActive = true;
            this.cboOrganization.elledorValidateErrorMsg = "";
            this.cboOrganization.TabIndex = 0;
            // 
            // lblOrganization
            // 
            this.lblOrganization.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblOrganization.AutoSize = true;
            this.lblOrganization.ForeColor = System.Drawing.Color.Red;
            this.lblOrganization.Location = new System.Drawing.Point(20, 88);
            this.lblOrganization.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblOrganization.Name = "lblOrganization";
            this.lblOrganization.Size = new System.Drawing.Size(115, 22);
            this.lblOrganization.TabIndex = 0;
            this.lblOrganization.Text = "*Organization";
            this.lblOrganization.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtIdentityCode
            // 
            this.txtIdentityCode.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtIdentityCode.Location = new System.Drawing.Point(143, 124);
            this.txtIdentityCode.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtIdentityCode.Name = "txtIdentityCode";
            this.txtIdentityCode.Size = new System.Drawing.Size(194, 26);
            this.txtIdentityCode.elledorAutoCleanDirty = false;
            this.txtIdentityCode.elledorErrorTextValidationMsg = "";
            this.txtIdentityCode.elledorErrPrvdrBlinkRate = 250;
            this.txtIdentityCode.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.txtIdentityCode.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("txtIdentityCode.elledorErrPrvdrIcon")));
            this.txtIdentityCode.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleLeft;
            this.txtIdentityCode.elledorErrPrvdrIconAlignmentControl = this.lblIdentityCode;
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
            this.txtIdentityCode.TextChanged += new System.EventHandler(this.txtIdentityCode_TextChanged);
            // 
            // lblIdentityCode
            // 
            this.lblIdentityCode.AutoSize = true;
            this.lblIdentityCode.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblIdentityCode.ForeColor = System.Drawing.Color.Red;
            this.lblIdentityCode.Location = new System.Drawing.Point(104, 119);
            this.lblIdentityCode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblIdentityCode.Name = "lblIdentityCode";
            this.lblIdentityCode.Size = new System.Drawing.Size(31, 36);
            this.lblIdentityCode.TabIndex = 0;
            this.lblIdentityCode.Text = "*ID";
            this.lblIdentityCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cboNIMSType
            // 
            this.cboNIMSType.DataSource = null;
            this.cboNIMSType.Dock = System.Windows.Forms.DockStyle.Top;
            this.cboNIMSType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNIMSType.FormattingEnabled = true;
            this.cboNIMSType.Location = new System.Drawing.Point(143, 196);
            this.cboNIMSType.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cboNIMSType.Name = "cboNIMSType";
            this.cboNIMSType.Size = new System.Drawing.Size(194, 30);
            this.cboNIMSType.elledorAutoCleanDirty = false;
            this.cboNIMSType.elledorColorBackgroundMember = "";
            this.cboNIMSType.elledorColorForgroundMember = "";
            this.cboNIMSType.elledorErrorMaxSelected = "";
            this.cboNIMSType.elledorErrorMinSelected = "";
            this.cboNIMSType.elledorErrorTextValidationMsg = "";
            this.cboNIMSType.elledorErrPrvdrBlinkRate = 250;
            this.cboNIMSType.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.cboNIMSType.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("cboNIMSType.elledorErrPrvdrIcon")));
            this.cboNIMSType.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleLeft;
            this.cboNIMSType.elledorErrPrvdrIconAlignmentControl = this.lblNIMSType;
            this.cboNIMSType.elledorErrPrvdrIconPadding = 2;
            this.cboNIMSType.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.cboNIMSType.elledorInValidValues = new string[0];
            this.cboNIMSType.elledorIsDirty = false;
            this.cboNIMSType.elledorIsNullable = true;
            this.cboNIMSType.elledorModel = "";
            this.cboNIMSType.elledorReadOnly = false;
            this.cboNIMSType.elledorSelectedMax = -1;
            this.cboNIMSType.elledorSelectedMin = 0;
            this.cboNIMSType.elledorSelectedValues = new string[0];
            this.cboNIMSType.elledorTableFieldName = "";
            this.cboNIMSType.elledorTableName = "";
            this.cboNIMSType.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.None;
            this.cboNIMSType.elledorTextMaximum = "";
            this.cboNIMSType.elledorTextMinimum = "";
            this.cboNIMSType.elledorTextRegularExpression = "";
            this.cboNIMSType.elledorTitle = "";
            this.cboNIMSType.elledorValidateActive = true;
            this.cboNIMSType.elledorValidateErrorMsg = "";
            this.cboNIMSType.TabIndex = 3;
            // 
            // lblNIMSType
            // 
            this.lblNIMSType.AutoSize = true;
            this.lblNIMSType.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblNIMSType.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblNIMSType.Location = new System.Drawing.Point(49, 191);
            this.lblNIMSType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblNIMSType.Name = "lblNIMSType";
            this.lblNIMSType.Size = new System.Drawing.Size(86, 40);
            this.lblNIMSType.TabIndex = 0;
            this.lblNIMSType.Text = "NIMS Type";
            this.lblNIMSType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _tableMainLayout
            // 
            this._tableMainLayout.AutoSize = true;
            this._tableMainLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableMainLayout.ColumnCount = 3;
            this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableMainLayout.Controls.Add(this.cboOrganization, 2, 1);
            this._tableMainLayout.Controls.Add(this.cboSubKind, 2, 6);
            this._tableMainLayout.Controls.Add(this.lblNIMSType, 1, 4);
            this._tableMainLayout.Controls.Add(this.lblSubKind, 1, 6);
            this._tableMainLayout.Controls.Add(this.cboNIMSType, 2, 4);
            this._tableMainLayout.Controls.Add(this.cboDesignation, 2, 5);
            this._tableMainLayout.Controls.Add(this.lblDesignation, 1, 5);
            this._tableMainLayout.Controls.Add(this.lblOrganization, 1, 1);
            this._tableMainLayout.Controls.Add(this.txtIdentityCode, 2, 2);
            this._tableMainLayout.Controls.Add(this.txtName, 2, 3);
            this._tableMainLayout.Controls.Add(this.lblIdentityCode, 1, 2);
            this._tableMainLayout.Controls.Add(this.lblName, 1, 3);
            this._tableMainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableMainLayout.Location = new System.Drawing.Point(0, 0);
            this._tableMainLayout.Name = "_tableMainLayout";
            this._tableMainLayout.RowCount = 8;
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableMainLayout.Size = new System.Drawing.Size(341, 391);
            this._tableMainLayout.TabIndex = 10;
            // 
            // cboSubKind
            // 
            this.cboSubKind.DataSource = null;
            this.cboSubKind.Dock = System.Windows.Forms.DockStyle.Top;
            this.cboSubKind.FormattingEnabled = true;
            this.cboSubKind.Location = new System.Drawing.Point(143, 276);
            this.cboSubKind.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cboSubKind.Name = "cboSubKind";
            this.cboSubKind.Size = new System.Drawing.Size(194, 30);
            this.cboSubKind.elledorAutoCleanDirty = false;
            this.cboSubKind.elledorColorBackgroundMember = "";
            this.cboSubKind.elledorColorForgroundMember = "";
            this.cboSubKind.elledorErrorMaxSelected = "";
            this.cboSubKind.elledorErrorMinSelected = "";
            this.cboSubKind.elledorErrorTextValidationMsg = "";
            this.cboSubKind.elledorErrPrvdrBlinkRate = 250;
            this.cboSubKind.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.cboSubKind.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("cboSubKind.elledorErrPrvdrIcon")));
            this.cboSubKind.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.cboSubKind.elledorErrPrvdrIconAlignmentControl = this.cboSubKind;
            this.cboSubKind.elledorErrPrvdrIconPadding = 2;
            this.cboSubKind.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.cboSubKind.elledorInValidValues = new string[0];
            this.cboSubKind.elledorIsDirty = false;
            this.cboSubKind.elledorIsNullable = true;
            this.cboSubKind.elledorModel = "";
            this.cboSubKind.elledorReadOnly = false;
            this.cboSubKind.elledorSelectedMax = -1;
            this.cboSubKind.elledorSelectedMin = 0;
            this.cboSubKind.elledorSelectedValues = new string[0];
            this.cboSubKind.elledorTableFieldName = "";
            this.cboSubKind.elledorTableName = "";
            this.cboSubKind.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.None;
            this.cboSubKind.elledorTextMaximum = "";
            this.cboSubKind.elledorTextMinimum = "";
            this.cboSubKind.elledorTextRegularExpression = "";
            this.cboSubKind.elledorTitle = "";
            this.cboSubKind.elledorValidateActive = true;
            this.cboSubKind.elledorValidateErrorMsg = "";
            this.cboSubKind.TabIndex = 5;
            // 
            // lblSubKind
            // 
            this.lblSubKind.AutoSize = true;
            this.lblSubKind.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblSubKind.Location = new System.Drawing.Point(92, 271);
            this.lblSubKind.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSubKind.Name = "lblSubKind";
            this.lblSubKind.Size = new System.Drawing.Size(43, 40);
            this.lblSubKind.TabIndex = 9;
            this.lblSubKind.Text = "Kind";
            this.lblSubKind.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cboDesignation
            // 
            this.cboDesignation.DataSource = null;
            this.cboDesignation.Dock = System.Windows.Forms.DockStyle.Top;
            this.cboDesignation.FormattingEnabled = true;
            this.cboDesignation.Location = new System.Drawing.Point(143, 236);
            this.cboDesignation.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cboDesignation.Name = "cboDesignation";
            this.cboDesignation.Size = new System.Drawing.Size(194, 30);
            this.cboDesignation.elledorAutoCleanDirty = false;
            this.cboDesignation.elledorColorBackgroundMember = "";
            this.cboDesignation.elledorColorForgroundMember = "";
            this.cboDesignation.elledorErrorMaxSelected = "";
            this.cboDesignation.elledorErrorMinSelected = "";
            this.cboDesignation.elledorErrorTextValidationMsg = "";
            this.cboDesignation.elledorErrPrvdrBlinkRate = 250;
            this.cboDesignation.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.cboDesignation.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("cboDesignation.elledorErrPrvdrIcon")));
            this.cboDesignation.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.cboDesignation.elledorErrPrvdrIconAlignmentControl = this.cboDesignation;
            this.cboDesignation.elledorErrPrvdrIconPadding = 2;
            this.cboDesignation.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.cboDesignation.elledorInValidValues = new string[0];
            this.cboDesignation.elledorIsDirty = false;
            this.cboDesignation.elledorIsNullable = true;
            this.cboDesignation.elledorModel = "";
            this.cboDesignation.elledorReadOnly = false;
            this.cboDesignation.elledorSelectedMax = -1;
            this.cboDesignation.elledorSelectedMin = 0;
            this.cboDesignation.elledorSelectedValues = new string[0];
            this.cboDesignation.elledorTableFieldName = "";
            this.cboDesignation.elledorTableName = "";
            this.cboDesignation.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.None;
            this.cboDesignation.elledorTextMaximum = "";
            this.cboDesignation.elledorTextMinimum = "";
            this.cboDesignation.elledorTextRegularExpression = "";
            this.cboDesignation.elledorTitle = "";
            this.cboDesignation.elledorValidateActive = true;
            this.cboDesignation.elledorValidateErrorMsg = "";
            this.cboDesignation.TabIndex = 4;
            // 
            // lblDesignation
            // 
            this.lblDesignation.AutoSize = true;
            this.lblDesignation.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblDesignation.Location = new System.Drawing.Point(37, 231);
            this.lblDesignation.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDesignation.Name = "lblDesignation";
            this.lblDesignation.Size = new System.Drawing.Size(98, 40);
            this.lblDesignation.TabIndex = 8;
            this.lblDesignation.Text = "Designation";
            this.lblDesignation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtName
            // 
            this.txtName.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtName.Location = new System.Drawing.Point(143, 160);
            this.txtName.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(194, 26);
            this.txtName.elledorAutoCleanDirty = false;
            this.txtName.elledorErrorTextValidationMsg = "";
            this.txtName.elledorErrPrvdrBlinkRate = 250;
            this.txtName.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.txtName.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("txtName.elledorErrPrvdrIcon")));
            this.txtName.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.txtName.elledorErrPrvdrIconAlignmentControl = this.txtName;
            this.txtName.elledorErrPrvdrIconPadding = 2;
            this.txtName.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.txtName.elledorIsDirty = false;
            this.txtName.elledorIsNullable = true;
            this.txtName.elledorModel = "";
            this.txtName.elledorReadOnly = false;
            this.txtName.elledorTableFieldName = "";
            this.txtName.elledorTableName = "";
            this.txtName.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.None;
            this.txtName.elledorTextMaximum = "";
            this.txtName.elledorTextMinimum = "";
            this.txtName.elledorTextRegularExpression = "";
            this.txtName.elledorTitle = "";
            this.txtName.elledorValidateActive = true;
            this.txtName.elledorValidateErrorMsg = "";
            this.txtName.TabIndex = 2;
            this.txtName.Enter += new System.EventHandler(this.txtName_Enter);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblName.ForeColor = System.Drawing.Color.Red;
            this.lblName.Location = new System.Drawing.Point(75, 155);
            this.lblName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(60, 36);
            this.lblName.TabIndex = 3;
            this.lblName.Text = "*Name";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TeamEditLandscape
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 22F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._tableMainLayout);
            this.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "TeamEditLandscape";
            this.Size = new System.Drawing.Size(341, 391);
            this._tableMainLayout.ResumeLayout(false);
            this._tableMainLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Elledor.UIControls.Windows.Controls.ElledorComboBox cboOrganization;
        private System.Windows.Forms.Label lblOrganization;
        private Elledor.UIControls.Windows.Controls.ElledorTextBox txtIdentityCode;
        private System.Windows.Forms.Label lblIdentityCode;
        private Elledor.UIControls.Windows.Controls.ElledorComboBox cboNIMSType;
        private System.Windows.Forms.Label lblNIMSType;
        private System.Windows.Forms.TableLayoutPanel _tableMainLayout;
        private System.Windows.Forms.Label lblDesignation;
        private Elledor.UIControls.Windows.Controls.ElledorComboBox cboDesignation;
        private System.Windows.Forms.Label lblSubKind;
        private Elledor.UIControls.Windows.Controls.ElledorComboBox cboSubKind;
        private System.Windows.Forms.Label lblName;
        private Elledor.UIControls.Windows.Controls.ElledorTextBox txtName;
    }
}
