/*
 * Runs a server test as soon as the form is shown and keeps the form open until the test completes
 * or is aborted. Clicking Save or Back while the test runs aborts it and disables both buttons.
 * The TestComplete handler then sets _allowClose and, for an aborted test, re-enables the buttons
 * and closes the form. OnClosing refuses every close attempt made before _allowClose is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elledor.UIControls.Windows.Forms.Properties;
using Image = System.Drawing.Image;

namespace Elledor.UIControls.Windows.Forms
{
	public partial class FrmServerTest : FrmGeneric
	{
        #region Fields

        private bool _allowClose;

        #endregion

        public FrmServerTest(string deviceUid, string serverName, string serverAddress)
        {
            InitializeComponent();

            _ctrlTester.ServerName = serverName;
            _ctrlTester.ServerUrl = serverAddress;
            _ctrlTester.DeviceUid = deviceUid;

            _ctrlTester.TestComplete += _ctrlTester_TestComplete;
            this.Header.SaveButton.Click += ClickHandler;
            this.Header.BackButton.Click += ClickHandler;
        }

        #region Event methods
        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            _ctrlTester.BeginTest();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // This replaces whatever cancel decision the base handlers made, so the form closes
            // exactly when _allowClose is true.
            e.Cancel = !_allowClose;
        }
		#endregion

        #region Event handling
		private void _ctrlTester_TestComplete (object sender, ServerTestControl.TestCompleteEventArgs e)
		{
		    _allowClose = true;
		    if(e.Result == ServerTestControl.TestResult.Aborted)
		    {
		        Header.BackButton.Enabled = true;
		        Header.SaveButton.Enabled = true;
		        Close();
		    }
		}

		private void ClickHandler(object sender, EventArgs e)
		{
		    if(_ctrlTester.IsTestStarted)
		    {
		        _ctrlTester.AbortTest();
		        Header.BackButton.Enabled = false;
		        Header.SaveButton.Enabled = false;
		    }
		    else
		    {
		        // No test is running, so the form can close at once.
		        _allowClose = true;
		        Close();
		    }
		}
        #endregion
	}
}
