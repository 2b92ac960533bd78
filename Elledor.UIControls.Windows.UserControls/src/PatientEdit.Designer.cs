namespace Elledor.UIControls.Windows.UserControls.Incident
{
    partial class PatientEdit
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PatientEdit));
            this.lblTriage = new System.Windows.Forms.Label();
            this.lblFirstName = new System.Windows.Forms.Label();
            this.lblLastName = new System.Windows.Forms.Label();
            this.lblGender = new System.Windows.Forms.Label();
            this.lblClass = new System.Windows.Forms.Label();
            this.lblIdentityCode = new System.Windows.Forms.Label();
            this.lblBirthDate = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.txtIdentityCode = new Elledor.UIControls.Windows.Controls.ElledorTextBox();
            this.cboClass = new Elledor.UIControls.Windows.Controls.ElledorComboBox();
            this.cboGender = new Elledor.UIControls.Windows.Controls.ElledorComboBox();
            this.cboTriage = new Elledor.UIControls.Windows.Controls.ElledorComboBox();
            this.txtFirstName = new Elledor.UIControls.Windows.Controls.ElledorTextBox();
            this.txtLastName = new Elledor.UIControls.Windows.Controls.ElledorTextBox();
            this.dtDOB = new Elledor.UIControls.Windows.Controls.ElledorDateTimePicker();
            this.SuspendLayout();
            // 
            // lblTriage
            // 
            this.lblTriage.ForeColor = System.Drawing.Color.Red;
            this.lblTriage.Location = new System.Drawing.Point(0, 105);
            this.lblTriage.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTriage.Name = "lblTriage";
            this.lblTriage.Size = new System.Drawing.Size(99, 22);
            this.lblTriage.TabIndex = 11;
            this.lblTriage.Text = "*Triage";
            this.lblTriage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblFirstName
            // 
            this.lblFirstName.Location = new System.Drawing.Point(420, 35);
            this.lblFirstName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFirstName.Name = "lblFirstName";
            this.lblFirstName.Size = new System.Drawing.Size(114, 22);
            this.lblFirstName.TabIndex = 13;
            this.lblFirstName.Text = "First Name";
            this.lblFirstName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblLastName
            // 
            this.lblLastName.Location = new System.Drawing.Point(0, 35);
            this.lblLastName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLastName.Name = "lblLastName";
            this.lblLastName.Size = new System.Drawing.Size(99, 22);
            this.lblLastName.TabIndex = 9;
            this.lblLastName.Text = "Last Name";
            this.lblLastName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblGender
            // 
            this.lblGender.Location = new System.Drawing.Point(0, 70);
            this.lblGender.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblGender.Name = "lblGender";
            this.lblGender.Size = new System.Drawing.Size(99, 22);
            this.lblGender.TabIndex = 10;
            this.lblGender.Text = "Gender";
            this.lblGender.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblClass
            // 
            this.lblClass.Location = new System.Drawing.Point(420, 105);
            this.lblClass.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblClass.Name = "lblClass";
            this.lblClass.Size = new System.Drawing.Size(114, 22);
            this.lblClass.TabIndex = 15;
            this.lblClass.Text = "Class";
            this.lblClass.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblIdentityCode
            // 
            this.lblIdentityCode.ForeColor = System.Drawing.Color.Red;
            this.lblIdentityCode.Location = new System.Drawing.Point(0, 0);
            this.lblIdentityCode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblIdentityCode.Name = "lblIdentityCode";
            this.lblIdentityCode.Size = new System.Drawing.Size(99, 29);
            this.lblIdentityCode.TabIndex = 8;
            this.lblIdentityCode.Text = "*ID";
            this.lblIdentityCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblBirthDate
            // 
            this.lblBirthDate.Location = new System.Drawing.Point(420, 70);
            this.lblBirthDate.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBirthDate.Name = "lblBirthDate";
            this.lblBirthDate.Size = new System.Drawing.Size(114, 22);
            this.lblBirthDate.TabIndex = 14;
            this.lblBirthDate.Text = "Birth Date";
            this.lblBirthDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Victim.Priority0.Dagger.ico");
            this.imageList1.Images.SetKeyName(1, "Victim.Priority1.Rabbit.ico");
            this.imageList1.Images.SetKeyName(2, "Victim.Priority2.Turtle.ico");
            this.imageList1.Images.SetKeyName(3, "Victim.Priority3.Ambulance.ico");
            this.imageList1.Images.SetKeyName(4, "Victim.Priority4.White.ico");
            // 
            // txtIdentityCode
            // 
            this.txtIdentityCode.Location = new System.Drawing.Point(107, 0);
            this.txtIdentityCode.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtIdentityCode.Name = "txtIdentityCode";
            this.txtIdentityCode.Size = new System.Drawing.Size(278, 26);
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
            this.txtIdentityCode.TabIndex = 0;
            // 
            // cboClass
            // 
            this.cboClass.DataSource = null;
            this.cboClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboClass.FormattingEnabled = true;
            this.cboClass.Location = new System.Drawing.Point(542, 105);
            this.cboClass.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cboClass.Name = "cboClass";
            this.cboClass.Size = new System.Drawing.Size(278, 30);
            this.cboClass.elledorAutoCleanDirty = false;
            this.cboClass.elledorColorBackgroundMember = "";
            this.cboClass.elledorColorForgroundMember = "";
            this.cboClass.elledorErrorMaxSelected = "";
            this.cboClass.elledorErrorMinSelected = "";
            this.cboClass.elledorErrorTextValidationMsg = "";
            this.cboClass.elledorErrPrvdrBlinkRate = 250;
            this.cboClass.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.cboClass.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("cboClass.elledorErrPrvdrIcon")));
            this.cboClass.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.cboClass.elledorErrPrvdrIconAlignmentControl = this.cboClass;
            this.cboClass.elledorErrPrvdrIconPadding = 2;
            this.cboClass.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.cboClass.elledorInValidValues = new string[0];
            this.cboClass.elledorIsDirty = false;
            this.cboClass.elledorIsNullable = true;
            this.cboClass.elledorModel = "";
            this.cboClass.elledorReadOnly = false;
            this.cboClass.elledorSelectedMax = -1;
            this.cboClass.elledorSelectedMin = 0;
            this.cboClass.elledorSelectedValues = new string[0];
            this.cboClass.elledorTableFieldName = "";
            this.cboClass.elledorTableName = "";
            this.cboClass.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.None;
            this.cboClass.elledorTextMaximum = "";
            this.cboClass.elledorTextMinimum = "";
            this.cboClass.elledorTextRegularExpression = "";
            this.cboClass.elledorTitle = "";
            this.cboClass.elledorValidateActive = true;
            this.cboClass.elledorValidateErrorMsg = "";
            this.cboClass.TabIndex = 7;
            // 
            // cboGender
            // 
            this.cboGender.DataSource = null;
            this.cboGender.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGender.FormattingEnabled = true;
            this.cboGender.Location = new System.Drawing.Point(107, 70);
            this.cboGender.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cboGender.Name = "cboGender";
            this.cboGender.Size = new System.Drawing.Size(278, 30);
            this.cboGender.elledorAutoCleanDirty = false;
            this.cboGender.elledorColorBackgroundMember = "";
            this.cboGender.elledorColorForgroundMember = "";
            this.cboGender.elledorErrorMaxSelected = "";
            this.cboGender.elledorErrorMinSelected = "";
            this.cboGender.elledorErrorTextValidationMsg = "";
            this.cboGender.elledorErrPrvdrBlinkRate = 250;
            this.cboGender.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.cboGender.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("cboGender.elledorErrPrvdrIcon")));
            this.cboGender.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.cboGender.elledorErrPrvdrIconAlignmentControl = this.cboGender;
            this.cboGender.elledorErrPrvdrIconPadding = 2;
            this.cboGender.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.cboGender.elledorInValidValues = new string[0];
            this.cboGender.elledorIsDirty = false;
            this.cboGender.elledorIsNullable = true;
            this.cboGender.elledorModel = "";
            this.cboGender.elledorReadOnly = false;
            this.cboGender.elledorSelectedMax = -1;
            this.cboGender.elledorSelectedMin = 0;
            this.cboGender.elledorSelectedValues = new string[0];
            this.cboGender.elledorTableFieldName = "";
            this.cboGender.elledorTableName = "";
            this.cboGender.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.None;
            this.cboGender.elledorTextMaximum = "";
            this.cboGender.elledorTextMinimum = "";
            this.cboGender.elledorTextRegularExpression = "";
            this.cboGender.elledorTitle = "";
            this.cboGender.elledorValidateActive = true;
            this.cboGender.elledorValidateErrorMsg = "";
            this.cboGender.TabIndex = 4;
            // 
            // cboTriage
            // 
            this.cboTriage.DataSource = null;
            this.cboTriage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTriage.FormattingEnabled = true;
            this.cboTriage.Location = new System.Drawing.Point(107, 105);
            this.cboTriage.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cboTriage.Name = "cboTriage";
            this.cboTriage.Size = new System.Drawing.Size(278, 30);
            this.cboTriage.elledorAutoCleanDirty = false;
            this.cboTriage.elledorColorBackgroundMember = "";
            this.cboTriage.elledorColorForgroundMember = "";
            this.cboTriage.elledorErrorMaxSelected = "";
            this.cboTriage.elledorErrorMinSelected = "";
            this.cboTriage.elledorErrorTextValidationMsg = "";
            this.cboTriage.elledorErrPrvdrBlinkRate = 250;
            this.cboTriage.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.cboTriage.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("cboTriage.elledorErrPrvdrIcon")));
            this.cboTriage.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleLeft;
            this.cboTriage.elledorErrPrvdrIconAlignmentControl = this.cboTriage;
            this.cboTriage.elledorErrPrvdrIconPadding = 2;
            this.cboTriage.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.cboTriage.elledorInValidValues = new string[0];
            this.cboTriage.elledorIsDirty = false;
            this.cboTriage.elledorIsNullable = true;
            this.cboTriage.elledorModel = "";
            this.cboTriage.elledorReadOnly = false;
            this.cboTriage.elledorSelectedMax = -1;
            this.cboTriage.elledorSelectedMin = 0;
            this.cboTriage.elledorSelectedValues = new string[0];
            this.cboTriage.elledorTableFieldName = "";
            this.cboTriage.elledorTableName = "";
            this.cboTriage.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.None;
            this.cboTriage.elledorTextMaximum = "";
            this.cboTriage.elledorTextMinimum = "";
            this.cboTriage.elledorTextRegularExpression = "";
            this.cboTriage.elledorTitle = "";
            this.cboTriage.elledorValidateActive = true;
            this.cboTriage.elledorValidateErrorMsg = "";
            this.cboTriage.TabIndex = 6;
            this.cboTriage.Enter += new System.EventHandler(this.cboTriage_Enter);
            // 
            // txtFirstName
            // 
            this.txtFirstName.Location = new System.Drawing.Point(542, 35);
            this.txtFirstName.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.Size = new System.Drawing.Size(278, 26);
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
            this.txtFirstName.TabIndex = 3;
            // 
            // txtLastName
            // 
            this.txtLastName.Location = new System.Drawing.Point(107, 35);
            this.txtLastName.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtLastName.Name = "txtLastName";
            this.txtLastName.Size = new System.Drawing.Size(278, 26);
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
            this.txtLastName.TabIndex = 2;
            // 
            // dtDOB
            // 
            this.dtDOB.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtDOB.Location = new System.Drawing.Point(542, 70);
            this.dtDOB.Name = "dtDOB";
            this.dtDOB.ShowCheckBox = true;
            this.dtDOB.Size = new System.Drawing.Size(278, 26);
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
            this.dtDOB.ElledorMinDate = new System.DateTime(((long)(0)));
            this.dtDOB.elledorModel = "";
            this.dtDOB.elledorReadOnly = false;
            this.dtDOB.elledorTableFieldName = "";
            this.dtDOB.elledorTableName = "";
            this.dtDOB.elledorTitle = "";
            this.dtDOB.elledorValidateActive = true;
            this.dtDOB.elledorValidateErrorMsg = "";
            this.dtDOB.TabIndex = 5;
            this.dtDOB.Value = new System.DateTime(2008, 2, 15, 15, 16, 3, 114);
            // 
            // PatientEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 22F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.dtDOB);
            this.Controls.Add(this.lblBirthDate);
            this.Controls.Add(this.txtIdentityCode);
            this.Controls.Add(this.lblIdentityCode);
            this.Controls.Add(this.cboClass);
            this.Controls.Add(this.lblClass);
            this.Controls.Add(this.cboGender);
            this.Controls.Add(this.lblGender);
            this.Controls.Add(this.cboTriage);
            this.Controls.Add(this.txtFirstName);
            this.Controls.Add(this.txtLastName);
            this.Controls.Add(this.lblTriage);
            this.Controls.Add(this.lblFirstName);
            this.Controls.Add(this.lblLastName);
            this.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "PatientEdit";
            this.Size = new System.Drawing.Size(826, 141);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTriage;
        private System.Windows.Forms.Label lblFirstName;
        private System.Windows.Forms.Label lblLastName;
        private Elledor.UIControls.Windows.Controls.ElledorTextBox txtLastName;
        private Elledor.UIControls.Windows.Controls.ElledorTextBox txtFirstName;
        private Elledor.UIControls.Windows.Controls.ElledorComboBox cboTriage;
        private Elledor.UIControls.Windows.Controls.ElledorComboBox cboGender;
        private System.Windows.Forms.Label lblGender;
        private Elledor.UIControls.Windows.Controls.ElledorComboBox cboClass;
        private System.Windows.Forms.Label lblClass;
        private Elledor.UIControls.Windows.Controls.ElledorTextBox txtIdentityCode;
        private System.Windows.Forms.Label lblIdentityCode;
        private System.Windows.Forms.Label lblBirthDate;
        private System.Windows.Forms.ImageList imageList1;
        private Elledor.UIControls.Windows.Controls.ElledorDateTimePicker dtDOB;
    }
}
