using System.Data;
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Views.Incident;

// This file contains code can be edited.	

namespace Elledor.DataAccess.Model.Incident
{
	public partial class IncidentTraxHistoryTable
	{
		/// <summary>
		/// Adds a history record to represent a movement if the incident trax object was really moved.
		/// </summary>
		/// <param name="incidentTrax">Incident trax.</param>
		/// <param name="incidentDeviceID">Incident device id.</param>
		/// <param name="activityDate">Activity date.</param>
		/// <param name="isMachineRead">If set to <c>true</c> is machine read.</param>
		public IncidentTraxHistory AddMove(
			IncidentTrax incidentTrax, int incidentDeviceID, System.DateTime activityDate, bool isMachineRead)
		{
			IncidentTraxHistory history = null;
			// No row is added unless IsMovementUpdated is set; callers get null in that case and
			// must check before using the result.
			if (incidentTrax.IsMovementUpdated)
			{
				history = this.AddNewRow();

				history.ActivityDate = activityDate;
				history.AssignedLocationID = incidentTrax.AssignedLocationID;
				history.AssignmentRole = incidentTrax.AssignmentRole;
				// When OldIncidentAssignmentID is null, int.MinValue is stored in
				// FromIncidentAssignmentID rather than leaving it unset.
				history.FromIncidentAssignmentID = incidentTrax.OldIncidentAssignmentID ?? int.MinValue;
				history.IncidentDeviceID = incidentDeviceID;
				history.IncidentTraxID = incidentTrax.IncidentTraxID;
				history.IsMachineRead = isMachineRead;
				history.LocationID = incidentTrax.LocationID;
				history.SeatPosition = incidentTrax.SeatPosition;
				history.ToIncidentAssignmentID = incidentTrax.IncidentAssignmentID;
				history.TypeCode = "Movement";
			}
			return history;
		}

		/// <summary>
		/// Adds a history record to represent a leadership change if the incident trax object's leadership changed.
		/// </summary>
		/// <param name="incidentTrax">Incident trax.</param>
		/// <param name="incidentDeviceID">Incident device id.</param>
		/// <param name="activityDate">Activity date.</param>
		/// <param name="isMachineRead">If set to <c>true</c> is machine read.</param>
		public IncidentTraxHistory AddLeadershipChange(
			IncidentTrax incidentTrax, int incidentDeviceID, System.DateTime activityDate, bool isMachineRead)
		{
			IncidentTraxHistory history = null;
			// No row is added unless IsLeadershipUpdated is set; the method then returns null.
			if (incidentTrax.IsLeadershipUpdated)
			{
				history = this.AddNewRow();

				history.ActivityDate = activityDate;
				// From and To are both set to the current assignment, because a leadership change
				// keeps the resource on the same assignment.
				history.FromIncidentAssignmentID = incidentTrax.IncidentAssignmentID;
				history.IncidentDeviceID = incidentDeviceID;
				history.IncidentTraxID = incidentTrax.IncidentTraxID;
				history.IsLeader = incidentTrax.IsLeader;
				history.IsMachineRead = isMachineRead;
				history.ToIncidentAssignmentID = incidentTrax.IncidentAssignmentID;
				history.TypeCode = "Leadership";
			}
			return history;
		}

		[System.Obsolete("This does not correctly create history records. Use AddMove/AddLeadershipChange instead.")]
		public IncidentTraxHistory Add(
			IncidentTrax iTrax,
			System.DateTime activityDate,
			bool isMachineRead,
			string typeCode = "Movement")
		{
			IncidentTraxHistory history = this.AddNewRow();

			history.ActivityDate = activityDate;
			history.AssignedLocationID = iTrax.AssignedLocationID;
			// This reads OldIncidentAssignment, whereas AddMove reads OldIncidentAssignmentID.
			history.FromIncidentAssignmentID = iTrax.OldIncidentAssignment;
			history.IncidentDeviceID = iTrax.IncidentDeviceID;
			history.IncidentTraxID = iTrax.IncidentTraxID;
			history.IsMachineRead = isMachineRead;
			history.LocationID = iTrax.LocationID;
			history.ToIncidentAssignmentID = iTrax.IncidentAssignmentID;
			history.TypeCode = typeCode;
			history.AssignmentRole = iTrax.AssignmentRole;
			history.SeatPosition = iTrax.SeatPosition;
			history.IsLeader = iTrax.IsLeader;
			// Unlike AddMove and AddLeadershipChange, this writes to the database at once through
			// Update instead of leaving the new row for the caller to save.
			this.Update();

			return history;
		}

