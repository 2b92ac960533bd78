using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using Elledor.License;

namespace Elledor.Common.Startup
{
    /// <summary>
    /// A delegate used as the callback to kickoff the applications startup process.
    /// </summary>
    /// <param name="license">The application's licensed data which may be <c>null</c>.</param>
    /// <param name="args">The arguments to pass to the method.</param>
    /// <returns>
    /// A list of <see cref="Form"/>s to keep open after the closing of the splash screen.
    /// </returns>
    public delegate Form[] StartupMethodDelegate(CLicense license, object[] args);

    /// <summary>
    /// Contract for a WPF splash window. A timeout and message can be pushed to it, and Bye ends
    /// it.
    /// </summary>
    public interface IWPFSplash
    {
        int DisplayTimeOut { set; }
        string Message { set; }
        void Bye();
    }

    /// <summary>
    /// Represents the collection of data used by <see cref="CommonSplash"/> for the splash screen display and startup process.
    /// </summary>
    /// <remarks>
    /// Instance members are not guaranteed to be thread safe.
    /// </remarks>
    public class StartupSettings : IDisposable
    {
        /// <summary>
        /// The minimum amount of time in msecs that should elapse before closing the Splash screen.
        /// </summary>
        public const int SPLTIMEOUT_LICENSED = 3000;

        /// <summary>
        /// The amount of time in msecs that should elapse before closing the Splash screen for trial licenses.
        /// </summary>
        public const int SPLTIMEOUT_TRIAL = 5000;

        /// <summary>
        /// The default amount of time in msecs that should elapse before closing the Splash screen.
        /// </summary>
        public const int SPLTIMEOUT_DEFAULT = 10000;

        /// <summary>
        /// Default for ApplicationLicenseVersion.
        /// </summary>
        internal const string LICENSE_VERSION = "4.0";

        private Image _splImage;
        private Image _splImageExpress;
        private CLicense _lic = null;
        private string _licenseName;

        /// <summary>
        /// Initializes a new empty instance of the <see cref="StartupSettings"/> class.
        /// </summary>
        public StartupSettings()
        {
            // Defaults: no license loaded, so IsLicensed and IsExpress start false, and the
            // timeouts are 10000 ms default, 3000 ms licensed and 5000 ms trial.
            ApplicationName = null;
            ApplicationLicenseVersion = LICENSE_VERSION;
            DefaultTimeout = StartupSettings.SPLTIMEOUT_DEFAULT;
            IsExpress = false;
            IsLicensed = false;
            LicensedTimeout = StartupSettings.SPLTIMEOUT_LICENSED;
            LicenseName = null;
            LicensePath = null;
            SplashFont = null;
            SplashFontColor = Color.Black;
            StartupMethod = null;
            StartupMethodArguments = null;
            TrialTimeout = StartupSettings.SPLTIMEOUT_TRIAL;
        }

        /// <summary>Releases the unmanaged resources used by this instance of the <see cref="StartupSettings"/> class.</summary>
        ~StartupSettings()
        {
            Dispose(false);
        }

        /// <summary>
        /// Releases any unmanaged resources and calls <see cref="Dispose(bool)"/> to clean up any managed resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets or sets the application name. 
        /// </summary>
        /// <remarks>
        /// This can be overridden using <see cref="LicenseName"/>.
        /// </remarks>
        public string ApplicationName { get; set; }

        /// <summary>
        /// Gets or sets the application license version.
        /// </summary>
        /// <remarks>
        /// Defaults to 4.0.
        /// </remarks>
        public string ApplicationLicenseVersion { get; set; }

        /// <summary>
        /// Gets or sets the application version.
        /// </summary>
        public Version ApplicationVersion { get; set; }

