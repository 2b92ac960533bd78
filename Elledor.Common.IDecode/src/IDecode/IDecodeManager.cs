using System;
using System.Diagnostics;
using System.IO;
using System.Globalization;

namespace Elledor.Common.IDecode
{
    /// <summary>
    /// Singleton class that manages registration and initialization of the IDecode verification engine.
    /// </summary>
    public sealed class IDecodeManager
    {
        #region Class Members

        /// <summary>
        /// The track layout handed to Checker.Setup: per track, start sentinels, data and end
        /// sentinel.
        /// </summary>
        public const string DEFAULT_FORMAT = "1,T1,S\"%\",D,E\"?\",T2,S\";\",D,E\"?\",T3,S\"%\",S\"+\",S\"#\",S\"!\",D,E\"?\"";
        public const string DEFAULT_CARDTYPES = "DL,CC,DOD,INS";
        /// <summary>
        /// Dates from the engine are eight digits, month, day, year; for example "07041999" parses
        /// to 4 July 1999.
        /// </summary>
        public const string DATETIME_FORMAT = "MMddyyyy";

        /// <summary>
        /// Status values of a credit-card name (<see cref="IDecode.PC.stCCName.Status"/>).
        /// </summary>
        public static class CCNameStatus
        {
            public const int SUCCESSFUL = 0;
        }

        /// <summary>
        /// The singleton instance of the IDecodeManager class.
        /// </summary>
        private static IDecodeManager _instance;

        /// <summary>
        /// Contains the result from the last registration attempt.
        /// <see cref="Register"/>
        /// </summary>
        private IDecodeRegistrationResult _lastResult = IDecodeRegistrationResult.RegistrationError;

        /// <summary>
        /// Setup can only succeed once the licence is valid. This flag records whether it has run,
        /// so Register can finish setup after a later successful registration.
        /// </summary>
        private bool _checkerSetup;

        #endregion

        #region License Methods