		/// <summary>
		/// Fills the by incident trax identifier.
		/// </summary>
		/// <param name="incidentTraxID">Incident trax identifier.</param>
		public void FillByIncidentTraxID(int incidentTraxID)
		{
			Parameter parameter = new Parameter(IncidentTraxIDCol, incidentTraxID);
			AddSelectParameter(parameter);

			// Rows are ordered by RowCreated, the insert time, not by ActivityDate.
			this.SelectWhereText = string.Format(" WHERE {0} ORDER BY {1} DESC",
													 parameter.Clause, RowCreatedCol.Name);
			this.Fill();
		}

		/// <summary>
		/// Selects the latest by incident trax identifier.
		/// </summary>
		/// <returns>The latest.</returns>
		/// <param name="incidentTraxID">Incident trax identifier.</param>
		public IncidentTraxHistory SelectLatest(int incidentTraxID)
		{
			string filter = string.Format("{0} = {1}", IncidentTraxHistory.C_INCIDENTTRAXID, incidentTraxID);
			// Ties on ActivityDate are broken by the highest IncidentTraxHistoryID, so the choice
			// of latest row is deterministic.
			string sortExpression = string.Format("{0} DESC, {1} DESC", IncidentTraxHistory.C_ACTIVITYDATE, IncidentTraxHistory.C_INCIDENTTRAXHISTORYID);
			// This searches only rows already loaded in memory and does not query the database;
			// call a Fill method first.
			DataRow[] rows = DataTable.Select(filter, sortExpression);

			return rows.Length > 0 ? new IncidentTraxHistory(this, rows[0]) : null;
		}

		/// <summary>
		/// Gets the latest.
		/// </summary>
		/// <returns>The latest.</returns>
		/// <param name="incidentTraxID">Incident trax identifier.</param>
		/// <param name="typeCode">Type code.</param>
		/// <param name="minimumActivityDate">Minimum activity date.</param>
		public IncidentTraxHistory GetLatest(int incidentTraxID, string typeCode, System.DateTime? minimumActivityDate)
		{
			// The table is cleared first so the row returned at index 0 comes from this query and
			// not from an earlier fill.
			this.Clear();

			Parameter incidentTraxIDParameter = new Parameter(IncidentTraxIDCol, incidentTraxID);
			AddSelectParameter(incidentTraxIDParameter);
			Parameter typeCodeParameter = new Parameter(TypeCodeCol, typeCode);
			AddSelectParameter(typeCodeParameter);

			StringBuilder where = new StringBuilder(" where ", 128)
				.AppendClause(incidentTraxIDParameter)
				.Append(" and ")
				.AppendClause(typeCodeParameter);

			// With no minimum date, the query returns every row of this type for the resource;
			// with one, only rows dated strictly after it (GT).
			if (minimumActivityDate != null)
			{
				Parameter activityDateParameter = new Parameter(
					ActivityDateCol, minimumActivityDate.Value, Parameter.Operator.GT);
				this.AddSelectParameter(activityDateParameter);

				where.Append(" and ").AppendClause(activityDateParameter);
			}

			this.SelectWhereText = where.Append(" order by ").Append(ActivityDateCol.Name).Append(" desc ").ToString();

			this.Fill();

			// Rows come back newest ActivityDate first, so index 0 is the latest; an empty result
			// gives null.
			return this.DataTable.Rows.Count > 0 ? this[0] : null;
		}

		/// <summary>
		/// Selects the by incident trax identifier.
		/// </summary>
		/// <returns>The by incident trax identifier.</returns>
		/// <param name="incidentTraxID">Incident trax identifier.</param>
		public IncidentTraxHistory[] SelectByIncidentTraxID(int incidentTraxID)
		{
			string filter = string.Format("{0} = {1}", IncidentTraxHistory.C_INCIDENTTRAXID, incidentTraxID);
			string sortExpression = string.Format("{0} DESC", IncidentTraxHistory.C_ACTIVITYDATE);
			// In-memory search only; rows with the same ActivityDate come back in no defined
			// order.
			DataRow[] rows = DataTable.Select(filter, sortExpression);
			IncidentTraxHistory[] hArray = new IncidentTraxHistory[rows.Length];

			for (int i = 0; i < hArray.Length; i++)
			{
				hArray[i] = new IncidentTraxHistory(this, rows[i]);
			}

			return hArray;
		}

