/*
 * Wraps one DataRow of the IssuerInvite table as a typed object. Each property reads or writes one
 * column through the base Row's GetField and SetField, keyed by the C_ name constants. The two
 * token strings and RowStatus take their length limits from static columns in IssuerInviteTable. A
 * row holds an IssuerID value, an InviteToken, a TokenNotification string, a TraxID and an Expires
 * date. The class only stores the IssuerID value and does not check it against any Issuer row.
 */
#region

using System;
using Elledor.DataAccess.Common;

#endregion

namespace Elledor.DataAccess.Model.Incident {

	public class IssuerInvite:Row {
		public IssuerInvite(Table table, System.Data.DataRow row) : base(table, row) { }

		/// <summary>
		/// These names key the DataRow and must match IssuerInviteTable's columns and SQL text.
		/// C_ISSUERID has the same text as Issuer.C_ISSUERID.
		/// </summary>
		public static readonly string C_ISSUERINVITEID      = "IssuerInviteID";
		public static readonly string C_ISSUERID            = "IssuerID";
		public static readonly string C_INVITETOKEN         = "InviteToken";
		public static readonly string C_TOKENNOTIFICATION   = "TokenNotification";
		public static readonly string C_TRAXID              = "TraxID";
		public static readonly string C_EXPIRES             = "Expires";
		public static readonly string C_ROWID               = "RowID";
		public static readonly string C_ROWCREATED          = "RowCreated";
		public static readonly string C_ROWVERSION          = "RowVersion";
		public static readonly string C_ROWSTATUS           = "RowStatus";

		/// <summary>
		/// The int properties pass int.MinValue to both GetField and SetField, so getter and setter
		/// agree on the same special value.
		/// </summary>
		public int IssuerInviteID {
			get { return GetField<int>(C_ISSUERINVITEID, int.MinValue); }
			set { SetField(C_ISSUERINVITEID, value, int.MinValue); }
		}
		public int IssuerID {
			get { return GetField<int>(C_ISSUERID, int.MinValue); }
			set { SetField(C_ISSUERID, value, int.MinValue); }
		}
		/// <summary>
		/// InviteToken and TokenNotification are both length-limited by their own Column objects in
		/// IssuerInviteTable.
		/// </summary>
		public string InviteToken {
			get { return GetField<string>(C_INVITETOKEN, string.Empty); }
			set { SetField(C_INVITETOKEN, value, IssuerInviteTable.InviteTokenCol.MaximumLength); }
		}
		public string TokenNotification {
			get { return GetField<string>(C_TOKENNOTIFICATION, string.Empty); }
			set { SetField(C_TOKENNOTIFICATION, value, IssuerInviteTable.TokenNotificationCol.MaximumLength); }
		}
		public int TraxID {
			get { return GetField<int>(C_TRAXID, int.MinValue); }
			set { SetField(C_TRAXID, value, int.MinValue); }
		}
		/// <summary>
		/// Expires uses DateTime.MinValue on both sides. Nothing in this class compares it with the
		/// current time.
		/// </summary>
		public DateTime Expires {
			get { return GetField<DateTime>(C_EXPIRES, DateTime.MinValue); }
			set { SetField(C_EXPIRES, value, DateTime.MinValue); }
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
			set { SetField(C_ROWSTATUS, value, IssuerInviteTable.RowStatusCol.MaximumLength); }
		}

		/// <summary>
		/// Builds one line of "name=value" pairs joined by " | ", for example "IssuerInvite Row |
		/// IssuerInviteID=9 | IssuerID=3 | ...". Every column is included, in declaration order.
		/// </summary>
		public override string ToString() {
			var sb = new System.Text.StringBuilder();
			sb.Append("IssuerInvite Row");
			sb.Append(" | " + C_ISSUERINVITEID + "="); sb.Append(IssuerInviteID);
			sb.Append(" | " + C_ISSUERID + "="); sb.Append(IssuerID);
			sb.Append(" | " + C_INVITETOKEN + "="); sb.Append(InviteToken);
			sb.Append(" | " + C_TOKENNOTIFICATION + "="); sb.Append(TokenNotification);
			sb.Append(" | " + C_TRAXID + "="); sb.Append(TraxID);
			sb.Append(" | " + C_EXPIRES + "="); sb.Append(Expires);
			sb.Append(" | " + C_ROWID + "="); sb.Append(RowID);
			sb.Append(" | " + C_ROWCREATED + "="); sb.Append(RowCreated);
			sb.Append(" | " + C_ROWVERSION + "="); sb.Append(RowVersion);
			sb.Append(" | " + C_ROWSTATUS + "="); sb.Append(RowStatus);
			return sb.ToString();
		}
	} // Row
} // Elledor.DataAccess.Model.Incident
