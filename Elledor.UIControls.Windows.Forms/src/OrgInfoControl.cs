/*
 * A WinForms user control for editing an organization's name, identity code, type, country and
 * state, exposed through IOrganization. Values set before Init are held in the _type, _country and
 * _state fields. Init then loads the lookup lists, binds the three combo boxes and applies those
 * held values. After Init, the properties read and write the combos directly. Choosing a country
 * reloads the state list through CountryChangedHandler, and any edit sets Dirty, which raises
 * IsDirty. The _dirtyEnabled gate turns change tracking off during construction, Init and
 * CopyFrom.
 */
#region Using Directives
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Elledor.Common.Interfaces.Data;
using Elledor.DataAccess.Model.Incident;
using Elledor.UIControls.Windows.Forms;
using Elledor.UIControls.Windows.Controls;
#endregion

namespace Elledor.UIControls.Windows.Forms
{
    #region OrgInfoControl
    /// <summary>
    /// Summary description for OrgInfoControl.
    /// </summary>
    public class OrgInfoControl :
        UserControl,
        IOrganization
    {
        #region Public Delegates
        public delegate void IsDirtyHandler( object sender, EventArgs e );
        public delegate void IsCleanHandler( object sender, EventArgs e );
        #endregion

        #region Public Events

        /// <summary>
        /// Raised when Dirty goes from false to true while tracking is on; every edit handler below
        /// can trigger it.
        /// </summary>
        public event IsDirtyHandler IsDirty;
        /// <summary>
        /// Raised when Dirty goes from true to false while tracking is on.
        /// </summary>
        public event IsCleanHandler IsClean;

        #endregion

        #region Public Properties
        public bool Dirty
        {
            get { return _dirty; }
            set
            {
                // Events fire only on a real transition. While _dirtyEnabled is false the new
                // value is dropped, not stored for later.
                if( _dirty != value && _dirtyEnabled )
                {
                    // The field is stored before the event is raised, so a handler that reads
                    // Dirty sees the new value.
                    _dirty = value;

                    if( _dirty )
                        OnIsDirty();
                    else if( !_dirty )
                        OnIsClean();
                }
            }
        }

        /// <summary>
        /// Because this is virtual, an override that does not call the base method stops IsDirty
        /// from being raised.
        /// </summary>
        protected virtual void OnIsDirty()
        {
            // An event with no subscribers is null, so it is invoked only after this check.
            if( IsDirty != null )
                IsDirty( this, EventArgs.Empty );
        }

        protected virtual void OnIsClean()
        {
            if( IsClean != null )
                IsClean( this, EventArgs.Empty );
        }
        #endregion

        #region Private Fields
        private bool _dirty = false;
        /// <summary>
        /// Becomes true only at the end of Init and never goes back to false; it decides whether
        /// the Org properties use the held fields or the combos.
        /// </summary>
        private bool _init = false;
        /// <summary>
        /// A gate on the Dirty setter; code that raises change events on purpose turns it off and
        /// then back on.
        /// </summary>
        private bool _dirtyEnabled = true;

        /// <summary>
        /// Stays -1 until OrgID is set; it is only stored and is shown in no control.
        /// </summary>
        private int _id = -1;

        /// <summary>
        /// Null until Init fills it; after Init the OrgCountry setter uses it to check codes, and
        /// CountryChangedHandler indexes it by combo position.
        /// </summary>
        private ReferenceTable _countries = null;
        /// <summary>
        /// Created by the first run of CountryChangedHandler and reused afterwards, being cleared
        /// and refilled on each country change.
        /// </summary>
        private ReferenceTable _states = null;

        /// <summary>
        /// Values held before Init; the setters store "ZZ" or "Z" for empty input, but a field
        /// never set stays null, so a getter called before Init can return null.
        /// </summary>
        private string _country = null;
        private string _state = null;
        private string _type = null;

        /// <summary>
        /// Holds the country index whose states are loaded; -2 never equals a SelectedIndex, which
        /// is always -1 or more.
        /// </summary>
        private int _loadedCountryIndex = -2;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel _tableMainLayout;
        private System.Windows.Forms.Label _lblName;
        private System.Windows.Forms.Label _lblCode;
        private System.Windows.Forms.Label _lblType;
        private System.Windows.Forms.Label _lblCountry;
        private System.Windows.Forms.Label _lblState;
        private Elledor.UIControls.Windows.Controls.ElledorTextBox _txtName;
        private Elledor.UIControls.Windows.Controls.ElledorTextBox _txtCode;
        private Panel _pnlCountry;
        private Elledor.UIControls.Windows.Controls.ElledorComboBox _cboCountry;
        private Panel _pnlState;
        private Elledor.UIControls.Windows.Controls.ElledorComboBox _cboState;
        private Panel _pnlType;
        private Elledor.UIControls.Windows.Controls.ElledorComboBox _cboType;
        #endregion

        #region Constructors
        public OrgInfoControl()
            : base()
        {
            // Must run first because it creates the child controls that the lines below configure.
            // It also wires the TextChanged and SelectedIndexChanged handlers that set Dirty.
            InitializeComponent();
            // Setting display and value members can raise change events; tracking stays off until
            // setup ends.
            _dirtyEnabled = false;

            //set control's properties
            this._txtName.elledorModel = "Incident";
            // Gives each text box its model, table and field name, which are set here rather than
            // in the designer defaults.
            this._txtName.elledorTableName = "TraxOrganization";
            this._txtName.elledorTableFieldName = TraxOrganization.C_NAME;

            this._txtCode.elledorModel = "Incident";
            this._txtCode.elledorTableName = "TraxOrganization";
            this._txtCode.elledorTableFieldName = TraxOrganization.C_IDENTITYCODE;

            // The type combo's value is the alternate code column, so OrgType and the "Z"
            // placeholder work with alternate codes, not with the code column.
            this._cboType.DisplayMember = Reference.C_DESCRIPTION;
            this._cboType.ValueMember = Reference.C_ALTERNATECODE;

            // Country and state both use the code column, so OrgCountry and OrgState exchange
            // codes and compare them with "ZZ".
            this._cboCountry.DisplayMember = Reference.C_DESCRIPTION;
            this._cboCountry.ValueMember = Reference.C_CODE;
            // Loads the states of the chosen country; dirty tracking is handled separately by
            // SelectedIndexChanged.
            this._cboCountry.SelectedValueChanged +=new EventHandler( CountryChangedHandler );

            this._cboState.DisplayMember = Reference.C_DESCRIPTION;
            this._cboState.ValueMember = Reference.C_CODE;
            // Tracking is turned back on, but the lists are still empty until Init.
            _dirtyEnabled = true;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Each of the five checks is stored in its own variable before they are combined. The
        /// &amp;&amp; at the end therefore never skips one, and every combo gets its error message
        /// set or cleared.
        /// </summary>
        public bool VerifyInput()
        {
            // Both text boxes go through CommonMethods.ValidateControls; a true result counts as
            // valid here.
            bool valName = CommonMethods.ValidateControls( this._txtName );
            bool valCode = CommonMethods.ValidateControls( this._txtCode );
            // "Z" for type and "ZZ" for country and state are the placeholder selections, so they
            // count as nothing chosen, as does null.
            bool valType = ( this._cboType.SelectedValue != null && (string)this._cboType.SelectedValue != "Z" );
            bool valCountry = ( _cboCountry.SelectedValue != null && (string)_cboCountry.SelectedValue != "ZZ" );
            bool valState = ( _cboState.SelectedValue != null && (string)_cboState.SelectedValue != "ZZ" );

            // An empty string replaces any earlier message once the field becomes valid.
            this._cboType.elledorValidateErrorMsg = valType ? string.Empty : "A type must be selected.";
            _cboCountry.elledorValidateErrorMsg = valCountry ? string.Empty : "A country must be selected.";
            _cboState.elledorValidateErrorMsg = valState ? string.Empty : "A state must be selected.";

            // Example: name and code valid, type "Z", country and state chosen gives valType
            // false, so the result is false and only the type combo gets a message.
            return valName && valCode && valType && valCountry && valState;
        }

        /// <summary>
        /// Call this once after construction; until then the combos have no data, and OrgType,
        /// OrgCountry and OrgState only read and write the held fields.
        /// </summary>
        public void Init()
        {
            // Lookup lists load only once; later calls do nothing.
            if( _init )
                return;

            // Binding data sources and choosing default items raises the change handlers; tracking
            // is off so loading never marks the control dirty.
            _dirtyEnabled = false;

            //org types
            ReferenceTable cTypeTable = new ReferenceTable();
            cTypeTable.FillByCategory( (int)Elledor.DataAccess.Common.Enum_ReferenceCategory.Organization_Type );

            // Binding comes before the selection is set, because SelectedValue can only match a
            // row of the bound table.
            this._cboType.DataSource = cTypeTable.DataTable;
            // Before Init, values given through OrgType were buffered in _type; an empty one shows
            // the placeholder.
            this._cboType.SelectedValue = String.IsNullOrEmpty( _type ) ? "Z" : _type;

            //countries
            _countries = new ReferenceTable();
            _countries.FillByCategory( (int)Elledor.DataAccess.Common.Enum_ReferenceCategory.Country );

            // Unlike type, the country code is checked against the loaded list first, and an
            // unknown code becomes "ZZ".
            this._cboCountry.DataSource = _countries.DataTable;
            // Binding and selecting a country raises SelectedValueChanged, so
            // CountryChangedHandler runs here while _init is still false and can apply the
            // buffered _state.
            this._cboCountry.SelectedValue = ( !String.IsNullOrEmpty( _country ) && _countries.SelectByCode( _country ) != null ) ? _country : "ZZ";

            //validate controls
            Elledor.DataAccess.Common.Table[] tableCollection = new Elledor.DataAccess.Common.Table[] { new TraxOrganizationTable() };
            // Both text boxes are set up against TraxOrganizationTable, using the model, table and
            // field names given in the constructor.
            CControl.InitControls( _txtName, tableCollection );
            CControl.InitControls( _txtCode, tableCollection  );

            // From here on, the Org properties go to the combos and the held _type, _country and
            // _state are no longer read.
            _init = true;
            _dirtyEnabled = true;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Example: the first call, during Init, finds _states null, so it creates it and always
        /// loads. A later call with the index still equal to _loadedCountryIndex returns at once;
        /// with a new index, the table is cleared and refilled.
        /// </summary>
        private void CountryChangedHandler( object sender, EventArgs e )
        {
            if( _states == null )
                _states = new ReferenceTable();
            else
            {
                // SelectedValueChanged can fire without the index moving, so reloading is skipped
                // when the index matches the one last loaded.
                if( _cboCountry.SelectedIndex == _loadedCountryIndex )
                    return;

                // Clearing first means the refill starts from an empty table, not from the
                // previous country's states.
                _states.Clear();
            }

            // The index is recorded before filling, so the next call compares against the country
            // whose states are being loaded now.
            _loadedCountryIndex = _cboCountry.SelectedIndex;

            // Combo indices must line up with the rows of _countries, which holds because the
            // combo is bound to _countries.DataTable; rebinding the combo to a sorted or filtered
            // view would pick the wrong country's states.
            _states.FillStateByCountry( _countries[ _loadedCountryIndex ].ReferenceID );
            // The state combo is bound again to the refilled table after each load.
            this._cboState.DataSource = _states.DataTable;

            // The buffered state is applied only during Init; later country changes made by the
            // user leave the state list unselected.
            if( !_init && !( String.IsNullOrEmpty( _state ) ) )
                this._cboState.SelectedValue = _state;
        }
        #endregion

        #region Public UIElement Properties
        /// <summary>
        /// Gets or sets the font of the labels.
        /// </summary>
        [Category("Appearance")]
        [Description("The font used when drawing the control's labels.")]
        [Browsable(true)]
        public Font LabelFont
        {
            get
            {
                // Only the name label is read; the setter keeps all five labels the same, so this
                // stands for all of them.
                return this._lblName.Font;
            }
            // The setter assigns all five labels by hand; a label added to the layout has to be
            // added here too, or it will keep its old font.
            set
            {
                this._lblName.Font = value;
                this._lblCode.Font = value;
                this._lblType.Font = value;
                this._lblState.Font = value;
                this._lblCountry.Font = value;
            }
        }
        #endregion

        #region Public Organization Properties
        /// <summary>
        /// Gets or sets the organization name.
        /// </summary>
        [Category("Organization Properties")]
        [Description("The name of the organization.")]
        [DefaultValue("")]
        [Browsable(true)]
        public string OrgName
        {
            // Reads and writes the text box directly, so it works the same before and after Init.
            // Setting it raises TextChanged, which marks the control dirty unless tracking is off.
            get { return this._txtName.Text; }
            set { this._txtName.Text = value; }
        }

        /// <summary>
        /// Gets or sets the organization database id.
        /// </summary>
        [Category("Organization Properties")]
        [Description("The database ID of the organization.")]
        [DefaultValue( -1 )]
        [Browsable(true)]
        public int OrgID
        {
            // A plain field; changing it never touches Dirty or any control.
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Gets or sets the organization identity code.
        /// </summary>
        [Category("Organization Properties")]
        [Description("The identity code of the organization.")]
        [DefaultValue( "" )]
        [Browsable(true)]
        public string OrgCode
        {
            get { return this._txtCode.Text; }
            set { this._txtCode.Text = value; }
        }

        /// <summary>
        /// Gets or sets the type code organization.
        /// </summary>
        [Category("Organization Properties")]
        [Description("The type code of the organization.")]
        [DefaultValue( "Z" )]
        [Browsable(true)]
        public string OrgType
        {
            // Before Init the value lives in _type; afterwards the combo selection is the only
            // source.
            get { return ( _init ) ? (string)this._cboType.SelectedValue : _type; }
            // Null or empty becomes "Z" in both branches. Unlike OrgCountry and OrgState, the
            // value is not checked against the loaded list after Init.
            set
            {
                if( _init )
                    this._cboType.SelectedValue = String.IsNullOrEmpty( value ) ? "Z" : value;
                else
                    _type = String.IsNullOrEmpty( value ) ? "Z" : value;
            }
        }

        /// <summary>
        /// Gets the type name of the organization.
        /// </summary>
        [Browsable( false )]
        public string OrgTypeName
        {
            get
            {
                // Empty before Init or when nothing is selected, so callers never get a stale
                // display text.
                return ( _init && this._cboType.SelectedValue != null )
                    ? this._cboType.Text
                    : String.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the state code of the organization.
        /// </summary>
        [Category("Organization Properties")]
        [Description("The state code of the organization.")]
        [DefaultValue( "ZZ" )]
        [Browsable(true)]
        public string OrgState
        {
            get { return ( _init ) ? (string)this._cboState.SelectedValue : _state; }
            // Example: OrgState set to "" before Init stores "ZZ". During Init,
            // CountryChangedHandler sees a non-empty _state and selects "ZZ" in the state combo.
            set 
            {
                // After Init the code is checked against _states, which holds only the current
                // country's states, so set OrgCountry first.
                if( _init )
                {
                    // After Init, a code missing from the loaded states of the current country
                    // falls back to the "ZZ" placeholder.
                    if( !String.IsNullOrEmpty( value ) && _states.SelectByCode( value ) != null )
                        this._cboState.SelectedValue = value;
                    else
                        this._cboState.SelectedValue = "ZZ";
                }
                else
                    _state = String.IsNullOrEmpty( value ) ? "ZZ" : value;
            }
        }

        /// <summary>
        /// Gets the state name of the organization.
        /// </summary>
        [Browsable( false )]
        public string OrgStateName
        {
            get
            {
                return ( _init && this._cboState.SelectedValue != null )
                    ? this._cboState.Text
                    : String.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the country code of the organization.
        /// </summary>
        [Category("Organization Properties")]
        [Description("The country code of the organization.")]
        [DefaultValue( "ZZ" )]
        [Browsable(true)]
        public string OrgCountry
        {
            // After Init this is the combo's SelectedValue cast to string, which is null when
            // nothing is selected.
            get { return ( _init ) ? (string)this._cboCountry.SelectedValue : _country; }
            set 
            {
                // Before Init the code is stored without checking; Init checks it against the list
                // when it binds the country combo.
                if( _init )
                {
                    // After Init, a code missing from the country list falls back to "ZZ"; the
                    // change then reloads the state list.
                    if( !String.IsNullOrEmpty( value ) && _countries.SelectByCode( value ) != null )
                        this._cboCountry.SelectedValue = value;
                    else
                        this._cboCountry.SelectedValue = "ZZ";
                }
                else
                    _country = String.IsNullOrEmpty( value ) ? "ZZ" : value;
            }
        }
        
        /// <summary>
        /// Gets the country name of the organization.
        /// </summary>
        [Browsable( false )]
        public string OrgCountryName
        {
            // Like OrgTypeName, this returns the combo's display text only after Init and while a
            // value is selected.
            get
            {
                return ( _init && this._cboCountry.SelectedValue != null )
                    ? this._cboCountry.Text
                    : String.Empty;
            }
        }
        #endregion

        #region IOrganization Members (all public)

        /// <summary>
        /// Populates the control based on the passed in instance of IOrganization.
        /// </summary>
        public void CopyFrom( IOrganization org )
        {
            // Tracking is off while fields are copied, so Dirty keeps whatever value it had before
            // the call.
            _dirtyEnabled = false;
            //populate fields
            this.OrgName = org.OrgName;
            this.OrgCode = org.OrgCode;
            // Each assignment goes through the property setter, so before Init the values are only
            // held and after Init they go straight to the combos.
            this.OrgType = org.OrgType;
            // Country must be set before state: the country change reloads _states, and OrgState
            // checks its code against that list.
            this.OrgCountry = org.OrgCountry;
            this.OrgState = org.OrgState;
            // The ID is copied last; it affects no control.
            this.OrgID = org.OrgID;
            // If any assignment above throws, this line is not reached and tracking stays off.
            _dirtyEnabled = true;
        }
        #endregion

        /// <summary>
        /// Any edit marks the control dirty; nothing in this class sets Dirty back to false, so
        /// IsClean fires only when a caller does.
        /// </summary>
        private void _txtName_TextChanged(object sender, EventArgs e)
        {
            // Also runs when code sets OrgName; during CopyFrom the gate drops it.
            Dirty = true;
        }

        /// <summary>
        /// Same rule for the code box, including assignments made through OrgCode.
        /// </summary>
        private void _txtCode_TextChanged(object sender, EventArgs e)
        {
            Dirty = true;
        }

        /// <summary>
        /// Runs for user choices and for OrgType assignments after Init.
        /// </summary>
        private void _cboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            Dirty = true;
        }

        /// <summary>
        /// Fires for the same selection change that makes SelectedValueChanged run
        /// CountryChangedHandler; this handler only marks the control dirty.
        /// </summary>
        private void _cboCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            Dirty = true;
        }

        /// <summary>
        /// Also fires when the state combo's selection changes from OrgState or from a country
        /// change.
        /// </summary>
        private void _cboState_SelectedIndexChanged(object sender, EventArgs e)
        {
            Dirty = true;
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed components are disposed only when disposing is true, meaning Dispose was
            // called directly and not from a finalizer.
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            // The base UserControl dispose also disposes the child controls added to Controls.
            base.Dispose( disposing );
        }

    #region Windows.Forms Designer generated code
       /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrgInfoControl));
            this._tableMainLayout = new System.Windows.Forms.TableLayoutPanel();
            this._lblName = new System.Windows.Forms.Label();
            this._lblCode = new System.Windows.Forms.Label();
            this._lblType = new System.Windows.Forms.Label();
            this._lblCountry = new System.Windows.Forms.Label();
            this._lblState = new System.Windows.Forms.Label();
            this._txtName = new Elledor.UIControls.Windows.Controls.ElledorTextBox();
            this._txtCode = new Elledor.UIControls.Windows.Controls.ElledorTextBox();
            this._pnlCountry = new System.Windows.Forms.Panel();
            this._cboCountry = new Elledor.UIControls.Windows.Controls.ElledorComboBox();
            this._pnlState = new System.Windows.Forms.Panel();
            this._cboState = new Elledor.UIControls.Windows.Controls.ElledorComboBox();
            this._pnlType = new System.Windows.Forms.Panel();
            this._cboType = new Elledor.UIControls.Windows.Controls.ElledorComboBox();
            this._tableMainLayout.SuspendLayout();
            this._pnlCountry.SuspendLayout();
            this._pnlState.SuspendLayout();
            this._pnlType.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tableMainLayout
            // 
            this._tableMainLayout.AutoSize = true;
            this._tableMainLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableMainLayout.ColumnCount = 3;
            this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableMainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableMainLayout.Controls.Add(this._lblName, 1, 0);
            this._tableMainLayout.Controls.Add(this._lblCode, 1, 1);
            this._tableMainLayout.Controls.Add(this._lblType, 1, 2);
            this._tableMainLayout.Controls.Add(this._lblCountry, 1, 3);
            this._tableMainLayout.Controls.Add(this._lblState, 1, 4);
            this._tableMainLayout.Controls.Add(this._txtName, 2, 0);
            this._tableMainLayout.Controls.Add(this._txtCode, 2, 1);
            this._tableMainLayout.Controls.Add(this._pnlCountry, 2, 3);
            this._tableMainLayout.Controls.Add(this._pnlState, 2, 4);
            this._tableMainLayout.Controls.Add(this._pnlType, 2, 2);
            this._tableMainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableMainLayout.Location = new System.Drawing.Point(0, 0);
            this._tableMainLayout.Name = "_tableMainLayout";
            this._tableMainLayout.RowCount = 6;
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableMainLayout.Size = new System.Drawing.Size(279, 167);
            this._tableMainLayout.TabIndex = 0;
            // 
            // _lblName
            // 
            this._lblName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblName.AutoSize = true;
            this._lblName.ForeColor = System.Drawing.Color.Red;
            this._lblName.Location = new System.Drawing.Point(19, 6);
            this._lblName.Name = "_lblName";
            this._lblName.Size = new System.Drawing.Size(39, 13);
            this._lblName.TabIndex = 0;
            this._lblName.Text = "*Name";
            // 
            // _lblCode
            // 
            this._lblCode.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblCode.AutoSize = true;
            this._lblCode.ForeColor = System.Drawing.Color.Red;
            this._lblCode.Location = new System.Drawing.Point(19, 32);
            this._lblCode.Name = "_lblCode";
            this._lblCode.Size = new System.Drawing.Size(36, 13);
            this._lblCode.TabIndex = 0;
            this._lblCode.Text = "*Code";
            // 
            // _lblType
            // 
            this._lblType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblType.AutoSize = true;
            this._lblType.ForeColor = System.Drawing.Color.Red;
            this._lblType.Location = new System.Drawing.Point(19, 59);
            this._lblType.Name = "_lblType";
            this._lblType.Size = new System.Drawing.Size(35, 13);
            this._lblType.TabIndex = 0;
            this._lblType.Text = "*Type";
            // 
            // _lblCountry
            // 
            this._lblCountry.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblCountry.AutoSize = true;
            this._lblCountry.ForeColor = System.Drawing.Color.Red;
            this._lblCountry.Location = new System.Drawing.Point(19, 86);
            this._lblCountry.Name = "_lblCountry";
            this._lblCountry.Size = new System.Drawing.Size(47, 13);
            this._lblCountry.TabIndex = 0;
            this._lblCountry.Text = "*Country";
            // 
            // _lblState
            // 
            this._lblState.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblState.AutoSize = true;
            this._lblState.ForeColor = System.Drawing.Color.Red;
            this._lblState.Location = new System.Drawing.Point(19, 113);
            this._lblState.Name = "_lblState";
            this._lblState.Size = new System.Drawing.Size(36, 13);
            this._lblState.TabIndex = 0;
            this._lblState.Text = "*State";
            // 
            // _txtName
            // 
            this._txtName.Dock = System.Windows.Forms.DockStyle.Fill;
            this._txtName.Location = new System.Drawing.Point(72, 3);
            this._txtName.Name = "_txtName";
            this._txtName.Size = new System.Drawing.Size(204, 20);
            this._txtName.elledorAutoCleanDirty = false;
            this._txtName.elledorErrorTextValidationMsg = "";
            this._txtName.elledorErrPrvdrBlinkRate = 250;
            this._txtName.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this._txtName.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("_txtName.elledorErrPrvdrIcon")));
            this._txtName.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleLeft;
            this._txtName.elledorErrPrvdrIconAlignmentControl = this._lblName;
            this._txtName.elledorErrPrvdrIconPadding = 2;
            this._txtName.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this._txtName.elledorIsDirty = true;
            this._txtName.elledorIsNullable = true;
            this._txtName.elledorModel = "";
            this._txtName.elledorReadOnly = false;
            this._txtName.elledorTableFieldName = "";
            this._txtName.elledorTableName = "";
            this._txtName.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.None;
            this._txtName.elledorTextMaximum = "";
            this._txtName.elledorTextMinimum = "";
            this._txtName.elledorTextRegularExpression = "";
            this._txtName.elledorTitle = "";
            this._txtName.elledorValidateActive = true;
            this._txtName.elledorValidateErrorMsg = "";
            this._txtName.TabIndex = 1;
            this._txtName.TextChanged += new System.EventHandler(this._txtName_TextChanged);
            // 
            // _txtCode
            // 
            this._txtCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this._txtCode.Location = new System.Drawing.Point(72, 29);
            this._txtCode.Name = "_txtCode";
            this._txtCode.Size = new System.Drawing.Size(204, 20);
            this._txtCode.elledorAutoCleanDirty = false;
            this._txtCode.elledorErrorTextValidationMsg = "";
            this._txtCode.elledorErrPrvdrBlinkRate = 250;
            this._txtCode.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this._txtCode.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("_txtCode.elledorErrPrvdrIcon")));
            this._txtCode.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleLeft;
            this._txtCode.elledorErrPrvdrIconAlignmentControl = this._lblCode;
            this._txtCode.elledorErrPrvdrIconPadding = 2;
            this._txtCode.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this._txtCode.elledorIsDirty = true;
            this._txtCode.elledorIsNullable = true;
            this._txtCode.elledorModel = "";
            this._txtCode.elledorReadOnly = false;
            this._txtCode.elledorTableFieldName = "";
            this._txtCode.elledorTableName = "";
            this._txtCode.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.None;
            this._txtCode.elledorTextMaximum = "";
            this._txtCode.elledorTextMinimum = "";
            this._txtCode.elledorTextRegularExpression = "";
            this._txtCode.elledorTitle = "";
            this._txtCode.elledorValidateActive = true;
            this._txtCode.elledorValidateErrorMsg = "";
            this._txtCode.TabIndex = 2;
            this._txtCode.TextChanged += new System.EventHandler(this._txtCode_TextChanged);
            // 
            // _pnlCountry
            // 
            this._pnlCountry.AutoSize = true;
            this._pnlCountry.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._pnlCountry.Controls.Add(this._cboCountry);
            this._pnlCountry.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pnlCountry.Location = new System.Drawing.Point(72, 82);
            this._pnlCountry.Name = "_pnlCountry";
            this._pnlCountry.Size = new System.Drawing.Size(204, 21);
            this._pnlCountry.TabIndex = 4;
            // 
            // _cboCountry
            // 
            this._cboCountry.DataSource = null;
            this._cboCountry.Dock = System.Windows.Forms.DockStyle.Top;
            this._cboCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboCountry.FormattingEnabled = true;
            this._cboCountry.Location = new System.Drawing.Point(0, 0);
            this._cboCountry.Name = "_cboCountry";
            this._cboCountry.Size = new System.Drawing.Size(204, 21);
            this._cboCountry.elledorAutoCleanDirty = false;
            this._cboCountry.elledorColorBackgroundMember = "";
            this._cboCountry.elledorColorForgroundMember = "";
            this._cboCountry.elledorErrorMaxSelected = "";
            this._cboCountry.elledorErrorMinSelected = "";
            this._cboCountry.elledorErrorTextValidationMsg = "";
            this._cboCountry.elledorErrPrvdrBlinkRate = 250;
            this._cboCountry.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this._cboCountry.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("_cboCountry.elledorErrPrvdrIcon")));
            this._cboCountry.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleLeft;
            this._cboCountry.elledorErrPrvdrIconAlignmentControl = this._lblCountry;
            this._cboCountry.elledorErrPrvdrIconPadding = 2;
            this._cboCountry.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this._cboCountry.elledorInValidValues = new string[0];
            this._cboCountry.elledorIsDirty = false;
            this._cboCountry.elledorIsNullable = true;
            this._cboCountry.elledorModel = "";
            this._cboCountry.elledorReadOnly = false;
            this._cboCountry.elledorSelectedMax = -1;
            this._cboCountry.elledorSelectedMin = 0;
            this._cboCountry.elledorSelectedValues = new string[0];
            this._cboCountry.elledorTableFieldName = "";
            this._cboCountry.elledorTableName = "";
            this._cboCountry.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.None;
            this._cboCountry.elledorTextMaximum = "";
            this._cboCountry.elledorTextMinimum = "";
            this._cboCountry.elledorTextRegularExpression = "";
            this._cboCountry.elledorTitle = "";
            this._cboCountry.elledorValidateActive = true;
            this._cboCountry.elledorValidateErrorMsg = "";
            this._cboCountry.TabIndex = 0;
            this._cboCountry.SelectedIndexChanged += new System.EventHandler(this._cboCountry_SelectedIndexChanged);
            // 
            // _pnlState
            // 
            this._pnlState.AutoSize = true;
            this._pnlState.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._pnlState.Controls.Add(this._cboState);
            this._pnlState.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pnlState.Location = new System.Drawing.Point(72, 109);
            this._pnlState.Name = "_pnlState";
            this._pnlState.Size = new System.Drawing.Size(204, 21);
            this._pnlState.TabIndex = 5;
            // 
            // _cboState
            // 
            this._cboState.DataSource = null;
            this._cboState.Dock = System.Windows.Forms.DockStyle.Top;
            this._cboState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboState.FormattingEnabled = true;
            this._cboState.Location = new System.Drawing.Point(0, 0);
            this._cboState.Name = "_cboState";
            this._cboState.Size = new System.Drawing.Size(204, 21);
            this._cboState.elledorAutoCleanDirty = false;
            this._cboState.elledorColorBackgroundMember = "";
            this._cboState.elledorColorForgroundMember = "";
            this._cboState.elledorErrorMaxSelected = "";
            this._cboState.elledorErrorMinSelected = "";
            this._cboState.elledorErrorTextValidationMsg = "";
            this._cboState.elledorErrPrvdrBlinkRate = 250;
            this._cboState.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this._cboState.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("_cboState.elledorErrPrvdrIcon")));
            this._cboState.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleLeft;
            this._cboState.elledorErrPrvdrIconAlignmentControl = this._lblState;
            this._cboState.elledorErrPrvdrIconPadding = 2;
            this._cboState.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this._cboState.elledorInValidValues = new string[0];
            this._cboState.elledorIsDirty = false;
            this._cboState.elledorIsNullable = true;
            this._cboState.elledorModel = "";
            this._cboState.elledorReadOnly = false;
            this._cboState.elledorSelectedMax = -1;
            this._cboState.elledorSelectedMin = 0;
            this._cboState.elledorSelectedValues = new string[0];
            this._cboState.elledorTableFieldName = "";
            this._cboState.elledorTableName = "";
            this._cboState.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.None;
            this._cboState.elledorTextMaximum = "";
            this._cboState.elledorTextMinimum = "";
            this._cboState.elledorTextRegularExpression = "";
            this._cboState.elledorTitle = "";
            this._cboState.elledorValidateActive = true;
            this._cboState.elledorValidateErrorMsg = "";
            this._cboState.TabIndex = 0;
            this._cboState.SelectedIndexChanged += new System.EventHandler(this._cboState_SelectedIndexChanged);
            // 
            // _pnlType
            // 
            this._pnlType.AutoSize = true;
            this._pnlType.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._pnlType.Controls.Add(this._cboType);
            this._pnlType.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pnlType.Location = new System.Drawing.Point(72, 55);
            this._pnlType.Name = "_pnlType";
            this._pnlType.Size = new System.Drawing.Size(204, 21);
            this._pnlType.TabIndex = 3;
            // 
            // _cboType
            // 
            this._cboType.DataSource = null;
            this._cboType.Dock = System.Windows.Forms.DockStyle.Top;
            this._cboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboType.FormattingEnabled = true;
            this._cboType.Location = new System.Drawing.Point(0, 0);
            this._cboType.Name = "_cboType";
            this._cboType.Size = new System.Drawing.Size(204, 21);
            this._cboType.elledorAutoCleanDirty = false;
            this._cboType.elledorColorBackgroundMember = "";
            this._cboType.elledorColorForgroundMember = "";
            this._cboType.elledorErrorMaxSelected = "";
            this._cboType.elledorErrorMinSelected = "";
            this._cboType.elledorErrorTextValidationMsg = "";
            this._cboType.elledorErrPrvdrBlinkRate = 250;
            this._cboType.elledorErrPrvdrBlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this._cboType.elledorErrPrvdrIcon = ((System.Drawing.Icon)(resources.GetObject("_cboType.elledorErrPrvdrIcon")));
            this._cboType.elledorErrPrvdrIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleLeft;
            this._cboType.elledorErrPrvdrIconAlignmentControl = this._lblType;
            this._cboType.elledorErrPrvdrIconPadding = 2;
            this._cboType.elledorGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this._cboType.elledorInValidValues = new string[0];
            this._cboType.elledorIsDirty = false;
            this._cboType.elledorIsNullable = true;
            this._cboType.elledorModel = "";
            this._cboType.elledorReadOnly = false;
            this._cboType.elledorSelectedMax = -1;
            this._cboType.elledorSelectedMin = 0;
            this._cboType.elledorSelectedValues = new string[0];
            this._cboType.elledorTableFieldName = "";
            this._cboType.elledorTableName = "";
            this._cboType.elledorTextContentType = Elledor.App.Common.Validate.ContentValidationType.None;
            this._cboType.elledorTextMaximum = "";
            this._cboType.elledorTextMinimum = "";
            this._cboType.elledorTextRegularExpression = "";
            this._cboType.elledorTitle = "";
            this._cboType.elledorValidateActive = true;
            this._cboType.elledorValidateErrorMsg = "";
            this._cboType.TabIndex = 0;
            this._cboType.SelectedIndexChanged += new System.EventHandler(this._cboType_SelectedIndexChanged);
            // 
            // OrgInfoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._tableMainLayout);
            this.Name = "OrgInfoControl";
            this.Size = new System.Drawing.Size(279, 167);
            this._tableMainLayout.ResumeLayout(false);
            this._tableMainLayout.PerformLayout();
            this._pnlCountry.ResumeLayout(false);
            this._pnlState.ResumeLayout(false);
            this._pnlType.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    #endregion
        #endregion
    }
    #endregion
}
