using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Elledor.Common.Interfaces.Data;
using Elledor.Common.WebServices;
using Elledor.UIControls.Windows.Forms.Properties;

namespace Elledor.UIControls.Windows.Forms
{
    /// <summary>
    /// A control for testing a server's URL. When testing a URL, a message to the
    /// effect of "Testing {0}..." displays to the user if a <see cref="ServerName"/>
    /// is set by the developer, otherwise, the message displays as, "Testing Server...".
    /// </summary>
    public partial class ServerTestControl : UserControl
    {
        #region Nested types
        /// <summary>
        /// Possible results of a server test.
        /// </summary>
        public enum TestResult
        {
            /// <summary>
            /// Submission test succeeded.
            /// </summary>
            Success,
            /// <summary>
            /// Submission test failed.
            /// </summary>
            Failure,
            /// <summary>
            /// Submission test aborted.
            /// </summary>
            Aborted,
            /// <summary>
            /// Submission test result is unknown.
            /// </summary>
            Unknown
        }

        /// <summary>
        /// Specialized event arguments for when the server test has completed.
        /// </summary>
        public sealed class TestCompleteEventArgs : EventArgs
        {
            /// <summary>
            /// Unknown is the result when the URL could not be parsed, because no connection was
            /// attempted.
            /// </summary>
            private TestResult _result = TestResult.Unknown;

            internal TestCompleteEventArgs(TestResult result)
            {
                _result = result;
            }

            /// <summary>
            /// Gets the result of the test.
            /// </summary>
            public TestResult Result { get { return _result; } }
        }

        // Delegate for updating messages.
        private delegate void SetMessageDelegate(string msg);

        // Delegate for when test has finished.
        private delegate void FinishedDelegate(TestResult result);

        /// <summary>
        /// Declares a method for handling the <see cref="ServerTestControl.TestComplete"/> event.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">The instance containing the event data.</param>
        public delegate void TestCompleteEventHandler(object sender, TestCompleteEventArgs e);
        #endregion

        #region Fields
        private TestCompleteEventHandler _testCompleteEvent;
        private string _url = string.Empty;
        private string _name = string.Empty;
        private string _duid = string.Empty;
        private CommandServer _server;
        private Thread _t;
        private readonly object _urlLock = new object();
        private readonly object _nameLock = new object();
        private readonly object _duidLock = new object();
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the server test has completed.
        /// </summary>
        [Description("Occurs when the server test has completed.")]
        [Category("Actions")]
        public event TestCompleteEventHandler TestComplete
        {
            // This is a lock-free add. It retries until CompareExchange swaps in the combined
            // delegate without another thread changing the field in between.
            add
            {
                TestCompleteEventHandler prev;
                TestCompleteEventHandler result = _testCompleteEvent;
                do
                {
                    prev = result;
                    TestCompleteEventHandler next = (TestCompleteEventHandler)
                        Delegate.Combine(prev, value);
                    result = System.Threading.Interlocked.CompareExchange(
                        ref _testCompleteEvent, next, prev);
                } while (result != prev);
            }

            // This is a lock-free remove, retried the same way as add.
            remove
            {
                TestCompleteEventHandler prev;
                TestCompleteEventHandler result = _testCompleteEvent;
                do
                {
                    prev = result;
                    TestCompleteEventHandler next = (TestCompleteEventHandler)
                        Delegate.Remove(prev, value);
                    result = System.Threading.Interlocked.CompareExchange(
                        ref _testCompleteEvent, next, prev);
                } while (result != prev);
            }
        }
        #endregion

