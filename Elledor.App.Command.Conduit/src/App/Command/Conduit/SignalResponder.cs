using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using Elledor.App.Command.Conduit.Properties;
using Elledor.Common.Interfaces.Data;
using Elledor.Common.Pii;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.DataAccess.Replication;
using Elledor.DataAccess.Views.Incident;

namespace Elledor.App.Command.Conduit
{
	#region Responder Class

	/// <summary>
	///		Responds to signal-receiver events by extracting the latest incident data from the database
	///		and packaging the data as new and updated resources and endpoints for use by the incident log and
	///		incident map.
	/// </summary>
	internal sealed class SignalResponder : IDisposable
	{
		#region Fields

		private Dictionary<int, DateTime> _syncTimes;
		private DataSet _set = new DataSet();

		private bool _isInitialized;
		private bool _isParsed;
		private DateTime _latestLogEntry = DateTime.MinValue;

		private Dictionary<int, IOrganization> _orgCache = new Dictionary<int, IOrganization>();
		private List<IResourceParentInfo> _assignmentsNew = new List<IResourceParentInfo>();
		private List<IResourceParentInfo> _assignmentsUpdated = new List<IResourceParentInfo>();
		private List<IEquipmentInfo> _equipmentNew = new List<IEquipmentInfo>();
		private List<IEquipmentInfo> _equipmentUpdated = new List<IEquipmentInfo>();
		private List<IResourceInfo> _peopleNew = new List<IResourceInfo>();
		private List<IResourceInfo> _peopleUpdated = new List<IResourceInfo>();
		private List<IMovedItem> _resourcesMoved = new List<IMovedItem>();
		private List<IIncidentLogEntry> _incidentLogEntries = new List<IIncidentLogEntry>();
		private Dictionary<string, Table> _tableCache = new Dictionary<string, Table>();
		private readonly TransactionManager _tm = new TransactionManager();
		private int[] _relatedIncidents;

		private Dictionary<int, int> _assignmentChildCount = new Dictionary<int, int>();

		#endregion


		#region Construction & Destruction

		/// <summary>
		/// Object constructor.
		/// </summary>
		public SignalResponder() { _syncTimes = new Dictionary<int, DateTime>(); }

		/// <summary>
		/// Object destructor.
		/// </summary>
		~SignalResponder() { Dispose(false); }

		/// <summary>
		///		Releases all resources used by this instance.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		///		Releases all resources consumed by this instance.
		/// </summary>
		/// <param name="disposing">
		///		<b>true</b> to release both managed and unmanaged resources.
		///		<para>- or -</para>
		///		<b>false</b> to release unmanaged resources only.
		///	</param>
		/// <remarks>
		///		<para>
		///			This method is called by the public <see cref="Dispose()">Dispose()</see> method
		///			and the <see cref="Object.Finalize()">Finalize</see> method.
		///		</para>
		///		<para><b>ATTENTION:</b></para>
		///		<para>
		///			When overriding this method, first call the implementation of the base class.
		///			This ensures that all implementations first destruct themselves and then their ancestors.
		///		</para>
		/// </remarks>
		private void Dispose(bool disposing)
		{
			// On the finalizer path only references are dropped. The DataSet and cached tables are
			// disposed only through Dispose().
			if (disposing)
			{
				Clear();
				_set.Dispose();
			}

			_set = null;
			_syncTimes = null;
			_tableCache = null;
			_orgCache = null;
			_assignmentsNew = null;
			_assignmentsUpdated = null;
			_equipmentNew = null;
			_equipmentUpdated = null;
			_peopleNew = null;
			_peopleUpdated = null;
			_resourcesMoved = null;
			_incidentLogEntries = null;
			_assignmentChildCount = null;
		}

		private T OpenTable<T>() where T : Table
		{
			string name = typeof (T).Name;
			if (_tableCache.ContainsKey(name) && (_tableCache[name] as T) != null)
			{
				return (T)_tableCache[name];
			}

			// Tables are imported from _set once per type name and reused until Clear disposes
			// them. Rows written to the database later are not seen unless the cached copy is
			// edited directly.
			var table = Activator.CreateInstance<T>(); 
			table.ImportFromDataSet(_set);
			_tableCache[name] = table;

			return table;
		}

		#endregion

		#region Public Methods

		/// <summary>
		///		Initializes the synchronization cache and database components.
		/// </summary>
		/// <param name="commandIncidentID">Incident-ID of this conduit's command incident.</param>
		/// <param name="commandIncidentDeviceID">Incident-device ID of this conduit.</param>
		public void Initialize(int commandIncidentID, int commandIncidentDeviceID, DateTime latestLogViewed)
		{
			// Clear also empties _syncTimes and resets _latestLogEntry, so it must run before
			// FillSubscriptions refills the times and before the log time is set.
			Clear();
			_latestLogEntry = latestLogViewed;

			var tm = new TransactionManager();
			try
			{
				tm.Open("Incident");

				// Fill DataSet with changes received since the last synchronization
				var dataHandler = new IncidentDataHandler();
				dataHandler.FillSubscriptions(_set, _syncTimes, commandIncidentDeviceID, tm.Transaction);

				var ilt = tm.SetTransaction(new IncidentLinkTable());
				ilt.FillByParentIncidentID(commandIncidentID, commandIncidentID);
				var incs = new List<int>(ilt.DataTable.Rows.Count + 1);

				for (int i = 0; i < ilt.DataTable.Rows.Count; i++)
				{
					incs.Add(ilt[i].IncidentID);
				}

				incs.Add(commandIncidentID);
				// The log query covers the linked incidents and the command incident.
				var logtab = tm.SetTransaction(new IncidentLogTable());
				logtab.FillByIncident(_latestLogEntry, incs.ToArray());

				if (logtab.DataTable.Rows.Count > 0)
				{
					// Adding the table to _set lets ParseLogEntries find it through
					// ImportFromDataSet.
					_set.Tables.Add(logtab.DataTable);
				}

				// _relatedIncidents always ends with the command incident. The activity and
				// leadership views use it.
				_relatedIncidents = incs.ToArray();

				tm.Commit();
			}
			catch
			{
				tm.Rollback();
				throw;
			}
			finally
			{
				tm.Close();
			}

			_isInitialized = true;
		}