        /// <summary>
        /// Prompts for elevated admin privileges and executes a file.
        /// </summary>
        /// <param name="key">The key to compare to the current registration key.</param>
        /// <param name="path">The path of the executable.</param>
        /// <param name="args">The arguments to pass to the executable.</param>
        /// <param name="execute">True to execute the process if the registration fails, or false to only register the <paramref name="key"/>.</param>
        /// <returns>The return value from the process, or 0 if the process did not ran, -1 if there was an error.</returns>
        public static int DoRegistrationProcess(string key, string path, string args, bool execute)
        {
            // Stays 0 when the licence is already valid, when the key matches the current one, or
            // when registration did not need the external process.
            int ret = 0;
            // Registration is skipped when the licence is OK or Trial, or when the key is already
            // registered, so repeat calls with the same key do nothing.
            IDecodeLicenseStatus status = _instance.LicenseStatus;
            if (status != IDecodeLicenseStatus.Registered && status != IDecodeLicenseStatus.Trial && key != _instance.RegistrationKey)
            {
                IDecodeRegistrationResult result = _instance.Register(key);
                // Only a negative engine result (RegistrationError) starts the elevated process.
                // Key field errors are only traced.
                if (result == IDecodeRegistrationResult.RegistrationError && execute != false)
                {
                    Process proc = new Process();
                    proc.StartInfo.Arguments = args;
                    proc.StartInfo.FileName = path;
                    proc.StartInfo.UseShellExecute = true;
                    // The "runas" verb with shell execute asks Windows for elevation. If the user
                    // declines the prompt, Start throws, which yields -1.
                    proc.StartInfo.Verb = "runas";
                    proc.StartInfo.WorkingDirectory = Path.GetDirectoryName(path);
                    try
                    {
                        proc.Start();
                        proc.WaitForExit();
                        ret = proc.ExitCode;
                    }
                    catch (Exception ex)
                    {
                        ret = -1;
                        Trace.WriteLine(string.Format("{0}: There was an error executing '{1}' with '{2}'. - {3}", DateTime.Now, proc.StartInfo.FileName,
                            proc.StartInfo.Arguments, ex.Message));
                    }
                    finally
                    {
                        proc.Close();
                        proc.Dispose();
                        proc = null;
                    }
                }
                else if (result != IDecodeRegistrationResult.Success)
                {
                    Trace.WriteLine(string.Format("{0}: There was a problem with the ID parser key, registration returned '{1}'.",
                        DateTime.Now, result));
                }
                // Runs after any attempt, so the engine re-reads its licence state even when
                // registration failed.
                RefreshLicense();
            }
            return ret;
        }
        /// <summary>
        /// Refreshes the IDecode licensed data.
        /// </summary>
        /// <returns>True if the registration was successful, false otherwise.</returns>
        public static bool RefreshLicense()
        {
            // Passes a fixed verification string rather than a key. Only a Success result counts
            // as registered.
            return _instance.Checker.RegisterIDecode("VerifyRegistration") == (int)IDecodeRegistrationResult.Success;
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Initializes the static <see cref="IDecodeManager"/> class.
        /// </summary>
        static IDecodeManager()
        {
        }

        /// <summary>
        /// Initializes the static <see cref="IDecodeManager"/> class.
        /// </summary>
        public static void Init()
        {
            Init(DEFAULT_FORMAT, DEFAULT_CARDTYPES);
        }
        /// <summary>
        /// Initializes the static <see cref="IDecodeManager"/> class.
        /// </summary>
        /// <param name="trackFormat">The track format.</param>
        /// <param name="cardTypes">The card types.</param>
        public static void Init(string trackFormat, string cardTypes)
        {
            // Init may be called only once. Later calls throw instead of replacing the checker
            // that existing parsers already hold.
            if (_instance != null)
            {
                throw new InvalidOperationException("IDecodeManager is already initialized.");
            }
            _instance = new IDecodeManager(trackFormat, cardTypes);
        }

        #region Methods

        /// <summary>
        /// Gets the <see cref="IDecode.PC.stInfo.Text"/> of the given instance, if the status is zero, otherwise null.
        /// </summary>
        /// <param name="info">The <see cref="IDecode.PC.stInfo"/> object.</param>
        /// <returns>The text if successful, except it returns null.</returns>
        public static string GetTextFromStInfo(global::IDecode.PC.stInfo info)
        {
            // A non-zero status means the field was absent or invalid, and callers such as
            // IDecodeName turn the null into an empty string.
            if (info.Status == 0)
            {
                return info.Text;
            }
            return null;
        }
        /// <summary>
        /// Gets the <see cref="IDecode.PC.stColor.Color"/> of the object, if the status is zero, otherwise empty.
        /// </summary>
        /// <param name="color">The <see cref="IDecode.PC.stColor"/> object.</param>
        /// <returns>The text if successful, except it returns empty.</returns>
        public static string GetTextFromStColor(global::IDecode.PC.stColor color)
        {
            if (color.Status == 0)
            {
                return color.Color;
            }
            return string.Empty;
        }
        /// <summary>
        /// Gets the height of the <see cref="IDecode.PC.stHeight"/> object in centimeters.
        /// </summary>
        /// <param name="idHeight">The <see cref="IDecode.PC.stHeight"/> object.</param>
        /// <param name="height">Receives the height, or zero if there was an error.</param>
        /// <returns>True if successful, false if there was an error.</returns>
        public static bool GetHeightInCm(global::IDecode.PC.stHeight idHeight, out double height)
        {
            if (idHeight.Status == 0)
            {
                try
                {
                    // Parsing uses the current culture, so a decimal separator that differs from
                    // the culture's fails and yields false with zero.
                    height = Double.Parse(idHeight.Centimeters);
                    return true;
                }
                catch { }
            }
            height = 0;
            return false;
        }
        /// <summary>
        /// Gets the weight of the <see cref="IDecode.PC.stWeight"/> object in kilos.
        /// </summary>
        /// <param name="idWeight">The <see cref="IDecode.PC.stWeight"/> object.</param>
        /// <param name="weight">Receives the weight, or zero if there was an error.</param>
        /// <returns>True if successful, false if there was an error.</returns>
        public static bool GetWeightInKg(global::IDecode.PC.stWeight idWeight, out double weight)
        {
            if (idWeight.Status == 0)
            {
                try
                {
                    weight = Double.Parse(idWeight.Kilos);
                    return true;
                }
                catch { }
            }
            weight = 0;
            return false;
        }
        /// <summary>
        /// Converts the information in a <see cref="IDecode.PC.stInfo"/> instance to a <see cref="DateTime"/> instance if the status
        /// is zero, otherwise, <see cref="DateTime.MinValue"/> is returned.
        /// </summary>
        /// <param name="info">The <see cref="IDecode.PC.stInfo"/>.</param>
        /// <returns>The <see cref="DateTime"/> represented by the <see cref="IDecode.PC.stInfo.Text"/>.</returns>
        public static DateTime GetDateFromStInfo(global::IDecode.PC.stInfo info)
        {
            if (info.Status != 0)
            {
                return DateTime.MinValue;
            }
            // Throws FormatException when the text is not exactly eight digits in MMddyyyy.
            return DateTime.ParseExact(info.Text, DATETIME_FORMAT, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Converts the information in a <see cref="IDecode.PC.stInfo"/> instance to a <see cref="DateTime"/> instance if the status
        /// is zero, otherwise, <see cref="DateTime.MinValue"/> is returned. This method also checks against any
        /// tests that are provided. If any of the provided tests match the data in the <see cref="IDecode.PC.stInfo"/> object
        /// then <see cref="DateTime.MinValue"/> is returned.
        /// </summary>
        /// <param name="info">The <see cref="IDecode.PC.stInfo"/>.</param>
        /// <param name="tests">The tests to apply to the <see cref="IDecode.PC.stInfo"/> object.</param>
        /// <returns>A <see cref="DateTime"/> if the conditions are met, otherwise <see cref="DateTime.MinValue"/>.</returns>
        public static DateTime GetDateFromStInfo(global::IDecode.PC.stInfo info, params string[] tests)
        {
            if (info.Status != 0)
            {
                return DateTime.MinValue;
            }
            else if (tests != null)
            {
                for (int i = 0; i < tests.Length; i++)
                {
                    // The tests are placeholder values that must be treated as "no date" instead
                    // of being parsed; the comparison is exact and case-sensitive.
                    if (info.Text == tests[i])
                    {
                        return DateTime.MinValue;
                    }
                }
            }
            return DateTime.ParseExact(info.Text, DATETIME_FORMAT, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Gets the expiration date from a credit card.
        /// </summary>
        /// <param name="expires">The <see cref="IDecode.PC.stCCExpiration"/> object.</param>
        /// <returns>A <see cref="DateTime"/> representing the expiration date, or <see cref="DateTime.MinValue"/> if some
        /// condition is not met.</returns>
        public static DateTime GetDateFromStCCExpiration(global::IDecode.PC.stCCExpiration expires)
        {
            // "01319999" is checked before the length test, and both return MinValue instead of
            // throwing. A null Date would throw on Length.
            if (expires.Status != 0 || expires.Date == "01319999" || expires.Date.Length != 8)
            {
                return DateTime.MinValue;
            }
            return DateTime.ParseExact(expires.Date, DATETIME_FORMAT, CultureInfo.CurrentCulture);
        }

        #endregion

        #endregion

        #region Instance Methods

        #region Constructor

        /// <summary>
        /// Created with each manager instance and never replaced, so the Checker property always
        /// returns the same object.
        /// </summary>
        private global::IDecode.PC.Checker _checker = new global::IDecode.PC.Checker();
        /// <summary>
        /// The private internal constructor for <see cref="IDecodeManager"/>. This cannot be called outside
        /// of the class.
        /// </summary>
        /// <param name="trackFormat">The track format.</param>
        /// <param name="cardTypes">The card types.</param>
        private IDecodeManager(string trackFormat, string cardTypes)
        {
            if (trackFormat == null)
            {
                throw new ArgumentNullException("trackFormat");
            }
            if (cardTypes == null)
            {
                throw new ArgumentNullException("cardTypes");
            }
            _trackFmt = trackFormat;
            _cardTypes = cardTypes;
            // Setup runs now only when the engine is already licensed. Otherwise it waits until
            // Register succeeds.
            var status = LicenseStatus;
            if (status == IDecodeLicenseStatus.Registered || status == IDecodeLicenseStatus.Trial)
            {
                int status2 = _checker.Setup(_trackFmt, _cardTypes);
                if (status2 != 0)
                {
                    // With a valid licence, a non-zero Setup result means the format or card type
                    // strings were rejected, so construction fails and Init leaves no instance.
                    throw new ArgumentException("One or more of the arguments are invalid.");
                }
                _checkerSetup = true;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the instance, or null if the <see cref="IDecodeManager"/> has not been initialized.
        /// <see cref="IDecodeManager.Init()"/>
        /// <see cref="IDecodeManager.DEFAULT_FORMAT"/>
        /// <see cref="IDecodeManager.DEFAULT_CARDTYPES"/>
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static IDecodeManager Instance { get { return _instance; } }

        /// <summary>
        /// Gets the internal IDecode checker class instance.
        /// </summary>
        public global::IDecode.PC.Checker Checker { get { return _checker; } }

        /// <summary>
        /// Gets or sets the registration key from the license
        /// </summary>
        public static string RegistrationKeyFromLicense { get => _keyFromLicense; set => _keyFromLicense = value; }

        private string _trackFmt;
        private string _cardTypes;
        private static string _keyFromLicense;
        /// <summary>
        /// Gets the current IDecodeLicense status.
        /// </summary>
        public IDecodeLicenseStatus LicenseStatus
        {
            get
            {
                int status = _checker.LicenseStatus();
                // Engine codes with no matching enum member are reported as Unknown instead of
                // being cast to an undefined value.
                if (Enum.IsDefined(typeof(IDecodeLicenseStatus), status))
                {
                    return (IDecodeLicenseStatus)status;
                }
                return IDecodeLicenseStatus.Unknown;
            }
        }
        /// <summary>
        /// Gets the current IDecode registration key, or null if there is none.
        /// </summary>
        public string RegistrationKey
        {
            get
            {
                string key;
                int status = _checker.RegistrationKey(out key);
                return status == 0 ? key : null;
            }
        }

        #endregion

        #region More Instance Methods

        /// <summary>
        /// Registers IDecode.
        /// </summary>
        /// <param name="key">
        /// The IDecode Registration Key.
        /// </param>
        /// <returns>A IDecodeRegistrationResult.</returns>
        /// <remarks>
        /// The return values are as follows:
        ///
        /// ret &lt; 0 : Registration Error
        ///
        /// ret = 0 : Success
        ///
        /// ret &gt; 0 : Registration key contains an error
        /// </remarks>
        public IDecodeRegistrationResult Register(string key)
        {
            int result = _checker.RegisterIDecode(key);
            // All negative engine codes become the single RegistrationError value. Zero and
            // positive codes are cast directly, so unlisted positive codes reach the default
            // message.
            if (result < 0)
            {
                _lastResult = IDecodeRegistrationResult.RegistrationError;
            }
            else
            {
                _lastResult = (IDecodeRegistrationResult)result;
            }

            // Completes the setup deferred by the constructor. A setup failure here is not
            // reported in the return value, only in _checkerSetup.
            if (_lastResult == IDecodeRegistrationResult.Success && !_checkerSetup)
            {
                _checkerSetup = (_checker.Setup(_trackFmt, _cardTypes) == 0);
            }
            return _lastResult;
        }
        /// <summary>
        /// Gets the last registration error in human-readable text.
        /// </summary>
        /// <returns>A <see cref="string"/> containing the information.</returns>
        public string GetLastRegistrationError()
        {
            switch (_lastResult)
            {
                case IDecodeRegistrationResult.RegistrationError:
                    return "An unknown error ocurred during the registration process. The registration was unsuccessful.";
                case IDecodeRegistrationResult.Success:
                    return "The registration key was accepted.";
                case IDecodeRegistrationResult.ErrorPC:
                    return "The registration key contained an error in the PC field.";
                case IDecodeRegistrationResult.ErrorPSN:
                    return "The registration key contained an error in the PSN field.";
                case IDecodeRegistrationResult.ErrorRANGE:
                    return "The registration key contained an error in the RANGE field.";
                case IDecodeRegistrationResult.ErrorUSN:
                    return "The registration key contained an error in the USN field.";
                case IDecodeRegistrationResult.ErrorF1CRC:
                    return "The registration key contained an error in the F1CRC field.";
                case IDecodeRegistrationResult.ErrorF2CRC:
                    return "The registration key contained an error in the F2CRC field.";
                case IDecodeRegistrationResult.DuplicateKey:
                    return "The registration key is already in use.";
                case IDecodeRegistrationResult.UnrenewableTrial:
                    return "The current trial period cannot be renewed.";
                default:
                    return "An unexpected result was returned from the IDecode registration process. The registration may not have been successful.";
            }
        }
        #endregion
        #endregion
    }
}
