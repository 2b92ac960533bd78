using System;
using System.Security;
using System.Xml.Serialization;
using Elledor.Common.Time.Desktop.Contracts;

namespace Elledor.Common.Time.Desktop.Utility {
    #region MileRiaSettings
    /// <summary>
    /// Provides settings to be applied to the local machine.
    /// </summary>
    [Serializable]
    public struct MileRiaSettings {
        /// <summary>
        /// Special value for <see cref="MaxNegativePhaseCorrection"/> and 
        /// <see cref="MaxPositivePhaseCorrection"/> to indicate that the correction 
        /// should always be used.
        /// </summary>
        /// <remarks>
        /// Note: when either maximum correction is infinite, <b>both</b> must be set to 
        /// infinite, otherwise we receive <see cref="OpResult.Error"/> as a result.
        /// </remarks>
        public const uint ALWAYS_CORRECT = 0xFFFFFFFF; //uint.MaxValue;

        /// <summary>
        /// Stays a struct, so copies are independent, except TimeServers, whose array is shared
        /// between copies.
        /// </summary>
        bool _isClient;
        bool _isServer;
        uint _pollInterval;
        uint _maxPosPhaseCorrection;
        uint _maxNegPhaseCorrection;
        SyncType _synchronization;
        AnnounceFlags _announce;
        /// <summary>
        /// Null in a default instance; only SetDefaults assigns an empty array.
        /// </summary>
        TimeServer[] _timeServers;

        /// <summary>
        /// Gets or sets the type of the synchronization procedure.
        /// </summary>
        public SyncType Synchronization {
            get { return this._synchronization; }
            set { this._synchronization = value; }
        }

        /// <summary>
        /// Gets a sets the reliability bitfield for this machine.
        /// </summary>
        public AnnounceFlags Announce {
            get { return this._announce; }
            set { this._announce = value; }
        }

        /// <summary>
        /// Gets or sets the list of NTP time servers that should be used.
        /// </summary>
        public TimeServer[] TimeServers {
            get { return this._timeServers; }
            set { this._timeServers = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this machine is a NTP client.
        /// </summary>
        /// <value><see langword="true"/> if this machine is a client; otherwise, <see langword="false"/>.</value>
        public bool IsClient {
            get { return this._isClient; }
            set { this._isClient = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this machine is a NTP server.
        /// </summary>
        /// <value><see langword="true"/> if this machine is a server; otherwise, <see langword="false"/>.</value>
        public bool IsServer {
            get { return this._isServer; }
            set { this._isServer = value; }
        }

        /// <summary>
        /// Gets or sets the poll interval (in seconds) for this machine.
        /// </summary>
        /// <value>The time in seconds between each poll.</value>
        public uint SpecialPollInterval {
            get { return this._pollInterval; }
            set { this._pollInterval = value; }
        }

        /// <summary>
        /// Gets or sets the maximum positive time corrections (in seconds).
        /// </summary>
        /// <remarks>If zero, then the maximum amount of correction is zero seconds. 
        /// Set to the value to 4294967295 if you do not want to limit the maximum 
        /// amount of correction to any positive new time. No other values are valid.</remarks>
        public uint MaxPositivePhaseCorrection {
            get { return this._maxPosPhaseCorrection; }
            set { this._maxPosPhaseCorrection = value; }
        }

        /// <summary>
        /// Gets or sets the maximum negative time corrections (in seconds).
        /// </summary>
        /// <remarks>If zero, then the maximum amount of correction is zero seconds. 
        /// Set to the value to 4294967295 if you do not want to limit the maximum 
        /// amount of correction to any negative new time. No other values are valid.</remarks>
        public uint MaxNegativePhaseCorrection {
            get { return this._maxNegPhaseCorrection; }
            set { this._maxNegPhaseCorrection = value; }
        }




        /// <summary>
        /// Initializes all values to the default WinTime settings.
        /// </summary>
        public void SetDefaults() {
            this._isClient = true;
            this._isServer = false;
            // Poll interval of 900 seconds, that is 15 minutes.
            this._pollInterval = 900;
            // Both limits are one hour, so neither is ALWAYS_CORRECT and the remark requiring both
            // limits to be infinite together does not apply.
            this._maxNegPhaseCorrection = 3600;
            this._maxPosPhaseCorrection = 3600;
            this._synchronization = SyncType.NTP;
            // Combined value 0x02 | 0x08 = 0x0A.
            this._announce = AnnounceFlags.AutoTimeServer | AnnounceFlags.AutoReliable;
            this._timeServers = new TimeServer[0];
        }
    }
    #endregion
}
