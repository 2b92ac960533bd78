using Elledor.App.Common.Validate;

namespace Elledor.UIControls.Windows.UserControls.Incident
{
    partial class OrganizationEdit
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrganizationEdit));
            this.txtIdentityCode = new Elledor.UIControls.Windows.Controls.ElledorTextBox();
            this.lblIdentityCode = new System.Windows.Forms.Label();
            this.cboType = new Elledor.UIControls.Windows.Controls.ElledorComboBox();
            this.txtName = new Elledor.UIControls.Windows.Controls.ElledorTextBox();
            this.lblType = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.cboCountry = new Elledor.UIControls.Windows.Controls.ElledorComboBox();
            this.lblCountry = new System.Windows.Forms.Label();
            this.cboState = new Elledor.UIControls.Windows.Controls.ElledorComboBox();
            this.lblState = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtIdentityCode
            // 
            this.txtIdentityCode.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtIdentityCode.Location = new System.Drawing.Point(4, 56);
            this.txtIdentityCode.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtIdentityCode.Name = "txtIdentityCode";
            this.txtIdentityCode.Size = new System.Drawing.Size(391, 26);
            this.txtIdentityCode.elledorAutoCleanDirty = false;
            this.txtIdentityCode.elledorErrorTextValidationMsg = "";
            this.txtIdentityCode.elledorErrPrvdrBlinkRate = 250;
            this.txtIdentityCode.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.txtIdentityCode.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("txtIdentityCode.elledorErrPrvdrIcon")));
            this.txtIdentityCode.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.txtIdentityCode.elledorErrPrvdrIconAlignmentControl = this.txtIdentityCode;
            this.txtIdentityCode.elledorErrPrvdrIconPadding = 2;
            this.txtIdentityCode.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.txtIdentityCode.elledorIsDirty = false;
            this.txtIdentityCode.elledorIsNullable = true;
            this.txtIdentityCode.elledorModel = "";
            this.txtIdentityCode.elledorReadOnly = false;
            this.txtIdentityCode.elledorTableFieldName = "";
            this.txtIdentityCode.elledorTableName = "";
            this.txtIdentityCode.elledorTextContentType = default(ContentValidationType);
            this.txtIdentityCode.elledorTextMaximum = "";
            this.txtIdentityCode.elledorTextMinimum = "";
            this.txtIdentityCode.elledorTextRegularExpression = "";
            this.txtIdentityCode.elledorTitle = "";
            this.txtIdentityCode.elledorValidateActive = true;
            this.txtIdentityCode.elledorValidateErrorMsg = "";
            this.txtIdentityCode.TabIndex = 6;
            // 
            // lblIdentityCode
            // 
            this.lblIdentityCode.AutoSize = true;
            this.lblIdentityCode.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblIdentityCode.ForeColor = System.Drawing.Color.Black;
            this.lblIdentityCode.Location = new System.Drawing.Point(4, 26);
            this.lblIdentityCode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblIdentityCode.Name = "lblIdentityCode";
            this.lblIdentityCode.Size = new System.Drawing.Size(24, 25);
            this.lblIdentityCode.TabIndex = 9;
            this.lblIdentityCode.Text = "ID";
            this.lblIdentityCode.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // cboType
            // 
            this.cboType.DataSource = null;
            this.cboType.Dock = System.Windows.Forms.DockStyle.Top;
            this.cboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboType.FormattingEnabled = true;
            this.cboType.Location = new System.Drawing.Point(4, 176);
            this.cboType.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cboType.Name = "cboType";
            this.cboType.Size = new System.Drawing.Size(391, 30);
            this.cboType.elledorAutoCleanDirty = false;
            this.cboType.elledorColorBackgroundMember = "";
            this.cboType.elledorColorForgroundMember = "";
            this.cboType.elledorErrorMaxSelected = "";
            this.cboType.elledorErrorMinSelected = "";
            this.cboType.elledorErrorTextValidationMsg = "";
            this.cboType.elledorErrPrvdrBlinkRate = 250;
            this.cboType.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.cboType.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("cboType.elledorErrPrvdrIcon")));
            this.cboType.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.cboType.elledorErrPrvdrIconAlignmentControl = this.cboType;
            this.cboType.elledorErrPrvdrIconPadding = 2;
            this.cboType.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.cboType.elledorInValidValues = new string[0];
            this.cboType.elledorIsDirty = false;
            this.cboType.elledorIsNullable = true;
            this.cboType.elledorModel = "";
            this.cboType.elledorReadOnly = false;
            this.cboType.elledorSelectedMax = -1;
            this.cboType.elledorSelectedMin = 0;
            this.cboType.elledorSelectedValues = new string[0];
            this.cboType.elledorTableFieldName = "";
            this.cboType.elledorTableName = "";
            this.cboType.elledorTextContentType = default(ContentValidationType);
            this.cboType.elledorTextMaximum = "";
            this.cboType.elledorTextMinimum = "";
            this.cboType.elledorTextRegularExpression = "";
            this.cboType.elledorTitle = "";
            this.cboType.elledorValidateActive = true;
            this.cboType.elledorValidateErrorMsg = "";
            this.cboType.TabIndex = 8;
            // 
            // txtName
            // 
            this.txtName.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtName.Location = new System.Drawing.Point(4, 116);
            this.txtName.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(391, 26);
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
            this.txtName.elledorTextContentType = default(ContentValidationType);
            this.txtName.elledorTextMaximum = "";
            this.txtName.elledorTextMinimum = "";
            this.txtName.elledorTextRegularExpression = "";
            this.txtName.elledorTitle = "";
            this.txtName.elledorValidateActive = true;
            this.txtName.elledorValidateErrorMsg = "";
            this.txtName.TabIndex = 7;
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblType.Location = new System.Drawing.Point(4, 146);
            this.lblType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(46, 25);
            this.lblType.TabIndex = 11;
            this.lblType.Text = "Type";
            this.lblType.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblName.ForeColor = System.Drawing.Color.Black;
            this.lblName.Location = new System.Drawing.Point(4, 86);
            this.lblName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(53, 25);
            this.lblName.TabIndex = 10;
            this.lblName.Text = "Name";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // cboCountry
            // 
            this.cboCountry.DataSource = null;
            this.cboCountry.Dock = System.Windows.Forms.DockStyle.Top;
            this.cboCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCountry.FormattingEnabled = true;
            this.cboCountry.Location = new System.Drawing.Point(4, 236);
            this.cboCountry.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cboCountry.Name = "cboCountry";
            this.cboCountry.Size = new System.Drawing.Size(391, 30);
            this.cboCountry.elledorAutoCleanDirty = false;
            this.cboCountry.elledorColorBackgroundMember = "";
            this.cboCountry.elledorColorForgroundMember = "";
            this.cboCountry.elledorErrorMaxSelected = "";
            this.cboCountry.elledorErrorMinSelected = "";
            this.cboCountry.elledorErrorTextValidationMsg = "";
            this.cboCountry.elledorErrPrvdrBlinkRate = 250;
            this.cboCountry.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.cboCountry.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("cboCountry.elledorErrPrvdrIcon")));
            this.cboCountry.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.cboCountry.elledorErrPrvdrIconAlignmentControl = this.cboCountry;
            this.cboCountry.elledorErrPrvdrIconPadding = 2;
            this.cboCountry.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.cboCountry.elledorInValidValues = new string[0];
            this.cboCountry.elledorIsDirty = false;
            this.cboCountry.elledorIsNullable = true;
            this.cboCountry.elledorModel = "";
            this.cboCountry.elledorReadOnly = false;
            this.cboCountry.elledorSelectedMax = -1;
            this.cboCountry.elledorSelectedMin = 0;
            this.cboCountry.elledorSelectedValues = new string[0];
            this.cboCountry.elledorTableFieldName = "";
            this.cboCountry.elledorTableName = "";
            this.cboCountry.elledorTextContentType = default(ContentValidationType);
            this.cboCountry.elledorTextMaximum = "";
            this.cboCountry.elledorTextMinimum = "";
            this.cboCountry.elledorTextRegularExpression = "";
            this.cboCountry.elledorTitle = "";
            this.cboCountry.elledorValidateActive = true;
            this.cboCountry.elledorValidateErrorMsg = "";
            this.cboCountry.TabIndex = 12;
            this.cboCountry.SelectedIndexChanged += new System.EventHandler(this.cboCountry_SelectedIndexChanged);
            // 
            // lblCountry
            // 
            this.lblCountry.AutoSize = true;
            this.lblCountry.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCountry.Location = new System.Drawing.Point(4, 206);
            this.lblCountry.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Size = new System.Drawing.Size(69, 25);
            this.lblCountry.TabIndex = 13;
            this.lblCountry.Text = "Country";
            this.lblCountry.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // cboState
            // 
            this.cboState.DataSource = null;
            this.cboState.Dock = System.Windows.Forms.DockStyle.Top;
            this.cboState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboState.FormattingEnabled = true;
            this.cboState.Location = new System.Drawing.Point(4, 296);
            this.cboState.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cboState.Name = "cboState";
            this.cboState.Size = new System.Drawing.Size(391, 30);
            this.cboState.elledorAutoCleanDirty = false;
            this.cboState.elledorColorBackgroundMember = "";
            this.cboState.elledorColorForgroundMember = "";
            this.cboState.elledorErrorMaxSelected = "";
            this.cboState.elledorErrorMinSelected = "";
            this.cboState.elledorErrorTextValidationMsg = "";
            this.cboState.elledorErrPrvdrBlinkRate = 250;
            this.cboState.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.cboState.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("cboState.elledorErrPrvdrIcon")));
            this.cboState.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.cboState.elledorErrPrvdrIconAlignmentControl = this.cboState;
            this.cboState.elledorErrPrvdrIconPadding = 2;
            this.cboState.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.cboState.elledorInValidValues = new string[0];
            this.cboState.elledorIsDirty = false;
            this.cboState.elledorIsNullable = true;
            this.cboState.elledorModel = "";
            this.cboState.elledorReadOnly = false;
            this.cboState.elledorSelectedMax = -1;
            this.cboState.elledorSelectedMin = 0;
            this.cboState.elledorSelectedValues = new string[0];
            this.cboState.elledorTableFieldName = "";
            this.cboState.elledorTableName = "";
            this.cboState.elledorTextContentType = default(ContentValidationType);
            this.cboState.elledorTextMaximum = "";
            this.cboState.elledorTextMinimum = "";
            this.cboState.elledorTextRegularExpression = "";
            this.cboState.elledorTitle = "";
            this.cboState.elledorValidateActive = true;
            this.cboState.elledorValidateErrorMsg = "";
            this.cboState.TabIndex = 14;
            // 
            // lblState
            // 
            this.lblState.AutoSize = true;
            this.lblState.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblState.Location = new System.Drawing.Point(4, 266);
            this.lblState.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblState.Name = "lblState";
            this.lblState.Size = new System.Drawing.Size(48, 25);
            this.lblState.TabIndex = 15;
            this.lblState.Text = "State";
            this.lblState.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblIdentityCode, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.cboState, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this.txtIdentityCode, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblState, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.lblName, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.cboCountry, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.txtName, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblCountry, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblType, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.cboType, 0, 6);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 12;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(399, 352);
            this.tableLayoutPanel1.TabIndex = 16;
            // 
            // OrganizationEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 22F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "OrganizationEdit";
            this.Size = new System.Drawing.Size(399, 352);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Elledor.UIControls.Windows.Controls.ElledorTextBox txtIdentityCode;
        private System.Windows.Forms.Label lblIdentityCode;
        private Elledor.UIControls.Windows.Controls.ElledorComboBox cboType;
        private Elledor.UIControls.Windows.Controls.ElledorTextBox txtName;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.Label lblName;
        private Elledor.UIControls.Windows.Controls.ElledorComboBox cboCountry;
        private System.Windows.Forms.Label lblCountry;
        private Elledor.UIControls.Windows.Controls.ElledorComboBox cboState;
        private System.Windows.Forms.Label lblState;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
