using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using Elledor.DataAccess.Common;
using Elledor.DataAccess;

namespace Elledor.DataAccess.Views.Incident
{
    // ----------------------------------------------------------------------------------------------------
    /// <summary>
    /// This class holds the states of an incident.
    /// </summary>
    /// <remarks>
    /// The Incident State is the current status
    /// of an incident.  It includes any Checked-In equipment or personnel, transported
    /// patients, transfers in progress, and assignments.  Each row also identifies 
    /// the parent.  An assignment's parent is the organization to which it is assigned.
    /// Equipment, teams and persons have a parent assignment.
    /// </remarks>
    public partial class IncidentStateView : View
    {
        // ----------------------------------------------------------------------------------------------------
        public IncidentStateView() : base("Incident", "IncidentStateView")
        {
            // RowNumber is the identity column; FillQuery sets it to 1 on every row, so it is only
            // unique when the stored procedures supply it.
            IdentityColumn = IncidentStateViewRow.C_RowNumber;
        }

        // ----------------------------------------------------------------------------------------------------
        /// <summary>
        /// Overload method
        /// </summary>
        public void Fill(
            int incidentID)
        {
			// Recycle comes before every fill so rows from an earlier fill do not mix with this
			// one.
			Recycle();

			// Passing DBNull for both lists asks the procedure for the whole incident with no
			// parent or item filter.
			SqlParameter[] aSqlParameters = new SqlParameter[] {
			    new SqlParameter("@Int", incidentID)
                , new SqlParameter("@ParentTraxIDs", System.DBNull.Value)
                , new SqlParameter("@TraxIDs", System.DBNull.Value)
			};

			// This overload never recurses, unlike the overload that takes parent ids.
			FillByStoredProcedure("usp_query_IncidentState", aSqlParameters);
        }

        // ----------------------------------------------------------------------------------------------------
        /// <summary>
        /// Overload method
        /// </summary>
        /// <remarks>
        /// The logic here is to first get all the things in the incident, then get 
        /// the states of the parent ids.  This is because if a tasking relationship only,
        /// the person is not helping incident.  
        /// </remarks>
        public void Fill(int incidentID, List<int> parentTraxIDs, IEnumerable<int> traxIDs, int levels)
        {
            // Each recursive call also runs Recycle, so only the last level's rows remain when the
            // recursion ends.
            Recycle();

			// The ids are sent to the procedure as one comma-separated string; for example [3, -1,
			// 7] becomes "3,7".
			StringBuilder sbParentTraxIDs = new StringBuilder();
            int parentTraxID;
			if (parentTraxIDs != null && parentTraxIDs.Count > 0)
			{
				foreach (int parent in parentTraxIDs)
				{
                    parentTraxID = parent;
					// Negative ids are dropped; if every id is negative, the parameter becomes
					// DBNull rather than an empty string.
					if (parentTraxID >= 0)
					{
						if (sbParentTraxIDs.Length > 0)
							sbParentTraxIDs.Append(",");
						sbParentTraxIDs.Append(parentTraxID);
					}
				}
			}

			StringBuilder sbTraxIDs = new StringBuilder();
			if (traxIDs != null)
			{
				foreach (int x in traxIDs)
				{
                    // parentTraxID is reused here only as a temporary; these values are item ids,
                    // not parent ids.
                    parentTraxID = x;
					if (parentTraxID >= 0)
					{
						if (sbTraxIDs.Length > 0)
							sbTraxIDs.Append(",");
						sbTraxIDs.Append(parentTraxID);
					}
				}
			}

			List<SqlParameter> parameters = new List<SqlParameter>();
			parameters.Add(new SqlParameter("@Int", incidentID));
			// An empty list is sent as DBNull, the same value as a null list, so the procedure
			// cannot tell the two apart.
			if (sbParentTraxIDs.Length > 0)
			{
				parameters.Add(new SqlParameter("@ParentTraxIDs", sbParentTraxIDs.ToString()));
			}
			else
			{
				parameters.Add(new SqlParameter("@ParentTraxIDs", System.DBNull.Value));
			}
            if (sbTraxIDs.Length > 0)
            {
                parameters.Add(new SqlParameter("@TraxIDs", sbTraxIDs.ToString()));
            }
            else
            {
                parameters.Add(new SqlParameter("@TraxIDs", System.DBNull.Value));
            }


			// The rows from this call decide below whether another, wider fill is needed.
			FillByStoredProcedure("usp_query_IncidentState", parameters.ToArray());

			// Expansion only happens when parent ids were given; a call with no parents, or an
			// empty list, fills once and returns.
			if (parentTraxIDs != null && parentTraxIDs.Count > 0)
			{
                // The caller's list is copied so that adding ids here never changes the list that
                // was passed in.
                List<int> traxIdsToLook = new List<int>(parentTraxIDs);
				bool bStop = true;

                // Assignment rows only widen the search while levels is above 1; each recursive
                // call lowers levels by one, so this step stops after levels - 1 rounds.
                if (levels > 1)
                {
                    foreach (IncidentStateViewRow row in Rows)
                    {
                        // Matching is on the exact TraxType text "Assignment" as returned by the
                        // database; any other spelling or case is ignored.
                        if (row.TraxID > 0 && row.TraxType == "Assignment")
                        {
                            if (!traxIdsToLook.Contains(row.TraxID))
                            {
                                traxIdsToLook.Add(row.TraxID);
                                bStop = false;
                            }
                        }
                    }
                }

                // Company rows are added at every level, whatever levels is, so recursion
                // continues as long as new Company ids keep turning up.
                foreach (IncidentStateViewRow row in Rows)
                {
                    if (row.TraxID > 0 && row.TraxType == "Company")
                    {
                        // Only new ids set bStop to false; since the list only grows and no id is
                        // added twice, recursion ends once a fill finds nothing new.
                        if (!traxIdsToLook.Contains(row.TraxID))
                        {
                            traxIdsToLook.Add(row.TraxID);
                            bStop = false;
                        }
                    }
                }

				if (!bStop)
				{
                    // Recursion fills again with the wider parent list; the item filter is passed
                    // on unchanged.
                    Fill(incidentID, traxIdsToLook, traxIDs, levels - 1);
				}
			}
        }

