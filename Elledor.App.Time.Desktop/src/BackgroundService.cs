/*
 * Hosts the single background service instance that tracks client sessions, controls and
 * configures the Windows Time service, and decides when the process may exit. Init builds the
 * instance from a Configuration and starts the SessionManager and an auto-shutdown timer, and the
 * static CloseSession and GetSessionStatus route requests to it. When the timer fires with no open
 * sessions, Shutdown marks the service pending, so session calls then answer ShutdownPending, and
 * after the configured delay it releases whoever is blocked in Wait. End stops and disposes the
 * instance. Service control and registry access log their failures and turn them into OpResult
 * values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.Remoting;
using System.Security;
using System.ServiceProcess;
using System.Threading;
using System.Timers;

using Microsoft.Win32;


using Elledor.App.Time.Desktop.Sessions;
using Elledor.Common.Time.Desktop.Contracts;
using Elledor.Common.Time.Desktop.Utility;

using Timer = System.Timers.Timer;
// Mono has no Service Control Manager: the Windows Time service is the stand-in in stubs/W32Time.
using ServiceController = W32Time.ServiceController;

namespace Elledor.App.Time.Desktop {
	internal sealed class BackgroundService : IDisposable
	{
		#region Inner Types

		/// <summary>
		/// Settings read by the constructor. TimeServiceTimeout, ShutdownDelay and
		/// AutoShutdownInterval are seconds, while SessionCheckInterval and SessionTimeout go
		/// unchanged to the SessionManager. Clone goes through the copy constructor, which copies
		/// all eight fields.
		/// </summary>
		public class Configuration : ICloneable
		{
			public string TimeServiceName;
			public double TimeServiceTimeout;
			public string RemotingConfigPath;
			public string LogSourceName;
			public double SessionCheckInterval;
			public double SessionTimeout;
			public double AutoShutdownInterval;
			public double ShutdownDelay;

			public Configuration() { }
			public Configuration(Configuration cfg) {
				this.AutoShutdownInterval = cfg.AutoShutdownInterval;
				this.LogSourceName = cfg.LogSourceName;
				this.RemotingConfigPath = cfg.RemotingConfigPath;
				this.SessionCheckInterval = cfg.SessionCheckInterval;
				this.SessionTimeout = cfg.SessionTimeout;
				this.ShutdownDelay = cfg.ShutdownDelay;
				this.TimeServiceName = cfg.TimeServiceName;
				this.TimeServiceTimeout = cfg.TimeServiceTimeout;
			}
			public object Clone() {
				return new Configuration(this);
			}
		}

		/// <summary>
		/// Immutable pair returned by the static session calls; Session is null for every result
		/// other than Success.
		/// </summary>
		public class SessionStatus
		{
			private Session _session;
			private OpResult _result;

			public SessionStatus(Session session, OpResult result) {
				_session = session;
				_result = result;
			}

			public Session Session {
				get { return _session; }
			}

			public OpResult Result {
				get { return _result; }
			}
		}

		#endregion


		#region Constants

		/// <summary>
		/// Time service registry locations under HKEY_LOCAL_MACHINE; each read and write below
		/// pairs one of these keys with the value names stored there.
		/// </summary>
		private const string KEY_CONFIG = @"SYSTEM\CurrentControlSet\Services\W32Time\Config";
		private const string KEY_PARAMS = @"SYSTEM\CurrentControlSet\Services\W32Time\Parameters";
		private const string KEY_CLIENT = @"SYSTEM\CurrentControlSet\Services\W32Time\TimeProviders\NtpClient";
		private const string KEY_SERVER = @"SYSTEM\CurrentControlSet\Services\W32Time\TimeProviders\NtpServer";

		private const string VAL_ANNOUNCEFLAGS = "AnnounceFlags";
		private const string VAL_ENABLED = "Enabled";
		private const string VAL_NTPSERVER = "NtpServer";
		private const string VAL_TYPE = "Type";
		private const string VAL_SPECIALPOLLINTERVAL = "SpecialPollInterval";
		private const string VAL_MAXPOSPHASECORRECTION = "MaxPosPhaseCorrection";
		private const string VAL_MAXNEGPHASECORRECTION = "MaxNegPhaseCorrection";

		#endregion


		#region Static Members

		/// <summary>
		/// Set by Init and cleared by End; the static members all read it.
		/// </summary>
		private static BackgroundService _instance;

		#endregion


		#region Members

		private SessionManager _sessionManager;
		private Timer _autoShutdownTimer;
		private ServiceController _svcControl;
		private SimpleLogger _logger;
		/// <summary>
		/// Signalled once by ShutdownWaitMethod after the shutdown delay; Wait blocks on it.
		/// </summary>
		private ManualResetEvent _shutdownEvent = new ManualResetEvent(false);

		/// <summary>
		/// Holds 0 or 1 and is written with Interlocked in Shutdown; once 1 it is never reset while
		/// the instance lives.
		/// </summary>
		private int _shutdownPending;
		private TimeSpan _svcTimeout;
		private TimeSpan _shutdownDelay;

		#endregion


		#region Properties

		public static BackgroundService Current {
			get { return _instance; }
		}

		public static bool IsInitialized {
			get { return _instance != null; }
		}

		public bool IsShutdownPending {
			get { return _shutdownPending == 1; }
		}

		#endregion


		#region Static Methods

		/// <summary>
		/// Throws if an instance already exists, but may be called again after End. If the
		/// constructor throws, _instance stays null and nothing is started.
		/// </summary>
		public static void Init(Configuration config) {
			if(IsInitialized) {
				throw new InvalidOperationException("BackgroundService is already initialized.");
			}

			_instance = new BackgroundService(config);
			_instance.Start();
		}

		/// <summary>
		/// Finaliza una sessio d'aplicacio amb el identificador i retorna
		/// la sessio i el resultat de l'operacio.
		/// </summary>
		/// <param name="sessionId">Identificador unic de la sessio.</param>
		/// <returns></returns>
		public static SessionStatus CloseSession(Guid sessionId) {
			Session session = null;
			OpResult status;

			if(_instance == null) {
				status = OpResult.NotInitialized;
			}
			else if(_instance.IsShutdownPending) {
				status = OpResult.ShutdownPending;
			}
			else {
				// EndSession returns null when no live session has this id; the manager is then
				// asked why, and an id it has no record of is also reported as SessionEnded.
				session = _instance._sessionManager.EndSession(sessionId);
				if(session == null) {
					if(_instance._sessionManager.IsSessionEnded(sessionId)) {
						status = OpResult.SessionEnded;
					}
					else if(_instance._sessionManager.IsSessionTimeOut(sessionId)) {
						status = OpResult.SessionTimedOut;
					}
					else {
                        status = OpResult.SessionEnded;
                    }
				}
				else {
					status = OpResult.Success;
				}
			}

			return new SessionStatus(session, status);
		}

		/// <summary>
		/// Comprova l'estat d'una sessio d'aplicacio amb el
		/// identificador i el del cliente.
		/// </summary>
		/// <param name="sessionId">Identificador unic de la sessio a comprovar.</param>
		/// <param name="applicationId">Identificador del cliente.</param>
		/// <returns></returns>
		public static SessionStatus GetSessionStatus(Guid sessionId, String applicationId) {
			Session session = null;
			OpResult status;

			if(_instance == null) {
				status = OpResult.NotInitialized;
			}
			else if(_instance.IsShutdownPending) {
				status = OpResult.ShutdownPending;
			}
			else {
				// A non-empty applicationId always starts a new session and sessionId is ignored;
				// only a null or empty one looks up an existing session by id.
				if(!String.IsNullOrEmpty(applicationId)) {
					session = _instance._sessionManager.StartSession(applicationId);
					status = OpResult.Success;
				}
				else {
					// Same null handling as CloseSession: ended, timed out, or an unknown id
					// reported as SessionEnded.
					session = _instance._sessionManager[sessionId];
					if(session == null) {
						if(_instance._sessionManager.IsSessionEnded(sessionId)) {
							status = OpResult.SessionEnded;
						}
						else if(_instance._sessionManager.IsSessionTimeOut(sessionId)) {
							status = OpResult.SessionTimedOut;
						}
						else {
                            status = OpResult.SessionEnded;
                        }
					}
					else {
						status = OpResult.Success;
					}
				}
			}

			return new SessionStatus(session, status);
		}

		/// <summary>
		/// Finalitza el servei de background de l'aplicacio.
		/// Allibera tots els recursos amb que disposava.
		/// </summary>
		public static void End() {
			// Does nothing when not initialized. Stop runs before Dispose, so the timer and
			// session checks are halted before their resources are released.
			if(IsInitialized) {
				_instance.Stop();
				_instance.Dispose();
				_instance = null;
			}
		}

		#endregion


		#region Constructor

		private BackgroundService(Configuration config) {
			_logger = new SimpleLogger(config.LogSourceName);
			try {
				// Remoting is configured first, with security enforced; a failure is logged and
				// rethrown before any other member is created, so no instance results.
				RemotingConfiguration.Configure(config.RemotingConfigPath, true);
			}
			catch(Exception ex) {
				_logger.WriteEntry(LogLevel.Error, 
					Properties.Resources.ErrConfigRemoting, ex.GetType(), ex.Message, Environment.NewLine);
				throw ex;
			}

			// Unhandled exceptions anywhere in the domain are written through this instance's
			// logger.
			AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

			_svcControl = new ServiceController(config.TimeServiceName);
			_svcTimeout = TimeSpan.FromSeconds(config.TimeServiceTimeout);

			_sessionManager = new SessionManager();
			_sessionManager.CheckSessionsInterval = config.SessionCheckInterval;
			_sessionManager.SessionTimeout = config.SessionTimeout;

			_shutdownDelay = TimeSpan.FromSeconds(config.ShutdownDelay);

			// Seconds become milliseconds, so an AutoShutdownInterval of 30 gives 30000. With
			// AutoReset off the timer fires once, and the Elapsed handler re-arms it.
			_autoShutdownTimer = new Timer(config.AutoShutdownInterval * 1000);
			_autoShutdownTimer.AutoReset = false;
			_autoShutdownTimer.Elapsed += _autoShutdownTimer_Elapsed;
		}

		void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
			_logger.WriteEntry(LogLevel.Error,
				"An unhandled exception has been thrown in the application.\n{0}", e.ExceptionObject);
		}

		void _autoShutdownTimer_Elapsed(object sender, ElapsedEventArgs e) {
			// Shutdown refuses while sessions remain, so the timer is enabled again and the check
			// repeats one interval later; on success Shutdown has already disabled it.
			if(!Shutdown()) {
				_autoShutdownTimer.Enabled = true;
			}
		}

		/// <summary>
		/// Runs only if Dispose was not called; passing false means managed members are only
		/// dropped, not disposed.
		/// </summary>
		~BackgroundService() {
			this.Dispose(false);
		}

		#endregion


		#region IDisposable Members

		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing) {
			if(disposing) {
				// The timer is disabled first so its handler stops calling Shutdown before the
				// members it uses are released.
				_autoShutdownTimer.Enabled = false;
				_autoShutdownTimer.Dispose();
				_shutdownEvent.Close();
				_svcControl.Dispose();
				_sessionManager.Stop();
				_sessionManager.Dispose();
				_logger.Dispose();
			}
			
			_autoShutdownTimer = null;
			_shutdownEvent = null;
			_svcControl = null;
			_sessionManager = null;
			_logger = null;
		}

		#endregion


		#region Methods

		/// <summary>
		/// Start and Stop are private: Init starts the instance and End stops it.
		/// </summary>
		private void Start() {
			_sessionManager.Start();
			_autoShutdownTimer.Start();
		}

		private void Stop() {
			_sessionManager.Stop();
			_autoShutdownTimer.Stop();
		}

		public TimeServiceStatus GetW32TimeStatus() {

			// Locking the controller serializes GetW32TimeStatus and ControlW32Time, so a status
			// read never interleaves with a stop or start in progress.
			lock(_svcControl) {
				TimeServiceStatus status;

				_svcControl.Refresh();
				try {
					// Each pending state maps to the state being left: PausePending and
					// StopPending still count as Running, ContinuePending as Paused, StartPending
					// as Stopped.
					switch(_svcControl.Status) {
						case ServiceControllerStatus.ContinuePending:
						case ServiceControllerStatus.Paused:
							status = TimeServiceStatus.Paused;
							break;
						case ServiceControllerStatus.PausePending:
						case ServiceControllerStatus.Running:
						case ServiceControllerStatus.StopPending:
							status = TimeServiceStatus.Running;
							break;
						case ServiceControllerStatus.Stopped:
						case ServiceControllerStatus.StartPending:
							status = TimeServiceStatus.Stopped;
							break;
						default:
							status = TimeServiceStatus.Unknown;
							break;
					}
				}
				catch(Win32Exception ex) {
					// Error al obtenir l'estat.
					_logger.WriteEntry(LogLevel.Error,
						Properties.Resources.ErrTimeSvcWin32,
						"retrieve status for", _svcControl.ServiceName, ex.ErrorCode, ex.Message, Environment.NewLine);
					// A failed query yields Unknown instead of propagating the exception.
					status = TimeServiceStatus.Unknown;
				}

				return status;
			}
		}

		public OpResult ControlW32Time(W32TimeControl action) {

			lock(_svcControl) {
				_svcControl.Refresh();

				# region Parar el servei

				// Restart runs both blocks in order. Only a Running service is stopped, and the
				// start block then reads Status again, expecting Stopped.
				if(action == W32TimeControl.Stop || action == W32TimeControl.Restart) {
					if(_svcControl.Status == ServiceControllerStatus.Running) {
						# region Mirar si et premissos o est no engegat..

						try {
							_svcControl.Stop();
						}
						catch(Win32Exception ex) {
							// Es un error al executar la comanda.
							_logger.WriteEntry(LogLevel.Error, 
								Properties.Resources.ErrTimeSvcWin32, 
								"stop", _svcControl.ServiceName, ex.ErrorCode, ex.Message, Environment.NewLine);
							// A rejected command returns Error, while a timeout during the wait
							// returns Failed and leaves the service in whatever state it reached.
							return OpResult.Error;
						}
						catch(InvalidOperationException ex) {
							// Es un error al executar la comanda.
							_logger.WriteEntry(LogLevel.Error, Properties.Resources.ErrTimeSvc, 
								_svcControl.ServiceName, "stopped", ex.Message, Environment.NewLine);
							return OpResult.Error;
						}

						# endregion

						# region Esperar a que el servies siga parat..

						try {
							_svcControl.WaitForStatus(ServiceControllerStatus.Stopped, _svcTimeout);
						}
						catch(System.ServiceProcess.TimeoutException) {
							// El servei ha fet timeout.
							_logger.WriteEntry(LogLevel.Warning, Properties.Resources.ErrTimeSvcTO, 
								_svcControl.ServiceName, "stop");

							return OpResult.Failed;
						}

						# endregion
					}
					else {
						// Not an error: the method goes on, so Restart on a Paused service logs
						// both notices and returns Success.
						_logger.WriteEntry(LogLevel.Information, Properties.Resources.ErrTimeSvcNotRunning, 
							_svcControl.ServiceName);
					}
				}

				#endregion

				# region Iniciar el servei..

				if(action == W32TimeControl.Start || action == W32TimeControl.Restart) {
					if(_svcControl.Status == ServiceControllerStatus.Stopped) {
						# region Iniciar el servei..

						try {
							_svcControl.Start();
						}
						catch(Win32Exception ex) {
							// Es un error al executar la comanda.
							_logger.WriteEntry(LogLevel.Error,
								Properties.Resources.ErrTimeSvcWin32, 
								"start", _svcControl.ServiceName, ex.ErrorCode, ex.Message, Environment.NewLine);
							return OpResult.Error;
						}
						catch(InvalidOperationException ex) {
							_logger.WriteEntry(LogLevel.Error, Properties.Resources.ErrTimeSvc,
								_svcControl.ServiceName, "started", ex.Message, Environment.NewLine);
							return OpResult.Error;
						}

						# endregion

						# region Esperar a que et iniciat..

						try {
							_svcControl.WaitForStatus(ServiceControllerStatus.Running, _svcTimeout);
						}
						catch(System.ServiceProcess.TimeoutException) {
							_logger.WriteEntry(LogLevel.Warning, Properties.Resources.ErrTimeSvcTO, 
								_svcControl.ServiceName, "start");
							return OpResult.Failed;
						}

						# endregion
					}
					else {
						_logger.WriteEntry(LogLevel.Information,
							Properties.Resources.ErrTimeSvcNotStopped, _svcControl.ServiceName);
					}
				}
				# endregion

				// Success also covers the cases where nothing was done because the service was not
				// in the required state.
				return OpResult.Success;
			}
		}

		/// <summary>
		/// Reads the four time service keys into a new settings object, keeping its defaults for
		/// any value that is missing or out of range. Registry DWORDs come back as int and are cast
		/// to uint, so a stored -1 reads as 4294967295. The result is Error if any value is missing
		/// or zero, though an unrecognized Type string still counts as present.
		/// </summary>
		public OpResult ReadFromRegistry(out MileRiaSettings config) {
			object[] values;
			int flag;
			uint inter;
			uint negCorrection;
			uint posCorrection;
			string peers;
			string mode;
			int clientEnab;
			int serverEnab;

			values = this.ReadValuesFromKey(Registry.LocalMachine, KEY_CONFIG, VAL_ANNOUNCEFLAGS,
				VAL_MAXNEGPHASECORRECTION, VAL_MAXPOSPHASECORRECTION);
			flag = this.GetValue<int>(values[0], -1);
			negCorrection = (uint)this.GetValue<int>(values[1], 0);
			posCorrection = (uint)this.GetValue<int>(values[2], 0);

			values = this.ReadValuesFromKey(Registry.LocalMachine, KEY_PARAMS,
				VAL_NTPSERVER, VAL_TYPE);
			peers = this.GetValue<string>(values[0], null);
			mode = this.GetValue<string>(values[1], null);

			values = this.ReadValuesFromKey(Registry.LocalMachine, KEY_CLIENT, 
				VAL_ENABLED, VAL_SPECIALPOLLINTERVAL);
			clientEnab = this.GetValue<int>(values[0], -1);
			inter = (uint)this.GetValue<int>(values[1], 0);

			values = this.ReadValuesFromKey(Registry.LocalMachine, KEY_SERVER, VAL_ENABLED);
			serverEnab = this.GetValue<int>(values[0], -1);

			values = null;

			config = new MileRiaSettings();
			config.IsClient = clientEnab > 0;
			config.IsServer = serverEnab > 0;
			// Only 0 to 15 are accepted: a stored 10 is cast directly, while 16 or more leaves
			// Announce at its default.
			if(flag > -1 && flag < 16) {
				config.Announce = (AnnounceFlags)flag;
			}
			if(inter > 0) {
				config.SpecialPollInterval = inter;
			}
			if(negCorrection > 0) {
				config.MaxNegativePhaseCorrection = negCorrection;
			}
			if(posCorrection > 0) {
				config.MaxPositivePhaseCorrection = posCorrection;
			}
			if(!String.IsNullOrEmpty(mode) && Enum.IsDefined(typeof(SyncType), mode)) {
				config.Synchronization = (SyncType)Enum.Parse(typeof(SyncType), mode);
			}
			// peers is passed to TimeServer.Parse even when it is null.
			config.TimeServers = TimeServer.Parse(peers);

			return flag == -1 || clientEnab == -1 || serverEnab == -1 || inter == 0 ||
				negCorrection <= 0 || posCorrection <= 0 || String.IsNullOrEmpty(mode) || peers == null ?
				OpResult.Error : OpResult.Success;
		}

		/// <summary>
		/// Returns defaultValue for null or for a value of another type, such as a string read
		/// where an int is expected.
		/// </summary>
		private T GetValue<T>(object value, T defaultValue) {
			if(value == null || !(value is T)) {
				return defaultValue;
			}

			return (T)value;
		}

		/// <summary>
		/// The result always has one slot per name. Slots stay null when the key is missing or
		/// unreadable, or when an exception stops the loop, in which case earlier slots keep their
		/// values. A missing key is not logged, because OpenSubKey then returns null without
		/// throwing.
		/// </summary>
		private object[] ReadValuesFromKey(RegistryKey root, String keyName, params String[] valueNames) {
			object[] values = new object[valueNames.Length];
			RegistryKey key = null;

			try {
				key = root.OpenSubKey(keyName);
			}
			catch(SecurityException ex) {
				_logger.WriteEntry(LogLevel.Error, 
					Properties.Resources.ErrRegOpenKeyRead, root.Name, keyName, ex.Message, Environment.NewLine);
			}

			if(key != null) {
				try {
					for(int i = 0; i < values.Length; i++) {
						values[i] = key.GetValue(valueNames[i]);
					}
				}
				catch(SecurityException) {
					_logger.WriteEntry(LogLevel.Warning, 
						Properties.Resources.ErrRegKeyReadPerms, key.Name);
				}
				catch(IOException) {
					_logger.WriteEntry(LogLevel.Warning,
						Properties.Resources.ErrRegKeyReadDeleted, key.Name);
				}
				catch(UnauthorizedAccessException) {
					_logger.WriteEntry(LogLevel.Warning,
						Properties.Resources.ErrRegKeyReadNoRights, key.Name);
				}
				finally {
					// Once opened, the key is closed on every path.
					key.Close();
					key = null;
				}
			}

			return values;
		}

		/// <summary>
		/// Writes the settings back to the same four keys the read uses, reusing one dictionary
		/// that is cleared between keys. uint values are cast to int for DWORD storage, so
		/// 4294967295 is written as -1 with the same bits. The result combines the Config,
		/// Parameters and NtpClient writes.
		/// </summary>
		public OpResult WriteToRegistry(MileRiaSettings config) {
			Dictionary<String, object> dict = new Dictionary<String,object>(3);
			bool result = true;

			dict[VAL_ANNOUNCEFLAGS] = (int)config.Announce;
			dict[VAL_MAXNEGPHASECORRECTION] = (int)config.MaxNegativePhaseCorrection;
			dict[VAL_MAXPOSPHASECORRECTION] = (int)config.MaxPositivePhaseCorrection;
			result &= this.WriteValuesToKey(Registry.LocalMachine, KEY_CONFIG, dict);

			dict.Clear();
			dict[VAL_NTPSERVER] = TimeServer.TimeServersToString(config.TimeServers);
			dict[VAL_TYPE] = config.Synchronization.ToString();
			result &= this.WriteValuesToKey(Registry.LocalMachine, KEY_PARAMS, dict);

			dict.Clear();
			dict[VAL_ENABLED] = config.IsClient ? 1 : 0;
			dict[VAL_SPECIALPOLLINTERVAL] = (int)config.SpecialPollInterval;
			result &= this.WriteValuesToKey(Registry.LocalMachine, KEY_CLIENT, dict);

			dict.Clear();
			dict[VAL_ENABLED] = config.IsServer ? 1 : 0;
			this.WriteValuesToKey(Registry.LocalMachine, KEY_SERVER, dict);

			return result ? OpResult.Success : OpResult.Error;
		}

		/// <summary>
		/// Opens the key for writing; a missing key or a refused open returns false with nothing
		/// written. Ints are stored as DWORD, longs as QWORD and strings as String; other types are
		/// logged and skipped without making the result false. A null value throws on GetType, ends
		/// in the general catch and returns false after the earlier pairs were written.
		/// </summary>
		private bool WriteValuesToKey(RegistryKey root, String keyName, IDictionary<String, object> values) {
			RegistryKey key = null;
			bool result = false;

			try {
				key = root.OpenSubKey(keyName, true);
			}
			catch(SecurityException ex) {
				_logger.WriteEntry(LogLevel.Error, 
					Properties.Resources.ErrRegOpenKeyWrite, root.Name, keyName, ex.Message, Environment.NewLine);
			}
			
			if(key != null) {
				try {
					foreach(KeyValuePair<String,object> pair in values) {
						if(pair.Value is int) {
							key.SetValue(pair.Key, pair.Value, RegistryValueKind.DWord);
						}
						else if(pair.Value is long) {
							key.SetValue(pair.Key, pair.Value, RegistryValueKind.QWord);
						}
						else if(pair.Value is String) {
							key.SetValue(pair.Key, pair.Value, RegistryValueKind.String);
						}
						else {
							_logger.WriteEntry(LogLevel.Warning, Properties.Resources.WrnRegUnexpectedType,
								pair.Key, pair.Value.GetType(), pair.Value);
						}
					}

					result = true;
				}
				catch(UnauthorizedAccessException) {
					_logger.WriteEntry(LogLevel.Warning,
						Properties.Resources.ErrRegKeyReadOnly, key.Name);
				}
				catch(SecurityException) {
					_logger.WriteEntry(LogLevel.Warning,
						Properties.Resources.ErrRegKeyWritePerms, key.Name);
				}
				catch(Exception ex) {
					_logger.WriteEntry(LogLevel.Error,
						Properties.Resources.ErrRegUnexpected, ex);
				}
				finally {
					key.Close();
					key = null;
				}
			}

			return result;
		}

		/// <summary>
		/// Refuses and returns false while any session is open. Otherwise it stops the timer and
		/// session checks, sets the pending flag that makes the static session calls answer
		/// ShutdownPending, and hands the delay to a pool thread so the caller, which may be the
		/// timer thread, returns at once.
		/// </summary>
		public bool Shutdown() {
			if(_sessionManager.SessionCount <= 0) {
				_autoShutdownTimer.Enabled = false;
				_sessionManager.Stop();

				Interlocked.Exchange(ref _shutdownPending, 1);
				ThreadPool.QueueUserWorkItem(ShutdownWaitMethod);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Espera fins que el servei es tanque.
		/// </summary>
		/// <returns><b>True</b> si el servei finalitza però mai es tanca el programa.<para></para>
		/// En cas contrari s'espera indefinidament mentre no es tanque.</returns>
		public bool Wait() {
			// Blocks with no timeout until ShutdownWaitMethod signals, so it never returns false.
			return _shutdownEvent.WaitOne();
		}

		private void ShutdownWaitMethod(Object data) {
			// Sleeps for ShutdownDelay on the pool thread, for example 5 seconds when 5 is
			// configured, before releasing Wait.
			Thread.Sleep(_shutdownDelay);
			_shutdownEvent.Set();
		}

		#endregion
	}
}
