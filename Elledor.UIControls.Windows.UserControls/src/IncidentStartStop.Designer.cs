namespace Elledor.UIControls.Windows.UserControls.Incident
{
    partial class IncidentStartStop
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IncidentStartStop));
            this.gbIncident = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnIncidentStart = new System.Windows.Forms.Button();
            this.txtName = new Elledor.UIControls.Windows.Controls.ElledorTextBox();
            this.txtCount = new Elledor.UIControls.Windows.Controls.ElledorTextBox();
            this.lblParCount = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.lblNumber = new System.Windows.Forms.Label();
            this.txtNumber = new Elledor.UIControls.Windows.Controls.ElledorTextBox();
            this.gbIncident.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbIncident
            // 
            this.gbIncident.Controls.Add(this.tableLayoutPanel1);
            this.gbIncident.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbIncident.Location = new System.Drawing.Point(0, 0);
            this.gbIncident.Name = "gbIncident";
            this.gbIncident.Padding = new System.Windows.Forms.Padding(4, 4, 4, 5);
            this.gbIncident.Size = new System.Drawing.Size(648, 123);
            this.gbIncident.TabIndex = 1;
            this.gbIncident.TabStop = false;
            this.gbIncident.Text = "Incident Information";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 106F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 93F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 103F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 86F));
            this.tableLayoutPanel1.Controls.Add(this.btnIncidentStart, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtName, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtCount, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblParCount, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblNumber, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtNumber, 2, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(4, 23);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(3);
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(640, 95);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // btnIncidentStart
            // 
            this.btnIncidentStart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnIncidentStart.Location = new System.Drawing.Point(7, 8);
            this.btnIncidentStart.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnIncidentStart.Name = "btnIncidentStart";
            this.tableLayoutPanel1.SetRowSpan(this.btnIncidentStart, 2);
            this.btnIncidentStart.Size = new System.Drawing.Size(98, 79);
            this.btnIncidentStart.TabIndex = 0;
            this.btnIncidentStart.Text = "Start";
            this.btnIncidentStart.UseVisualStyleBackColor = true;
            this.btnIncidentStart.Click += new System.EventHandler(this.btnIncidentStart_Click);
            // 
            // txtName
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.txtName, 3);
            this.txtName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtName.Location = new System.Drawing.Point(206, 8);
            this.txtName.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(427, 26);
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
            this.txtName.elledorTextContentType = default(Elledor.App.Common.Validate.ContentValidationType);
            this.txtName.elledorTextMaximum = "";
            this.txtName.elledorTextMinimum = "";
            this.txtName.elledorTextRegularExpression = "";
            this.txtName.elledorTitle = "";
            this.txtName.elledorValidateActive = true;
            this.txtName.elledorValidateErrorMsg = "";
            this.txtName.TabIndex = 4;
            // 
            // txtCount
            // 
            this.txtCount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtCount.Location = new System.Drawing.Point(555, 52);
            this.txtCount.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtCount.Name = "txtCount";
            this.txtCount.Size = new System.Drawing.Size(78, 26);
            this.txtCount.elledorAutoCleanDirty = false;
            this.txtCount.elledorErrorTextValidationMsg = "";
            this.txtCount.elledorErrPrvdrBlinkRate = 250;
            this.txtCount.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.txtCount.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("txtCount.elledorErrPrvdrIcon")));
            this.txtCount.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.txtCount.elledorErrPrvdrIconAlignmentControl = this.txtCount;
            this.txtCount.elledorErrPrvdrIconPadding = 2;
            this.txtCount.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.txtCount.elledorIsDirty = false;
            this.txtCount.elledorIsNullable = true;
            this.txtCount.elledorModel = "";
            this.txtCount.elledorReadOnly = false;
            this.txtCount.elledorTableFieldName = "";
            this.txtCount.elledorTableName = "";
            this.txtCount.elledorTextContentType = default(Elledor.App.Common.Validate.ContentValidationType);
            this.txtCount.elledorTextMaximum = "";
            this.txtCount.elledorTextMinimum = "";
            this.txtCount.elledorTextRegularExpression = "";
            this.txtCount.elledorTitle = "";
            this.txtCount.elledorValidateActive = true;
            this.txtCount.elledorValidateErrorMsg = "";
            this.txtCount.TabIndex = 6;
            // 
            // lblParCount
            // 
            this.lblParCount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblParCount.Location = new System.Drawing.Point(452, 47);
            this.lblParCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblParCount.Name = "lblParCount";
            this.lblParCount.Size = new System.Drawing.Size(95, 45);
            this.lblParCount.TabIndex = 3;
            this.lblParCount.Text = "Par Count";
            this.lblParCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblName
            // 
            this.lblName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblName.Location = new System.Drawing.Point(113, 3);
            this.lblName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(85, 44);
            this.lblName.TabIndex = 1;
            this.lblName.Text = "Name";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblNumber
            // 
            this.lblNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNumber.Location = new System.Drawing.Point(113, 47);
            this.lblNumber.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblNumber.Name = "lblNumber";
            this.lblNumber.Size = new System.Drawing.Size(85, 45);
            this.lblNumber.TabIndex = 2;
            this.lblNumber.Text = "Number";
            this.lblNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtNumber
            // 
            this.txtNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtNumber.Location = new System.Drawing.Point(206, 52);
            this.txtNumber.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtNumber.Name = "txtNumber";
            this.txtNumber.Size = new System.Drawing.Size(238, 26);
            this.txtNumber.elledorAutoCleanDirty = false;
            this.txtNumber.elledorErrorTextValidationMsg = "";
            this.txtNumber.elledorErrPrvdrBlinkRate = 250;
            this.txtNumber.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.txtNumber.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("txtNumber.elledorErrPrvdrIcon")));
            this.txtNumber.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.txtNumber.elledorErrPrvdrIconAlignmentControl = this.txtNumber;
            this.txtNumber.elledorErrPrvdrIconPadding = 2;
            this.txtNumber.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.txtNumber.elledorIsDirty = false;
            this.txtNumber.elledorIsNullable = true;
            this.txtNumber.elledorModel = "";
            this.txtNumber.elledorReadOnly = false;
            this.txtNumber.elledorTableFieldName = "";
            this.txtNumber.elledorTableName = "";
            this.txtNumber.elledorTextContentType = default(Elledor.App.Common.Validate.ContentValidationType);
            this.txtNumber.elledorTextMaximum = "";
            this.txtNumber.elledorTextMinimum = "";
            this.txtNumber.elledorTextRegularExpression = "";
            this.txtNumber.elledorTitle = "";
            this.txtNumber.elledorValidateActive = true;
            this.txtNumber.elledorValidateErrorMsg = "";
            this.txtNumber.TabIndex = 5;
            // 
            // IncidentStartStop
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 22F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbIncident);
            this.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "IncidentStartStop";
            this.Size = new System.Drawing.Size(648, 123);
            this.Load += new System.EventHandler(this.IncidentStartStop_Load);
            this.gbIncident.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbIncident;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btnIncidentStart;
        private Elledor.UIControls.Windows.Controls.ElledorTextBox txtName;
        private Elledor.UIControls.Windows.Controls.ElledorTextBox txtCount;
        private System.Windows.Forms.Label lblParCount;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblNumber;
        private Elledor.UIControls.Windows.Controls.ElledorTextBox txtNumber;
    }
}
