using System;
using Elledor.Common.Time.Desktop.Utility;

namespace Elledor.Common.Time.Desktop.Contracts {
    /// <summary>
    /// Represents a service to configure and control the MileRia Service.
    /// </summary>
    /// <changelog date="2013-08-09" version="1.1.92">
    /// • Renamed WinTimeService interface to IMileRiaService.
    /// </changelog>
    /// <remarks>
    /// This interface can be either used remotely with .NET Remoting or locally.
    /// All methods should return an instance of <see cref="OpResult"/> to indicate the success of the operation.
    /// However it also can try to communicate errors through a MileRiaServiceException if the 
    /// caller has full trust on the local AppDomain.
    /// </remarks>
    public interface IMileRiaService {
        #region session management
        /// <summary>
        /// Begins a client session with this instance of <see cref="IMileRiaService"/>.
        /// </summary>
        /// <param name="applicationId">A unique identificator of the client application.</param>
        /// <returns>The ID of the session that has been started.</returns>
        Guid BeginSession(string applicationId);

        /// <summary>
        /// Ends all public operations on this session. However, the actual settings that
        /// have been applied to this machine will not be reverted.
        /// </summary>
        /// <param name="sessionId">The session to end.</param>
        /// <returns>The <see cref="OpResult"/> of this operation.</returns>
        /// <seealso cref="IMileRiaService.BeginSession"/>
        OpResult EndSession(Guid sessionId);
        #endregion

        #region configuration management
        /// <summary>
        /// Gets the current configuration of the local machine.
        /// </summary>
        /// <param name="sessionId">The session ID of the requesting client.</param>
        /// <param name="configuration">If the operation is not completed with a <see cref="OpResult.Success"/>, the specified configuration will be <see cref="MileRiaSettings.SetDefaults"/>.</param>
        /// <returns>The <see cref="OpResult"/> of this operation.</returns>
        OpResult GetConfiguration(Guid sessionId, out MileRiaSettings configuration);

        /// <summary>
        /// Applies the provided configuration to the machine.
        /// </summary>
        /// <param name="sessionId">The session ID of the requesting client.</param>
        /// <param name="configuration">The configuration to apply.</param>
        /// <returns>The <see cref="OpResult"/> of this operation.</returns>
        OpResult SetConfiguration(Guid sessionId, MileRiaSettings configuration);

        /// <summary>
        /// Refreshes the current configuration of the machine and notifies the NtpClient
        /// that the configuration has changed, so it can be applied.
        /// </summary>
        /// <param name="sessionId">The session ID of the requesting client.</param>
        /// <returns>The <see cref="OpResult"/> of this operation.</returns>
        OpResult RefreshConfiguration(Guid sessionId);

        /// <summary>
        /// Clears the configuration with defaults and notifies the NtpClient
        /// that the configuration has changed, so it can be applied.
        /// </summary>
        /// <param name="sessionId">The session ID of the requesting client.</param>
        OpResult ClearConfiguration(Guid sessionId);

        /// <summary>
        /// Commits the current configuration to the registry and tells the WinTimeService
        /// to reload the settings from the registry.
        /// </summary>
        /// <param name="sessionId">The session ID of the requesting client.</param>
        /// <returns>The <see cref="OpResult"/> of this operation.</returns>
        OpResult CommitConfiguration(Guid sessionId);
        #endregion

        #region service management
        /// <summary>
        /// Pings this instance of <see cref="IMileRiaService"/>.
        /// </summary>
        /// <param name="sessionId">The session ID of the requesting client.</param>
        /// <returns><see cref="OpResult.SessionTimedOut"/> if the session has timed out or the service in not initialized right; otherwise <see cref="OpResult.Success"/>.</returns>
        OpResult Ping(Guid sessionId);

        /// <summary>
        /// Starts the WinTimeService.
        /// </summary>
        /// <param name="sessionId">The session ID of the requesting client.</param>
        /// <returns>The result of the operation.</returns>
        OpResult StartTimeService(Guid sessionId);

