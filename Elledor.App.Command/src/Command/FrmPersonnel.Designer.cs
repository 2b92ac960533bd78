namespace Elledor.App.Command {
  partial class FrmPersonnel {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPersonnel));
      this._tabs = new System.Windows.Forms.TabControl();
      this._tpgAdd = new System.Windows.Forms.TabPage();
      this._ctrlResponder = new Elledor.UIControls.Windows.UserControls.Incident.PersonnelEdit();
      this._tpgFind = new System.Windows.Forms.TabPage();
      this._tableFindLayout = new System.Windows.Forms.TableLayoutPanel();
      this._lblPersonnel = new System.Windows.Forms.Label();
      this._lvPersonnel = new Elledor.UIControls.Windows.Controls.ElledorListView();
      this._colLastName = new System.Windows.Forms.ColumnHeader();
      this._colFirstName = new System.Windows.Forms.ColumnHeader();
      this._colId = new System.Windows.Forms.ColumnHeader();
      this._colRank = new System.Windows.Forms.ColumnHeader();
      this._colClass = new System.Windows.Forms.ColumnHeader();
      this._images = new System.Windows.Forms.ImageList(this.components);
      this._txtSearch = new Elledor.UIControls.Windows.Controls.ElledorTextBox();
      this._btnSearch = new System.Windows.Forms.Button();
      this._picHeader = new System.Windows.Forms.PictureBox();
      this._tableHeaderLayout = new System.Windows.Forms.TableLayoutPanel();
      this._btnBack = new Elledor.UIControls.Windows.Controls.HoverButton();
      this._btnSave = new Elledor.UIControls.Windows.Controls.HoverButton();
      this._tabs.SuspendLayout();
      this._tpgAdd.SuspendLayout();
      this._tpgFind.SuspendLayout();
      this._tableFindLayout.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._picHeader)).BeginInit();
      this._tableHeaderLayout.SuspendLayout();
      this.SuspendLayout();
      // 
      // _tabs
      // 
      this._tabs.Controls.Add(this._tpgAdd);
      this._tabs.Controls.Add(this._tpgFind);
      this._tabs.Dock = System.Windows.Forms.DockStyle.Fill;
      this._tabs.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
      this._tabs.Location = new System.Drawing.Point(4, 64);
      this._tabs.Name = "_tabs";
      this._tabs.SelectedIndex = 0;
      this._tabs.Size = new System.Drawing.Size(777, 389);
      this._tabs.TabIndex = 4;
      this._tabs.TabStop = false;
      this._tabs.SelectedIndexChanged += new System.EventHandler(this._tabs_SelectedIndexChanged);
      // 
      // _tpgAdd
      // 
      this._tpgAdd.Controls.Add(this._ctrlResponder);
      this._tpgAdd.Location = new System.Drawing.Point(4, 25);
      this._tpgAdd.Name = "_tpgAdd";
      this._tpgAdd.Padding = new System.Windows.Forms.Padding(3);
      this._tpgAdd.Size = new System.Drawing.Size(769, 360);
      this._tpgAdd.TabIndex = 0;
      this._tpgAdd.Text = "ADD";
      this._tpgAdd.UseVisualStyleBackColor = true;
      // 
      // _ctrlResponder
      // 
      this._ctrlResponder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
              | System.Windows.Forms.AnchorStyles.Left)
              | System.Windows.Forms.AnchorStyles.Right));
      this._ctrlResponder.Font = new System.Drawing.Font("Trebuchet MS", 11.25F);
      this._ctrlResponder.IncidentID = int.MinValue;
      this._ctrlResponder.Location = new System.Drawing.Point(3, 3);
      this._ctrlResponder.Margin = new System.Windows.Forms.Padding(7);
      this._ctrlResponder.Name = "_ctrlResponder";
      this._ctrlResponder.Size = new System.Drawing.Size(762, 353);
      this._ctrlResponder.TabIndex = 1;
      this._ctrlResponder.Values = null;
      // 
      // _tpgFind
      // 
      this._tpgFind.Controls.Add(this._tableFindLayout);
      this._tpgFind.Location = new System.Drawing.Point(4, 25);
      this._tpgFind.Name = "_tpgFind";
      this._tpgFind.Padding = new System.Windows.Forms.Padding(3);
      this._tpgFind.Size = new System.Drawing.Size(769, 360);
      this._tpgFind.TabIndex = 1;
      this._tpgFind.Text = "FIND";
      this._tpgFind.UseVisualStyleBackColor = true;
      // 
      // _tableFindLayout
      // 
      this._tableFindLayout.ColumnCount = 5;
      this._tableFindLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
      this._tableFindLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this._tableFindLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
      this._tableFindLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._tableFindLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this._tableFindLayout.Controls.Add(this._lblPersonnel, 1, 0);
      this._tableFindLayout.Controls.Add(this._lvPersonnel, 0, 1);
      this._tableFindLayout.Controls.Add(this._txtSearch, 3, 0);
      this._tableFindLayout.Controls.Add(this._btnSearch, 4, 0);
      this._tableFindLayout.Dock = System.Windows.Forms.DockStyle.Fill;
      this._tableFindLayout.Location = new System.Drawing.Point(3, 3);
      this._tableFindLayout.Name = "_tableFindLayout";
      this._tableFindLayout.RowCount = 2;
      this._tableFindLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this._tableFindLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._tableFindLayout.Size = new System.Drawing.Size(763, 354);
      this._tableFindLayout.TabIndex = 12;
      // 
      // _lblPersonnel
      // 
      this._lblPersonnel.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this._lblPersonnel.AutoSize = true;
      this._lblPersonnel.Location = new System.Drawing.Point(19, 6);
      this._lblPersonnel.Name = "_lblPersonnel";
      this._lblPersonnel.Size = new System.Drawing.Size(83, 17);
      this._lblPersonnel.TabIndex = 9;
      this._lblPersonnel.Text = "Responder";
      // 
      // _lvPersonnel
      // 
      this._lvPersonnel.AllowColumnReorder = true;
      this._lvPersonnel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._colLastName,
            this._colFirstName,
            this._colId,
            this._colRank,
            this._colClass});
      this._tableFindLayout.SetColumnSpan(this._lvPersonnel, 5);
      this._lvPersonnel.DisplayMember = new string[0];
      this._lvPersonnel.Dock = System.Windows.Forms.DockStyle.Fill;
      this._lvPersonnel.Font = new System.Drawing.Font("Tahoma", 10F);
      this._lvPersonnel.FullRowSelect = true;
      this._lvPersonnel.HideSelection = false;
      this._lvPersonnel.Location = new System.Drawing.Point(4, 34);
      this._lvPersonnel.Margin = new System.Windows.Forms.Padding(4);
      this._lvPersonnel.MultiSelect = false;
      this._lvPersonnel.Name = "_lvPersonnel";
      this._lvPersonnel.Size = new System.Drawing.Size(755, 316);
      this._lvPersonnel.SmallImageList = this._images;
      this._lvPersonnel.elledorAutoCleanDirty = false;
      this._lvPersonnel.elledorCheckedMax = -1;
      this._lvPersonnel.elledorCheckedMin = 0;
      this._lvPersonnel.elledorCheckedValues = new string[0];
      this._lvPersonnel.elledorColorBackgroundMember = "";
      this._lvPersonnel.elledorColorForgroundMember = "";
      this._lvPersonnel.elledorColumnAutoSize = true;
      this._lvPersonnel.elledorErrorMaxChecked = "";
      this._lvPersonnel.elledorErrorMaxSelected = "";
      this._lvPersonnel.elledorErrorMinChecked = "";
      this._lvPersonnel.elledorErrorMinSelected = "";
      this._lvPersonnel.elledorErrPrvdrBlinkRate = 250;
      this._lvPersonnel.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
      this._lvPersonnel.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("_lvPersonnel.elledorErrPrvdrIcon")));
      this._lvPersonnel.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleLeft;
      this._lvPersonnel.elledorErrPrvdrIconAlignmentControl = this._lblPersonnel;
      this._lvPersonnel.elledorErrPrvdrIconPadding = 2;
      this._lvPersonnel.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
      this._lvPersonnel.elledorImageIndexFieldName = "ImageIndex";
      this._lvPersonnel.elledorInValidValues = new string[0];
      this._lvPersonnel.elledorIsDirty = false;
      this._lvPersonnel.elledorModel = "";
      this._lvPersonnel.elledorReadOnly = false;
      this._lvPersonnel.elledorSelectedMax = 1;
      this._lvPersonnel.elledorSelectedMin = 0;
      this._lvPersonnel.elledorSelectedValues = new string[0];
      this._lvPersonnel.elledorTableFieldName = "";
      this._lvPersonnel.elledorTableName = "";
      this._lvPersonnel.elledorTitle = "";
      this._lvPersonnel.elledorValidateActive = true;
      this._lvPersonnel.elledorValidateErrorMsg = "";
      this._lvPersonnel.TabIndex = 8;
      this._lvPersonnel.UseCompatibleStateImageBehavior = false;
      this._lvPersonnel.ValueMember = "";
      this._lvPersonnel.View = System.Windows.Forms.View.Details;
      this._lvPersonnel.DoubleClick += new System.EventHandler(this.SaveFormHandler);
      this._lvPersonnel.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this._lvPersonnel_ColumnClick);
      // 
      // _colLastName
      // 
      this._colLastName.Text = "Last Name";
      this._colLastName.Width = 72;
      // 
      // _colFirstName
      // 
      this._colFirstName.Text = "First Name";
      this._colFirstName.Width = 74;
      // 
      // _colId
      // 
      this._colId.Text = "ID";
      this._colId.Width = 25;
      // 
      // _colRank
      // 
      this._colRank.Text = "Rank";
      this._colRank.Width = 40;
      // 
      // _colClass
      // 
      this._colClass.Text = "Class";
      this._colClass.Width = 538;
      // 
      // _images
      // 
      this._images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_images.ImageStream")));
      this._images.TransparentColor = System.Drawing.Color.Transparent;
      this._images.Images.SetKeyName(0, "spacer.ico");
      this._images.Images.SetKeyName(1, "assignments_3.gif");
      // 
      // _txtSearch
      // 
      this._txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this._txtSearch.Font = new System.Drawing.Font("Tahoma", 10F);
      this._txtSearch.Location = new System.Drawing.Point(124, 3);
      this._txtSearch.Name = "_txtSearch";
      this._txtSearch.Size = new System.Drawing.Size(552, 24);
      this._txtSearch.elledorAutoCleanDirty = false;
      this._txtSearch.elledorErrorTextValidationMsg = "";
      this._txtSearch.elledorErrPrvdrBlinkRate = 250;
      this._txtSearch.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
      this._txtSearch.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("_txtSearch.elledorErrPrvdrIcon")));
      this._txtSearch.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleLeft;
      this._txtSearch.elledorErrPrvdrIconAlignmentControl = this._txtSearch;
      this._txtSearch.elledorErrPrvdrIconPadding = 2;
      this._txtSearch.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
      this._txtSearch.elledorIsDirty = false;
      this._txtSearch.elledorIsNullable = true;
      this._txtSearch.elledorModel = "";
      this._txtSearch.elledorReadOnly = false;
      this._txtSearch.elledorTableFieldName = "";
      this._txtSearch.elledorTableName = "";
      this._txtSearch.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.None;
      this._txtSearch.elledorTextMaximum = "";
      this._txtSearch.elledorTextMinimum = "";
      this._txtSearch.elledorTextRegularExpression = "";
      this._txtSearch.elledorTitle = "";
      this._txtSearch.elledorValidateActive = true;
      this._txtSearch.elledorValidateErrorMsg = "";
      this._txtSearch.TabIndex = 11;
      this._txtSearch.Enter += new System.EventHandler(this._txtSearch_Enter);
      // 
      // _btnSearch
      // 
      this._btnSearch.Anchor = System.Windows.Forms.AnchorStyles.None;
      this._btnSearch.Font = new System.Drawing.Font("Tahoma", 10F);
      this._btnSearch.Location = new System.Drawing.Point(682, 3);
      this._btnSearch.Name = "_btnSearch";
      this._btnSearch.Size = new System.Drawing.Size(78, 24);
      this._btnSearch.TabIndex = 10;
      this._btnSearch.Text = "Search";
      this._btnSearch.UseVisualStyleBackColor = true;
      this._btnSearch.Click += new System.EventHandler(this.SearchHandler);
      // 
      // _picHeader
      // 
      this._picHeader.Dock = System.Windows.Forms.DockStyle.Fill;
      this._picHeader.Image = global::Elledor.App.Command.Properties.Resources.FormTitles_AddPersonnel;
      this._picHeader.Location = new System.Drawing.Point(83, 3);
      this._picHeader.Name = "_picHeader";
      this._picHeader.Size = new System.Drawing.Size(691, 54);
      this._picHeader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
      this._picHeader.TabIndex = 13;
      this._picHeader.TabStop = false;
      // 
      // _tableHeaderLayout
      // 
      this._tableHeaderLayout.AutoSize = true;
      this._tableHeaderLayout.ColumnCount = 3;
      this._tableHeaderLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this._tableHeaderLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
      this._tableHeaderLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this._tableHeaderLayout.Controls.Add(this._btnBack, 0, 0);
      this._tableHeaderLayout.Controls.Add(this._picHeader, 2, 0);
      this._tableHeaderLayout.Controls.Add(this._btnSave, 1, 0);
      this._tableHeaderLayout.Dock = System.Windows.Forms.DockStyle.Top;
      this._tableHeaderLayout.Location = new System.Drawing.Point(4, 4);
      this._tableHeaderLayout.Name = "_tableHeaderLayout";
      this._tableHeaderLayout.RowCount = 1;
      this._tableHeaderLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
      this._tableHeaderLayout.Size = new System.Drawing.Size(777, 60);
      this._tableHeaderLayout.TabIndex = 14;
      // 
      // _btnBack
      // 
      this._btnBack.Location = new System.Drawing.Point(0, 0);
      this._btnBack.LookAndFeel = Elledor.UIControls.Windows.Controls.LookAndFeel.Style_HoverImage;
      this._btnBack.Margin = new System.Windows.Forms.Padding(0);
      this._btnBack.MouseOutImage = global::Elledor.App.Command.Properties.Resources.BtnBack_Off;
      this._btnBack.MouseOverImage = global::Elledor.App.Command.Properties.Resources.BtnBack_On;
      this._btnBack.Name = "_btnBack";
      this._btnBack.PreventNotifyDefaultChanges = true;
      this._btnBack.Size = new System.Drawing.Size(40, 60);
      this._btnBack.TabIndex = 0;
      this._btnBack.UseVisualStyleBackColor = true;
      this._btnBack.Click += new System.EventHandler(this._btnBack_Click);
      // 
      // _btnSave
      // 
      this._btnSave.Location = new System.Drawing.Point(40, 0);
      this._btnSave.LookAndFeel = Elledor.UIControls.Windows.Controls.LookAndFeel.Style_HoverImage;
      this._btnSave.Margin = new System.Windows.Forms.Padding(0);
      this._btnSave.MouseOutImage = global::Elledor.App.Command.Properties.Resources.BtnSave_Off;
      this._btnSave.MouseOverImage = global::Elledor.App.Command.Properties.Resources.BtnSave_On;
      this._btnSave.Name = "_btnSave";
      this._btnSave.PreventNotifyDefaultChanges = true;
      this._btnSave.Size = new System.Drawing.Size(40, 60);
      this._btnSave.TabIndex = 1;
      this._btnSave.UseVisualStyleBackColor = true;
      this._btnSave.Click += new System.EventHandler(this.SaveFormHandler);
      // 
      // FrmPersonnel
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 19F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(785, 457);
      this.Controls.Add(this._tabs);
      this.Controls.Add(this._tableHeaderLayout);
      this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.KeyPreview = true;
      this.Margin = new System.Windows.Forms.Padding(4);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FrmPersonnel";
      this.Padding = new System.Windows.Forms.Padding(4);
      this.ShowInTaskbar = false;
      this.Text = "COMMAND";
      this._tabs.ResumeLayout(false);
      this._tpgAdd.ResumeLayout(false);
      this._tpgFind.ResumeLayout(false);
      this._tableFindLayout.ResumeLayout(false);
      this._tableFindLayout.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._picHeader)).EndInit();
      this._tableHeaderLayout.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.TabControl _tabs;
    private System.Windows.Forms.TabPage _tpgAdd;
    private System.Windows.Forms.TabPage _tpgFind;
    private Elledor.UIControls.Windows.UserControls.Incident.PersonnelEdit _ctrlResponder;
    private Elledor.UIControls.Windows.Controls.ElledorTextBox _txtSearch;
    private System.Windows.Forms.Button _btnSearch;
    private System.Windows.Forms.Label _lblPersonnel;
    private Elledor.UIControls.Windows.Controls.ElledorListView _lvPersonnel;
    private System.Windows.Forms.ImageList _images;
    private System.Windows.Forms.PictureBox _picHeader;
    private System.Windows.Forms.TableLayoutPanel _tableFindLayout;
    private System.Windows.Forms.ColumnHeader _colLastName;
    private System.Windows.Forms.ColumnHeader _colFirstName;
    private System.Windows.Forms.ColumnHeader _colId;
    private System.Windows.Forms.ColumnHeader _colRank;
    private System.Windows.Forms.ColumnHeader _colClass;
    private System.Windows.Forms.TableLayoutPanel _tableHeaderLayout;
    private Elledor.UIControls.Windows.Controls.HoverButton _btnBack;
    private Elledor.UIControls.Windows.Controls.HoverButton _btnSave;
  }
}