		/// <summary>
		///		Resets and clears this class's collections.
		/// </summary>
		public void Clear()
		{
			_isInitialized = false;
			_set.Clear();
			_syncTimes.Clear();
			_orgCache.Clear();
         
			foreach (var table in _tableCache.Values)
			{
				table.DataTable.Dispose();
			}
			_tableCache.Clear();

			ClearResults();
		}

		private void ClearResults()
		{
			_latestLogEntry = DateTime.MinValue;
			_assignmentsNew.Clear();
			_assignmentsUpdated.Clear();
			_equipmentNew.Clear();
			_equipmentUpdated.Clear();
			_peopleNew.Clear();
			_peopleUpdated.Clear();
			_resourcesMoved.Clear();
			_incidentLogEntries.Clear();
			_assignmentChildCount.Clear();

			_isParsed = false;
		}

		/// <summary>
		///		Parses the locally stored dataset for new or updated devices, resources, and log entries.
		/// </summary>
		/// <exception cref="InvalidOperationException">
		///		Occurs when the locally stored synchronization times are not set or current.
		///	</exception>
		public void ParseData()
		{
			if (!_isInitialized)
				throw new InvalidOperationException(Resources.ErrSignalResponderNotInitted);
			// Parsing again drops the previous results and resets LatestLogEntry to MinValue
			// before it is recomputed.
			if (_isParsed)
				ClearResults();

			// With no tables, nothing is parsed and no transaction is opened. Empty counts are
			// still traced and IsParsed is set.
			if (_set.Tables.Count > 0)
			{
				// Process subscriptions as quickly as possible
				// so that the database server can release locks
				_tm.Open("Incident");
				try
				{
					// Organizations must be parsed first, because SetOrganization in every later
					// step reads _orgCache. All steps share the single _tm transaction, so a
					// failure in any step rolls back the rows inserted by the earlier ones.
					ParseOrganizations();
					ParseAssignments();
					ParseEquipment();
					ParsePeople();
					ParseCards();
					ParseLogEntries();
					_tm.Commit();
				}
				catch
				{
               _tm.Rollback();
					throw;
				}
				finally
				{
					// Close transaring which will close the connection saving system resources
					_tm.Close();
				}

				// Exclude teams that were inserted as blank and never were used
				for (int i = 0; i < _assignmentsNew.Count; )
				{
					var item = _assignmentsNew[i];
					// A non-team assignment stays in the new list only if
					// GetRealIncidentAssignmentID created an incident assignment under it during
					// this parse. This filter runs after every Parse step because equipment,
					// people and cards can also add child counts.
					if (item is ITeamInfo || _assignmentChildCount.ContainsKey(item.TraxID))
					{
						i++;
						continue;
					}

					_assignmentsNew.RemoveAt(i);
				}
			}

			// Update trace
			using (var trace = new StringWriter())
			{
				trace.Write(DateTime.Now);
				trace.WriteLine(": Update parsing results");
				trace.Write("    New Assignments/Teams:     ");
				trace.WriteLine(_assignmentsNew.Count);
				trace.Write("    Updated Assignments/Teams: ");
				trace.WriteLine(_assignmentsUpdated.Count);
				trace.Write("    New People:                ");
				trace.WriteLine(_peopleNew.Count);
				trace.Write("    Updated People:            ");
				trace.WriteLine(_peopleUpdated.Count);
				trace.Write("    New Equipment:             ");
				trace.WriteLine(_equipmentNew.Count);
				trace.Write("    Updated Equipment:         ");
				trace.WriteLine(_equipmentUpdated.Count);
				trace.Write("    Moves:                     ");
				trace.WriteLine(_resourcesMoved.Count);
				trace.Write("    Incident Log Entries:      ");
				trace.WriteLine(_incidentLogEntries.Count);
				trace.Close();

				Trace.WriteLine(trace.ToString());
			}

			_isParsed = true;
		}

		#endregion


		#region Private Methods

		private void ParseOrganizations()
		{
			var orgTable = new TraxOrganizationTable();
			orgTable.ImportFromDataSet(_set);

			var orgTypeTable = _tm.SetTransaction(new ReferenceTable());
			orgTypeTable.FillByCategory((int)Enum_ReferenceCategory.Organization_Type);

			for (int i = 0; i < orgTable.DataTable.Rows.Count; i++)
			{
				var orgDataRecord = orgTable[i];
				var org = new OrgInfo(orgDataRecord);
				var orgType = orgTypeTable.SelectByAlternateCode(orgDataRecord.TypeCode);
				if (orgType != null)
					org.OrgTypeName = orgType.Description;
				_orgCache[orgDataRecord.TraxID] = org;
			}

			orgTable.Clear();
			orgTypeTable.Clear();

			orgTable.DataTable.Dispose();
			orgTypeTable.DataTable.Dispose();
		}

