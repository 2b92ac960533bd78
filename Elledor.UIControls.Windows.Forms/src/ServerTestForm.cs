using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elledor.UIControls.Windows.Forms.Properties;

namespace Elledor.UIControls.Windows.Forms
{
    /// <summary>
    /// Form for notifying a user of the results of a server connection test.
    /// </summary>
    public partial class ServerTestForm : Form
    {
        /// <summary>
        /// Gets or sets the size of the button on the form.
        /// </summary>
        public Size ButtonSize
        {
            // The dialog has one button, so ButtonSize maps straight to the close button.
            get { return _btnClose.Size; }
            set { _btnClose.Size = value; }
        }

        /// <summary>
        /// No close is set to <b>true</b> when the test has started and it monitors that
        /// the form stays visible until the test is complete. In other words, when set to <b>true</b>,
        /// the user will not be able to close the form from the Close button or the typical
        /// "x" box in the upper right corner of the form.
        /// </summary>
        private bool _noClose = true;

        /// <summary>
        /// Initializes an instance of <see cref="ServerTestForm"/>.
        /// </summary>
        /// <param name="serverName">The display name for the server.</param>
        /// <param name="serverAddress">The server's URL.</param>
        /// <param name="deviceUID">The device UID to send to the server.</param>
        public ServerTestForm(string serverName, string serverAddress, string deviceUID)
        {
            InitializeComponent();
            // The handler is attached before the test can start in OnShown, so no completion is
            // missed.
            _ctrlTester.TestComplete += new ServerTestControl.TestCompleteEventHandler(_ctrlTester_TestComplete);
            _ctrlTester.ServerName = serverName;
            _ctrlTester.ServerUrl = serverAddress;
            _ctrlTester.DeviceUid = deviceUID;
            _btnClose.Text = Resources.BtnTxtCancel;
            _btnClose.Click += new EventHandler(_btnClose_Click);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Shown" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnShown(EventArgs e)
        {
            // The owner's icon is copied only when the owner shows one. Otherwise ShowIcon stays
            // false as set in the designer.
            if (Owner != null && Owner.ShowIcon && Owner.Icon != null)
            {
                ShowIcon = true;
                Icon = Owner.Icon;
            }
            
            base.OnShown(e);
            _ctrlTester.BeginTest();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Closing" />
        /// event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.ComponentModel.CancelEventArgs" /> that
        /// contains the event data.</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancel is set after the base call, so no Closing handler can let the form close. The
            // Close button's DialogResult of OK requests a close on every click, and this keeps
            // the form open until _btnClose_Click clears _noClose.
            e.Cancel = _noClose;
        }

        private void _btnClose_Click(object sender, EventArgs e)
        {
            // While the test thread is alive, a click only requests an abort. The button stays
            // disabled until TestComplete reports Aborted.
            if (_ctrlTester.IsTestStarted)
            {
                _btnClose.Enabled = false;
                _ctrlTester.AbortTest();
            }
            else
            {
                // Once the thread has ended, clearing _noClose is what lets Close get past
                // OnClosing.
                _noClose = false;
                Close();
            }
        }

        private void _ctrlTester_TestComplete(object sender, ServerTestControl.TestCompleteEventArgs e)
        {
            if (e.Result == ServerTestControl.TestResult.Aborted) _btnClose.Enabled = true;
            // Every result turns Cancel into Close, including Success and Failure.
            _btnClose.Text = Resources.BtnTxtClose;
        }
    }
}