        // ----------------------------------------------------------------------------------------------------
        /// <summary>
        /// Fills the incident history.  You can give a list of trax ids to it.
        /// This will only give you history data for those trax ids
        /// </summary>
        public void FillHistory(
            int incidentID, IEnumerable<int> traxIDs = null)
        {
            // History replaces any current rows in the view; it is loaded with a different
            // procedure, not added on top.
            Recycle();

            StringBuilder sbTraxIDs = new StringBuilder();
            if (traxIDs != null)
            {
                foreach (int x in traxIDs)
                {
                    // As in Fill, negative ids are skipped, and an empty or all-negative list
                    // becomes DBNull, meaning no item filter.
                    if (x >= 0)
                    {
                        if (sbTraxIDs.Length > 0)
                            sbTraxIDs.Append(",");
                        sbTraxIDs.Append(x);
                    }
                }
            }

            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@Int", incidentID));
            if (sbTraxIDs.Length > 0)
            {
                parameters.Add(new SqlParameter("@TraxIDs", sbTraxIDs.ToString()));
            }
            else
            {
                parameters.Add(new SqlParameter("@TraxIDs", System.DBNull.Value));
            }

            FillByStoredProcedure("usp_query_IncidentHistory", parameters.ToArray());
        }

        // ----------------------------------------------------------------------------------------------------
        public void FillQuery(
            int incidentID)
		{
            // Unlike the Fill overloads, this builds its own query text and sets SelectCommandText
            // before calling the base Fill.
            Recycle();

			StringBuilder sb = new StringBuilder();

			// The outer select wraps the query so that its column names and order match the rows
			// the stored procedures return.
			sb.Append("select * from (");
            sb.Append("select");
            // RowNumber is always 1 here, so every row gets the same identity value and SelectRows
            // cannot order rows by it.
            sb.Append(" (1) as RowNumber,");
            sb.Append(" x.IncidentAssignmentID,");
            sb.Append(" x.IncidentTraxID,");
            sb.Append(" x.ParentIncidentAssignmentID,");
            sb.Append(" x.IncidentID,");
            sb.Append(" x.IncidentDeviceID,");
            sb.Append(" x.[ActivityDate],");
            sb.Append(" x.IsLeader,");
            sb.Append(" x.AssignmentRole,");
            sb.Append(" x.SeatPosition,");
            sb.Append(" x.AssignedLocationID,");
            sb.Append(" x.LocationID,");
            sb.Append(" x.TraxID,");
            sb.Append(" x.TraxTypeID,");
            sb.Append(" x.TraxType,");
            // Triage, medical and transport columns are always NULL here; they are listed only to
            // keep the same column set as the procedures.
            sb.Append(" NULL as TriagePriorityCode,");
            sb.Append(" NULL as TriageActivityDate,");
            sb.Append(" NULL as IncidentTraxMedicalHistoryID,");
            sb.Append(" NULL as MedicalTypeCode,");
            sb.Append(" NULL as TransportEquipmentTraxID,");
            sb.Append(" NULL as TransportETAMinutes,");
            sb.Append(" NULL as TriageAge,");
            sb.Append(" NULL as TriageAgeUnit,");
            sb.Append(" NULL as TriageComplaintCode,");
            sb.Append(" NULL as TriageLevelCode,");
            sb.Append(" NULL as TriageSpecialNeedsCode,");
            sb.Append(" NULL as TransportEquipmentOrgName,");
            sb.Append(" NULL as TransportEquipmentOrgTraxID,");
            sb.Append(" NULL as TransportEquipmentIdentity,");
            sb.Append(" NULL as TransportEquipmentDescription,");
            sb.Append(" NULL as TransportEquipmentIdentityCode,");
            sb.Append(" NULL as TransportEquipmentOrgSalid,");
            sb.Append(" tot.Name as OrganizationName,");
            sb.Append(" tot.TraxID as OrgTraxID,");
            // Identity is a tab-separated text key whose layout depends on the type id; for the
            // types 10, 4 and 6, the organization's codes come before the item's own code.
            sb.Append(" (case when x.TraxTypeID = 12 then ('0' + NCHAR(9) + 'C' + NCHAR(9) + ta.IdentityCode)");
            sb.Append(" else");
            sb.Append(" (case when x.TraxTypeID = 5 then ('0' + NCHAR(9) + '5' + NCHAR(9) + tp.IdentityCode)");
            sb.Append(" else");
            sb.Append(" (case when x.TraxTypeID = 10 then ('0' + NCHAR(9) + 'A' + NCHAR(9) + rctot.Code + NCHAR(9) + tot.StateTerritoryCode + NCHAR(9) + tot.TypeCode + NCHAR(9) + tot.IdentityCode + NCHAR(9) + tt.IdentityCode)");
            sb.Append(" else");
            sb.Append(" (case when x.TraxTypeID = 4 then ('0' + NCHAR(9) + '4' + NCHAR(9) + rctot.Code + NCHAR(9) + tot.StateTerritoryCode + NCHAR(9) + tot.TypeCode + NCHAR(9) + tot.IdentityCode + NCHAR(9) + tp.IdentityCode)");
            sb.Append(" else");
            sb.Append(" (case when x.TraxTypeID = 6 then ('0' + NCHAR(9) + '6' + NCHAR(9) + rctot.Code + NCHAR(9) + tot.StateTerritoryCode + NCHAR(9) + tot.TypeCode + NCHAR(9) + tot.IdentityCode + NCHAR(9) + te.IdentityCode)");
            sb.Append(" else");
            sb.Append(" null");
            sb.Append(" end)");
            sb.Append(" end)");
            sb.Append(" end)");
            sb.Append(" end)");
            sb.Append(" end) AS [Identity],");
            // For types 5 and 4 the description is "LastName, FirstName"; if either part is NULL,
            // SQL string concatenation makes the whole value NULL.
            sb.Append(" (case when x.TraxTypeID = 12 then (ta.[Description])");
            sb.Append(" else "); 
            sb.Append(" (case when x.TraxTypeID = 5 then (tp.LastName + ', ' + tp.FirstName)");
            sb.Append(" else");
            sb.Append(" (case when x.TraxTypeID = 10 then (tt.Name)");
            sb.Append(" else");
            sb.Append(" (case when x.TraxTypeID = 4 then (tp.LastName + ', ' + tp.FirstName)");
            sb.Append(" else");
            sb.Append(" (case when x.TraxTypeID = 6 then (te.[Description])");
            sb.Append(" else");
            sb.Append(" null");
            sb.Append(" end)");
            sb.Append(" end)");
            sb.Append(" end)");
            sb.Append(" end)");
            sb.Append(" end) AS [Description],");
            sb.Append(" (case when x.TraxTypeID = 12 then (ta.IdentityCode) "); 
            sb.Append(" else "); 
            sb.Append(" (case when x.TraxTypeID = 5 then (tp.IdentityCode) ");
            sb.Append(" else "); 
            sb.Append(" (case when x.TraxTypeID = 10 then (tt.IdentityCode) ");
            sb.Append(" else "); 
            sb.Append(" (case when x.TraxTypeID = 4 then (tp.IdentityCode) ");
            sb.Append(" else "); 
            sb.Append(" (case when x.TraxTypeID = 6 then (te.IdentityCode) ");
            sb.Append(" else "); 
            sb.Append(" null ");
            sb.Append(" end)");
            sb.Append(" end)");
            sb.Append(" end)");
            sb.Append(" end)");
            sb.Append(" end) AS [IdentityCode],");
            // OrgSalid is filled only when an organization was joined; otherwise it is NULL.
            sb.Append(" (case when tot.TraxID is not null then ('0' + NCHAR(9) + '0' + NCHAR(9) + rctot.Code + NCHAR(9) + tot.StateTerritoryCode + NCHAR(9) + tot.TypeCode + NCHAR(9) + tot.IdentityCode) ");
            sb.Append(" else");
            sb.Append(" null");
            sb.Append(" end) as OrgSalid,");
            sb.Append(" x.ParentTraxID, x.ParentTraxTypeID, x.ParentTraxType, ptot.Name as ParentOrganizationName,");
            // Only parent types 12 and 10 get a ParentIdentity; any other parent type gives NULL.
            sb.Append(" (case when x.ParentTraxTypeID = 12 then ('0' + NCHAR(9) + 'C' + NCHAR(9) + pta.IdentityCode)");
            sb.Append(" else");
            sb.Append(" (case when x.ParentTraxTypeID = 10 then ('0' + NCHAR(9) + 'A' + NCHAR(9) + rcptot.Code + NCHAR(9) + ptot.StateTerritoryCode + NCHAR(9) + ptot.TypeCode + NCHAR(9) + ptot.IdentityCode + NCHAR(9) + ptt.IdentityCode)");
            sb.Append(" else");
            sb.Append(" null");
            sb.Append(" end)");
            sb.Append(" end) AS [ParentIdentity],");
            sb.Append(" (case when x.ParentTraxTypeID = 12 then (pta.[Description])");
            sb.Append(" else"); 
            sb.Append(" (case when x.ParentTraxTypeID = 10 then (ptt.Name)");
            sb.Append(" else");
            sb.Append(" null");
            sb.Append(" end)");
            sb.Append(" end) AS [ParentDescription],");
            sb.Append(" tp.LastName,");
            sb.Append(" tp.FirstName,");
            sb.Append(" tp.OrgRank");
            sb.Append(" from (");
            sb.Append(" select");
            sb.Append(" ia.IncidentAssignmentID,");
            sb.Append(" it.IncidentTraxID,");
            sb.Append(" it.IncidentAssignmentID as ParentIncidentAssignmentID,");
            sb.Append(" it.IncidentID,");
            sb.Append(" it.IncidentDeviceID,");
            sb.Append(" it.TraxID,");
            sb.Append(" it.IsLeader,");
            sb.Append(" it.AssignmentRole,");
            sb.Append(" it.SeatPosition,");
            sb.Append(" it.AssignedLocationID,");
            sb.Append(" it.LocationID,");
            sb.Append(" t.ReferenceTraxTypeID as TraxTypeID,");
            sb.Append(" itt.[Description] as TraxType,");
            sb.Append(" ia.AssignmentTraxID as ParentTraxID,");
            sb.Append(" t2.ReferenceTraxTypeID as ParentTraxTypeID,");
            sb.Append(" itt2.[Description] as ParentTraxType,");
            sb.Append(" it.[RowVersion] as [ActivityDate]");
            // The first branch returns one row per item tracked in the incident, with its
            // assignment as the parent.
            sb.Append(" from IncidentTrax it");
            sb.Append(" inner join Trax t on t.TraxID = it.TraxID");
            sb.Append(" left join ReferenceTraxType itt on t.ReferenceTraxTypeID = itt.ReferenceTraxTypeID");
            sb.Append(" left join IncidentAssignment ia on it.IncidentAssignmentID = ia.IncidentAssignmentID");
            sb.Append(" left join Trax t2 on ia.AssignmentTraxID = t2.TraxID");
            sb.Append(" left join ReferenceTraxType itt2 on t2.ReferenceTraxTypeID = itt2.ReferenceTraxTypeID");
            sb.Append(" where it.IncidentID = {0}");
            // union (not union all) removes rows that are duplicates in every column.
            sb.Append(" union");
            sb.Append(" select");
            sb.Append(" ia.IncidentAssignmentID,");
            // Assignments take IncidentTraxID and IncidentDeviceID of 0, because they are not
            // IncidentTrax rows.
            sb.Append(" (0) as IncidentTraxID,");
            sb.Append(" pia.IncidentAssignmentID as ParentIncidentAssignmentID,");
            sb.Append(" ia.IncidentID,");
            sb.Append(" (0) as IncidentDeviceID,");
            sb.Append(" ia.AssignmentTraxID as TraxID,");
            sb.Append(" null as IsLeader,");
            sb.Append(" null as AssignmentRole,");
            sb.Append(" null as SeatPosition,");
            sb.Append(" null as AssignedLocationID,");
            sb.Append(" null as LocationID,");
            sb.Append(" t.ReferenceTraxTypeID as TraxTypeID,");
            sb.Append(" itt.[Description] as TraxType,");
            sb.Append(" pia.AssignmentTraxID as ParentTraxID,");
            sb.Append(" t2.ReferenceTraxTypeID as ParentTraxTypeID,");
            sb.Append(" itt2.[Description] as ParentTraxType,");
            sb.Append(" ia.[RowVersion] as [ActivityDate]");
            sb.Append(" from IncidentAssignment ia");
            // The second branch returns only assignments of type 12, with their parent assignment,
            // through ParentID, as the parent.
            sb.Append(" inner join Trax t on ia.AssignmentTraxID = t.TraxID and t.ReferenceTraxTypeID = 12");
            sb.Append(" left join ReferenceTraxType itt on t.ReferenceTraxTypeID = itt.ReferenceTraxTypeID");
            sb.Append(" left join IncidentAssignment pia on pia.IncidentAssignmentID = ia.ParentID");
            sb.Append(" left join Trax t2 on t2.TraxID = pia.AssignmentTraxID");
            sb.Append(" left join ReferenceTraxType itt2 on t2.ReferenceTraxTypeID = itt2.ReferenceTraxTypeID");
            sb.Append(" where ia.IncidentID = {0}");
            sb.Append(" ) as x");
            // Each detail table is joined only for its own type id, so for any single row at most
            // one of ta, tp, te and tt can match.
            sb.Append(" left join TraxAssignment ta on ta.TraxID=x.TraxID and x.TraxTypeID = 12");
            sb.Append(" left join TraxPerson tp on tp.TraxID=x.TraxID and (x.TraxTypeID = 5 or x.TraxTypeID = 4)");
            sb.Append(" left join TraxEquipment te on te.TraxID=x.TraxID and x.TraxTypeID = 6");
            sb.Append(" left join TraxTeam tt on tt.TraxID=x.TraxID and x.TraxTypeID = 10");
            // The organization is reached through whichever detail table matched; a row with no
            // matching detail has NULL organization columns.
            sb.Append(" left join TraxOrganization tot on (x.TraxTypeID = 12 and tot.TraxID = ta.OrgTraxID) or ((x.TraxTypeID = 5 or x.TraxTypeID = 4) and tot.TraxID = tp.OrgTraxID) or (x.TraxTypeID = 6 and tot.TraxID = te.OrgTraxID) or (x.TraxTypeID = 10 and tot.TraxID = tt.OrgTraxID)");
            // The state or territory code is looked up in reference category 2, and its parent
            // reference supplies the code that starts the organization part of the key.
            sb.Append(" left join Reference rtot on tot.StateTerritoryCode = rtot.Code and rtot.ReferenceCategoryID = 2");
            sb.Append(" left join Reference rctot on rtot.ParentReferenceID = rctot.ReferenceID");
            sb.Append(" left join TraxAssignment pta on pta.TraxID = x.ParentTraxID and x.ParentTraxTypeID = 12");
            sb.Append(" left join TraxTeam ptt on ptt.TraxID = x.ParentTraxID and x.ParentTraxTypeID = 10");
            sb.Append(" left join TraxOrganization ptot on (x.ParentTraxTypeID = 12 and ptot.TraxID = pta.OrgTraxID) or (x.ParentTraxTypeID = 10 and ptot.TraxID = ptt.OrgTraxID)");
            sb.Append(" left join Reference rptot on ptot.StateTerritoryCode = rptot.Code and rptot.ReferenceCategoryID = 2");
            sb.Append(" left join Reference rcptot on rptot.ParentReferenceID = rcptot.ReferenceID");
            sb.Append(" ) as data");

            // incidentID is an int, so formatting it into the text can only insert digits; {0}
            // appears in both branches of the union.
            SelectCommandText = string.Format(sb.ToString(), incidentID);

            Fill();
		}

