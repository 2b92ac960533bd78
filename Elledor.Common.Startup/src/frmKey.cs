/*
 * Shows a modal dialog that takes a license key, sends an activation request to the license server
 * on a thread-pool thread, and reports the outcome. ActivateLicense builds the request on the UI
 * thread and queues ActivateLicenseAsync. That method calls the server, sorts the reply with
 * TestResult and passes the result back to ActivateLicenseComplete through BeginInvoke. The
 * threadComplete event is reset before queuing and set when the worker finishes, so OnClosing and
 * Dispose can wait for it. When the server cannot be reached, the form shows a URL and an
 * activation string for manual activation, which can be copied or saved to a text file.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Elledor.App.Common.Validate;
using Elledor.License;
using Elledor.Common.WebServices;
using Elledor.Common.WebServices.Licensing;

namespace Elledor.Common.Startup
{
    ///
    /// Handles interaction with user when entering or updating license key.
    ///
    public class frmKey : Form
    {
        #region Private Members

        /// Logging level used when writing activation messages to the trace log.
        private enum LogLevel
        {
            /// <summary>
            /// WriteLog maps each level to its own trace category, for example Information to "INFO
            /// LICENSE ACTIVATION".
            /// </summary>
            Information,
            Warning,
            Error
        }

        /// The license that is to be updated.
        private readonly CLicense license;
        /// The settings for this startup process.
        private readonly StartupSettings settings;

        /// 
        ///     A local license server binding. Used instead of a shared instance
        ///     because this form is being shown modal and cannot share resources.
        /// 
        private readonly LicenseServer server = new LicenseServer();
        /// ManualResetEvent used to determine if the thread for the license
        /// activation is complete. Prevents exit of form before operation on threadpool
        /// thread has completed.
        private readonly ManualResetEvent threadComplete = new ManualResetEvent(true);

        /// Flag signifying that the form has been closed while the thread has not completed.
        private bool pendingClose;

        /// <summary>
        /// Designer-created controls, built and laid out by InitializeComponent.
        /// </summary>
        private IContainer components;
        private Button okBtn;
        private TableLayoutPanel fieldLayout;
        private Label licenseKeyLbl;
        private Label messages;
        private Label urlLbl;
        private Label activationStringLbl;
        private TextBox licenseKey;
        private TextBox url;
        private TextBox activationString;
        private FlowLayoutPanel buttonLayout;
        private Button saveBtn;
        private Button cancelBtn;
        private Button btnClipboard;

        #endregion

        #region Constructors [1]

        /// 
        /// Instantiates a new instance of the frmKey class.
        /// 
        public frmKey(StartupSettings settings, Guid? licenseKey, CLicense license)
        {
            // Both arguments are dereferenced below and later used by the worker thread, so they
            // are rejected early.
            if (settings == null) { throw new ArgumentNullException("settings"); }
            if (license == null)  { throw new ArgumentNullException("license"); }

            // Must run before the LicenseKey setter, which writes into the licenseKey text box
            // that InitializeComponent creates.
            InitializeComponent();
            this.Icon     = Elledor.Common.Startup.Properties.Resources.SalamanderIcon;
            this.license  = license;
            this.settings = settings;
            // Setting the text raises TextChanged, so a parsable key passed in enables the
            // Activate button at once.
            this.LicenseKey = licenseKey;

            // Replaces the designer's default prompt only for an expired license. If ExpireDate is
            // not a DateTime, the cast yields null and the date formats as empty.
            if (license.IsExpired())
            {
                this.messages.Text = 
                    string.Format(
                        "Your license expired on {0:yyyy/MM/dd}. Enter your new license key in the field provided below and click the 'Activate' button.",
                        license.ValueGet(CLicense.Columns.ExpireDate) as DateTime?
                    );
            }
        }

#region Events [7]

        /// 
        /// Click event for ok button.
        /// 
        private void ActivateLicense(object sender, EventArgs e)
        {
            // Only proceed when the user has specified a GUID, which is not validated using a data source.
            var key = this.LicenseKey;
            // A null key means the text could not be parsed by the LicenseKey getter, so clicking
            // does nothing.
            if (!key.HasValue) { return; }

            // Create the license folder if it does not already exist.
            DirectoryInfo path = new DirectoryInfo(Path.GetDirectoryName(this.settings.LicensePath));
            // The license file is later written into this folder by TestResult, and its creation
            // time feeds DeviceID below.
            if (!path.Exists)
            {
                try { path.Create(); }
                catch (Exception ex)
                {
                    WriteLog(string.Format("Unable to create folder '{0}' for license. {1}", path.FullName, ex.ToString()),
                        LogLevel.Error);
                    this.messages.Text = "A required folder is missing, the application may not have been installed correctly.";
                    // Returns before any controls are reset, so the form stays usable for another
                    // attempt.
                    return;
                }
            }

            // Hides the manual-activation fields from any earlier ServerError result before the
            // new attempt starts.
            this.url.Text               = null;
            this.url.Enabled            = false;
            this.urlLbl.Enabled         = false;
            this.activationString.Text  = null;
            this.activationString.Enabled = false;
            this.activationStringLbl.Enabled = false;
            this.saveBtn.Enabled = false;
            this.saveBtn.Visible = false;

            this.btnClipboard.Enabled = false;
            this.btnClipboard.Visible = false;

            // Stays disabled until ActivateLicenseComplete runs, so only one request can be in
            // flight at a time.
            this.okBtn.Enabled     = false;
            this.messages.Text     = "Attempting to contact the server for license activation...";

            // DeviceID is the license folder's UTC creation time, as its ToBinary value in hex.
            // Because the folder may have just been created above, the value is tied to this
            // folder's lifetime on the machine.
            LicenseRequest lr = new LicenseRequest
            {
                DeviceID        = path.CreationTimeUtc.ToBinary().ToString("X"),
                Hostname        = Dns.GetHostName(),
                Key             = key.Value,
                LicenseVersion  = new Version(this.settings.ApplicationLicenseVersion),
                ProductName     = this.license.LicenseName,
                ProductVersion  = this.settings.ApplicationVersion
            };

            // Reset before queuing, so OnClosing and Dispose block on the worker instead of seeing
            // a completed state.
            this.threadComplete.Reset();
            // Offload work to a threadpool thread to keep UI thread responsive.
            ThreadPool.QueueUserWorkItem(this.ActivateLicenseAsync, new ActivationResult(lr));
        }

        /// <summary>
        /// Runs on a thread-pool thread and so must not touch controls directly; all UI work is
        /// handed back to ActivateLicenseComplete.
        /// </summary>
        private void ActivateLicenseAsync(Object data)
        {
            ActivationResult ar = (ActivationResult)data;
            LicenseRequest   lr = ar.Request;

            // Make the attempt to contact the license server for activation.
            string       result = this.server.ActivateLicense(lr);
            // TestResult also writes the license to disk when the reply is usable, so that work
            // happens on this thread too.
            LicensingResult lrslt = this.TestResult(result);
            if (lrslt == LicensingResult.Unknown)
            {
                // Unknown here means an empty reply with no cancel, error or method response, so
                // it is reported as a generic failure.
                lrslt = LicensingResult.OtherError;
                WriteLog("No license was returned from the server, but no information was available to determine why.",
                    LogLevel.Warning);
            }

            ar.Result  = lrslt;
            // Saved so that a ServerError result can show the manual-activation URL taken from the
            // service address.
            ar.Address = this.server.ServiceUri;
            // Allow for UI interaction regarding the results of the attempted 
            // license activation on the main thread at this point.
            this.BeginInvoke(
                new Action<ActivationResult>(this.ActivateLicenseComplete),
                 ar
            );
            // Set after BeginInvoke. A close waiting in OnClosing is released only once the
            // completion call has already been posted.
            this.threadComplete.Set();
        }

        /// <summary>
        /// Runs on the UI thread through BeginInvoke and turns the result into a message or a
        /// dialog result.
        /// </summary>
        private void ActivateLicenseComplete(ActivationResult result)
        {
            // A close was deferred by OnClosing while the worker ran, so the close is retried now
            // instead of updating a form that is going away.
            if (this.pendingClose)
            { this.Close(); return; }

            this.okBtn.Enabled = true;

            switch (result.Result)
            {
                case LicensingResult.ExpiredLicense:
                    this.messages.Text = "The license has expired and is no longer valid.";
                    break;

                case LicensingResult.InvalidLicense:
                    this.messages.Text = "The license is invalid and cannot be used.";
                    break;

                case LicensingResult.LicenseError:
                    this.messages.Text = "The license received from the server could not be read.";
                    break;

                case LicensingResult.OtherError:
                    this.messages.Text = "An error prevented the licensing process from completing successfully.";
                    break;

                case LicensingResult.ServerError:
                    this.urlLbl.Enabled            = true;
                    this.url.Enabled               = true;
                    // GetDirectoryName drops the last segment of the service path, so the URL
                    // names the folder that holds the service endpoint.
                    this.url.Text                  = new Uri(result.Address, Path.GetDirectoryName(result.Address.AbsolutePath)).ToString();
                    this.activationStringLbl.Enabled = true;
                    this.activationString.Enabled  = true;
                    // The request is serialized into text that the user can carry to another
                    // machine.
                    this.activationString.Text     = result.Request.GetAsServiceInput();
                    this.saveBtn.Visible           = true;
                    this.saveBtn.Enabled           = true;

                    this.btnClipboard.Visible      = true;
                    this.btnClipboard.Enabled      = true;

                    this.messages.Text = "Activation failed, most likely from a lack of internet connectivity. If the machine cannot be connected, visit the URL below from another machine and paste the activation string into the field provided.";
                    break;

                case LicensingResult.ServerFailed:
                    var msg = this.server.MethodResponse;

                    if (!string.IsNullOrEmpty(msg))
                    {
                        // The lookbehind skips the text up to "error," and any spaces, then takes
                        // the rest of that line. For "Server error, key not found" the message
                        // becomes "The request failed, key not found."
                        var match = Regex.Match(msg, @"(?<=error,\s*)\w+.*", RegexOptions.IgnoreCase);
                        if (match.Success)
                        {
                            this.messages.Text = string.Format("The request failed, {0}.", match.Value);
                            break;
                        }
                    }

                    // Fallback when there is no response text or it lacks an "error," phrase.
                    this.messages.Text = "The server was contacted successfully, but a failure on the server prevented successful activation.";
                    break;

                // The position of default does not matter in C#; unlisted results leave the
                // message unchanged.
                default:
                    break;

                case LicensingResult.Unknown:
                    this.messages.Text = "Activation could not be completed successfully at this time. Please contact technical support.";
                    break;

                case LicensingResult.UserCanceled:
                    this.messages.Text = "The application requires a valid license to continue. Enter your license key in the field provided below and click the 'Activate' button.";
                    break;

                case LicensingResult.ValidLicense:
                    // Setting DialogResult on a modal form closes it, and this runs OnClosing,
                    // which waits on threadComplete.
                    this.DialogResult = DialogResult.OK;
                    break;
            }
        }

        /// 
        /// Gets the current license from the form.
        /// 
        public CLicense License
        { get { return this.license; } }

        /// 
        /// Gets the GUID value from the license key field, if the value can be parsed.
        /// 
        public Guid? LicenseKey
        {
            get
            {
                Guid key;
                // GetGuid is an extension on string; a failed parse yields null, which blocks
                // ActivateLicense.
                if (!this.licenseKey.Text.GetGuid(out key))
                { return null; }
                return key;
            }
            // A null value clears the field; a value is written in the Guid's default string form.
            protected set { this.licenseKey.Text = value.HasValue ? value.Value.ToString() : null; }
        }

        /// <summary>
        /// Fires on every keystroke. The button is enabled only while the text is reported as a
        /// GUID, and the field's MaxLength of 38 fits a GUID in braces.
        /// </summary>
        private void LicenseKeyTextChanged(object sender, EventArgs e)
        { this.okBtn.Enabled = licenseKey.Text.IsGuid(); }

        /// <summary>
        /// Selecting everything on entry lets a pasted key replace the old one instead of being
        /// added to it.
        /// </summary>
        private void LicenseKeyFocused(object sender, EventArgs e)
        { this.licenseKey.SelectAll(); }

        /// <summary>
        /// Aborting only on Cancel stops a running request when the user backs out. The wait then
        /// gives the worker up to one second to finish.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Cancel any pending activation request.
            if (this.DialogResult == DialogResult.Cancel)
            { this.server.Abort(); }
            if (!this.threadComplete.WaitOne(1000))
            {
                // The close is cancelled rather than blocking the UI thread; pendingClose makes
                // ActivateLicenseComplete close the form once the result arrives.
                e.Cancel = true;
                this.pendingClose = true;
            }
            base.OnClosing(e);
        }


        private void SaveActivationData(object sender, EventArgs e)
        {
            // The application name sets both the default file name and the Product Name entry.
            string productName = settings.ApplicationName,
                   filePath;
            using (var sfd = new SaveFileDialog())
            {
                sfd.DefaultExt = "txt";
                sfd.FileName = productName + "-activation.txt";
                sfd.Filter = "Text Files (*.txt)|*.txt|All Files|*.*";
                sfd.Title = "Save Activation Data";
                
                // A cancelled dialog returns before any file is opened or written.
                if (sfd.ShowDialog(this) != DialogResult.OK)
                { return; }
                filePath = sfd.FileName;
            }

            StreamWriter writer = null;

            try
            {
                // Opens with append set to false, so an existing file of the same name is
                // overwritten.
                writer = new StreamWriter(filePath, false, Encoding.UTF8);
                // Lines starting with '#' form a comment header holding the URL, the UTC creation
                // time, the host and the user.
                writer.WriteLine('#');
                writer.WriteLine("# This file was automatically generated. It contains information that will be");
                writer.WriteLine("# needed to manually activate a license at the following URL:");
                writer.WriteLine('#');
                writer.Write("# ");
                writer.WriteLine(this.url.Text);
                writer.WriteLine('#');
                writer.WriteLine("# Created: {0:yyyy-MM-ddTHH:mm:ss.fffK}", DateTime.UtcNow);
                writer.Write("# Host: ");
                writer.WriteLine(Environment.MachineName);
                writer.WriteLine("# User: {0}\\{1}", Environment.UserDomainName, Environment.UserName);
                writer.WriteLine('#');
                // The data lines that follow use a "Name=value" form.
                writer.Write("Product Name=");
                writer.WriteLine(productName);
                writer.Write("License Version=");
                writer.WriteLine(settings.ApplicationLicenseVersion);
                writer.Write("License Key=");
                // A key that cannot be parsed is written as an empty value.
                writer.WriteLine(this.LicenseKey);
                writer.Write("Activation String=");
                writer.WriteLine(this.activationString.Text);
            }
            catch (Exception ex)
            {
                // Failures are logged in full and also shown to the user; the finally block still
                // closes the writer.
                WriteLog(string.Format("Unable to save '{0}': {1}", filePath, ex), LogLevel.Error);
                MessageBox.Show(
                    this, 
                    string.Format("The selected file could not be saved: {0}.", ex.Message),
                    "I/O Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                );
            }
            finally
            { if (writer != null) { writer.Close(); } }
        }

#endregion

        /// 
        /// Tests the string returned by the license server and determines whether it can be used.
        /// 
        /// license data returned from the server
        /// the result of the test
        private LicensingResult TestResult(string licenseData)
        {
            // Stays Unknown when the reply is empty and no cancel, error or response text explains
            // it; the caller then treats it as OtherError.
            LicensingResult result = LicensingResult.Unknown;

            if (string.IsNullOrEmpty(licenseData))
            {
                // Cancellation is checked first, so an abort counts as UserCanceled even if the
                // server also recorded an error.
                if (this.server.RequestCanceled)
                {
                    result = LicensingResult.UserCanceled;
                    WriteLog("A license request was canceled by the user.", LogLevel.Information);
                }
                else if (this.server.Error != null)
                {
                    // A transport-level error from the server binding is the case that offers
                    // manual activation in ActivateLicenseComplete.
                    result = LicensingResult.ServerError;
                    WriteLog("An error occurred while contacting the license server: " + server.Error.ToString(), LogLevel.Error);
                }
                else if (!string.IsNullOrEmpty(this.server.MethodResponse))
                {
                    // The server answered but returned no license; its message text is later
                    // searched for an error phrase.
                    result = LicensingResult.ServerFailed;
                    WriteLog(string.Format(@"The licensing server returned the following message: ""{0}"".",
                        this.server.MethodResponse), LogLevel.Warning);
                }
            }
            else
            {
                // Check the license returned for validity.
                try { this.license.LicenseData = licenseData; }
                catch (Exception ex)
                {
                    // The LicenseData setter throws when the data cannot be read, so this catches
                    // license data that cannot be parsed.
                    result = LicensingResult.LicenseError;
                    WriteLog("The license data returned by the server appears to be invalid. " + ex.ToString(), LogLevel.Error);
                }

                if (result == LicensingResult.Unknown)
                {
                    bool writeData = true;
                    // Active licenses and expired ones (full or trial) are both written to disk;
                    // only the remaining invalid case is not saved.
                    if (this.license.IsActive())
                    { result = LicensingResult.ValidLicense; }
                    else if (this.license.IsExpired() || this.license.IsTrialExpired())
                    { result = LicensingResult.ExpiredLicense; }
                    else
                    {
                        result = LicensingResult.InvalidLicense;
                        writeData = false;
                    }

                    if (writeData)
                    {
                        // Write the valid response to disk for later use.
                        StreamWriter writer = null;
                        try
                        {
                            // Overwrites the file at settings.LicensePath with the server's
                            // MethodResponse in ASCII.
                            writer = new StreamWriter(this.settings.LicensePath, false, Encoding.ASCII);
                            writer.WriteLine(this.server.MethodResponse);
                            // Close here and Dispose in finally both release the writer, so the
                            // file is released even when a write throws.
                            writer.Close();
                        }
                        catch (Exception ex)
                        {
                            // A failed write is only logged; the result already set is still
                            // returned, so activation can succeed even though the file was not
                            // saved.
                            WriteLog(
                                string.Format("Could not write license data to file '{0}'. {1}", this.settings.LicensePath, ex.ToString()),
                                LogLevel.Error
                            );
                        }
                        finally
                        { if (writer != null) { writer.Dispose(); } }

                    }
                }
            }

            return result;
        }

        /// 
        /// Writes the specified message to the log with appropriate logging level for the specified situation.
        /// Internally performs a Trace.WriteLine() call.
        /// 
        private static void WriteLog(string message, LogLevel level)
        {
            // Stays null only for a level not listed below, and then the trace message has no
            // category.
            string category = null;

            switch (level)
            {
                case LogLevel.Error:       category = "ERROR LICENSE ACTIVATION";   break;
                case LogLevel.Information: category = "INFO LICENSE ACTIVATION";    break;
                case LogLevel.Warning:     category = "WARNING LICENSE ACTIVATION"; break;
            }

            // The message is prefixed with a UTC timestamp with milliseconds.
            try { Trace.WriteLine(string.Format("({0:yyyy-MM-ddTHH:mm:ss.fff}) {1}", DateTime.UtcNow, message), category); }
            catch { } // No need to take down running code for a trace message failure.
        }

#region Defaults

        private void btnClipboard_Click(object sender, EventArgs e)
        {
            // Any clipboard failure is ignored and the text stays visible in the field.
            try { Clipboard.SetText(this.activationString.Text); }
            catch { /* Clipboard could not be set. */ }
        }

        /// <summary>
        /// Aborts the request and then waits with no timeout for the worker, so the event is not
        /// closed while ActivateLicenseAsync may still call Set on it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                { components.Dispose(); }
                // Cancel any pending activation request.
                this.server.Abort();
                this.threadComplete.WaitOne();
                this.threadComplete.Close();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout. The Activate, Save and Clipboard buttons start disabled, and
        /// the Save and Clipboard buttons also start hidden; the URL and activation-string fields
        /// start disabled and read-only.
        /// </summary>
        private void InitializeComponent()
        {
            this.okBtn = new Button();
            this.fieldLayout = new TableLayoutPanel();
            this.licenseKeyLbl = new Label();
            this.messages = new Label();
            this.urlLbl = new Label();
            this.activationStringLbl = new Label();
            this.licenseKey = new TextBox();
            this.url = new TextBox();
            this.activationString = new TextBox();
            this.buttonLayout = new FlowLayoutPanel();
            this.cancelBtn = new Button();
            this.saveBtn = new Button();
            this.btnClipboard = new Button();
            this.fieldLayout.SuspendLayout();
            this.buttonLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // okBtn
            // 
            this.okBtn.Enabled = false;
            this.okBtn.Location = new System.Drawing.Point(235, 3);
            this.okBtn.Margin = new Padding(3, 3, 3, 0);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(75, 23);
            this.okBtn.TabIndex = 5;
            this.okBtn.Text = "Activate";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new EventHandler(this.ActivateLicense);
            // 
            // fieldLayout
            // 
            this.fieldLayout.AutoSize = true;
            this.fieldLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.fieldLayout.ColumnCount = 2;
            this.fieldLayout.ColumnStyles.Add(new ColumnStyle());
            this.fieldLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.fieldLayout.Controls.Add(this.licenseKeyLbl, 0, 1);
            this.fieldLayout.Controls.Add(this.messages, 0, 0);
            this.fieldLayout.Controls.Add(this.urlLbl, 0, 2);
            this.fieldLayout.Controls.Add(this.activationStringLbl, 0, 3);
            this.fieldLayout.Controls.Add(this.licenseKey, 1, 1);
            this.fieldLayout.Controls.Add(this.url, 1, 2);
            this.fieldLayout.Controls.Add(this.activationString, 1, 3);
            this.fieldLayout.Dock = DockStyle.Fill;
            this.fieldLayout.Location = new System.Drawing.Point(5, 5);
            this.fieldLayout.Name = "fieldLayout";
            this.fieldLayout.RowCount = 4;
            this.fieldLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 30F));
            this.fieldLayout.RowStyles.Add(new RowStyle());
            this.fieldLayout.RowStyles.Add(new RowStyle());
            this.fieldLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 70F));
            this.fieldLayout.Size = new System.Drawing.Size(394, 376);
            this.fieldLayout.TabIndex = 0;
            // 
            // licenseKeyLbl
            // 
            this.licenseKeyLbl.Anchor = AnchorStyles.Left;
            this.licenseKeyLbl.AutoSize = true;
            this.licenseKeyLbl.Location = new System.Drawing.Point(3, 103);
            this.licenseKeyLbl.Name = "licenseKeyLbl";
            this.licenseKeyLbl.Size = new System.Drawing.Size(65, 13);
            this.licenseKeyLbl.TabIndex = 0;
            this.licenseKeyLbl.Text = "License Key";
            // 
            // messages
            // 
            this.messages.AutoSize = true;
            this.messages.BackColor = System.Drawing.SystemColors.Control;
            this.fieldLayout.SetColumnSpan(this.messages, 2);
            this.messages.Dock = DockStyle.Fill;
            this.messages.Location = new System.Drawing.Point(3, 0);
            this.messages.Name = "messages";
            this.messages.Padding = new Padding(0, 5, 0, 5);
            this.messages.Size = new System.Drawing.Size(388, 97);
            this.messages.TabIndex = 0;
            this.messages.Text = "The application requires a valid license to continue. Enter your license key in the field provided below and click the 'Activate' button.";
            this.messages.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // urlLbl
            // 
            this.urlLbl.Anchor = AnchorStyles.Left;
            this.urlLbl.AutoSize = true;
            this.urlLbl.Enabled = false;
            this.urlLbl.Location = new System.Drawing.Point(3, 129);
            this.urlLbl.Name = "urlLbl";
            this.urlLbl.Size = new System.Drawing.Size(29, 13);
            this.urlLbl.TabIndex = 0;
            this.urlLbl.Text = "URL";
            // 
            // activationStringLbl
            // 
            this.activationStringLbl.Anchor = AnchorStyles.Left;
            this.activationStringLbl.AutoSize = true;
            this.activationStringLbl.Enabled = false;
            this.activationStringLbl.Location = new System.Drawing.Point(3, 256);
            this.activationStringLbl.Name = "activationStringLbl";
            this.activationStringLbl.Size = new System.Drawing.Size(84, 13);
            this.activationStringLbl.TabIndex = 0;
            this.activationStringLbl.Text = "Activation String";
            // 
            // licenseKey
            // 
            this.licenseKey.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.licenseKey.Location = new System.Drawing.Point(93, 100);
            this.licenseKey.MaxLength = 38;
            this.licenseKey.Name = "licenseKey";
            this.licenseKey.Size = new System.Drawing.Size(298, 20);
            this.licenseKey.TabIndex = 1;
            this.licenseKey.TextChanged += new EventHandler(this.LicenseKeyTextChanged);
            this.licenseKey.Enter += new EventHandler(this.LicenseKeyFocused);
            // 
            // url
            // 
            this.url.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.url.Enabled = false;
            this.url.Location = new System.Drawing.Point(93, 126);
            this.url.MaxLength = 1024;
            this.url.Name = "url";
            this.url.ReadOnly = true;
            this.url.Size = new System.Drawing.Size(298, 20);
            this.url.TabIndex = 2;
            // 
            // activationString
            // 
            this.activationString.Dock = DockStyle.Fill;
            this.activationString.Enabled = false;
            this.activationString.Location = new System.Drawing.Point(93, 152);
            this.activationString.MaxLength = 1024;
            this.activationString.Multiline = true;
            this.activationString.Name = "activationString";
            this.activationString.ReadOnly = true;
            this.activationString.Size = new System.Drawing.Size(298, 221);
            this.activationString.TabIndex = 3;
            // 
            // buttonLayout
            // 
            this.buttonLayout.AutoSize = true;
            this.buttonLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.buttonLayout.Controls.Add(this.cancelBtn);
            this.buttonLayout.Controls.Add(this.okBtn);
            this.buttonLayout.Controls.Add(this.saveBtn);
            this.buttonLayout.Controls.Add(this.btnClipboard);
            this.buttonLayout.Dock = DockStyle.Bottom;
            this.buttonLayout.FlowDirection = FlowDirection.RightToLeft;
            this.buttonLayout.Location = new System.Drawing.Point(5, 381);
            this.buttonLayout.Name = "buttonLayout";
            this.buttonLayout.Size = new System.Drawing.Size(394, 26);
            this.buttonLayout.TabIndex = 0;
            // 
            // cancelBtn
            // 
            this.cancelBtn.DialogResult = DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(316, 3);
            this.cancelBtn.Margin = new Padding(3, 3, 3, 0);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.TabIndex = 6;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            // 
            // saveBtn
            // 
            this.saveBtn.Enabled = false;
            this.saveBtn.Location = new System.Drawing.Point(154, 3);
            this.saveBtn.Margin = new Padding(3, 3, 3, 0);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(75, 23);
            this.saveBtn.TabIndex = 4;
            this.saveBtn.Text = "&Save";
            this.saveBtn.UseVisualStyleBackColor = true;
            this.saveBtn.Visible = false;
            this.saveBtn.Click += new EventHandler(this.SaveActivationData);
            // 
            // btnClipboard
            // 
            this.btnClipboard.Enabled = false;
            this.btnClipboard.Location = new System.Drawing.Point(6, 3);
            this.btnClipboard.Margin = new Padding(3, 3, 3, 0);
            this.btnClipboard.Name = "btnClipboard";
            this.btnClipboard.Size = new System.Drawing.Size(142, 23);
            this.btnClipboard.TabIndex = 7;
            this.btnClipboard.Text = "Copy to Clipboard";
            this.btnClipboard.UseVisualStyleBackColor = true;
            this.btnClipboard.Visible = false;
            this.btnClipboard.Click += new EventHandler(this.btnClipboard_Click);
            // 
            // frmKey
            // 
            this.AcceptButton = this.okBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(404, 412);
            this.Controls.Add(this.fieldLayout);
            this.Controls.Add(this.buttonLayout);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(420, 250);
            this.Name = "frmKey";
            this.Padding = new Padding(5);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "License Activation";
            this.TopMost = true;
            this.fieldLayout.ResumeLayout(false);
            this.fieldLayout.PerformLayout();
            this.buttonLayout.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

#endregion

#endregion
    }
}