		private void ParseLogEntries()
		{
			var logTable = new IncidentLogTable();
			if (!logTable.ImportFromDataSet(_set)) return;

			int recordCount = logTable.DataTable.Rows.Count;
			// The list grows at most once for all log rows.
			if (_incidentLogEntries.Capacity < recordCount) _incidentLogEntries.Capacity = recordCount;

			for (int i = 0; i < recordCount; i++)
			{
				var log = logTable[i];
				// LatestLogEntry becomes the greatest RowVersion among the loaded entries, or
				// stays at its start value if none is greater.
				if (log.RowVersion > _latestLogEntry)
					_latestLogEntry = log.RowVersion;

				_incidentLogEntries.Add(new IncidentLogEntry(log));
			}

			logTable.Clear();
			logTable.DataTable.Dispose();
		}

		private void ParseAssignments()
		{
			var assignmentTable = new TraxAssignmentTable();
			if (!assignmentTable.ImportFromDataSet(_set)) return;

			int incidentId = ConduitManager.IncidentID;

			var assignmentStructureTable = _tm.SetTransaction(new IncidentAssignmentTable());

			var newItemsQueue = new Queue<IResourceParentInfo>(assignmentTable.DataTable.Rows.Count);
			var statusCache = new Dictionary<int, ItemStatus>(assignmentTable.DataTable.Rows.Count);
			foreach (var row in assignmentTable.Rows)
			{
				IResourceParentInfo assignment;
            switch (GetItemType(row.TraxID))
				{
					case ItemType.Assignment:
						assignment = new AssignmentInfo(row);
						break;
					case ItemType.Team:
						assignment = new TeamInfo(row);
						break;
					default:
						continue;
				}

				SetOrganization(row.OrgTraxID, assignment.Organization);

				var traxTableForItems = OpenTable<TraxTable>(); 
				var rTrax = traxTableForItems.SelectByPk(assignment.TraxID);

				if (rTrax != null)
				{
					assignment.IsItemMachineRead = rTrax.IsMachineRead;
				}

				newItemsQueue.Enqueue(assignment);

				// The table is refilled on every pass. No rows means this assignment is not yet in
				// the command incident, so it is New.
				assignmentStructureTable.FillByUniqueID(incidentId, assignment.TraxID, true);
				if (assignmentStructureTable.DataTable.Rows.Count < 1)
				{
					statusCache[assignment.TraxID] = ItemStatus.New;

					IncidentAssignment firstRecord = null;
					// This takes the earliest-created incident assignment of the item. If several
					// devices belong to that incident, the last one in the loop wins.
					foreach (var ia in OpenTable<IncidentAssignmentTable>().SelectByTraxID(row.TraxID))
					{
						if (firstRecord == null || ia.RowCreated < firstRecord.RowCreated)
						{
							firstRecord = ia;
						}
					}

					if (firstRecord != null)
					{
						foreach (var device in OpenTable<IncidentDeviceTable>().Rows)
						{
							if (device.IncidentID == firstRecord.IncidentID)
							{
								assignment.IncidentDeviceID = device.IncidentDeviceID;
							}
						}
					}
					
				}
				else if (_syncTimes.ContainsKey(assignment.TraxID)
						&& (row.RowVersion > _syncTimes[assignment.TraxID]))
				{
					statusCache[assignment.TraxID] = ItemStatus.Updated;
				}
            }

            // Parse assignments and teams
            var commandTree = new CommandTree();
			while (newItemsQueue.Count > 0)
			{
				var assignment = newItemsQueue.Dequeue();
				if (assignment is ITeamInfo)
				{
					// Teams get their incident records before they are classified, whatever their
					// status.
					AddCommandIncidentRecords(assignment);
				}

				if (statusCache.ContainsKey(assignment.TraxID))
				{
					if (statusCache[assignment.TraxID] == ItemStatus.New)
					{
						commandTree.Add(assignment);
					}
					else
					{
						_assignmentsUpdated.Add(assignment);
					}
				}
			}

			// New items whose parent never arrived are added at the top level before the tree is
			// flattened into the result list.
			commandTree.AddWaitingAsUnparented();
			commandTree.Flatten(_assignmentsNew);
			commandTree.Clear();
		}

		private void ParseEquipment()
		{
			var equipmentTable = new TraxEquipmentTable();
			equipmentTable.ImportFromDataSet(_set);

			foreach (var row in equipmentTable.Rows)
			{
				var equip = new EquipmentInfo(row);
				SetOrganization(row.OrgTraxID, equip.Organization);

				var rTrax = OpenTable<TraxTable>().SelectByPk(equip.TraxID);
				if (rTrax != null)
				{
					equip.IsItemMachineRead = rTrax.IsMachineRead;
				}

				var status = AddCommandIncidentRecords(equip);
				// Equipment is reported only when a sync time exists and the row is newer. Its
				// status decides whether it goes to the new list or the updated list.
				if (_syncTimes.ContainsKey(row.TraxID)
					&& (row.RowVersion > _syncTimes[row.TraxID]))
				{
					if (status == ItemStatus.New)
					{
						_equipmentNew.Add(equip);
					}
					else
					{
						_equipmentUpdated.Add(equip);
					}
				}
			}
		}

		private void ParseCards()
		{
			var cardTable = new TraxCardTable();
			if (!cardTable.ImportFromDataSet(_set)) return;

			foreach (var row in cardTable.Rows)
			{
				Debug.WriteLine("Processing card with ID '{0}'.", row.TraxID);

				var card = new CardInfo(row);

				var rTrax = OpenTable<TraxTable>().SelectByPk(card.TraxID);
				if (rTrax != null)
				{
					card.IsItemMachineRead = rTrax.IsMachineRead;
				}

				var status = AddCommandIncidentRecords(card);

				// If an item has no sync time, MaxValue makes the RowVersion test false, so a card
				// is reported only when a sync time exists and its row is newer.
				var syncTime = _syncTimes.ContainsKey(row.TraxID) ? _syncTimes[row.TraxID] : DateTime.MaxValue;
				if (row.RowVersion > syncTime)
				{
					if (status == ItemStatus.New)
					{
						_peopleNew.Add(card);
						Debug.WriteLine("Card '{0}' (ID = {1}) added to new list.", card.CardholderName, card.TraxID);
					}
					else
					{
						_peopleUpdated.Add(card);
						Debug.WriteLine("Card '{0}' (ID = {1}) added to updated list.", card.CardholderName, card.TraxID);
					}
				}
			}
		}


