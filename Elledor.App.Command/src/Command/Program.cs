using System;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Forms;
using Elledor.App.Command.Properties;
using Elledor.Common.Configuration;
using Elledor.Common.BadgePrinting;
using Elledor.Common.Startup;
using Elledor.Common.ReadParsing;
using Elledor.App.Common.Barcode;
using Elledor.Common.ScanHandling;
using Elledor.DataAccess.Common;
using System.Net.NetworkInformation;
using System.Diagnostics;
using System.IO;
using Elledor.UIControls.Windows.Forms;
using Elledor.License;
using Elledor.App.Common.Validate;
using Elledor.Scanner.Reader.ReaderPCExt;
using Elledor.Scanner.Reader;
using Elledor.Tags.Parsing;

namespace Elledor.App.Command
{
  static class Program
  {
    public static bool SupportSmartCard { get; set; }
    
    // Device MAC Address or string.Empty
    private static string deviceUID = string.Empty;
    private static string _scanCfgPath = null;
    private static CommonScanHandler _scanHandler = null;

    public static CommonScanHandler ScanHandler
    {
      get
      {
        // Created lazily on first use and shared for the rest of the session.
        if (_scanHandler == null)
          _scanHandler = new CommonScanHandler();
        return _scanHandler;
      }
    }

    public static string ScanConfigPath
    {
      get
      {
        // Computed once; later calls return the cached path.
        if (string.IsNullOrEmpty(_scanCfgPath))
          _scanCfgPath = Path.Combine(ApplicationStartup.SettingsPath, Application.ProductName + ".scan.config");
        return _scanCfgPath;
      }
    }

    /// <summary>
    /// The license key as read from the license.  The key is
    /// stored without formatting (hypens).
    /// </summary>
    public static string LicenseKey { get; private set; }

    /// <summary>
    /// License for using mapping object.
    /// </summary>
    public static bool MapLicensed { get; private set; }

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);

      // Registered before anything else, so failures in the rest of startup are still reported to
      // the user.
      AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;

      // Set application fonts.
      MessageForm.ApplicationFont = Settings.Default.DialogFont;
      MessageForm.ApplicationButtonSize = Settings.Default.DialogButtonSize;
      ErrorForm.ApplicationFont = Settings.Default.DialogFont;
      ErrorForm.ApplicationButtonSize = Settings.Default.DialogButtonSize;

      // The name is built from the namespace, so every copy of this program competes for the same
      // mutex.
      Mutex mutex = new Mutex(false, typeof(Program).Namespace + ".InstanceMutex");
      // Wait up to 5 seconds so an instance that is still shutting down can release the mutex. On
      // timeout, return before the try block, because the finally releases a mutex this process
      // must own.
      if (!mutex.WaitOne(5000, false))
      {
        mutex.Close();
        MessageForm.ShowMessage(null, "Command is already running.", "Command", MessageBoxIcon.Exclamation);
        return;
      }