        // ----------------------------------------------------------------------------------------------------
        /// <summary>
        /// Adds a row to the <see cref="IncidentStateView">IncidentStateView</see> and performs
        /// additional changes required for consistency of the DataSet.
        /// <para>
        /// You can use this method to insert a row into the DataSet underlying this object.  Using the
        /// DataSet methods to do the same would be possible but would leave the DataSet in an inconsistent
        /// state.  This method correctly maintains the DataSet.
        /// </para>
        /// </summary>
		/// <param name="_RowNumber"> 
		/// Use this value for the RowNumber column.  RowNumber is NOT NULL.
		/// </param>
		/// <param name="_IncidentAssignmentID"> 
		/// Use this value for the IncidentAssignmentID column.  IncidentAssignmentID is NOT NULL.
		/// </param>
		/// <param name="_IncidentTraxID"> 
		/// Use this value for the IncidentTraxID column.  IncidentTraxID is NOT NULL.
		/// </param>
		/// <param name="_ParentIncidentAssignmentID"> 
		/// Use this value for the ParentIncidentAssignmentID column.  ParentIncidentAssignmentID is NOT NULL.
		/// </param>
		/// <param name="_IncidentID"> 
		/// Use this value for the IncidentID column.  IncidentID is NOT NULL.
		/// </param>
		/// <param name="_IncidentDeviceID"> 
		/// Use this value for the IncidentDeviceID column.  IncidentDeviceID is NOT NULL.
		/// </param>
		/// <param name="_ActivityDate"> 
		/// Use this value for the ActivityDate column.  ActivityDate is NOT NULL.
		/// </param>
		/// <param name="_IncidentTraxHistoryID"> 
		/// Use this value for the IncidentTraxHistoryID column.
		/// </param>
		/// <param name="_ActionTypeCode"> 
		/// Use this value for the ActionTypeCode column.
		/// </param>
		/// <param name="_FromIncidentAssignmentID"> 
		/// Use this value for the FromIncidentAssignmentID column.
		/// </param>
		/// <param name="_IsMachineRead"> 
		/// Use this value for the IsMachineRead column.
		/// </param>
		/// <param name="_IsLeader"> 
		/// Use this value for the IsLeader column.
		/// </param>
		/// <param name="_AssignmentRole"> 
		/// Use this value for the AssignmentRole column.
		/// </param>
		/// <param name="_SeatPosition"> 
		/// Use this value for the SeatPosition column.
		/// </param>
		/// <param name="_AssignedLocationID"> 
		/// Use this value for the AssignedLocationID column.
		/// </param>
		/// <param name="_LocationID"> 
		/// Use this value for the LocationID column.
		/// </param>
		/// <param name="_TraxID"> 
		/// Use this value for the TraxID column.  TraxID is NOT NULL.
		/// </param>
		/// <param name="_TraxTypeID"> 
		/// Use this value for the TraxTypeID column.  TraxTypeID is NOT NULL.
		/// </param>
		/// <param name="_TraxType"> 
		/// Use this value for the TraxType column.  TraxType is NOT NULL.
		/// </param>
		/// <param name="_TriagePriorityCode"> 
		/// Use this value for the TriagePriorityCode column.
		/// </param>
		/// <param name="_TriageActivityDate"> 
		/// Use this value for the TriageActivityDate column.
		/// </param>
		/// <param name="_IncidentTraxMedicalHistoryID"> 
		/// Use this value for the IncidentTraxMedicalHistoryID column.
		/// </param>
		/// <param name="_MedicalTypeCode"> 
		/// Use this value for the MedicalTypeCode column.
		/// </param>
		/// <param name="_TransportEquipmentTraxID"> 
		/// Use this value for the TransportEquipmentTraxID column.
		/// </param>
		/// <param name="_TransportETAMinutes"> 
		/// Use this value for the TransportETAMinutes column.
		/// </param>
		/// <param name="_TriageAge"> 
		/// Use this value for the TriageAge column.
		/// </param>
		/// <param name="_TriageAgeUnit"> 
		/// Use this value for the TriageAgeUnit column.
		/// </param>
		/// <param name="_TriageComplaintCode"> 
		/// Use this value for the TriageComplaintCode column.
		/// </param>
		/// <param name="_TriageLevelCode"> 
		/// Use this value for the TriageLevelCode column.
		/// </param>
		/// <param name="_TriageSpecialNeedsCode"> 
		/// Use this value for the TriageSpecialNeedsCode column.
		/// </param>
		/// <param name="_TransportEquipmentOrgName"> 
		/// Use this value for the TransportEquipmentOrgName column.
		/// </param>
		/// <param name="_TransportEquipmentOrgTraxID"> 
		/// Use this value for the TransportEquipmentOrgTraxID column.
		/// </param>
		/// <param name="_TransportEquipmentIdentity"> 
		/// Use this value for the TransportEquipmentIdentity column.
		/// </param>
		/// <param name="_TransportEquipmentDescription"> 
		/// Use this value for the TransportEquipmentDescription column.
		/// </param>
		/// <param name="_TransportEquipmentIdentityCode"> 
		/// Use this value for the TransportEquipmentIdentityCode column.
		/// </param>
		/// <param name="_TransportEquipmentOrgSalid"> 
		/// Use this value for the TransportEquipmentOrgSalid column.
		/// </param>
		/// <param name="_OrganizationName"> 
		/// Use this value for the OrganizationName column.
		/// </param>
		/// <param name="_OrgTraxID"> 
		/// Use this value for the OrgTraxID column.
		/// </param>
		/// <param name="_Identity"> 
		/// Use this value for the Identity column.
		/// </param>
		/// <param name="_Description"> 
		/// Use this value for the Description column.
		/// </param>
		/// <param name="_IdentityCode"> 
		/// Use this value for the IdentityCode column.
		/// </param>
		/// <param name="_OrgSalid"> 
		/// Use this value for the OrgSalid column.
		/// </param>
		/// <param name="_ParentTraxID"> 
		/// Use this value for the ParentTraxID column.  ParentTraxID is NOT NULL.
		/// </param>
		/// <param name="_ParentTraxTypeID"> 
		/// Use this value for the ParentTraxTypeID column.  ParentTraxTypeID is NOT NULL.
		/// </param>
		/// <param name="_ParentTraxType"> 
		/// Use this value for the ParentTraxType column.  ParentTraxType is NOT NULL.
		/// </param>
		/// <param name="_ParentOrganizationName"> 
		/// Use this value for the ParentOrganizationName column.
		/// </param>
		/// <param name="_ParentIdentity"> 
		/// Use this value for the ParentIdentity column.
		/// </param>
		/// <param name="_ParentDescription"> 
		/// Use this value for the ParentDescription column.
		/// </param>
        /// <returns>
        /// The added <see cref="IncidentStateViewRow">IncidentStateViewRow</see> object.
        /// </returns>
        public IncidentStateViewRow AddRow(
            long _RowNumber,
            int _IncidentAssignmentID,
            int _IncidentTraxID,
            int _ParentIncidentAssignmentID,
            int _IncidentID,
            int _IncidentDeviceID,
            System.DateTime _ActivityDate,
            int _IncidentTraxHistoryID,
            string _ActionTypeCode,
            int _FromIncidentAssignmentID,
            bool _IsMachineRead,
            bool _IsLeader,
            string _AssignmentRole,
            string _SeatPosition,
            int _AssignedLocationID,
            int _LocationID,
            int _TraxID,
            int _TraxTypeID,
            string _TraxType,
            string _TriagePriorityCode, 
            System.DateTime _TriageActivityDate,
            int _IncidentTraxMedicalHistoryID,
            string _MedicalTypeCode, 
            int _TransportEquipmentTraxID,
            int _TransportETAMinutes,
            int _TriageAge,
            string _TriageAgeUnit, 
            string _TriageComplaintCode, 
            string _TriageLevelCode, 
            string _TriageSpecialNeedsCode,
            string _TransportEquipmentOrgName,
            int _TransportEquipmentOrgTraxID, 
            string _TransportEquipmentIdentity, 
            string _TransportEquipmentDescription, 
            string _TransportEquipmentIdentityCode, 
            string _TransportEquipmentOrgSalid, 
            string _OrganizationName,
            int _OrgTraxID, 
            string _Identity,
            string _Description,
            string _IdentityCode,
            string _OrgSalid,
            int _ParentTraxID,
            int _ParentTraxTypeID,
            string _ParentTraxType, 
            string _ParentOrganizationName,
            string _ParentIdentity,
            string _ParentDescription)
        {
            // The order of these values must match the DataTable's columns exactly, because
            // Rows.Add assigns them by position.
            object[] values = new object[]
            {
                _RowNumber,
                _IncidentAssignmentID,
                _IncidentTraxID,
                _ParentIncidentAssignmentID,
                _IncidentID,
                _IncidentDeviceID,
                _ActivityDate,
                _IncidentTraxHistoryID,
                _ActionTypeCode,
                _FromIncidentAssignmentID,
                _IsMachineRead,
                _IsLeader,
                _AssignmentRole,
                _SeatPosition,
                _AssignedLocationID,
                _LocationID,
                _TraxID,
                _TraxTypeID,
                _TraxType,
                _TriagePriorityCode,
                _TriageActivityDate,
                _IncidentTraxMedicalHistoryID,
                _MedicalTypeCode,
                _TransportEquipmentTraxID,
                _TransportETAMinutes,
                _TriageAge,
                _TriageAgeUnit,
                _TriageComplaintCode,
                _TriageLevelCode,
                _TriageSpecialNeedsCode,
                _TransportEquipmentOrgName,
                _TransportEquipmentOrgTraxID,
                _TransportEquipmentIdentity,
                _TransportEquipmentDescription,
                _TransportEquipmentIdentityCode,
                _TransportEquipmentOrgSalid,
                _OrganizationName,
                _OrgTraxID,
                _Identity,
                _Description,
                _IdentityCode,
                _OrgSalid,
                _ParentTraxID,
                _ParentTraxTypeID,
                _ParentTraxType,
                _ParentOrganizationName,
                _ParentIdentity,
                _ParentDescription
            };

            // The row goes straight into the DataTable and is wrapped in a new row object; no
            // database command runs here.
            return new IncidentStateViewRow(this, DataTable.Rows.Add(values));
        }
        