		private void ParsePeople()
		{
			var personsTable = new TraxPersonTable();
			if (!personsTable.ImportFromDataSet(_set)) return;

			var piisTable = new TraxPIITable();
			piisTable.ImportFromDataSet(_set);

			// An instance of the below tables are needed for every iteration.
			// Therefore, the performance can be improved by retrieving the reference only once,
			// instead of retrieving it during every iteration of the loop.
			var iTraxTable = OpenTable<IncidentTraxTable>();
			var medicalStatusTable = OpenTable<IncidentTraxMedicalHistoryTable>();
			var trustTable = OpenTable<IncidentTraxVerifyHistoryTable>();

			foreach (var row in personsTable.Rows)
			{
				#region Create and Initialize Person

				var person = new PersonInfo(row, GetItemType(row.TraxID));
				SetOrganization(row.OrgTraxID, person.Organization);

				var rTrax = OpenTable<TraxTable>().SelectByPk(person.TraxID);
				if (rTrax != null)
				{
					person.IsItemMachineRead = rTrax.IsMachineRead;
				}

				var status = AddCommandIncidentRecords(person);
				// Unspecified means the person was never placed, so it is left out of every list.
				if (status == ItemStatus.Unspecified) continue;

				var rPii = piisTable.SelectByPk(person.TraxID);
				if (rPii != null) rPii.ReadPiiObject((PiiObject)person.Pii);

				#endregion


				#region Get Latest Medical and Trust Values

				IncidentTraxMedicalHistory newestMedicalHistory = null;
				IncidentTraxVerifyHistory newestTrust = null;

				foreach (var iTrax in iTraxTable.SelectByTraxID(person.TraxID))
				{
					// Get the latest medical history value
					var medicalHistory = medicalStatusTable.SelectLatest(iTrax.IncidentTraxID);
					// While nothing is held, any result is taken, even null. After that only a
					// non-null, strictly newer date replaces it.
					if (newestMedicalHistory == null || medicalHistory != null && medicalHistory.ActivityDate > newestMedicalHistory.ActivityDate)
						newestMedicalHistory = medicalHistory;

					// Get the latest trust history value
					var trustHistory = trustTable.SelectLatest(iTrax.IncidentTraxID);
					if (newestTrust == null || trustHistory != null && trustHistory.ActivityDate > newestTrust.ActivityDate)
						newestTrust = trustHistory;
				}

				#endregion Get Latest Medical and Trust Values


				var medicalStatusUpdated = false;
				if (newestMedicalHistory != null)
				{
					var latestMedical = _tm
						.SetTransaction(new LatestActivityDateView(true))
						.Fill(newestMedicalHistory.ActivityDate, person.TraxID, _relatedIncidents);

					// MinValue means no related incident has later medical activity, so this
					// history is the current one.
					if (latestMedical == DateTime.MinValue)
					{
						// The LatestActivityDateView value is the first entry in it's History table -- use it
						person.InitTriage(newestMedicalHistory);
						medicalStatusUpdated = true;
					}
				}


				var trustLevelUpdated = false;
				if (newestTrust != null)
				{
					var latestTrust = _tm
						.SetTransaction(new LatestVerifyHistoryView())
						.Fill(newestTrust.ActivityDate, person.TraxID, _relatedIncidents);

					// A null result means no later trust entry exists, so this one is applied.
					if (latestTrust == null)
					{
						// The LatestVerifyHistoryView value is null -- use it...
						person.UpdateTrust(newestTrust);
						trustLevelUpdated = true;
					}
				}


				// With no sync time, MaxValue makes every RowVersion comparison below false. Such
				// a person can then be reported only through the medical, trust or parent
				// conditions.
				var syncTime = _syncTimes.ContainsKey(row.TraxID) ? _syncTimes[row.TraxID] : DateTime.MaxValue;
				switch (status)
				{
					case ItemStatus.New:
						// A new person is reported only once attached to a parent and with a newer
						// person or PII row.
						if (person.ParentTraxID > 0 && (row.RowVersion > syncTime || (rPii != null && rPii.RowVersion > syncTime)))
						{
							_peopleNew.Add(person);
						}
						break;
					case ItemStatus.Updated:
					case ItemStatus.Move:
						// A parented person is always reported as updated, even without a newer
						// row.
						if (medicalStatusUpdated || trustLevelUpdated || row.RowVersion > syncTime || person.ParentTraxID > 0 || (rPii != null && rPii.RowVersion > syncTime))
						{
							_peopleUpdated.Add(person);
						}
						break;
					case ItemStatus.Included:
						// A first placement is always reported as new.
						_peopleNew.Add(person);
						break;
					default:
						Trace.WriteLine(string.Format("({0:yyyy-MM-dd HH:mm:ss K}) Possibly unexpected item status in DataConduit: Person='{1}', Status='{2}'.",
							DateTime.UtcNow, person.IdentityCode, status));
						break;
				}
			}
		}


