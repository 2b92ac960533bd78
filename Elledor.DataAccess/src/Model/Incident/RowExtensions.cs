using System;
using System.Collections.Generic;
using System.Linq;

using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	/// <summary>
	/// Handle data rows.
	/// </summary>
	public static class RowExtensions
	{
		/// <summary>
		/// Add a Trax object to the incident.
		/// </summary>
		/// <param name="self">The Trax object.</param>
		/// <param name="incidentID">Incident ID.</param>
		/// <param name="incidentDeviceID">ID of where the object was when the data element for the object was read.</param>
		/// <param name="incidentAssignmentID">ID of the team assignment, if the object is a team.</param>
		/// <param name="tc">Table cache.</param>
		/// <param name="role">Default role of the resource.</param>
		/// <param name="seat">Default seat position of the resource.</param>
		/// <param name="isLeader">True to indicate the resource is a leader, either for a team or shift.</param>
		/// <param name="isMachineRead">True if the data element was machine read.</param>
		/// <param name="activityDate">Time of the activity; the current UTC time if not given.</param>
		/// <returns>The incident Trax ID, the incident team assignment; or null if not a team; and the incident Trax movement event.</returns>
		public static Tuple<IncidentTrax, IncidentAssignment, IncidentTraxHistory> AddToIncident(this Row self, int incidentID, int incidentDeviceID, int incidentAssignmentID, TableCache tc, string role, string seat, bool isLeader, bool isMachineRead, DateTime? activityDate = null)
		{
			// Adds a person, equipment, team or card to an incident, writes leadership and move
			// history when the incident record changed, links the team's members to the move, and
			// adds an update subscription.
			int traxID;
			var isTeam = false;
			if (!activityDate.HasValue) activityDate = DateTime.UtcNow;
			DateTime rowVersion;
			if (self is TraxPerson)
			{
				var person = (TraxPerson)self;
				traxID = person.TraxID;
				// A person's row version is the newer of the person row and its TraxPII row, so a
				// change in either one counts for the subscription.
				rowVersion = person.RowVersion;
				var piiRowVersion = person.TraxPII.RowVersion;
				if (rowVersion < piiRowVersion) rowVersion = piiRowVersion;
			}
			else if (self is TraxEquipment)
			{
				var equipment = (TraxEquipment)self;
				traxID = equipment.TraxID;
				rowVersion = equipment.RowVersion;
			}
			else if (self is TraxTeam)
			{
				var team = (TraxTeam)self;
				traxID = team.TraxID;
				rowVersion = team.RowVersion;
				isTeam = true;
			}
			else if (self is TraxCard)
			{
				var card = (TraxCard)self;
				traxID = card.TraxID;
				rowVersion = card.RowVersion;
			}
			else
			{
				// Any other row type is rejected before anything is written.
				throw new NotSupportedException("The row is not from a Trax resource table.");
			}

			IncidentAssignment incidentAssignment = null;
			var IncidentTraxTbl = tc.GetTable<IncidentTraxTable>();
			var incidentTrax = IncidentTraxTbl.AddUpdateIncidentTrax(traxID, incidentID, incidentDeviceID, incidentAssignmentID, null, null, role, seat, isLeader);
			// Only a team gets an incident assignment; for other resources the second tuple item
			// stays null.
			if (isTeam)
			{
				incidentAssignment = tc.GetTable<IncidentAssignmentTable>().AddUpdateIncidentAssignment(incidentID, traxID, incidentAssignmentID);
			}

			IncidentTraxHistory historyResult = null;
			// History is written only when AddUpdateIncidentTrax reports a change, so adding a
			// resource again with no change adds no history.
			if (incidentTrax.IsUpdated)
			{
				var IncidentTraxHistoryTbl = tc.GetTable<IncidentTraxHistoryTable>();
				IncidentTraxHistoryTbl.AddLeadershipChange(incidentTrax, incidentDeviceID, activityDate.Value, isMachineRead);

				/* The IncidentTraxMove event is required for handling entrants into the incident, even though the second and third parameters are not used in that case.  */
				historyResult = IncidentTraxHistoryTbl.AddMove(incidentTrax, incidentDeviceID, activityDate.Value, isMachineRead);

				// The history rows are saved first so the move row has its IncidentTraxHistoryID
				// before the link rows refer to it.
				IncidentTraxHistoryTbl.Update();
				// A team that moved from an earlier assignment links the move to every member,
				// walking down through nested teams level by level.
				if (historyResult != null && isTeam != false && incidentTrax.OldIncidentAssignmentID != null)
				{
					var IncidentTraxHistoryLinkTbl = tc.GetTable<IncidentTraxHistoryLinkTable>();
					var childIncidentTraxTbl = tc.GetTable<IncidentTraxTable>();
					var IncidentAssignmentTbl = tc.GetTable<IncidentAssignmentTable>();
					var parentUniqueIDs = new List<int>() { incidentAssignment.IncidentAssignmentID };
					var newIncidentTraxHistoryID = historyResult.IncidentTraxHistoryID;
					while (parentUniqueIDs.Count > 0)
					{
						IEnumerable<IncidentTrax> children = childIncidentTraxTbl.FillByIncidentAssignment(incidentID, parentUniqueIDs);
						// The list is cleared after fetching the children, so the loop ends once a
						// level adds no assignments of its own.
						parentUniqueIDs.Clear();
						foreach (var row in children)
						{
							var linkRow = IncidentTraxHistoryLinkTbl.AddNewRow();
							linkRow.IncidentTraxHistoryID = newIncidentTraxHistoryID;
							linkRow.IncidentTraxID = row.IncidentTraxID;
							IncidentTraxHistoryLinkTbl.Update();

							// A child that is itself a team has its own assignment, and its
							// members are fetched on the next pass.
							var parentIncidentAssignment = IncidentAssignmentTbl.FillByUniqueID(incidentID, row.TraxID);
							if (parentIncidentAssignment != null) parentUniqueIDs.Add(parentIncidentAssignment.IncidentAssignmentID);
						}
					}
				}
			}

			var subscribeTraxTbl = tc.GetTable<SubscribeTraxTable>();
			// Added on every call, even when nothing changed, so the device is subscribed to
			// updates for this resource.
			subscribeTraxTbl.AddSubscription(incidentDeviceID, traxID, false, rowVersion);
			return Tuple.Create<IncidentTrax, IncidentAssignment, IncidentTraxHistory>(incidentTrax, incidentAssignment, historyResult);
		}
	}
}
