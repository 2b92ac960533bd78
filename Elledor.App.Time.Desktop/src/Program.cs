/*
 * Chooses between a settings window and a single-instance background service based on the parsed
 * arguments. Service mode returns 3 if the named mutex cannot be created, 2 if another instance
 * holds it or the lock file cannot be taken, 1 if service initialization throws, and 0 after a
 * normal shutdown. 0 is also returned when neither mode is selected.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;

namespace Elledor.App.Time.Desktop {
	public static class Program {
		private static Mutex _mutex;
		private static FileStream _lockFile;

		[STAThread]
		public static int Main(string[] args) {
			MileRiaArgs mileRiaArgs = new MileRiaArgs();
			mileRiaArgs.Parse(args);
			string path = Path.GetDirectoryName(typeof(Program).Assembly.Location);

			// Logic for GUI application
			if(mileRiaArgs.UseGui) {
				try {
					// The client remoting file is looked up beside the assembly. If configuring
					// fails, the error is only traced and the window still opens.
					System.Runtime.Remoting.RemotingConfiguration.Configure(Path.Combine(path, Properties.Settings.Default.ClientConfigName), /* ensure */true);
				} catch(Exception ex) {
					Trace.WriteLine(string.Format("{0}: Unable to configure remoting - {1}", DateTime.Now, ex));
				}
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
				Application.Run(new MileRiaForm());
			}
			// Logic for running as a service
			else if(mileRiaArgs.RunAsService) {
				try {
					// The mutex is created without ownership; only the WaitOne below takes it.
					_mutex = new Mutex(false, Elledor.Common.Time.Desktop.Utility.ServiceHelper.WINTIME_MUTEX_NAME);
				} catch {
					return 3;
				}
				AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
				// Waits MutexWaitTime milliseconds (500 by default); if another instance holds the
				// mutex, exits with code 2.
				// Mono does not share a named mutex between processes, so the instance also holds
				// ServiceHelper's lock file, released when the process ends.
				if(_mutex.WaitOne(Properties.Settings.Default.MutexWaitTime, false) && (_lockFile = Elledor.Common.Time.Desktop.Utility.ServiceHelper.LockWinTime()) != null) {
					BackgroundService.Configuration cfg = new BackgroundService.Configuration {
						AutoShutdownInterval = Properties.Settings.Default.AutoShutdown,
						LogSourceName = Path.GetFileName(typeof(Program).Assembly.Location),
						RemotingConfigPath = Path.Combine(path, Properties.Settings.Default.ServerConfigName),
						SessionCheckInterval = Properties.Settings.Default.CheckSessionTime,
						SessionTimeout = Properties.Settings.Default.SessionTimeout,
						ShutdownDelay = Properties.Settings.Default.ShutdownDelay,
						TimeServiceName = Properties.Settings.Default.TimeServiceName,
						TimeServiceTimeout = Properties.Settings.Default.TimeServiceTimeout,
					};
					try {
						BackgroundService.Init(cfg);
					} catch {
						return 1;
					} finally {
						cfg = null;
					}
					// The mutex is released only after the service has been waited on and ended,
					// so a second instance cannot start while this one is still shutting down.
					BackgroundService.Current.Wait();
					BackgroundService.End();
					_mutex.ReleaseMutex();
					_mutex.Close();
					_mutex = null;
				} else {
					return 2;
				}
			}
			return 0;
		}

		/// <summary>
		/// ReleaseMutex throws ApplicationException when the current thread does not own the mutex,
		/// which can happen if the exception arrives on another thread. It is ignored so the handle
		/// is still closed.
		/// </summary>
		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
			if(_mutex != null) {
				try {
					_mutex.ReleaseMutex();
				} catch(ApplicationException) {
				}
				_mutex.Close();
				_mutex = null;
			}
		}
	}
}
