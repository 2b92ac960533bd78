using System;
using System.Drawing;
using System.Windows.Forms;

using Elledor.App;
using Elledor.App.Common;
using Elledor.DataAccess;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.UIControls.Windows.Controls;
using System.ComponentModel;

namespace Elledor.UIControls.Windows.Forms {
    /// <summary>
    /// Control used to display and manage details of a <see cref="Server"/>
    /// </summary>
    public partial class ServerDetailControl:UserControl {
        #region private members

        private bool _highlightReqFields;
        private Server server;

        #endregion private members

        #region constructor/destructor
        /// <summary>
        /// Initializes a new instance of a <see cref="ServerDetailControl"/>
        /// </summary>
        /// <remarks>
        /// <para>
        /// The default <see cref="Server"/> is set to <see langword="null"/>
        /// </para>
        /// <para>
        /// The default <see cref="HightlightRequiredFields"/> is <see langword="false"/>
        /// </para>
        /// <para>
        /// The default <see cref="LabelFont"/> is the <see cref="Label"/>'s default <see cref="Font"/>
        /// </para>
        /// </remarks>
        public ServerDetailControl() {
            InitializeComponent();
            TraxServerTable table = new TraxServerTable();

            // Model, table and field name are set on each text box before InitControls runs with
            // the same table.
            _txtName.elledorModel = "Incident";
            _txtName.elledorTableName = table.TableName;
            _txtName.elledorTableFieldName = TraxServer.C_NAME;

            _txtServer.elledorModel = "Incident";
            _txtServer.elledorTableName = table.TableName;
            _txtServer.elledorTableFieldName = TraxServer.C_ADDRESS;

            _txtPath.elledorModel = "Incident";
            _txtPath.elledorTableName = table.TableName;
            _txtPath.elledorTableFieldName = TraxServer.C_PATH;

            // The handler is attached after InitializeComponent, so the port box keeps its
            // designer state of disabled until the checkbox is toggled.
            _chkPort.CheckedChanged += new EventHandler(_chkPort_CheckedChanged);
            _chkHttps.Tag = ServerProtocol.http;

            Table[] tables = new Table[] { table };
            CControl.InitControls(_txtName, tables);
            CControl.InitControls(_txtServer, tables);
            CControl.InitControls(_txtPath, tables);

        }
        #endregion constructor/destructor

            #region public methods

    /// <summary>
        /// Gets and sets a value indicating whether labels the correspond to required fields
        /// should be highlighted.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if highlighting of labels is enabled on a required fields; 
        /// otherwise <see langword="false"/> and no highlighting of required field labels will
        /// occur
        /// </value>
        [
        Browsable(true),
        DefaultValue(false),
        Category("Appearance"),
        Description("Turns on highlighting for labels of required fields.")
        ]
        public bool HightlightRequiredFields {
            get {
                return _highlightReqFields;
            }
            set {
                // The guard keeps the asterisk prefix paired with its removal. Setting true twice
                // would add a second asterisk, and setting false while already false would strip
                // the first real letter of each label.
                if(value == _highlightReqFields) {//nothing to do
                    return;
                }
                _highlightReqFields = value;
                if(value == true) {
                    // highlight Name
                    _lblName.ForeColor = Color.Red;
                    // The asterisk marks the field as required, together with the red colour.
                    _lblName.Text = '*' + _lblName.Text;

                    _lblServer.ForeColor = Color.Red;
                    _lblServer.Text = '*' + _lblServer.Text;

                    _lblPath.ForeColor = Color.Red;
                    _lblPath.Text = '*' + _lblPath.Text;
                }
                else {//do not highlight Name
                    _lblName.ForeColor = SystemColors.ControlText;
                    // This removes exactly one leading character, the asterisk added when
                    // highlighting was turned on. Label text changed elsewhere while highlighted
                    // loses its first character instead.
                    _lblName.Text = _lblName.Text.Substring(1, _lblName.Text.Length-1);

                    _lblServer.ForeColor = SystemColors.ControlText;
                    _lblServer.Text = _lblServer.Text.Substring(1, _lblServer.Text.Length - 1);

                    _lblPath.ForeColor = SystemColors.ControlText;
                    _lblPath.Text = _lblPath.Text.Substring(1, _lblPath.Text.Length - 1);
                }
            }
        }

