/*
 * Wraps one DataRow of the IncidentTraxVerifyHistory table as a typed object. Each property reads
 * or writes one column through the base Row's GetField and SetField, keyed by the C_ name
 * constants. The string setters take their length limits from static Column objects in
 * IncidentTraxVerifyHistoryTable, so this class depends on that table's columns being defined.
 * Besides the common RowID, RowCreated, RowVersion and RowStatus fields, a row holds two dates,
 * three int codes, a reason and issuer string, and two int references, IncidentTraxID and
 * IncidentDeviceID.
 */
#region

using System;
using Elledor.DataAccess.Common;

#endregion

namespace Elledor.DataAccess.Model.Incident {

	public class IncidentTraxVerifyHistory:Row {
		public IncidentTraxVerifyHistory(Table table, System.Data.DataRow row) : base(table, row) { }

		/// <summary>
		/// These names key the DataRow and must match the table class's DataColumns and SQL text.
		/// </summary>
		public static readonly string C_INCIDENTTRAXVERIFYHISTORYID = "IncidentTraxVerifyHistoryID";
		public static readonly string C_ACTIVITYDATE                = "ActivityDate";
		public static readonly string C_EXPIREDATE                  = "ExpireDate";
		public static readonly string C_IDENTITYRESULT              = "IdentityResult";
		public static readonly string C_VERIFYRESULT                = "VerifyResult";
		public static readonly string C_VERIFYREASON                = "VerifyReason";
		public static readonly string C_TREATMENT                   = "Treatment";
		public static readonly string C_ISSUER                      = "Issuer";
		public static readonly string C_INCIDENTTRAXID              = "IncidentTraxID";
		public static readonly string C_INCIDENTDEVICEID            = "IncidentDeviceID";
		public static readonly string C_ROWID                       = "RowID";
		public static readonly string C_ROWCREATED                  = "RowCreated";
		public static readonly string C_ROWVERSION                  = "RowVersion";
		public static readonly string C_ROWSTATUS                   = "RowStatus";

		/// <summary>Values of VerifyResult (read as Elledor.PIV.CardResult by 038's PersonInfo).</summary>
		public enum eIdentityVerificationResults { Invalid = 0, ValidWithWarning = 1, Valid = 2 }

		/// <summary>
		/// Each int property passes int.MinValue to both GetField and SetField, so getter and
		/// setter agree on the same special value.
		/// </summary>
		public int IncidentTraxVerifyHistoryID {
			get { return GetField<int>(C_INCIDENTTRAXVERIFYHISTORYID, int.MinValue); }
			set { SetField(C_INCIDENTTRAXVERIFYHISTORYID, value, int.MinValue); }
		}
		public DateTime ActivityDate {
			get { return GetField<DateTime>(C_ACTIVITYDATE, DateTime.MinValue); }
			set { SetField(C_ACTIVITYDATE, value, DateTime.MinValue); }
		}
		/// <summary>
		/// Both dates use DateTime.MinValue on both sides. This class does not compare ExpireDate
		/// with ActivityDate or with the current time.
		/// </summary>
		public DateTime ExpireDate {
			get { return GetField<DateTime>(C_EXPIREDATE, DateTime.MinValue); }
			set { SetField(C_EXPIREDATE, value, DateTime.MinValue); }
		}
		/// <summary>
		/// IdentityResult and VerifyResult are plain ints, and the nested enum is not applied to
		/// them here. A caller casts instead: (eIdentityVerificationResults)row.VerifyResult gives
		/// Valid for 2. The int.MinValue value becomes an undefined enum member when cast.
		/// </summary>
		public int IdentityResult {
			get { return GetField<int>(C_IDENTITYRESULT, int.MinValue); }
			set { SetField(C_IDENTITYRESULT, value, int.MinValue); }
		}
		public int VerifyResult {
			get { return GetField<int>(C_VERIFYRESULT, int.MinValue); }
			set { SetField(C_VERIFYRESULT, value, int.MinValue); }
		}
		/// <summary>
		/// The length limit comes from VerifyReasonCol in the table class.
		/// </summary>
		public string VerifyReason {
			get { return GetField<string>(C_VERIFYREASON, string.Empty); }
			set { SetField(C_VERIFYREASON, value, IncidentTraxVerifyHistoryTable.VerifyReasonCol.MaximumLength); }
		}
		public int Treatment {
			get { return GetField<int>(C_TREATMENT, int.MinValue); }
			set { SetField(C_TREATMENT, value, int.MinValue); }
		}
		/// <summary>
		/// This is a string column that happens to share its name with the Issuer row type. The
		/// limit comes from IssuerCol.
		/// </summary>
		public string Issuer {
			get { return GetField<string>(C_ISSUER, string.Empty); }
			set { SetField(C_ISSUER, value, IncidentTraxVerifyHistoryTable.IssuerCol.MaximumLength); }
		}
		public int IncidentTraxID {
			get { return GetField<int>(C_INCIDENTTRAXID, int.MinValue); }
			set { SetField(C_INCIDENTTRAXID, value, int.MinValue); }
		}
		public int IncidentDeviceID {
			get { return GetField<int>(C_INCIDENTDEVICEID, int.MinValue); }
			set { SetField(C_INCIDENTDEVICEID, value, int.MinValue); }
		}
		/// <summary>
		/// Unlike the other setters, the RowID setter passes no second argument to SetField.
		/// </summary>
		public override Guid RowID {
			get { return GetField<Guid>(C_ROWID, Guid.Empty); }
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
			// The limit comes from this table's own RowStatusCol, not the one in
			// IncidentTraxHistoryLinkTable.
			set { SetField(C_ROWSTATUS, value, IncidentTraxVerifyHistoryTable.RowStatusCol.MaximumLength); }
		}

		/// <summary>
		/// Builds one line of "name=value" pairs joined by " | ", for example
		/// "IncidentTraxVerifyHistory Row | IncidentTraxVerifyHistoryID=7 | ...". Values are read
		/// through the properties, so an empty column prints what its getter returns.
		/// </summary>
		public override string ToString() {
			var sb = new System.Text.StringBuilder();
			sb.Append("IncidentTraxVerifyHistory Row");
			sb.Append(" | " + C_INCIDENTTRAXVERIFYHISTORYID + "="); sb.Append(IncidentTraxVerifyHistoryID);
			sb.Append(" | " + C_ACTIVITYDATE + "="); sb.Append(ActivityDate);
			sb.Append(" | " + C_EXPIREDATE + "="); sb.Append(ExpireDate);
			sb.Append(" | " + C_IDENTITYRESULT + "="); sb.Append(IdentityResult);
			sb.Append(" | " + C_VERIFYRESULT + "="); sb.Append(VerifyResult);
			sb.Append(" | " + C_VERIFYREASON + "="); sb.Append(VerifyReason);
			sb.Append(" | " + C_TREATMENT + "="); sb.Append(Treatment);
			sb.Append(" | " + C_ISSUER + "="); sb.Append(Issuer);
			sb.Append(" | " + C_INCIDENTTRAXID + "="); sb.Append(IncidentTraxID);
			sb.Append(" | " + C_INCIDENTDEVICEID + "="); sb.Append(IncidentDeviceID);
			sb.Append(" | " + C_ROWID + "="); sb.Append(RowID);
			sb.Append(" | " + C_ROWCREATED + "="); sb.Append(RowCreated);
			sb.Append(" | " + C_ROWVERSION + "="); sb.Append(RowVersion);
			sb.Append(" | " + C_ROWSTATUS + "="); sb.Append(RowStatus);
			return sb.ToString();
		}
	} // Row
} // Elledor.DataAccess.Model.Incident
