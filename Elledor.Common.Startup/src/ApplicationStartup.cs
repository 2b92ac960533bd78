using System;
using System.Text;
using System.IO;
using System.Reflection;
using System.Net.NetworkInformation;
using System.Diagnostics;
using System.Windows.Forms;

using Elledor.App.Common.Validate;
using Elledor.Common.Startup.Properties;
using Elledor.Common.WebServices;
using Elledor.License;
using System.ComponentModel;

namespace Elledor.Common.Startup
{
  /// <summary>
  /// Semi-static class use to start the application.
  /// </summary>
  public static class ApplicationStartup
  {
    /// <summary>
    /// Enumeration defines several possible statuses for validity of the license
    /// </summary>
    public enum LicenseStatus
    {
      NotLicensed,
      Expired,
      TrialExpired,
      Trial,
      Licensed
    }

    #region Public Methods

    private static string _settingsPath = null;
    private static string _macAddress = null;

    /// <summary>
    /// Gets or sets the shared settings path for the application.
    /// </summary>
    public static string SettingsPath
    {
      get { return ApplicationStartup._settingsPath; }
      set { ApplicationStartup._settingsPath = value; }
    }

    /// <summary>
    /// Gets the mac address of the network adapter of this machine.
    /// </summary>
    /// <remarks>
    /// This should be moved into an appropriate networking library.
    /// </remarks>
    public static string MacAddress
    {
      get
      {
        // The address is looked up only once and then cached. An empty result is not cached, so
        // the next read searches again.
        if (String.IsNullOrEmpty(_macAddress))
        {
          NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
          string address = String.Empty;
          int i = -1;
          // The loop takes the first adapter that reports a non-empty physical address, whatever
          // kind of adapter it is.
          while (address == String.Empty && ++i < adapters.Length)
          {
            address = adapters[i].GetPhysicalAddress().ToString();
          }
          _macAddress = address;
          if (address == String.Empty)
          {
            // Writing the trace is best effort, and a failing listener must not break the property
            // getter.
            try
            {
              Trace.WriteLine(String.Format("{0}: A valid MAC address could not be found, you may experience problems with this application.", DateTime.Now));
            }
            catch
            {
            }
          }
        }
        return _macAddress;
      }
    }

    /// <summary>
    /// Creates the shared settings path for the application assembly.
    /// </summary>
    /// <param name="asm">Application assembly.</param>
    /// <returns>Return true on success.</returns>
    public static bool CreateSettingsPath(Assembly asm)
    {
      return CreateSettingsPath(asm, true);
    }

    /// <summary>
    /// Creates the shared settings path for the application assembly.
    /// </summary>
    /// <param name="asm">Application assembly.</param>
    /// <param name="overrideWithProductName">Ignore assembly name and use product name.</param>
    /// <returns>Return true on success.</returns>
    public static bool CreateSettingsPath(Assembly asm, bool overrideWithProductName)
    {
      object[] attr = asm.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
      // Falls back to the assembly file name when there is no non-empty product attribute or when
      // overriding is turned off.
      string product = Path.GetFileNameWithoutExtension(asm.Location);
      if (attr.Length > 0)
      {
        string prd = ((AssemblyProductAttribute)attr[0]).Product;
        if (!String.IsNullOrEmpty(prd))
        {
          if (overrideWithProductName)
          {
            product = prd;
          }
        }
      }
      return CreateSettingsPath(product);
    }

