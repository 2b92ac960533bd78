/*
 * A dialog for picking the current incident, either by filling in a new one on the NEW tab or by
 * choosing an existing one on the FIND tab. The list and the lookups use an IncidentTable filled
 * once, in the constructor, with COMMAND incidents. Save (button, Enter, or a double-click on the
 * list) validates the active tab, stores the result in Values and sets DialogResult to OK. Back or
 * Escape sets it to Cancel. While the form is open, location and template requests from the
 * embedded editor are passed on to this form's subscribers.
 */
namespace Elledor.App.Command 
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;

    using Elledor.UIControls;
    using Elledor.UIControls.Windows.Controls;
    using Elledor.UIControls.Windows.UserControls;
    using Elledor.DataAccess.Model.Incident;
    using Elledor.UIControls.Windows.UserControls.Incident;
    using Elledor.DataAccess.Common;

	/// <summary>
	/// Use to change default incident using dispatch toolbar.
	/// </summary>
	public class FrmIncident : Form
	{
	    #region Designer

	    #region Variables

        private IContainer components;
        /// <summary>
        /// The selected page decides what SaveFormHandler does and what SelectedTab reports.
        /// </summary>
        private TabControl _tabs;
        private TabPage _tpgNewIncident;
        /// <summary>
        /// Edits the new incident. It receives _values only after CControl.InitControls has run in
        /// the constructor.
        /// </summary>
        private IncidentEdit incidentEdit1;
        private TabPage _tpgFindIncident;
        private ElledorTextBox txtSearch;
        private Button btnSearch;
        private Label lblIncident;
        /// <summary>
        /// Each row is bound from _table, and the row's value is its incident id. Column 3 (End
        /// Date) decides which rows are painted as in progress.
        /// </summary>
        private ElledorListView lvIncidents;
        private RolloverButton btnBack;
        private RolloverButton btnSave;
        private PictureBox pictureBox1;
        private ColumnHeader _colDescription;
        private ColumnHeader _colRunNumber;
        private ColumnHeader _colStartDate;
        private ColumnHeader _colEndDate;
        private ColumnHeader _colTraining;

	    #endregion

	    #region Designer Generated

	    /// <summary>
	    /// Clean up any resources being used.
	    /// </summary>
	    protected override void Dispose(bool disposing)
	    {
	        if (disposing && (components != null))
	        {
	            components.Dispose();
	        }
	        base.Dispose(disposing);
	    }

	    /// <summary>
	    /// Required method for Designer support - do not modify
	    /// the contents of this method with the code editor.
	    /// </summary>
	    private void InitializeComponent()
	    {
	        System.ComponentModel.ComponentResourceManager resources =
	            new System.ComponentModel.ComponentResourceManager(typeof (FrmIncident));
	        this._tabs = new System.Windows.Forms.TabControl();
	        this._tpgNewIncident = new System.Windows.Forms.TabPage();
	        this.incidentEdit1 = new Elledor.UIControls.Windows.UserControls.Incident.IncidentEdit();
	        this._tpgFindIncident = new System.Windows.Forms.TabPage();
	        this.txtSearch = new Elledor.UIControls.Windows.Controls.ElledorTextBox();
	        this.btnSearch = new System.Windows.Forms.Button();
	        this.lblIncident = new System.Windows.Forms.Label();
	        this.lvIncidents = new Elledor.UIControls.Windows.Controls.ElledorListView();
	        this._colDescription = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
	        this._colRunNumber = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
	        this._colStartDate = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
	        this._colEndDate = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
	        this._colTraining = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
	        this.btnSave = new Elledor.UIControls.Windows.Controls.RolloverButton();
	        this.btnBack = new Elledor.UIControls.Windows.Controls.RolloverButton();
	        this.pictureBox1 = new System.Windows.Forms.PictureBox();
	        this._tabs.SuspendLayout();
	        this._tpgNewIncident.SuspendLayout();
	        this._tpgFindIncident.SuspendLayout();
	        ((System.ComponentModel.ISupportInitialize) (this.pictureBox1)).BeginInit();
	        this.SuspendLayout();
	        // 
	        // _tabs
	        // 
	        this._tabs.Anchor =
	            ((System.Windows.Forms.AnchorStyles)
	                ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
	                  | System.Windows.Forms.AnchorStyles.Left)
	                 | System.Windows.Forms.AnchorStyles.Right)));
	        this._tabs.Controls.Add(this._tpgNewIncident);
	        this._tabs.Controls.Add(this._tpgFindIncident);
	        this._tabs.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
	        this._tabs.Location = new System.Drawing.Point(14, 57);
	        this._tabs.Margin = new System.Windows.Forms.Padding(4);
	        this._tabs.Name = "_tabs";
	        this._tabs.SelectedIndex = 0;
	        this._tabs.Size = new System.Drawing.Size(779, 206);
	        this._tabs.TabIndex = 4;
	        this._tabs.TabStop = false;
	        this._tabs.SelectedIndexChanged += new System.EventHandler(this._tabs_SelectedIndexChanged);
	        // 
	        // _tpgNewIncident
	        // 
	        this._tpgNewIncident.Controls.Add(this.incidentEdit1);
	        this._tpgNewIncident.Location = new System.Drawing.Point(4, 25);
	        this._tpgNewIncident.Margin = new System.Windows.Forms.Padding(4);
	        this._tpgNewIncident.Name = "_tpgNewIncident";
	        this._tpgNewIncident.Padding = new System.Windows.Forms.Padding(11, 10, 11, 10);
	        this._tpgNewIncident.Size = new System.Drawing.Size(771, 177);
	        this._tpgNewIncident.TabIndex = 0;
	        this._tpgNewIncident.Text = "NEW";
	        this._tpgNewIncident.UseVisualStyleBackColor = true;
	        // 
	        // incidentEdit1
	        // 
	        this.incidentEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
	        this.incidentEdit1.Font = new System.Drawing.Font("Tahoma", 11F);
	        this.incidentEdit1.Location = new System.Drawing.Point(11, 10);
	        this.incidentEdit1.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
	        this.incidentEdit1.Name = "incidentEdit1";
	        this.incidentEdit1.Size = new System.Drawing.Size(749, 157);
	        this.incidentEdit1.TabIndex = 1;
	        this.incidentEdit1.Values = null;
	        // 
	        // _tpgFindIncident
	        // 
	        this._tpgFindIncident.Controls.Add(this.txtSearch);
	        this._tpgFindIncident.Controls.Add(this.btnSearch);
	        this._tpgFindIncident.Controls.Add(this.lblIncident);
	        this._tpgFindIncident.Controls.Add(this.lvIncidents);
	        this._tpgFindIncident.Location = new System.Drawing.Point(4, 25);
	        this._tpgFindIncident.Margin = new System.Windows.Forms.Padding(4);
	        this._tpgFindIncident.Name = "_tpgFindIncident";
	        this._tpgFindIncident.Padding = new System.Windows.Forms.Padding(4);
	        this._tpgFindIncident.Size = new System.Drawing.Size(771, 177);
	        this._tpgFindIncident.TabIndex = 1;
	        this._tpgFindIncident.Text = "FIND";
	        this._tpgFindIncident.UseVisualStyleBackColor = true;
	        // 
	        // txtSearch
	        // 
	        this.txtSearch.Font = new System.Drawing.Font("Tahoma", 10F);
	        this.txtSearch.Location = new System.Drawing.Point(162, 7);
	        this.txtSearch.Name = "txtSearch";
	        this.txtSearch.Size = new System.Drawing.Size(182, 24);
	        this.txtSearch.elledorAutoCleanDirty = false;
	        this.txtSearch.elledorErrorTextValidationMsg = "";
	        this.txtSearch.elledorErrPrvdrBlinkRate = 250;
	        this.txtSearch.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
	        this.txtSearch.elledorErrPrvdrIcon = ((System.Drawing.Icon) (resources.GetObject("txtSearch.elledorErrPrvdrIcon")));
	        this.txtSearch.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleLeft;
	        this.txtSearch.elledorErrPrvdrIconAlignmentControl = this.txtSearch;
	        this.txtSearch.elledorErrPrvdrIconPadding = 2;
	        this.txtSearch.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
	        this.txtSearch.elledorIsDirty = false;
	        this.txtSearch.elledorIsNullable = true;
	        this.txtSearch.elledorModel = "";
	        this.txtSearch.elledorReadOnly = false;
	        this.txtSearch.elledorTableFieldName = "";
	        this.txtSearch.elledorTableName = "";
	        this.txtSearch.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.None;
	        this.txtSearch.elledorTextMaximum = "";
	        this.txtSearch.elledorTextMinimum = "";
	        this.txtSearch.elledorTextRegularExpression = "";
	        this.txtSearch.elledorTitle = "";
	        this.txtSearch.elledorValidateActive = true;
	        this.txtSearch.elledorValidateErrorMsg = "";
	        this.txtSearch.TabIndex = 7;
	        // 
	        // btnSearch
	        // 
	        this.btnSearch.Font = new System.Drawing.Font("Tahoma", 10F);
	        this.btnSearch.Location = new System.Drawing.Point(350, 5);
	        this.btnSearch.Name = "btnSearch";
	        this.btnSearch.Size = new System.Drawing.Size(86, 27);
	        this.btnSearch.TabIndex = 6;
	        this.btnSearch.Text = "Search";
	        this.btnSearch.UseVisualStyleBackColor = true;
	        this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
	        // 
	        // lblIncident
	        // 
	        this.lblIncident.AutoSize = true;
	        this.lblIncident.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
	        this.lblIncident.Location = new System.Drawing.Point(7, 10);
	        this.lblIncident.Name = "lblIncident";
	        this.lblIncident.Size = new System.Drawing.Size(73, 17);
	        this.lblIncident.TabIndex = 5;
	        this.lblIncident.Text = "Incidents";
	        // 
	        // lvIncidents
	        // 
	        this.lvIncidents.AllowColumnReorder = true;
	        this.lvIncidents.Anchor =
	            ((System.Windows.Forms.AnchorStyles)
	                ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
	                  | System.Windows.Forms.AnchorStyles.Left)
	                 | System.Windows.Forms.AnchorStyles.Right)));
	        this.lvIncidents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[]
	                                              {
	                                                  this._colDescription,
	                                                  this._colRunNumber,
	                                                  this._colStartDate,
	                                                  this._colEndDate,
	                                                  this._colTraining
	                                              });
	        this.lvIncidents.DisplayMember = new string[0];
	        this.lvIncidents.Font = new System.Drawing.Font("Tahoma", 10F);
	        this.lvIncidents.FullRowSelect = true;
	        this.lvIncidents.HideSelection = false;
	        this.lvIncidents.Location = new System.Drawing.Point(8, 41);
	        this.lvIncidents.Margin = new System.Windows.Forms.Padding(4);
	        this.lvIncidents.MultiSelect = false;
	        this.lvIncidents.Name = "lvIncidents";
	        this.lvIncidents.Size = new System.Drawing.Size(755, 128);
	        this.lvIncidents.elledorAutoCleanDirty = false;
	        this.lvIncidents.elledorCheckedMax = -1;
	        this.lvIncidents.elledorCheckedMin = 0;
	        this.lvIncidents.elledorCheckedValues = new string[0];
	        this.lvIncidents.elledorColorBackgroundMember = "";
	        this.lvIncidents.elledorColorForgroundMember = "";
	        this.lvIncidents.elledorColumnAutoSize = true;
	        this.lvIncidents.elledorErrorMaxChecked = "";
	        this.lvIncidents.elledorErrorMaxSelected = "";
	        this.lvIncidents.elledorErrorMinChecked = "";
	        this.lvIncidents.elledorErrorMinSelected = "";
	        this.lvIncidents.elledorErrPrvdrBlinkRate = 250;
	        this.lvIncidents.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
	        this.lvIncidents.elledorErrPrvdrIcon = ((System.Drawing.Icon) (resources.GetObject("lvIncidents.elledorErrPrvdrIcon")));
	        this.lvIncidents.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
	        this.lvIncidents.elledorErrPrvdrIconAlignmentControl = this.lblIncident;
	        this.lvIncidents.elledorErrPrvdrIconPadding = 2;
	        this.lvIncidents.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
	        this.lvIncidents.elledorImageIndexFieldName = "";
	        this.lvIncidents.elledorInValidValues = new string[0];
	        this.lvIncidents.elledorIsDirty = false;
	        this.lvIncidents.elledorModel = "";
	        this.lvIncidents.elledorReadOnly = false;
	        this.lvIncidents.elledorSelectedMax = 1;
	        this.lvIncidents.elledorSelectedMin = 0;
	        this.lvIncidents.elledorSelectedValues = new string[0];
	        this.lvIncidents.elledorTableFieldName = "";
	        this.lvIncidents.elledorTableName = "";
	        this.lvIncidents.elledorTitle = "";
	        this.lvIncidents.elledorValidateActive = true;
	        this.lvIncidents.elledorValidateErrorMsg = "";
	        this.lvIncidents.TabIndex = 4;
	        this.lvIncidents.UseCompatibleStateImageBehavior = false;
	        this.lvIncidents.ValueMember = "";
	        this.lvIncidents.View = System.Windows.Forms.View.Details;
	        this.lvIncidents.DoubleClick += new System.EventHandler(this.SaveFormHandler);
	        this.lvIncidents.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvIncidents_ColumnClick);
	        // 
	        // _colDescription
	        // 
	        this._colDescription.Text = "Description";
	        // 
	        // _colRunNumber
	        // 
	        this._colRunNumber.Text = "Run Number";
	        // 
	        // _colStartDate
	        // 
	        this._colStartDate.Text = "Start Date";
	        // 
	        // _colEndDate
	        // 
	        this._colEndDate.Text = "End Date";
	        // 
	        // _colTraining
	        // 
	        this._colTraining.Text = "Training";
	        // 
	        // btnSave
	        // 
	        this.btnSave.Cursor = System.Windows.Forms.Cursors.Hand;
	        this.btnSave.IsMouseDown = false;
	        this.btnSave.IsMouseOver = false;
	        this.btnSave.Location = new System.Drawing.Point(57, 8);
	        this.btnSave.Name = "btnSave";
	        this.btnSave.RolloverImage = global::Elledor.App.Command.Properties.Resources.BtnSave_On;
	        this.btnSave.Size = new System.Drawing.Size(38, 47);
	        this.btnSave.StandardImage = global::Elledor.App.Command.Properties.Resources.BtnSave_Off;
	        this.btnSave.TabIndex = 6;
	        this.btnSave.TabStop = false;
	        this.btnSave.Text = "rolloverButton1";
	        this.btnSave.Click += new System.EventHandler(this.SaveFormHandler);
	        // 
	        // btnBack
	        // 
	        this.btnBack.Cursor = System.Windows.Forms.Cursors.Hand;
	        this.btnBack.IsMouseDown = false;
	        this.btnBack.IsMouseOver = false;
	        this.btnBack.Location = new System.Drawing.Point(13, 8);
	        this.btnBack.Name = "btnBack";
	        this.btnBack.RolloverImage = global::Elledor.App.Command.Properties.Resources.BtnBack_On;
	        this.btnBack.Size = new System.Drawing.Size(38, 47);
	        this.btnBack.StandardImage = global::Elledor.App.Command.Properties.Resources.BtnBack_Off;
	        this.btnBack.TabIndex = 5;
	        this.btnBack.TabStop = false;
	        this.btnBack.Text = "rolloverButton1";
	        this.btnBack.Click += new System.EventHandler(this.tsbCancel_Click);
	        // 
	        // pictureBox1
	        // 
	        this.pictureBox1.Image = ((System.Drawing.Image) (resources.GetObject("pictureBox1.Image")));
	        this.pictureBox1.Location = new System.Drawing.Point(311, 12);
	        this.pictureBox1.Name = "pictureBox1";
	        this.pictureBox1.Size = new System.Drawing.Size(185, 24);
	        this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
	        this.pictureBox1.TabIndex = 7;
	        this.pictureBox1.TabStop = false;
	        // 
	        // FrmIncident
	        // 
	        this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 19F);
	        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	        this.ClientSize = new System.Drawing.Size(806, 275);
	        this.Controls.Add(this.pictureBox1);
	        this.Controls.Add(this.btnSave);
	        this.Controls.Add(this.btnBack);
	        this.Controls.Add(this._tabs);
	        this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
	        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
	        this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
	        this.KeyPreview = true;
	        this.Margin = new System.Windows.Forms.Padding(4);
	        this.MaximizeBox = false;
	        this.MinimizeBox = false;
	        this.Name = "FrmIncident";
	        this.ShowInTaskbar = false;
	        this.Text = "COMMAND";
	        this._tabs.ResumeLayout(false);
	        this._tpgNewIncident.ResumeLayout(false);
	        this._tpgFindIncident.ResumeLayout(false);
	        this._tpgFindIncident.PerformLayout();
	        ((System.ComponentModel.ISupportInitialize) (this.pictureBox1)).EndInit();
	        this.ResumeLayout(false);
	    }

	    #endregion

	    #endregion

	    /// <summary>
	    /// The sender and arguments come unchanged from incidentEdit1's LocationAddEdit event, so
	    /// the sender is not this form.
	    /// </summary>
	    public event EventHandler<LocationEditEventArgs> AddEditLocation;

        void LocationAddEdit(object sender, LocationEditEventArgs e)
        {
            // Events raised by incidentEdit1 are forwarded to this form's subscribers; nothing is
            // raised when none are attached.
            if (AddEditLocation != null)
                AddEditLocation(sender, e);
        }

        /// <summary>
        /// Passes on incidentEdit1's TemplateFileAdd event in the same way, with the same null
        /// guard.
        /// </summary>
        public event EventHandler<TemplateFileEventArgs> AddTemplateFile;

        void TemplateFileAdd(object sender, TemplateFileEventArgs e)
        {
            if (AddTemplateFile != null)
                AddTemplateFile(sender, e);
        }

        /// <summary>
        /// Backs the list, the Auto tab choice and the SelectByPk lookup on Find. Nothing in this
        /// form refills it after construction.
        /// </summary>
        private IncidentTable _table = new IncidentTable();
        /// <summary>
        /// The last direction applied by SortListView. A header click reverses it.
        /// </summary>
        private SortOrder _sortOrder = SortOrder.Ascending;

		public FrmIncident()
		{
            //
            // Load incident dropdown
            //
            _table.FillByApplicationCode(Enum_ApplicationCode.COMMAND, IncidentTable.IncidentColumn.Name, false);

            // _values is created before InitializeComponent and handed to incidentEdit1 only after
            // CControl.InitControls, so initialisation cannot overwrite the new incident defaults
            // (organisation and UTC start time).
            _values = _table.NewRow();
            // The settings object is cast to ProgramSettings. If it is another type, the cast
            // throws and the form is never built.
            _values.OrgTraxID = ((Elledor.Common.Configuration.ProgramSettings) Program.CommandSettings).OrgID;
            _values.StartDate = DateTime.UtcNow;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            //
            // Change extra labels
            //
            CommonMethods.ChangeFont(incidentEdit1, typeof (Label), new Font(Font.FontFamily, 10, FontStyle.Bold));

            // Both handlers are removed again in OnClosing.
            incidentEdit1.LocationAddEdit += LocationAddEdit;
            incidentEdit1.TemplateFileAdd += TemplateFileAdd;

            //
            // Call set object properties
            //
            CControl.InitControls(this);

            incidentEdit1.Values = _values;

            //
            // Load incidents list
            //
            lvIncidents.DisplayMember = new string[]
                                              {
                                                  Incident.C_NAME,
                                                  Incident.C_RUNNUMBER,
                                                  Incident.C_STARTDATE,
                                                  Incident.C_ENDDATE,
                                                  Incident.C_ISTRAINING
                                              };
            // elledorSelectedValues returns these ids as strings, which SaveFormHandler parses
            // with ReadInt32.
            lvIncidents.ValueMember = Incident.C_INCIDENTID;
            //Convert stored times to local time for display
            lvIncidents.DataSource = _table.DataTable.TimesToLocalConvert();
            // Runs after the data is bound, because it reads the cell text of the rows that
            // binding creates.
            ColorInProgressIncidents();

            //
            // Show template
            //
            incidentEdit1.ShowTemplate = true;
            // Makes the template button on the editor visible, alongside ShowTemplate.
            incidentEdit1.BtnTemplate.Visible = true;
		}

	    /// <summary>
		/// Use to set/get which tab is using.
		/// </summary>
		public FrmIncidentTab SelectedTab
		{
			// Any page other than NEW reports Find, so the getter never returns Auto.
			get { return _tabs.SelectedTab == _tpgNewIncident ? FrmIncidentTab.New : FrmIncidentTab.Find; }
			set
			{
				TabPage tab = null;
				switch (value)
				{
					case FrmIncidentTab.Auto:
                        // Auto opens the Find tab when at least one in-progress incident exists,
                        // otherwise the New tab.
                        Incident[] incidents = _table.SelectByInProgress(true);
                        // For example, if two in-progress incidents are found, the count is 2 > 0
                        // and FIND opens. If none are found, NEW opens.
                        tab = incidents.Length  > 0 ? _tpgFindIncident : _tpgNewIncident;
						break;
					case FrmIncidentTab.Find:
						tab = _tpgFindIncident;
						break;
					case FrmIncidentTab.New:
						tab = _tpgNewIncident;
						break;
					default:
						// Unknown values leave the current tab unchanged.
						return;
				}

				// Assigning only on change avoids raising SelectedIndexChanged, which would reset
				// focus and selection, when the tab is already shown.
				if (_tabs.SelectedTab != tab) _tabs.SelectedTab = tab;
			}
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// The base call runs first, so KeyPress subscribers see the key before it is marked
			// handled.
			base.OnKeyPress(e);

			// 27 is Escape and 13 is Enter; KeyPreview is on, so these reach the form before the
			// focused control.
			if (e.KeyChar == 27)
			{
				e.Handled = true;
				tsbCancel_Click(this, EventArgs.Empty);
			}
			else if (e.KeyChar == 13)
			{
				e.Handled = true;
				// Enter in the search box runs a search instead of closing the dialog.
				if (ActiveControl == txtSearch)
					btnSearch_Click(this, EventArgs.Empty);
				else
                    SaveFormHandler(this, EventArgs.Empty);
			}
		}

		#region Form Events
        protected override void OnClosing(CancelEventArgs e)
        {
            // The base call runs first, so a subscriber that cancels the close still gets the
            // handlers detached below.
            base.OnClosing(e);
            // The handlers attached in the constructor are removed so the editor no longer keeps
            // this form alive through them.
            incidentEdit1.LocationAddEdit -= LocationAddEdit;
            incidentEdit1.TemplateFileAdd -= TemplateFileAdd;
        }
		#endregion

        public string TemplateFilename
        {
            // Reads through to the editor on every call rather than caching the value, so it
            // reflects the editor's state at the time of reading.
            get { return incidentEdit1.TemplateFilename; }
        }

        public bool IsTemplate
        {
            get { return incidentEdit1.IsTemplate; }
        }

        private Incident _values;
        /// <summary>
        /// Before OK, this holds the default new row built in the constructor. After OK on NEW, it
        /// holds the editor's Values. After OK on FIND, it holds the SelectByPk result. Setting it
        /// does not update incidentEdit1.
        /// </summary>
        public Incident Values
        {
            get { return _values; }
            set { _values = value; }
        }

	    #region Button Events

		private void tsbCancel_Click(object sender, EventArgs e)
		{
			// _values is left as it was, so Values still returns whatever it held before.
			DialogResult = DialogResult.Cancel;
		}

        private void SaveFormHandler(object sender, EventArgs e)
		{
			// The tab shown decides the path: NEW validates the editor, and FIND requires a
			// selected row.
			if (_tabs.SelectedTab == _tpgNewIncident)
			{
				// Focus is moved into the editor first so that the control being edited validates
				// and commits its text before ValidateControls runs.
				incidentEdit1.Focus();

				// If validation fails, DialogResult is not set, and the controls show their own
				// errors.
				if (CommonMethods.ValidateControls(this))
				{
                    _values = incidentEdit1.Values;
                    // The application code is stamped on the result here, using the same code (COMMAND)
                    // that the list was filled with in the constructor.
                    _values.ApplicationCode = IncidentTable.ApplicationCodeString(Enum_ApplicationCode.COMMAND);
					DialogResult = DialogResult.OK;
				}
			}
			else
			{
                // MultiSelect is off and elledorSelectedMax is 1, so only the first selected value
                // is read.
                if (lvIncidents.elledorSelectedValues.Length > 0)
                {
                    // The id string from the list is converted to an integer and used as the
                    // primary key for the lookup in _table.
                    _values = _table.SelectByPk(CommonMethods.ReadInt32(lvIncidents.elledorSelectedValues[0]));
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    // Setting this message shows the error next to the list; the dialog stays
                    // open.
                    lvIncidents.elledorValidateErrorMsg = "Please select an incident.";
                }
            }
        }

		#endregion

		#region List Box Events

		private void lvIncidents_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// The direction toggles on every header click regardless of which column was clicked,
			// so switching columns may start descending.
			SortListView(e.Column, (_sortOrder == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending);
		}

		#endregion

        #region Tab Control Events

		private void btnSearch_Click(object sender, EventArgs e)
		{
			// Clears earlier error marks, such as the empty-search message, before this search
			// sets any new one.
			CommonMethods.ErrPrvdrClear(this);

			// An empty box searches nothing and shows an error next to the text box instead.
			if (txtSearch.Text.Length > 0)
			{
				// The list is put back into Description order before the search, so the match
				// found is the first one by name.
				SortListView(0, SortOrder.Ascending);
                // Finds the first item whose text begins with the search text. If nothing matches,
                // the current selection stays as it is and no message is shown.
                ListViewItem li = lvIncidents.FindItemWithText(txtSearch.Text);
				if (li != null)
				{
					li.Selected = true;
					li.EnsureVisible();
					// Focus moves to the list, so a following Enter saves the found incident
					// rather than searching again.
					lvIncidents.Focus();
				}
			}
			else
				txtSearch.elledorValidateErrorMsg = "Please enter an incident description to search for";
		}

		#endregion

        #region DropDown Events

        private void _tabs_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_tabs.SelectedTab == _tpgFindIncident)
			{
				// An existing selection is kept; the first row is selected only when nothing is
				// selected yet.
				if (lvIncidents.Items.Count > 0 && lvIncidents.SelectedItems.Count <= 0)
					lvIncidents.Items[0].Selected = true;
				// Focus goes to the search box, so Enter on this tab searches until the user moves
				// focus elsewhere.
				txtSearch.Focus();
			}
		}

		#endregion

		#region Methods

		private void SortListView(int column, SortOrder order)
		{
			// Sorting rebuilds item order, so the green highlight is reapplied after every sort
			// rather than only once at load.
			_sortOrder = order;
			// Column is the index of the clicked header, and 0 is Description.
			lvIncidents.Sort(column, _sortOrder);
			ColorInProgressIncidents();
		}

		private void ColorInProgressIncidents()
		{
			// Index 3 is End Date, by the DisplayMember order Name, RunNumber, StartDate, EndDate,
			// IsTraining. A row with an empty end date is painted white on green. Other rows keep
			// whatever colours they have.
			foreach (ListViewItem li in lvIncidents.Items)
				if (string.IsNullOrEmpty(li.SubItems[3].Text))
				{
					li.BackColor = Color.Green;
					li.ForeColor = Color.White;
				}
		}

		#endregion
	}
}
