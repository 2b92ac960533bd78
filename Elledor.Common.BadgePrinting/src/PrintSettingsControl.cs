/*
 * A Windows Forms user control for editing named badge print configurations, each showing as a
 * tile in a list view. The editor holds printer, project and design combo boxes plus copies and
 * starting-record spinners. InitializeData creates the CIBadgePrinting object, passes the support
 * flags into it, and fills the combo boxes before it attaches any change handlers. Selecting an
 * item runs UpdateControls, which loads that item's values into the editors while dirty tracking
 * is paused. After that, each user edit writes the whole current selection back into the selected
 * item, sets Dirty and rechecks validity. Callers fill the list with AddPrintConfig(s), read
 * results back with UpdatePrintConfigs, and listen to IsDirty, IsClean and ValidityChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace Elledor.Common.BadgePrinting
{
    /// <summary>
    /// The editors always act on one selected PrintConfigListViewItem at a time. The list view's
    /// items are looked up by config name through Items.Find and IndexOfKey.
    /// </summary>
    public class PrintSettingsControl : UserControl
    {
        #region Fields

        //Used internally, and tracks whether there are changes not yet saved
        private bool _dirty = false;
        /// <summary>
        /// While this is false, Dirty ignores every assignment. UpdateControls clears it so that
        /// the change handlers fired by loading an item do not mark the control dirty.
        /// </summary>
        private bool _dirtyEnabled = true;

        // an object to handle what we need to do with badge printing
        private CIBadgePrinting _badgePrinter = null;

        /// <summary>
        /// This mirrors whether the layout sits inside the group box. EnableBorder compares against
        /// it, so setting the same value twice does not reparent any controls.
        /// </summary>
        private bool _enableBorder = true;
        /// <summary>
        /// When this is false, the list view is removed from the layout. SelectPrintConfig and
        /// OnLoad then call UpdateControls themselves.
        /// </summary>
        private bool _enableConfigChooser = true;
        /// <summary>
        /// This tracks whether row 2 of the layout (project label and panel) is shown or collapsed.
        /// </summary>
        private bool _enableProjectSelect = true;
        /// <summary>
        /// This only controls whether the checkbox is in the layout. EnablePrinting still reads the
        /// checkbox when it is hidden.
        /// </summary>
        private bool _enablePrintingCheckbox = true;

        // the configuration, if any, that has been selected
        private PrintConfigListViewItem _currentConfig = null;

        // whether the settings that are selected are valid
        private bool _areSelectionsValid = false;

        /// <summary>
        /// This guard makes InitializeData a one-time step. Without it, a second call would
        /// recreate the printing object and attach every change handler twice.
        /// </summary>
        private bool _dataInitialized = false;

        /// <summary>
        /// The support flags are kept here because _badgePrinter does not exist until
        /// InitializeData, which copies them into it.
        /// </summary>
        private bool _SupportIDCentre = false;
        private bool _SupportSmartCardEncoding = false;
        private bool _SupportFargoEncoding = false;
        private bool _SupportDatacardEncoding = false;
        /// <summary>
        /// This string is opaque: it is taken from the loaded item and written back into it
        /// unchanged on every edit. The control never reads its contents.
        /// </summary>
        private string _ManagedOptions = string.Empty;

        private IContainer components = null;
        private TableLayoutPanel _tableMainLayout;
        private Label _lblPrinter;
        private Label _lblProject;
        private Label _lblDesign;
        private Panel _pnlPrinter;
        private ComboBox _cboPrinter;
        private Panel _pnlProject;
        private ComboBox _cboProject;
        private Panel _pnlDesign;
        private ComboBox _cboDesign;
        private GroupBox _grpPrintConfig;
        /// <summary>
        /// The list view holds PrintConfigListViewItem entries, is sorted ascending and allows a
        /// single selection. Its tile size is recalculated on resize.
        /// </summary>
        private ListView _lvConfigs;
        /// <summary>
        /// These are images keyed by name. AddPrintConfig uses a config's name as its image key
        /// when an image with that key is present, and "DefaultImage" otherwise.
        /// </summary>
        private ImageList _images;
        private ColumnHeader _colDesign;
        private ColumnHeader _colPrinter;
        private Label lblCopies;
        private NumericUpDown numericUpDownCopies;
        private CheckBox _chkEnablePrinting;
        private Label lblStartingRecordNumber;
        private NumericUpDown numericUpDownStartingRecord;

        #endregion Fields

        #region Events

        //Notify observers when Dirty state changes (internal), occurring if config is chosen and changes are made (bound or unbound mode) but
        // have not yet been saved
        public delegate void IsDirtyHandler(object sender, EventArgs e);
        public event IsDirtyHandler IsDirty;

        //Notify observers when Dirty state is cleared because changes are saved to database (bound) or being returned (unbound)
        public delegate void IsCleanHandler(object sender, EventArgs e);
        public event IsCleanHandler IsClean;

        /// <summary>
        /// An event is raised only for a real change while tracking is enabled. Setting true twice
        /// raises IsDirty once, and any set made during UpdateControls is dropped.
        /// </summary>
        public bool Dirty
        {
            get { return _dirty; }
            set
            {
                if (_dirty != value && _dirtyEnabled)
                {
                    _dirty = value;

                    if (_dirty)
                        OnIsDirty();
                    else if (!_dirty)
                        OnIsClean();
                }
            }
        }

        protected virtual void OnIsDirty()
        {
            if (IsDirty != null)
                IsDirty(this, EventArgs.Empty);
        }
        protected virtual void OnIsClean()
        {
            if (IsClean != null)
                IsClean(this, EventArgs.Empty);
        }

        #endregion Events

        #region Constructors

        public PrintSettingsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This static method only forwards to CIBadgePrinting.CleanUp and touches no state of this
        /// control.
        /// </summary>
        public static void CleanUp()
        {
            CIBadgePrinting.CleanUp();
        }

        #endregion Constructors

        #region Public Members

        /// <summary>
        /// The event is raised only when the result of ValidateCurrentSelections differs from the
        /// last recorded result. That result starts as false, so the first valid state reports
        /// true.
        /// </summary>
        public event ValidityChangedEventHandler ValidityChanged;

        /// <summary>
        /// This setter stores the flag only. The printing object picks it up in InitializeData, so
        /// setting it afterwards does not reach an existing _badgePrinter.
        /// </summary>
        public bool SupportIDCentre
        {
            get { return this._SupportIDCentre; }
            set { this._SupportIDCentre = value; }
        }

        /// <summary>
        /// This reports the printing object's capability rather than the requested flag, and it is
        /// false until InitializeData has run.
        /// </summary>
        [Browsable(false)]
        public bool SupportsIDCentre
        {
            get
            {
                return _badgePrinter != null && _badgePrinter.SupportsIDCentre;
            }
        }

        /// <summary>
        /// Before InitializeData the value is only stored. After it, the value is also pushed to
        /// the printing object at once.
        /// </summary>
        public bool SupportSmartCardEncoding
        {
            get { return this._SupportSmartCardEncoding; }
            set
            {
                this._SupportSmartCardEncoding = value;
                if (_badgePrinter != null)
                    _badgePrinter.SupportSmartCardEncoding = this.SupportSmartCardEncoding;
            }
        }

        public bool SupportFargoEncoding
        {
            get { return this._SupportFargoEncoding; }
            set
            {
                this._SupportFargoEncoding = value;
                if (_badgePrinter != null)
                    _badgePrinter.SupportFargoEncoding = this.SupportFargoEncoding;
            }
        }

        public bool SupportDatacardEncoding
        {
            get { return this._SupportDatacardEncoding; }
            set
            {
                this._SupportDatacardEncoding = value;
                if (_badgePrinter != null)
                    _badgePrinter.SupportDatacardEncoding = this.SupportDatacardEncoding;
            }
        }

        /// <summary>
        /// This reads the flag back from the printing object, so it is false before InitializeData
        /// even if SupportSmartCardEncoding was set.
        /// </summary>
        [Browsable(false)]
        public bool SupportsSmartCardEncoding
        {
            get
            {
                return this._badgePrinter != null
                    && _badgePrinter.SupportSmartCardEncoding;
            }
        }

        /// <summary>
        /// This is the item last loaded by UpdateControls. It is null until an item has been
        /// selected, and deselecting an item does not clear it.
        /// </summary>
        [Browsable(false)]
        public IPrintConfig SelectedConfig
        {
            get { return _currentConfig; }
        }

        [Browsable(false)]
        public string ManagedOptions
        {
            get { return this._ManagedOptions; }
            set { this._ManagedOptions = value; }
        }

        /// <summary>
        /// The "no printers" placeholder is reported as an empty string. With nothing selected, the
        /// cast yields null.
        /// </summary>
        [Browsable(false)]
        public string SelectedPrinter
        {
            get
            {
                string result = (string)_cboPrinter.SelectedItem;
                return (result == Properties.Resources.ItemNoPrinters
                        ? string.Empty
                        : result);
            }
        }

        /// <summary>
        /// Both project placeholders are reported as empty, so callers get either a real project
        /// name or an empty string.
        /// </summary>
        [Browsable(false)]
        public string SelectedProject
        {
            get
            {
                string result = (string)_cboProject.SelectedItem;
                return
                    ((result == Properties.Resources.ItemNoProjects
                        || result == Properties.Resources.ItemChooseProject)
                        ? string.Empty
                        : result);
            }
        }

        /// <summary>
        /// The "as" cast maps a missing selection to empty before the placeholder check, so this
        /// never returns null.
        /// </summary>
        [Browsable(false)]
        public string SelectedDesign
        {
            get
            {
                string result = _cboDesign.SelectedItem as string;

                if (result == null)
                    result = string.Empty;

                return
                    ((result == Properties.Resources.ItemChooseDesign
                        || result == Properties.Resources.ItemNoDesigns)
                        ? string.Empty
                        : result);
            }
        }

        /// <summary>
        /// The decimal spinner value is truncated to int.
        /// </summary>
        [Browsable(false)]
        public int StartingRecordNumber
        {
            get { return (int)numericUpDownStartingRecord.Value; }
        }

        [Browsable(false)]
        public int Copies
        {
            get { return (int)numericUpDownCopies.Value; }
        }

        [Browsable(false)]
        public CIBadgePrinting BadgePrinter
        {
            get { return _badgePrinter; }
        }

        /// <summary>
        /// This is backed directly by the checkbox, so the value persists even when
        /// EnablePrintingCheckbox has removed the checkbox from the layout.
        /// </summary>
        [Category("Print Settings")]
        [DefaultValue(true)]
        [Description("A setting indicating whether the user wants printing enabled or not.")]
        [Browsable(true)]
        public bool EnablePrinting
        {
            get { return this._chkEnablePrinting.Checked; }
            set { this._chkEnablePrinting.Checked = value; }
        }

        /// <summary>
        /// The text is redirected to the group box caption, so it is visible only while
        /// EnableBorder is true.
        /// </summary>
        [Category("Appearance")]
        [Description("The text to display on the border, if enabled.")]
        [Bindable(true)]
        [Browsable(true)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return this._grpPrintConfig.Text; }
            set { this._grpPrintConfig.Text = value; }
        }

        /// <summary>
        /// The getter reads only the design label. The setter changes the three combo labels and
        /// the group box; the copies and starting-record labels keep their own font.
        /// </summary>
        [Category("Appearance")]
        [Description("The font used when drawing the control's labels.")]
        [Browsable(true)]
        public Font LabelFont
        {
            get { return this._lblDesign.Font; }
            set
            {
                _lblDesign.Font = value;
                _lblPrinter.Font = value;
                _lblProject.Font = value;
                _grpPrintConfig.Font = value;
            }
        }

        [Category("Appearance")]
        [DefaultValue(true)]
        [Description("Enables use of the group box to put a border around the control.")]
        [Browsable(true)]
        public bool EnableBorder
        {
            get { return this._enableBorder; }
            set
            {
                if (value == this._enableBorder)
                    return;

                // Layout is suspended while the table is moved between parents. The finally block
                // resumes it even if reparenting throws.
                this.SuspendLayout();
                try
                {
                    // In the group box the layout is docked to the top, so the box is as tall as the layout (Mono
                    // measures a group box by a filled child's current bounds); on its own it fills the control.
                    this._tableMainLayout.Dock = value ? DockStyle.Top : DockStyle.Fill;
                    // With the border on, the table goes into the group box and the group box onto
                    // the control. With it off, the group box is dropped and the table sits
                    // directly on the control.
                    if (value)
                    {
                        this.Controls.Remove(this._tableMainLayout);
                        this._grpPrintConfig.Controls.Add(this._tableMainLayout);
                        this.Controls.Add(this._grpPrintConfig);
                    }
                    else
                    {
                        this._grpPrintConfig.Controls.Remove(this._tableMainLayout);
                        this.Controls.Remove(this._grpPrintConfig);
                        this.Controls.Add(this._tableMainLayout);
                    }
                }
                finally
                {
                    this.ResumeLayout(true);
                }
                // The flag is updated only after the layout has been switched.
                this._enableBorder = value;
            }
        }

        [Category("Appearance")]
        [DefaultValue(true)]
        [Description("Enables users to select the project for printer configurations.")]
        [Browsable(true)]
        public bool EnableProjectSelection
        {
            get { return this._enableProjectSelect; }
            set
            {
                // Hiding collapses row 2 to zero height, and showing gives it back auto-size. The
                // other rows keep their positions.
                if (value != this._enableProjectSelect)
                {
                    if (value)
                    {
                        _tableMainLayout.Controls.Add(this._pnlProject);
                        _tableMainLayout.Controls.Add(this._lblProject);
                        _tableMainLayout.RowStyles[2].SizeType = SizeType.AutoSize;
                    }
                    else
                    {
                        _tableMainLayout.Controls.Remove(this._pnlProject);
                        _tableMainLayout.Controls.Remove(this._lblProject);
                        _tableMainLayout.RowStyles[2].SizeType = SizeType.Absolute;
                        _tableMainLayout.RowStyles[2].Height = 0;
                    }
                    this._enableProjectSelect = value;
                }
            }
        }

        [Category("Appearance")]
        [DefaultValue(true)]
        [Description("Enables the list box that allows users to edit several configurations.")]
        [Browsable(true)]
        public bool EnableConfigChooser
        {
            get { return this._enableConfigChooser; }
            set
            {
                // Rows 0 and 5 trade the 100 percent share of spare height: the list view row
                // takes it when shown, and the checkbox row takes it when hidden. After a round
                // trip, row 0 is Percent 100 rather than its initial Absolute 100.
                if (value != this._enableConfigChooser)
                {
                    if (value)
                    {
                        _tableMainLayout.Controls.Add(this._lvConfigs);
                        _tableMainLayout.RowStyles[0].SizeType = SizeType.Percent;
                        _tableMainLayout.RowStyles[0].Height = 100;
                        _tableMainLayout.RowStyles[5].SizeType = SizeType.Absolute;
                        _tableMainLayout.RowStyles[5].Height = 0;
                    }
                    else
                    {
                        _tableMainLayout.Controls.Remove(this._lvConfigs);
                        _tableMainLayout.RowStyles[5].SizeType = SizeType.Percent;
                        _tableMainLayout.RowStyles[5].Height = 100;
                        _tableMainLayout.RowStyles[0].SizeType = SizeType.Absolute;
                        _tableMainLayout.RowStyles[0].Height = 0;
                    }
                    this._enableConfigChooser = value;
                }
            }
        }

        [Category("Appearance")]
        [DefaultValue(true)]
        [Description("Enables the check box that allows users to set whether printing is allowed.")]
        [Browsable(true)]
        public bool EnablePrintingCheckbox
        {
            get { return this._enablePrintingCheckbox; }
            // Only layout membership changes here; the checkbox's checked state is left as is.
            set { if (value != this._enablePrintingCheckbox) {
                if (value) {
                    _tableMainLayout.Controls.Add(this._chkEnablePrinting);
                }
                else {
                    _tableMainLayout.Controls.Remove(this._chkEnablePrinting);
                }
                this._enablePrintingCheckbox = value;
            }
            }
        }

        /// <summary>This method validates the current selections and returns whether the current
        /// configuration as selected is valid.
        /// </summary>
        public bool ValidateCurrentSelections()
        {
            // This compares the displayed combo text against the resource placeholder strings. The
            // design must also be enabled, which LoadDesigns turns off when no designs are
            // available.
            return this.IsPrinterValid && this.IsProjectValid && this.IsDesignValid;
        }

        /// <summary>Allows a calling program to add an item, tied to a print configuration, to the
        /// list view of print configurations.
        /// </summary>
        public void AddPrintConfig(string name, string printer, string project, string design,
            int copies, int startingrecordnumber)
        {
            // Configurations added this way carry an empty managed-options string.
            AddPrintConfig(name, printer, project, design, copies, startingrecordnumber, string.Empty);
        }

        /// <summary>Allows a calling program to add an item, tied to a print configuration, to the
        /// list view of print configurations.
        /// </summary>
        public void AddPrintConfig(string name, string printer, string project, string design,
            int copies, int startingrecordnumber, string managedOptions)
        {
            // Find matches item keys without searching subitems. Only an exact single match is
            // updated in place; zero matches, or two or more, add a new item.
            ListViewItem[] existingItems = _lvConfigs.Items.Find(name, false);
            PrintConfigListViewItem uci;
            if (existingItems.Length == 1)
                uci = (PrintConfigListViewItem)existingItems[0];
            else
            {
                uci = new PrintConfigListViewItem();
                _lvConfigs.Items.Add(uci);
            }

            uci.PrintConfigName = name;
            uci.BadgePrinter = printer;
            uci.BadgeProject = project;
            uci.BadgeDesign = design;
            uci.Copies = copies;
            uci.StartingRecordNumber = startingrecordnumber;
            uci.ManagedOptions = managedOptions;

            // assign the name, and associate a view
            if (_lvConfigs.LargeImageList.Images.ContainsKey(uci.PrintConfigName))
                uci.ImageKey = uci.PrintConfigName;
            else
                uci.ImageKey = "DefaultImage";
        }

        /// <summary>Allows a calling program to add an item, tied to a print configuration, to the
        /// list view of print configurations.
        /// </summary>
        public void AddPrintConfig(IPrintConfig config)
        {
            // An existing item takes the config's values through CopyPrintConfig, keeping its
            // place in the list; otherwise a new item is built from the config.
            ListViewItem[] existingItems = _lvConfigs.Items.Find(config.PrintConfigName, false);
            PrintConfigListViewItem uci;
            if (existingItems.Length == 1)
            {
                uci = (PrintConfigListViewItem)existingItems[0];
                uci.CopyPrintConfig(config);
            }
            else
            {
                uci = new PrintConfigListViewItem(config);
                _lvConfigs.Items.Add(uci);
            }

            // assign the name, and associate a view
            if (_lvConfigs.LargeImageList.Images.ContainsKey(uci.PrintConfigName))
                uci.ImageKey = uci.PrintConfigName;
            else
                uci.ImageKey = "DefaultImage";
        }

        /// <summary>
        /// This copies in the opposite direction, from the list items into the caller's objects.
        /// Configs with no matching item are left untouched, and when several items match, the
        /// first one is used.
        /// </summary>
        public void UpdatePrintConfigs(IEnumerable<IPrintConfig> configs)
        {
            foreach (IPrintConfig newconfig in configs)
            {
                ListViewItem[] items = _lvConfigs.Items.Find(newconfig.PrintConfigName, false);
                if (items.Length > 0)
                    newconfig.CopyPrintConfig((PrintConfigListViewItem)items[0]);
            }
        }

        /// <summary>Allows the calling program to select an item from the list of configs prior to
        /// letting the control get that information.
        /// </summary>
        public void SelectPrintConfig(string name)
        {
            // An unknown name gives -1 and is ignored. The selection is cleared first so the list
            // keeps its single selection.
            int idx = _lvConfigs.Items.IndexOfKey(name);
            if (idx >= 0)
            {
                _lvConfigs.SelectedIndices.Clear();
                _lvConfigs.SelectedIndices.Add(idx);
                if (!this._enableConfigChooser)
                    UpdateControls((PrintConfigListViewItem)_lvConfigs.Items[idx]);
            }
        }

        #endregion Public Members

        #region Properties

        /// <summary>Returns whether the current project selection is valid.
        /// </summary>
        [Browsable(false)]
        private bool IsProjectValid
        {
            get
            {
                return (_cboProject.Text != Properties.Resources.ItemNoProjects
                        && _cboProject.Text != Properties.Resources.ItemChooseProject);
            }
        }

        /// <summary>Returns whether the current design selection is valid.
        /// </summary>
        private bool IsDesignValid
        {
            get
            {
                // A disabled design combo makes the selection invalid whatever it shows, because
                // LoadDesigns disables it for an invalid project or an empty design list.
                return (_cboDesign.Enabled
                        && (_cboDesign.Text != Properties.Resources.ItemNoDesigns
                        && _cboDesign.Text != Properties.Resources.ItemChooseDesign));
            }
        }

        /// <summary>Returns whether the current printer selection is valid
        /// </summary>
        private bool IsPrinterValid
        {
            get
            {
                return (_cboPrinter.Text != Properties.Resources.ItemNoPrinters);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Images should be added before the configs that use them, because AddPrintConfig fixes
        /// each item's ImageKey when it is added.
        /// </summary>
        public void AddImage(string key, Image img)
        {
            this._lvConfigs.LargeImageList.Images.Add(key, img);
        }

        public void ClearImages()
        {
            // "DefaultImage" is re-added after clearing so the fallback key used by AddPrintConfig
            // still resolves.
            _lvConfigs.LargeImageList.Images.Clear();
            _lvConfigs.LargeImageList.Images.Add("DefaultImage", Properties.Resources.ImgDefaultConfig);
        }

        public void AddImages(IDictionary<string, Image> images)
        {
            foreach (KeyValuePair<string, Image> kp in images)
                this._lvConfigs.LargeImageList.Images.Add(kp.Key, kp.Value);
        }

        public void AddPrintConfigs(IEnumerable<IPrintConfig> configs)
        {
            // Redraws are suspended while the batch is added, so the sorted list repaints once.
            this._lvConfigs.BeginUpdate();
            foreach (IPrintConfig config in configs)
                this.AddPrintConfig(config);
            this._lvConfigs.EndUpdate();
        }
        #endregion Methods

        #region Event Handlers

        /// <summary>Inherited from UserControl to initialize data and values when the
        /// control is loaded.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // InitializeData runs first so the handlers are attached before the default selection.
            // Selecting index 0 of the sorted list then raises ItemSelectionChanged, which loads
            // that item.
            base.OnLoad(e);
            this.InitializeData();

            // select the first configuration if none has been selected yet
            if (this.SelectedConfig == null && this._lvConfigs.Items.Count > 0)
            {
                _lvConfigs.SelectedIndices.Add(0);
                if (!this._enableConfigChooser)
                    UpdateControls((PrintConfigListViewItem)_lvConfigs.Items[0]);
            }
        }

        /// <summary>Inherited from UserControl to verify that all fonts are the same when
        /// the control's font is changed on the parent.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            // Only the combo boxes and the copies spinner follow the control font; the
            // starting-record spinner keeps its own.
            base.OnFontChanged(e);
            _cboDesign.Font = this.Font;
            _cboPrinter.Font = this.Font;
            _cboProject.Font = this.Font;
            numericUpDownCopies.Font = this.Font;
        }

        /// <summary>Fires the validity changed event whenever the current selections become
        /// valid or invalid.
        /// </summary>
        private void FireValidityChangedEvent()
        {
            // This recomputes validity and raises the event only on a transition. For example,
            // true after true stays silent, while true then false raises with false.
            bool currval = this.ValidateCurrentSelections();
            if (currval != _areSelectionsValid)
            {
                _areSelectionsValid = currval;
                if (null != ValidityChanged)
                {
                    ValidityChanged(this,
                        new ValidityChangedEventArgs(_areSelectionsValid));
                }
            }
        }

        /// <summary>
        /// Callers may run this before OnLoad so data is ready earlier; later calls return at once.
        /// </summary>
        public void InitializeData()
        {
            if (_dataInitialized) return;

            _badgePrinter = new CIBadgePrinting(true);

            _badgePrinter.SupportIDCentre = this.SupportIDCentre;
            _badgePrinter.SupportSmartCardEncoding = this.SupportSmartCardEncoding;
            _badgePrinter.SupportFargoEncoding = this.SupportFargoEncoding;
            _badgePrinter.SupportDatacardEncoding = this.SupportDatacardEncoding;
            // The support flags are copied before Refresh so the refresh sees them.
            _badgePrinter.Refresh();

            // add the default config to the images
            this._lvConfigs.LargeImageList.Images.Add("DefaultImage", Properties.Resources.ImgDefaultConfig);

            // fill the printers combobox
            _cboPrinter.BeginUpdate();
            // The installed system printers fill the list first. LoadPrinters below clears it and
            // refills it from the printing object.
            _cboPrinter.Items.Clear();
            string sitem;
            foreach (object oItem in PrinterSettings.InstalledPrinters)
            {
                sitem = (string)oItem;
                _cboPrinter.Items.Add(sitem);
            }
            if (_cboPrinter.Items.Count < 1)
                _cboPrinter.Items.Add(Properties.Resources.ItemNoPrinters);
            _cboPrinter.EndUpdate();
            // Index 0 always exists here, because an empty list receives the "no printers"
            // placeholder.
            _cboPrinter.SelectedIndex = 0;

            // fill the projects combobox
            _cboProject.BeginUpdate();
            _cboProject.Items.Clear();
            // With projects present, the "choose project" placeholder is put first so nothing real
            // is selected at start. With none, the "no projects" placeholder is the only entry.
            List<string> projects = _badgePrinter.Projects();
            if (projects.Count < 1)
                projects.Add(Properties.Resources.ItemNoProjects);
            else
                projects.Insert(0, Properties.Resources.ItemChooseProject);
            foreach (string prj in projects)
            {
                sitem = prj;
                _cboProject.Items.Add(sitem);
            }
            _cboProject.EndUpdate();
            _cboProject.SelectedIndex = 0;

            // fill the designs and printers using the method to do so
            LoadDesigns();
            LoadPrinters();

            // handle event handlers
            _lvConfigs.SizeChanged += new EventHandler(_lvConfigs_SizeChanged);
            _lvConfigs.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(_lvConfigs_ItemSelectionChanged);
            _cboProject.SelectedIndexChanged += new EventHandler(_cboProject_SelectedIndexChanged);
            _cboDesign.SelectedIndexChanged += new EventHandler(_cboDesign_SelectedIndexChanged);
            _cboPrinter.SelectedIndexChanged += new EventHandler(_cboPrinter_SelectedIndexChanged);
            numericUpDownCopies.ValueChanged += new EventHandler(numericUpDownCopies_ValueChanged);
            numericUpDownStartingRecord.ValueChanged += new EventHandler(numericUpDownStartingRecord_ValueChanged);

            _dataInitialized = true;
        }

        private void LoadDesigns()
        {
            // The raw selected item, which may be a placeholder, is passed to SelectProject;
            // designs are asked for only when the project is valid.
            _badgePrinter.SelectProject((string)_cboProject.SelectedItem);
            _cboDesign.BeginUpdate();
            _cboDesign.Items.Clear();
            List<string> designs;
            if (this.IsProjectValid)
            {
                designs = _badgePrinter.Badges();
                _cboDesign.Enabled = (designs.Count > 0);
            }
            else
            {
                designs = new List<string>(1);
                _cboDesign.Enabled = false;
            }
            // A project with designs A and B yields [choose design, A, B], enabled. No designs
            // yields [no designs], disabled.
            if (designs.Count < 1)
                designs.Add(Properties.Resources.ItemNoDesigns);
            else
                designs.Insert(0, Properties.Resources.ItemChooseDesign);
            foreach (string bdg in designs)
                _cboDesign.Items.Add(bdg);
            _cboDesign.EndUpdate();
            // Items.Clear resets the selection to -1, so the assignment below changes the index
            // and, once handlers are attached, runs the design handler. The selected config's
            // design is kept when it is still listed.
            if (this.SelectedConfig != null &&
                _cboDesign.Items.Contains(this.SelectedConfig.BadgeDesign))
                _cboDesign.SelectedItem = this.SelectedConfig.BadgeDesign;
            else
                _cboDesign.SelectedIndex = 0;
        }

        private void LoadPrinters()
        {
            // The printer list comes from the printing object. The selected config's printer is
            // re-selected when it is still listed, and otherwise the first entry.
            List<string> printers = _badgePrinter.Printers();
            _cboPrinter.BeginUpdate();
            _cboPrinter.Items.Clear();
            foreach (string prn in printers)
                _cboPrinter.Items.Add(prn);
            if (_cboPrinter.Items.Count < 1)
                _cboPrinter.Items.Add(Properties.Resources.ItemNoPrinters);
            _cboPrinter.EndUpdate();
            if (this.SelectedConfig != null &&
                _cboPrinter.Items.Contains(this.SelectedConfig.BadgePrinter))
                _cboPrinter.SelectedItem = this.SelectedConfig.BadgePrinter;
            else
                _cboPrinter.SelectedIndex = 0;
        }

        private void _lvConfigs_ItemSelectionChanged
            (object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // If this is a selection and it supports our type, we can now recycle the
            // existing object to hold the values.
            if (e.IsSelected)
                UpdateControls((PrintConfigListViewItem)e.Item);
        }

        [Browsable(false)]
        public decimal MaxCopies
        {
            get { return this.numericUpDownCopies.Maximum; }
            set
            {
                // The value is clamped to the range 1 to 500: 0 becomes 1, 800 becomes 500, and 3
                // stays 3. A maximum below the current count pulls the spinner's value down with
                // it.
                if (value >= 1)
                {
                    if (value <= 500)
                    {
                        this.numericUpDownCopies.Maximum = value;
                    }
                    else
                    {
                        this.numericUpDownCopies.Maximum = 500;
                    }
                }
                else
                {
                    this.numericUpDownCopies.Maximum = 1;
                }
            }
        }

        private void numericUpDownCopies_ValueChanged(object sender, EventArgs e) {
            // All five fields are written back, not just the copies, so the item always mirrors
            // every editor. Validity is rechecked even when no config is loaded.
            if (this.SelectedConfig != null) {
                this.SelectedConfig.BadgeDesign = this.SelectedDesign;
                this.SelectedConfig.BadgePrinter = this.SelectedPrinter;
                this.SelectedConfig.Copies = this.Copies;
                this.SelectedConfig.StartingRecordNumber = this.StartingRecordNumber;
                this.SelectedConfig.ManagedOptions = this.ManagedOptions;
                this.Dirty = true;
            }
            FireValidityChangedEvent();
        }

        private void numericUpDownStartingRecord_ValueChanged(object sender, EventArgs e) {
            // This is the same full write-back as the copies handler; the item receives every
            // editor's current value.
            if (this.SelectedConfig != null) {
                this.SelectedConfig.BadgeDesign = this.SelectedDesign;
                this.SelectedConfig.BadgePrinter = this.SelectedPrinter;
                this.SelectedConfig.Copies = this.Copies;
                this.SelectedConfig.StartingRecordNumber = this.StartingRecordNumber;
                this.SelectedConfig.ManagedOptions = this.ManagedOptions;
                this.Dirty = true;
            }
            FireValidityChangedEvent();
        }

        private void _cboProject_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the project is written here. Reloading designs and printers changes their
            // selections, and their handlers write the remaining fields.
            if (this.SelectedConfig != null)
                this.SelectedConfig.BadgeProject = this.SelectedProject;
            this.LoadDesigns();
            this.LoadPrinters();
        }

        private void _cboDesign_SelectedIndexChanged(object sender, EventArgs e)
        {
            int maxSelectableRecordNumber = 1;
            // The record count is asked for only with a real project and design, so the
            // placeholders keep the maximum at 1.
            if (this.BadgePrinter != null && !string.IsNullOrEmpty(this.SelectedProject) && !string.IsNullOrEmpty(this.SelectedDesign))
            {
                this.BadgePrinter.SelectBadge(this.SelectedDesign);
                maxSelectableRecordNumber = this.BadgePrinter.NumberOfRecords();
            }
            // The value is reset to 1 before the maximum changes, so it always fits the new range.
            // This reset also runs the starting-record handler when the value was higher.
            numericUpDownStartingRecord.Value = 1;
            numericUpDownStartingRecord.Maximum = maxSelectableRecordNumber;
            // The spinner and its label are enabled only when there is a choice: 25 records gives
            // a maximum of 25, enabled, while 1 record gives a maximum of 1, disabled.
            if (maxSelectableRecordNumber > 1) {
                numericUpDownStartingRecord.Enabled = true;
                lblStartingRecordNumber.Enabled = true;
            }
            else {
                numericUpDownStartingRecord.Enabled = false;
                lblStartingRecordNumber.Enabled = false;
            }

            if (this.SelectedConfig != null) {
                this.SelectedConfig.BadgeDesign = this.SelectedDesign;
                this.SelectedConfig.BadgePrinter = this.SelectedPrinter;
                this.SelectedConfig.Copies = this.Copies;
                this.SelectedConfig.StartingRecordNumber = this.StartingRecordNumber;
                this.SelectedConfig.ManagedOptions = this.ManagedOptions;
                this.Dirty = true;
            }
            this.FireValidityChangedEvent();
        }

        private void _cboPrinter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A printer change writes back the full current selection like the other editors, then
            // rechecks validity.
            if (this.SelectedConfig != null) {
                this.SelectedConfig.BadgeDesign = this.SelectedDesign;
                this.SelectedConfig.BadgePrinter = this.SelectedPrinter;
                this.SelectedConfig.Copies = this.Copies;
                this.SelectedConfig.StartingRecordNumber = this.StartingRecordNumber;
                this.SelectedConfig.ManagedOptions = this.ManagedOptions;
                this.Dirty = true;
            }
            this.FireValidityChangedEvent();
        }

        private void _lvConfigs_SizeChanged(object sender, EventArgs e)
        {
            if (_enableConfigChooser)
            {// can't tile a list view with an area smaller than 2x2
                try
                {
                    // The width is half the client width, and the height is two font lines rounded
                    // up. For example, a width of 393 and a font height of 13.2 give a tile of 196
                    // by 28.
                    _lvConfigs.TileSize = new Size(
                        _lvConfigs.ClientSize.Width / 2,
                        2 * (int)Math.Ceiling(_lvConfigs.Font.GetHeight()));
                }
                catch
                { }
            }
        }

        private void UpdateControls(PrintConfigListViewItem item)
        {
            // Every value is read from the item before any editor changes. Each change fires a
            // handler that writes the editors' intermediate state into this item once it becomes
            // _currentConfig.
            _dirtyEnabled = false;

            // Managed options are set first so the handler write-backs during loading carry the
            // item's own options.
            ManagedOptions = item.ManagedOptions;
            string p = item.BadgePrinter;
            string prj = item.BadgeProject;
            string d = item.BadgeDesign;
            int c = item.Copies;
            int s = item.StartingRecordNumber;

            // do a little error checking for the copy number in case we get old values
            if (c < numericUpDownCopies.Minimum || c > numericUpDownCopies.Maximum)
                c = Convert.ToInt32(numericUpDownCopies.Minimum);

            _currentConfig = item;
            // The project is set first because its handler reloads designs and printers. Those
            // lists then match this project before the design is chosen.
            if (_cboProject.Items.Contains(prj))
                _cboProject.SelectedItem = prj;
            else
                _cboProject.SelectedIndex = 0;

            if (_cboPrinter.Items.Contains(p))
                _cboPrinter.SelectedItem = p;
            else
                _cboPrinter.SelectedIndex = 0;

            // this one is a little tricky because of the unknown
            if (_cboDesign.Items.Contains(d))
            {
                // LoadDesigns may already have selected this design through SelectedConfig, so it
                // is assigned only when it differs.
                if ((string)_cboDesign.SelectedItem != d)
                    _cboDesign.SelectedItem = d;
            }
            else
                _cboDesign.SelectedIndex = 0;

            // The starting record is set after the design because the design handler resets it to
            // 1 and replaces its maximum.
            numericUpDownCopies.Value = c;

            // do a little error checking for the starting record number in case we get old values
            if (s < numericUpDownStartingRecord.Minimum || s > numericUpDownStartingRecord.Maximum)
                s = Convert.ToInt32(numericUpDownStartingRecord.Minimum);
            numericUpDownStartingRecord.Value = s;
            // Tracking is turned back on, but Dirty keeps whatever value it had before the load.
            _dirtyEnabled = true;
        }

        #endregion Event Handlers

        #region Component Designer

        protected override void Dispose(bool disposing)
        {
            // The container holds the image list, so disposing it releases those images.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The table is four columns by six rows. Row 0 holds the list view across all columns, and
        /// rows 1 to 3 hold a label and a combo panel spanning three columns. Row 4 holds copies
        /// and starting record, and row 5 the enable checkbox. Copies start with a maximum of 5,
        /// and the starting record with a maximum of 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this._tableMainLayout = new TableLayoutPanel();
            this._pnlPrinter = new Panel();
            this._cboPrinter = new ComboBox();
            this._pnlProject = new Panel();
            this._cboProject = new ComboBox();
            this._pnlDesign = new Panel();
            this._cboDesign = new ComboBox();
            this._lvConfigs = new ListView();
            this._colDesign = new ColumnHeader();
            this._colPrinter = new ColumnHeader();
            this._images = new ImageList(this.components);
            this._lblDesign = new Label();
            this._lblProject = new Label();
            this._lblPrinter = new Label();
            this.lblCopies = new Label();
            this.numericUpDownCopies = new NumericUpDown();
            this._chkEnablePrinting = new CheckBox();
            this.lblStartingRecordNumber = new Label();
            this.numericUpDownStartingRecord = new NumericUpDown();
            this._grpPrintConfig = new GroupBox();
            this._tableMainLayout.SuspendLayout();
            this._pnlPrinter.SuspendLayout();
            this._pnlProject.SuspendLayout();
            this._pnlDesign.SuspendLayout();
            ((ISupportInitialize)(this.numericUpDownCopies)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownStartingRecord)).BeginInit();
            this._grpPrintConfig.SuspendLayout();
            this.SuspendLayout();
            //
            // _tableMainLayout
            //
            this._tableMainLayout.AutoSize = true;
            this._tableMainLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._tableMainLayout.ColumnCount = 4;
            this._tableMainLayout.ColumnStyles.Add(new ColumnStyle());
            this._tableMainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70F));
            this._tableMainLayout.ColumnStyles.Add(new ColumnStyle());
            this._tableMainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this._tableMainLayout.Controls.Add(this._pnlPrinter, 1, 1);
            this._tableMainLayout.Controls.Add(this._pnlProject, 1, 2);
            this._tableMainLayout.Controls.Add(this._pnlDesign, 1, 3);
            this._tableMainLayout.Controls.Add(this._lvConfigs, 0, 0);
            this._tableMainLayout.Controls.Add(this._lblDesign, 0, 3);
            this._tableMainLayout.Controls.Add(this._lblProject, 0, 2);
            this._tableMainLayout.Controls.Add(this._lblPrinter, 0, 1);
            this._tableMainLayout.Controls.Add(this.lblCopies, 0, 4);
            this._tableMainLayout.Controls.Add(this.numericUpDownCopies, 1, 4);
            this._tableMainLayout.Controls.Add(this._chkEnablePrinting, 1, 5);
            this._tableMainLayout.Controls.Add(this.lblStartingRecordNumber, 2, 4);
            this._tableMainLayout.Controls.Add(this.numericUpDownStartingRecord, 3, 4);
            this._tableMainLayout.Dock = DockStyle.Top;
            this._tableMainLayout.Location = new Point(3, 16);
            this._tableMainLayout.Name = "_tableMainLayout";
            this._tableMainLayout.RowCount = 6;
            this._tableMainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 100F));
            this._tableMainLayout.RowStyles.Add(new RowStyle());
            this._tableMainLayout.RowStyles.Add(new RowStyle());
            this._tableMainLayout.RowStyles.Add(new RowStyle());
            this._tableMainLayout.RowStyles.Add(new RowStyle());
            this._tableMainLayout.RowStyles.Add(new RowStyle());
            this._tableMainLayout.Size = new Size(399, 231);
            this._tableMainLayout.TabIndex = 0;
            //
            // _pnlPrinter
            //
            this._pnlPrinter.AutoSize = true;
            this._pnlPrinter.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._tableMainLayout.SetColumnSpan(this._pnlPrinter, 3);
            this._pnlPrinter.Controls.Add(this._cboPrinter);
            this._pnlPrinter.Dock = DockStyle.Fill;
            this._pnlPrinter.Location = new Point(49, 103);
            this._pnlPrinter.Name = "_pnlPrinter";
            this._pnlPrinter.Size = new Size(347, 21);
            this._pnlPrinter.TabIndex = 3;
            //
            // _cboPrinter
            //
            this._cboPrinter.Dock = DockStyle.Top;
            this._cboPrinter.DropDownStyle = ComboBoxStyle.DropDownList;
            this._cboPrinter.FormattingEnabled = true;
            this._cboPrinter.Location = new Point(0, 0);
            this._cboPrinter.Name = "_cboPrinter";
            this._cboPrinter.Size = new Size(347, 21);
            this._cboPrinter.TabIndex = 0;
            //
            // _pnlProject
            //
            this._pnlProject.AutoSize = true;
            this._tableMainLayout.SetColumnSpan(this._pnlProject, 3);
            this._pnlProject.Controls.Add(this._cboProject);
            this._pnlProject.Dock = DockStyle.Fill;
            this._pnlProject.Location = new Point(49, 130);
            this._pnlProject.Name = "_pnlProject";
            this._pnlProject.Size = new Size(347, 21);
            this._pnlProject.TabIndex = 4;
            //
            // _cboProject
            //
            this._cboProject.Dock = DockStyle.Top;
            this._cboProject.DropDownStyle = ComboBoxStyle.DropDownList;
            this._cboProject.FormattingEnabled = true;
            this._cboProject.Location = new Point(0, 0);
            this._cboProject.Name = "_cboProject";
            this._cboProject.Size = new Size(347, 21);
            this._cboProject.TabIndex = 0;
            //
            // _pnlDesign
            //
            this._pnlDesign.AutoSize = true;
            this._pnlDesign.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._tableMainLayout.SetColumnSpan(this._pnlDesign, 3);
            this._pnlDesign.Controls.Add(this._cboDesign);
            this._pnlDesign.Dock = DockStyle.Fill;
            this._pnlDesign.Location = new Point(49, 157);
            this._pnlDesign.Name = "_pnlDesign";
            this._pnlDesign.Size = new Size(347, 21);
            this._pnlDesign.TabIndex = 5;
            //
            // _cboDesign
            //
            this._cboDesign.Dock = DockStyle.Top;
            this._cboDesign.DropDownStyle = ComboBoxStyle.DropDownList;
            this._cboDesign.FormattingEnabled = true;
            this._cboDesign.Location = new Point(0, 0);
            this._cboDesign.Name = "_cboDesign";
            this._cboDesign.Size = new Size(347, 21);
            this._cboDesign.TabIndex = 0;
            //
            // _lvConfigs
            //
            this._lvConfigs.Columns.AddRange(new ColumnHeader[] {
                this._colDesign,
                this._colPrinter});
            this._tableMainLayout.SetColumnSpan(this._lvConfigs, 4);
            this._lvConfigs.Dock = DockStyle.Fill;
            this._lvConfigs.FullRowSelect = true;
            this._lvConfigs.HideSelection = false;
            this._lvConfigs.LargeImageList = this._images;
            this._lvConfigs.Location = new Point(3, 3);
            this._lvConfigs.MultiSelect = false;
            this._lvConfigs.Name = "_lvConfigs";
            this._lvConfigs.Size = new Size(393, 94);
            this._lvConfigs.Sorting = SortOrder.Ascending;
            this._lvConfigs.TabIndex = 0;
            this._lvConfigs.UseCompatibleStateImageBehavior = false;
            this._lvConfigs.View = View.Tile;
            //
            // _colDesign
            //
            this._colDesign.Text = "Design";
            //
            // _colPrinter
            //
            this._colPrinter.Text = "Printer";
            //
            // _images
            //
            this._images.ColorDepth = ColorDepth.Depth32Bit;
            this._images.ImageSize = new Size(32, 32);
            this._images.TransparentColor = Color.Transparent;
            //
            // _lblDesign
            //
            this._lblDesign.Anchor = AnchorStyles.Left;
            this._lblDesign.AutoSize = true;
            this._lblDesign.Location = new Point(3, 161);
            this._lblDesign.Name = "_lblDesign";
            this._lblDesign.Size = new Size(40, 13);
            this._lblDesign.TabIndex = 2;
            this._lblDesign.Text = "Design";
            //
            // _lblProject
            //
            this._lblProject.Anchor = AnchorStyles.Left;
            this._lblProject.AutoSize = true;
            this._lblProject.Location = new Point(3, 134);
            this._lblProject.Name = "_lblProject";
            this._lblProject.Size = new Size(40, 13);
            this._lblProject.TabIndex = 1;
            this._lblProject.Text = "Project";
            //
            // _lblPrinter
            //
            this._lblPrinter.Anchor = AnchorStyles.Left;
            this._lblPrinter.AutoSize = true;
            this._lblPrinter.Location = new Point(3, 107);
            this._lblPrinter.Name = "_lblPrinter";
            this._lblPrinter.Size = new Size(37, 13);
            this._lblPrinter.TabIndex = 0;
            this._lblPrinter.Text = "Printer";
            //
            // lblCopies
            //
            this.lblCopies.Anchor = AnchorStyles.Left;
            this.lblCopies.AutoSize = true;
            this.lblCopies.Location = new Point(3, 187);
            this.lblCopies.Name = "lblCopies";
            this.lblCopies.Size = new Size(39, 13);
            this.lblCopies.TabIndex = 3;
            this.lblCopies.Text = "Copies";
            //
            // numericUpDownCopies
            //
            this.numericUpDownCopies.Anchor = AnchorStyles.Left;
            this.numericUpDownCopies.Location = new Point(49, 184);
            this.numericUpDownCopies.Maximum = 5;
            this.numericUpDownCopies.Minimum = 1;
            this.numericUpDownCopies.Name = "numericUpDownCopies";
            this.numericUpDownCopies.Size = new Size(43, 20);
            this.numericUpDownCopies.TabIndex = 6;
            this.numericUpDownCopies.Value = 1;
            //
            // _chkEnablePrinting
            //
            this._chkEnablePrinting.AutoSize = true;
            this._chkEnablePrinting.Checked = true;
            this._chkEnablePrinting.CheckState = CheckState.Checked;
            this._tableMainLayout.SetColumnSpan(this._chkEnablePrinting, 3);
            this._chkEnablePrinting.Location = new Point(49, 210);
            this._chkEnablePrinting.Name = "_chkEnablePrinting";
            this._chkEnablePrinting.Size = new Size(129, 17);
            this._chkEnablePrinting.TabIndex = 8;
            this._chkEnablePrinting.Text = "Enable badge printing";
            this._chkEnablePrinting.UseVisualStyleBackColor = true;
            //
            // lblStartingRecordNumber
            //
            this.lblStartingRecordNumber.Anchor = AnchorStyles.Right;
            this.lblStartingRecordNumber.AutoSize = true;
            this.lblStartingRecordNumber.Location = new Point(119, 187);
            this.lblStartingRecordNumber.Name = "lblStartingRecordNumber";
            this.lblStartingRecordNumber.Size = new Size(121, 13);
            this.lblStartingRecordNumber.TabIndex = 8;
            this.lblStartingRecordNumber.Text = "Starting Record Number";
            //
            // numericUpDownStartingRecord
            //
            this.numericUpDownStartingRecord.Location = new Point(246, 184);
            this.numericUpDownStartingRecord.Maximum = 1;
            this.numericUpDownStartingRecord.Minimum = 1;
            this.numericUpDownStartingRecord.Name = "numericUpDownStartingRecord";
            this.numericUpDownStartingRecord.Size = new Size(44, 20);
            this.numericUpDownStartingRecord.TabIndex = 7;
            this.numericUpDownStartingRecord.Value = 1;
            //
            // _grpPrintConfig
            //
            this._grpPrintConfig.AutoSize = true;
            this._grpPrintConfig.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._grpPrintConfig.Controls.Add(this._tableMainLayout);
            this._grpPrintConfig.Dock = DockStyle.Fill;
            this._grpPrintConfig.Location = new Point(0, 0);
            this._grpPrintConfig.Name = "_grpPrintConfig";
            this._grpPrintConfig.Size = new Size(405, 250);
            this._grpPrintConfig.TabIndex = 1;
            this._grpPrintConfig.TabStop = false;
            this._grpPrintConfig.Text = "Printer Options";
            //
            // PrintSettingsControl
            //
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this._grpPrintConfig);
            this.Name = "PrintSettingsControl";
            this.Size = new Size(405, 250);
            this._tableMainLayout.ResumeLayout(false);
            this._tableMainLayout.PerformLayout();
            this._pnlPrinter.ResumeLayout(false);
            this._pnlProject.ResumeLayout(false);
            this._pnlDesign.ResumeLayout(false);
            ((ISupportInitialize)(this.numericUpDownCopies)).EndInit();
            ((ISupportInitialize)(this.numericUpDownStartingRecord)).EndInit();
            this._grpPrintConfig.ResumeLayout(false);
            this._grpPrintConfig.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Component Designer
    }
}