		/// <summary>
		/// Selects the moves by incident trax identifier.
		/// </summary>
		/// <returns>The moves by incident trax identifier.</returns>
		/// <param name="incidentTraxID">Incident trax identifier.</param>
		public IncidentTraxHistory[] SelectMovesByIncidentTraxID(int incidentTraxID)
		{
			StringBuilder filter = new StringBuilder();
			filter.Append(IncidentTraxHistory.C_INCIDENTTRAXID);
			filter.Append(" = ");
			filter.Append(incidentTraxID);
			filter.Append(" and ");
			filter.Append(IncidentTraxHistory.C_TOINCIDENTASSIGNMENTID);
			// Only rows with a ToIncidentAssignmentID count as moves, and leadership rows are excluded.
			filter.Append(" is not null");
			filter.Append(" and (");
			filter.Append(TypeCodeCol.Name);
			filter.Append(" is null or ");
			filter.Append(TypeCodeCol.Name);
			filter.Append(" <> 'Leadership')");

			StringBuilder expression = new StringBuilder();
			expression.Append(IncidentTraxHistory.C_ACTIVITYDATE);
			expression.Append(" DESC");

			DataRow[] rows = DataTable.Select(filter.ToString(), expression.ToString());
			IncidentTraxHistory[] hArray = new IncidentTraxHistory[rows.Length];

			for (int i = 0; i < hArray.Length; i++)
			{
				hArray[i] = new IncidentTraxHistory(this, rows[i]);
			}

			return hArray;
		}

		public DataTable GetResourceHistory(int incidentTraxID)
		{
			GetResourceHistoryView getResourceHistoryView = new GetResourceHistoryView();
			// The view shares this table's transaction so it can see rows written but not yet
			// committed.
			getResourceHistoryView.Transaction = this.Transaction;
			getResourceHistoryView.Fill(incidentTraxID);
			return getResourceHistoryView.DataTable;
		}

		public void FillByVictimIdentity(string IdentityCode)
		{
			const string ALIAS = "p";

			// The alias "p" must match the TraxPerson alias in the join below, or the clause will
			// not bind to the right table.
			Parameter identitycodeParameter = new Parameter(
				TraxPersonTable.IdentityCodeCol, IdentityCode, Parameter.Operator.EQ, ALIAS);
			AddSelectParameter(identitycodeParameter);

			StringBuilder query = new StringBuilder();
			query.Append("select h.* from IncidentTraxHistory h ");
			query.Append("inner join IncidentTrax i on h.IncidentTraxID = i.IncidentTraxID ");
			query.Append("inner join TraxPerson p on i.TraxID = p.TraxID ");
			query.Append("where ");
			query.Append(identitycodeParameter.Clause);

			// This replaces the whole select text for this fill only, so the join query is used
			// instead of the default single-table select, which is put back afterwards.
			SelectCommandText = query.ToString();
			try
			{
				this.Fill();
			}
			finally
			{
				SelectCommandText = _selectCommandText;
			}
		}

		public void FillLatestHistory(int traxID)
		{
			// This view does not take this table's Transaction, so rows not yet committed in that
			// transaction may not appear.
			GetLatestHistoryView view = new GetLatestHistoryView();
			view.Fill(traxID);
			// A row is imported only when the view returns exactly one; zero or several leave the
			// table as it was.
			if (view.DataTable.Rows.Count == 1)
			{
				this.DataTable.ImportRow(view.DataTable.Rows[0]);
			}
		}

		/// <summary>Get column by column name</summary>
		/// <param name=name>Column name</param>
		/// <returns>Column object</returns>
		public static Column GetColumn(string name)
		{
			Column column;
			// An unknown name returns null instead of throwing.
			IncidentTraxHistoryTable.ColumnsDict.TryGetValue(name, out column);
			return column;
		}
	}
}
