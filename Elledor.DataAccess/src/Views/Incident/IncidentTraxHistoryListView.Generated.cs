/*
 * Reads trax movement history for every incident linked under a parent incident as typed rows.
 * BuildSelect joins each link to its devices, their history entries, the from and to assignments,
 * and the history's IncidentTrax row. The two Fill overloads clear the view, set that text, append
 * a parent filter (optionally with a trax filter) and newest-first ordering, then run the base
 * Fill. Rows and the indexer wrap the loaded DataTable rows in IncidentTraxHistoryViewRow, whose
 * properties read columns by the names declared as its constants.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
	public class IncidentTraxHistoryView : View
	{
		public IncidentTraxHistoryView()
            : base("Incident", "IncidentTraxHistoryView")
		{
		}

		public IList<IncidentTraxHistoryViewRow> Rows
		{
			get
			{
				// Each call makes a new read-only wrapper. It looks rows up in the DataTable only
				// when indexed, so it sees whatever the latest Fill loaded.
				return new TypedReadOnlyTableWrapper(this);
			}
		}

		public new IncidentTraxHistoryViewRow this[int index]
		{
			get
			{
				// Out-of-range indices, including negatives, throw ArgumentOutOfRangeException; on
				// an empty result every index throws.
				if (index >= 0 && index < DataTable.Rows.Count)
				{
					return new IncidentTraxHistoryViewRow(this, DataTable.Rows[index]);
				}
				else
				{
					throw new ArgumentOutOfRangeException();
				}
			}
		}

	    private string BuildSelect()
	    {
	        var sb = new StringBuilder();
	        sb.Append("SELECT");
	        sb.Append(" il." + IncidentLink.C_PARENTINCIDENTID);
	        sb.Append(", il." + IncidentLink.C_INCIDENTID);
            sb.Append(", id." + IncidentDevice.C_DEVICENAME);
	        sb.Append(", ith." + IncidentTraxHistory.C_INCIDENTTRAXHISTORYID);
	        sb.Append(", ith." + IncidentTraxHistory.C_TYPECODE);
	        sb.Append(", ith." + IncidentTraxHistory.C_ACTIVITYDATE);
	        sb.Append(", ith." + IncidentTraxHistory.C_INCIDENTTRAXID);
	        sb.Append(", ithit." + IncidentTrax.C_TRAXID);
	        // The same AssignmentTraxID column is read from both assignment joins, so it is
	        // aliased FromTraxID and ToTraxID to match the row's constants.
	        sb.Append(", fia." + IncidentAssignment.C_ASSIGNMENTTRAXID + " AS FromTraxID");
	        sb.Append(", tia." + IncidentAssignment.C_ASSIGNMENTTRAXID + " AS ToTraxID");
	        sb.Append(", ith." + IncidentTraxHistory.C_INCIDENTDEVICEID);
	        sb.Append(", ith." + IncidentTraxHistory.C_ISMACHINEREAD);
	        sb.Append(", ith." + IncidentTraxHistory.C_ISLEADER);
	        sb.Append(", ith." + IncidentTraxHistory.C_ASSIGNMENTROLE);
	        sb.Append(", ith." + IncidentTraxHistory.C_SEATPOSITION);


	        sb.Append(" FROM IncidentLink il");
	        sb.Append(" INNER JOIN IncidentDevice id" +
	                  " on il." + IncidentLink.C_INCIDENTID + " = id." + IncidentDevice.C_INCIDENTID);
	        sb.Append(" INNER JOIN IncidentTraxHistory ith" +
	                  " on ith." + IncidentTraxHistory.C_INCIDENTDEVICEID + " = id." + IncidentDevice.C_INCIDENTDEVICEID);
	        // These are inner joins: a history entry missing either assignment, its device or its
	        // IncidentTrax row is left out of the result.
	        sb.Append(" INNER JOIN IncidentAssignment fia" +
	                  " on fia." + IncidentAssignment.C_INCIDENTASSIGNMENTID + " = ith." + IncidentTraxHistory.C_FROMINCIDENTASSIGNMENTID);
	        sb.Append(" INNER JOIN IncidentAssignment tia" +
	                  " on tia." + IncidentAssignment.C_INCIDENTASSIGNMENTID + " = ith." + IncidentTraxHistory.C_TOINCIDENTASSIGNMENTID);
	        sb.Append(" INNER JOIN IncidentTrax ithit" +
	                  " on ithit." + IncidentTrax.C_INCIDENTTRAXID + " = ith." + IncidentTraxHistory.C_INCIDENTTRAXID);
	        return sb.ToString();
	    }

        public void Fill(int parentIncident)
        {
            Clear();
            SelectCommandText = BuildSelect();
            // The parent ID is concatenated into the SQL as an integer literal instead of being
            // passed as a Parameter.
            SelectWhereText = " WHERE il." + IncidentLink.C_PARENTINCIDENTID + " = " +
                              parentIncident.ToString();
            // ORDER BY travels inside SelectWhereText, so any extra condition must be appended
            // before it, as the two-argument overload does.
            SelectWhereText += " ORDER BY ith." + IncidentTraxHistory.C_ACTIVITYDATE + " DESC";
            Fill();
        }

	    /// <summary>
	    /// Works like the one-argument overload plus a filter on the history's trax. For example,
	    /// parent 12 and trax 7 give WHERE il.&lt;parent column&gt; = 12 AND ithit.&lt;trax
	    /// column&gt; = 7, followed by the ORDER BY.
	    /// </summary>
	    public void Fill(int parentIncident, int traxID)
	    {
            Clear();
            SelectCommandText = BuildSelect();
            SelectWhereText = " WHERE il." + IncidentLink.C_PARENTINCIDENTID + " = " +
                              parentIncident.ToString();
            SelectWhereText += " AND ithit." + IncidentTrax.C_TRAXID + " = " + traxID.ToString();
            SelectWhereText += " ORDER BY ith." + IncidentTraxHistory.C_ACTIVITYDATE + " DESC";
            Fill();
        }

		/// <summary>
		/// Read-only list over the view's DataTable. Each index access creates a fresh row object,
		/// and setting an item calls NotSupported.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IncidentTraxHistoryViewRow>
		{
			public TypedReadOnlyTableWrapper(Common.Table table) : base(table)
			{
			}

			public override IncidentTraxHistoryViewRow this[int index]
			{
				get
				{
					// There is no bounds check here. An out-of-range index raises whatever
					// DataTable.Rows throws, not the check in the view's own indexer.
					return new IncidentTraxHistoryViewRow( Table, Table.DataTable.Rows[index]);
				}
				set
				{
					NotSupported();
				}
			}
		}
	}
	
	/// <summary>
	/// Typed accessor over one loaded row. Each property reads its column by the constant names
	/// declared below, which must match the column names and aliases BuildSelect produces.
	/// </summary>
	public class IncidentTraxHistoryViewRow : Row
	{
		public IncidentTraxHistoryViewRow(Common.Table view, DataRow row):base(view, row)
		{
		}
		
		public int ParentIncidentID
		{
			get
			{
				// Each property passes a fallback to GetField: int.MinValue for ints, string.Empty
				// for strings, DateTime.MinValue for dates and false for flags. Callers should
				// compare against these fallbacks, not against zero.
				return GetField<int>(C_PARENTINCIDENTID, int.MinValue);
			}

		}
		
		public int IncidentID
		{
			get
			{
				return GetField<int>(C_INCIDENTID, int.MinValue);
			}

		}
		
		public string DeviceName
		{
			get
			{
				return GetField<string>(C_DEVICENAME, string.Empty);
			}
		}

	    public int IncidentTraxHistoryID
		{
			get
			{
				return GetField<int>(C_INCIDENTTRAXHISTORYID, int.MinValue);
			}

		}
		
		public string TypeCode
		{
			get
			{
				return GetField<string>(C_TYPECODE, string.Empty);
			}

		}
		
		public DateTime ActivityDate
		{
			get
			{
				return GetField<DateTime>(C_ACTIVITYDATE, DateTime.MinValue);
			}

		}
		
		public int IncidentTraxID
		{
			get
			{
				return GetField<int>(C_INCIDENTTRAXID, int.MinValue);
			}

		}
		
        public int TraxID
        {
            get
            {
                return GetField<int>(C_TRAXID, int.MinValue);
            }
        }

		public int FromTraxID
		{
			get
			{
				// Reads the alias given in BuildSelect, not a table column name.
				return GetField<int>(C_FromTraxID, int.MinValue);
			}

		}
		
		public int ToTraxID
		{
			get
			{
				return GetField<int>(C_ToTraxID, int.MinValue);
			}

		}
		
		public int IncidentDeviceID
		{
			get
			{
				return GetField<int>(C_INCIDENTDEVICEID, int.MinValue);
			}

		}
		
		public bool IsMachineRead
		{
			get
			{
				return GetField<bool>(C_ISMACHINEREAD, false);
			}

		}
		
		public bool IsLeader
		{
			get
			{
				return GetField<bool>(C_ISLEADER, false);
			}

        }

        public string AssignmentRole
        {
            get
            {
                return GetField<string>(C_ASSIGNMENTROLE, string.Empty);
            }

        }

        public string SeatPosition
        {
            get
            {
                return GetField<string>(C_SEATPOSITION, string.Empty);
            }
        }
		
		public static readonly string C_PARENTINCIDENTID = "ParentIncidentID";
		public static readonly string C_INCIDENTID = "IncidentID";
		public static readonly string C_DEVICENAME = "DeviceName";
		public static readonly string C_INCIDENTTRAXHISTORYID = "IncidentTraxHistoryID";
		public static readonly string C_TYPECODE = "TypeCode";
		public static readonly string C_ACTIVITYDATE = "ActivityDate";
		public static readonly string C_INCIDENTTRAXID = "IncidentTraxID";
        public static readonly string C_TRAXID = "TraxID";
		public static readonly string C_FromTraxID = "FromTraxID";
		public static readonly string C_ToTraxID = "ToTraxID";
		public static readonly string C_INCIDENTDEVICEID = "IncidentDeviceID";
		public static readonly string C_ISMACHINEREAD = "IsMachineRead";
		public static readonly string C_ISLEADER = "IsLeader";
		public static readonly string C_ASSIGNMENTROLE = "AssignmentRole";
		public static readonly string C_SEATPOSITION = "SeatPosition";

		/// <summary>
		/// Builds one line of name=value pairs separated by " | ", in the order of the constants. A
		/// field that falls back to int.MinValue shows as -2147483648.
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("IncidentTraxHistoryViewRow Row");
			builder.Append(" | " + C_PARENTINCIDENTID + "=");
			builder.Append(ParentIncidentID);
			builder.Append(" | " + C_INCIDENTID + "=");
			builder.Append(IncidentID);
            builder.Append(" | " + C_DEVICENAME + "=");
            builder.Append(DeviceName);
			builder.Append(" | " + C_INCIDENTTRAXHISTORYID + "=");
			builder.Append(IncidentTraxHistoryID);
			builder.Append(" | " + C_TYPECODE + "=");
			builder.Append(TypeCode);
			builder.Append(" | " + C_ACTIVITYDATE + "=");
			builder.Append(ActivityDate);
			builder.Append(" | " + C_INCIDENTTRAXID + "=");
			builder.Append(IncidentTraxID);
            builder.Append(" | " + C_TRAXID + "=");
            builder.Append(TraxID);
			builder.Append(" | " + C_FromTraxID + "=");
			builder.Append(FromTraxID);
			builder.Append(" | " + C_ToTraxID + "=");
			builder.Append(ToTraxID);
			builder.Append(" | " + C_INCIDENTDEVICEID + "=");
			builder.Append(IncidentDeviceID);
			builder.Append(" | " + C_ISMACHINEREAD + "=");
			builder.Append(IsMachineRead);
			builder.Append(" | " + C_ISLEADER + "=");
			builder.Append(IsLeader);
            builder.Append(" | " + C_ASSIGNMENTROLE + "=");
            builder.Append(AssignmentRole);
            builder.Append(" | " + C_SEATPOSITION + "=");
            builder.Append(SeatPosition);
			return builder.ToString();
		}
	}
}
