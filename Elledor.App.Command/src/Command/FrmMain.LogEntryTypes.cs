/*
 * Sends outgoing commands and receives incoming messages for the main form, and tracks which log
 * entry types are currently allowed. Outgoing commands are wrapped in an XML envelope and passed
 * to graceInterface. Every incoming message goes to the device status handler. Both paths catch
 * all exceptions and write them to Trace, so callers never see a failure. The nested
 * LogEntryTypeManager loads every log entry type once, can look each one up by enum or by code,
 * and keeps a separate allowed-type filter whose two dictionaries are always updated together.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Linq;
using Elledor.App.Command.Conduit;
using Elledor.App.Common;
using Elledor.App.GraceInterface;
using Elledor.Common.ScanHandling;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.UIControls.Windows.Forms;

#pragma warning disable 1591

namespace Elledor.App.Command
{
    public partial class FrmMain : Form, IUIDestination, IUISource, ICommonScanDestination
    {
        /// <summary>
        /// Both paths resolve under the machine-wide common application data folder, so all users
        /// of the machine share the same files.
        /// </summary>
        private static string PROXY_FILE = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Telrivio\Command\ProxySet.xml");
        private static string GRACE_CONFIG_FILE = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Telrivio\Command\GraceConfig.xml");

        /// <summary>
        /// Nests the caller's command inside Envelope/Body/Command and tags it with the group, the
        /// user and a new command ID before sending. A failed send is only traced, so the caller is
        /// never told about it.
        /// </summary>
        void OutgoingCommandHandler(XElement command, string groupID, string userID)
        {
            try
            {
                // Format "D" gives the hyphenated 36-character GUID form. Each call makes a new
                // ID, so two sends of the same command element can still be told apart.
                var commandID = Guid.NewGuid().ToString("D");
                var message = new XElement("Envelope",
                                           new XElement("Type", "Command Request"),
                                           new XElement("Body",
                                                        new XElement("Command", new XAttribute("Group", groupID), new XAttribute("UserID", userID), new XAttribute("CommandID", commandID),
                                                                     command)));
                this.graceInterface.SendMessage(message);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[" + ex.GetType() + "]: " + ex.Message);
            }
        }

        void IncomingMessageHandler(XElement message)
        {
            try
            {
                this.HandleDeviceStatusMessage(message);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[" + ex.GetType() + "]: " + ex.Message);
            }
        }

        #region LogEntryTypeManager

        /// <summary>
        /// Holds the complete set of log entry types in two fixed lookups, by enum and by code.
        /// Alongside them is a filter, stored as two mutable dictionaries keyed the same way. The
        /// filter methods must change both dictionaries together, or the enum and code answers from
        /// IsAllowed will disagree.
        /// </summary>
        private sealed class LogEntryTypeManager : IEnumerable<LogEntryType>
        {
            readonly IDictionary<Enum_LogEntryTypes, LogEntryType> _entryTypes;
            readonly IDictionary<string, LogEntryType> _entryTypesByCode;

            readonly IDictionary<Enum_LogEntryTypes, LogEntryType> _filter;
            readonly IDictionary<string, LogEntryType> _filterByCode;

            public LogEntryTypeManager()
            {
                var referenceTable = new ReferenceTable();
                try
                {
                    _entryTypes = referenceTable.GetLogEntryTypes(true);
                }
                finally
                {
                    // The finally block releases the reference DataTable even when
                    // GetLogEntryTypes throws.
                    referenceTable.DataTable.Dispose();
                }
                // The filter starts as a full copy of the master table, so every type is allowed
                // until ResetFilter or RemoveAllowedType narrows it. If two types share a code,
                // the later one silently replaces the earlier one in both by-code dictionaries.
                _filter = new Dictionary<Enum_LogEntryTypes, LogEntryType>(_entryTypes.Count);
                _entryTypesByCode = new Dictionary<string, LogEntryType>(_entryTypes.Count);
                _filterByCode = new Dictionary<string, LogEntryType>(_entryTypes.Count);

                foreach (var pair in _entryTypes)
                {
                    _filter[pair.Key] = pair.Value;
                    _entryTypesByCode[pair.Value.Code] = pair.Value;
                    _filterByCode[pair.Value.Code] = pair.Value;
                }
            }

            /// <summary>
            /// Dictionary.ContainsKey throws ArgumentNullException when given a null key, so a null
            /// code throws here instead of returning false.
            /// </summary>
            public bool IsAllowed(string typeCode)
            {
                return this._filterByCode.ContainsKey(typeCode);
            }

            public bool IsAllowed(Enum_LogEntryTypes entryType)
            {
                return this._filter.ContainsKey(entryType);
            }

            public bool IsAllowed(LogEntryType logEntryType)
            {
                return this.IsAllowed(logEntryType.EntryType);
            }

            /// <summary>
            /// Returns null for an unknown type instead of throwing, and this ignores the filter.
            /// </summary>
            public LogEntryType this[Enum_LogEntryTypes entryType]
            {
                get
                {
                    if (!this._entryTypes.ContainsKey(entryType))
                        return null;
                    return this._entryTypes[entryType];
                }
            }

            public LogEntryType this[string typeCode]
            {
                get
                {
                    if (!this._entryTypesByCode.ContainsKey(typeCode))
                        return null;
                    return this._entryTypesByCode[typeCode];
                }
            }

            /// <summary>
            /// Returns null both for an unknown type and for a known type that the filter excludes,
            /// so a null result cannot tell the two cases apart.
            /// </summary>
            public LogEntryType GetFiltered(Enum_LogEntryTypes entryType)
            {
                if (!this.IsAllowed(entryType))
                    return null;
                return this[entryType];
            }

            public LogEntryType GetFiltered(string typeCode)
            {
                if (!this.IsAllowed(typeCode))
                    return null;
                return this[typeCode];
            }

            /// <summary>
            /// Empties the filter, so nothing is allowed until AddAllowedType is called. It does
            /// not restore the allow-everything state that construction sets up.
            /// </summary>
            public void ResetFilter()
            {
                this._filter.Clear();
                this._filterByCode.Clear();
            }

            /// <summary>
            /// Writes the type into both filter dictionaries so they stay in step. Returns false
            /// and leaves the filter unchanged when the type is not in the master table.
            /// </summary>
            public bool AddAllowedType(Enum_LogEntryTypes type)
            {
                if (this._entryTypes.ContainsKey(type))
                {
                    var entryType = this._entryTypes[type];
                    this._filter[type] = entryType;
                    this._filterByCode[entryType.Code] = entryType;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// The code is resolved to its entry first, so its enum key can also be added to the
            /// enum filter.
            /// </summary>
            public bool AddAllowedType(string typeCode)
            {
                if (this._entryTypesByCode.ContainsKey(typeCode))
                {
                    var entryType = this._entryTypesByCode[typeCode];
                    this._filter[entryType.EntryType] = entryType;
                    this._filterByCode[typeCode] = entryType;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// The enum key is always removed. The code key is removed only when the master table
            /// knows the type, because that is the only place its code can be found.
            /// </summary>
            public void RemoveAllowedType(Enum_LogEntryTypes type)
            {
                this._filter.Remove(type);
                if (this._entryTypes.ContainsKey(type))
                    this._filterByCode.Remove(this._entryTypes[type].Code);
            }

            public void RemoveAllowedType(string typeCode)
            {
                this._filterByCode.Remove(typeCode);
                if (this._entryTypesByCode.ContainsKey(typeCode))
                    this._filter.Remove(this._entryTypesByCode[typeCode].EntryType);
            }

            /// <summary>
            /// Enumerates every loaded type, not just the allowed ones; use IsAllowed to apply the
            /// filter.
            /// </summary>
            IEnumerator<LogEntryType> IEnumerable<LogEntryType>.GetEnumerator()
            {
                foreach (var entryType in this._entryTypes.Values)
                    yield return entryType;
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                foreach (var entryType in this._entryTypes.Values)
                    yield return entryType;
            }
        }

        #endregion

        #region Delegates
        private delegate void AddResourceToDiagramDelegate(IResourceInfo resource, bool createLogEntry);
        private delegate void MoveResourceInViewDelegate(IMovedItem item);
        private delegate void SelectIncidentDelegate(FrmIncidentTab selectedTab);
        private delegate void UpdateScannerStatusDelegate(int deviceCount);
        #endregion
    }
}
