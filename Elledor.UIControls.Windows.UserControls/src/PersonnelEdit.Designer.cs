namespace Elledor.UIControls.Windows.UserControls.Incident
{
    partial class PersonnelEdit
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersonnelEdit));
            this.lblBirthDate = new System.Windows.Forms.Label();
            this.txtIdentityCode = new Elledor.UIControls.Windows.Controls.ElledorTextBox();
            this.lblIdentityCode = new System.Windows.Forms.Label();
            this.lblRank = new System.Windows.Forms.Label();
            this.txtFirstName = new Elledor.UIControls.Windows.Controls.ElledorTextBox();
            this.txtLastName = new Elledor.UIControls.Windows.Controls.ElledorTextBox();
            this.lblFirstName = new System.Windows.Forms.Label();
            this.lblLastName = new System.Windows.Forms.Label();
            this.cboOrganization = new Elledor.UIControls.Windows.Controls.ElledorComboBox();
            this.lblOrganization = new System.Windows.Forms.Label();
            this.lblQualification = new System.Windows.Forms.Label();
            this.cboRank = new Elledor.UIControls.Windows.Controls.ElledorComboBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.dtDOB = new Elledor.UIControls.Windows.Controls.ElledorDateTimePicker();
            this.lblSelectedQuals = new System.Windows.Forms.Label();
            this.btnQualAdd = new System.Windows.Forms.Button();
            this.btnQualRemove = new System.Windows.Forms.Button();
            this.lvQuals = new Elledor.UIControls.Windows.Controls.ElledorListView();
            this.lvSelectedQuals = new Elledor.UIControls.Windows.Controls.ElledorListView();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblBirthDate
            // 
            this.lblBirthDate.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblBirthDate.AutoSize = true;
            this.lblBirthDate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblBirthDate.Location = new System.Drawing.Point(448, 74);
            this.lblBirthDate.Name = "lblBirthDate";
            this.lblBirthDate.Size = new System.Drawing.Size(86, 22);
            this.lblBirthDate.TabIndex = 10;
            this.lblBirthDate.Text = "Birth Date";
            this.lblBirthDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtIdentityCode
            // 
            this.txtIdentityCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtIdentityCode.Location = new System.Drawing.Point(121, 3);
            this.txtIdentityCode.Name = "txtIdentityCode";
            this.txtIdentityCode.Size = new System.Drawing.Size(292, 26);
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
            this.txtIdentityCode.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.None;
            this.txtIdentityCode.elledorTextMaximum = "";
            this.txtIdentityCode.elledorTextMinimum = "";
            this.txtIdentityCode.elledorTextRegularExpression = "";
            this.txtIdentityCode.elledorTitle = "";
            this.txtIdentityCode.elledorValidateActive = true;
            this.txtIdentityCode.elledorValidateErrorMsg = "";
            this.txtIdentityCode.TabIndex = 1;
            // 
            // lblIdentityCode
            // 
            this.lblIdentityCode.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblIdentityCode.AutoSize = true;
            this.lblIdentityCode.ForeColor = System.Drawing.Color.Red;
            this.lblIdentityCode.Location = new System.Drawing.Point(68, 5);
            this.lblIdentityCode.Name = "lblIdentityCode";
            this.lblIdentityCode.Size = new System.Drawing.Size(31, 22);
            this.lblIdentityCode.TabIndex = 0;
            this.lblIdentityCode.Text = "*ID";
            this.lblIdentityCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblRank
            // 
            this.lblRank.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblRank.AutoSize = true;
            this.lblRank.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblRank.Location = new System.Drawing.Point(52, 74);
            this.lblRank.Name = "lblRank";
            this.lblRank.Size = new System.Drawing.Size(47, 22);
            this.lblRank.TabIndex = 8;
            this.lblRank.Text = "Rank";
            this.lblRank.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtFirstName
            // 
            this.txtFirstName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtFirstName.Location = new System.Drawing.Point(556, 35);
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.Size = new System.Drawing.Size(293, 26);
            this.txtFirstName.elledorAutoCleanDirty = false;
            this.txtFirstName.elledorErrorTextValidationMsg = "";
            this.txtFirstName.elledorErrPrvdrBlinkRate = 250;
            this.txtFirstName.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.txtFirstName.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("txtFirstName.elledorErrPrvdrIcon")));
            this.txtFirstName.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.txtFirstName.elledorErrPrvdrIconAlignmentControl = this.txtFirstName;
            this.txtFirstName.elledorErrPrvdrIconPadding = 2;
            this.txtFirstName.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.txtFirstName.elledorIsDirty = false;
            this.txtFirstName.elledorIsNullable = true;
            this.txtFirstName.elledorModel = "";
            this.txtFirstName.elledorReadOnly = false;
            this.txtFirstName.elledorTableFieldName = "";
            this.txtFirstName.elledorTableName = "";
            this.txtFirstName.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.None;
            this.txtFirstName.elledorTextMaximum = "";
            this.txtFirstName.elledorTextMinimum = "";
            this.txtFirstName.elledorTextRegularExpression = "";
            this.txtFirstName.elledorTitle = "";
            this.txtFirstName.elledorValidateActive = true;
            this.txtFirstName.elledorValidateErrorMsg = "";
            this.txtFirstName.TabIndex = 7;
            // 
            // txtLastName
            // 
            this.txtLastName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtLastName.Location = new System.Drawing.Point(121, 35);
            this.txtLastName.Name = "txtLastName";
            this.txtLastName.Size = new System.Drawing.Size(292, 26);
            this.txtLastName.elledorAutoCleanDirty = false;
            this.txtLastName.elledorErrorTextValidationMsg = "";
            this.txtLastName.elledorErrPrvdrBlinkRate = 250;
            this.txtLastName.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.txtLastName.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("txtLastName.elledorErrPrvdrIcon")));
            this.txtLastName.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.txtLastName.elledorErrPrvdrIconAlignmentControl = this.txtLastName;
            this.txtLastName.elledorErrPrvdrIconPadding = 2;
            this.txtLastName.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.txtLastName.elledorIsDirty = false;
            this.txtLastName.elledorIsNullable = true;
            this.txtLastName.elledorModel = "";
            this.txtLastName.elledorReadOnly = false;
            this.txtLastName.elledorTableFieldName = "";
            this.txtLastName.elledorTableName = "";
            this.txtLastName.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.None;
            this.txtLastName.elledorTextMaximum = "";
            this.txtLastName.elledorTextMinimum = "";
            this.txtLastName.elledorTextRegularExpression = "";
            this.txtLastName.elledorTitle = "";
            this.txtLastName.elledorValidateActive = true;
            this.txtLastName.elledorValidateErrorMsg = "";
            this.txtLastName.TabIndex = 5;
            // 
            // lblFirstName
            // 
            this.lblFirstName.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblFirstName.AutoSize = true;
            this.lblFirstName.ForeColor = System.Drawing.Color.Red;
            this.lblFirstName.Location = new System.Drawing.Point(435, 37);
            this.lblFirstName.Name = "lblFirstName";
            this.lblFirstName.Size = new System.Drawing.Size(99, 22);
            this.lblFirstName.TabIndex = 6;
            this.lblFirstName.Text = "*First Name";
            this.lblFirstName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblLastName
            // 
            this.lblLastName.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblLastName.AutoSize = true;
            this.lblLastName.ForeColor = System.Drawing.Color.Red;
            this.lblLastName.Location = new System.Drawing.Point(3, 37);
            this.lblLastName.Name = "lblLastName";
            this.lblLastName.Size = new System.Drawing.Size(96, 22);
            this.lblLastName.TabIndex = 4;
            this.lblLastName.Text = "*Last Name";
            this.lblLastName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cboOrganization
            // 
            this.cboOrganization.DataSource = null;
            this.cboOrganization.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboOrganization.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOrganization.FormattingEnabled = true;
            this.cboOrganization.Location = new System.Drawing.Point(556, 3);
            this.cboOrganization.Name = "cboOrganization";
            this.cboOrganization.Size = new System.Drawing.Size(293, 30);
            this.cboOrganization.elledorAutoCleanDirty = false;
            this.cboOrganization.elledorColorBackgroundMember = "";
            this.cboOrganization.elledorColorForgroundMember = "";
            this.cboOrganization.elledorErrorMaxSelected = "";
            this.cboOrganization.elledorErrorMinSelected = "";
            this.cboOrganization.elledorErrorTextValidationMsg = "";
            this.cboOrganization.elledorErrPrvdrBlinkRate = 250;
            this.cboOrganization.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.cboOrganization.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("cboOrganization.elledorErrPrvdrIcon")));
            this.cboOrganization.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.cboOrganization.elledorErrPrvdrIconAlignmentControl = this.cboOrganization;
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
            this.cboOrganization.TabIndex = 3;
            // 
            // lblOrganization
            // 
            this.lblOrganization.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblOrganization.AutoSize = true;
            this.lblOrganization.ForeColor = System.Drawing.Color.Red;
            this.lblOrganization.Location = new System.Drawing.Point(419, 5);
            this.lblOrganization.Name = "lblOrganization";
            this.lblOrganization.Size = new System.Drawing.Size(115, 22);
            this.lblOrganization.TabIndex = 2;
            this.lblOrganization.Text = "*Organization";
            this.lblOrganization.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblQualification
            // 
            this.lblQualification.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblQualification.Location = new System.Drawing.Point(3, 10);
            this.lblQualification.Name = "lblQualification";
            this.lblQualification.Size = new System.Drawing.Size(376, 25);
            this.lblQualification.TabIndex = 12;
            this.lblQualification.Text = "Qualifications";
            this.lblQualification.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cboRank
            // 
            this.cboRank.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.cboRank.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cboRank.DataSource = null;
            this.cboRank.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboRank.FormattingEnabled = true;
            this.cboRank.Location = new System.Drawing.Point(121, 67);
            this.cboRank.Name = "cboRank";
            this.cboRank.Size = new System.Drawing.Size(292, 30);
            this.cboRank.elledorAutoCleanDirty = false;
            this.cboRank.elledorColorBackgroundMember = "";
            this.cboRank.elledorColorForgroundMember = "";
            this.cboRank.elledorErrorMaxSelected = "";
            this.cboRank.elledorErrorMinSelected = "";
            this.cboRank.elledorErrorTextValidationMsg = "";
            this.cboRank.elledorErrPrvdrBlinkRate = 250;
            this.cboRank.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.cboRank.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("cboRank.elledorErrPrvdrIcon")));
            this.cboRank.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.cboRank.elledorErrPrvdrIconAlignmentControl = this.cboRank;
            this.cboRank.elledorErrPrvdrIconPadding = 2;
            this.cboRank.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.cboRank.elledorInValidValues = new string[0];
            this.cboRank.elledorIsDirty = false;
            this.cboRank.elledorIsNullable = true;
            this.cboRank.elledorModel = "";
            this.cboRank.elledorReadOnly = false;
            this.cboRank.elledorSelectedMax = -1;
            this.cboRank.elledorSelectedMin = 0;
            this.cboRank.elledorSelectedValues = new string[0];
            this.cboRank.elledorTableFieldName = "";
            this.cboRank.elledorTableName = "";
            this.cboRank.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.None;
            this.cboRank.elledorTextMaximum = "";
            this.cboRank.elledorTextMinimum = "";
            this.cboRank.elledorTextRegularExpression = "";
            this.cboRank.elledorTitle = "";
            this.cboRank.elledorValidateActive = true;
            this.cboRank.elledorValidateErrorMsg = "";
            this.cboRank.TabIndex = 9;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 6;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.lblIdentityCode, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cboRank, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.cboOrganization, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtFirstName, 5, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtIdentityCode, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblOrganization, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblBirthDate, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblLastName, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblFirstName, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblRank, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.txtLastName, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.dtDOB, 5, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(852, 106);
            this.tableLayoutPanel1.TabIndex = 14;
            // 
            // dtDOB
            // 
            this.dtDOB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtDOB.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtDOB.Location = new System.Drawing.Point(556, 67);
            this.dtDOB.Name = "dtDOB";
            this.dtDOB.ShowCheckBox = true;
            this.dtDOB.Size = new System.Drawing.Size(293, 26);
            this.dtDOB.elledorAutoCleanDirty = false;
            this.dtDOB.elledorErrPrvdrBlinkRate = 250;
            this.dtDOB.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.dtDOB.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("dtDOB.elledorErrPrvdrIcon")));
            this.dtDOB.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.dtDOB.elledorErrPrvdrIconAlignmentControl = this.dtDOB;
            this.dtDOB.elledorErrPrvdrIconPadding = 2;
            this.dtDOB.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.dtDOB.elledorIsDirty = false;
            this.dtDOB.elledorIsNullable = true;
            this.dtDOB.ElledorMaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtDOB.ElledorMinDate = new System.DateTime(0L);
            this.dtDOB.elledorModel = "";
            this.dtDOB.elledorReadOnly = false;
            this.dtDOB.elledorTableFieldName = "";
            this.dtDOB.elledorTableName = "";
            this.dtDOB.elledorTitle = "";
            this.dtDOB.elledorValidateActive = true;
            this.dtDOB.elledorValidateErrorMsg = "";
            this.dtDOB.TabIndex = 11;
            this.dtDOB.Value = new System.DateTime(2007, 12, 5, 9, 14, 5, 72);
            // 
            // lblSelectedQuals
            // 
            this.lblSelectedQuals.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSelectedQuals.Location = new System.Drawing.Point(473, 10);
            this.lblSelectedQuals.Name = "lblSelectedQuals";
            this.lblSelectedQuals.Size = new System.Drawing.Size(376, 25);
            this.lblSelectedQuals.TabIndex = 14;
            this.lblSelectedQuals.Text = "Selected Qualifications";
            this.lblSelectedQuals.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnQualAdd
            // 
            this.btnQualAdd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnQualAdd.Location = new System.Drawing.Point(385, 90);
            this.btnQualAdd.Name = "btnQualAdd";
            this.btnQualAdd.Size = new System.Drawing.Size(82, 44);
            this.btnQualAdd.TabIndex = 0;
            this.btnQualAdd.Text = ">>>";
            this.btnQualAdd.UseVisualStyleBackColor = true;
            this.btnQualAdd.Click += new System.EventHandler(this.btnQualAdd_Click);
            // 
            // btnQualRemove
            // 
            this.btnQualRemove.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnQualRemove.Location = new System.Drawing.Point(385, 140);
            this.btnQualRemove.Name = "btnQualRemove";
            this.btnQualRemove.Size = new System.Drawing.Size(82, 44);
            this.btnQualRemove.TabIndex = 1;
            this.btnQualRemove.Text = "<<<";
            this.btnQualRemove.UseVisualStyleBackColor = true;
            this.btnQualRemove.Click += new System.EventHandler(this.btnQualRemove_Click);
            // 
            // lvQuals
            // 
            this.lvQuals.DisplayMember = new string[0];
            this.lvQuals.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvQuals.Location = new System.Drawing.Point(3, 38);
            this.lvQuals.Name = "lvQuals";
            this.tableLayoutPanel4.SetRowSpan(this.lvQuals, 4);
            this.lvQuals.Size = new System.Drawing.Size(376, 199);
            this.lvQuals.elledorAutoCleanDirty = false;
            this.lvQuals.elledorCheckedMax = -1;
            this.lvQuals.elledorCheckedMin = 0;
            this.lvQuals.elledorCheckedValues = new string[0];
            this.lvQuals.elledorColorBackgroundMember = "";
            this.lvQuals.elledorColorForgroundMember = "";
            this.lvQuals.elledorColumnAutoSize = false;
            this.lvQuals.elledorErrorMaxChecked = "";
            this.lvQuals.elledorErrorMaxSelected = "";
            this.lvQuals.elledorErrorMinChecked = "";
            this.lvQuals.elledorErrorMinSelected = "";
            this.lvQuals.elledorErrPrvdrBlinkRate = 250;
            this.lvQuals.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.lvQuals.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("lvQuals.elledorErrPrvdrIcon")));
            this.lvQuals.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.lvQuals.elledorErrPrvdrIconAlignmentControl = this.lvQuals;
            this.lvQuals.elledorErrPrvdrIconPadding = 2;
            this.lvQuals.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.lvQuals.elledorImageIndexFieldName = "";
            this.lvQuals.elledorInValidValues = new string[0];
            this.lvQuals.elledorIsDirty = false;
            this.lvQuals.elledorModel = "";
            this.lvQuals.elledorReadOnly = false;
            this.lvQuals.elledorSelectedMax = -1;
            this.lvQuals.elledorSelectedMin = 0;
            this.lvQuals.elledorSelectedValues = new string[0];
            this.lvQuals.elledorTableFieldName = "";
            this.lvQuals.elledorTableName = "";
            this.lvQuals.elledorTitle = "";
            this.lvQuals.elledorValidateActive = true;
            this.lvQuals.elledorValidateErrorMsg = "";
            this.lvQuals.TabIndex = 18;
            this.lvQuals.UseCompatibleStateImageBehavior = false;
            this.lvQuals.ValueMember = "";
            this.lvQuals.DoubleClick += new System.EventHandler(this.lvQuals_DoubleClick);
            // 
            // lvSelectedQuals
            // 
            this.lvSelectedQuals.DisplayMember = new string[0];
            this.lvSelectedQuals.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvSelectedQuals.Location = new System.Drawing.Point(473, 38);
            this.lvSelectedQuals.Name = "lvSelectedQuals";
            this.tableLayoutPanel4.SetRowSpan(this.lvSelectedQuals, 4);
            this.lvSelectedQuals.Size = new System.Drawing.Size(376, 199);
            this.lvSelectedQuals.elledorAutoCleanDirty = false;
            this.lvSelectedQuals.elledorCheckedMax = -1;
            this.lvSelectedQuals.elledorCheckedMin = 0;
            this.lvSelectedQuals.elledorCheckedValues = new string[0];
            this.lvSelectedQuals.elledorColorBackgroundMember = "";
            this.lvSelectedQuals.elledorColorForgroundMember = "";
            this.lvSelectedQuals.elledorColumnAutoSize = false;
            this.lvSelectedQuals.elledorErrorMaxChecked = "";
            this.lvSelectedQuals.elledorErrorMaxSelected = "";
            this.lvSelectedQuals.elledorErrorMinChecked = "";
            this.lvSelectedQuals.elledorErrorMinSelected = "";
            this.lvSelectedQuals.elledorErrPrvdrBlinkRate = 250;
            this.lvSelectedQuals.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.lvSelectedQuals.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("lvSelectedQuals.elledorErrPrvdrIcon")));
            this.lvSelectedQuals.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.lvSelectedQuals.elledorErrPrvdrIconAlignmentControl = this.lvSelectedQuals;
            this.lvSelectedQuals.elledorErrPrvdrIconPadding = 2;
            this.lvSelectedQuals.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.lvSelectedQuals.elledorImageIndexFieldName = "";
            this.lvSelectedQuals.elledorInValidValues = new string[0];
            this.lvSelectedQuals.elledorIsDirty = false;
            this.lvSelectedQuals.elledorModel = "";
            this.lvSelectedQuals.elledorReadOnly = false;
            this.lvSelectedQuals.elledorSelectedMax = -1;
            this.lvSelectedQuals.elledorSelectedMin = 0;
            this.lvSelectedQuals.elledorSelectedValues = new string[0];
            this.lvSelectedQuals.elledorTableFieldName = "";
            this.lvSelectedQuals.elledorTableName = "";
            this.lvSelectedQuals.elledorTitle = "";
            this.lvSelectedQuals.elledorValidateActive = true;
            this.lvSelectedQuals.elledorValidateErrorMsg = "";
            this.lvSelectedQuals.TabIndex = 19;
            this.lvSelectedQuals.UseCompatibleStateImageBehavior = false;
            this.lvSelectedQuals.ValueMember = "";
            this.lvSelectedQuals.DoubleClick += new System.EventHandler(this.lvSelectedQuals_DoubleClick);
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 3;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 88F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.Controls.Add(this.btnQualAdd, 1, 2);
            this.tableLayoutPanel4.Controls.Add(this.btnQualRemove, 1, 3);
            this.tableLayoutPanel4.Controls.Add(this.lblSelectedQuals, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.lblQualification, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.lvSelectedQuals, 2, 1);
            this.tableLayoutPanel4.Controls.Add(this.lvQuals, 0, 1);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 106);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.tableLayoutPanel4.RowCount = 5;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(852, 240);
            this.tableLayoutPanel4.TabIndex = 15;
            // 
            // PersonnelEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 22F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel4);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PersonnelEdit";
            this.Size = new System.Drawing.Size(852, 346);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        private System.Windows.Forms.Label lblBirthDate;
        private Elledor.UIControls.Windows.Controls.ElledorTextBox txtIdentityCode;
        private System.Windows.Forms.Label lblIdentityCode;
        private System.Windows.Forms.Label lblRank;
        private Elledor.UIControls.Windows.Controls.ElledorTextBox txtFirstName;
        private Elledor.UIControls.Windows.Controls.ElledorTextBox txtLastName;
        private System.Windows.Forms.Label lblFirstName;
        private System.Windows.Forms.Label lblLastName;
        private Elledor.UIControls.Windows.Controls.ElledorComboBox cboOrganization;
        private System.Windows.Forms.Label lblOrganization;
        private System.Windows.Forms.Label lblQualification;
        private Elledor.UIControls.Windows.Controls.ElledorComboBox cboRank;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Elledor.UIControls.Windows.Controls.ElledorDateTimePicker dtDOB;
        private System.Windows.Forms.Label lblSelectedQuals;
        private System.Windows.Forms.Button btnQualAdd;
        private System.Windows.Forms.Button btnQualRemove;
        private Elledor.UIControls.Windows.Controls.ElledorListView lvQuals;
        private Elledor.UIControls.Windows.Controls.ElledorListView lvSelectedQuals;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;




    }
}
