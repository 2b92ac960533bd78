/*
 * Shows and edits an evacuee's tracking ID, priority, destination, special needs and incident
 * assignment in one Windows Forms user control. Populate binds the four lists, and until it runs
 * the Priority, SpecialNeeds, IncidentAssignmentId and LocationID setters change nothing because
 * each list's DataSource is still null. Populate applies DefaultPriorityCode,
 * DefaultIncidentAssignmentId and DefaultLocationId, so callers set those before calling it. Every
 * edit goes through DataChangedHandler, which reads the FieldType stored in the control's Tag and
 * raises FieldChanged. The priority list is owner-drawn, with colours chosen from each item's
 * numeric code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Elledor.App.evacTRAX.Data;
using Elledor.App.evacTRAX.Properties;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.App.evacTRAX.Controls {
    public class TrackInformationControl : UserControl {
        #region fields

        /// <summary>
        /// Validates the characters allowed in an identity code
        /// </summary>
        private static readonly Regex _identityCodeValidator = new Regex(@"[a-z0-9'\-]", RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);

        /// <summary>
        /// Holds the default priority code value
        /// </summary>
        private string _defaultPriorityCode = string.Empty;

        /// <summary>
        /// Holds the ID of the default assignment for the incident associated with the Reader
        /// </summary>
        private int _defaultIncidentAssignmentId = int.MinValue;

        /// <summary>
        /// Holds a value indicating the default location the evacuee is destined to be routed to.
        /// </summary>
        private int _defaultLocationId = int.MinValue;

        /// <summary>
        /// Holds the mapping of priority levels to priority objects
        /// </summary>
        private Dictionary<int, NamedID> _priorities = new Dictionary<int, NamedID>();

        /// <summary>
        /// Backing delegate for FieldChanged; it stays null while nobody subscribes, and
        /// DataChangedHandler checks for that before raising.
        /// </summary>
        private FieldChangedEventHandler _fieldChanged;
        private IContainer components;
        private GroupBox _grpTrackInfo;
        private TableLayoutPanel _tableContentLayout;
        private Label _lblID;
        private Label _lblDestination;
        private Label _lblNeeds;
        private TextBox _txtID;
        private Panel _pnlPriority;
        private ComboBox _cboPriority;
        private Panel _pnlDestination;
        private ComboBox _cboDestination;
        private Panel _pnlNeeds;
        private ComboBox _cboNeeds;
        private Label _lblAssignment;
        private ComboBox _cboAssignment;
        private Panel _pnlAssignment;
        private Label _lblPriority;
        #endregion

        #region events [TrackInformationControl]

        #region control events

        [Category("Personal Information Changed")]
        [Description("Occurs when the value of one of the fields is changed.")]
        [Browsable(true)]
        public event FieldChangedEventHandler FieldChanged {
            add { _fieldChanged += value; }
            remove { _fieldChanged -= value; }
        }
        #endregion
        #endregion

        #region properties [TrackInformationControl]

        #region public properties

        [Browsable(true)]
        [Category("Tracking Information")]
        [Description("The ID for the evacuee")]
        [DefaultValue("")]
        public string ID {
            get {
                // Leading and trailing blanks are trimmed on read, so callers never see them even
                // though the text box keeps them.
                return _txtID.Text.Trim();
            }
            set {
                // Stores the value untrimmed; if the text changes, TextChanged runs
                // DataChangedHandler and FieldChanged is raised.
                _txtID.Text = value;
            }
        }

        #region priority

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public NamedID Priority {
            get {
                return _cboPriority.SelectedItem as NamedID;
            }
            set {
                // A null value, or a list that is not yet bound, leaves the selection alone. A
                // non-empty code is matched against ValueMember "Code" and only assigned when it
                // differs from the current value. An empty code falls back to
                // SelectDefaultPriority.
                if (value == null || _cboPriority.DataSource == null) {
                    // corresponding data has not been loaded
                } else if (!String.IsNullOrEmpty(value.Code)) {
                    if ((string)_cboPriority.SelectedValue != value.Code)
                        _cboPriority.SelectedValue = value.Code;
                } else {
                    SelectDefaultPriority();
                }
            }
        }

        /// <summary>
        /// Gets or sets the default priority code to use when none is provided.
        /// </summary>
        [Category("Behavior")]
        [Description("The default priority code to use when none is provided.")]
        [DefaultValue("")]
        public string DefaultPriorityCode {
            get {
                return _defaultPriorityCode;
            }
            set {
                // Null is stored as an empty string, so SelectDefaultPriority can read Length
                // without a null check.
                _defaultPriorityCode = (value == null) ? string.Empty : value;
            }
        }

        /// <summary>
        /// Gets or sets the label to use for the priority code.
        /// </summary>
        [Category("Appearance")]
        [Description("The label to use for the priority code value.")]
        [DefaultValue("Priority")]
        public string PriorityCodeLabel {
            get {
                return _lblPriority.Text;
            }
            set {
                _lblPriority.Text = value;
            }
        }
        #endregion

        #region special needs

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public NamedID SpecialNeeds {
            get {
                return _cboNeeds.SelectedItem as NamedID;
            }
            set {
                // An ID above 0 is selected through ValueMember "ID". Zero or a negative ID
                // selects the first entry, if the list has any.
                if (value == null || _cboNeeds.DataSource == null) {
                    // corresponding data has not been loaded
                } else if (value.ID > 0) {
                    _cboNeeds.SelectedValue = value.ID;
                } else if (_cboNeeds.Items.Count > 0) {
                    _cboNeeds.SelectedIndex = 0;
                }
            }
        }
        #endregion

        #region assignment

        /// <summary>
        /// Gets or sets the default incident assignment.
        /// This corrsponds to the EventID associated with the Reader scanning the barcode.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DefaultIncidentAssignmentId {
            get {
                return _defaultIncidentAssignmentId;
            }
            set {
                _defaultIncidentAssignmentId = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        /// <summary>
        /// Gets or sets the default location where to route the evacuee when none is specified.
        /// </summary>
        public int DefaultLocationId {
            get {
                return _defaultLocationId;
            }
            set {
                _defaultLocationId = value;
            }
        }

        /// <summary>
        /// Gets or sets the incident assignment ID of the evacuee
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int IncidentAssignmentId {
            get {
                // Unboxing needs a current selection: a null SelectedValue cannot be cast to int
                // and throws.
                return (int)this._cboAssignment.SelectedValue;
            }
            set {
                // Positive values are selected directly. Otherwise the default assignment is
                // tried, and when it is not in the list SelectedValue turns null and the first
                // entry is used. For example, value 0 with default 7 and no item 7 ends on index
                // 0. With no positive default, index 0 is used straight away.
                if (_cboAssignment.DataSource == null) {
                    // corresponding data has not been loaded
                } else if (value > 0) {
                    this._cboAssignment.SelectedValue = value;
                } else if (_defaultIncidentAssignmentId > 0) {
                    this._cboAssignment.SelectedValue = _defaultIncidentAssignmentId;
                    if (_cboAssignment.SelectedValue == null)
                        _cboAssignment.SelectedIndex = 0;
                } else {
                    this._cboAssignment.SelectedIndex = 0;
                }
            }
        }
        #endregion

        #region location

        [Browsable(false)]
        public int LocationID {
            get {
                // int.MinValue stands for "no selection", the same value PopulateLocations gives
                // its first entry and the initial DefaultLocationId.
                if (_cboDestination.SelectedValue == null)
                    return int.MinValue;

                return (int)_cboDestination.SelectedValue;
            }
            set {
                if (_cboDestination.DataSource != null) {
                    // Values below 1 are swapped for DefaultLocationId. If that ID is not in the
                    // list, the selection falls back to index 0, the entry PopulateLocations
                    // overwrote.
                    _cboDestination.SelectedValue = (value < 1) ? _defaultLocationId : value;
                    if (_cboDestination.SelectedValue == null)
                        _cboDestination.SelectedIndex = 0;
                }
            }
        }

        public string LocationName {
            get {
                // Returns an empty string both when nothing is selected and for IDs below 1, so
                // the entry at index 0 built with int.MinValue yields "".
                if (_cboDestination.SelectedValue == null || (int)_cboDestination.SelectedValue < 1)
                    return string.Empty;

                return ((NamedID)this._cboDestination.SelectedItem).Name;
            }
        }
        #endregion

        #region misc

        /// <summary>
        /// Gets or sets whether the TraxID box is readonly
        /// </summary>
        [Category("Behavior")]
        [Description("Whether the identity code field is editable by users.")]
        [DefaultValue(false)]
        [Browsable(true)]
        public bool ReadOnlyIdentityCode {
            get {
                return _txtID.ReadOnly;
            }
            set {
                _txtID.ReadOnly = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the ID code field is enabled.
        /// </summary>
        [Category("Behavior")]
        [Description("Whether the field for entering an identity code is enabled.")]
        [DefaultValue(true)]
        [Browsable(true)]
        public bool IdentityCodeFieldEnabled {
            get {
                return _txtID.Enabled;
            }
            set {
                _txtID.Enabled = value;
            }
        }
        #endregion
        #endregion
        #endregion

        #region constructors [TrackInformationControl]

        public TrackInformationControl() {
            // Must run first, because it creates every control the following lines configure.
            this.InitializeComponent();

            // Display and value members decide what SelectedValue returns: an ID for needs,
            // assignment and destination, and a Code string for priority, as the setters and
            // SelectDefaultPriority expect.
            this._cboNeeds.DisplayMember = "Name";
            this._cboNeeds.ValueMember = "ID";
            this._cboPriority.DisplayMember = "Name";
            this._cboPriority.ValueMember = "Code";
            this._cboAssignment.DisplayMember = "Name";
            this._cboAssignment.ValueMember = "ID";
            this._cboDestination.DisplayMember = "Name";
            this._cboDestination.ValueMember = "ID";

            // Replaces the designer's fixed MaxLength with the length of the stored IdentityCode
            // column.
            this._txtID.MaxLength = TraxPersonTable.GetColumn("IdentityCode").MaximumLength;

            // DataChangedHandler casts each sender's Tag to FieldType, so every control wired to
            // it needs one of these tags.
            this._txtID.Tag = FieldType.ID;
            this._cboDestination.Tag = FieldType.Destination;
            this._cboNeeds.Tag = FieldType.SpecialNeeds;
            this._cboPriority.Tag = FieldType.Priority;
            this._cboAssignment.Tag = FieldType.Assignment;
        }
        #endregion

        #region methods [TrackInformationControl]

        #region private methods
        /// <summary>
        /// Draw handler for the OwnerDrawFixed priority list. Codes that parse to 0 to 4 get fixed
        /// foreground and background pairs; for example code "2" draws black text on yellow.
        /// Non-numeric codes become -1 and, like any other number, use the system control colours.
        /// </summary>
        private void DrawPrioritiesColored(object sender, DrawItemEventArgs e) {
            // The index is negative when there is no item to draw, for example an empty selection
            // box.
            if (e.Index < 0)
                return;

            NamedID item = (NamedID)((ComboBox)sender).Items[e.Index];

            int priority;
            if (!int.TryParse(item.Code, out priority))
                priority = -1;

            Brush foreBrush = SystemBrushes.ControlText;
            Brush backBrush = SystemBrushes.Control;

            switch (priority) {
                case 0:
                    foreBrush = Brushes.White;
                    backBrush = Brushes.Black;
                    break;
                case 1:
                    foreBrush = Brushes.White;
                    backBrush = Brushes.Red;
                    break;
                case 2:
                    foreBrush = Brushes.Black;
                    backBrush = Brushes.Yellow;
                    break;
                case 3:
                    foreBrush = Brushes.White;
                    backBrush = Brushes.Green;
                    break;
                case 4:
                    foreBrush = Brushes.Black;
                    backBrush = Brushes.White;
                    break;
            }

            e.Graphics.FillRectangle(backBrush, e.Bounds);
            e.Graphics.DrawString(item.Name, e.Font, foreBrush, (RectangleF)e.Bounds);
        }
        #endregion

        #region public methods
        /// <summary>
        /// Validates the internal data
        /// </summary>
        /// <returns>
        /// An array of strings representing the validation messages;
        /// empty array if validation passed
        /// </returns>
        public string[] ValidateUserData() {
            var errors = new List<string>();

            // Checks the raw text, not the trimmed ID property.
            if (this._txtID.Text.Length < 1)
                errors.Add(Resources.ErrEvacueeIDEmpty);
            // SelectedValue is tested for null before the int cast, so an empty selection adds a
            // message instead of throwing; IDs below 1 also fail.
            if (_cboAssignment.SelectedValue == null || (int)_cboAssignment.SelectedValue < 1)
                errors.Add(Resources.ErrNoAssignment);

            return errors.ToArray();
        }

        /// <summary>
        /// Locations are bound first. For the other three lists the handler is detached while
        /// DataSource is assigned, so binding does not raise FieldChanged, and reattached
        /// afterwards. The default assignment and default priority are then selected with handlers
        /// attached, so those selections can raise FieldChanged.
        /// </summary>
        public void Populate(NamedID[] priorities, NamedID[] needs, NamedID[] incidentAssignments, int orgTraxID) {
            this.PopulateLocations(orgTraxID);
            this._cboNeeds.SelectedIndexChanged -= this.DataChangedHandler;
            this._cboNeeds.DataSource = needs;
            this._cboNeeds.SelectedIndexChanged += this.DataChangedHandler;

            this._cboPriority.SelectedIndexChanged -= this.DataChangedHandler;
            this._cboPriority.DataSource = priorities;
            this._cboPriority.SelectedIndexChanged += this.DataChangedHandler;

            this._cboAssignment.SelectedIndexChanged -= this.DataChangedHandler;
            this._cboAssignment.DataSource = incidentAssignments;
            this._cboAssignment.SelectedIndexChanged += this.DataChangedHandler;
            this._cboAssignment.SelectedValue = _defaultIncidentAssignmentId;

            // Rebuilds the level-to-item map from codes that parse as integers; non-numeric codes
            // are skipped, and a repeated level keeps the last item.
            this._priorities.Clear();
            int level;
            foreach (NamedID np in priorities) {
                if (int.TryParse(np.Code, out level))
                    _priorities[level] = np;
            }

            // select the highest priority value not above the default
            this.SelectDefaultPriority();
        }

        /// <summary>
        /// Selects the highest priority not above the default priority.
        /// </summary>
        private void SelectDefaultPriority() {
            // Does nothing when no code was numeric or the default is already selected.
            if (_priorities.Count < 1 || (string)_cboPriority.SelectedValue == _defaultPriorityCode)
                return;

            int code;
            // Walks down from the default level to the nearest level present in _priorities. For
            // example, default "3" with levels 1, 2 and 4 stops at 2, selects it and rewrites the
            // default to "2". If the walk ends at 0, or at -1 when no level was found, index 0 is
            // selected instead. A non-numeric or empty default also selects index 0.
            if ((_defaultPriorityCode.Length > 0 && int.TryParse(_defaultPriorityCode, out code))) {
                int i = code;
                for (; i >= 0 && !_priorities.ContainsKey(i); i--) ;
                if (i > 0) {
                    _cboPriority.SelectedValue = _priorities[i].Code;
                    if (i != code)
                        _defaultPriorityCode = i.ToString();
                } else
                    _cboPriority.SelectedIndex = 0;
            } else
                _cboPriority.SelectedIndex = 0;
        }

        private void PopulateLocations(int orgTraxID) {
            // In the designer the method returns before any location lookup runs, so the list
            // stays unbound.
            if (this.DesignMode)
                return;

            var locs = NamedID.GetLocations(orgTraxID, 1, false, "S", "H");
            // Element 0 is overwritten with an entry built from int.MinValue and the
            // NullAssignment text, so the returned collection needs at least one element.
            locs[0] = new NamedID(int.MinValue, Resources.NullAssignment);

            this._cboDestination.DataSource = locs;
            // With DefaultLocationId still at its initial int.MinValue, this selects the entry
            // written into index 0.
            this._cboDestination.SelectedValue = _defaultLocationId;
        }
        #endregion

        #region event handlers
        private void DataChangedHandler(object sender, EventArgs e) {
            if (_fieldChanged != null) {
                if (sender == _cboDestination) {
                    // The destination reports LocationName instead of the combo text, so the entry
                    // at index 0 arrives as an empty string.
                    _fieldChanged(this, new FieldChangedEventArgs((FieldType)_cboDestination.Tag, this.LocationName));
                } else {
                    Control cb = (Control)sender;
                    // Other controls report their Text, which for the combos is the displayed
                    // Name.
                    _fieldChanged(this, new FieldChangedEventArgs((FieldType)cb.Tag, cb.Text));
                }
            }
        }

        private void _txtID_KeyPress(object sender, KeyPressEventArgs e) {
            // Setting Handled to true drops the key. Only letters (any case, because of
            // IgnoreCase), digits, apostrophe, hyphen, period and backspace get through.
            e.Handled = !(_identityCodeValidator.IsMatch(e.KeyChar.ToString()) || e.KeyChar == '.' || e.KeyChar == (char)Keys.Back);
        }
        #endregion
        #endregion

        #region dispose [TrackInformationControl]
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // The component container is disposed only when managed resources are being released;
            // the base class handles the rest.
            if (disposing)
                if (components != null)
                    components.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this._grpTrackInfo = new System.Windows.Forms.GroupBox();
            this._tableContentLayout = new System.Windows.Forms.TableLayoutPanel();
            this._lblID = new System.Windows.Forms.Label();
            this._lblPriority = new System.Windows.Forms.Label();
            this._lblDestination = new System.Windows.Forms.Label();
            this._lblNeeds = new System.Windows.Forms.Label();
            this._txtID = new System.Windows.Forms.TextBox();
            this._pnlPriority = new System.Windows.Forms.Panel();
            this._cboPriority = new System.Windows.Forms.ComboBox();
            this._pnlDestination = new System.Windows.Forms.Panel();
            this._cboDestination = new System.Windows.Forms.ComboBox();
            this._pnlNeeds = new System.Windows.Forms.Panel();
            this._cboNeeds = new System.Windows.Forms.ComboBox();
            this._lblAssignment = new System.Windows.Forms.Label();
            this._pnlAssignment = new System.Windows.Forms.Panel();
            this._cboAssignment = new System.Windows.Forms.ComboBox();
            this._grpTrackInfo.SuspendLayout();
            this._tableContentLayout.SuspendLayout();
            this._pnlPriority.SuspendLayout();
            this._pnlDestination.SuspendLayout();
            this._pnlNeeds.SuspendLayout();
            this._pnlAssignment.SuspendLayout();
            this.SuspendLayout();
            // 
            // _grpTrackInfo
            // 
            this._grpTrackInfo.AutoSize = true;
            this._grpTrackInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._grpTrackInfo.Controls.Add(this._tableContentLayout);
            this._grpTrackInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this._grpTrackInfo.Location = new System.Drawing.Point(0, 0);
            this._grpTrackInfo.Name = "_grpTrackInfo";
            this._grpTrackInfo.Size = new System.Drawing.Size(386, 127);
            this._grpTrackInfo.TabIndex = 0;
            this._grpTrackInfo.TabStop = false;
            this._grpTrackInfo.Text = "Tracking Information";
            // 
            // _tableContentLayout
            // 
            this._tableContentLayout.AutoSize = true;
            this._tableContentLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableContentLayout.ColumnCount = 4;
            this._tableContentLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableContentLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableContentLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableContentLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableContentLayout.Controls.Add(this._lblID, 0, 0);
            this._tableContentLayout.Controls.Add(this._lblPriority, 2, 0);
            this._tableContentLayout.Controls.Add(this._lblDestination, 0, 1);
            this._tableContentLayout.Controls.Add(this._lblNeeds, 0, 2);
            this._tableContentLayout.Controls.Add(this._txtID, 1, 0);
            this._tableContentLayout.Controls.Add(this._pnlPriority, 3, 0);
            this._tableContentLayout.Controls.Add(this._pnlDestination, 1, 1);
            this._tableContentLayout.Controls.Add(this._pnlNeeds, 1, 2);
            this._tableContentLayout.Controls.Add(this._lblAssignment, 0, 3);
            this._tableContentLayout.Controls.Add(this._pnlAssignment, 1, 3);
            this._tableContentLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this._tableContentLayout.Location = new System.Drawing.Point(3, 16);
            this._tableContentLayout.Name = "_tableContentLayout";
            this._tableContentLayout.RowCount = 4;
            this._tableContentLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableContentLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableContentLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableContentLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableContentLayout.Size = new System.Drawing.Size(380, 108);
            this._tableContentLayout.TabIndex = 0;
            // 
            // _lblID
            // 
            this._lblID.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._lblID.AutoSize = true;
            this._lblID.ForeColor = System.Drawing.Color.Red;
            this._lblID.Location = new System.Drawing.Point(57, 7);
            this._lblID.Name = "_lblID";
            this._lblID.Size = new System.Drawing.Size(22, 13);
            this._lblID.TabIndex = 0;
            this._lblID.Text = "*ID";
            // 
            // _lblPriority
            // 
            this._lblPriority.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._lblPriority.AutoSize = true;
            this._lblPriority.Location = new System.Drawing.Point(212, 7);
            this._lblPriority.Name = "_lblPriority";
            this._lblPriority.Size = new System.Drawing.Size(38, 13);
            this._lblPriority.TabIndex = 2;
            this._lblPriority.Text = "Priority";
            // 
            // _lblDestination
            // 
            this._lblDestination.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._lblDestination.AutoSize = true;
            this._lblDestination.ForeColor = System.Drawing.SystemColors.ControlText;
            this._lblDestination.Location = new System.Drawing.Point(19, 34);
            this._lblDestination.Name = "_lblDestination";
            this._lblDestination.Size = new System.Drawing.Size(60, 13);
            this._lblDestination.TabIndex = 3;
            this._lblDestination.Text = "Destination";
            // 
            // _lblNeeds
            // 
            this._lblNeeds.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._lblNeeds.AutoSize = true;
            this._lblNeeds.ForeColor = System.Drawing.SystemColors.ControlText;
            this._lblNeeds.Location = new System.Drawing.Point(3, 61);
            this._lblNeeds.Name = "_lblNeeds";
            this._lblNeeds.Size = new System.Drawing.Size(76, 13);
            this._lblNeeds.TabIndex = 4;
            this._lblNeeds.Text = "Special Needs";
            // 
            // _txtID
            // 
            this._txtID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._txtID.Location = new System.Drawing.Point(85, 3);
            this._txtID.MaxLength = 15;
            this._txtID.Name = "_txtID";
            this._txtID.Size = new System.Drawing.Size(121, 20);
            this._txtID.TabIndex = 1;
            this._txtID.TextChanged += new System.EventHandler(this.DataChangedHandler);
            this._txtID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._txtID_KeyPress);
            // 
            // _pnlPriority
            // 
            this._pnlPriority.AutoSize = true;
            this._pnlPriority.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._pnlPriority.Controls.Add(this._cboPriority);
            this._pnlPriority.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pnlPriority.Location = new System.Drawing.Point(256, 3);
            this._pnlPriority.Name = "_pnlPriority";
            this._pnlPriority.Size = new System.Drawing.Size(121, 21);
            this._pnlPriority.TabIndex = 9;
            // 
            // _cboPriority
            // 
            this._cboPriority.Dock = System.Windows.Forms.DockStyle.Top;
            this._cboPriority.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cboPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboPriority.FormattingEnabled = true;
            this._cboPriority.Location = new System.Drawing.Point(0, 0);
            this._cboPriority.Name = "_cboPriority";
            this._cboPriority.Size = new System.Drawing.Size(121, 21);
            this._cboPriority.TabIndex = 0;
            this._cboPriority.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.DrawPrioritiesColored);
            this._cboPriority.SelectedIndexChanged += new System.EventHandler(this.DataChangedHandler);
            // 
            // _pnlDestination
            // 
            this._pnlDestination.AutoSize = true;
            this._pnlDestination.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableContentLayout.SetColumnSpan(this._pnlDestination, 3);
            this._pnlDestination.Controls.Add(this._cboDestination);
            this._pnlDestination.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pnlDestination.Location = new System.Drawing.Point(85, 30);
            this._pnlDestination.Name = "_pnlDestination";
            this._pnlDestination.Size = new System.Drawing.Size(292, 21);
            this._pnlDestination.TabIndex = 10;
            // 
            // _cboDestination
            // 
            this._cboDestination.Dock = System.Windows.Forms.DockStyle.Top;
            this._cboDestination.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboDestination.FormattingEnabled = true;
            this._cboDestination.Location = new System.Drawing.Point(0, 0);
            this._cboDestination.Name = "_cboDestination";
            this._cboDestination.Size = new System.Drawing.Size(292, 21);
            this._cboDestination.TabIndex = 0;
            this._cboDestination.SelectedIndexChanged += new System.EventHandler(this.DataChangedHandler);
            // 
            // _pnlNeeds
            // 
            this._pnlNeeds.AutoSize = true;
            this._pnlNeeds.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableContentLayout.SetColumnSpan(this._pnlNeeds, 3);
            this._pnlNeeds.Controls.Add(this._cboNeeds);
            this._pnlNeeds.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pnlNeeds.Location = new System.Drawing.Point(85, 57);
            this._pnlNeeds.Name = "_pnlNeeds";
            this._pnlNeeds.Size = new System.Drawing.Size(292, 21);
            this._pnlNeeds.TabIndex = 11;
            // 
            // _cboNeeds
            // 
            this._cboNeeds.Dock = System.Windows.Forms.DockStyle.Top;
            this._cboNeeds.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboNeeds.FormattingEnabled = true;
            this._cboNeeds.Location = new System.Drawing.Point(0, 0);
            this._cboNeeds.Name = "_cboNeeds";
            this._cboNeeds.Size = new System.Drawing.Size(292, 21);
            this._cboNeeds.TabIndex = 0;
            this._cboNeeds.SelectedIndexChanged += new System.EventHandler(this.DataChangedHandler);
            // 
            // _lblAssignment
            // 
            this._lblAssignment.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._lblAssignment.AutoSize = true;
            this._lblAssignment.ForeColor = System.Drawing.Color.Red;
            this._lblAssignment.Location = new System.Drawing.Point(14, 88);
            this._lblAssignment.Name = "_lblAssignment";
            this._lblAssignment.Size = new System.Drawing.Size(65, 13);
            this._lblAssignment.TabIndex = 0;
            this._lblAssignment.Text = "*Assignment";
            // 
            // _pnlAssignment
            // 
            this._pnlAssignment.AutoSize = true;
            this._pnlAssignment.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableContentLayout.SetColumnSpan(this._pnlAssignment, 3);
            this._pnlAssignment.Controls.Add(this._cboAssignment);
            this._pnlAssignment.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pnlAssignment.Location = new System.Drawing.Point(85, 84);
            this._pnlAssignment.Name = "_pnlAssignment";
            this._pnlAssignment.Size = new System.Drawing.Size(292, 21);
            this._pnlAssignment.TabIndex = 12;
            // 
            // _cboAssignment
            // 
            this._cboAssignment.Dock = System.Windows.Forms.DockStyle.Top;
            this._cboAssignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboAssignment.FormattingEnabled = true;
            this._cboAssignment.Location = new System.Drawing.Point(0, 0);
            this._cboAssignment.Name = "_cboAssignment";
            this._cboAssignment.Size = new System.Drawing.Size(292, 21);
            this._cboAssignment.TabIndex = 1;
            this._cboAssignment.SelectedIndexChanged += new System.EventHandler(this.DataChangedHandler);
            // 
            // TrackInformationControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._grpTrackInfo);
            this.Name = "TrackInformationControl";
            this.Size = new System.Drawing.Size(386, 127);
            this._grpTrackInfo.ResumeLayout(false);
            this._grpTrackInfo.PerformLayout();
            this._tableContentLayout.ResumeLayout(false);
            this._tableContentLayout.PerformLayout();
            this._pnlPriority.ResumeLayout(false);
            this._pnlDestination.ResumeLayout(false);
            this._pnlNeeds.ResumeLayout(false);
            this._pnlAssignment.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