        /// <summary>
        /// Gets or sets the name of the license to find in the License file. 
        /// </summary>
        /// <remarks>
        /// If not set, <see cref="ApplicationName"/> is returned.
        /// </remarks>
        public string LicenseName
        {
            get
            {
                // A null or empty override falls back to ApplicationName, so setting an empty
                // string equals clearing it.
                if (string.IsNullOrEmpty(_licenseName))
                    return ApplicationName;
                return _licenseName;
            }
            set { _licenseName = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="System.Drawing.Font"/> used for drawing the messages on the Splash screen.
        /// </summary>
        /// <remarks>
        /// If <c>null</c> the internal Font is used.  
        /// </remarks>
        public Font SplashFont { get; set; }

        /// <summary>
        /// Gets or sets the Font color used for drawing the messages on the Splash screen.
        /// </summary>
        /// <remarks>
        /// Defaults to <see cref="System.Drawing.Color.Black"/>.
        /// </remarks>
        public Color SplashFontColor { get; set; }

        /// <summary>
        /// Gets or sets the location of the License file.
        /// </summary>
        public string LicensePath { get; set; }

        /// <summary>
        /// Gets or sets the amount of time in msecs that should elapse before closing the App Splash screen 
        /// for licensed product.
        /// </summary>
        public int LicensedTimeout { get; set; }

        /// <summary>
        /// Gets or sets the amount of time in msecs that should elapse before closing the App Splash screen 
        /// for trial product.
        /// </summary>
        public int TrialTimeout { get; set; }

        /// <summary>
        /// Gets or sets the default amount of time in
        /// msecs that should elapse before closing the App Splash screen.
        /// </summary>
        /// <remarks>
        /// This acts as a fail over to a global default and is used when the license type
        /// is not recognized or is unable to be determined.
        /// </remarks>
        public int DefaultTimeout { get; set; }

        /// <summary>
        /// Gets or sets the position and size of the text box used for drawing the startup messages 
        /// allong the bottom of the splash screen.
        /// </summary>
        /// <remarks>
        /// If not specified, this will default to occupying the entire splash image.
        /// </remarks>
        public Rectangle MessageBox { get; set; }

        /// <summary>
        /// Gets or sets the splash <see cref="System.Drawing.Image"/>.
        /// </summary>
        public Image SplashImage
        {
            get { return _splImage; }
            set {
                // The image is cloned, so this instance owns its copy and disposes it in Dispose.
                // The caller keeps ownership of the image it passed in.
                _splImage = (value == null) ? 
                    value : (Image)value.Clone();
            }
        }

        /// <summary>
        /// Gets or sets the splash <see cref="System.Drawing.Image"/> displayed when using
        /// <see cref="IsExpress"/> licenses.
        /// </summary>
        public Image SplashImageExpress
        {
            get { return _splImageExpress; }
            set
            {
                // Cloned for the same ownership reason as SplashImage.
                _splImageExpress = (value == null) ?
                    value : (Image)value.Clone();
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="StartupMethodDelegate"/> used to startup the application.
        /// </summary>
        public StartupMethodDelegate StartupMethod { get; set; }

        /// <summary>
        /// Gets or sets the arguments to pass to <see cref="StartupMethod"/>
        /// upon it's execution.
        /// </summary>
        public object[] StartupMethodArguments { get; set; }

        /// <summary>
        /// Gets a <see cref="bool"/> representing whether or not the loaded license is a licensed product.
        /// </summary>
        public bool IsLicensed { get; private set; }

        /// <summary>
        ///  Gets a <see cref="bool"/> representing whether or not the loaded license is an express licensed product.
        /// </summary>
        public bool IsExpress { get; private set; }

        /// <summary>
        /// Gets the Issuer who created this licensee.
        /// </summary>
        public string Issuer { get; private set; }

        /// <summary>
        ///  Gets the Issuer Serial Number.
        /// </summary>
        public string IssuerSerialNum { get; private set; }

        /// <summary>
        ///  Gets the Issuer Bytes equivalent of the Issuer Serial Number.
        /// </summary>
        public byte[] IssuerBytes { get; private set; }

        /// <summary>
        ///  Gets the Issuer Issuing User ID.
        /// </summary>
        public string LoginUserID { get; private set; }

        /// <summary>
        /// Gets the server returned application key unique to the product and licensee.
        /// </summary>
        public string ApplicationKey { get; private set; }

        internal CLicense License
        {
            get { return _lic; }
            set
            {
                _lic = value;
                // ApplicationKey is only refreshed when the license is active. An inactive license
                // leaves any previously stored key in place.
                IsLicensed = _lic.IsActive();
                if (IsLicensed)
                    ApplicationKey = _lic.ValueGet(CLicense.Columns.Key).ToString().Replace("-", null);

                // Express means the license name is exactly the application name followed by "
                // Express". The comparison is case-sensitive. It uses ApplicationName, not
                // LicenseName, so ApplicationName must be set before the license is assigned.
                IsExpress = _lic.LicenseName.Equals(string.Format("{0} Express", ApplicationName));

                // Issuer data is only overwritten when the license carries an issuer. Otherwise
                // the earlier values remain.
                if (!string.IsNullOrEmpty(_lic.IvIssuer))
                {
                    Issuer = _lic.IvIssuer;
                    IssuerSerialNum = _lic.IvIssuerSerialNum;
                    IssuerBytes = _lic.IvIssuerBytes;
                }

                LoginUserID = _lic.LoginUserID;
            }
        }

        /// <summary>
        /// Returns null when no startup method is configured. Callers must treat null as "no forms
        /// to keep open".
        /// </summary>
        internal Form[] InvokeMethod()
        {
            if (StartupMethod == null)
                return null;
            // Passes the loaded license, which is null if none was assigned.
            return StartupMethod(_lic, StartupMethodArguments);
        }

        /// <summary>
        /// Releases underlying resources used by this class.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> if called from <see cref="Dispose()"/>, otherwise <c>false</c> 
        /// if called from the finalizer.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Managed objects are only disposed on an explicit Dispose. The finalizer path just
            // drops the references. SplashFont is disposed here too, so a font assigned to it
            // becomes owned by these settings.
            if (disposing)
            {
                // Dispose managed resources
                if (_splImage != null)
                    _splImage.Dispose();

                if (_splImageExpress != null)
                    _splImageExpress.Dispose();

                if (SplashFont != null)
                    SplashFont.Dispose();
            }

            _splImage = null;
            _splImageExpress = null;
            _lic = null;
        }
    }
}