        #region Ctor
        /// <summary>
        /// Initializes an instance of <see cref="ServerTestControl"/>.
        /// </summary>
        public ServerTestControl()
        {
            InitializeComponent();

            // The thread is created once per control. Thread.Start works only once, so a control
            // can run a single test and a second BeginTest throws ThreadStateException.
            _t = new Thread(TestServer);
            // As a foreground thread, a running test keeps the process alive until it returns.
            _t.IsBackground = false;
            // Name here is the value InitializeComponent set. A container renaming the control
            // later does not change the thread name.
            _t.Name = string.Format("ServerTestControl '{0}' Thread", Name);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the server URL to test.
        /// </summary>
        [Browsable(true)]
        [DefaultValue("")]
        [Description("The URL at which the server resides.")]
        [Category("Server Settings")]
        public string ServerUrl
        {
            get { return _url; }
            // Writes take the same lock TestServer holds while reading, so a change during a test
            // waits until the test has read the value.
            set { lock (_urlLock) { _url = value == null ? string.Empty : value; } }
        }

        /// <summary>
        /// Gets or sets the display name for the server.
        /// </summary>
        [Browsable(true)]
        [DefaultValue("")]
        [Description("The name of the server to display in UI messages.")]
        [Category("Server Settings")]
        public string ServerName
        {
            get { return _name; }
            set { lock (_nameLock) { _name = value == null ? string.Empty : value; } }
        }

        /// <summary>
        /// Gets or sets the Device UID to send to server.
        /// </summary>
        [Browsable(true)]
        [DefaultValue("")]
        [Description("The device UID to send to server.")]
        [Category("Server Settings")]
        public string DeviceUid
        {
            get { return _duid; }
            set { lock (_duidLock) { _duid = value == null ? string.Empty : value; } }
        }

        /// <summary>
        /// Gets whether the server test has been started.
        /// </summary>
        public bool IsTestStarted { get { return _t.IsAlive; } }
        #endregion

        #region Methods
        /// <summary>
        /// Begins the server test.
        /// </summary>
        public void BeginTest()
        {
            // The form calls this from OnShown, after its handle exists. SetMessage and Finished
            // need a handle for BeginInvoke.
            _t.Start();
        }

        /// <summary>
        /// Aborts the server test.
        /// </summary>
        public void AbortTest()
        {
            // _server is assigned only once the URL has parsed. Before that, and after the thread
            // ends, this does nothing.
            if (_t.IsAlive && _server != null)
            {
                _server.Abort();
                SetMessage(Resources.MsgTestAborting);
            }
        }

        // Sets the message telling the user what's going on.
        private void SetMessage(string msg)
        {
            // BeginInvoke posts the update to the UI thread without blocking the worker thread.
            if (this.InvokeRequired)
            {
                BeginInvoke(new SetMessageDelegate(SetMessage), new object[] { msg });
                return;
            }
            _lblMsg.Text = msg;
        }

        // Handles cleanup after the server test has finished.
        private void Finished(TestResult result)
        {
            // TestComplete is raised on the UI thread, so handlers may touch controls directly.
            if (this.InvokeRequired)
            {
                BeginInvoke(new FinishedDelegate(Finished), new object[] { result });
                return;
            }
            // Switching from Marquee to Blocks stops the animated bar once the test is over.
            _progress.Style = ProgressBarStyle.Blocks;
            if (_testCompleteEvent != null)
                _testCompleteEvent(this, new TestCompleteEventArgs(result));
        }

        // Actual testing code. Performed in a background thread.
        private void TestServer()
        {
            TestResult result = TestResult.Unknown;
            
            // The name lock is held for the whole test, so setting ServerName meanwhile blocks the
            // caller until the connection test returns.
            lock (_nameLock)
            {
                SetMessage(string.Format(Resources.MsgTestServerPrep, _name));
                Uri url = null;
                lock (_urlLock)
                {
                    // A relative, empty or malformed URL makes the Uri constructor throw. The test
                    // then ends with result Unknown.
                    try { url = new Uri(_url); }
                    catch { SetMessage(string.Format(Resources.MsgTestServerUriInvalid, _name)); }
                }

                if (url != null)
                {
                    lock (_duidLock) { _server = new CommandServer(null, _duid, url); }
                    SetMessage(string.Format(Resources.MsgTestServerTest, _name));
                    result = _server.TestConnection() ? TestResult.Success : TestResult.Failure;
                    // Cancellation is checked after TestConnection returns, so an aborted request
                    // reports Aborted whatever the returned bool was.
                    if (_server.RequestCanceled)
                    {
                        SetMessage(string.Format(Resources.MsgTestServerCanceled, _name));
                        result = TestResult.Aborted;
                    }
                    else SetMessage(string.Format(result == TestResult.Success ?
                        Resources.MsgTestServerSuccess : Resources.MsgTestServerFailed, _name));
                }
            }
            // Finished runs on every path, after all locks are released, so the form is always
            // told the test has ended.
            Finished(result);
        }
        #endregion
    }
}
