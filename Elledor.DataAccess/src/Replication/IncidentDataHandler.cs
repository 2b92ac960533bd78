/*
 * Moves incident and tracked-resource data between the Incident database and DataSets exchanged
 * with devices. Fill and FillCS load every table's rows whose RowStatus is not "R".
 * FillSubscriptions builds one device's snapshot and advances its subscription SyncDates. Update
 * and UpdateCS write an incoming DataSet back in a fixed order that shares one key dictionary
 * (table name to source-key/database-key pairs), and UpdateDevice replays command history rows,
 * oldest first, onto one incident's assignments. Each public database method opens an "Incident"
 * connection, does all its work in one transaction, rolls back and rethrows on any exception, and
 * hands the connection back in finally.
 */
namespace Elledor.DataAccess.Replication {
	using System;
	using System.Collections.Generic;
    using System.Data;
	using System.Data.Common;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.IO;
	using System.Text;
	using System.Xml;
	using Elledor.DataAccess.Common;
	using Model.Incident;
	using Views.Incident;

	/// <summary>
	/// The class has no fields, so an instance carries no state between calls. Each method builds
	/// its own table helpers and key dictionary, and the public entry points also build their own
	/// connection and transaction.
	/// </summary>
	public class IncidentDataHandler {

		/// <summary>
		/// Wraps the four-argument overload in its own transaction. It refreshes the device's
		/// subscriptions, fills the snapshot, then marks the gathered IncidentLink rows as
		/// replicated. Because all three share one transaction, a failure in any of them leaves the
		/// database as it was before the call.
		/// </summary>
		public void FillSubscriptions(DataSet set, Dictionary<int, DateTime> syncTimes, int incidentDeviceID) {
			ConnectionFactory cf = new ConnectionFactory("Incident");
			DbConnection cn = cf.Open();
			DbTransaction trans = cn.BeginTransaction();
			try {
				SubscribeTraxTable subTable = new SubscribeTraxTable();
				subTable.Transaction = trans;
				// Runs before the fill in the same transaction, so step 5's SubscribeTrax reads in
				// the overload see whatever this call wrote.
				subTable.UpdateDeviceSubscriptions(incidentDeviceID);
				FillSubscriptions(set, syncTimes, incidentDeviceID, trans);
				// set.Tables["IncidentLink"] is null when no step added that table, for example
				// when step 4 did not run; MarkReplicated returns at once for a null table.
				MarkReplicated(set.Tables["IncidentLink"], trans);
				trans.Commit();
			}
			catch {
				// Undoes the subscription update, the SyncDate stamps written by the fill, and the
				// replication marks together, then lets the exception reach the caller.
				trans.Rollback();
				throw;
			}
			finally {
				trans.Dispose();
				trans = null;
				// Runs on success and failure alike, so the connection is handed back to the
				// factory even when Commit or Rollback throws.
				cf.ReturnConnection(cn);
			}
		}

