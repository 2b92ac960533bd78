using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Security.AccessControl;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Reflection;
using System.Text;
using Elledor.Common.Time.Desktop.Contracts;
using System.Security;

namespace Elledor.Common.Time.Desktop.Utility {
    /// <summary>
    /// Provides methods to start the MileRia application and to connect to the TimeService.
    /// </summary>
    public static class ServiceHelper {
        /// <summary>
        /// The name of the mutex that is owned by the MileRia application.
        /// </summary>
        public const string WINTIME_MUTEX_NAME = "Elledor.App.Time.Desktop.WinTime.Mutex";

        /// <summary>
        /// Mono does not share a named mutex between processes: the MileRia application also holds
        /// a lock on this file while it runs, which other processes see.
        /// </summary>
        public static readonly string WINTIME_LOCK_PATH = Path.Combine(Path.GetTempPath(), WINTIME_MUTEX_NAME);

        /// <summary>
        /// Takes the lock on <see cref="WINTIME_LOCK_PATH"/>; <see langword="null"/> if another process holds it.
        /// </summary>
        public static FileStream LockWinTime() {
            var file = new FileStream(WINTIME_LOCK_PATH, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            try {
                file.Lock(0, 1);
                return file;
            }
            catch (IOException) {
                file.Close();
                return null;
            }
        }

        /// <summary>
        /// The GUID of the MSI component that is typically installed for the MileRia application.
        /// </summary>
        public const string WINTIME_COMPONENT_GUID = "{FA91BD56-77E8-45B1-8A2C-B08E2E64E550}";

        /// <summary>
        /// Only the buffer and the length are read back; the returned status code is discarded, so
        /// a failed lookup shows up later as an empty or unusable path.
        /// </summary>
        [DllImport("MSI.DLL", CharSet = CharSet.Auto)]
        static extern uint MsiLocateComponent([In] string szComponent,
                                              [Out] StringBuilder lpPathBuf,
                                              [In, Out] ref int pcchBuf);

        /// <summary>
        /// Gets a running instance of the TimeService.
        /// </summary>
        /// <returns>A running instance of the TimeService or <see langword="null"/> if it can't be retrieved.</returns>
        public static IMileRiaService GetServiceInstance() {
            // Get MileRiaService connection points from App.config file and 
            // connect to the service if this hasn't been done already.
            var remoteTypes = RemotingConfiguration.GetRegisteredWellKnownClientTypes();
            // Only the first registered well-known client type for the interface is used; any
            // later registrations are ignored.
            string objectUri = null;
            for (int i = 0; objectUri == null && i < remoteTypes.Length; i++)
                if (remoteTypes[i].ObjectType == typeof(IMileRiaService))
                    objectUri = remoteTypes[i].ObjectUrl;

            // Stays null when the configuration registers no client type for the interface, so
            // callers must check before use.
            IMileRiaService timeService = null;
            if (objectUri != null)
                // Even if Activator.GetObject(...) succeeds, the actual object connection
                // is delayed until the object is used in some way the first time, hence
                // we don't check for connection state here.
                timeService = (IMileRiaService)Activator.GetObject(typeof(IMileRiaService), objectUri);
            return timeService;
        }

        /// <summary>
        /// Determines whether the MileRia application is currently running.
        /// </summary>
        public static bool IsWinTimeRunning {
            get {
                if (Type.GetType("Mono.Runtime") != null)
                    using (var file = LockWinTime())
                        return file == null;
                // If OpenExisting returns without throwing, m is non-null and the getter reports
                // true; it is only closed, never waited on or owned.
                Mutex m = null;
                try {
                    // Try to open Mutex with required defaults
                    m = Mutex.OpenExisting(WINTIME_MUTEX_NAME, MutexRights.ReadPermissions);
                    // If we can open it the mutex exists, so close the returned reference
                    m.Close();
                }
                catch (WaitHandleCannotBeOpenedException) {
                    // A WaitHandle cannot be opened, so the mutex doesn't exist
                    return false;
                }
                catch (UnauthorizedAccessException) {
                    // If the OpenExisting fails with 'unauthorized' it exists
                    return true;
                }
                return (m != null);
            }
        }

        /// <summary>
        /// Starts the MileRia application.
        /// </summary>
        /// <param name="waitTime">The maximum time in milliseconds to wait for the application to start or zero to not wait at all.</param>
        /// <param name="path">The full path to the MileRia application.</param>
        /// <returns><see langword="true"/> if the application is already or will soon be running.</returns>
        /// <exception cref="FileNotFoundException">If no executable has been found.</exception>
        /// <exception cref="Win32Exception">If the application could not be started.</exception>
        public static bool StartWinTime(int waitTime, string path) {
            // Returns early without checking the path argument, so an invalid path goes unnoticed
            // while the application is running.
            if (IsWinTimeRunning)
                return true;

            // Search for a matching WinTime executable.
            path = FindWinTime(path);
            if (String.IsNullOrEmpty(path))
                throw new FileNotFoundException("No valid MileRia assembly could be found.");

            // "runas" requires UseShellExecute; with shell execution Process.Start may return null
            // when no new process is created, and the using block below would then fail.
            var process = Process.Start(new ProcessStartInfo {
                Arguments = "-background",
                FileName = path,
                UseShellExecute = true,
                Verb = "runas",
                WorkingDirectory = Path.GetDirectoryName(path),
            }) ;

            using (process) {
                // WaitForExit waits for the launched process to exit, not for it to finish
                // starting, so the mutex check below decides success.
                if (waitTime > 0)
                    process.WaitForExit(waitTime);
                process.Close();
            }
            // With no wait the result is optimistic: true is returned as soon as the launch call
            // returns.
            return (waitTime <= 0 || IsWinTimeRunning);
        }

        /// <summary>
        /// Tries to start the MileRia application without leaking exceptions to the caller.
        /// </summary>
        /// <param name="waitTime">The maximum time in milliseconds to wait for the application to start or zero to not wait at all.</param>
        /// <param name="path">The full path to the MileRia application.</param>
        /// <returns><see langword="true"/> if the application is already or will soon be running.</returns>
        public static bool TryStartWinTime(int waitTime, string path) {
            try {
                // Every exception is turned into false, including a declined elevation prompt, a
                // missing file and a rejected assembly.
                return StartWinTime(waitTime, path);
            }
            catch {
                return false;
            }
        }

        static string FindWinTime(string path) {
            // An explicit path takes precedence; the MSI component location is only consulted when
            // none is given.
            if (String.IsNullOrEmpty(path))
                path = GetWinTimeComponentPath();

            // The file must exist and carry the same public key and company as this library before
            // its full path is returned.
            if (!String.IsNullOrEmpty(path) && File.Exists(path) && CheckAssembly(path))
                return Path.GetFullPath(path);

            return null;
        }

        static bool CheckAssembly(string path) {
            // Reflection-only loading reads metadata without running code from the candidate file;
            // a file that is not an assembly throws here.
            var secWinTime = Assembly.ReflectionOnlyLoadFrom(path);
            var publicKeyWinTime = secWinTime.GetName().GetPublicKey();
            string companyWinTime = null;
            foreach (var attr in CustomAttributeData.GetCustomAttributes(secWinTime)) {
                // Only the first constructor argument of the first AssemblyCompanyAttribute is
                // compared; a missing attribute leaves null.
                if (attr.Constructor.DeclaringType == typeof(AssemblyCompanyAttribute) &&
                    attr.ConstructorArguments.Count > 0) {
                    var value = attr.ConstructorArguments[0];
                    companyWinTime = value.Value as string;
                    break;
                }
            }

            var secCurrent = typeof(ServiceHelper).Assembly;
            var publicKeyCurrent = secCurrent.GetName().GetPublicKey();
            string companyCurrent = null;
            foreach (var attr in CustomAttributeData.GetCustomAttributes(secCurrent)) {
                if (attr.Constructor.DeclaringType == typeof(AssemblyCompanyAttribute) &&
                    attr.ConstructorArguments.Count > 0) {
                    var value = attr.ConstructorArguments[0];
                    companyCurrent = value.Value as string;
                    break;
                }
            }

            // Byte-wise key comparison; two unsigned assemblies both have empty keys and therefore
            // match each other.
            var isMatchingAssembly = (publicKeyWinTime.Length == publicKeyCurrent.Length);
            for (int i = 0; i < publicKeyWinTime.Length && isMatchingAssembly; i++)
                isMatchingAssembly = (publicKeyWinTime[i] == publicKeyCurrent[i]);
            // Both companies null also counts as a match.
            return (isMatchingAssembly && companyWinTime == companyCurrent);
        }

        static string GetWinTimeComponentPath() {
            // The buffer length is given in characters, and the call updates it in place.
            int pathLength = 1024;
            StringBuilder szPath = new StringBuilder(pathLength);
            MsiLocateComponent(WINTIME_COMPONENT_GUID, szPath, ref pathLength);
            return szPath.ToString();
        }
    }
}