		private ItemStatus AddCommandIncidentRecords(IItemInfo item)
		{
			// Don't bother if this isn't a person, team, or endpoint
			if (!(item is ResourceInfo || item is TeamInfo)) return ItemStatus.Updated;

			// Local copies to make LINQ, Lamdas, and for loop comparisons cleaner
			int incidentId = ConduitManager.IncidentID;
			int incidentDeviceId = ConduitManager.IncidentDeviceID;
			int? newIncidentAssignmentID = null, incidentTraxHistoryId = null;
			var assignmentChangeDate = DateTime.MinValue;
			string role = null;
			string position = null;
			var iTraxTable = OpenTable<IncidentTraxTable>();
			var hTable = OpenTable<IncidentTraxHistoryTable>();
			var traxRecords = iTraxTable.SelectByTraxID(item.TraxID);

			/*	Loop through all of the incident assignments for this responder in all of the linked incidents.
				Find the incident assignment that has the most recent activity date.  Use that incident assignment
				to overwrite whatever the responder currently has as an assignment. */
			foreach (var iTr in traxRecords)
			{
				if (iTr.IncidentAssignmentID >= 1) // Incident assignment ID is set
				{
					// Get this current responders latest Incident Trax History
					var currIth = hTable.SelectLatest(iTr.IncidentTraxID);
					// The comparison is strict, so when two histories share an activity date the
					// first one found wins. Histories older than the current pick are skipped
					// without a lookup.
					if (currIth == null || currIth.ActivityDate <= assignmentChangeDate) continue; // If older, don't bother
					var currIaId = currIth.ToIncidentAssignmentID;

					// A history with no to-assignment is ignored and does not advance
					// assignmentChangeDate, so an older history with a target can still win.
					if (currIaId <= 0) continue; // No to-incident assignment ID
					assignmentChangeDate = currIth.ActivityDate;
					newIncidentAssignmentID = currIaId;
					item.IsAssignmentMachineRead = currIth.IsMachineRead;
					item.IncidentDeviceID = currIth.IncidentDeviceID;
					incidentTraxHistoryId = currIth.IncidentTraxHistoryID;
					role = currIth.AssignmentRole;
					position = currIth.SeatPosition;

				}
			}


			// Get the parent TraxID
			int? newParentTraxID = null;
			if (newIncidentAssignmentID.HasValue)
			{
				// This relies on the chosen incident assignment being present in the cached
				// IncidentAssignmentTable imported from _set.
				newParentTraxID = OpenTable<IncidentAssignmentTable>().SelectByPk(newIncidentAssignmentID.Value).AssignmentTraxID;
			}

			var itemStatus = ItemStatus.Updated;
			var incidentTrax = _tm.SetTransaction(new IncidentTraxTable());
			incidentTrax.FillByUniqueID(item.TraxID, incidentId);
			// The item has no IncidentTrax row in the command incident yet. One is inserted and
			// the item is reported as New.
			if (incidentTrax.DataTable.Rows.Count < 1)
			{
				// Not found - Insert updated item as record to be added
				var iTrax = incidentTrax.AddNewRow();
				iTrax.IncidentDeviceID = incidentDeviceId;
				iTrax.IncidentID = incidentId;
				iTrax.TraxID = item.TraxID;

				if (newParentTraxID.HasValue)
				{
					iTrax.IncidentAssignmentID = GetRealIncidentAssignmentID(incidentId, newParentTraxID.Value);
					item.ParentTraxID = newParentTraxID.Value;

					// Person-endpoint specific set-up
					if (item is ResourceInfo)
					{
						var responder = item as IPersonInfo;
						if (responder != null)
						{
							// Set role and position
							responder.SeatPosition = position;
							responder.AssignmentRole = role;
							iTrax.AssignmentRole = role;
							iTrax.SeatPosition = position;

							SetLeadership(item, iTrax, assignmentChangeDate, _relatedIncidents, iTrax.IncidentAssignmentID, _tm);
						}
					}
				}

				// No ParentTraxID could occur if redundant command --
				// step up the chain until you reach the command assignment and set it there.
				// Don't add a lot of records, just easy adds - go get the info that's missing.
				var team = item as ITeamInfo;
				if (team != null)
				{
					GetRealIncidentAssignmentID(incidentId, item.TraxID);
				}

				incidentTrax.Update();
				itemStatus = ItemStatus.New;
			}

			// Get the latest activity date for incidentTrax record
			else if (newParentTraxID.HasValue && _tm.SetTransaction(new LatestActivityDateView(false))
							 .Fill(assignmentChangeDate, item.TraxID, _relatedIncidents)
							 == DateTime.MinValue)
			{
				// Found -- activity didn't happen before this incident assignment was created
				var iTrax = incidentTrax[0];
				var currentIaId = iTrax.IncidentAssignmentID;
				var realCurrIaID = GetRealIncidentAssignmentID(incidentId, newParentTraxID.Value);
				// The parent changed. If the new parent lies below this item in the chain, the
				// parent is first lifted out to avoid a cycle.
				if (currentIaId != realCurrIaID)
				{
					var parentTraxIDs = new List<int>();
					IncidentDataHandler.CollectParentTraxIDs(incidentId, int.MinValue, newParentTraxID.Value, parentTraxIDs,
						iTrax.Table.Transaction);


					// The item is an ancestor of its new parent. The new parent is re-hung under
					// this incident's "On Scene" assignment, and that move is reported with its
					// previous parent.
					if (parentTraxIDs.Contains(iTrax.TraxID))
					{
						// Allow this loop occur if the current item is the new parent
						// otherwise, the current item's parent disappeared, causing an 
						// exception in FillByPk if the loop does not execute
						var itaCurrent = _tm.SetTransaction(new TraxAssignmentTable());
						itaCurrent.FillByPk(newParentTraxID.Value);

						IItemInfo newParent;
						if (GetItemType(newParentTraxID.Value) == ItemType.Team)
						{
							// Team
							var teamTable = _tm.SetTransaction(new TraxTeamTable());
							teamTable.FillByPk(newParentTraxID.Value);

							if (teamTable.DataTable.Rows.Count > 0)
								newParent = new TeamInfo(teamTable[0]);
							else
								newParent = new TeamInfo(itaCurrent[0]);
						}
						else
						{
							// Command or Assignment
							newParent = new AssignmentInfo(itaCurrent[0]);
						}

						// This assumes an "On Scene" assignment exists and already has an incident
						// assignment in this incident; [0] is read without a count check.
						var onSceneSelfParent = _tm.SetTransaction(new TraxAssignmentTable());
						onSceneSelfParent.FillByDescription(@"On Scene", null);

						var newSelfOnScene = _tm.SetTransaction(new IncidentAssignmentTable());
						newSelfOnScene.FillByUniqueID(incidentId, onSceneSelfParent[0].TraxID);

						var newParentRecord = _tm.SetTransaction(new IncidentAssignmentTable());
						newParentRecord.SetReplicate();
						newParentRecord.FillByUniqueID(incidentId, itaCurrent[0].TraxID);

						var superParentRecord = _tm.SetTransaction(new IncidentAssignmentTable());
						superParentRecord.SetReplicate();
						superParentRecord.FillByPk(newParentRecord[0].ParentID);

						newParent.ParentTraxID = newSelfOnScene[0].AssignmentTraxID;
						_resourcesMoved.Add(new MovedItem(newParent, superParentRecord[0].AssignmentTraxID));

						// This will result in incident comp generating another incident assignment "on scene" as a child
						if (newParentRecord.DataTable.Rows.Count == 1)
						{
							var np = newParentRecord[0];
							np.ParentID = newSelfOnScene[0].IncidentAssignmentID;
							newParentRecord.Update();

							// The cached copy is updated as well, so later OpenTable lookups in
							// this parse see the new parent.
							if (OpenTable<IncidentAssignmentTable>().SelectByIncident(incidentId, itaCurrent[0].TraxID).Length > 0)
							{
								OpenTable<IncidentAssignmentTable>()
									.SelectByIncident(incidentId, itaCurrent[0].TraxID)[0].ParentID =
									newSelfOnScene[0].IncidentAssignmentID;
							}
						}

						#region Workaround

						var iTraxHeader = _tm.SetTransaction(new IncidentTraxTable());
						iTraxHeader.SetReplicate();
						iTraxHeader.FillByIncident(incidentId, itaCurrent[0].TraxID);
						if (iTraxHeader.DataTable.Rows.Count == 1)
						{
							var ifRecord = iTraxHeader[0];
							ifRecord.IncidentAssignmentID = newSelfOnScene[0].IncidentAssignmentID;
							iTraxHeader.Update();

							if (OpenTable<IncidentTraxTable>().SelectByIncident(incidentId, itaCurrent[0].TraxID).Length > 0)
							{
								OpenTable<IncidentTraxTable>().SelectByIncident(incidentId, itaCurrent[0].TraxID)[0]
									.IncidentAssignmentID =
									newSelfOnScene[0].IncidentAssignmentID;
							}
						}

						#endregion
					}

					// Update all incidentTrax... all of the things...
					var itaCurrentRecord = _tm.SetTransaction(new IncidentAssignmentTable());
					itaCurrentRecord.FillByPk(currentIaId);
					// If the previous incident assignment can't be found, the move is reported
					// with int.MinValue as the old parent.
					var oldParentId = itaCurrentRecord.DataTable.Rows.Count == 1
										 ? itaCurrentRecord[0].AssignmentTraxID
										 : int.MinValue;

					if (item is IPersonInfo)
					{
						// Update position and role of person -- the assignment changed
						var person = item as IPersonInfo;
						person.SeatPosition = position;
						person.AssignmentRole = role;
						iTrax.AssignmentRole = role;
						iTrax.SeatPosition = position;

						SetLeadership(item, iTrax, assignmentChangeDate, _relatedIncidents, realCurrIaID, _tm);
					}

					// Update the incident assignment of the incident trax record
					iTrax.IncidentAssignmentID = realCurrIaID;
					incidentTrax.Update();

					item.ParentTraxID = newParentTraxID.Value;

					// IncidentAssignmentID below 1 means the row existed but was never placed, so
					// this is the item's first placement (Included) rather than a move.
					if (currentIaId < 1)
					{
						// First time this endpoint has been added to this incident
						itemStatus = ItemStatus.Included;
					}
					else
					{
						// This endpoint moved, but had previously been added to the incident
						_resourcesMoved.Add(new MovedItem(item, oldParentId));
						itemStatus = ItemStatus.Move;
					}
				}
				else
				{
					if (item is IPersonInfo)
					{
						// Update position and role of person -- the "parent of last resort" approach changed
						var person = item as IPersonInfo;
						person.SeatPosition = position;
						person.AssignmentRole = role;
						iTrax.AssignmentRole = role;
						iTrax.SeatPosition = position;

						SetLeadership(item, iTrax, assignmentChangeDate, _relatedIncidents, realCurrIaID, _tm);
					}

					item.ParentTraxID = newParentTraxID.Value;
					incidentTrax.Update();
				}
			}
			else if (!newParentTraxID.HasValue)
			{
				var iTrax = incidentTrax[0];
				// The item is known but has never been placed, and no history names a parent.
				// Unspecified makes ParsePeople skip it.
				if (iTrax.IncidentAssignmentID < 1) // This is the first time we've seen this object
				{
					itemStatus = ItemStatus.Unspecified;
				}
				else if (item.ParentTraxID < 1)
				{
					var itaCurrent = _tm.SetTransaction(new IncidentAssignmentTable());
					itaCurrent.FillByPk(iTrax.IncidentAssignmentID);
					item.ParentTraxID = itaCurrent[0].AssignmentTraxID;
					SetLeadership(item, iTrax, assignmentChangeDate, _relatedIncidents, iTrax.IncidentAssignmentID, _tm);
				}
			}

			// Update history record for team
			if (item is ITeamInfo && incidentTraxHistoryId.HasValue)
			{
				var iaTable = _tm.SetTransaction(new IncidentAssignmentTable());
				iaTable.FillByUniqueID(incidentId, item.TraxID);

				if (iaTable.DataTable.Rows.Count == 1)
				{
					var ithLinkTable = _tm.SetTransaction(new IncidentTraxHistoryLinkTable());
					UpdateHistoryLinks(ithLinkTable, iaTable[0].IncidentAssignmentID, incidentTraxHistoryId.Value,
						incidentId, ithLinkTable.Transaction);
					ithLinkTable.Update();
				}
			}

			return itemStatus;
		}

