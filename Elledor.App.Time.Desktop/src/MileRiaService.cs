/*
 * Exposes the time-service settings and controls to remote callers. All state lives in the static
 * BackgroundService. Every method that takes a session id, other than EndSession, first looks the
 * session up with GetSessionStatus. On success it stamps LastSeen with the current UTC time and
 * calls Release before returning. SetConfiguration changes only the session's in-memory Settings.
 * RefreshConfiguration reloads them from the registry, and CommitConfiguration writes them back.
 */
namespace Elledor.App.Time.Desktop {
    using System;
    using Elledor.Common.Time.Desktop;
    using Elledor.Common.Time.Desktop.Contracts;
    using Elledor.Common.Time.Desktop.Utility;

    /// <summary>
    /// Deriving from MarshalByRefObject lets callers in another application domain invoke these
    /// methods through a proxy, so the work runs where BackgroundService lives.
    /// </summary>
    internal sealed class MileRiaService : MarshalByRefObject, IMileRiaService {
        /// <summary>
        /// Returns Guid.Empty when the background service is not initialized, is shutting down, or
        /// the lookup fails, so callers must treat Guid.Empty as failure.
        /// </summary>
        public Guid BeginSession(String applicationId) {
            if (BackgroundService.IsInitialized && !BackgroundService.Current.IsShutdownPending) {
                var status = BackgroundService.GetSessionStatus(Guid.Empty, applicationId);

                if (status.Result == OpResult.Success) {
                    // The session is released before its id is handed out; every later call looks
                    // it up again by that id.
                    status.Session.Release();
                    return status.Session.Id;
                }
            }

            return Guid.Empty;
        }

        public OpResult EndSession(Guid sessionId) {
            // Closing needs no prior lookup, so LastSeen is not stamped here.
            return BackgroundService.CloseSession(sessionId).Result;
        }

        public OpResult GetConfiguration(Guid sessionId, out MileRiaSettings configuration) {
            var status = BackgroundService.GetSessionStatus(sessionId, null);

            if (status.Result == OpResult.Success) {
                configuration = status.Session.Settings;
                status.Session.LastSeen = DateTime.UtcNow;
                status.Session.Release();
            } else {
                // On failure the out value is the default MileRiaSettings, so callers should check
                // the returned OpResult before using it.
                configuration = default(MileRiaSettings);
            }

            return status.Result;
        }

        public OpResult SetConfiguration(Guid sessionId, MileRiaSettings configuration) {
            var status = BackgroundService.GetSessionStatus(sessionId, null);

            if (status.Result == OpResult.Success) {
                // Replaces only the session's copy; the registry is untouched until
                // CommitConfiguration.
                status.Session.Settings = configuration;
                status.Session.LastSeen = DateTime.UtcNow;
                status.Session.Release();
            }

            return status.Result;
        }

        public OpResult RefreshConfiguration(Guid sessionId) {
            var status = BackgroundService.GetSessionStatus(sessionId, null);

            if (status.Result == OpResult.Success) {
                status.Session.LastSeen = DateTime.UtcNow;

                MileRiaSettings configuration;
                // LastSeen is already stamped when this runs. A failed read leaves Settings
                // unchanged, and the read's result is returned instead of the lookup's.
                var result = BackgroundService.Current.ReadFromRegistry(out configuration);

                if (result == OpResult.Success) {
                    status.Session.Settings = configuration;
                }

                // Release runs whether or not the registry read succeeded.
                status.Session.Release();
                return result;
            }

            return status.Result;
        }

        public OpResult ClearConfiguration(Guid sessionId) {
            var status = BackgroundService.GetSessionStatus(sessionId, null);

            if (status.Result == OpResult.Success) {
                status.Session.Settings.SetDefaults();
                status.Session.LastSeen = DateTime.UtcNow;
                status.Session.Release();
            }

            return status.Result;
        }

        public OpResult CommitConfiguration(Guid sessionId) {
            var status = BackgroundService.GetSessionStatus(sessionId, null);

            if (status.Result == OpResult.Success) {
                status.Session.LastSeen = DateTime.UtcNow;
                // Writes the session's current Settings and returns the write's result rather than
                // the lookup's.
                var result = BackgroundService.Current.WriteToRegistry(status.Session.Settings);
                status.Session.Release();
                return result;
            }

            return status.Result;
        }

        public OpResult Ping(Guid sessionId) {
            var status = BackgroundService.GetSessionStatus(sessionId, null);

            // A successful lookup only stamps LastSeen and changes nothing else.
            if (status.Result == OpResult.Success) {
                status.Session.LastSeen = DateTime.UtcNow;
                status.Session.Release();
            }

            return status.Result;
        }

        public OpResult StartTimeService(Guid sessionId) {
            var status = BackgroundService.GetSessionStatus(sessionId, null);

            if (status.Result == OpResult.Success) {
                status.Session.LastSeen = DateTime.UtcNow;
                // The session is released before ControlW32Time runs. If the lookup fails, its
                // result is returned and the time service is not touched.
                status.Session.Release();

                return BackgroundService.Current.ControlW32Time(W32TimeControl.Start);
            } else {
                return status.Result;
            }
        }

        public OpResult StopTimeService(Guid sessionId) {
            var status = BackgroundService.GetSessionStatus(sessionId, null);

            if (status.Result == OpResult.Success) {
                status.Session.LastSeen = DateTime.UtcNow;
                status.Session.Release();

                return BackgroundService.Current.ControlW32Time(W32TimeControl.Stop);
            } else {
                return status.Result;
            }
        }

        public OpResult RestartTimeService(Guid sessionId) {
            var status = BackgroundService.GetSessionStatus(sessionId, null);

            if (status.Result == OpResult.Success) {
                status.Session.LastSeen = DateTime.UtcNow;
                status.Session.Release();

                return BackgroundService.Current.ControlW32Time(W32TimeControl.Restart);
            } else {
                return status.Result;
            }
        }

        public OpResult ShutdownService() {
            // Needs no session id; a false return from Shutdown becomes OpResult.Failed.
            if (!BackgroundService.Current.Shutdown()) {
                return OpResult.Failed;
            }

            return OpResult.Success;
        }

        public OpResult GetTimeServiceStatus(Guid sessionId, out TimeServiceStatus result) {
            var status = BackgroundService.GetSessionStatus(sessionId, null);

            if (status.Result == OpResult.Success) {
                status.Session.LastSeen = DateTime.UtcNow;
                status.Session.Release();
                // The status is read after Release; if the lookup fails, result is Unknown and the
                // lookup's code is returned.
                result = BackgroundService.Current.GetW32TimeStatus();
            } else {
                result = TimeServiceStatus.Unknown;
            }

            return status.Result;
        }
    }
}