		/// <summary>
		/// The caller owns the transaction and must commit or roll back. syncTimes receives, for
		/// each non-link trax whose subscription row is found, the SyncDate it held before this
		/// call. An existing key is never overwritten, so the first value recorded for a TraxID
		/// survives repeated calls with the same dictionary.
		/// </summary>
		public void FillSubscriptions(DataSet set, Dictionary<int, DateTime> syncTimes, int incidentDeviceID, DbTransaction transaction) {
			// The subscription fill needs to be performed in the following
			// order:
			//
			// 1. SubscribeTraxTypesView.FillTables - Take the tree snapshot of
			//    the subscriptions for the device.
			// 2. TraxLink - This fills in TraxPerson data for the wrappers.
			// 3. IncidentTraxChangesView.FillTables - Fill in the historical
			//    "move" table data for the snapshot set.
			// 4. Fill the rest of the incident stuff, but not the "move" table.
			// 5. Fill the stuff related to the historical "move" table.

			DateTime utcNow = DateTime.UtcNow;
			// int.MinValue is the marker for "no IncidentLink row found". Steps 4 and the history
			// pass compare against it to decide whether linked-incident data or multi-device data
			// is gathered.
			int incidentLinkedID = int.MinValue;
			// A single key map, passed to every fill, relation and subscription call below. The
			// history pass at the end also adds entries to it directly.
			IDictionary<string, IDictionary<int, int>> keyDict = new Dictionary<string, IDictionary<int, int>>();

			// Step 1:
			SubscribedTraxTypesView typesView = new SubscribedTraxTypesView(incidentDeviceID);
			// Every helper in this method is bound to the caller's transaction before its first
			// read, so all reads see writes made earlier in that same transaction.
			typesView.Transaction = transaction;
			typesView.Fill();
			// Fill must run first; GetTraxTables then works from the loaded view, with set and
			// keyDict as its targets.
			typesView.GetTraxTables(set, keyDict);

			// Step 2:
			SubscribedTraxLinksView linksView = new SubscribedTraxLinksView(incidentDeviceID);
			linksView.Transaction = transaction;
			linksView.Fill();
			// When the device has no subscribed links, TraxLink is never added to set. Step 5
			// later skips it through its Contains check.
			if (linksView.DataTable.Rows.Count > 0) {
				linksView.UpdateKeyDict(keyDict);
				// Adds the view's own DataTable to set. ADO.NET rejects a table that already
				// belongs to another DataSet, and rejects a duplicate table name with
				// DuplicateNameException.
				set.Tables.Add(linksView.DataTable);
				new TraxLinkTable().FillRelations(set, keyDict);
			}

			// Gather info for step 3.
			IncidentDeviceTable deviceTable = new IncidentDeviceTable();
			deviceTable.Transaction = transaction;
			// deviceTable[0] assumes the device ID exists. Its IncidentID is then used to reload
			// the table by incident, and the row count left afterwards decides the multi-device
			// branches below.
			deviceTable.FillByPk(incidentDeviceID);
			int incidentID = deviceTable[0].IncidentID;
			deviceTable.FillByIncidentID(incidentID);

			IncidentLinkTable linkTable = new IncidentLinkTable();
			linkTable.Transaction = transaction;
			// Any link row for this incident switches on the linked-incident path. Without one,
			// the code falls to the multi-device branch.
			linkTable.FillByIncidentID(incidentID);
			if (linkTable.DataTable.Rows.Count > 0) {
				// Only the first link row's ParentIncidentID is used. The table is then cleared
				// and refilled by that parent and this incident, giving the group whose IDs feed
				// the change views.
				incidentLinkedID = linkTable[0].ParentIncidentID;
				linkTable.DataTable.Clear();
				linkTable.FillByParentIncidentID(incidentLinkedID, incidentID);
				if (linkTable.Rows.Count > 0) {
					// The three change views below receive these incident IDs rather than
					// incidentID alone. If the refill returned no rows, no change data is
					// gathered, although incidentLinkedID is already set.
					int[] incidentIDs = linkTable.GetIncidentIDs();
					SubscribedChangesView changesView =
						new SubscribedChangesView(incidentDeviceID, incidentIDs);
					changesView.Transaction = transaction;
					changesView.Fill();
					// Movement, medical and verify change views all get the same utcNow captured
					// at entry, so their UpdateSubscriptions calls share one timestamp.
					changesView.UpdateSubscriptions(utcNow, set, keyDict);
					SubscribedMedicalChangesView medChangesView =
						new SubscribedMedicalChangesView(incidentDeviceID, incidentIDs);
					medChangesView.Transaction = transaction;
					medChangesView.Fill();
					medChangesView.UpdateSubscriptions(utcNow, set, keyDict);
					SubscribedVerifyChangesView verChangesView =
						new SubscribedVerifyChangesView(incidentDeviceID, incidentIDs);
					verChangesView.Transaction = transaction;
					verChangesView.Fill();
					verChangesView.UpdateSubscriptions(utcNow, set, keyDict);
				}
			}
			else if (deviceTable.DataTable.Rows.Count > 1) {
				int[] incidentIDs = new int[] { incidentID };
				SubscribedChangesView changesView =
					new SubscribedChangesView(incidentDeviceID, incidentIDs);
				changesView.Transaction = transaction;
				changesView.Fill();
				changesView.UpdateSubscriptions(utcNow, set, keyDict);
				SubscribedMedicalChangesView medChangesView =
					new SubscribedMedicalChangesView(incidentDeviceID, incidentIDs);
				medChangesView.Transaction = transaction;
				medChangesView.Fill();
				medChangesView.UpdateSubscriptions(utcNow, set, keyDict);
				SubscribedVerifyChangesView verChangesView =
					new SubscribedVerifyChangesView(incidentDeviceID, incidentIDs);
				verChangesView.Transaction = transaction;
				verChangesView.Fill();
				verChangesView.UpdateSubscriptions(utcNow, set, keyDict);
			}

			// Step 4:
			if (incidentLinkedID == incidentID) {
				// This branch runs only when the first link's parent is this incident itself. A
				// child incident, or one with no link (int.MinValue), falls through to the
				// multi-device branch instead.
				linkTable.Clear();
				linkTable.Transaction = transaction;

				Parameter p1 =
					new Parameter(IncidentLinkTable.RowStatusCol, "R",
					Parameter.Operator.NEQ);
				Parameter p2 =
					new Parameter(
					IncidentLinkTable.ParentIncidentIDCol, incidentLinkedID,
					Parameter.Operator.EQ);
				// Fills every link under the parent whose RowStatus is not "R" into set, reusing
				// linkTable's typed rows for the loop below.
				linkTable.FillSet(set, new Parameter[] { p1, p2 }, keyDict);
				IncidentDeviceTable table = new IncidentDeviceTable();
				// For each link, the parent's and then the child's first device row are filled.
				// Each FillRow also brings in that incident's Incident record, and table[0]
				// assumes each incident has at least one device row.
				foreach (IncidentLink link in linkTable.Rows) {
					// FillRow will also fill in the Incident record.
					table.Clear();
					table.FillByIncidentID(link.ParentIncidentID);
					table.FillRow(set, table[0].DataRow, keyDict);
					table.Clear();
					table.FillByIncidentID(link.IncidentID);
					table.FillRow(set, table[0].DataRow, keyDict);
				}
			}
			else if (deviceTable.DataTable.Rows.Count > 1) {
				// Fills every device row of this incident into set. For example, two devices on
				// one incident give two FillRow calls.
				foreach (DataRow dRow in deviceTable.DataTable.Rows) {
					// This will also fill in the Incident record.
					deviceTable.FillRow(set, dRow, keyDict);
				}
			}
			// Step 5: Fill remaining tables with timestamps ...
			SubscribeTraxTable subTable = new SubscribeTraxTable();
			// One SubscribeTrax helper is reused for every row, cleared before each lookup.
			subTable.Transaction = transaction;
			// Only TraxLink is keyed by TraxLinkID and looked up as a link; the other four use
			// TraxID. Tables absent from set are skipped.
			string[] traxTables =
				{ "TraxPerson", "TraxCard", "TraxEquipment", "TraxTeam", "TraxLink" };
			foreach (string traxTable in traxTables) {
				if (!set.Tables.Contains(traxTable))
					continue;
				bool isLink = traxTable == "TraxLink";
				DataTable table = set.Tables[traxTable];
				DataTable piiTable = null;
				// For persons only, a TraxPII row may carry a newer RowVersion than the person row
				// itself.
				if (traxTable == "TraxPerson" && set.Tables.Contains("TraxPII"))
					piiTable = set.Tables["TraxPII"];
				foreach (object o in table.Rows) {
					// While not the most efficient way to handle this, all the
					// timestamps for the TraxXXXView have been fetched in
					// IncidentTraxView.GetTraxTables. The "right thing" to do is
					// to collect the syncTime for each of those records in -
					// ConfigDataHandler.FillByCommandDevice evidently - as the
					// Gateway processes those Command commands, and then
					// persist that dictionary to the database for the "live"
					// download. Then the download code can pick it up. But
					// events travel more slowly than light apparently.

					DataRow row = (DataRow)o;
					// The key and RowVersion are unboxed with direct casts, so a DBNull in either
					// column throws InvalidCastException.
					int traxID = (int)
						(isLink ? row["TraxLinkID"] : row["TraxID"]);
					DateTime versionDate = (DateTime)row["RowVersion"];

					// Check for more recent version of Person in PII table.
					if (piiTable != null) {
						// Select filters on an integer literal built from traxID, and exactly one
						// match is required. For example, a person RowVersion of 10:00 and a PII
						// RowVersion of 10:05 give a versionDate of 10:05, while zero or two PII
						// rows leave it at 10:00.
						DataRow[] piiRows =
							piiTable.Select("TraxID = " + traxID);
						if (piiRows.Length == 1) {
							DateTime piiDate = (DateTime)piiRows[0]["RowVersion"];
							if (piiDate > versionDate)
								versionDate = piiDate;
						}
					}
					// Cleared before each lookup, so subTable[0] belongs to this trax and not to a
					// row left over from the previous iteration.
					subTable.DataTable.Clear();
					subTable.FillByUniqueID(incidentDeviceID, traxID, isLink);
					// With no subscription row for this device and ID, there is nothing to stamp,
					// and syncTimes is left unchanged.
					if (subTable.DataTable.Rows.Count < 1)
						continue;
					SubscribeTrax record = subTable[0];
					// Captures the old SyncDate before it is overwritten. Link rows are never
					// recorded, so syncTimes keys are always TraxIDs.
					if (!isLink && !syncTimes.ContainsKey(traxID))
						syncTimes[traxID] = record.SyncDate;
					// The subscription's SyncDate becomes the newest version seen for the row. It
					// is written immediately, inside the caller's transaction, one row at a time.
					record.SyncDate = versionDate;
					subTable.Update();
				}
			}

			// IncidentHistory ...
			if (incidentLinkedID != int.MinValue || deviceTable.DataTable.Rows.Count > 1) {
				DataTable historyTable =
					set.Tables["IncidentTraxHistory"];
				if (historyTable != null) {
					// Every history row's ID is registered under the IncidentTraxHistory entry
					// with value 0, and the entry is created on first use. IDs already present
					// keep their existing mapping.
					foreach (object o in historyTable.Rows) {
						DataRow movementRow = (DataRow)o;
						int incidentTraxHistoryID =
							(int)movementRow["IncidentTraxHistoryID"];
						IDictionary<int, int> innerDict;
						if (keyDict.ContainsKey("IncidentTraxHistory"))
							innerDict = keyDict["IncidentTraxHistory"];
						else {
							innerDict = new Dictionary<int, int>();
							keyDict["IncidentTraxHistory"] = innerDict;
						}
						if (!innerDict.ContainsKey(incidentTraxHistoryID)) {
							innerDict[incidentTraxHistoryID] = 0;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns an empty, named DataSet whose Namespace becomes the XML namespace when the set
		/// is written with WriteXml. The fill methods can populate it.
		/// </summary>
		public DataSet CreateFillSet() {
			DataSet set = new DataSet("IncidentDataSet");
			set.Namespace = "urn:example-vendor:message";
			return set;
		}

		/// <summary>
		/// Loads every table's rows that are not marked "R" into set within one transaction. The
		/// order matters only for the DataReader, as the note below says.
		/// </summary>
		public void Fill(DataSet set) {
			IDictionary<string, IDictionary<int, int>> keyDict = new Dictionary<string, IDictionary<int, int>>();

			ConnectionFactory cf = new ConnectionFactory("Incident");
			DbConnection cn = cf.Open();
			DbTransaction trans = cn.BeginTransaction();
			try {
				// NOTE: The order of the selection does not need to be changed for the
				// Table.FillSet() but if you change it for the DataReader may fail.
				TraxTable traxTable = new TraxTable();
				traxTable.Transaction = trans;
				// Each table below repeats this pattern. It binds the shared transaction, builds a
				// fresh Parameter that excludes RowStatus "R", and passes it to FillSet with the
				// same keyDict.
				Parameter rowStatusParam =
					new Parameter(TraxTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				traxTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				TraxEquipmentTable equipmentTable = new TraxEquipmentTable();
				equipmentTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					TraxEquipmentTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				equipmentTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				TraxAssignmentTable assignmentTable = new TraxAssignmentTable();
				assignmentTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					TraxAssignmentTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				assignmentTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				TraxPersonTable personTable = new TraxPersonTable();
				personTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					TraxPersonTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				personTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				// New Person format for the Generic Tablet Download.
				TraxPersonSyncView syncView = new TraxPersonSyncView();
				syncView.Transaction = trans;
				// FillView loads the person sync view first. FillSet then writes into set using a
				// fresh TraxPersonTable, separate from personTable above.
				syncView.FillView();
				syncView.FillSet(set, new TraxPersonTable(), keyDict);

				TraxTeamTable teamTable = new TraxTeamTable();
				teamTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					TraxTeamTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				teamTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				TraxLinkTable traxLinkTable = new TraxLinkTable();
				traxLinkTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					TraxLinkTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				traxLinkTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				TraxOrganizationTable traxOrgTable = new TraxOrganizationTable();
				traxOrgTable.Transaction = trans;
				rowStatusParam =
					new Parameter(TraxOrganizationTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				traxOrgTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				TraxCardTable cardTable = new TraxCardTable();
				cardTable.Transaction = trans;
				rowStatusParam =
					new Parameter(TraxCardTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				cardTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				IncidentTable incidentTable = new IncidentTable();
				incidentTable.Transaction = trans;
				rowStatusParam =
					new Parameter(IncidentTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				incidentTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);
				// Only Incident, IncidentTrax and IncidentAssignment follow FillSet with
				// FillRelations in this method.
				incidentTable.FillRelations(set, keyDict);

				IncidentDeviceTable incidentDeviceTable = new IncidentDeviceTable();
				incidentDeviceTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					IncidentDeviceTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				incidentDeviceTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				IncidentLinkTable incidentLinkTable = new IncidentLinkTable();
				incidentLinkTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					IncidentLinkTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				incidentLinkTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				IncidentTraxTable incidentTraxTable = new IncidentTraxTable();
				incidentTraxTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					IncidentTraxTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				incidentTraxTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);
				incidentTraxTable.FillRelations(set, keyDict);

				IncidentAssignmentTable incidentAssignmentTable = new IncidentAssignmentTable();
				incidentAssignmentTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					IncidentAssignmentTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				incidentAssignmentTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);
				incidentAssignmentTable.FillRelations(set, keyDict);

				LocationTable locationTable = new LocationTable();
				locationTable.Transaction = trans;
				rowStatusParam =
					new Parameter(LocationTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				locationTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				IncidentTraxHistoryTable movementTable = new IncidentTraxHistoryTable();
				movementTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					IncidentTraxHistoryTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				movementTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);
				// No Relations to fill.

				IncidentTraxHistoryLinkTable movementLinkTable =
					new IncidentTraxHistoryLinkTable();
				movementLinkTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					IncidentTraxHistoryLinkTable.RowStatusCol,
					"R", Parameter.Operator.NEQ);
				movementLinkTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);
				// No Relations to fill.

				IncidentTraxMedicalHistoryTable medicalTable =
					new IncidentTraxMedicalHistoryTable();
				medicalTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					IncidentTraxMedicalHistoryTable.RowStatusCol,
					"R", Parameter.Operator.NEQ);
				medicalTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				IncidentTraxCardHistoryTable cardHistoryTable =
					new IncidentTraxCardHistoryTable();
				cardHistoryTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					IncidentTraxCardHistoryTable.RowStatusCol,
					"R", Parameter.Operator.NEQ);
				cardHistoryTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				IncidentTraxVerifyHistoryTable verifyHistoryTable =
					new IncidentTraxVerifyHistoryTable();
				verifyHistoryTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					IncidentTraxVerifyHistoryTable.RowStatusCol,
					"R", Parameter.Operator.NEQ);
				verifyHistoryTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				IncidentLogTable incidentLogTable = new IncidentLogTable();
				incidentLogTable.Transaction = trans;
				rowStatusParam =
					new Parameter(IncidentLogTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				incidentLogTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				IncidentCredentialTable credentialTable =
					new IncidentCredentialTable();
				credentialTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					IncidentCredentialTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				credentialTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				SubscribeTraxTable subscribeTraxTable = new SubscribeTraxTable();
				subscribeTraxTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					SubscribeTraxTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				subscribeTraxTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				// The emptiness check runs after every fill. Clearing removes the empty table
				// schemas too, so an empty result is a set with no tables.
				if (DataUtility.IsDataSetEmpty(set))
					set.Tables.Clear();
				trans.Commit();
			} catch {
				trans.Rollback();
				throw;
			} finally {
				trans.Dispose();
				cf.ReturnConnection(cn);
			}
		}

		/// <summary>
		/// Retrieve the incident history for the victim with the given
		/// identifier.
		/// </summary>
		public void FillByVictimIdentity(DataSet set, string IdentityCode) {
			// This keyDict is used only by the two FillRelations calls; it is not returned.
			IDictionary<string, IDictionary<int, int>> keyDict = new Dictionary<string, IDictionary<int, int>>();

			ConnectionFactory cf = new ConnectionFactory("Incident");
			DbConnection cn = cf.Open();
			DbTransaction trans = cn.BeginTransaction();
			try {
				IncidentTraxHistoryTable historyTable = new IncidentTraxHistoryTable();
				historyTable.Transaction = trans;
				historyTable.FillByVictimIdentity(IdentityCode);
				// Adds the helper's own DataTable to set, so set must not already hold a table of
				// the same name, or ADO.NET throws DuplicateNameException.
				set.Tables.Add(historyTable.DataTable);
				historyTable.FillRelations(set, keyDict);

				IncidentTraxMedicalHistoryTable medHistoryTable = new IncidentTraxMedicalHistoryTable();
				medHistoryTable.Transaction = trans;
				medHistoryTable.FillByVictimIdentity(IdentityCode);
				set.Tables.Add(medHistoryTable.DataTable);
				medHistoryTable.FillRelations(set, keyDict);

				// Both history reads share one transaction and are committed only if both succeed.
				trans.Commit();
			}
			catch {
				trans.Rollback();
				throw;
			}
			finally {
				trans.Dispose();
				cf.ReturnConnection(cn);
			}
		}
		/// <summary>
		/// Updates the database with the given data set information. Returns
		/// the source of all synchronized keys as a dictionary of dictionaries.
		/// </summary>
		/// <param name="set">Dataset containing the tables to update the database.</param>
		/// <returns>Dictionary containing the keys from the source set and the values
		/// placed in the database.</returns>
		public IDictionary<string, IDictionary<int, int>> Update(DataSet set) {
			IDictionary<string, IDictionary<int, int>> keyDict =
				new Dictionary<string, IDictionary<int, int>>();

			ConnectionFactory cf = new ConnectionFactory("Incident");
			DbConnection cn = cf.Open();
			DbTransaction trans = cn.BeginTransaction();
			// Each step writes through keyDict, and the same instance is passed to the next step.
			// Tables are synced in order, with organizations, assignments, equipment, teams,
			// persons, links and cards first. Then come location, incident and the incident-scoped
			// tables, so a table is synced after the tables listed before it.
			try {

				// Step 1 - Sync Organization (self referencing table).
				TraxOrganizationTable synchOrg = new TraxOrganizationTable();
				// IgnoreClientTime is set on the Trax tables, IncidentDevice and SubscribeTrax. It
				// is not set on Location, Incident, IncidentLink, IncidentAssignment,
				// IncidentTrax, the history, log or credential tables.
				synchOrg.Transaction = trans;
				synchOrg.IgnoreClientTime = true;
				synchOrg.SyncParent(set, keyDict);

				// Step 2 - Sync Assignment.
				TraxAssignmentTable synchAssignment = new TraxAssignmentTable();
				synchAssignment.Transaction = trans;
				synchAssignment.IgnoreClientTime = true;
				synchAssignment.SyncParent(set, keyDict);

				// Step 3 - Sync Equipment.
				TraxEquipmentTable synchEquip = new TraxEquipmentTable();
				synchEquip.Transaction = trans;
				synchEquip.IgnoreClientTime = true;
				synchEquip.SyncParent(set, keyDict);
				// SyncParent runs before SyncChildren for Equipment, Person and Card, so child
				// rows are synced after their parent rows.
				synchEquip.SyncChildren(set, keyDict);

				// Step 4 - Sync Team.
				TraxTeamTable synchTeam = new TraxTeamTable();
				synchTeam.Transaction = trans;
				synchTeam.IgnoreClientTime = true;
				// Team uses Sync rather than SyncParent before its SyncChildren call.
				synchTeam.Sync(set, keyDict);
				synchTeam.SyncChildren(set, keyDict);

				// Step 5 - Sync Person.
				TraxPersonTable synchPerson = new TraxPersonTable();
				synchPerson.Transaction = trans;
				synchPerson.IgnoreClientTime = true;
				synchPerson.SyncParent(set, keyDict);
				synchPerson.SyncChildren(set, keyDict);

				// Step 6 - Sync Correlation - TraxLink.
				TraxLinkTable synchTraxLink = new TraxLinkTable();
				synchTraxLink.Transaction = trans;
				synchTraxLink.IgnoreClientTime = true;
				synchTraxLink.SyncCorrelation(set, keyDict);

				// Step 7 - Sync Card.
				TraxCardTable synchCard = new TraxCardTable();
				synchCard.Transaction = trans;
				synchCard.IgnoreClientTime = true;
				synchCard.SyncParent(set, keyDict);
				synchCard.SyncChildren(set, keyDict);

				// Step 8 - Sync Location.
				LocationTable synchLoc = new LocationTable();
				synchLoc.Transaction = trans;
				// Location Parith information is need for new Incidents and a
				// current requirement for resource that have been added to existing
				// incidents.
				synchLoc.Sync(set, keyDict);

				// Step 9 - Sync Incident.
				IncidentTable synchIncident = new IncidentTable();
				synchIncident.Transaction = trans;
				synchIncident.Sync(set, keyDict);

				// Step 10 - Sync Correlation - IncidentLink.
				IncidentLinkTable incidentLinkTable = new IncidentLinkTable();
				incidentLinkTable.Transaction = trans;
				incidentLinkTable.SyncCorrelation(set, keyDict);

				// Step 11 - Sync IncidentDevice.
				IncidentDeviceTable synchIncidentDevice = new IncidentDeviceTable();
				synchIncidentDevice.Transaction = trans;
				synchIncidentDevice.IgnoreClientTime = true;
				synchIncidentDevice.Sync(set, keyDict);

				// Step 12 - Sync Assignment.
				IncidentAssignmentTable synchIncidentAssign = new IncidentAssignmentTable();
				synchIncidentAssign.Transaction = trans;
				synchIncidentAssign.Sync(set, keyDict);
				// SyncParentRelation runs only after Sync has processed every incident assignment
				// row in set.
				synchIncidentAssign.SyncParentRelation(set, keyDict);

				// Step 13 - Sync IncidentTrax.
				IncidentTraxTable synchITrax = new IncidentTraxTable();
				synchITrax.Transaction = trans;
				synchITrax.Sync(set, keyDict);

				// Step 14 - Sync IncidentTraxCardHistory.
				IncidentTraxCardHistoryTable synchICardHistory =
					new IncidentTraxCardHistoryTable();
				synchICardHistory.Transaction = trans;
				synchICardHistory.Sync(set, keyDict);

				// Step 15 - Sync IncidentTraxVerifyHistory.
				IncidentTraxVerifyHistoryTable synchIVerifyHistory =
					new IncidentTraxVerifyHistoryTable();
				synchIVerifyHistory.Transaction = trans;
				synchIVerifyHistory.Sync(set, keyDict);

				// Step 16 - Sync IncidentTraxMedicalHistory.
				IncidentTraxMedicalHistoryTable synchIMedicalHistory =
					new IncidentTraxMedicalHistoryTable();
				synchIMedicalHistory.Transaction = trans;
				synchIMedicalHistory.Sync(set, keyDict);

				// Step 17 - Sync IncidentTraxHistory.
				IncidentTraxHistoryTable synchIHistory =
					new IncidentTraxHistoryTable();
				synchIHistory.Transaction = trans;
				synchIHistory.Sync(set, keyDict);

				// Step 18 - Sync IncidentTraxLink.
				IncidentTraxHistoryLinkTable synchIHistoryLink =
					new IncidentTraxHistoryLinkTable();
				synchIHistoryLink.Transaction = trans;
				synchIHistoryLink.Sync(set, keyDict);

				// Step 19 - Sync IncidentLogTable.
				IncidentLogTable synchIncidentLog = new IncidentLogTable();
				synchIncidentLog.Transaction = trans;
				synchIncidentLog.Sync(set, keyDict);

				// Step 20 - Sync IncidentCredentialTable.
				IncidentCredentialTable synchCreds = new IncidentCredentialTable();
				synchCreds.Transaction = trans;
				synchCreds.Sync(set, keyDict);

				// Step 21 - Setup SyncDate Field (Always set to current DateTime for Incoming).
				SubscribeTraxTable subscribeTable = new SubscribeTraxTable();
				subscribeTable.Transaction = trans;
				subscribeTable.IgnoreClientTime = true;
				// Stamps only the Added SubscribeTrax rows in set with the current UTC time, just
				// before SyncCorrelation writes them. subscribeTable itself is not involved in the
				// stamping.
				SetSyncDate(set);

				// Step 22 - Sync SubscribeTrax.
				subscribeTable.SyncCorrelation(set, keyDict);

				// Update Temporary incidents that had data added.
				IncidentLogTable incidentLogTable = new IncidentLogTable();
				incidentLogTable.Transaction = trans;

				IncidentTable updateIncident = new IncidentTable();
				updateIncident.Transaction = trans;
				incidentLogTable.Update();
				trans.Commit();
			}
			catch {
				trans.Rollback();
				throw;
			} finally {
				cf.ReturnConnection(cn);
			}
			// Reached only after a successful commit. On failure, the exception propagates and no
			// dictionary is returned.
			return keyDict;
		}

		/// <summary>
		/// Sets the SyncDate field for the Incident incoming commands to the
		/// last time they were synced. This way they get downloaded back to the
		/// tablet that created it. The IncidentTrax table does not include the
		/// sync date.
		/// </summary>
		/// <param name="updateSet">Incoming incident data set.</param>
		public void SetSyncDate(DataSet updateSet) {
			// The helper is built only to read its TableName, which selects the matching DataTable
			// in the incoming set.
			SubscribeTraxTable table = new SubscribeTraxTable();
			DataTable dTable = updateSet.Tables[table.TableName];
			// A set without a SubscribeTrax table has nothing to stamp.
			if (dTable == null)
				return;
			foreach (DataRow row in dTable.Rows) {
				// Only Added rows are stamped. Modified and unchanged rows keep their incoming
				// SyncDate, and each stamped row reads DateTime.UtcNow separately, so times may
				// differ slightly between rows.
				if (row.RowState == DataRowState.Added) {
					row[SubscribeTrax.C_SYNCDATE] = DateTime.UtcNow;
				}
			}
		}

		/// <summary>
		/// Updates the device to match the general server updates. This will
		/// update the device if there are command that have actually changed
		/// the assignments on that device.
		/// </summary>
		/// <param name="updateSet">All tables that have incoming data.</param>
		/// <param name="incidentID">Device incident identifier.</param>
		public void UpdateDevice(DataSet updateSet, int incidentID) {
			// A null set, or one with no tables, returns before any connection is opened.
			if (updateSet == null || updateSet.Tables.Count < 1)
				return;

			IDictionary<string, IDictionary<int, int>> keyDict =
				new Dictionary<string, IDictionary<int, int>>();

			// These are declared outside the try so catch and finally can tell how far setup got.
			// If Open throws, trans stays null, the rollback is skipped and no connection is
			// returned.
			ConnectionFactory cf = null;
			DbConnection cn = null;
			DbTransaction trans = null;
			try {
				cf = new ConnectionFactory("Incident");
				cn = cf.Open();
				trans = cn.BeginTransaction();

				// Step 1 - Sync Organization (self referencing table).
				TraxOrganizationTable synchOrg = new TraxOrganizationTable();
				synchOrg.Transaction = trans;
				// Every table here uses SetReplicate instead of the IgnoreClientTime flag used by
				// Update.
				synchOrg.SetReplicate();
				synchOrg.SyncParent(updateSet, keyDict);

				// Step 2 - Sync Assignment.
				TraxAssignmentTable synchAssignment = new TraxAssignmentTable();
				synchAssignment.Transaction = trans;
				synchAssignment.SetReplicate();
				synchAssignment.SyncParent(updateSet, keyDict);

				// Step 3 - Sync Equipment.
				TraxEquipmentTable synchEquip = new TraxEquipmentTable();
				synchEquip.Transaction = trans;
				synchEquip.SetReplicate();
				synchEquip.SyncParent(updateSet, keyDict);
				synchEquip.SyncChildren(updateSet, keyDict);

				// Step 4 - Sync Person.
				TraxPersonTable synchPerson = new TraxPersonTable();
				// Unlike Update, Person is synced before Team here, and Card before the TraxLink
				// correlation.
				synchPerson.Transaction = trans;
				synchPerson.SetReplicate();
				synchPerson.SyncParent(updateSet, keyDict);
				synchPerson.SyncChildren(updateSet, keyDict);

				// Step 5 - Sync Team.
				TraxTeamTable synchTeam = new TraxTeamTable();
				synchTeam.Transaction = trans;
				synchTeam.SetReplicate();
				synchTeam.Sync(updateSet, keyDict);
				synchTeam.SyncChildren(updateSet, keyDict);

				// Step 6 - Sync Card.
				TraxCardTable synchCard = new TraxCardTable();
				synchCard.Transaction = trans;
				synchCard.SetReplicate();
				synchCard.SyncParent(updateSet, keyDict);
				synchCard.SyncChildren(updateSet, keyDict);

				// Step 7 - Sync Correlation - TraxLink.
				TraxLinkTable synchTraxLink = new TraxLinkTable();
				synchTraxLink.Transaction = trans;
				synchTraxLink.SetReplicate();
				// TraxLink is the last Trax step. The assignment pass that follows runs in the
				// same transaction, so its lookups can use the key mappings recorded by the steps
				// above.
				synchTraxLink.SyncCorrelation(updateSet, keyDict);

				// Step 8 - Sync Correlation - Assignments.
				UpdateDeviceAssignments(updateSet, incidentID, keyDict, trans);

				// Commits the Trax sync and all assignment replays together. An exception from the
				// assignment pass undoes the Trax sync as well.
				trans.Commit();
			}
			catch {
				if (trans != null)
					trans.Rollback();
				throw;
			} finally {
				if (trans != null)
					trans.Dispose();
				if (cn != null)
					cf.ReturnConnection(cn);
			}
		}

		/// <summary>
		/// Updates the assignment changes for the device based on the given
		/// data set.
		/// </summary>
		/// <param name="updateSet">All tables that have incoming data.</param>
		/// <param name="incidentID">Device incident identifier.</param>
		/// <param name="trans">Database transaction.</param>
		private void UpdateDeviceAssignments(
			DataSet updateSet, int incidentID,
			IDictionary<string, IDictionary<int, int>> keyDict, DbTransaction trans) {
			// Build some relations we need.
			IncidentTraxHistoryTable historyTable =
				new IncidentTraxHistoryTable();
			// Builds DataRelations over updateSet from relations chosen by position: indexes 0 and
			// 2 on the history table, 1 on IncidentTrax and on IncidentAssignment, and 0 on
			// TraxAssignment. The loop navigates history rows through these relations.
			Relation relation = historyTable.ForeignRelations[0];
			DataRelation traxRelation = Table.createRelationship(updateSet, relation);
			relation = historyTable.ForeignRelations[2];
			DataRelation fromAssignmentRelation = Table.createRelationship(updateSet, relation);
			IncidentTraxTable traxTable = new IncidentTraxTable();
			relation = traxTable.ForeignRelations[1];
			DataRelation incidentTraxAssignmentRelation = Table.createRelationship(updateSet, relation);
			IncidentAssignmentTable incidentAssignmentTable = new IncidentAssignmentTable();
			relation = incidentAssignmentTable.ForeignRelations[1];
			DataRelation incomingAssignmentRelation = Table.createRelationship(updateSet, relation);
			TraxAssignmentTable traxAssignmentTable = new TraxAssignmentTable();
			relation = traxAssignmentTable.ForeignRelations[0];
			DataRelation orgRelation = Table.createRelationship(updateSet, relation);

			// Expects updateSet to contain the IncidentTraxHistory table by the helper's
			// TableName.
			DataTable table = updateSet.Tables[historyTable.TableName];
			// Sorting the view by ActivityDate replays commands oldest first. A later command for
			// the same trax is then compared, through MaxIncidentTraxHistory, against history the
			// earlier one wrote in this transaction.
			table.DefaultView.Sort = "ActivityDate";			
			foreach (DataRowView rowView in table.DefaultView) {
    			DataRow row = rowView.Row;
				// Walks from the history row to its IncidentTrax row, then to that row's incident
				// assignment. GetSyncPk maps that assignment to a database Trax ID through
				// keyDict.
				DataRow traxRow = row.GetParentRow(traxRelation);
				DataRow incidentAssignmentRow =
				traxRow.GetParentRow(incidentTraxAssignmentRelation);
				TraxTable tt = new TraxTable();
				tt.KeyDict = keyDict;
				tt.Transaction = trans;
				int traxID = tt.GetSyncPk(incidentAssignmentRow, updateSet);
				tt.FillByPk(traxID);
				// Exactly one Trax row is required; anything else throws, rolling back the whole
				// UpdateDevice transaction.
				if (tt.DataTable.Rows.Count == 1) {
					Trax trax = tt[0];
					DataRow fromAssignmentRow =
						row.GetParentRow(fromAssignmentRelation);
					TraxAssignment traxAssignment =
						GetLocalAssignment(
						fromAssignmentRow.GetParentRow(incomingAssignmentRelation),
						orgRelation, trans);
					// With no matching local assignment, this history row is skipped without
					// error.
					if (traxAssignment == null) {
					    continue;
					}
					string type = row[IncidentTraxHistory.C_TYPECODE] as string;
					// Fill loads the latest recorded activity for this incident, trax and type
					// code, and Item2 holds its date.
					MaxIncidentTraxHistory max = new MaxIncidentTraxHistory();
					max.Transaction = trans;
					max.Fill(incidentID, trax.TraxID, type);
					// Applies the row only when no history exists or it is strictly newer. For
					// example, a stored date of 10:00 ignores an incoming 10:00 and applies an
					// incoming 10:01.
					if (max.DataTable.Rows.Count < 1 ||
							  (DateTime)row[IncidentTraxHistory.C_ACTIVITYDATE] > max[0].Item2) {
						// Only Movement and Leadership type codes are replayed; other codes pass
						// without change.
						if (type == "Movement") {
                            UpdateDeviceIncidentTrax(incidentID, row, trax, traxAssignment, trans);
						} else if (type == "Leadership") {
							UpdateDeviceIncidentTraxLeader(
								incidentID, trax, traxAssignment, row, trans);
						}
					}
				} else {
					throw new Exception(
						"IncidentDataHandler.UpdateDeviceAssignments - TraxRecord Not Found!");
				}
			}
		}
        /// <summary>
        /// Walks up the incident assignment tree, appending each level's AssignmentTraxID to
        /// parents. The first call looks up by incident and trax when incidentassignmentid is not
        /// positive, and later calls look up by ParentID. The walk stops at a ParentID of 0 or
        /// less, or when a trax is already in parents, so a cycle cannot recurse forever. For
        /// example, a first row (trax 5, parent 12) and row 12 (trax 8, parent int.MinValue) leave
        /// parents as [5, 8].
        /// </summary>
        public static void CollectParentTraxIDs(int incidentID, int incidentassignmentid, int traxid, List<int> parents, DbTransaction trans)
        {
            IncidentAssignmentTable iaTable = new IncidentAssignmentTable();
            iaTable.Transaction = trans;
            if (incidentassignmentid <= 0)
            {
                iaTable.FillByUniqueID(incidentID, traxid);
            }
            else
            {
                iaTable.FillByPk(incidentassignmentid);
            }
            if (iaTable.DataTable.Rows.Count > 0)
            {
                if (!parents.Contains(iaTable[0].AssignmentTraxID))
                {
                    parents.Add(iaTable[0].AssignmentTraxID);
                    if (iaTable[0].ParentID > 0)
                    {
                        CollectParentTraxIDs(incidentID, iaTable[0].ParentID, iaTable[0].AssignmentTraxID, parents, trans);
                    }
                }
            }
        }
		/// <summary>
		/// Gets the local assignment based on the incoming one from a device.
		/// Needed to get device trax identifiers.
		/// </summary>
		/// <param name="incomingAssignment">Incoming assignment record.</param>
		/// <param name="orgRelation">Organization relation.</param>
		/// <param name="transaction">Database transaction.</param>
		/// <returns></returns>
		private static TraxAssignment GetLocalAssignment(DataRow incomingAssignment, DataRelation orgRelation, DbTransaction transaction) {
			// The organization is optional. With no parent row, or without exactly one local
			// match, FillByLk below receives int.MinValue as the organization ID.
			DataRow parentRow = incomingAssignment.GetParentRow(orgRelation);
			TraxOrganization traxOrganization = null;
			if (parentRow != null) {
				TraxOrganizationTable toTable =
					new TraxOrganizationTable();
				toTable.Transaction = transaction;
				toTable.SetReplicate();
				toTable.FillByLk(parentRow);
				if (toTable.DataTable.Rows.Count == 1)
					traxOrganization = toTable[0];
			}
			TraxAssignmentTable table = new TraxAssignmentTable();
			table.Transaction = transaction;
			table.SetReplicate();
			table.FillByLk(incomingAssignment, traxOrganization == null ? int.MinValue : traxOrganization.TraxID);
			TraxAssignment localAssignment = null;
			// Exactly one local match is required; otherwise null is returned and
			// UpdateDeviceAssignments skips the history row.
			if (table.DataTable.Rows.Count == 1) {
				localAssignment = table[0];
				// The resolved organization, possibly null, is attached to the returned
				// assignment.
				localAssignment.TraxOrganization = traxOrganization;
			}
			return localAssignment;
		}

		/// <summary>
		/// Finds the assignment whose identity code is "On Scene" and returns this incident's
		/// IncidentAssignment for it. The lookup runs through iaTable, so its transaction and
		/// loaded rows are shared with the caller. taTable's DataTable is disposed in finally
		/// whether or not the lookup succeeds.
		/// </summary>
		private static IncidentAssignment GetOnSceneIncidentAssignment(int incidentID,
			IncidentAssignmentTable iaTable) {
			TraxAssignmentTable taTable = new
				TraxAssignmentTable();
			taTable.Transaction = iaTable.Transaction;
			try {
				TraxAssignment ta =
					taTable.FillByIdentityCode("On Scene", null);
				return iaTable.FillByUniqueID(incidentID, ta.TraxID);
			} finally {
				taTable.DataTable.Dispose();
			}
		}

		/// <summary>
		/// Updates the device with the given trax, replicating the changes to
		/// all of the necessary incident assignments and incident tracked
		/// items.
		/// </summary>
		/// <param name="incidentID">Device incident identifier.</param>
		/// <param name="historyRow">Incident History DataRow</param>
		/// <param name="trax">Trax to update.</param>
		/// <param name="traxAssignment">Trax assignment.</param>
		/// <param name="transaction">Database transaction.</param>
        private static void UpdateDeviceIncidentTrax(int incidentID, DataRow historyRow, Trax trax, TraxAssignment traxAssignment, DbTransaction transaction)
        {
            DateTime activityDate = (DateTime)historyRow[IncidentTraxHistory.C_ACTIVITYDATE]; ;

            IncidentAssignmentTable iaTable = new IncidentAssignmentTable();
            IncidentTraxTable itTable = new IncidentTraxTable();
            IncidentTraxHistoryTable ithTable = new IncidentTraxHistoryTable();
            IncidentDeviceTable deviceTable = null;
            SubscribeTraxTable subscribeTable = null;
            iaTable.Transaction = transaction;
            itTable.Transaction = transaction;
            ithTable.Transaction = transaction;
            // All three tables are put in replicate mode before any read or write.
            iaTable.SetReplicate();
            itTable.SetReplicate();
            ithTable.SetReplicate();

            try
            {
                // Collect current IncidentTrax, and look for Leadership Changes that affect us.
                IncidentTrax routetrax = itTable.FillByUniqueID(trax.TraxID, incidentID);
                // currrecord is the destination assignment named by the command, and routerecord
                // is the trax's own assignment row, which exists when the trax is itself an
                // assignment such as a team. Either can be null.
                IncidentAssignment currrecord = iaTable.FillByUniqueID(incidentID, traxAssignment.TraxID);
                IncidentAssignment routerecord = iaTable.FillByUniqueID(incidentID, trax.TraxID);
                IncidentAssignment onscenerecord = null;
                if (routetrax != null)
                {
                    // If GetLatest returns a Leadership entry for this trax relative to
                    // activityDate, the movement is dropped. A mismatch between that entry's
                    // target and the trax's current assignment is only traced.
                    IncidentTraxHistory leadChange = ithTable.GetLatest(routetrax.IncidentTraxID, "Leadership", activityDate);
                    if (leadChange != null)
                    {
                        if (leadChange.ToIncidentAssignmentID != routetrax.IncidentAssignmentID)
                        {
                            Trace.WriteLine(String.Format("UPDATEDEVICE WARNING: Found leadership change involving resource {0} and parent {1}, but resource belongs to {2}.",
                                routetrax.IncidentTraxID, leadChange.ToIncidentAssignmentID, routetrax.IncidentAssignmentID));
                        }
                        return;
                    }
                }
                

                // Walks upward from the destination's parent through ParentID until int.MinValue
                // or the trax's own assignment is reached. For example, if trax T owns assignment
                // 20 and the destination 30 has parent 25, whose parent is 20, the walk goes 25
                // then 20 and stops on a match.
                if ( currrecord != null  && routerecord != null)
                {
                    int assignmentlevel = currrecord.ParentID;
                    int traxrecordlevel = routerecord.IncidentAssignmentID;
                    while (assignmentlevel != int.MinValue && assignmentlevel != traxrecordlevel)
                    {
                        IncidentAssignment recs = iaTable.FillByPk(assignmentlevel, false);
                        assignmentlevel = (recs != null) ? recs.ParentID : int.MinValue;
                    }
                    // A match means the destination lies inside the trax's own subtree, and moving
                    // the trax there would make it an ancestor of itself. So the destination is
                    // first re-parented under On Scene, and its own IncidentTrax records that
                    // move.
                    if (assignmentlevel == traxrecordlevel)
                    {
                        onscenerecord = GetOnSceneIncidentAssignment(incidentID, iaTable);
                        currrecord.ParentID = onscenerecord.IncidentAssignmentID;
                        IncidentTrax routetraxrecord = itTable.FillByUniqueID(currrecord.AssignmentTraxID, incidentID);
                        if (routetraxrecord != null)
                        {
                            routetraxrecord.OldIncidentAssignmentID = routetraxrecord.IncidentAssignmentID;
                            routetraxrecord.IncidentAssignmentID = onscenerecord.IncidentAssignmentID;
                            routetraxrecord.IsMovementUpdated = true;
                            ithTable.AddMove(routetraxrecord, routetraxrecord.IncidentDeviceID, activityDate, false);
                        }
                    }
                }
                // A destination without an incident assignment row is created under On Scene. It
                // is saved before routetrax is compared with it.
                if (currrecord == null)
                {
                    if (onscenerecord == null) onscenerecord = GetOnSceneIncidentAssignment(incidentID, iaTable);
                    currrecord = iaTable.AddNewRow();
                    currrecord.AssignmentTraxID = traxAssignment.TraxID;
                    currrecord.IncidentID = incidentID;
                    currrecord.IsNew = true;
                    currrecord.ParentID = onscenerecord.IncidentAssignmentID;
                    iaTable.Update();
                }


                deviceTable = new IncidentDeviceTable();
                deviceTable.Transaction = transaction;
                IncidentDevice thisdevice = deviceTable.FillByIncidentID(incidentID);

                // A Team trax with no assignment row of its own gets one. Its ParentID is set
                // below when the trax changes assignment.
                if (trax.ReferenceTraxTypeID == (int)TraxType.Team && routerecord == null)
                {
                    routerecord = iaTable.AddNewRow();
                    routerecord.AssignmentTraxID = trax.TraxID;
                    routerecord.IncidentID = incidentID;
                    routerecord.IsNew = true;
                }


                // This is the trax's first appearance on the incident: a new IncidentTrax row is
                // created for this device, and a SubscribeTrax subscription is added, stamped with
                // the trax's RowVersion.
                if (routetrax == null)
                {
                    routetrax = itTable.AddNewRow();
                    routetrax.IncidentDeviceID = thisdevice.IncidentDeviceID;
                    routetrax.IncidentID = incidentID;
                    routetrax.IsNew = true;
                    routetrax.TraxID = trax.TraxID;
                    subscribeTable = new SubscribeTraxTable();
                    subscribeTable.Transaction = transaction;
                    subscribeTable.AddSubscription(thisdevice.IncidentDeviceID, trax.TraxID, false, trax.RowVersion);
                }


                //assignment
                if (routetrax.IncidentAssignmentID != currrecord.IncidentAssignmentID)
                {
                    // The old assignment is kept for the move record. The trax's own assignment
                    // row is re-parented under the destination, and a leader loses the leader
                    // flag, which is flagged as a leadership update.
                    routetrax.OldIncidentAssignmentID = routetrax.IncidentAssignmentID;
                    routetrax.IncidentAssignmentID = currrecord.IncidentAssignmentID;
                    if (routerecord != null) routerecord.ParentID = currrecord.IncidentAssignmentID;
                    routetrax.IsMovementUpdated = true;
                    if (routetrax.IsLeader)
                    {
                        routetrax.IsLeader = false;
                        routetrax.IsLeadershipUpdated = true;
                    }
                }

                // role
                string roleValue = historyRow[IncidentTraxHistory.C_ASSIGNMENTROLE] as string;
                // DBNull becomes null through the as cast, and DBEquals decides whether the stored
                // role differs. Any difference marks the row as movement-updated.
                if (!routetrax.AssignmentRole.DBEquals(roleValue, null))
                {
                    routetrax.AssignmentRole = roleValue;
                    routetrax.IsMovementUpdated = true;
                }

                // seat
                string seatValue = historyRow[IncidentTraxHistory.C_SEATPOSITION] as string;
                if (!routetrax.SeatPosition.DBEquals(seatValue, null))
                {
                    routetrax.SeatPosition = seatValue;
                    routetrax.IsMovementUpdated = true;
                }

                // location
                int? locintvalue = historyRow[IncidentTraxHistory.C_LOCATIONID] as int?;
                // A DBNull location becomes int.MinValue, the same marker held by an unset
                // LocationID. For example, a null history value against a LocationID of
                // int.MinValue is no change.
                int locValue = locintvalue.HasValue ? locintvalue.GetValueOrDefault() : int.MinValue;
                if (!locValue.Equals(routetrax.LocationID))
                {
                    routetrax.LocationID = locValue;
                    routetrax.IsMovementUpdated = true;
                }

                //assignedlocation
                locintvalue = historyRow[IncidentTraxHistory.C_ASSIGNEDLOCATIONID] as int?;
                // Uses the same int.MinValue rule as LocationID, applied to AssignedLocationID.
                int assignedlocValue = locintvalue.HasValue ? locintvalue.GetValueOrDefault() : int.MinValue;
                if (!assignedlocValue.Equals(routetrax.AssignedLocationID))
                {

                    routetrax.AssignedLocationID = assignedlocValue;
                    routetrax.IsMovementUpdated = true;
                }

                 
                // Apply Updates.
                iaTable.Update();
                // iaTable is saved before itTable, so new or re-parented assignment rows are
                // written before the IncidentTrax rows that point to them.
                itTable.Update();

				// Replicate to history table
                bool ismachineread;
                bool? ismachinereadcheck = historyRow[IncidentTraxHistory.C_ISMACHINEREAD] as bool?;
                // A missing IsMachineRead value counts as false for both history entries.
                ismachineread = ismachinereadcheck.HasValue ? ismachinereadcheck.GetValueOrDefault() : false;
                // AddMove may return null, which is checked. Otherwise its TypeCode is overwritten
                // to "Command Movement", and a leadership entry is added with the same activity
                // date before the history rows are saved.
                IncidentTraxHistory moveHistory = ithTable.AddMove(
                    routetrax, routetrax.IncidentDeviceID, activityDate, ismachineread);
                if (moveHistory != null)
                    moveHistory.TypeCode = "Command Movement";
                ithTable.AddLeadershipChange(
                    routetrax, routetrax.IncidentDeviceID, activityDate, ismachineread);
                ithTable.Update();
            } finally {
				// Close open tables.
				itTable.DataTable.Dispose();
				// The finally block disposes the helpers' DataTables on every exit, including the
				// early leadership return. The device and subscribe tables exist only past certain
				// points, hence their null checks.
				iaTable.DataTable.Dispose();
				ithTable.DataTable.Dispose();
				if (deviceTable != null)
					deviceTable.DataTable.Dispose();
				if (subscribeTable != null)
					subscribeTable.DataTable.Dispose();
			}
		}

		/// <summary>
		/// Replays a Leadership command for a trax the device tracks. It returns without changes
		/// when the trax or its destination assignment is not on this incident, or when the command
		/// is not newer than the assignment's active-leader date. It also returns when the latest
		/// Movement entry points elsewhere, or when the leader flag already matches.
		/// </summary>
		private static void UpdateDeviceIncidentTraxLeader(int incidentID,
			Trax trax, TraxAssignment traxAssignment,
			DataRow historyRow, DbTransaction transaction) {
			// Is this even a resource tracked by the device?
			IncidentTraxTable itTable = new IncidentTraxTable();
			itTable.Transaction = transaction;
			itTable.SetReplicate();
			IncidentTrax incidentTrax =
				itTable.FillByUniqueID(trax.TraxID, incidentID);
			if (incidentTrax == null)
				return;

			// Is the command change more recent than the current state?
			DateTime activityDate = (DateTime)
				historyRow[IncidentTraxHistory.C_ACTIVITYDATE];
			// The destination assignment must already exist on this incident; unlike a movement, a
			// leadership command never creates one.
			IncidentAssignmentTable iaTable = new IncidentAssignmentTable();
			iaTable.Transaction = transaction;
			iaTable.SetReplicate();
			IncidentAssignment incidentAssignment =
				iaTable.FillByUniqueID(incidentID, traxAssignment.TraxID);
			if (incidentAssignment == null)
				return;
			DateTime? maxActiveLeader =
				ActiveLeaderDateView.GetDateOfActiveLeader(incidentAssignment.IncidentAssignmentID,
				transaction);
			// Equal times count as stale. A leader set at 10:00 blocks a command dated 10:00,
			// while one dated 10:01 goes through.
			if (maxActiveLeader.HasValue && activityDate <= maxActiveLeader.GetValueOrDefault())
				return;

			// Okay, good, have to update a leadership change.
			IncidentTraxHistoryTable historyTable =
				new IncidentTraxHistoryTable();
			historyTable.Transaction = transaction;
			historyTable.SetReplicate();
			// The trax sits in a different assignment from the one the command names, so the
			// latest Movement entry is consulted before the assignment is corrected.
			if (incidentAssignment.IncidentAssignmentID != incidentTrax.IncidentAssignmentID) {
				// Correct the Assignment first. Note that this will likely
				// throw off the client that sent the command, but no one since
				// they uploaded that history record could have made changes to
				// the assignment structure.
				IncidentTraxHistory incidentTraxHistory =
					historyTable.GetLatest(incidentTrax.IncidentTraxID, "Movement", activityDate);
				// If the latest movement went to some other assignment, the request is refused. If
				// it went to the commanded one, the mismatch is only traced.
				if (incidentTraxHistory != null) {
					if (incidentTraxHistory.ToIncidentAssignmentID != incidentAssignment.IncidentAssignmentID) {
						// Okay, this may just be a case for round robin requests.
						// Simply deny the change request.
						return;
					}
					else {
						Trace.WriteLine(
							String.Format("UPDATEDEVICE WARNING: In IncidentTrax record {0}, current IncidentAssignment is {1}; expected {2}."
							, incidentTrax.IncidentTraxID, incidentTrax.IncidentAssignmentID
							, incidentAssignment.IncidentAssignmentID));
					}
				}
				else {
					// With no movement history, the correction itself is flagged as a movement
					// update.
					incidentTrax.IsMovementUpdated = true;
				}
				incidentTrax.IncidentAssignmentID =
					incidentAssignment.IncidentAssignmentID;
			}

			// Correct for leadership. Start by checking if this is a no-op.
			bool isLeader;
			// A missing IsLeader value counts as false. If the flag already matches, the method
			// returns before anything is saved.
			bool? isLeaderCheck = historyRow[IncidentTraxHistory.C_ISLEADER] as bool?;
			isLeader = isLeaderCheck.HasValue ? isLeaderCheck.GetValueOrDefault() : false;
			if (incidentTrax.IsLeader == isLeader)
				return;

			// New leader, clear current leader.
			if (isLeader) {
				// ToArray takes the current leaders of the assignment before any are changed. Each
				// one is demoted and gets its own leadership history entry at the command's
				// activity date.
				IncidentTrax[] leaders = System.Linq.Enumerable.ToArray(
					itTable.GetByLeadership(
						incidentTrax.IncidentAssignmentID, true, false));
				foreach (IncidentTrax leader in leaders) {
					leader.IsLeader = false;
					leader.IsLeadershipUpdated = true;
					historyTable.AddLeadershipChange(
						leader, leader.IncidentDeviceID, activityDate, false);
				}
			}

			// The trax gets the new flag, and both a move entry and a leadership entry are
			// recorded for it at activityDate.
			incidentTrax.IsLeader = isLeader;
			incidentTrax.IsLeadershipUpdated = true;
			bool isMachineRead;
			bool? isMachineReadCheck = historyRow[IncidentTraxHistory.C_ISMACHINEREAD] as bool?;
			isMachineRead = isMachineReadCheck.HasValue ? isMachineReadCheck.GetValueOrDefault() : false;
			historyTable.AddMove(
				incidentTrax, incidentTrax.IncidentDeviceID, activityDate, isMachineRead);
			historyTable.AddLeadershipChange(
				incidentTrax, incidentTrax.IncidentDeviceID, activityDate, isMachineRead);

			// Done, update database.
			historyTable.Update();
			// History rows are saved first, then the IncidentTrax rows, both in the caller's
			// transaction.
			itTable.Update();
		}

		/// <summary>
		/// Marks the database tables affected in the data set as being
		/// uploaded and in need to be downloaded.
		/// </summary>
		public void MarkReplicated(DataSet set) {
			ConnectionFactory cf = new ConnectionFactory("Incident");
			DbConnection cn = cf.Open();
			DbTransaction trans = cn.BeginTransaction();
			try {
				// NOTE: The order of the selection does not need to be
				// changed for the Table.FillSet() but if you change it
				// for the DataReader may fail.

				// Step through all of the Tables that are in the DataSet.
				foreach (DataTable dTable in set.Tables) {
					// Automatically build the object type for the table in
					// the data set.
					string fullName =
						"Elledor.DataAccess.Model.Incident." + dTable.TableName + "Table";
					// The table class is found by convention: the namespace prefix, plus the
					// DataTable's name, plus "Table". For example, a table named IncidentLink maps
					// to IncidentLinkTable. Each table in set needs such a class with a public
					// parameterless constructor.
					System.Type t = System.Type.GetType(fullName);
					System.Reflection.ConstructorInfo ci =
						t.GetConstructor(new Type[] { });
					Table table = (Table)ci.Invoke(null);
					table.Transaction = trans;

					// Import incoming data to a table in the database.
					table.ImportRows(dTable.Rows);
					// Set the flags for replicating.
					table.MarkReplicatedRows();
					// Ensure the replicate table has been updated.
					table.SetReplicate();
					// Write the updated data to the database.
					table.Update();
				}
				// All tables are committed together, so a failure on any one rolls back the marks
				// on every table.
				trans.Commit();
			}
			catch {
				trans.Rollback();
				throw;
			}
			finally {
				trans.Dispose();
				cf.ReturnConnection(cn);
			}
		}
		
		/// <summary>
		/// Marks the database tables affected in the data set as being uploaded
		/// and in need to be downloaded.
		/// </summary>
		/// <param name="dataTable">Dataset table to import into.</param>
		/// <param name="trans">Database transaction.</param>
		public void MarkReplicated(DataTable dataTable, DbTransaction trans) {
			// A null table, such as a missing IncidentLink table, does nothing. The caller owns
			// the transaction.
			if (dataTable == null)
				return;

			// Automatically build the object type for the table in the data set.
			string fullName = "Elledor.DataAccess.Model.Incident." + dataTable.TableName + "Table";
			// Uses the same name convention as the DataSet overload, so TableName must match a
			// model class.
			System.Type t = System.Type.GetType(fullName);
			System.Reflection.ConstructorInfo ci = t.GetConstructor(new Type[] { });
			Table table = (Table)ci.Invoke(null);
			table.Transaction = trans;

			// Import incoming data to a table in the database.
			table.ImportRows(dataTable.Rows);
			// Set the flags for replicating.
			table.MarkReplicatedRows();
			// Ensure the replicate table has been updated.
			table.SetReplicate();
			// Write the updated data to the database.
			table.Update();
		}

		/// <summary>
		/// Loads the schema first and forces every DateTime column to UTC mode before any data is
		/// read. Dates are therefore parsed under that mode rather than the default.
		/// </summary>
		public DataSet ReadXml(string xmlFilename, string xmlSchemaFilename) {
			DataSet dSet = new DataSet();
			XmlTextReader reader = new XmlTextReader(xmlFilename);
			// With a null XmlResolver, the reader does not fetch external resources such as DTDs
			// or external entities.
			reader.XmlResolver = null;
			dSet.ReadXmlSchema(xmlSchemaFilename);
			// Fix the DateTimeMode on each date in the Schema
			foreach (DataTable table in dSet.Tables) {
				foreach (DataColumn column in table.Columns) {
					if (column.DataType == typeof(DateTime))
						column.DateTimeMode = DataSetDateTime.Utc;
				}
			}
			dSet.ReadXml(reader);
			reader.Close();
			return dSet;
		}

		/// <summary>
		/// Writes the data without an inline schema, as UTF-8 indented with four spaces. The schema
		/// is written to a separate file only when a file name is given.
		/// </summary>
		public void WriteXml(DataSet set, string xmlFilename, string xmlSchemaFilename) {
			XmlWriter writer = XmlWriter.Create(xmlFilename, new XmlWriterSettings()
			   {
				   Encoding = Encoding.UTF8,
				   Indent = true,
				   IndentChars = "    "
			   });
			try {
				set.WriteXml(writer, XmlWriteMode.IgnoreSchema);
				writer.Flush();
			} finally {
			    if (writer != null) writer.Dispose();
			}
			if (!String.IsNullOrEmpty(xmlSchemaFilename))
				set.WriteXmlSchema(xmlSchemaFilename);
		}

		/// <summary>
		/// Follows the same fill sequence as Fill, then adds IncidentDiagram and
		/// IncidentDiagramNode rows. The emptiness check therefore covers the diagram tables as
		/// well.
		/// </summary>
		public void FillCS(DataSet set) {
			IDictionary<string, IDictionary<int, int>> keyDict = new Dictionary<string, IDictionary<int, int>>();

			ConnectionFactory cf = new ConnectionFactory("Incident");
			DbConnection cn = cf.Open();
			DbTransaction trans = cn.BeginTransaction();
			try {
				// NOTE: The order of the selection does not need to be changed for the
				// Table.FillSet() but if you change it for the DataReader may fail.
				TraxTable traxTable = new TraxTable();
				traxTable.Transaction = trans;
				Parameter rowStatusParam =
					new Parameter(TraxTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				traxTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				TraxEquipmentTable equipmentTable = new TraxEquipmentTable();
				equipmentTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					TraxEquipmentTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				equipmentTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				TraxAssignmentTable assignmentTable = new TraxAssignmentTable();
				assignmentTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					TraxAssignmentTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				assignmentTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				TraxPersonTable personTable = new TraxPersonTable();
				personTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					TraxPersonTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				personTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				// New Person format for the Generic Tablet Download.
				TraxPersonSyncView syncView = new TraxPersonSyncView();
				syncView.Transaction = trans;
				syncView.FillView();
				syncView.FillSet(set, new TraxPersonTable(), keyDict);

				TraxTeamTable teamTable = new TraxTeamTable();
				teamTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					TraxTeamTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				teamTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				TraxLinkTable traxLinkTable = new TraxLinkTable();
				traxLinkTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					TraxLinkTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				traxLinkTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				TraxOrganizationTable traxOrgTable = new TraxOrganizationTable();
				traxOrgTable.Transaction = trans;
				rowStatusParam =
					new Parameter(TraxOrganizationTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				traxOrgTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				TraxCardTable cardTable = new TraxCardTable();
				cardTable.Transaction = trans;
				rowStatusParam =
					new Parameter(TraxCardTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				cardTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				IncidentTable incidentTable = new IncidentTable();
				incidentTable.Transaction = trans;
				rowStatusParam =
					new Parameter(IncidentTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				incidentTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);
				incidentTable.FillRelations(set, keyDict);

				IncidentDeviceTable incidentDeviceTable = new IncidentDeviceTable();
				incidentDeviceTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					IncidentDeviceTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				incidentDeviceTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				IncidentLinkTable incidentLinkTable = new IncidentLinkTable();
				incidentLinkTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					IncidentLinkTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				incidentLinkTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				IncidentTraxTable incidentTraxTable = new IncidentTraxTable();
				incidentTraxTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					IncidentTraxTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				incidentTraxTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);
				incidentTraxTable.FillRelations(set, keyDict);

				IncidentAssignmentTable incidentAssignmentTable = new IncidentAssignmentTable();
				incidentAssignmentTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					IncidentAssignmentTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				incidentAssignmentTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);
				incidentAssignmentTable.FillRelations(set, keyDict);

				LocationTable locationTable = new LocationTable();
				locationTable.Transaction = trans;
				rowStatusParam =
					new Parameter(LocationTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				locationTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				IncidentTraxHistoryTable movementTable = new IncidentTraxHistoryTable();
				movementTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					IncidentTraxHistoryTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				movementTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);
				// No Relations to fill.

				IncidentTraxHistoryLinkTable movementLinkTable =
					new IncidentTraxHistoryLinkTable();
				movementLinkTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					IncidentTraxHistoryLinkTable.RowStatusCol,
					"R", Parameter.Operator.NEQ);
				movementLinkTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);
				// No Relations to fill.

				IncidentTraxMedicalHistoryTable medicalTable =
					new IncidentTraxMedicalHistoryTable();
				medicalTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					IncidentTraxMedicalHistoryTable.RowStatusCol,
					"R", Parameter.Operator.NEQ);
				medicalTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				IncidentTraxCardHistoryTable cardHistoryTable =
					new IncidentTraxCardHistoryTable();
				cardHistoryTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					IncidentTraxCardHistoryTable.RowStatusCol,
					"R", Parameter.Operator.NEQ);
				cardHistoryTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				IncidentTraxVerifyHistoryTable verifyHistoryTable =
					new IncidentTraxVerifyHistoryTable();
				verifyHistoryTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					IncidentTraxVerifyHistoryTable.RowStatusCol,
					"R", Parameter.Operator.NEQ);
				verifyHistoryTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				IncidentLogTable incidentLogTable = new IncidentLogTable();
				incidentLogTable.Transaction = trans;
				rowStatusParam =
					new Parameter(IncidentLogTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				incidentLogTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				IncidentCredentialTable credentialTable =
					new IncidentCredentialTable();
				credentialTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					IncidentCredentialTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				credentialTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				SubscribeTraxTable subscribeTraxTable = new SubscribeTraxTable();
				subscribeTraxTable.Transaction = trans;
				rowStatusParam =
					new Parameter(
					SubscribeTraxTable.RowStatusCol, "R", Parameter.Operator.NEQ);
				subscribeTraxTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

                // Add new diagram stuff
                IncidentDiagramTable incidentDiagramTable = new IncidentDiagramTable();
                // The diagram tables are filled after SubscribeTrax, each excluding RowStatus "R"
                // and sharing keyDict like the tables above.
                incidentDiagramTable.Transaction = trans;
                rowStatusParam =
                    new Parameter(
                    IncidentDiagramTable.RowStatusCol, "R", Parameter.Operator.NEQ);
                incidentDiagramTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

                IncidentDiagramNodeTable incidentDiagramNodeTable = new IncidentDiagramNodeTable();
                incidentDiagramNodeTable.Transaction = trans;
                rowStatusParam =
                    new Parameter(
                    IncidentDiagramTable.RowStatusCol, "R", Parameter.Operator.NEQ);
                incidentDiagramNodeTable.FillSet(set, new Parameter[] { rowStatusParam }, keyDict);

				// The check runs after the diagram fills, so a set holding only diagram rows is
				// kept.
				if (DataUtility.IsDataSetEmpty(set))
					set.Tables.Clear();
				trans.Commit();
			} catch {
				trans.Rollback();
				throw;
			} finally {
				trans.Dispose();
				cf.ReturnConnection(cn);
			}
		}