        /// <summary>
        /// Applies all changes made by the user to the <see cref="Server"/> and returns that 
        /// <see cref="Server"/>
        /// </summary>
        /// <returns>
        /// The <see cref="Server"/> if no errors have occurred saving; otherwise <see langword="null"/>
        /// </returns>
        public Server Save() {
            Server s = null;
            // Protected servers are returned as they are, with no validation and no copy from the
            // fields, because those fields are read-only for them. Server must be assigned before
            // Save is called.
            if(server.IsProtected) {
                s = server;
            }
            else {
                // The && chain stops at the first field that fails, so later fields are not
                // validated on that call.
                if(CommonMethods.ValidateControls(_txtName) == true && CommonMethods.ValidateControls(_txtServer) == true && CommonMethods.ValidateControls(_txtPath) == true) {
                    server.Address = _txtServer.Text;
                    server.Name = _txtName.Text;
                    server.Path = _txtPath.Text;
                    // A disabled port box means no port was specified, and this is stored as 0.
                    // For example, Specify Port checked with 8080 gives 8080; unchecked gives 0
                    // whatever the box shows.
                    server.Port = _nudPort.Enabled == true ? (int)_nudPort.Value : 0;
                    // Only the checkbox decides the protocol, so any value other than https on the
                    // incoming server is saved as http.
                    server.Protocol = _chkHttps.Checked == true ? ServerProtocol.https : ServerProtocol.http;
                    s = server;
                }
            }                
            return s;
        }

        void _chkPort_CheckedChanged(object sender, EventArgs e) {
            //enable/disable port number control
            _nudPort.Enabled = _chkPort.Checked;
        }

        /// <summary>
        /// Gets and sets the font to be used on the labels of the control
        /// </summary>
        /// <value>
        /// The <see cref="Font"/> to be used; labels will always use the default <see cref="Font"/>
        /// when this value is set to <see langword="null"/>
        /// </value>
        [
        Browsable(true)
        , Category("Appearance")
        , Description("The font used when drawing the control's labels.")
        ]
        public Font LabelFont {
            // Only the name label's font is reported; the setter applies one font to all labels
            // and both checkboxes.
            get {
                return _lblName.Font;
            }
            set {
                _lblName.Font = value;
                _lblServer.Font = value;
                _lblPath.Font = value;
                _chkPort.Font = value;
                _chkHttps.Font = value;
            }
        }

        /// <summary>
        /// Gets and sets the <see cref="Server"/> to be display or edited in the control
        /// </summary>
        /// <value>
        /// A <see cref="Server"/> to edit
        /// </value>
        [
        Browsable(false)
        ,DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)
        , EditorBrowsable(EditorBrowsableState.Never)
        ]
        public Server Server {
            get {
                return server;
            }
            set {
                _txtName.Text = value.Name;
                _txtPath.Text = value.Path;
                _txtServer.Text = value.Address;
                _chkHttps.Checked = value.Protocol == ServerProtocol.https;
                // Setting Checked raises CheckedChanged, which enables or disables the port box to
                // match. A port of 0 leaves the box disabled.
                _chkPort.Checked = value.Port>0;
                // NumericUpDown accepts only 0 to 65535, the range set by the designer. A port
                // outside that range throws here, after the text fields have already been filled.
                _nudPort.Value = value.Port;
                // Protected entries are shown read-only, and their checkboxes are disabled so the
                // protocol and port-enabled state cannot change.
                if(value.IsProtected) {
                    _txtName.ReadOnly = _txtPath.ReadOnly = _txtServer.ReadOnly = true;
                    _chkHttps.Enabled = _chkPort.Enabled = false;
                    _nudPort.ReadOnly = true;
                }
                else {
                    _txtName.ReadOnly = _txtPath.ReadOnly = _txtServer.ReadOnly = false;
                    _chkHttps.Enabled = _chkPort.Enabled = true;
                    _nudPort.ReadOnly = false;
                }

                // The field is assigned last, so a null value throws at the first line and leaves
                // the previous server in place.
                server = value;
            }
        }

        #endregion public methods
    }
}
