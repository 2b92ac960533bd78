/*
 * Wraps one DataRow of the IncidentTraxHistoryLink table as a typed object. Each property reads or
 * writes one column through the base Row's GetField and SetField, keyed by the C_ name constants.
 * IncidentTraxHistoryLinkTable creates the instances, and the string setter takes its length limit
 * from that table's static columns. The class declares no instance fields, so two wrappers over
 * the same DataRow see each other's writes.
 */
#region

using System;
using Elledor.DataAccess.Common;

#endregion

namespace Elledor.DataAccess.Model.Incident {

	public class IncidentTraxHistoryLink:Row {
		public IncidentTraxHistoryLink(Table table, System.Data.DataRow row) : base(table, row) { }

		/// <summary>
		/// These names are shared with IncidentTraxHistoryLinkTable's DataColumns, its Column
		/// objects and its SQL text, so renaming one means changing all of them together.
		/// </summary>
		public static readonly string C_INCIDENTTRAXHISTORYLINKID = "IncidentTraxHistoryLinkID";
		public static readonly string C_INCIDENTTRAXHISTORYID     = "IncidentTraxHistoryID";
		public static readonly string C_INCIDENTTRAXID            = "IncidentTraxID";
		public static readonly string C_ROWID                     = "RowID";
		public static readonly string C_ROWCREATED                = "RowCreated";
		public static readonly string C_ROWVERSION                = "RowVersion";
		public static readonly string C_ROWSTATUS                 = "RowStatus";

		/// <summary>
		/// Each int property passes int.MinValue to both GetField and SetField, so getter and
		/// setter agree on the same special value.
		/// </summary>
		public int IncidentTraxHistoryLinkID {
			get { return GetField<int>(C_INCIDENTTRAXHISTORYLINKID, int.MinValue); }
			set { SetField(C_INCIDENTTRAXHISTORYLINKID, value, int.MinValue); }
		}
		public int IncidentTraxHistoryID {
			get { return GetField<int>(C_INCIDENTTRAXHISTORYID, int.MinValue); }
			set { SetField(C_INCIDENTTRAXHISTORYID, value, int.MinValue); }
		}
		public int IncidentTraxID {
			get { return GetField<int>(C_INCIDENTTRAXID, int.MinValue); }
			set { SetField(C_INCIDENTTRAXID, value, int.MinValue); }
		}
		public override Guid RowID {
			get { return GetField<Guid>(C_ROWID, Guid.Empty); }
			// Unlike the other setters, the RowID setter passes no second argument to SetField.
			set { SetField(C_ROWID, value); }
		}
		public override DateTime RowCreated {
			get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); }
			set { SetField(C_ROWCREATED, value, DateTime.MinValue); }
		}
		public override DateTime RowVersion {
			get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); }
			set { SetField(C_ROWVERSION, value, DateTime.MinValue); }
		}
		public override string RowStatus {
			get { return GetField<string>(C_ROWSTATUS, string.Empty); }
			// The limit comes from RowStatusCol in the table class, so the length is defined in
			// one place.
			set { SetField(C_ROWSTATUS, value, IncidentTraxHistoryLinkTable.RowStatusCol.MaximumLength); }
		}

		/// <summary>
		/// Builds one line of "name=value" pairs joined by " | ", for example
		/// "IncidentTraxHistoryLink Row | IncidentTraxHistoryLinkID=5 | ...". Values are read
		/// through the properties, so an empty column prints whatever its getter returns.
		/// </summary>
		public override string ToString() {
			var sb = new System.Text.StringBuilder();
			sb.Append("IncidentTraxHistoryLink Row");
			sb.Append(" | " + C_INCIDENTTRAXHISTORYLINKID + "="); sb.Append(IncidentTraxHistoryLinkID);
			sb.Append(" | " + C_INCIDENTTRAXHISTORYID + "="); sb.Append(IncidentTraxHistoryID);
			sb.Append(" | " + C_INCIDENTTRAXID + "="); sb.Append(IncidentTraxID);
			sb.Append(" | " + C_ROWID + "="); sb.Append(RowID);
			sb.Append(" | " + C_ROWCREATED + "="); sb.Append(RowCreated);
			sb.Append(" | " + C_ROWVERSION + "="); sb.Append(RowVersion);
			sb.Append(" | " + C_ROWSTATUS + "="); sb.Append(RowStatus);
			return sb.ToString();
		}
	} // Row
} // Elledor.DataAccess.Model.Incident