        /// <summary>
        /// Stops the WinTimeService.
        /// </summary>
        /// <param name="sessionId">The session ID of the requesting client.</param>
        /// <returns>The result of the operation.</returns>
        OpResult StopTimeService(Guid sessionId);

        /// <summary>
        /// Restarts the WinTimeService.
        /// </summary>
        /// <param name="sessionId">The session ID of the requesting client.</param>
        /// <returns>The result of the operation.</returns>
        OpResult RestartTimeService(Guid sessionId);

        /// <summary>
        /// Shuts down the remoting service and unregisters all components.
        /// </summary>
        /// <returns>The <see cref="OpResult"/> of this operation.</returns>
        OpResult ShutdownService();
        /// <summary>
        /// Checks whether the windows time service is running. 
        /// If not it tries to start it.
        /// </summary>
        /// <exception cref="MileRiaServiceException">No matching WinTimeService component has been installed, or the service could not be started]</exception>
        OpResult GetTimeServiceStatus(Guid sessionId, out TimeServiceStatus status);
        #endregion
    }
    #region OpResult
    /// <summary>
    /// Indiciates the result of an operation in the <see cref="IMileRiaService"/> interface. 
    /// </summary>
    public enum OpResult {
        /// <summary>
        /// An unspecified operation has completed (partially) successful.
        /// </summary>
        Success,
        /// <summary>
        /// An unspecified operation has failed.
        /// </summary>
        Failed,
        /// <summary>
        /// An error occured while calling an underlying service or assembly.
        /// </summary>
        Error,
        /// <summary>
        /// The specified session does not exist; it has been ended by the client or the service.
        /// </summary>
        SessionEnded,
        /// <summary>
        /// The specified session has ended due to inactivity.
        /// During the session period, no public method on the <see cref="IMileRiaService"/> interface has been called.
        /// To retain existing sessions you should frequently call <see cref="IMileRiaService.Ping"/> or <see cref="IMileRiaService.GetTimeServiceStatus"/>.<br />
        /// This operation result might be seen when pinging the service or while calling any other method.
        /// </summary>
        SessionTimedOut,
        /// <summary>
        /// A virtual TimeService instance is not properly initialized by the local configuration.
        /// Currently TimeService acts as a singleton, so there's only one instance shared across the 
        /// whole application, which cannot be initialized with the local configuration.
        /// </summary>
        NotInitialized,
        /// <summary>
        /// Shutdown of all remoting operations has been started, the service is going to be stopped.
        /// </summary>
        ShutdownPending
    }
    #endregion

    #region TimeServiceStatus
    /// <summary>
    /// Lists all possible states the timeservice might be in.
    /// Some of them are not typical for the SERVICE_STATUS structure.
    /// </summary>
    public enum TimeServiceStatus {
        /// <summary>
        /// Indiciates that the service is currently running.
        /// </summary>
        Running,
        /// <summary>
        /// Indiciates that the service is currently paused.
        /// </summary>
        Paused,
        /// <summary>
        /// Indiciates that the service is currently stopped.
        /// </summary>
        Stopped,
        /// <summary>
		/// Indicates that the status of the service could not be requested
		/// or that the service has a status other than listed above.
		/// </summary>
        Unknown
    }
    #endregion
    #region StartupResult
    /// <summary>
    /// Lists all possible results of a startup operation.
    /// </summary>
    public enum StartupResult {
        /// <summary>
        /// Indicates that the startup procedure succeeded and the 
        /// server application is ready to enter the message loop.
        /// </summary>
        Success,
        /// <summary>
        /// Indicates that registering the remoting channel or the
        /// name service object failed. Further information regarding 
        /// the failure should be tracked in the local file system.
        /// </summary>
        RemotingInitError,
        /// <summary>
        /// Indicates that a service application is already using
        /// the log file and only one instance is allowed at a time.
        /// </summary>
        AlreadyRunning,
        /// <summary>
        /// Indicates that the startup operation failed at creating
        /// the mutex for exclusive access to the log file.
        /// </summary>
        MutexError
    }
    #endregion
}
