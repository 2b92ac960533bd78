using Elledor.UIControls.Windows.Controls;


namespace Elledor.UIControls.Windows.UserControls.Incident
{
    partial class IncidentEdit
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IncidentEdit));
            this.lblName = new System.Windows.Forms.Label();
            this.lblRunNumber = new System.Windows.Forms.Label();
            this.chkIsTraining = new System.Windows.Forms.CheckBox();
            this.lblEndDate = new System.Windows.Forms.Label();
            this.lblStartDate = new System.Windows.Forms.Label();
            this.lblType = new System.Windows.Forms.Label();
            this.lblOrganization = new System.Windows.Forms.Label();
            this.lblLocation = new System.Windows.Forms.Label();
            this.btnNewLocation = new System.Windows.Forms.Button();
            this.cboLocation = new System.Windows.Forms.Label();
            this.timeEnd = new Elledor.UIControls.Windows.Controls.ElledorMaskedTextBox();
            this.timeStart = new Elledor.UIControls.Windows.Controls.ElledorMaskedTextBox();
            this.dtEnd = new Elledor.UIControls.Windows.Controls.ElledorDateTimePicker();
            this.dtStart = new Elledor.UIControls.Windows.Controls.ElledorDateTimePicker();
            this.cboType = new Elledor.UIControls.Windows.Controls.ElledorComboBox();
            this.txtName = new Elledor.UIControls.Windows.Controls.ElledorTextBox();
            this.txtRunNumber = new Elledor.UIControls.Windows.Controls.ElledorTextBox();
            this.cboOrganization = new System.Windows.Forms.Label();
            this.btnTemplate = new System.Windows.Forms.Button();
            this.cboTemplate = new System.Windows.Forms.Label();
            this.lblTemplate = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(0, 63);
            this.lblName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(122, 19);
            this.lblName.TabIndex = 4;
            this.lblName.Text = "Name";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblRunNumber
            // 
            this.lblRunNumber.Location = new System.Drawing.Point(0, 0);
            this.lblRunNumber.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblRunNumber.Name = "lblRunNumber";
            this.lblRunNumber.Size = new System.Drawing.Size(122, 25);
            this.lblRunNumber.TabIndex = 14;
            this.lblRunNumber.Text = "Run Number";
            this.lblRunNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chkIsTraining
            // 
            this.chkIsTraining.AutoSize = true;
            this.chkIsTraining.Location = new System.Drawing.Point(739, 3);
            this.chkIsTraining.Margin = new System.Windows.Forms.Padding(4);
            this.chkIsTraining.Name = "chkIsTraining";
            this.chkIsTraining.Size = new System.Drawing.Size(96, 23);
            this.chkIsTraining.TabIndex = 16;
            this.chkIsTraining.Text = "Training";
            this.chkIsTraining.UseVisualStyleBackColor = true;
            // 
            // lblEndDate
            // 
            this.lblEndDate.Location = new System.Drawing.Point(17, 126);
            this.lblEndDate.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblEndDate.Name = "lblEndDate";
            this.lblEndDate.Size = new System.Drawing.Size(105, 19);
            this.lblEndDate.TabIndex = 11;
            this.lblEndDate.Text = "End Date";
            this.lblEndDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblStartDate
            // 
            this.lblStartDate.Location = new System.Drawing.Point(0, 91);
            this.lblStartDate.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblStartDate.Name = "lblStartDate";
            this.lblStartDate.Size = new System.Drawing.Size(122, 19);
            this.lblStartDate.TabIndex = 8;
            this.lblStartDate.Text = "Start Date";
            this.lblStartDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblType
            // 
            this.lblType.Location = new System.Drawing.Point(437, 68);
            this.lblType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(105, 19);
            this.lblType.TabIndex = 6;
            this.lblType.Text = "Type";
            this.lblType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblOrganization
            // 
            this.lblOrganization.Location = new System.Drawing.Point(0, 29);
            this.lblOrganization.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblOrganization.Name = "lblOrganization";
            this.lblOrganization.Size = new System.Drawing.Size(122, 28);
            this.lblOrganization.TabIndex = 0;
            this.lblOrganization.Text = "Organization";
            this.lblOrganization.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblLocation
            // 
            this.lblLocation.Location = new System.Drawing.Point(437, 28);
            this.lblLocation.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new System.Drawing.Size(105, 28);
            this.lblLocation.TabIndex = 2;
            this.lblLocation.Text = "Location";
            this.lblLocation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnNewLocation
            // 
            this.btnNewLocation.Location = new System.Drawing.Point(855, 30);
            this.btnNewLocation.Margin = new System.Windows.Forms.Padding(4);
            this.btnNewLocation.Name = "btnNewLocation";
            this.btnNewLocation.Size = new System.Drawing.Size(62, 27);
            this.btnNewLocation.TabIndex = 2;
            this.btnNewLocation.TabStop = false;
            this.btnNewLocation.Tag = "";
            this.btnNewLocation.Text = "...";
            this.btnNewLocation.UseVisualStyleBackColor = true;
            this.btnNewLocation.Click += new System.EventHandler(this.btnNewLocation_Click);
            // 
            // cboLocation
            // 
            this.cboLocation.BackColor = System.Drawing.SystemColors.Window;
            this.cboLocation.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.cboLocation.Location = new System.Drawing.Point(563, 28);
            this.cboLocation.Name = "cboLocation";
            this.cboLocation.Size = new System.Drawing.Size(267, 27);
            this.cboLocation.TabIndex = 3;
            // 
            // timeEnd
            // 
            this.timeEnd.Location = new System.Drawing.Point(346, 123);
            this.timeEnd.Mask = "00:00";
            this.timeEnd.Name = "timeEnd";
            this.timeEnd.Size = new System.Drawing.Size(79, 27);
            this.timeEnd.elledorAutoCleanDirty = false;
            this.timeEnd.elledorErrorTextValidationMsg = "";
            this.timeEnd.elledorErrPrvdrBlinkRate = 250;
            this.timeEnd.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.timeEnd.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("timeEnd.elledorErrPrvdrIcon")));
            this.timeEnd.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.timeEnd.elledorErrPrvdrIconAlignmentControl = this.timeEnd;
            this.timeEnd.elledorErrPrvdrIconPadding = 2;
            this.timeEnd.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.timeEnd.elledorIsDirty = false;
            this.timeEnd.elledorIsNullable = true;
            this.timeEnd.elledorModel = "";
            this.timeEnd.elledorReadOnly = false;
            this.timeEnd.elledorTableFieldName = "";
            this.timeEnd.elledorTableName = "";
            this.timeEnd.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.None;
            this.timeEnd.ElledorTextMaskFormat = Enum_MaskFormat.ExcludePromptAndLiterals;
            this.timeEnd.elledorTextMaximum = "";
            this.timeEnd.elledorTextMinimum = "";
            this.timeEnd.elledorTextRegularExpression = "";
            this.timeEnd.elledorTitle = "";
            this.timeEnd.elledorValidateActive = true;
            this.timeEnd.elledorValidateErrorMsg = "";
            this.timeEnd.TabIndex = 13;
            this.timeEnd.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
            this.timeEnd.ValidatingType = typeof(System.DateTime);
            // 
            // timeStart
            // 
            this.timeStart.Location = new System.Drawing.Point(346, 91);
            this.timeStart.Mask = "00:00";
            this.timeStart.Name = "timeStart";
            this.timeStart.Size = new System.Drawing.Size(79, 27);
            this.timeStart.elledorAutoCleanDirty = false;
            this.timeStart.elledorErrorTextValidationMsg = "";
            this.timeStart.elledorErrPrvdrBlinkRate = 250;
            this.timeStart.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.timeStart.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("timeStart.elledorErrPrvdrIcon")));
            this.timeStart.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.timeStart.elledorErrPrvdrIconAlignmentControl = this.timeStart;
            this.timeStart.elledorErrPrvdrIconPadding = 2;
            this.timeStart.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.timeStart.elledorIsDirty = false;
            this.timeStart.elledorIsNullable = true;
            this.timeStart.elledorModel = "";
            this.timeStart.elledorReadOnly = false;
            this.timeStart.elledorTableFieldName = "";
            this.timeStart.elledorTableName = "";
            this.timeStart.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.None;
            this.timeStart.ElledorTextMaskFormat = Enum_MaskFormat.ExcludePromptAndLiterals;
            this.timeStart.elledorTextMaximum = "";
            this.timeStart.elledorTextMinimum = "";
            this.timeStart.elledorTextRegularExpression = "";
            this.timeStart.elledorTitle = "";
            this.timeStart.elledorValidateActive = true;
            this.timeStart.elledorValidateErrorMsg = "";
            this.timeStart.TabIndex = 10;
            this.timeStart.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
            this.timeStart.ValidatingType = typeof(System.DateTime);
            // 
            // dtEnd
            // 
            this.dtEnd.Checked = false;
            this.dtEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtEnd.Location = new System.Drawing.Point(141, 123);
            this.dtEnd.Name = "dtEnd";
            this.dtEnd.ShowCheckBox = true;
            this.dtEnd.Size = new System.Drawing.Size(179, 27);
            this.dtEnd.elledorAutoCleanDirty = false;
            this.dtEnd.elledorErrPrvdrBlinkRate = 250;
            this.dtEnd.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.dtEnd.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("dtEnd.elledorErrPrvdrIcon")));
            this.dtEnd.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.dtEnd.elledorErrPrvdrIconAlignmentControl = this.dtEnd;
            this.dtEnd.elledorErrPrvdrIconPadding = 2;
            this.dtEnd.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.dtEnd.elledorIsDirty = false;
            this.dtEnd.elledorIsNullable = true;
            this.dtEnd.ElledorMaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtEnd.ElledorMinDate = new System.DateTime(((long)(0)));
            this.dtEnd.elledorModel = "";
            this.dtEnd.elledorReadOnly = false;
            this.dtEnd.elledorTableFieldName = "";
            this.dtEnd.elledorTableName = "";
            this.dtEnd.elledorTitle = "";
            this.dtEnd.elledorValidateActive = true;
            this.dtEnd.elledorValidateErrorMsg = "";
            this.dtEnd.TabIndex = 12;
            this.dtEnd.Value = new System.DateTime(((long)(0)));
            this.dtEnd.ValueChanged += new System.EventHandler(this.dtEnd_ValueChanged);
            this.dtEnd.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dtEnd_MouseUp);
            this.dtEnd.EnabledChanged += new System.EventHandler(this.dtEnd_EnabledChanged);
            // 
            // dtStart
            // 
            this.dtStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtStart.Location = new System.Drawing.Point(141, 91);
            this.dtStart.Name = "dtStart";
            this.dtStart.ShowCheckBox = true;
            this.dtStart.Size = new System.Drawing.Size(179, 27);
            this.dtStart.elledorAutoCleanDirty = false;
            this.dtStart.elledorErrPrvdrBlinkRate = 250;
            this.dtStart.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.dtStart.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("dtStart.elledorErrPrvdrIcon")));
            this.dtStart.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.dtStart.elledorErrPrvdrIconAlignmentControl = this.dtStart;
            this.dtStart.elledorErrPrvdrIconPadding = 2;
            this.dtStart.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.dtStart.elledorIsDirty = false;
            this.dtStart.elledorIsNullable = true;
            this.dtStart.ElledorMaxDate = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dtStart.ElledorMinDate = new System.DateTime(((long)(0)));
            this.dtStart.elledorModel = "";
            this.dtStart.elledorReadOnly = false;
            this.dtStart.elledorTableFieldName = "";
            this.dtStart.elledorTableName = "";
            this.dtStart.elledorTitle = "";
            this.dtStart.elledorValidateActive = true;
            this.dtStart.elledorValidateErrorMsg = "";
            this.dtStart.TabIndex = 9;
            this.dtStart.Value = new System.DateTime(2007, 12, 9, 18, 41, 16, 206);
            // 
            // cboType
            // 
            this.cboType.DataSource = null;
            this.cboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboType.FormattingEnabled = true;
            this.cboType.Location = new System.Drawing.Point(563, 60);
            this.cboType.Margin = new System.Windows.Forms.Padding(4);
            this.cboType.Name = "cboType";
            this.cboType.Size = new System.Drawing.Size(355, 27);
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
            this.cboType.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.None;
            this.cboType.elledorTextMaximum = "";
            this.cboType.elledorTextMinimum = "";
            this.cboType.elledorTextRegularExpression = "";
            this.cboType.elledorTitle = "";
            this.cboType.elledorValidateActive = true;
            this.cboType.elledorValidateErrorMsg = "";
            this.cboType.TabIndex = 7;
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(141, 60);
            this.txtName.Margin = new System.Windows.Forms.Padding(4);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(284, 27);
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
            this.txtName.TabIndex = 5;
            // 
            // txtRunNumber
            // 
            this.txtRunNumber.Location = new System.Drawing.Point(141, 0);
            this.txtRunNumber.Margin = new System.Windows.Forms.Padding(4);
            this.txtRunNumber.Name = "txtRunNumber";
            this.txtRunNumber.Size = new System.Drawing.Size(284, 27);
            this.txtRunNumber.elledorAutoCleanDirty = false;
            this.txtRunNumber.elledorErrorTextValidationMsg = "";
            this.txtRunNumber.elledorErrPrvdrBlinkRate = 250;
            this.txtRunNumber.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.txtRunNumber.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("txtRunNumber.elledorErrPrvdrIcon")));
            this.txtRunNumber.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.txtRunNumber.elledorErrPrvdrIconAlignmentControl = this.txtRunNumber;
            this.txtRunNumber.elledorErrPrvdrIconPadding = 2;
            this.txtRunNumber.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.txtRunNumber.elledorIsDirty = false;
            this.txtRunNumber.elledorIsNullable = true;
            this.txtRunNumber.elledorModel = "";
            this.txtRunNumber.elledorReadOnly = false;
            this.txtRunNumber.elledorTableFieldName = "";
            this.txtRunNumber.elledorTableName = "";
            this.txtRunNumber.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.None;
            this.txtRunNumber.elledorTextMaximum = "";
            this.txtRunNumber.elledorTextMinimum = "";
            this.txtRunNumber.elledorTextRegularExpression = "";
            this.txtRunNumber.elledorTitle = "";
            this.txtRunNumber.elledorValidateActive = true;
            this.txtRunNumber.elledorValidateErrorMsg = "";
            this.txtRunNumber.TabIndex = 15;
            // 
            // cboOrganization
            // 
            this.cboOrganization.BackColor = System.Drawing.SystemColors.Window;
            this.cboOrganization.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.cboOrganization.Location = new System.Drawing.Point(141, 30);
            this.cboOrganization.Name = "cboOrganization";
            this.cboOrganization.Size = new System.Drawing.Size(284, 27);
            this.cboOrganization.TabIndex = 1;
            // 
            // btnTemplate
            // 
            this.btnTemplate.Location = new System.Drawing.Point(855, 92);
            this.btnTemplate.Margin = new System.Windows.Forms.Padding(4);
            this.btnTemplate.Name = "btnTemplate";
            this.btnTemplate.Size = new System.Drawing.Size(62, 27);
            this.btnTemplate.TabIndex = 18;
            this.btnTemplate.TabStop = false;
            this.btnTemplate.Tag = "";
            this.btnTemplate.Text = "...";
            this.btnTemplate.UseVisualStyleBackColor = true;
            this.btnTemplate.Visible = false;
            this.btnTemplate.Click += new System.EventHandler(this.btnTemplate_Click);
            // 
            // cboTemplate
            // 
            this.cboTemplate.BackColor = System.Drawing.SystemColors.Window;
            this.cboTemplate.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.cboTemplate.Enabled = false;
            this.cboTemplate.Location = new System.Drawing.Point(564, 93);
            this.cboTemplate.Name = "cboTemplate";
            this.cboTemplate.Size = new System.Drawing.Size(267, 27);
            this.cboTemplate.TabIndex = 20;
            this.cboTemplate.Visible = false;
            // 
            // lblTemplate
            // 
            this.lblTemplate.Location = new System.Drawing.Point(440, 93);
            this.lblTemplate.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTemplate.Name = "lblTemplate";
            this.lblTemplate.Size = new System.Drawing.Size(105, 28);
            this.lblTemplate.TabIndex = 19;
            this.lblTemplate.Text = "Template";
            this.lblTemplate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblTemplate.Visible = false;
            // 
            // IncidentEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cboTemplate);
            this.Controls.Add(this.lblTemplate);
            this.Controls.Add(this.btnTemplate);
            this.Controls.Add(this.cboOrganization);
            this.Controls.Add(this.timeEnd);
            this.Controls.Add(this.timeStart);
            this.Controls.Add(this.cboLocation);
            this.Controls.Add(this.dtEnd);
            this.Controls.Add(this.dtStart);
            this.Controls.Add(this.btnNewLocation);
            this.Controls.Add(this.lblLocation);
            this.Controls.Add(this.lblOrganization);
            this.Controls.Add(this.cboType);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.lblEndDate);
            this.Controls.Add(this.lblStartDate);
            this.Controls.Add(this.chkIsTraining);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtRunNumber);
            this.Controls.Add(this.lblRunNumber);
            this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "IncidentEdit";
            this.Size = new System.Drawing.Size(926, 153);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Elledor.UIControls.Windows.Controls.ElledorTextBox txtName;
        private System.Windows.Forms.Label lblName;
        private Elledor.UIControls.Windows.Controls.ElledorTextBox txtRunNumber;
        private System.Windows.Forms.Label lblRunNumber;
        private System.Windows.Forms.CheckBox chkIsTraining;
        private System.Windows.Forms.Label lblEndDate;
        private System.Windows.Forms.Label lblStartDate;
        private Elledor.UIControls.Windows.Controls.ElledorComboBox cboType;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.Label lblOrganization;
        private System.Windows.Forms.Label lblLocation;
        private System.Windows.Forms.Button btnNewLocation;
        private Elledor.UIControls.Windows.Controls.ElledorDateTimePicker dtStart;
        private Elledor.UIControls.Windows.Controls.ElledorDateTimePicker dtEnd;
        private System.Windows.Forms.Label cboLocation;
        private Elledor.UIControls.Windows.Controls.ElledorMaskedTextBox timeStart;
        private Elledor.UIControls.Windows.Controls.ElledorMaskedTextBox timeEnd;
        private System.Windows.Forms.Label cboOrganization;
        private System.Windows.Forms.Button btnTemplate;
        private System.Windows.Forms.Label cboTemplate;
        private System.Windows.Forms.Label lblTemplate;
    }
}