		private void SetLeadership(IItemInfo item, IncidentTrax iTrax, DateTime activityDate, int[] relatedIncidents, int incidentAssignmentID, TransactionManager tm)
		{
			// Don't bother if this isn't a person or resource
			if (item is ResourceInfo && tm.SetTransaction(new LatestActivityDateView(false))
																	 .FillLeadership(iTrax.TraxID, incidentAssignmentID, relatedIncidents))
			{
				var responder = item as IPersonInfo;
				responder.IsLeader = true;
			}
		}


		/// <summary>
		/// This looks up the incident assignment for the parent in this incident and creates one if
		/// it is missing. Each creation is counted per parent, and that count keeps blank new
		/// assignments out of ParseData's result.
		/// </summary>
		private int GetRealIncidentAssignmentID(int incidentID, int parentTraxId)
		{
			var iaTable = _tm.SetTransaction(new IncidentAssignmentTable());
			iaTable.FillByUniqueID(incidentID, parentTraxId, true);

			if (iaTable.DataTable.Rows.Count > 0)
			{
				return iaTable[0].IncidentAssignmentID;
			}

			var ia = iaTable.AddNewRow();
			ia.AssignmentTraxID = parentTraxId;
			ia.IncidentID = incidentID;
			iaTable.Update();

			if (_assignmentChildCount.ContainsKey(parentTraxId))
			{
				_assignmentChildCount[parentTraxId]++;
			}
			else
			{
				_assignmentChildCount[parentTraxId] = 1;
			}
			return ia.IncidentAssignmentID;
		}

