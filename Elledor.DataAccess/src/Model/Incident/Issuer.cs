/*
 * Wraps one DataRow of the Issuer table as a typed object. Each property reads or writes one
 * column through the base Row's GetField and SetField, keyed by the C_ name constants. The string
 * setters take their length limits from static columns in IssuerTable.
 */
#region

using System;
using Elledor.DataAccess.Common;

#endregion

namespace Elledor.DataAccess.Model.Incident {

	public class Issuer:Row {
		public Issuer(Table table, System.Data.DataRow row) : base(table, row) { }

		/// <summary>
		/// These names key the DataRow and must match IssuerTable's columns and SQL text.
		/// </summary>
		public static readonly string C_ISSUERID      = "IssuerID";
		public static readonly string C_OWNINGISSUER  = "OwningIssuer";
		public static readonly string C_NAME          = "Name";
		public static readonly string C_DEMOORGTRAXID = "DemoOrgTraxID";
		public static readonly string C_ROWID         = "RowID";
		public static readonly string C_ROWCREATED    = "RowCreated";
		public static readonly string C_ROWVERSION    = "RowVersion";
		public static readonly string C_ROWSTATUS     = "RowStatus";

		/// <summary>
		/// The int properties pass int.MinValue to both GetField and SetField.
		/// </summary>
		public int IssuerID {
			get { return GetField<int>(C_ISSUERID, int.MinValue); }
			set { SetField(C_ISSUERID, value, int.MinValue); }
		}
		/// <summary>
		/// The bool getter passes false to GetField. Like the RowID setter, the OwningIssuer setter
		/// passes no second argument.
		/// </summary>
		public bool OwningIssuer {
			get { return GetField<bool>(C_OWNINGISSUER, false); }
			set { SetField(C_OWNINGISSUER, value); }
		}
		public string Name {
			get { return GetField<string>(C_NAME, string.Empty); }
			// The length limit comes from IssuerTable.NameCol.
			set { SetField(C_NAME, value, IssuerTable.NameCol.MaximumLength); }
		}
		public int DemoOrgTraxID {
			get { return GetField<int>(C_DEMOORGTRAXID, int.MinValue); }
			set { SetField(C_DEMOORGTRAXID, value, int.MinValue); }
		}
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
			set { SetField(C_ROWSTATUS, value, IssuerTable.RowStatusCol.MaximumLength); }
		}

		/// <summary>
		/// Builds one line of "name=value" pairs joined by " | ". The bool prints as True or False,
		/// for example "Issuer Row | IssuerID=3 | OwningIssuer=True | ...".
		/// </summary>
		public override string ToString() {
			var sb = new System.Text.StringBuilder();
			sb.Append("Issuer Row");
			sb.Append(" | " + C_ISSUERID + "="); sb.Append(IssuerID);
			sb.Append(" | " + C_OWNINGISSUER + "="); sb.Append(OwningIssuer);
			sb.Append(" | " + C_NAME + "="); sb.Append(Name);
			sb.Append(" | " + C_DEMOORGTRAXID + "="); sb.Append(DemoOrgTraxID);
			sb.Append(" | " + C_ROWID + "="); sb.Append(RowID);
			sb.Append(" | " + C_ROWCREATED + "="); sb.Append(RowCreated);
			sb.Append(" | " + C_ROWVERSION + "="); sb.Append(RowVersion);
			sb.Append(" | " + C_ROWSTATUS + "="); sb.Append(RowStatus);
			return sb.ToString();
		}
	} // Row
} // Elledor.DataAccess.Model.Incident
