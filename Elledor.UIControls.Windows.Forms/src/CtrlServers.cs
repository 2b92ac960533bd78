using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Elledor.UIControls.Windows.Forms
{
    public partial class CtrlServers : UserControl
    {
        private string _deviceUID = string.Empty;

        public CtrlServers()
        {
            InitializeComponent();
            // Activating a server can change the list's dirty state, so the flag is re-read from
            // the list.
            _lvServers.ServerActivated += (sender, e) => { IsDirty = _lvServers.IsDirty; };
            _lvServers.ServerEdited += _lvServers_ServerEdited;
        }

        /// <summary>
        /// The device's unique identifier. Can be blank for unregistered devices.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DeviceUID
        {
            get { return _deviceUID; }
            // Null becomes empty and whitespace is trimmed, so the test dialog never receives
            // null.
            set { _deviceUID = (value == null ? string.Empty : value.Trim()); }
        }

        /// <summary>
        /// Save changes.
        /// </summary>
        public void Save()
        {
            _lvServers.Save();
            // The flag is re-read from the list rather than forced to false, so it reflects
            // whatever the list reports after saving.
            IsDirty = _lvServers.IsDirty;
        }

        /// <summary>
        /// The currently selected server.
        /// </summary>
        public Server ActiveServer
        {
            get { return _lvServers.ActiveServer; }
        }

        #region Dirty State

        private bool isDirty = false;

        /// <summary>
        /// True if the control has unsaved changes.
        /// </summary>
        public bool IsDirty
        {
            get { return isDirty; }
            protected set
            {
                // The event fires only on a real change, so the repeated syncs after each action
                // do not raise it again.
                if (isDirty != value)
                {
                    isDirty = value;
                    OnDirtyStateChanged(new ResultEventArgs<bool>(value));
                }
            }
        }

        /// <summary>
        /// Raise the <see cref="DirtyStateChanged"/> event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected virtual void OnDirtyStateChanged(ResultEventArgs<bool> e)
        {
            // With no subscribers the event delegate is null.
            if (DirtyStateChanged != null)
            {
                DirtyStateChanged(this, e);
            }
        }

        /// <summary>
        /// The <see cref="IsDirty"/> state has changed.
        /// </summary>
        public event EventHandler<ResultEventArgs<bool>> DirtyStateChanged;

        #endregion

        #region Populate

        /// <summary>
        /// Populates the controls.
        /// </summary>
        public void Populate()
        {
            // populate lists
            _lvServers.Init();
        }

        #endregion

        /// <summary>
        /// Test connection of the selected SiteLink server to the web services it is hooked into.
        /// </summary>
        private void _btnTest_Click(object sender, EventArgs e)
        {
            var server = _lvServers.SelectedServer;
            if (null != server)
            {
                // Forms shown with ShowDialog are not disposed on close; the using block does it.
                using (var form = new FrmServerTest(_deviceUID, server.Name, server.Url))
                {
                    form.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Add/Edit/Delete SiteLink server.
        /// </summary>
        private void ServersModButtonHandler(object sender, EventArgs e)
        {
            if (sender == _btnNew) { _lvServers.CreateServer(); }
            else if (sender == _btnEdit) { _lvServers.EditServer(); }
            else if (sender == _btnDelete) { _lvServers.DeleteServer(); }
            // Synced after every button, including an edit that was cancelled.
            IsDirty = _lvServers.IsDirty;
        }

        /// <summary>
        /// Server list selection changed.
        /// </summary>
        private void _lvServers_SelectedIndexChanged(object sender, EventArgs e)
        {
            var one = _lvServers.SelectedServer;
            if (null == one)
            {
                _btnDelete.Enabled = false;
                _btnEdit.Enabled = false;
                _btnTest.Enabled = false;
            }
            else
            {
                // Delete stays disabled for a server flagged IsSelected or IsProtected. Edit and
                // Test need only a selection.
                _btnDelete.Enabled = !(one.IsSelected || one.IsProtected);
                _btnEdit.Enabled = true;
                _btnTest.Enabled = true;
            }
        }

        /// <summary>
        /// Server being edited.
        /// </summary>
        private void _lvServers_ServerEdited(object sender, ResultEventArgs<Server> e)
        {
            using (var form = new FrmServerDetails(e.Result))
            {
                // Any result other than OK, including closing the window, marks the edit as
                // cancelled.
                if (form.ShowDialog(this) != DialogResult.OK) { e.Cancel = true; }
            }
        }

    }
}