		private void SetOrganization(int traxID, IOrganization orgToSet)
		{
			// With no cached organization, the target is left as it is.
			if (_orgCache.ContainsKey(traxID)) orgToSet.CopyFrom(_orgCache[traxID]);
		}

		private ItemType GetItemType(int traxID)
		{
			var trax = OpenTable<TraxTable>().SelectByPk(traxID);
			if (trax != null)
			{
				switch ((TraxType)trax.ReferenceTraxTypeID)
				{
					case TraxType.Assignment:
						return ItemType.Assignment;
					case TraxType.Card:
						return ItemType.Card;
					case TraxType.Equipment:
						return ItemType.Equipment;
					case TraxType.Victim:
						return ItemType.Victim;
					case TraxType.Responder:
						return ItemType.Responder;
					case TraxType.Team:
						return ItemType.Team;
				}
			}

			// Items missing from the cached TraxTable, or with an unmapped type, are Unknown.
			// ParseAssignments skips these.
			return ItemType.Unknown;
		}


		/// <summary>
		/// Recursive method that inserts links between history records and
		/// the correct incident trax IDs.
		/// </summary>
		/// <remarks>
		/// <para>
		/// TraxAssignments hold the relationships between parents and their children.  These
		/// records are referenced by the attribute IncidentTraxHistory.IncidentAssignmentID.
		/// These relationships are duplicated in the IncidentTrax table.  Thus,
		/// the history record can reference the same traxID multiple
		/// times (dependent on the number of incidentDevices allowed).
		/// </para>
		/// <para>
		/// Each command incident that is notified of the change must insert records into
		/// IncidentTraxHistoryLink.  This links all of the entries in IncidentTrax for the
		/// given TraxID to the history record.
		/// </para>
		/// </remarks>
		/// <param name="ithLinkTable">The history link table that will be inserted into.</param>
		/// <param name="teamIncidentAssignmentId">The team assignment to begin looking for children.</param>
		/// <param name="historyId">The history ID for the change.</param>
		/// <param name="incidentId">The incident ID of the incident 'owning' the changed history.</param>
		/// <param name="transaction">The current transaction.</param>
		/// <param name="topTeamIncidentAssignmentId">Optional ID the team to start at.</param>
		private static void UpdateHistoryLinks(IncidentTraxHistoryLinkTable ithLinkTable, int teamIncidentAssignmentId, int historyId,
			int incidentId, DbTransaction transaction, int? topTeamIncidentAssignmentId = null)
		{
			// The recursion ends when it comes back to the team it started from, so a cycle of
			// teams parented to each other cannot recurse forever. The first call has no top ID
			// yet, so it records its own team as the top before going on.
			if (topTeamIncidentAssignmentId == teamIncidentAssignmentId && topTeamIncidentAssignmentId != null) return;
			if (topTeamIncidentAssignmentId == null) topTeamIncidentAssignmentId = teamIncidentAssignmentId;

			var iTable = new IncidentTraxTable { Transaction = transaction };
			var traxTable = new TraxTable { Transaction = transaction };
			IncidentAssignmentTable iaTable = null;

			var ithView = new IncidentTraxHistoryLinkView { Transaction = transaction };
			iTable.FillByIncidentAssignment(incidentId, teamIncidentAssignmentId);
			foreach (var currITrax in iTable.Rows)
			{
				// A link is added only if none exists for this incident, trax and history, so
				// repeated parses do not duplicate links.
				ithView.Fill(incidentId, currITrax.TraxID, historyId);
				if (ithView.DataTable.Rows.Count == 0)
				{
					// Create the link object between each incident Trax and the history record
					var ithLink = ithLinkTable.AddNewRow();
					ithLink.IncidentTraxHistoryID = historyId;
					ithLink.IncidentTraxID = currITrax.IncidentTraxID;
				}
				// The view is reused on every pass, so it is emptied before the next Fill.
				ithView.Clear();

				var traxItem = traxTable.FillByPk(currITrax.TraxID, false);
				// Only rows whose reference trax type ID is 10 are followed into their own
				// children.
				if (traxItem != null && traxItem.ReferenceTraxTypeID == (int)TraxType.Team)
				{
					// Only update history of other teams - they have reliable parent child relationships
					if (iaTable == null)
					{
						iaTable = new IncidentAssignmentTable { Transaction = transaction };
					}

					// Get the assignment ID of the team's current parent
					var iaRow = iaTable.FillByUniqueID(incidentId, currITrax.TraxID, false);
					// A team with no incident assignment in this incident has no children to link,
					// so it is skipped.
					if (iaRow == null) continue; // Not all teams are under command
					UpdateHistoryLinks(ithLinkTable, iaRow.IncidentAssignmentID, historyId, incidentId, transaction, topTeamIncidentAssignmentId);
				}
			}
		}

