/*
 * Starts the evacTRAX desktop client. It sets shared message-box defaults, parses the arguments,
 * makes sure the settings folder holds a database config and a database file, then passes splash,
 * licence and startup details to ApplicationStartup.Go. Control comes back through StartupMethod.
 * StartupMethod loads the settings, registers the ID-card decoder, wires the scan handler to its
 * parsers and readers, picks the selected server, and builds the main window. The "Incident"
 * connection factory is disposed once Go returns or throws.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Elledor.App.Common.Barcode;
using Elledor.App.Common.Validate;
using Elledor.App.evacTRAX.Forms;
using Elledor.App.evacTRAX.Properties;
using Elledor.App.evacTRAX.Scanning;
using Elledor.Common.Configuration;
using Elledor.Common.IDecode;
using Elledor.Common.Startup;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.License;
using Elledor.Scanner.Reader;
using Elledor.Tags.Parsing;
using Elledor.UIControls.Windows.Forms;

namespace Elledor.App.evacTRAX
{
    /// <summary>
    /// Entry point: arguments, settings folder, database config and file, then the licence check
    /// of ApplicationStartup.Go, which calls StartupMethod only when licensed.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Set from the licence in StartupMethod; it stays false when no licence object is passed.
        /// </summary>
        public static bool SupportSmartCard { get; set; }

        /// <summary>
        /// The cast only works after StartupMethod has run ProgramSettings.Init with
        /// EvacTraxSettings, and SetupScanHandler reads it after that point.
        /// </summary>
        public static EvacTraxSettings Config
        {
            get { return (EvacTraxSettings)ProgramSettings.Current; }
        }

        [STAThread]
        static void Main(string[] args)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            // These are set before any message is shown, so the settings-path error below already
            // uses the configured font and button size.
            MessageForm.ApplicationFont = ErrorForm.ApplicationFont = Settings.Default.ApplicationFont;
            MessageForm.ApplicationButtonSize = ErrorForm.ApplicationButtonSize = Settings.Default.ButtonSize;

            // The Time tab's client of the WinTime helper (evacTRAX.exe.config).
            System.Runtime.Remoting.RemotingConfiguration.Configure(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, false);

            var argParser = new EvacTraxArgParser();
            argParser.Parse(args);

            // On failure Main returns before the try block, so nothing needs disposing yet.
            if (!ApplicationStartup.CreateSettingsPath(Settings.Default.ConfigName))
            {
                MessageForm.ShowMessage(null, "Unable to create settings path.", "Settings Error", MessageBoxIcon.Error);
                return;
            }
            try
            {
                // Runs before Go, so the config and database file are in place before
                // StartupMethod loads settings from the database.
                PrepareDatabase(System.Windows.Forms.Application.StartupPath, argParser.ForceCreateDbConfig, argParser.ForceCreateDb);

                StartupSettings startupSettings = new StartupSettings();
                startupSettings.ApplicationName = Settings.Default.ConfigName;
                startupSettings.ApplicationVersion = typeof(Program).Assembly.GetName().Version;
                startupSettings.SplashImage = Resources.SplashImage;
                startupSettings.MessageBox = Settings.Default.SplashConfig;
                startupSettings.SplashFont = Settings.Default.SplashFont;
                startupSettings.SplashFontColor = Settings.Default.SplashFontColor;
                startupSettings.StartupMethod = StartupMethod;
                // The parser travels through Go as the first argument, so StartupMethod can read
                // the -idparserkey value.
                startupSettings.StartupMethodArguments = new object[] { argParser };
                startupSettings.LicensePath = Path.Combine(ApplicationStartup.SettingsPath, Settings.Default.LicenseFile);
                ApplicationStartup.Go(startupSettings);
            }
            finally
            {
                // Also runs when PrepareDatabase or Go throws.
                ConnectionFactory.Dispose("Incident");
            }
        }

        /// <summary>
        /// Writes the database config into the settings folder when missing or forced, and copies
        /// the empty database there when missing or forced.
        /// </summary>
        internal static void PrepareDatabase(string programPath, bool forceConfig, bool forceDb)
        {
            string dbFile = Path.Combine(ApplicationStartup.SettingsPath, Settings.Default.DbFilename);
            // Assigned on every call, even when the existing config file is kept and nothing is
            // written.
            DbConfig.DbConfigPath = Path.Combine(ApplicationStartup.SettingsPath, Settings.Default.DbConfigName);
            if (forceConfig || !File.Exists(DbConfig.DbConfigPath))
            {
                DbConfig config = new DbConfig("Incident", true);
                // Points at the same file in the settings folder that the copy below writes to.
                config.ConnectionString = "Data Source=" + dbFile;
                config.Provider = Settings.Default.DbNetProvider;
                config.ConnectionPool = Settings.Default.DbConnectionPooling;
                config.ConnectionFactory = Settings.Default.DbConnectionFactory;
                config.TableEventHandler = Settings.Default.DbTableEventHandler;
                config.ITableInterface = Settings.Default.DbITableInterface;
                config.Write(true);
            }
            // The copy overwrites, so a forced run replaces an existing database. Forcing only the
            // config keeps the existing database file.
            if (forceDb || !File.Exists(dbFile))
                File.Copy(Path.Combine(programPath, Settings.Default.DbFileEmpty), dbFile, true);
        }

        /// <summary>
        /// Called by ApplicationStartup once the licence is valid: settings, the ID-card decoder,
        /// the scan handler with the readers the settings enable, then the main window.
        /// </summary>
        internal static Form[] StartupMethod(CLicense license, object[] args)
        {
            // A null or empty array, or a first element of another type, gives a null parser,
            // which the code below treats as no command-line key.
            EvacTraxArgParser argParser = args != null && args.Length > 0 ? args[0] as EvacTraxArgParser : null;

            ProgramSettings.Init(typeof(EvacTraxSettings), Settings.Default.ConfigName, false);
            try
            {
                // A failed load is traced and shown only as a warning, and startup goes on without
                // the loaded settings.
                ProgramSettings.Current.Load();
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format("{0}: Program.StartupMethod() - {1}", DateTime.Now, e));
                MessageForm.ShowMessage(null, "Unable to load application settings from database.", "Settings Error", MessageBoxIcon.Warning);
            }

            EnvironmentConfig env = new EnvironmentConfig();
            env.ProgramPath = System.Windows.Forms.Application.StartupPath;
            if (license != null)
            {
                SupportSmartCard = license.AllowSmartCard;
                // The key column is read with an empty default, null becomes empty, and dashes are
                // removed, so "AB-CD-EF" becomes "ABCDEF".
                env.LicenseKey = (license.ValueGet(CLicense.Columns.Key, string.Empty) ?? string.Empty).ToString().Replace("-", null);
                IDecodeManager.RegistrationKeyFromLicense = license.IDecodeKey;
            }

            // The ID-card decoder: a key given with -idparserkey (the elevated registration run)
            // or the one in the licence.
            if (IDecodeManager.Instance == null)
                IDecodeManager.Init();
            // The command-line key wins when it is non-empty. The last argument below is true when
            // the key came from the licence, and false when it came from -idparserkey.
            string idKey = argParser != null && !string.IsNullOrEmpty(argParser.IDParserKey) ? argParser.IDParserKey : IDecodeManager.RegistrationKeyFromLicense;
            if (!string.IsNullOrEmpty(idKey))
                IDecodeManager.DoRegistrationProcess(idKey, System.Windows.Forms.Application.ExecutablePath, "-idparserkey=" + idKey,
                    argParser == null || string.IsNullOrEmpty(argParser.IDParserKey));

            try
            {
                // A failure here is traced and shown, and the main window still opens with the
                // handler in whatever state setup reached.
                SetupScanHandler(env.ScanHandler);
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format("{0}: Scanners could not be initialized - {1}", DateTime.Now, e));
                MessageForm.ShowMessage(null, "There was an error initializing the scanning objects,\nScanning has been disabled.", "Scanner Initialization Error", MessageBoxIcon.Warning);
            }

            // The active server is the selected row of TraxServer (see 007's CtrlServers).
            var servers = new TraxServerTable();
            servers.FillSorted(TraxServer.C_NAME);
            // Each selected row overwrites ServerName and ServerAddress, so with several selected
            // rows the last in name order wins. With none, both stay empty.
            foreach (TraxServer row in servers.Rows)
            {
                if (row.IsSelected)
                {
                    Server server = new Server(row);
                    env.ServerName = server.Name;
                    env.ServerAddress = server.Url;
                }
            }

            // The incident is loaded before the form goes back to ApplicationStartup as the single
            // window.
            MainForm main = new MainForm(env);
            main.LoadIncident();
            return new Form[] { main };
        }

        private static void SetupScanHandler(EvacueeScanHandler handler)
        {
            handler.Settings = Config;
            // The tag parser goes first, so it sees every read before the others.
            handler.ParserManager.AddParser(new TagParser(), 1);
            handler.ParserManager.AddParser(new ElledorBarcodeReadParser(), 2);
            // Needs IDecodeManager.Instance from StartupMethod. Any exception here, including one
            // from a null instance, lands in StartupMethod's catch.
            handler.ParserManager.AddParser(new IDReadParser(IDecodeManager.Instance.Checker), 3);

            ReaderManager mgr = new ReaderManager();
            // Only reader sources that the settings enable are loaded, and the smart card reader
            // also gets its settings as a dictionary.
            if (Config.UseUSBReader)
                mgr.ReaderLoad(Enum_ReaderSourceObject.PCUSB);
            if (Config.UseSerialReader)
                mgr.ReaderLoad(Enum_ReaderSourceObject.PCSerial);
            if (Config.UseSmartCardReader)
            {
                mgr.ReaderLoad(Enum_ReaderSourceObject.SmartCard);
                mgr.ReaderSettingsSet(Enum_ReaderSourceObject.SmartCard, Config.SmartCardSettings.ConvertToDictionary());
            }
            // Readers start before the handler gets the manager, so if ReaderStart throws, the
            // handler keeps no reader manager and Register is never called.
            mgr.ReaderStart();
            handler.ReaderManager = mgr;
            handler.Register();
        }
    }
}