    /// <summary>
    /// Creates the shared settings path for the called application.
    /// </summary>
    /// <param name="productName">Product name.</param>
    /// <returns>Return true on success.</returns>
    public static bool CreateSettingsPath(string productName)
    {
      if (productName == null)
        throw new ArgumentNullException("productName");

      if (productName.Length == 0)
        throw new ArgumentException("Empty product names are not allowed.", "productName");

      // Construct the path
      SettingsPath = Path.Combine(
          Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
          @"Northbridge\" + productName);
      // Failure to create the directory is reported as false instead of an exception. SettingsPath
      // is still set even when creation fails.
      try
      {
        // Create it
        DirectoryInfo di = new DirectoryInfo(SettingsPath);
        if (!di.Exists)
        {
          di.Create();
        }
      }
      catch (Exception ex)
      {
        try
        {
          Trace.WriteLine(String.Format("{0}: Unable to create settings path '{1}' - {2}", DateTime.Now, SettingsPath, ex));
        }
        catch
        {
        }
        return false;
      }
      return true;
    }

    /// <summary>
    /// Starts the application.
    /// </summary>
    /// <param name="settings"></param>
    public static void Go(StartupSettings settings)
    {
      // The default is to run a new message loop with Application.Run.
      Go(settings, true);
    }

    /// <summary>
    /// Starts the application with the option to not create another message pump.
    /// </summary>
    /// <param name="settings"></param>
    public static void Go(StartupSettings settings, bool newEventLoop)
    {
      if (String.IsNullOrEmpty(settings.ApplicationName))
      {
        throw new ArgumentException("The application name has not been set.", "settings");
      }
      if (String.IsNullOrEmpty(settings.LicensePath))
      {
        throw new ArgumentException("The license path has not been set.", "settings");
      }
      if (settings.SplashImage == null)
      {
        throw new ArgumentException("The splash image has not been set.", "settings");
      }

      // Are we licensed?
      settings.License = GetActivatedLicense(settings);

      // Message loop
      using (ApplicationForm af = new ApplicationForm(settings))
      {
        // With newEventLoop false, the hidden owner runs modally, for use when a message loop is
        // already running.
        if (newEventLoop)
        {
          Application.Run(af);
        }
        else
        {
          af.ShowDialog();
        }
      }
    }

    /// <summary>
    /// Validates a license (using only a local file) and invokes all visible
    /// forms.
    /// </summary>
    public static bool GoNoSplash(StartupSettings settings, bool newEventLoop)
    {
      if (String.IsNullOrEmpty(settings.ApplicationName))
      {
        throw new ArgumentException("The application name has not been set.", "settings");
      }
      if (String.IsNullOrEmpty(settings.LicensePath))
      {
        throw new ArgumentException("The license path has not been set.", "settings");
      }

      // Are we licensed?
      settings.License = GetActivatedLicense(settings);

      return settings.IsLicensed;
    }

    /// <summary>
    /// Like the Go() method except the it will try to activate the license
    /// via the license server if there is no local license available.
    /// </summary>
    public static bool GoWeb(StartupSettings settings, Guid licenseKey)
    {
      // A license file already on disk is tried first. The server is contacted only if that file
      // does not yield a license.
      bool foundLicense = false;
      if (File.Exists(settings.LicensePath))
      {
        foundLicense = GoWeb(settings);
      }

      // Ok, we dont have a license yet, try to activate it
      if (!foundLicense)
      {
        LicenseServer wsl = new LicenseServer();
        string activationResult = wsl.ActivateLicense(BuildLicenseRequest(licenseKey, settings));

        const int licenseLength = 20; // minimum length of a valid license.
        // A server reply counts as a license only if it is non-empty, at least 20 characters long
        // and does not start with "Error,".
        if (!String.IsNullOrEmpty(activationResult) && activationResult.Length >= licenseLength && !activationResult.StartsWith("Error,"))
        {
          // The saved file is loaded through the normal local path, so the license is read back
          // and validated from disk.
          if (FileStreamOutput(settings.LicensePath, activationResult) && File.Exists(settings.LicensePath))
          {
            foundLicense = GoWeb(settings);
          }
        }
      }

      return foundLicense;
    }

    /// <summary>
    /// Validates a license (checking a local file or otherwise connecting to the
    /// license server) and invokes all visible forms.
    /// </summary>
    public static bool GoWeb(StartupSettings settings)
    {
      if (String.IsNullOrEmpty(settings.ApplicationName))
      {
        throw new ArgumentException("The application name has not been set.", "settings");
      }
      if (String.IsNullOrEmpty(settings.LicensePath))
      {
        throw new ArgumentException("The license path has not been set.", "settings");
      }

      // Are we licensed?
      settings.License = GetLicense(settings);
      return settings.IsLicensed;
    }

    /// <summary>
    /// Writes out the application details in license file to WPF about screen
    /// </summary>
    public static void AboutWPF(StartupSettings settings, IWPFSplash splashform, int expiredtimeout)
    {
      GoWPF(settings, splashform, expiredtimeout, true);
    }

    /// <summary>
    /// Used when WPF splash screen is required
    /// </summary>
    public static void GoWPF(StartupSettings settings, IWPFSplash splashform, int expiredtimeout)
    {
      GoWPF(settings, splashform, expiredtimeout, false);
    }

    static void GoWPF(StartupSettings settings, IWPFSplash splashform, int expiredtimeout, bool about)
    {
      if (String.IsNullOrEmpty(settings.ApplicationName))
      {
        throw new ArgumentException("The application name has not been set.", "settings");
      }
      if (String.IsNullOrEmpty(settings.LicensePath))
      {
        throw new ArgumentException("The license path has not been set.", "settings");
      }

      // Are we licensed?
      settings.License = ActivatedLicense(settings);

      // The expiry is computed the same way as for the WinForms splash: stored expiry plus the
      // date offset.
      DateTime expDate = (DateTime)settings.License.ValueGet(CLicense.Columns.ExpireDate, DateTime.Now);
      DateTime serverDate = (DateTime)settings.License.ValueGet(CLicense.Columns.SERVER_DATE, DateTime.Today);
      TimeSpan dateOffset = (TimeSpan)settings.License.ValueGet(CLicense.Columns.DATE_OFFSET, new TimeSpan());
      DateTime expCurrent = expDate.Add(dateOffset);
      string expLongDate = expCurrent.ToShortDateString();

      if (settings.License.IsExpired())
      {
        // Only the expired states use the caller's timeout. Other states keep whatever timeout the
        // splash form already has.
        splashform.DisplayTimeOut = expiredtimeout;
        splashform.Message = String.Format(Properties.Resources.MsgLicenseExpired, serverDate.ToShortDateString(), Environment.NewLine, settings.License.ValueGet(CLicense.Columns.ExpireMsg));
      }
      else if (settings.License.IsTrialExpired())
      {
        splashform.DisplayTimeOut = expiredtimeout;
        splashform.Message = String.Format(Properties.Resources.MsgTrialExpired, expLongDate, Environment.NewLine, settings.License.ValueGet(CLicense.Columns.ExpireMsg));
      }
      else if (settings.License.IsTrial())
      {
        splashform.Message = String.Format(Properties.Resources.MsgTrial, settings.ApplicationName, expLongDate);
      }
      else if (settings.IsLicensed)
      {
        // In about mode a licensed run shows the version and key instead of the welcome message.
        if (about)
        {
          string key = string.Empty;
          if (settings.License.ValueGet(CLicense.Columns.Key) != null)
          {
            key = (string)settings.License.ValueGet(CLicense.Columns.Key);
          }
          splashform.Message = String.Format("Version: {0}{1}Key: {2}",settings.ApplicationVersion.ToString(), Environment.NewLine, key);
        }
        else
        {
          splashform.Message = String.Format(Properties.Resources.MsgGoodLicense, settings.ApplicationName);
        }
      }
    }

    /// <summary>
    /// Gets an instance of Elledor.License.CLicense using the settings parameters
    /// and displays a splash screen with the application version and license
    /// holder name
    /// </summary>
    public static void GoShowAbout(string applicationVersion, string LicenseName, string ApplicationName, 
      string LicensePath, int timeout, System.Drawing.Font font, System.Drawing.Color textColor, System.Drawing.Image SplashBackgroundImage, System.Drawing.Rectangle messageBoxPlacement)
    {
      StartupSettings s = new StartupSettings();
      s.LicenseName = LicenseName;
      s.ApplicationName = ApplicationName;
      // Both splash helpers always use license protocol version "4.0".
      s.ApplicationLicenseVersion = "4.0"; // current version of license protocol
      s.LicensePath = LicensePath;
      CLicense l = GetActivatedLicense(s);

      // The key value is cast to Guid and printed without hyphens. A license without that value
      // fails the cast.
      SplashForm spl = new SplashForm(timeout, true, string.Format(Properties.Resources.MsgVersionAbout, applicationVersion, Environment.NewLine, ((Guid)l.ValueGet(CLicense.Columns.Key)).ToString("N")));
      spl.Font = font;
      spl.MessageColor = textColor;
      spl.BackgroundImage = SplashBackgroundImage;
      spl.MessageBoxPlacement = messageBoxPlacement;

      spl.ShowDialog();
    }

    /// <summary>
    /// Gets an instance of Elledor.License.CLicense using the settings parameters
    /// and displays a splash screen based on its outcome.
    /// </summary>
    public static LicenseStatus GoShowSplash(string applicationVersion, string LicenseName, string ApplicationName,
      string LicensePath, int timeout, System.Drawing.Font font, System.Drawing.Color textColor, System.Drawing.Image SplashBackgroundImage, System.Drawing.Rectangle messageBoxPlacement)
    {
      LicenseStatus status = LicenseStatus.NotLicensed;
      StartupSettings s = new StartupSettings();
      s.LicenseName = LicenseName;
      s.ApplicationName = ApplicationName;
      s.ApplicationLicenseVersion = "4.0"; // current version of license protocol
      s.LicensePath = LicensePath;
      CLicense l = GetActivatedLicense(s);

      using (SplashForm spl = new SplashForm(timeout, true, string.Format(Properties.Resources.MsgVersionNotLicensed, applicationVersion, Environment.NewLine, ApplicationName)))
      {
        spl.Font = font;
        spl.MessageColor = textColor;
        spl.BackgroundImage = SplashBackgroundImage;
        spl.MessageBoxPlacement = messageBoxPlacement;

        try
        {
          DateTime expDate = (DateTime)l.ValueGet(CLicense.Columns.ExpireDate, DateTime.Now);
          TimeSpan dateOffset = (TimeSpan)l.ValueGet(CLicense.Columns.DATE_OFFSET, new TimeSpan());
          // This method uses the long date format, while the main splash uses the short date
          // format.
          string expLongDate = expDate.Add(dateOffset).ToLongDateString();

          if (l.IsExpired())
          {
            status = LicenseStatus.Expired;
            spl.Message = String.Format(Properties.Resources.MsgVersionLicenseExpired, applicationVersion, Environment.NewLine, ApplicationName, expLongDate, l.ValueGet(CLicense.Columns.ExpireMsg));
          }
          else if (l.IsTrialExpired())
          {
            status = LicenseStatus.TrialExpired;
            spl.DisplayTimeOut = 5000;
            spl.Message = String.Format(Properties.Resources.MsgVersionTrialExpired, applicationVersion, Environment.NewLine, ApplicationName, expLongDate, l.ValueGet(CLicense.Columns.ExpireMsg));
          }
          else if (l.IsTrial())
          {
            status = LicenseStatus.Trial;
            spl.Message = String.Format(Properties.Resources.MsgVersionTrial, applicationVersion, Environment.NewLine, ApplicationName, expLongDate);
          }
          else if (l.IsActive())
          {
            status = LicenseStatus.Licensed;
            spl.DisplayTimeOut = 3000; // wait three seconds so that the user has time to read the valid license ID
            spl.Message = String.Format(Properties.Resources.MsgVersionGoodLicense, applicationVersion, Environment.NewLine, ApplicationName);
          }
          // The splash is signalled before it is shown, so only its own timeout or user input
          // closes it.
          spl.Signal();
          spl.ShowDialog();
        }
        catch (Exception ex)
        {
          // Any error is only traced, and the method then returns whatever status had been
          // reached.
          try
          {
            Trace.WriteLine(ex.ToString());
          }
          catch
          {
          }
        }
      }

      return status;
    }
    #endregion Public Methods

    #region Private Methods
    /// <summary>
    /// Gets an instance of Elledor.License.CLicense using the settings parameters
    /// and, if appropriate, shows the user a form to enter their license key.
    /// </summary>
    static CLicense GetActivatedLicense(StartupSettings settings)
    {
      CLicense l = GetLicense(settings);
      // When the license is not active, the key form is shown once. The license returned is still
      // the one loaded before that form ran.
      if (!l.IsActive())
      {
          using (frmKey fk = new frmKey(settings, null, l))
          {
              fk.ShowDialog();
          }
      }
      return l;
    }

    /// <summary>
    /// Gets an instance of Elledor.License.CLicense using the settings parameters
    /// and, if appropriate, shows the user a form to enter their license key.
    /// </summary>
    static CLicense ActivatedLicense(StartupSettings settings)
    {
      CLicense l = GetLicense(settings);
      // At most three failed activations are allowed: the loop stops after the third error.
      const int maxErrors = 2; // 0-2 == 3.
      const int licenseLength = 20; // minimum length of a valid license.
      Guid key = Guid.Empty;

      if (!l.IsActive())
      {
        bool wait = true;
        int errCount = 0;
        string keyVal = String.Empty;
        while (wait)
        {
          // Ask the dear user nicely for her key.
          frmKeyWPF fk = new frmKeyWPF();
          fk.Topmost = true;
          // The last input is shown again so the user can correct a mistyped key.
          fk.Value = keyVal; // remember what they typed in case they messed up.
          if (fk.ShowDialog() == true)
          {
            keyVal = fk.Value;
          }
          else
          {
            // Cancelling ends the loop, but a key that was already entered is still tried once
            // more below.
            wait = false;
          }

          // Got a key?
          if (keyVal.GetGuid(ref key)) // only activate if we have a key
          {
            // See if the server likes us
            LicenseRequest lr = BuildLicenseRequest(key, settings);
            LicenseServer wsl = new LicenseServer();
            try
            {
              string activationResult = wsl.ActivateLicense(lr);
              if (String.IsNullOrEmpty(activationResult) || activationResult.Length < licenseLength || activationResult.StartsWith("Error,"))
              {
                // Failed to activate, track failure count
                errCount++;
                if (errCount > maxErrors)
                {
                  wait = false; // eject
                }
                if (wait)
                {
                  MessageBox.Show("License Activation Failed. Please enter a valid License Key.", "License Error");
                }
                else // if we are not waiting anymore then we failed to activate and could not get resend to try again
                {
                  MessageBox.Show("License Activation Failed.", "License Error");

                  // After the final failure, the dialog opens with the request text so the user
                  // can activate the license another way.
                  frmKeyWPF fw = new frmKeyWPF();
                  fw.Topmost = true;
                  fw.Value = keyVal;
                  fw.ValueForActivation = lr.GetAsServiceInput();
                  fw.ShowDialog();
                }
              }
              else // Oooohh... Yeaa...
              {
                wait = false;
                string dir = Path.GetDirectoryName(settings.LicensePath);
                try
                {
                  if (!Directory.Exists(dir))
                  {
                    Directory.CreateDirectory(dir);
                  }
                }
                catch
                {
                }

                // The license is reloaded from disk after saving, so the returned object reflects
                // the new file.
                if (FileStreamOutput(settings.LicensePath, activationResult))
                {
                  l = GetLicense(settings);
                }
                else
                {
                  MessageBox.Show("Activate Failed: Failed to save License", "License Error");
                }
              }
            }
            catch
            {
              wait = false;
              MessageBox.Show("License Activation Failed. Unable to contact License Server.", "License Error");

              frmKeyWPF fc = new frmKeyWPF();
              fc.Topmost = true;
              fc.Value = keyVal;
              fc.ValueForActivation = lr.GetAsServiceInput();
              fc.ShowDialog();
            }
          }
        }
      }
      return l;
    }

    /// <summary>
    /// Builds the License Request object used to activate this program (using its key).
    /// </summary>
    public static LicenseRequest BuildLicenseRequest(Guid key, StartupSettings settings)
    {
      Version lv;
      LicenseRequest.GetVersion(settings.ApplicationLicenseVersion, out lv);

      LicenseRequest lr = new LicenseRequest();
      // The device ID is taken from the license folder's creation time, so it matches the CpuId
      // checked when the license loads.
      lr.DeviceID = CpuID(settings.LicensePath);
      lr.Hostname = System.Net.Dns.GetHostName();
      lr.Key = key;
      lr.LicenseVersion = lv;
      lr.ProductName = settings.LicenseName;
      lr.ProductVersion = settings.ApplicationVersion;
      return lr;
    }

    /// <summary>
    /// Writes the specified data to the specified path.
    /// </summary>
    /// <remarks>
    /// Should this be moved into an appropriate IO library?
    /// </remarks>
    private static bool FileStreamOutput(string filePath, params string[] linesToWrite)
    {
      try
      {
        // The file is overwritten and written as ASCII. Null or empty entries are skipped, and
        // each entry becomes one line.
        using (StreamWriter fs = new StreamWriter(filePath, false, Encoding.ASCII))
        {
          foreach (string line in linesToWrite)
          {
            if (!String.IsNullOrEmpty(line))
            {
              fs.WriteLine(line);
            }
          }
        }
      }
      catch (Exception ex)
      {
        try
        {
          Trace.WriteLine(String.Format("Could not write file '{0}': {1}", filePath, ex), "ERROR FileStreamOutput");
        }
        catch
        {
        }

        return false;
      }

      return true;
    }

    /// <summary>
    /// Load & verify the local license file based on the specified settings.
    /// </summary>
    static CLicense GetLicense(StartupSettings settings)
    {
      CLicense l = new CLicense();
      // The license is bound to the host name, the product name, the protocol version and the
      // license folder's stamp.
      l.DeviceID = System.Net.Dns.GetHostName();
      l.LicenseName = settings.LicenseName;
      l.LicenseVersion = settings.ApplicationLicenseVersion;
      l.CpuId = CpuID(settings.LicensePath);

      try
      {
        l.LicenseFileLoad(settings.LicensePath);
      }
      catch (Exception ex)
      {
        // Load failures are always rethrown wrapped in LicenseException.
        throw new LicenseException(ex);
      }

      return l;
    }

    private static string CpuID(string LicensePath)
    {
      // When the folder does not exist yet, the current time is used, so the ID changes from call
      // to call until the folder is created.
      DateTime foldercreated = DateTime.UtcNow;

      DirectoryInfo licensesDir = new DirectoryInfo(Path.GetDirectoryName(LicensePath));
      if (licensesDir.Exists)
      {
        foldercreated = licensesDir.CreationTimeUtc;
      }

      // The ID is the creation time as a 64-bit binary value in hexadecimal.
      return foldercreated.ToBinary().ToString("X");
    }
    #endregion Private Methods
  }

}
