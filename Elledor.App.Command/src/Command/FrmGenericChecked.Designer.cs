namespace Elledor.App.Command
{
    partial class FrmGenericChecked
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmGenericChecked));
            this._lvItemList = new Elledor.UIControls.Windows.Controls.ElledorListView();
            this._cboFilter = new Elledor.UIControls.Windows.Controls.ElledorComboBox();
            this._btnSelect = new System.Windows.Forms.Button();
            this._btnClearFilter = new System.Windows.Forms.Button();
            this._toolbarLayout = new System.Windows.Forms.TableLayoutPanel();
            this._hvrBack = new Elledor.UIControls.Windows.Controls.HoverButton();
            this._hvrSave = new Elledor.UIControls.Windows.Controls.HoverButton();
            this._hvrSelectAll = new Elledor.UIControls.Windows.Controls.HoverButton();
            this._hvrDeselectAll = new Elledor.UIControls.Windows.Controls.HoverButton();
            this._pbxTitle = new System.Windows.Forms.PictureBox();
            this._contentLayout = new System.Windows.Forms.TableLayoutPanel();
            this._lblFilterBy = new System.Windows.Forms.Label();
            this._toolbarLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbxTitle)).BeginInit();
            this._contentLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lvItemList
            // 
            this._contentLayout.SetColumnSpan(this._lvItemList, 4);
            this._lvItemList.DisplayMember = new string[0];
            this._lvItemList.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lvItemList.Font = new System.Drawing.Font("Tahoma", 10F);
            this._lvItemList.Location = new System.Drawing.Point(0, 39);
            this._lvItemList.Margin = new System.Windows.Forms.Padding(0);
            this._lvItemList.Name = "_lvItemList";
            this._lvItemList.Size = new System.Drawing.Size(603, 350);
            this._lvItemList.elledorAutoCleanDirty = false;
            this._lvItemList.elledorCheckedMax = -1;
            this._lvItemList.elledorCheckedMin = 0;
            this._lvItemList.elledorCheckedValues = new string[0];
            this._lvItemList.elledorColorBackgroundMember = "";
            this._lvItemList.elledorColorForgroundMember = "";
            this._lvItemList.elledorColumnAutoSize = false;
            this._lvItemList.elledorErrorMaxChecked = "";
            this._lvItemList.elledorErrorMaxSelected = "";
            this._lvItemList.elledorErrorMinChecked = "";
            this._lvItemList.elledorErrorMinSelected = "";
            this._lvItemList.elledorErrPrvdrBlinkRate = 250;
            this._lvItemList.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this._lvItemList.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("_lvItemList.elledorErrPrvdrIcon")));
            this._lvItemList.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this._lvItemList.elledorErrPrvdrIconAlignmentControl = this._lvItemList;
            this._lvItemList.elledorErrPrvdrIconPadding = 2;
            this._lvItemList.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this._lvItemList.elledorImageIndexFieldName = "";
            this._lvItemList.elledorInValidValues = new string[0];
            this._lvItemList.elledorIsDirty = false;
            this._lvItemList.elledorModel = "";
            this._lvItemList.elledorReadOnly = false;
            this._lvItemList.elledorSelectedMax = -1;
            this._lvItemList.elledorSelectedMin = 0;
            this._lvItemList.elledorSelectedValues = new string[0];
            this._lvItemList.elledorTableFieldName = "";
            this._lvItemList.elledorTableName = "";
            this._lvItemList.elledorTitle = "";
            this._lvItemList.elledorValidateActive = true;
            this._lvItemList.elledorValidateErrorMsg = "";
            this._lvItemList.TabIndex = 5;
            this._lvItemList.UseCompatibleStateImageBehavior = false;
            this._lvItemList.ValueMember = "";
            this._lvItemList.View = System.Windows.Forms.View.Details;
            this._lvItemList.DoubleClick += new System.EventHandler(this._lvItemList_DoubleClick);
            this._lvItemList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this._lvItemList_ColumnClick);
            // 
            // _cboFilter
            // 
            this._cboFilter.DataSource = null;
            this._cboFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this._cboFilter.FormattingEnabled = true;
            this._cboFilter.Location = new System.Drawing.Point(82, 3);
            this._cboFilter.Name = "_cboFilter";
            this._cboFilter.Size = new System.Drawing.Size(308, 30);
            this._cboFilter.elledorAutoCleanDirty = false;
            this._cboFilter.elledorColorBackgroundMember = "";
            this._cboFilter.elledorColorForgroundMember = "";
            this._cboFilter.elledorErrorMaxSelected = "";
            this._cboFilter.elledorErrorMinSelected = "";
            this._cboFilter.elledorErrorTextValidationMsg = "";
            this._cboFilter.elledorErrPrvdrBlinkRate = 250;
            this._cboFilter.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this._cboFilter.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("_cboFilter.elledorErrPrvdrIcon")));
            this._cboFilter.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this._cboFilter.elledorErrPrvdrIconAlignmentControl = this._cboFilter;
            this._cboFilter.elledorErrPrvdrIconPadding = 2;
            this._cboFilter.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this._cboFilter.elledorInValidValues = new string[0];
            this._cboFilter.elledorIsDirty = false;
            this._cboFilter.elledorIsNullable = true;
            this._cboFilter.elledorModel = "";
            this._cboFilter.elledorReadOnly = false;
            this._cboFilter.elledorSelectedMax = -1;
            this._cboFilter.elledorSelectedMin = 0;
            this._cboFilter.elledorSelectedValues = new string[0];
            this._cboFilter.elledorTableFieldName = "";
            this._cboFilter.elledorTableName = "";
            this._cboFilter.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.NoContent;
            this._cboFilter.elledorTextMaximum = "";
            this._cboFilter.elledorTextMinimum = "";
            this._cboFilter.elledorTextRegularExpression = "";
            this._cboFilter.elledorTitle = "";
            this._cboFilter.elledorValidateActive = true;
            this._cboFilter.elledorValidateErrorMsg = "";
            this._cboFilter.TabIndex = 1;
            // 
            // _btnSelect
            // 
            this._btnSelect.Location = new System.Drawing.Point(396, 3);
            this._btnSelect.Name = "_btnSelect";
            this._btnSelect.Size = new System.Drawing.Size(84, 33);
            this._btnSelect.TabIndex = 2;
            this._btnSelect.Text = "Select";
            this._btnSelect.UseVisualStyleBackColor = true;
            this._btnSelect.Click += new System.EventHandler(this._btnSelect_Click);
            // 
            // _btnClearFilter
            // 
            this._btnClearFilter.Location = new System.Drawing.Point(486, 3);
            this._btnClearFilter.Name = "_btnClearFilter";
            this._btnClearFilter.Size = new System.Drawing.Size(114, 33);
            this._btnClearFilter.TabIndex = 3;
            this._btnClearFilter.Text = "Clear Filter";
            this._btnClearFilter.UseVisualStyleBackColor = true;
            this._btnClearFilter.Click += new System.EventHandler(this._btnClearFilter_Click);
            // 
            // _toolbarLayout
            // 
            this._toolbarLayout.ColumnCount = 5;
            this._toolbarLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this._toolbarLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this._toolbarLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this._toolbarLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this._toolbarLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._toolbarLayout.Controls.Add(this._hvrBack, 0, 0);
            this._toolbarLayout.Controls.Add(this._hvrSave, 1, 0);
            this._toolbarLayout.Controls.Add(this._hvrSelectAll, 2, 0);
            this._toolbarLayout.Controls.Add(this._hvrDeselectAll, 3, 0);
            this._toolbarLayout.Controls.Add(this._pbxTitle, 4, 0);
            this._toolbarLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this._toolbarLayout.Location = new System.Drawing.Point(5, 5);
            this._toolbarLayout.Name = "_toolbarLayout";
            this._toolbarLayout.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this._toolbarLayout.RowCount = 1;
            this._toolbarLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._toolbarLayout.Size = new System.Drawing.Size(603, 65);
            this._toolbarLayout.TabIndex = 11;
            // 
            // _hvrBack
            // 
            this._hvrBack.Location = new System.Drawing.Point(0, 0);
            this._hvrBack.LookAndFeel = Elledor.UIControls.Windows.Controls.LookAndFeel.NetFramework;
            this._hvrBack.Margin = new System.Windows.Forms.Padding(0);
            this._hvrBack.MouseOutImage = global::Elledor.App.Command.Properties.Resources.BtnBack_Off;
            this._hvrBack.MouseOverImage = global::Elledor.App.Command.Properties.Resources.BtnBack_On;
            this._hvrBack.Name = "_hvrBack";
            this._hvrBack.PreventNotifyDefaultChanges = true;
            this._hvrBack.Size = new System.Drawing.Size(40, 60);
            this._hvrBack.TabIndex = 0;
            this._hvrBack.UseVisualStyleBackColor = true;
            this._hvrBack.Click += new System.EventHandler(this._hvrBack_Click);
            // 
            // _hvrSave
            // 
            this._hvrSave.Location = new System.Drawing.Point(40, 0);
            this._hvrSave.LookAndFeel = Elledor.UIControls.Windows.Controls.LookAndFeel.NetFramework;
            this._hvrSave.Margin = new System.Windows.Forms.Padding(0);
            this._hvrSave.MouseOutImage = global::Elledor.App.Command.Properties.Resources.BtnSave_Off;
            this._hvrSave.MouseOverImage = global::Elledor.App.Command.Properties.Resources.BtnSave_On;
            this._hvrSave.Name = "_hvrSave";
            this._hvrSave.PreventNotifyDefaultChanges = true;
            this._hvrSave.Size = new System.Drawing.Size(40, 60);
            this._hvrSave.TabIndex = 1;
            this._hvrSave.UseVisualStyleBackColor = true;
            this._hvrSave.Click += new System.EventHandler(this._hvrSave_Click);
            // 
            // _hvrSelectAll
            // 
            this._hvrSelectAll.Location = new System.Drawing.Point(80, 0);
            this._hvrSelectAll.LookAndFeel = Elledor.UIControls.Windows.Controls.LookAndFeel.NetFramework;
            this._hvrSelectAll.Margin = new System.Windows.Forms.Padding(0);
            this._hvrSelectAll.MouseOutImage = global::Elledor.App.Command.Properties.Resources.BtnSelectAll_Off;
            this._hvrSelectAll.MouseOverImage = global::Elledor.App.Command.Properties.Resources.BtnSelectAll_On;
            this._hvrSelectAll.Name = "_hvrSelectAll";
            this._hvrSelectAll.PreventNotifyDefaultChanges = true;
            this._hvrSelectAll.Size = new System.Drawing.Size(75, 60);
            this._hvrSelectAll.TabIndex = 2;
            this._hvrSelectAll.UseVisualStyleBackColor = true;
            this._hvrSelectAll.Click += new System.EventHandler(this.SelectAllToggle);
            // 
            // _hvrDeselectAll
            // 
            this._hvrDeselectAll.Location = new System.Drawing.Point(155, 0);
            this._hvrDeselectAll.LookAndFeel = Elledor.UIControls.Windows.Controls.LookAndFeel.NetFramework;
            this._hvrDeselectAll.Margin = new System.Windows.Forms.Padding(0);
            this._hvrDeselectAll.MouseOutImage = global::Elledor.App.Command.Properties.Resources.BtnDeselectAll_Off;
            this._hvrDeselectAll.MouseOverImage = global::Elledor.App.Command.Properties.Resources.BtnDeselectAll_On;
            this._hvrDeselectAll.Name = "_hvrDeselectAll";
            this._hvrDeselectAll.PreventNotifyDefaultChanges = true;
            this._hvrDeselectAll.Size = new System.Drawing.Size(75, 60);
            this._hvrDeselectAll.TabIndex = 3;
            this._hvrDeselectAll.UseVisualStyleBackColor = true;
            this._hvrDeselectAll.Click += new System.EventHandler(this.SelectAllToggle);
            // 
            // _pbxTitle
            // 
            this._pbxTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pbxTitle.Location = new System.Drawing.Point(233, 3);
            this._pbxTitle.Name = "_pbxTitle";
            this._pbxTitle.Size = new System.Drawing.Size(367, 54);
            this._pbxTitle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this._pbxTitle.TabIndex = 4;
            this._pbxTitle.TabStop = false;
            // 
            // _contentLayout
            // 
            this._contentLayout.ColumnCount = 4;
            this._contentLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._contentLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._contentLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._contentLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._contentLayout.Controls.Add(this._lvItemList, 0, 1);
            this._contentLayout.Controls.Add(this._btnClearFilter, 3, 0);
            this._contentLayout.Controls.Add(this._btnSelect, 2, 0);
            this._contentLayout.Controls.Add(this._cboFilter, 1, 0);
            this._contentLayout.Controls.Add(this._lblFilterBy, 0, 0);
            this._contentLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._contentLayout.Location = new System.Drawing.Point(5, 70);
            this._contentLayout.Name = "_contentLayout";
            this._contentLayout.RowCount = 2;
            this._contentLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._contentLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._contentLayout.Size = new System.Drawing.Size(603, 389);
            this._contentLayout.TabIndex = 12;
            // 
            // _lblFilterBy
            // 
            this._lblFilterBy.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblFilterBy.AutoSize = true;
            this._lblFilterBy.Location = new System.Drawing.Point(3, 8);
            this._lblFilterBy.Name = "_lblFilterBy";
            this._lblFilterBy.Size = new System.Drawing.Size(73, 22);
            this._lblFilterBy.TabIndex = 0;
            this._lblFilterBy.Text = "Filter By";
            // 
            // FrmGenericChecked
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 22F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(613, 464);
            this.Controls.Add(this._contentLayout);
            this.Controls.Add(this._toolbarLayout);
            this.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MinimumSize = new System.Drawing.Size(500, 500);
            this.Name = "FrmGenericChecked";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.ShowInTaskbar = false;
            this.Text = "COMMAND";
            this._toolbarLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._pbxTitle)).EndInit();
            this._contentLayout.ResumeLayout(false);
            this._contentLayout.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Elledor.UIControls.Windows.Controls.ElledorListView _lvItemList;
        private Elledor.UIControls.Windows.Controls.ElledorComboBox _cboFilter;
        private System.Windows.Forms.Button _btnSelect;
        private System.Windows.Forms.Button _btnClearFilter;
        private System.Windows.Forms.TableLayoutPanel _toolbarLayout;
        private Elledor.UIControls.Windows.Controls.HoverButton _hvrBack;
        private Elledor.UIControls.Windows.Controls.HoverButton _hvrSave;
        private Elledor.UIControls.Windows.Controls.HoverButton _hvrSelectAll;
        private Elledor.UIControls.Windows.Controls.HoverButton _hvrDeselectAll;
        private System.Windows.Forms.PictureBox _pbxTitle;
        private System.Windows.Forms.TableLayoutPanel _contentLayout;
        private System.Windows.Forms.Label _lblFilterBy;
    }
}