		/// <summary>
		/// Runs the same 22 steps as Update, then syncs diagrams and nodes in replicate mode. It
		/// does not run Update's final IncidentLog save.
		/// </summary>
		public IDictionary<string, IDictionary<int, int>> UpdateCS(DataSet set) {
			IDictionary<string, IDictionary<int, int>> keyDict =
				new Dictionary<string, IDictionary<int, int>>();

			ConnectionFactory cf = new ConnectionFactory("Incident");
			DbConnection cn = cf.Open();
			DbTransaction trans = cn.BeginTransaction();
			try {

				// Step 1 - Sync Organization (self referencing table).
				TraxOrganizationTable synchOrg = new TraxOrganizationTable();
				synchOrg.Transaction = trans;
				synchOrg.IgnoreClientTime = true;
				synchOrg.SyncParent(set, keyDict);

				// Step 2 - Sync Assignment.
				TraxAssignmentTable synchAssignment = new TraxAssignmentTable();
				synchAssignment.Transaction = trans;
				synchAssignment.IgnoreClientTime = true;
				synchAssignment.SyncParent(set, keyDict);

				// Step 3 - Sync Equipment.
				TraxEquipmentTable synchEquip = new TraxEquipmentTable();
				synchEquip.Transaction = trans;
				synchEquip.IgnoreClientTime = true;
				synchEquip.SyncParent(set, keyDict);
				synchEquip.SyncChildren(set, keyDict);

				// Step 4 - Sync Team.
				TraxTeamTable synchTeam = new TraxTeamTable();
				synchTeam.Transaction = trans;
				synchTeam.IgnoreClientTime = true;
				synchTeam.Sync(set, keyDict);
				synchTeam.SyncChildren(set, keyDict);

				// Step 5 - Sync Person.
				TraxPersonTable synchPerson = new TraxPersonTable();
				synchPerson.Transaction = trans;
				synchPerson.IgnoreClientTime = true;
				synchPerson.SyncParent(set, keyDict);
				synchPerson.SyncChildren(set, keyDict);

				// Step 6 - Sync Correlation - TraxLink.
				TraxLinkTable synchTraxLink = new TraxLinkTable();
				synchTraxLink.Transaction = trans;
				synchTraxLink.IgnoreClientTime = true;
				synchTraxLink.SyncCorrelation(set, keyDict);

				// Step 7 - Sync Card.
				TraxCardTable synchCard = new TraxCardTable();
				synchCard.Transaction = trans;
				synchCard.IgnoreClientTime = true;
				synchCard.SyncParent(set, keyDict);
				synchCard.SyncChildren(set, keyDict);

				// Step 8 - Sync Location.
				LocationTable synchLoc = new LocationTable();
				synchLoc.Transaction = trans;
				// Location Parith information is need for new Incidents and a
				// current requirement for resource that have been added to existing
				// incidents.
				synchLoc.Sync(set, keyDict);

				// Step 9 - Sync Incident.
				IncidentTable synchIncident = new IncidentTable();
				synchIncident.Transaction = trans;
				synchIncident.Sync(set, keyDict);

				// Step 10 - Sync Correlation - IncidentLink.
				IncidentLinkTable incidentLinkTable = new IncidentLinkTable();
				incidentLinkTable.Transaction = trans;
				incidentLinkTable.SyncCorrelation(set, keyDict);

				// Step 11 - Sync IncidentDevice.
				IncidentDeviceTable synchIncidentDevice = new IncidentDeviceTable();
				synchIncidentDevice.Transaction = trans;
				synchIncidentDevice.IgnoreClientTime = true;
				synchIncidentDevice.Sync(set, keyDict);

				// Step 12 - Sync Assignment.
				IncidentAssignmentTable synchIncidentAssign = new IncidentAssignmentTable();
				synchIncidentAssign.Transaction = trans;
				synchIncidentAssign.Sync(set, keyDict);
				synchIncidentAssign.SyncParentRelation(set, keyDict);

				// Step 13 - Sync IncidentTrax.
				IncidentTraxTable synchITrax = new IncidentTraxTable();
				synchITrax.Transaction = trans;
				synchITrax.Sync(set, keyDict);

				// Step 14 - Sync IncidentTraxCardHistory.
				IncidentTraxCardHistoryTable synchICardHistory =
					new IncidentTraxCardHistoryTable();
				synchICardHistory.Transaction = trans;
				synchICardHistory.Sync(set, keyDict);

				// Step 15 - Sync IncidentTraxVerifyHistory.
				IncidentTraxVerifyHistoryTable synchIVerifyHistory =
					new IncidentTraxVerifyHistoryTable();
				synchIVerifyHistory.Transaction = trans;
				synchIVerifyHistory.Sync(set, keyDict);

				// Step 16 - Sync IncidentTraxMedicalHistory.
				IncidentTraxMedicalHistoryTable synchIMedicalHistory =
					new IncidentTraxMedicalHistoryTable();
				synchIMedicalHistory.Transaction = trans;
				synchIMedicalHistory.Sync(set, keyDict);

				// Step 17 - Sync IncidentTraxHistory.
				IncidentTraxHistoryTable synchIHistory =
					new IncidentTraxHistoryTable();
				synchIHistory.Transaction = trans;
				synchIHistory.Sync(set, keyDict);

				// Step 18 - Sync IncidentTraxLink.
				IncidentTraxHistoryLinkTable synchIHistoryLink =
					new IncidentTraxHistoryLinkTable();
				synchIHistoryLink.Transaction = trans;
				synchIHistoryLink.Sync(set, keyDict);

				// Step 19 - Sync IncidentLogTable.
				IncidentLogTable synchIncidentLog = new IncidentLogTable();
				synchIncidentLog.Transaction = trans;
				synchIncidentLog.Sync(set, keyDict);

				// Step 20 - Sync IncidentCredentialTable.
				IncidentCredentialTable synchCreds = new IncidentCredentialTable();
				synchCreds.Transaction = trans;
				synchCreds.Sync(set, keyDict);

				// Step 21 - Setup SyncDate Field (Always set to current DateTime for Incoming).
				SubscribeTraxTable subscribeTable = new SubscribeTraxTable();
				subscribeTable.Transaction = trans;
				subscribeTable.IgnoreClientTime = true;
				SetSyncDate(set);

				// Step 22 - Sync SubscribeTrax.
				subscribeTable.SyncCorrelation(set, keyDict);

                // Step 23 - Sync IncidentDiagram and Node
                try {
                    // Diagram and node syncs share the outer transaction and keyDict. Nodes are
                    // synced after diagrams.
                    IncidentDiagramTable incidentDiagramTable = new IncidentDiagramTable();
                    incidentDiagramTable.Transaction = trans;
                    incidentDiagramTable.SetReplicate();
                    incidentDiagramTable.Sync(set, keyDict);

                    IncidentDiagramNodeTable incidentDiagramNodeTable = new IncidentDiagramNodeTable();
                    incidentDiagramNodeTable.Transaction = trans;
                    incidentDiagramNodeTable.SetReplicate();
                    incidentDiagramNodeTable.Sync(set, keyDict);
                } catch {
                    // A diagram or node failure is logged as a warning to the event log and not
                    // rethrown, so execution continues to Commit.
                    EventLog.WriteEntry("CommandServer", "An Exception Occurred Writing IncidentDiagram/Node tables", EventLogEntryType.Warning);
                }

				// Commits every earlier step; an exception before this point, other than a diagram
				// failure, rolls everything back.
				trans.Commit();
			} catch {
				trans.Rollback();
				throw;
			} finally {
				cf.ReturnConnection(cn);
			}
			return keyDict;
		}
	}
}
