using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Elledor.Common.Time.Desktop.Utility {

    #region TimeServer
    /// <summary>
    /// Indicates the type of a NTP time server.
    /// </summary>
    [Flags]
    public enum NtpServerType : ushort {
        /// <summary>
        /// Zero means no flags, so ToString writes just the address.
        /// </summary>
        None = 0,

        /// <summary>
        /// Indicates that the server needs a special poll interval.
        /// </summary>
        SpecialInterval = 0x0001,

        /// <summary>
        /// Indicates that the server should only be used when no other servers are available.
        /// </summary>
        UseAsFallbackOnly = 0x0002,

        /// <summary>
        /// Indicates that the server runs symmetric active NTP.
        /// </summary>
        SymmetricActive = 0x0004,

        /// <summary>
        /// Indicates that the server acts as a NTP client only.
        /// </summary>
        Client = 0x0008,
    }

    /// <summary>
    /// Represents a NTP time server.
    /// </summary>
    [Serializable]
    public struct TimeServer {
        string _address;
        NtpServerType _serverType;

        /// <summary>
        /// Gets or sets the address of the time server.
        /// </summary>
        public string Address {
            get { return this._address; }
            set { this._address = value; }
        }

        /// <summary>
        /// Gets or sets the type of the time server.
        /// </summary>
        public NtpServerType ServerType {
            get { return this._serverType; }
            set { this._serverType = value; }
        }

        /// <summary>
        /// Converts this time server to its <see cref="System.String"/> equivalent.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that contains the server name and usage flags.</returns>
        public override string ToString() {
            // Throws NullReferenceException for a default instance whose address is null; the
            // capacity is only a hint.
            var str = new StringBuilder(_address.Length + 5);
            str.Append(_address);

            //NtpServerType.None is equal to zero, thus we can simply combine
            //the usage flags into one value or 0 if ServerType is None.
            if (_serverType != NtpServerType.None) {
                str.Append(",0x");
                // Lowercase hex without padding, e.g. SpecialInterval | Client (0x0009) gives
                // "host,0x9" and 0x000C gives "host,0xc".
                str.Append(((ushort)_serverType).ToString("x1"));
            }

            return str.ToString();
        }

        /// <summary>
        /// Converts a list of NTP time servers to its <see cref="System.String"/> equivalent.
        /// </summary>
        /// <param name="servers">The list to convert.</param>
        /// <returns>A <see cref="System.String"/> that contains the servers.</returns>
        public static string TimeServersToString(TimeServer[] servers) {
            var list = new StringBuilder();
            // Servers are joined with single spaces, the same delimiter Parse splits on, so the
            // output round-trips; a null array throws.
            for (int i = 0; i < servers.Length; i++) {
                if (i > 0) list.Append(' ');
                list.Append(servers[i]);
            }
            return list.ToString();
        }


        /// <summary>
        /// Parses a list of NTP time servers from a <see cref="System.String"/>.
        /// </summary>
        /// <param name="serverList">The string to parse.</param>
        /// <returns>A list containing the NTP time servers.</returns>
        public static TimeServer[] Parse(string serverList) {
            // Allow empty strings and return an empty array in that case.
            if (String.IsNullOrEmpty(serverList))
                return new TimeServer[0];

            // Split string to servers delimited by whitespace, note that the server names are
            // capture group #1 in a subpattern that defines the actual matches, while the delimiter
            // match is a subpattern that matches the zero width lookahead assertion either after
            // whitespace or the end of the string.
            var timeServers = Regex.Matches(serverList, @"(\S+(?=(\s|\Z)))");
            // Each match becomes one entry, so duplicates are kept and ordering follows the input
            // text.
            var servers = new TimeServer[timeServers.Count];

            // Process each match to create a TimeServer entry ...
            for (int i = 0; i < timeServers.Count; i++) {
                var match = timeServers[i];

                // Split address and usage bit mask
                var parts = match.Value.Split(new[] { ',' }, 2);
                servers[i] = default(TimeServer);
                servers[i].Address = parts[0];

                // Try to parse numeric type modifier (expected to be in hex format)
                ushort type;
                // Flags require a lowercase "0x" prefix and a value under 16; "host,0x3" gives
                // SpecialInterval | UseAsFallbackOnly, while "host,0x10" or "host,3" leave the
                // type None but keep the address.
                if (parts.Length > 1 && parts[1].StartsWith("0x") && UInt16.TryParse(parts[1].Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out type) && type >= 0 && type < 16)
                    servers[i].ServerType = (NtpServerType)type;
            }

            return servers;
        }
    }
    #endregion

    #region BitFlags & Enumerations

    #region SyncType
    /// <summary>
    /// Specifies the synchronization behavior of the Time Service running on a machine.
    /// </summary>
    public enum SyncType {
        /// <summary>
        /// No synchronization.
        /// </summary>
        NoSync = 0,

        /// <summary>
        /// W32Time service uses NTP to synchronize time on local NTP server, and the NTP 
        /// server synchronizes time across the domain. For domain-member computers, 
        /// NTP can be used by any installed network card for time synchronization 
        /// within and outside of the domain. For non-domain member computers, 
        /// NTP can be used by any installed network card for time synchronization.
        /// </summary>
        NTP = 1,

        /// <summary>
        /// W32Time service uses the domain hierarchy for time synchronization. 
        /// Use of the time synchronization hierarchy constitutes the current default behavior.
        /// </summary>
        NT5DS = 2,

        /// <summary>
        /// W32Time service tries to use either time synchronization by the domain hierarchy or 
        /// NTP over UDP port 123. If neither can be used, the time is locally determined.
        /// </summary>
        AllSync = 3,
        // cspell:ignore AllSync
    }
    #endregion

    #region AnnounceFlags
    /// <summary>
    /// Specifies whether servers are reliable time sources and accurate to within one microsecond.
    /// </summary>
    [Flags]
    public enum AnnounceFlags {
        /// <summary>
        /// The computer can never be used as a time source for another computer.
        /// </summary>
        NoTimeServer = 0x00,

        /// <summary>
        /// The computer can be used as a time source for other computers regardless of whether it is properly synchronized to a reliable time source.
        /// </summary>
        AlwaysTimeServer = 0x01,

        /// <summary>
        /// The computer can be used as a time source for other computers when it has been properly synchronized to a reliable time source, otherwise it denies time service to clients.
        /// </summary>
        AutoTimeServer = 0x02,

        /// <summary>
        /// Indicates that the server has been configured to always synchronize with a reliable time source or if it is a domain controller that is authoritative in the domain (the PDC Emulator service is online). When the <see cref="AlwaysReliable"/> bit is set, the LocalClockDispersion is set to 16 seconds, whereas when the <see cref="AutoReliable"/> bit is set, the LocalClockDispersion is at most 1 second.
        /// </summary>
        AlwaysReliable = 0x04,

        /// <summary>
        /// Indicates that the server has been actively synchronized to a known reliable time source or is a domain controller that is authoritative in the domain (the PDC Emulator service is online).
        /// </summary>
        AutoReliable = 0x08,
    }
    #endregion

    #endregion
}
