namespace Elledor.App.evacTRAX.Controls
{
    partial class EvacueeSummaryControl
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
            this._tableLayout = new System.Windows.Forms.TableLayoutPanel();
            this._lblName = new System.Windows.Forms.Label();
            this._lblGender = new System.Windows.Forms.Label();
            this._lblDOB = new System.Windows.Forms.Label();
            this._lblNameValue = new System.Windows.Forms.Label();
            this._lblGenderValue = new System.Windows.Forms.Label();
            this._lblDOBValue = new System.Windows.Forms.Label();
            this._lblId = new System.Windows.Forms.Label();
            this._lblIDValue = new System.Windows.Forms.Label();
            this._lblRole = new System.Windows.Forms.Label();
            this._lblRoleValue = new System.Windows.Forms.Label();
            this._lblType = new System.Windows.Forms.Label();
            this._lblTypeValue = new System.Windows.Forms.Label();
            this._grpEcacueeSummary = new System.Windows.Forms.GroupBox();
            this._tableLayout.SuspendLayout();
            this._grpEcacueeSummary.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tableLayout
            // 
            this._tableLayout.AutoSize = true;
            this._tableLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableLayout.ColumnCount = 4;
            this._tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableLayout.Controls.Add(this._lblName, 0, 0);
            this._tableLayout.Controls.Add(this._lblGender, 0, 1);
            this._tableLayout.Controls.Add(this._lblDOB, 0, 2);
            this._tableLayout.Controls.Add(this._lblNameValue, 1, 0);
            this._tableLayout.Controls.Add(this._lblGenderValue, 1, 1);
            this._tableLayout.Controls.Add(this._lblDOBValue, 1, 2);
            this._tableLayout.Controls.Add(this._lblId, 2, 2);
            this._tableLayout.Controls.Add(this._lblIDValue, 3, 2);
            this._tableLayout.Controls.Add(this._lblRole, 2, 1);
            this._tableLayout.Controls.Add(this._lblRoleValue, 3, 1);
            this._tableLayout.Controls.Add(this._lblType, 2, 0);
            this._tableLayout.Controls.Add(this._lblTypeValue, 3, 0);
            this._tableLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this._tableLayout.Location = new System.Drawing.Point(3, 16);
            this._tableLayout.Name = "_tableLayout";
            this._tableLayout.RowCount = 3;
            this._tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayout.Size = new System.Drawing.Size(103, 39);
            this._tableLayout.TabIndex = 0;
            // 
            // _lblName
            // 
            this._lblName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblName.AutoSize = true;
            this._lblName.Location = new System.Drawing.Point(3, 0);
            this._lblName.Name = "_lblName";
            this._lblName.Size = new System.Drawing.Size(38, 13);
            this._lblName.TabIndex = 0;
            this._lblName.Text = "Name:";
            // 
            // _lblGender
            // 
            this._lblGender.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblGender.AutoSize = true;
            this._lblGender.Location = new System.Drawing.Point(3, 13);
            this._lblGender.Name = "_lblGender";
            this._lblGender.Size = new System.Drawing.Size(45, 13);
            this._lblGender.TabIndex = 1;
            this._lblGender.Text = "Gender:";
            // 
            // _lblDOB
            // 
            this._lblDOB.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblDOB.AutoSize = true;
            this._lblDOB.Location = new System.Drawing.Point(3, 26);
            this._lblDOB.Name = "_lblDOB";
            this._lblDOB.Size = new System.Drawing.Size(33, 13);
            this._lblDOB.TabIndex = 2;
            this._lblDOB.Text = "DOB:";
            // 
            // _lblNameValue
            // 
            this._lblNameValue.AutoEllipsis = true;
            this._lblNameValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblNameValue.Location = new System.Drawing.Point(54, 0);
            this._lblNameValue.Name = "_lblNameValue";
            this._lblNameValue.Size = new System.Drawing.Size(1, 13);
            this._lblNameValue.TabIndex = 3;
            // 
            // _lblGenderValue
            // 
            this._lblGenderValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblGenderValue.AutoSize = true;
            this._lblGenderValue.Location = new System.Drawing.Point(54, 13);
            this._lblGenderValue.Name = "_lblGenderValue";
            this._lblGenderValue.Size = new System.Drawing.Size(0, 13);
            this._lblGenderValue.TabIndex = 4;
            // 
            // _lblDOBValue
            // 
            this._lblDOBValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblDOBValue.AutoSize = true;
            this._lblDOBValue.Location = new System.Drawing.Point(54, 26);
            this._lblDOBValue.Name = "_lblDOBValue";
            this._lblDOBValue.Size = new System.Drawing.Size(0, 13);
            this._lblDOBValue.TabIndex = 5;
            // 
            // _lblId
            // 
            this._lblId.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblId.AutoSize = true;
            this._lblId.Location = new System.Drawing.Point(60, 26);
            this._lblId.Name = "_lblId";
            this._lblId.Size = new System.Drawing.Size(21, 13);
            this._lblId.TabIndex = 6;
            this._lblId.Text = "ID:";
            // 
            // _lblIDValue
            // 
            this._lblIDValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblIDValue.AutoSize = true;
            this._lblIDValue.Location = new System.Drawing.Point(100, 26);
            this._lblIDValue.Name = "_lblIDValue";
            this._lblIDValue.Size = new System.Drawing.Size(0, 13);
            this._lblIDValue.TabIndex = 7;
            // 
            // _lblRole
            // 
            this._lblRole.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblRole.AutoSize = true;
            this._lblRole.Location = new System.Drawing.Point(60, 13);
            this._lblRole.Name = "_lblRole";
            this._lblRole.Size = new System.Drawing.Size(32, 13);
            this._lblRole.TabIndex = 10;
            this._lblRole.Text = "Role:";
            // 
            // _lblRoleValue
            // 
            this._lblRoleValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblRoleValue.AutoSize = true;
            this._lblRoleValue.Location = new System.Drawing.Point(100, 13);
            this._lblRoleValue.Name = "_lblRoleValue";
            this._lblRoleValue.Size = new System.Drawing.Size(0, 13);
            this._lblRoleValue.TabIndex = 11;
            // 
            // _lblType
            // 
            this._lblType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblType.AutoSize = true;
            this._lblType.Location = new System.Drawing.Point(60, 0);
            this._lblType.Name = "_lblType";
            this._lblType.Size = new System.Drawing.Size(34, 13);
            this._lblType.TabIndex = 12;
            this._lblType.Text = "Type:";
            // 
            // _lblTypeValue
            // 
            this._lblTypeValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblTypeValue.AutoSize = true;
            this._lblTypeValue.Location = new System.Drawing.Point(100, 0);
            this._lblTypeValue.Name = "_lblTypeValue";
            this._lblTypeValue.Size = new System.Drawing.Size(0, 13);
            this._lblTypeValue.TabIndex = 13;
            // 
            // _grpEcacueeSummary
            // 
            this._grpEcacueeSummary.AutoSize = true;
            this._grpEcacueeSummary.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._grpEcacueeSummary.Controls.Add(this._tableLayout);
            this._grpEcacueeSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this._grpEcacueeSummary.Location = new System.Drawing.Point(0, 0);
            this._grpEcacueeSummary.Name = "_grpEcacueeSummary";
            this._grpEcacueeSummary.Size = new System.Drawing.Size(109, 58);
            this._grpEcacueeSummary.TabIndex = 1;
            this._grpEcacueeSummary.TabStop = false;
            this._grpEcacueeSummary.Text = "Evacuee Summary";
            // 
            // EvacueeSummaryControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._grpEcacueeSummary);
            this.Name = "EvacueeSummaryControl";
            this.Size = new System.Drawing.Size(109, 58);
            this._tableLayout.ResumeLayout(false);
            this._tableLayout.PerformLayout();
            this._grpEcacueeSummary.ResumeLayout(false);
            this._grpEcacueeSummary.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _tableLayout;
        private System.Windows.Forms.Label _lblName;
        private System.Windows.Forms.Label _lblGender;
        private System.Windows.Forms.Label _lblDOB;
        private System.Windows.Forms.Label _lblNameValue;
        private System.Windows.Forms.Label _lblGenderValue;
        private System.Windows.Forms.Label _lblDOBValue;
        private System.Windows.Forms.Label _lblId;
        private System.Windows.Forms.Label _lblIDValue;
        private System.Windows.Forms.GroupBox _grpEcacueeSummary;
        private System.Windows.Forms.Label _lblRole;
        private System.Windows.Forms.Label _lblRoleValue;
        private System.Windows.Forms.Label _lblType;
        private System.Windows.Forms.Label _lblTypeValue;
    }
}