      try
      {
        // Setup settings folder and files, report any errors.
        if (!ApplicationStartup.CreateSettingsPath(Settings.Default.ConfigName))
        {
          MessageForm.ShowMessage(null, "Unable to create settings path.", "Settings Error", MessageBoxIcon.Error);
          return;
        }

        StartupSettings startupSettings = new StartupSettings();
        startupSettings.ApplicationName = Application.ProductName;
        startupSettings.ApplicationVersion = typeof(Program).Assembly.GetName().Version;
        startupSettings.LicenseName = Settings.Default.ConfigName;
        startupSettings.SplashImage = Resources.CommandSplash;
        startupSettings.MessageBox = Settings.Default.SplashMsgBox;
        startupSettings.StartupMethod = StartupMethod;
        startupSettings.StartupMethodArguments = new object[] { };
        startupSettings.SplashFont = Settings.Default.SplashFont;
        startupSettings.SplashFontColor = Settings.Default.SplashFontColor;
        startupSettings.LicensePath = Path.Combine(ApplicationStartup.SettingsPath, Settings.Default.LicenseFile);

        // Start the application
        ApplicationStartup.Go(startupSettings);
      }
      finally
      {
        // Remove print dialog data directory.
        PrintSettingsControl.CleanUp();

        StopScanHandler();

        // Close the database connection.
        ConnectionFactory.Dispose("Incident");

        // ReleaseMutex is only valid here because WaitOne succeeded above; it has to come before
        // Close.
        mutex.ReleaseMutex();
        mutex.Close();
      }
    }

    private static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs e)
    {
      if (e.ExceptionObject is Exception)
      {
        ErrorForm.ShowError(null, "The application has encountered an unexpected error.", (Exception)e.ExceptionObject);
      }
      else
      {
        // A non-Exception object has no message or stack trace, so only its type is shown.
        string msg = string.Format("The application has encountered an unexpected error:{0}{1}", Environment.NewLine, e.ExceptionObject.GetType());
        MessageForm.ShowMessage(null, msg, "Unexpected Error", MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Application startup method that is called by the
    /// application startup facility.
    /// </summary>
    private static Form[] StartupMethod(CLicense license, object[] args)
    {
      try
      {
        // A remoting configuration failure is only traced, and startup continues without it.
        System.Runtime.Remoting.RemotingConfiguration.Configure(typeof(Program).Assembly.Location + ".config", true);
      }
      catch (Exception e)
      {
        Trace.WriteLine(string.Format("{0}: Unable to configure .NET remoting - {1}", DateTime.Now, e.Message));
      }

      // Initialize the settings object.
      try
      {
        ProgramSettings.Init(typeof(CommandSettings), "Command", false);
      }
      catch (Exception e)
      {
        Trace.WriteLine(string.Format("{0}: Program.StartupMethod() - {1}", DateTime.Now, e));
        MessageForm.ShowMessage(null, "Unable to initalize application settings.", "Settings Error", MessageBoxIcon.Error);
        // Without an initialized settings object, CommandSettings cannot be read, so startup stops
        // and no forms are returned.
        return null;
      }

      // This will make the setting accessible as a Settings type setting in the current namespace
      // (i.e. Settings.[your setting]).
      try
      {
        ProgramSettings.Current.Load();
      }
      catch (Exception e)
      {
        Trace.WriteLine(string.Format("{0}: Program.StartupMethod() - {1}", DateTime.Now, e));
        // A failed database load is only a warning, and the application keeps the settings as
        // initialized.
        MessageForm.ShowMessage(null, "Unable to load application settings from database.", "Settings Error", MessageBoxIcon.Warning);
      }

      // Fetch license key and map setting
      if (license != null)
      {
        string licKey = license.ValueGet(CLicense.Columns.Key) as string;
        if (!string.IsNullOrEmpty(licKey))
          LicenseKey = licKey.Replace("-", null);
        // The default of false covers an absent value. Any stored value that is not a bool makes
        // the cast throw.
        MapLicensed = (bool)license.ValueGet(CLicense.Columns.AllowMap, false);
        var smartCardSupport = license.ValueGet(CLicense.Columns.AllowSmartCard);
        // A missing value means smart cards are not supported.
        SupportSmartCard = smartCardSupport != null ? (bool)smartCardSupport : false;
      }

      // Setup the scanning objects.
      try
      {
        // Scanner failures do not block the main window. Scanning is left unregistered and the
        // user is told.
        SetupScanHandler();
      }
      catch (Exception e)
      {
        Trace.WriteLine(string.Format("{0}: Scanners could not be initialized - {1}", DateTime.Now, e));
        MessageForm.ShowMessage(null, "There was an error initializing the scanning objects,\nScanning has been disabled.", "Scanner Initialization Error", MessageBoxIcon.Warning);
      }

      // FrmMain is built only after settings, license values and scanners are set up, so it can
      // read all of them.
      return new Form[]
        { 
          // Display the main user interface.
          new FrmMain()
        };
    }

    private static void SetupScanHandler()
    {
      #region SETUP PARSERS
      // Use the ConfigManager singleton to initialize the
      // settings object.  This is done once per application
      // session.
      ConfigManager.Initialize(Path.Combine(ApplicationStartup.SettingsPath,
                                            Settings.Default.ConfigName + ".scan.config"));


      // Setup the parsers that we want to use, then register the 
      // scan handler with the system.
      // The TagParser needs to be registered first to ensure it is
      // the first parser that gets a chance to parse the incoming
      // reader string.
      ScanHandler.ParserManager.AddParser(new TagParser(), 1);

      // Priority 2 places the barcode parser after the tag parser, so it only sees reads the tag
      // parser did not take.
      ScanHandler.ParserManager.AddParser(new ElledorBarcodeReadParser(), 2);
      #endregion

      ReaderManager mgr = new ReaderManager();

      if (Program.CommandSettings.UseUSBReader)
        mgr.ReaderLoad(Enum_ReaderSourceObject.PCUSB);

      if (Program.CommandSettings.UseSerialReader)
        mgr.ReaderLoad(Enum_ReaderSourceObject.PCSerial);

      if (Program.CommandSettings.UseSmartCardReader)
      {
        mgr.ReaderLoad(Enum_ReaderSourceObject.SmartCard);
        // Settings are applied after ReaderLoad, because the reader must be loaded before it can
        // be configured.
        mgr.ReaderSettingsSet(Enum_ReaderSourceObject.SmartCard, Elledor.App.Common.Validate.Conversion.ConvertToDictionary(Program.CommandSettings.SmartCardSettings));
      }

      if (Program.CommandSettings.UseSmartCardSerialReader)
      {
        mgr.ReaderLoad(Enum_ReaderSourceObject.SmartCardSerial);
        mgr.ReaderSettingsSet(Enum_ReaderSourceObject.SmartCardSerial, Elledor.App.Common.Validate.Conversion.ConvertToDictionary(Program.CommandSettings.SmartCardSerialSettings));
      }

      // Readers are started and attached before Register, so the handler has a live reader manager
      // as soon as it is registered.
      mgr.ReaderStart();
      ScanHandler.ReaderManager = mgr;
      ScanHandler.Register();
    }

    /// <summary>
    /// Stop and unregister the scan handler.
    /// </summary>
    private static void StopScanHandler()
    {
      // This runs from Main's finally even when startup failed early. The ScanHandler getter may
      // create a fresh handler here, which is not registered and has no ReaderManager, so both
      // checks skip.
      if (ScanHandler.IsRegistered)
        ScanHandler.Unregister();
      if (ScanHandler.ReaderManager != null)
      {
        // Shutdown is set before ReaderStop so the readers see that the stop is final.
        ScanHandler.ReaderManager.Shutdown = true;
        ScanHandler.ReaderManager.ReaderStop();
        ScanHandler.ReaderManager.Dispose();
        // Clearing the reference makes a second call a no-op.
        ScanHandler.ReaderManager = null;
      }
    }

    /// <summary>
    /// Return the application settings object.
    /// </summary>
    public static CommandSettings CommandSettings
    {
      get
      {
        // The cast holds because ProgramSettings.Init is given typeof(CommandSettings) in
        // StartupMethod.
        return (CommandSettings)ProgramSettings.Current;
      }
    }

    /// <summary>
    /// Get the value for a Device UID.  Currently this is a MAC address.
    /// </summary>
    public static string DeviceUID
    {
      get
      {
        // The result is cached only when an address was found. If none was found, the NICs are
        // scanned again on every call.
        if (string.IsNullOrEmpty(deviceUID))
        {
          NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
          int index = -1;
          
          // Walk through each NIC and take the first physical address.
          while (deviceUID == string.Empty &&
                 (index = index + 1) < networkInterfaces.Length)
          {
            deviceUID = networkInterfaces[index].GetPhysicalAddress().ToString();
          }
          
          // Give a tracing indication that no MAC address was obtained.
          if (deviceUID == string.Empty)
            Trace.WriteLine(string.Format("{0}: A valid MAC address could not be found, you may experience problems with this application.", DateTime.Now));
        }
        return deviceUID;
      }
    }

    /// <summary>
    /// Host (device) machine name.
    /// </summary>
    public static string DeviceName
    {
      get
      {
        return Environment.MachineName;
      }
    }
  }
}