        // ------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Selects an <see cref="IncidentStateViewRow">IncidentStateViewRow</see> based on the value of the 
        /// Identity column.
        /// </summary>
        /// <param name="identity">
        /// The value of the Identity column used to perform the selection.
        /// </param>
        /// <returns>
        /// If at least one row meets the given value, the method returns the first such 
        /// <see cref="IncidentStateViewRow">IncidentStateViewRow</see>;  otherwise, 
        /// it returns null.
        /// </returns>
        public IncidentStateViewRow SelectByIdentity(string identity)
        {
            // The identity is passed through DataUtility.SqlString before being placed in the
            // filter expression, because SelectRows joins the value into the text unquoted.
            IncidentStateViewRow[] rows = SelectRows(IncidentStateViewRow.C_Identity, DataUtility.SqlString(identity));
            if (rows != null && rows.Length > 0)
            {
                return rows[0];
            }
            return null;
        }
        
        /// <summary>
        /// Selects an <see cref="IncidentStateViewRow">IncidentStateViewRow</see> based on the value of the 
        /// TraxID column.
        /// </summary>
        /// <param name="traxid">
        /// The value of the TraxID column used to perform the selection.
        /// </param>
        /// <param name="activityDate">
        /// The value of the ActivityDate column used to perform the selection.  This used if more than 
        /// one row is returned or when we do not want the most current row returned.  If we want the
        /// most current row, then pass DateTime.MinValue.
        /// </param>
        /// <returns>
        /// If at least one row meets the given value, the method returns the corresponding 
        /// <see cref="IncidentStateViewRow">IncidentStateViewRow</see>;  otherwise, 
        /// it returns null.
        /// </returns>
        public IncidentStateViewRow SelectByTraxID(int traxid, DateTime activityDate)
        {
            IncidentStateViewRow result = null;
            IncidentStateViewRow[] rows = SelectRows(IncidentStateViewRow.C_TraxID, traxid.ToString());
            if (rows != null && rows.Length > 0)
            {
                if (activityDate != DateTime.MinValue)
                {
                    foreach(IncidentStateViewRow row in rows)
                    {
                        result = row;

                        // Rows come sorted by RowNumber; the loop keeps the first row whose
                        // ActivityDate is before the given date, or the last row if none is
                        // earlier.
                        if (activityDate.CompareTo(row.ActivityDate) > 0)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    // With DateTime.MinValue the first matching row in RowNumber order is
                    // returned, without looking at dates.
                    result = rows[0];
                }
            }

            return result;
        }
        
        /// <summary>
        /// Selects the <see cref="IncidentStateViewRow">IncidentStateViewRow</see>s based on the value of the 
        /// ParentIdentity column.
        /// </summary>
        /// <param name="identity">
        /// The value of the ParentIdentity column used to perform the selection.
        /// </param>
        /// <returns>
        /// An array of the matching <see cref="IncidentStateViewRow">IncidentStateViewRow</see>s,
        /// or null if no row matches.
        /// </returns>
        public IncidentStateViewRow[] SelectByParentIdentity(string identity)
        {
            // Returns null, not an empty array, when nothing matches.
            return SelectRows(IncidentStateViewRow.C_ParentIdentity, DataUtility.SqlString(identity));
        }

        // ----------------------------------------------------------------------------------------------------
        /// <summary>
        /// Returns an array of <see cref="IncidentStateViewRow">IncidentStateViewRow</see>s from a given column
        /// and value.
        /// </summary>
        /// <param name="column">
        /// The name of the column used to perform the selection.
        /// </param>
        /// <param name="value">
        /// The value used to perform the selection.
        /// </param>
        /// <returns>
        /// An array of <see cref="IncidentStateViewRow">IncidentStateViewRow</see>s 
        /// whose values match the parameters supplied, or null if none match.
        /// </returns>
        public IncidentStateViewRow[] SelectRows(string column, string value)
        {
            IncidentStateViewRow[] rows = null;
            // On an empty table no filter is run, and null is returned.
            if (DataTable.Rows.Count > 0)
            {
                // The value is put into the filter text as given, so callers must quote strings
                // themselves; the results are sorted by RowNumber.
                DataRow[] dataRows = DataTable.Select(column + " = " + value, IncidentStateViewRow.C_RowNumber);
                if (dataRows != null && dataRows.Length > 0)
                {

                    rows = new IncidentStateViewRow[dataRows.Length];
                    for (int i = 0; i < dataRows.Length; i++)
                    {
                        rows[i] = new IncidentStateViewRow(this, dataRows[i]);
                    }
                }
            }

            return rows;
        }

        // ----------------------------------------------------------------------------------------------------
    }
}