		#endregion


		#region Enumeration

		/// <summary>
		///		Represents the update status of this class's locally stored resources and endpoints.
		/// </summary>
		private enum ItemStatus
		{
			/// <summary>The item's status is not specified.</summary>
			Unspecified = 0,
			/// <summary>The item's status is 'new'.</summary>
			New = 1,
			/// <summary>The item's status is 'updated'.</summary>
			Updated = 2,
			/// <summary>The item's status is 'moved'.</summary>
			Move = 3,

			/// <summary>
			/// The record existed before, but this parse placed it for the first time.
			/// </summary>
			Included = 4
		}

		#endregion

		#region Special Properties

		/// <summary>
		///		Set to <strong>true</strong> when this class's locally stored data is synchronized with the local database server.
		/// </summary>
		public bool IsInitialized
		{
			get { return _isInitialized; }
		}

		/// <summary>
		///		Set to <strong>true</strong> when this class's locally stored data is parsed for changes after the
		///		locally stored data is synchronized with the local database server.
		/// </summary>
		public bool IsParsed
		{
			get { return _isParsed; }
		}

		/// <summary>
		///		Gets the time the latest incident log entry was received.
		/// </summary>
		public DateTime LatestLogEntry { get { return _latestLogEntry; } }

		/// <summary>
		///		Gets the new resource objects (as <see cref="IResourceParentInfo">IResourceParentInfos</see>) received
		///		when new or updated endpoint data was being parsed.
		/// </summary>
		public IResourceParentInfo[] AssignmentsNew { get { return _assignmentsNew.ToArray(); } }

		/// <summary>
		///		Gets the updated resource objects (as <see cref="IResourceParentInfo">IResourceParentInfos</see>)
		///		received when new or updated endpoint data was being parsed.
		/// </summary>
		public IResourceParentInfo[] AssignmentsUpdated { get { return _assignmentsUpdated.ToArray(); } }

		/// <summary>
		///		Gets the new equipment objects (as <see cref="IEquipmentInfo">IEquipmentInfos</see>) received when
		///		new or updated endpoint data was being parsed.
		/// </summary>
		public IEquipmentInfo[] EquipmentNew { get { return _equipmentNew.ToArray(); } }

		/// <summary>
		///		Gets the updated equipment objects (as <see cref="IEquipmentInfo">IEquipmentInfos</see>)
		///		received when new or updated endpoint data was being parsed.
		/// </summary>
		public IEquipmentInfo[] EquipmentUpdated { get { return _equipmentUpdated.ToArray(); } }

		/// <summary>
		///		Gets the new people objects (as <see cref="IResourceInfo">IResourceInfos</see>) received when new
		///		or updated endpoint data was being parsed.
		/// </summary>
		public IResourceInfo[] PeopleNew { get { return _peopleNew.ToArray(); } }

		/// <summary>
		///		Gets the updated people objects (as <see cref="IResourceInfo">IResourceInfos</see>)
		///		received when new or updated endpoint data was being parsed.
		/// </summary>
		public IResourceInfo[] PeopleUpdated { get { return _peopleUpdated.ToArray(); } }

		/// <summary>
		///		Gets the moved objects (as <see cref="IMovedItem">IMovedItems</see>)
		///		received when new or updated endpoint data was being parsed.
		/// </summary>
		public IMovedItem[] ResourcesMoved { get { return _resourcesMoved.ToArray(); } }

		/// <summary>
		///		Gets the new log entry objects (as <see cref="IIncidentLogEntry">IIncidentLogEntries</see>)
		///		received when new or updated endpoint data was being parsed.
		/// </summary>
		public IIncidentLogEntry[] LogEntriesCreated { get { return _incidentLogEntries.ToArray(); } }

		#endregion
	}

	#endregion
}
