/*
 * Connects UI sources to the incident database. One SourceManager keeps the registered IUISource
 * objects by SourceName and subscribes its handlers to each source's events, so work a source
 * raises runs here. The request handlers (triage strings and item info) read rows through table
 * classes that share one transaction: the caller's, taken from the event args, or a new one opened
 * on the "Incident" connection and released at the end. They report failures through the args'
 * Error property. The change handlers (devices attached, item added, assignment and resources
 * moved) write rows, commit one transaction per item where they open one, and throw wrapped
 * exceptions on failure.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Text;
using System.Threading;
using Elledor.App.Command.Conduit.Properties;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.DataAccess.Views.Incident;

namespace Elledor.App.Command.Conduit
{
    /// <summary>
    /// Keyed by source name. A source must go through Register before its events reach any handler
    /// here, and Unregister detaches them again.
    /// </summary>
    internal sealed class SourceManager
    {
        #region Singleton
        /// <summary>
        /// Created on the first read of Instance and kept from then on.
        /// </summary>
        private static SourceManager _instance;

        /// <summary>
        /// Creates the manager on the first read; every later read returns that same object.
        /// </summary>
        public static SourceManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SourceManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Private, so Instance is the only way to obtain a manager; it starts with no registered
        /// sources.
        /// </summary>
        private SourceManager()
        {
            _sources = new Dictionary<String, IUISource>();
        }
        #endregion
        #region Properties
        #endregion
        #region Private Attributes
        /// <summary>
        /// Maps SourceName to the registered source. It is also the lock object for Register and
        /// Unregister, so the map change and the handler wiring for one source happen together.
        /// </summary>
        private Dictionary<String, IUISource> _sources;
        #endregion

        #region Methods
        /// <summary>
        /// Returns false and attaches nothing when a source with the same SourceName is already
        /// registered, so handlers are never subscribed twice under one name. Otherwise it stores
        /// the source and subscribes all six handlers.
        /// </summary>
        public bool Register(IUISource s)
        {
            lock (_sources)
            {
                // The duplicate check is by name, not by object: a different source object that
                // uses a registered name is rejected.
                if (_sources.ContainsKey(s.SourceName)) { return false; }
                _sources[s.SourceName] = s;

                // now, register the content event handlers
                s.DeviceIncidentsAttached += this.DevicesAttachedHandler;
                s.ItemAdded += this.ItemAddedHandler;
                s.AssignmentMoved += this.AssignmentMovedHandler;
                s.ResourcesMoved += this.ResourcesMovedHandler;
                s.RequestInfo += this.RequestInfoHandler;
                // Each subscription added here has a matching removal in Unregister; the two lists
                // must stay in step or a removed source keeps calling into this manager.
                s.RequestTriageStrings += this.RequestTriageStringsHandler;  // CSIMS-174

                return true;
            }
        }

        /// <summary>
        /// Does nothing for a name that is not registered. Otherwise it removes the entry and
        /// detaches the same six handlers that Register attached.
        /// </summary>
        public void Unregister(IUISource s)
        {
            lock (_sources)
            {
                if (!_sources.ContainsKey(s.SourceName)) { return; }
                _sources.Remove(s.SourceName);

                // now, de-register the content event handlers
                s.DeviceIncidentsAttached -= this.DevicesAttachedHandler;
                s.ItemAdded -= this.ItemAddedHandler;
                s.AssignmentMoved -= this.AssignmentMovedHandler;
                s.ResourcesMoved -= this.ResourcesMovedHandler;
                s.RequestInfo -= this.RequestInfoHandler;
                s.RequestTriageStrings -= this.RequestTriageStringsHandler;  // CSIMS-174
            }
        }
        #endregion

        #region Event Handlers
        // CSIMS-174: Added method to return triage priority strings
        private void RequestTriageStringsHandler(object sender, RequestTriageStringsUIEventArgs e)
        {
            // Populate with defaults in case an exception occurs when retrieving from the database
            TriagePriorityCollection strings = new TriagePriorityCollection(5);
            // The database rows replace this collection outright rather than merging with it.
            // These five values reach the caller only if the reference lookup throws before its
            // rows are read.
            strings["1"] = "Red";
            strings["2"] = "Yellow";
            strings["3"] = "Green";
            strings["4"] = "White";
            strings["0"] = "Black";

            // Create a brand new connection to the database if a transaction was not provided to the method.
            ConnectionFactory factory = null;
            DbConnection conn = null;
            DbTransaction transaction = null;

            // The outer try covers all three lookups. Any exception lands in e.Error, and the
            // method still returns whatever collection strings holds at that moment.
            try
            {
                // If a transaction was not supplied, create a new connection
                if (e.Transaction == null)
                {
                    // A non-null factory marks that this method owns the transaction, and that
                    // later decides whether the transaction is rolled back and disposed here.
                    factory = new ConnectionFactory("Incident");
                    conn = factory.Open();
                    transaction = conn.BeginTransaction();
                }
                else
                {
                    // A caller-supplied transaction is used as is and is never rolled back or
                    // disposed by this method.
                    transaction = e.Transaction;
                }

                // case 59989- lookup the OrgTraxId using the incidentId if the value from the XML was not set.
                Int32 orgTraxId = e.OrgTraxId;
                // Example: OrgTraxId 0 with IncidentId 12 reads incident 12 and takes its
                // OrgTraxID. OrgTraxId 0 with IncidentId -1 skips the read and leaves orgTraxId at
                // 0, so the external override step does not run.
                if (orgTraxId < 1 && e.IncidentId > 0)  // The lookup will fail if e.IncidentId == -1.
                {
                    IncidentTable incidentTable = null;
                    try
                    {
                        incidentTable = new IncidentTable { Transaction = transaction };
                        incidentTable.FillByPk(e.IncidentId);
                        // Exactly one row is required; zero rows only writes a trace and leaves
                        // orgTraxId unchanged.
                        if (incidentTable.DataTable.Rows.Count == 1)
                        {
                            orgTraxId = incidentTable[0].OrgTraxID;
                        }
                        else
                        {
                            Trace.WriteLine(string.Format(
                                "{0}: Unable to locate incident with ID ({1}). Triage values will be read from Reference table.",
                                DateTime.Now, e.IncidentId));
                        }
                    }
                    finally
                    {
                        // Detaches the shared transaction before disposing the table's DataTable;
                        // the transaction stays open for the lookups that follow.
                        if (incidentTable != null)
                        {
                            incidentTable.Transaction = null;
                            incidentTable.DataTable.Dispose();
                            incidentTable = null;
                        }
                    }
                }

                ReferenceTable refTable = null;
                Reference category;
                try
                {
                    // CSIMS-204: Read these values from the Reference table instead of a "static" XML file
                    refTable = new ReferenceTable { Transaction = transaction };
                    // Loads every Triage_Priority reference row, ordered by sort order.
                    refTable.FillByCategory((int)Enum_ReferenceCategory.Triage_Priority, Reference.C_SORTORDER);

                    // Sized to the row count. From here on the collection holds only database
                    // values.
                    strings = new TriagePriorityCollection(refTable.DataTable.Rows.Count);
                    for (Int32 i = 0; i < refTable.DataTable.Rows.Count; i++)
                    {
                        category = refTable[i];
                        String key = category.Code;
                        // Rows with an empty code are skipped. When a code repeats, the
                        // description from the later row is kept.
                        if (key != String.Empty)
                        {
                            strings[key] = category.Description;
                        }
                    }
                }
                finally
                {
                    category = null;
                    // Same clean-up as for the incident table: the transaction outlives the table.
                    if (refTable != null)
                    {
                        refTable.Transaction = null;
                        refTable.DataTable.Dispose();
                        refTable = null;
                    }
                }

                // CSIMS-204: Read in external reference values overriding Trauma priority values
                if (orgTraxId > 0)
                {
                    // External rows for this organization overwrite or add descriptions by code.
                    // Example: the reference gives code "2", and an external row for the
                    // organization also has code "2". The external description wins, and the other
                    // codes keep their reference values.
                    ExternalReferenceTable extTable = null;
                    ExternalReference extRef;
                    try
                    {
                        extTable = new ExternalReferenceTable() { Transaction = transaction };
                        extTable.FillByCategory((int)Enum_ReferenceCategory.Triage_Priority, orgTraxId);

                        for (Int32 i = 0; i < extTable.DataTable.Rows.Count; i++)
                        {
                            extRef = extTable[i];
                            String key = extRef.Code;
                            if (key != String.Empty)
                            {
                                strings[key] = extRef.Description;
                            }
                        }
                    }
                    finally
                    {
                        extRef = null;
                        if (extTable != null)
                        {
                            extTable.Transaction = null;
                            extTable.DataTable.Dispose();
                            extTable = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Rolls back only when this method opened the transaction (factory set); a
                // caller-supplied transaction is left to the caller.
                if (transaction != null && factory != null)
                {
                    transaction.Rollback();
                }
                // Errors are reported through the args rather than thrown, so the raising source
                // has to check e.Error. Depending on where the failure happened, strings may hold
                // the defaults or a partly built database set.
                e.Error = ex;
                Trace.WriteLine(String.Format("{0}: Unable to read triage priority strings " + 
                    "(e.OrgTraxID={1},e.IncidentID={2}) - {3}", DateTime.Now, 
                    e.OrgTraxId, e.IncidentId, ex));
            }
            finally
            {
                // Dispose of the transaction -- and the connection if it was created.
                if (transaction != null && factory != null)
                {
                    // Disposal follows the same rule as rollback: only the transaction this method
                    // began is disposed.
                    transaction.Dispose();
                }
                transaction = null;
                // conn is set only on the own-connection path, so the connection goes back to the
                // factory that opened it.
                if (conn != null)
                {
                    factory.ReturnConnection(conn);
                    conn = null;
                }
                factory = null;
            }

            // return triage priority strings
            e.TriageStrings = strings;
        }
        
        /// <summary>
        /// Fills e.Result with a TeamInfo, PersonInfo, EquipmentInfo or AssignmentInfo for
        /// e.TraxId, chosen by the Trax row's type. With no transaction supplied, it opens one and
        /// stores it in e.Transaction so the helpers below read it from the args. Missing rows end
        /// the method early with e.Result left unset. Exceptions, including unsupported types, go
        /// to e.Error.
        /// </summary>
        private void RequestInfoHandler(object sender, RequestInfoUIEventArgs e)
        {
            // Create a brand new connection to the database if a transaction was not provided to the method.
            ConnectionFactory factory = null;
            DbConnection conn = null;
            if (e.Transaction == null)
            {
                factory = new ConnectionFactory("Incident");
                conn = factory.Open();
                e.Transaction = conn.BeginTransaction();
            }
            
            try
                {
                    // determine the type of incident element that the Trax item is for
                    // this involves 2 code paths
                    TraxTable tt = new TraxTable {Transaction = e.Transaction};
                    // A TraxId that does not match exactly one row returns with neither a result
                    // nor an error.
                    tt.FillByPk(e.TraxId);
                    if (tt.DataTable.Rows.Count != 1) { return; }
                    Trax t = tt[0];
                    TraxType type = (TraxType) t.ReferenceTraxTypeID;
                    // Set before the switch, so e.TraxType is filled even when the type is
                    // unsupported and the default case throws.
                    e.TraxType = type.ToString();
                    switch (type)
                    {
                        case TraxType.Team:
                            TraxTeamTable traxTeamTable = new TraxTeamTable { Transaction = e.Transaction };
                            traxTeamTable.FillByPk(t.TraxID);
                            if (traxTeamTable.DataTable.Rows.Count != 1) { return; }
                            TraxTeam team = traxTeamTable[0];
                            TeamInfo teamInfo = new TeamInfo(team);

                            // get organization
                            teamInfo.SetItemOrganization(team.OrgTraxID, e.Transaction);

                            // set QPLs for the team
                            teamInfo.SetItemQualifications(e.Transaction);

                            // The team's members come from its assignment in this incident; the
                            // first assignment row found for the incident and team is the one
                            // used.
                            IncidentAssignmentTable assignTable = new IncidentAssignmentTable { Transaction = e.Transaction };
                            assignTable.FillByIncident(e.IncidentId, t.TraxID);
                            if (assignTable.DataTable.Rows.Count > 0)
                            {
                                IncidentTraxTable ittTable = new IncidentTraxTable {Transaction = e.Transaction};
                                ittTable.FillByIncidentAssignment(e.IncidentId, assignTable[0].IncidentAssignmentID);
                                if (ittTable.DataTable.Rows.Count > 0)
                                {
                                    // sub-resources
                                    foreach (IncidentTrax i in ittTable.Rows)
                                    {
                                        // Each member's own Trax row decides how it is loaded.
                                        // Members of any type other than Responder or Equipment
                                        // are not added.
                                        TraxTable ttResource = new TraxTable {Transaction = e.Transaction};
                                        ttResource.FillByPk(i.TraxID);
                                        if (ttResource.DataTable.Rows.Count == 1)
                                        {
                                            TraxType ttrType =
                                                (TraxType) ttResource[0].ReferenceTraxTypeID;
                                            switch (ttrType)
                                            {
                                                case TraxType.Responder:
                                                    PersonInfo pi = RequestInfoHandlerPerson(e,
                                                                                             i.TraxID, ttrType);
                                                    if (pi != null)
                                                    {
                                                        // Leader flag, role and seat come from the team
                                                        // membership row, not from the person record.
                                                        pi.IsLeader = i.IsLeader;
                                                        pi.AssignmentRole = i.AssignmentRole;
                                                        pi.SeatPosition = i.SeatPosition;
                                                        teamInfo.Resources.Add(pi);
                                                    }
                                                    break;
                                                case TraxType.Equipment:
                                                    EquipmentInfo ei = RequestInfoHandlerEquipment(e, i.TraxID);
                                                    if (ei != null) { teamInfo.Resources.Add(ei); }
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                            // The team result is set even when no assignment or members were
                            // found.
                            e.Result = teamInfo;
                            break;

                        case TraxType.Responder:
                        case TraxType.Evacuee:
                        case TraxType.Victim:
                            // All three person types share one loader; inside the helper, the Trax
                            // type picks the item type.
                            PersonInfo personInfo = RequestInfoHandlerPerson(e, t.TraxID, type);
                            // A missing person row returns with no result and no error.
                            if (personInfo == null) { return; }
                            e.Result = personInfo;
                            break;

                        case TraxType.Equipment:
                            EquipmentInfo equipInfo = RequestInfoHandlerEquipment(e, t.TraxID);
                            if (equipInfo == null) { return; }
                            e.Result = equipInfo;
                            break;

                        case TraxType.Assignment:
                            TraxAssignmentTable taTable = new TraxAssignmentTable {Transaction = e.Transaction};
                            taTable.FillByPk(t.TraxID);
                            if (taTable.DataTable.Rows.Count != 1) { return; }
                            TraxAssignment ta = taTable[0];

                            AssignmentInfo assignInfo = new AssignmentInfo(ta);

                            // get organization
                            assignInfo.SetItemOrganization(ta.OrgTraxID, e.Transaction);
                            e.Result = assignInfo;

                            break;

                        default:
                            // This exception is caught below and reported through e.Error, with
                            // the type name taken from e.TraxType.
                            throw new InvalidOperationException(String.Format(
                                "The specified Trax entity ({0}) is not supported by this method.",
                                e.TraxType));
                    }
                }
            catch(Exception ex)
            {
                // Failures are not rethrown; the raising source reads e.Error.
                e.Error = ex;
            }
            finally
            {
                // Dispose of the transaction if it is a new connection
                if (factory != null)
                {
                    // factory is non-null only when this method created the transaction. A
                    // caller-supplied e.Transaction stays open and in place, while an owned one is
                    // disposed and the args reset to null.
                    factory.ReturnConnection(conn);
                    factory = null;
                    conn = null;
                    e.Transaction.Dispose();
                    e.Transaction = null;
                }
            }
        }

        /// <summary>
        /// Returns null unless exactly one equipment row exists for traxid. Otherwise it builds the
        /// item with organization and qualifications, read through e.Transaction, which must
        /// already be set.
        /// </summary>
        private EquipmentInfo RequestInfoHandlerEquipment(RequestInfoUIEventArgs e, Int32 traxid)
        {
            TraxEquipmentTable traxEquipTable = new TraxEquipmentTable { Transaction = e.Transaction };
            traxEquipTable.FillByPk(traxid);
            if (traxEquipTable.DataTable.Rows.Count != 1) { return null; }
            TraxEquipment equip = traxEquipTable[0];
            EquipmentInfo equipInfo = new EquipmentInfo(equip);

            // get organization
            equipInfo.SetItemOrganization(equip.OrgTraxID, e.Transaction);

            // set QPLs
            equipInfo.SetItemQualifications(e.Transaction);
            return equipInfo;
        }

        /// <summary>
        /// Returns null unless exactly one person row exists. Evacuee maps to
        /// ItemType.Victim; Responder and Victim both map to ItemType.Responder.
        /// </summary>
        private PersonInfo RequestInfoHandlerPerson(RequestInfoUIEventArgs e, Int32 traxid, TraxType type)
        {
            // The person row, PII, incident links and medical history are all read through
            // e.Transaction.
            TraxPersonTable traxPersonTable = new TraxPersonTable { Transaction = e.Transaction };
            traxPersonTable.FillByPk(traxid);
            if (traxPersonTable.DataTable.Rows.Count != 1) { return null; }
            TraxPerson person = traxPersonTable[0];

            // organization
            PersonInfo personInfo = new PersonInfo(person, 
                (type == TraxType.Evacuee) ? ItemType.Victim : ItemType.Responder);
            personInfo.SetItemOrganization(person.OrgTraxID, e.Transaction);

            // set QPLs
            personInfo.SetItemQualifications(e.Transaction);

            // set PII
            TraxPIITable piiTable = new TraxPIITable { Transaction = e.Transaction };
            // PII is optional. Without exactly one PII row, the person is returned without any
            // address or license lookups.
            piiTable.FillByPk(personInfo.TraxID);
            if (piiTable.DataTable.Rows.Count == 1)
            {
                // populate PII information
                TraxPII pii = piiTable[0];
                pii.ReadPiiObject(personInfo.Pii);

                // The address state and country are checked against reference data before the
                // license state name is filled in.
                VerifyStateAndCountry(personInfo.Pii.Address, e.Transaction);
                LoadLicenseState(personInfo.Pii.DriverLicense, e.Transaction);
            }

            // CSIMS-181: Set the patient's triage back to the triage in the most recent
            // patient / medical staff relationship
            if (e.IncidentId > 0)
            {
                // Triage is restored only for a real incident id. It gathers the person's
                // IncidentTrax rows across the incidents linked under e.IncidentId.
                IncidentLinkTable itLinkTable = new IncidentLinkTable {Transaction = e.Transaction};
                itLinkTable.FillByParentIncidentID(e.IncidentId);
                IncidentTraxTable ittPat = new IncidentTraxTable {Transaction = e.Transaction};
                for (int i = 0; i < itLinkTable.DataTable.Rows.Count; i++)
                {
                    // ittPat is filled once per linked incident, and the count check below uses
                    // whatever rows it holds after the loop.
                    ittPat.FillByUniqueID(personInfo.TraxID, itLinkTable[i].IncidentID);
                }
                if (ittPat.DataTable.Rows.Count > 0)
                {
                    IncidentTraxMedicalHistoryTable ittMedical = new IncidentTraxMedicalHistoryTable {Transaction = e.Transaction};
                    IncidentTraxMedicalHistory itthLatest = null;
                    int count = 0;
                    for (int i = 0; i < ittPat.DataTable.Rows.Count; i++)
                    {
                        ittMedical.FillByIncidentTraxID(ittPat[i].IncidentTraxID,false);
                        // count holds the row total after the previous fill, so ittMedical[count] is
                        // the first row the latest fill added. For example, if the first fill
                        // brings 3 rows, row 0 is compared and count becomes 3. If the next fill
                        // takes the total to 5, row 3 is compared.
                        if (ittMedical.DataTable.Rows.Count > count)
                        {
                            IncidentTraxMedicalHistory itthMedical = ittMedical[count];
                            // Keeps the row with the latest ActivityDate; on equal dates, the row
                            // seen first stays.
                            if (itthLatest == null || itthMedical.ActivityDate > itthLatest.ActivityDate)
                            {
                                itthLatest = itthMedical;
                            }
                            count = ittMedical.DataTable.Rows.Count;
                        }
                    }
                    // With no medical history found, InitTriage is not called.
                    if (itthLatest != null)
                    {
                        personInfo.InitTriage(itthLatest);
                    }
                }
            }

            return personInfo;
        }

        // CR 55854 - Sets a DriverLicense object's StateName using the StateCode value.
        private static void LoadLicenseState(Common.Pii.IDriverLicense license, DbTransaction transaction)
        {
            // Find the country ID - US
            ReferenceTable tblReference = new ReferenceTable { Transaction = transaction };
            // Finds the Country reference row with code "US". If there is no such row, StateName
            // is left unchanged.
            tblReference.FillByCode((int)Enum_ReferenceCategory.Country, "US");
            if (tblReference.DataTable.Rows.Count > 0)
            {
                // Lookup states/territories returned from database with this parent ID
                Int32 countryId = tblReference[0].ReferenceID;
                // Cleared before the next fill so that index 0 below is a state row, not the
                // country row.
                tblReference.Clear();
                tblReference.FillStateByCountry(countryId);
                if (tblReference.DataTable.Rows.Count > 0)
                {
                    // The first state row returned for that country supplies the name; the query
                    // uses only the country id.
                    license.StateName = tblReference[0].Description;
                }
            }
        }


        // CR 55854
        private static void VerifyStateAndCountry(Common.Pii.IAddress address, DbTransaction transaction)
        {
            // Local variables
            Reference state = null;
            Reference country = null;

            // Look up state / territory and set the State Name of the PersonInfo.Address object.
            if (!string.IsNullOrEmpty(address.StateTerritoryCode))
            {
                // Look up the state/territory to get the state's name
                ReferenceTable tblReference = new ReferenceTable();
                tblReference.Transaction = transaction;
                // Looks the code up in the State category. An unknown code is set to null so it no
                // longer stays in the address.
                tblReference.FillByCode((int)Enum_ReferenceCategory.State, address.StateTerritoryCode);

                if (tblReference.DataTable.Rows.Count > 0)
                {
                    // Successfully found a state/territory, populate the Address state name.
                    state = tblReference[0];
                    address.StateTerritoryName = state.Description;
                }
                else
                {
                    // Failed to find a state/territory, invalid code; clear the state code.
                    address.StateTerritoryCode = null;
                }
            }

            // Try to look up the country name using state object from above, if state=null, look up with country
            if (string.IsNullOrEmpty(address.CountryCode) && state != null)
            {
                // If the Country name is empty, populate based off looking up the state.
                ReferenceTable tblReference = new ReferenceTable();
                tblReference.Transaction = transaction;
                // A state's ParentReferenceID points at its country row, so a known state fills in
                // a missing country.
                tblReference.FillByPk(state.ParentReferenceID);
                if (tblReference.DataTable.Rows.Count == 1) { country = tblReference[0]; }
            }
            else if (!string.IsNullOrEmpty(address.CountryCode))
            {
                // Lookup country name by code if the address country is not empty.
                ReferenceTable tblReference = new ReferenceTable();
                tblReference.Transaction = transaction;
                // Example: the state code resolves to a row whose parent is 7, and the country
                // code resolves to row 9. Because 7 differs from 9, row 7 replaces it, so the
                // state's country wins over the given code. If row 7 is not found, the coded
                // country stays.
                tblReference.FillByCode((int)Enum_ReferenceCategory.Country, address.CountryCode);
                if (tblReference.DataTable.Rows.Count > 0)
                {
                    country = tblReference[0];
                    if (state != null && state.ParentReferenceID != country.ReferenceID)
                    {
                        tblReference.Clear();
                        tblReference.FillByPk(state.ParentReferenceID);
                        if (tblReference.DataTable.Rows.Count == 1)
                        {
                            country = tblReference[0];
                        }
                    }
                }
            }

            // Without a country code or a resolved state, country stays null and the code becomes
            // null. Otherwise both code and name are rewritten from the chosen row, so the code
            // takes the reference value.
            if (country != null)
            {
                // Populate the country code/name.
                address.CountryCode = country.Code;
                address.CountryName = country.Description;
            }
            else
            {
                // Failed to lookup the country; empty the country code.
                address.CountryCode = null;
            }
        }

        /// <summary>
        /// For each attached item, links its incident under ConduitManager.IncidentID and copies
        /// its device's subscriptions to ConduitManager.IncidentDeviceID, each item in its own
        /// transaction. Afterwards a new thread runs ConduitManager.InternalSignal.
        /// </summary>
        private void DevicesAttachedHandler(object sender, ListedEventArgs<IIncidentInfo> e)
        {
            // Recorded before the empty check, so even a call with no items updates the check
            // time.
            ConduitManager.LastDeviceCheck = DateTime.UtcNow;  // set the last device check time
            int newIID = ConduitManager.IncidentID;
            int iDID = ConduitManager.IncidentDeviceID;
            // Every subscription row created below gets this early SyncDate.
            DateTime maxSync = new DateTime(1900, 01, 01);

            if (e.Items.Length < 1) { return; }

            ConnectionFactory f = new ConnectionFactory("Incident");
            DbConnection conn = f.Open();
            DbTransaction xact = null;
            IncidentLinkTable ilt = new IncidentLinkTable();
            // Filled before any transaction exists; each item's transaction is attached to the
            // table inside the loop.
            ilt.FillByParentIncidentID(newIID);
            SubscribeTraxTable stt1 = new SubscribeTraxTable();
            SubscribeTraxTable stt2 = new SubscribeTraxTable();
            try
            {
                for (int i = 0; i < e.Items.Length; i++)
                {
                    // store new incident info
                    xact = conn.BeginTransaction();
                    stt1.Transaction = xact;
                    stt2.Transaction = xact;
                    ilt.Transaction = xact;

                    ilt.UpdateIncidentLink(e.Items[i].ID, newIID, true, true);

                    // store new subscriptions
                    stt1.Clear();
                    stt1.FillByDevice(e.Items[i].DeviceID);
                    IList<SubscribeTrax> set = stt1.Rows;
                    foreach (SubscribeTrax st in set)
                    {
                        stt2.Clear();
                        bool bLink;
                        int id;
                        // A subscription points at either a trax link or a single trax. Example:
                        // TraxLinkID 0 and TraxID 42 give bLink false and id 42, so both the
                        // lookup and any new row use TraxID 42.
                        if (st.TraxLinkID > 0) { bLink = true; id = st.TraxLinkID; }
                        else { bLink = false; id = st.TraxID; }

                        stt2.FillByUniqueID(iDID, id, bLink);
                        // Only subscriptions that the current incident device lacks are added, so
                        // repeating an attach does not duplicate rows.
                        if (stt2.DataTable.Rows.Count < 1)
                        {
                            SubscribeTrax stNew = stt2.AddNewRow();
                            stNew.IncidentDeviceID = iDID;
                            stNew.SyncDate = maxSync;
                            if (bLink) { stNew.TraxLinkID = id; }
                            else { stNew.TraxID = id; }
                            stt2.Update();
                        }
                    }

                    // The next item begins a fresh transaction on the same open connection.
                    xact.Commit(); xact.Dispose();
                }
            }
            catch (Exception ex)
            {
                xact.Rollback();
                // The wrapped exception carries a resource message. The connection is still
                // returned by the finally block, and the sync thread is not started.
                throw new Exception(Elledor.App.Command.Conduit.Properties.Resources.ErrAttachIncidents, ex);
            }
            finally { f.ReturnConnection(conn); }

            // recompile syncs
            Thread t = new Thread(ConduitManager.InternalSignal);
            // The thread receives this manager as its argument, and the handler returns without
            // waiting for it.
            t.Start(this);
        }

        /// <summary>
        /// Writes the added item through DBRowMaker. On failure the message is picked by interface,
        /// checked in the order person or card, team, assignment, equipment, then a general
        /// message. The wrapper is traced with a timestamp and thrown with the original exception
        /// inside.
        /// </summary>
        private void ItemAddedHandler(object sender, AddedUIEventArgs e)
        {
            DBRowMaker maker = new DBRowMaker(e);
            try { maker.Make(); }
            catch (Exception ex)
            {
                string msg;
                if (e.Item is IPersonInfo || e.Item is ICardInfo) { msg = Elledor.App.Command.Conduit.Properties.Resources.ErrPersonNotSaved; }
                else if (e.Item is ITeamInfo)
                {
                    msg = Elledor.App.Command.Conduit.Properties.Resources.ErrTeamNotSaved;
                }
                else if (e.Item is IAssignmentInfo)
                {
                    msg = Elledor.App.Command.Conduit.Properties.Resources.ErrAssignmentNotSaved;
                }
                else if (e.Item is IEquipmentInfo)
                {
                    msg = Elledor.App.Command.Conduit.Properties.Resources.ErrEquipmentNotSaved;
                }
                else
                {
                    msg = Elledor.App.Command.Conduit.Properties.Resources.ErrItemNotSaved;
                }
                Exception wrapper = new Exception(msg, ex);
                Trace.WriteLine(String.Format("{0:yyyy/MM/dd HH:mm:ss}: {1}", DateTime.Now, wrapper));
                throw wrapper;
            }
        }
        private void AssignmentMovedHandler(object sender, AssignmentMovedUIEventArgs e)
        {
            // Passes the ParentID of the assignment found for ParentTraxID as the parent for
            // TraxID. When that lookup does not give exactly one row, int.MinValue is passed. Runs
            // without an explicit transaction.
            IncidentAssignmentTable iat = new IncidentAssignmentTable();
            iat.FillByUniqueID(e.IncidentID, e.ParentTraxID);
            int parent = int.MinValue;
            if (iat.DataTable.Rows.Count == 1)
            {
                parent = iat[0].ParentID;
            }
            iat.AddUpdateIncidentAssignment(e.IncidentID, e.TraxID, parent);
        }
        private void ResourcesMovedHandler(object sender, ResourcesMovedUIEventArgs e)
        {
            // An empty move is rejected before any lookup.
            if (e.Count < 1) { throw new ArgumentException(Elledor.App.Command.Conduit.Properties.Resources.ErrResourcesEmptyMove); }
            Trax parentTrax = new TraxTable().FillByPk(e.ParentTraxID, false);
            IncidentTraxTable iitTable = new IncidentTraxTable();
            IncidentAssignmentTable iaTable = new IncidentAssignmentTable();

            bool bHasTeam = false;
            TraxTeamTable traxTeamTable;
            // Only for a team parent: bHasTeam becomes true when the parent's own assignment
            // points at a TraxTeam row. In that case any team in the move is refused below.
            if (parentTrax.ReferenceTraxTypeID == (int) (TraxType.Team))
            {
                iitTable.FillByUniqueID(parentTrax.TraxID, e.IncidentID);
                if (iitTable.DataTable.Rows.Count == 1)
                {
                    iaTable.FillByPk(iitTable[0].IncidentAssignmentID);
                    if (iaTable.DataTable.Rows.Count == 1)
                    {
                        traxTeamTable = new TraxTeamTable();
                        traxTeamTable.FillByPk(iaTable[0].AssignmentTraxID);
                        if (traxTeamTable.DataTable.Rows.Count == 1)
                        {
                            bHasTeam = true;
                        }
                        // Clearing lets the same table objects be refilled below so that index 0
                        // reads the new rows.
                        iaTable.Clear();
                    }
                    iitTable.Clear();
                }
            }
            iaTable.FillByUniqueID(e.IncidentID, e.ParentTraxID);
            // The parent must already have an assignment in the incident; every moved item is
            // placed under its id.
            int iaID = iaTable[0].IncidentAssignmentID;

            IncidentTraxTypeView moveView = new IncidentTraxTypeView();
            // Gives one row per moved TraxID in this incident, with its type and incident device.
            moveView.Fill(e.IncidentID, e.TraxIDs);

            IncidentTraxHistoryTable iathistTable = new IncidentTraxHistoryTable();

            // fetch IncidentDeviceID from e.DeviceUID
            IncidentDeviceTable idt = new IncidentDeviceTable();
            idt.FillByUniqueID(e.IncidentID, e.DeviceUID);
            // iDID appears only in the trace message written when no history is recorded.
            int iDID = idt[0].IncidentDeviceID;

            ConnectionFactory f = new ConnectionFactory("Incident");
            DbConnection conn = f.Open();
            DbTransaction xact = null;

            try
            {
                for (int i = 0; i < moveView.Count; i++)
                {
                    IncidentTraxTypeRow itr = moveView[i];

                    // The check runs before the item's transaction begins, so a refused team
                    // throws after earlier items have already committed.
                    if (bHasTeam && itr.TraxTypeID == TraxType.Team)
                    {
                        throw new ArgumentException(Elledor.App.Command.Conduit.Properties.Resources.ErrTeamMoveToCrew);
                    }

                    // setup transaction
                    xact = conn.BeginTransaction();
                    iitTable.Transaction = xact;
                    iathistTable.Transaction = xact;
                    iaTable.Transaction = xact;

                    // update IncidentTrax table
                    IncidentTrax it = iitTable.AddUpdateIncidentTrax(itr.TraxID,
                                                                     e.IncidentID,
                                                                     itr.IncidentDeviceID,
                                                                     iaID,
                                                                     null, null,
                                                                     null, null, null);

                    // History is written only when AddUpdateIncidentTrax reports a changed
                    // movement; otherwise only a trace entry is written.
                    if (it.IsMovementUpdated)
                    {
                        // update IncidentTraxHistory table if change was made
                        IncidentTraxHistory itHist = iathistTable.AddMove(it,
                                                                          it.IncidentDeviceID, // propagate parent's IncidentDeviceID to children
                                                                          DateTime.UtcNow,
                                                                          e.IsMachineRead);
                        iathistTable.Update();

                        // A moved team brings its members along. Its assignment is re-parented to
                        // iaID, and every member, nested teams included, gets a link to this one
                        // history row.
                        if (itr.TraxTypeID == TraxType.Team)
                        {

                            // relink IncidentAssignment table
                            iaTable.FillByUniqueID(e.IncidentID, itr.TraxID, true);
                            IncidentAssignment ia = iaTable[0];
                            ia.ParentID = iaID;
                            iaTable.Update();

                            // move team's children to corrected assignments
                            IncidentTraxHistoryLinkTable ithLinkTable = new IncidentTraxHistoryLinkTable {Transaction = xact};

                            UpdateHistoryLinks(ithLinkTable, ia.IncidentAssignmentID, itHist.IncidentTraxHistoryID,
                                               e.IncidentID, xact);

                            // Saves all links that UpdateHistoryLinks added, inside the current
                            // item's transaction.
                            ithLinkTable.Update();
                        }
                    }
                    else
                    {

                        StringBuilder sb=new StringBuilder();
                        sb.Append(DateTime.Now);
                        sb.AppendLine(": DataConduit received a request to move a resource, but CreateHistory was false.");
                        sb.Append("\tTrax ID: "); sb.Append(itr.TraxID);
                        sb.AppendLine();
                        sb.Append("\tIncident/Incident Device: "); sb.Append(e.IncidentID); sb.Append('/');sb.Append(iDID);
                        sb.AppendLine();
                        sb.Append("\tIncident Trax ID: "); sb.Append(it.IncidentTraxID);
                        sb.AppendLine();
                        System.Diagnostics.Trace.WriteLine(sb.ToString());

                    }

                    // Committing per item keeps each move together with its history and links.
                    xact.Commit(); xact.Dispose();
                }
            }
            catch(Exception ex)
            {
                // xact is null only when the failure came before the first transaction began.
                if (xact != null) { xact.Rollback(); }
                throw new Exception(Elledor.App.Command.Conduit.Properties.Resources.ErrResourcesMoveCommit,
                    ex);
            }
            finally
            {
                f.ReturnConnection(conn);
            }
        }

        /// <summary>
        /// Adds one history link per IncidentTrax row in the team's assignment, all pointing at
        /// historyId. It recurses into member teams so their members link to the same move. Rows
        /// are only added to ithLinkTable; the caller saves them with one Update.
        /// </summary>
        private static void UpdateHistoryLinks(
            IncidentTraxHistoryLinkTable ithLinkTable,
            Int32 teamIncidentAssignmentId,
            Int32 historyId,
            Int32 incidentId,
            DbTransaction transaction)
        {
            IncidentTraxTable iittable = new IncidentTraxTable();
            iittable.Transaction = transaction;
            TraxTable traxTable = new TraxTable();
            traxTable.Transaction = transaction;
            iittable.FillByIncidentAssignment(incidentId, teamIncidentAssignmentId);
            IncidentAssignmentTable iatable = null;
            foreach (IncidentTrax itt in iittable.Rows)
            {
                IncidentTraxHistoryLink itLink = ithLinkTable.AddNewRow();
                itLink.IncidentTraxHistoryID = historyId;
                itLink.IncidentTraxID = itt.IncidentTraxID;
                Trax trax = traxTable.FillByPk(itt.TraxID,false);
                // Members whose Trax row is missing or not a team get only their own link.
                if (trax != null && trax.ReferenceTraxTypeID == (Int32)TraxType.Team)
                {
                    // adding a nested move here.
                    if (iatable == null)
                    {
                        // Created on the first nested team and reused for later members within
                        // this call.
                        iatable = new IncidentAssignmentTable();
                        iatable.Transaction = transaction;
                    }
                    IncidentAssignment iat = iatable.FillByUniqueID(incidentId, itt.TraxID,false);
                    // A nested team with no assignment in the incident keeps its own link, but its
                    // members get none.
                    if (iat != null) 
                    {
                        UpdateHistoryLinks(ithLinkTable, iat.IncidentAssignmentID, historyId, incidentId, transaction);
                    }
                }
            }
        }
        #endregion
    }
}
