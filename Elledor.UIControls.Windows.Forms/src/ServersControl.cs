/*
 * Hosts a server list view beside New, Edit, Test and Delete buttons, and passes each button click
 * to the matching list view method. Selection changes decide which buttons are enabled. When the
 * list view raises ServerEdited, a modal ServerDetailForm is shown for that server. Test opens a
 * modal ServerTestForm with the selected server's name, URL and the stored device UID. Populate
 * and Save simply call the list view's Init and Save.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elledor.Common.Interfaces.Data;

namespace Elledor.UIControls.Windows.Forms
{
    public partial class ServersControl : UserControl
    {
        #region Fields
        /// <summary>
        /// The default matches the 75x23 size set for the buttons in the designer; it is also
        /// passed to both dialogs.
        /// </summary>
        private Size _buttonSizes = new Size(75, 23);
        /// <summary>
        /// Never null: the DeviceUID setter stores null as an empty string and trims any other
        /// value.
        /// </summary>
        private string _deviceUID = string.Empty;
        #endregion

        #region Ctor
        public ServersControl()
        {
            InitializeComponent();

            // Subscribed after InitializeComponent so the list view already exists; without it,
            // edit requests would open no detail dialog.
            _lvServers.ServerEdited += new EventHandler<ResultEventArgs<Server>>(_lvServers_ServerEdited);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the size of the buttons on the control.
        /// </summary>
        [Category("Appearance")]
        [Browsable(true)]
        [Description("The size at which the buttons on the control will be drawn.")]
        public Size ButtonSizes
        {
            get { return _buttonSizes; }
            set
            {
                _buttonSizes = value;
                // Changing the size resizes the buttons right away rather than only at the next
                // layout.
                SetButtonSizes();
            }
        }

        /// <summary>
        /// Gets or sets the Device UID.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string DeviceUID
        {
            get { return _deviceUID; }
            set { _deviceUID = value == null ? string.Empty : value.Trim(); }
        }

        /// <summary>
        /// Gets the currently active server or null if no server is set to active.
        /// </summary>
        public Server ActiveServer
        {
            get { return _lvServers.ActiveServer; }
        }
        #endregion

        #region Event handlers
        private void _btnNew_Click(object sender, EventArgs e)
        {
            _lvServers.CreateServer();
        }

        private void _btnDelete_Click(object sender, EventArgs e)
        {
            _lvServers.DeleteServer();
        }

        private void _btnEdit_Click(object sender, EventArgs e)
        {
            _lvServers.EditServer();
        }

        private void _btnTest_Click(object sender, EventArgs e)
        {
            Server server = _lvServers.SelectedServer;
            if (server != null)
            {
                // The dialog takes this control's button size and font; the using block disposes
                // it once the modal dialog returns.
                using (ServerTestForm frm = new ServerTestForm(server.Name,
                    server.Url, _deviceUID) { ButtonSize = ButtonSizes, Font = Font })
                {
                    frm.ShowDialog(ParentForm);
                }
            }
        }

        private void _lvServers_SelectedIndexChanged(object sender, EventArgs e)
        {
            Server server = _lvServers.SelectedServer;
            if (server == null)
            {
                _btnDelete.Enabled = false;
                _btnEdit.Enabled = false;
                _btnTest.Enabled = false;
                return;
            }

            // Delete is enabled only when the server is neither IsSelected nor IsProtected; for
            // example, a protected server enables Edit and Test but not Delete.
            _btnDelete.Enabled = !server.IsSelected && !server.IsProtected;
            _btnEdit.Enabled = true;
            _btnTest.Enabled = true;
        }

        private void _lvServers_ServerEdited(object sender, ResultEventArgs<Server> e)
        {
            using (ServerDetailForm sdf = new ServerDetailForm(e.Result)
            { ButtonSize = ButtonSizes, Font = Font })
            {
                // Any result other than OK, including closing the window, sets e.Cancel on the
                // event arguments.
                if (sdf.ShowDialog(this) != DialogResult.OK)
                    e.Cancel = true;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Saves changes to all known servers.
        /// </summary>
        public void Save()
        {
            _lvServers.Save();
        }

        /// <summary>
        /// Retrieves any servers previously saved and populates the control's server
        /// list with refreshed information.
        /// </summary>
        public void Populate()
        {
            _lvServers.Init();
        }

        private void SetButtonSizes()
        {
            foreach (Control ctrl in _tableMainLayout.Controls)
            {
                // Only buttons that are direct children of the table layout are resized.
                if (ctrl is Button) ctrl.Size = _buttonSizes;
            }
        }
        #endregion
    }
}
