/*
 * Wraps one DataRow of the IvTrustedIssuer table, which holds only integer keys plus the shared
 * RowID, RowCreated, RowVersion and RowStatus columns. The constructor passes the table and row to
 * the Row base class, and each property goes through GetField and SetField with the matching C_
 * name. ToString renders all columns on one line.
 */
namespace Elledor.DataAccess.Model.PIV
{
	using System;
	using System.Data;
	using System.Text;
	using Elledor.DataAccess.Common;
	
	public class IvTrustedIssuer : Elledor.DataAccess.Common.Row
	{		

		#region Constructors

		/// <summary>
		/// Only the base class holds the table and row; this type adds no state of its own.
		/// </summary>
		public IvTrustedIssuer(Table table, DataRow row) : base(table, row) { }

		#endregion

		#region #.        Column Properties

		public int IvTrustedIssuerID
		{
			// The three int columns each pass int.MinValue to both GetField and SetField; keep
			// them in step if the default changes.
			get { return GetField(C_IVTRUSTEDISSUERID, int.MinValue); }
			set { SetField(C_IVTRUSTEDISSUERID, value, int.MinValue); }
		}

		public int OrganizationID
		{
			get { return GetField(C_ORGANIZATIONID, int.MinValue); }
			set { SetField(C_ORGANIZATIONID, value, int.MinValue); }
		}

		public int IvIssuerID
		{
			get { return GetField(C_IVISSUERID, int.MinValue); }
			set { SetField(C_IVISSUERID, value, int.MinValue); }
		}

		public override Guid RowID
		{
			get { return GetField(C_ROWID, Guid.Empty); }			// Column allows nulls.
			set { SetField(C_ROWID, value); }
		}

		public override DateTime RowCreated
		{
			get { return GetField(C_ROWCREATED, DateTime.MinValue); }			// Column allows nulls.
			set { SetField(C_ROWCREATED, value, DateTime.MinValue); }
		}

		public override DateTime RowVersion
		{
			get { return GetField(C_ROWVERSION, DateTime.MinValue); }			// Column allows nulls.
			set { SetField(C_ROWVERSION, value, DateTime.MinValue); }
		}

		public override string RowStatus
		{
			get { return GetField(C_ROWSTATUS, String.Empty); }			// Column allows nulls.
			// RowStatus is the only text column here, so IvTrustedIssuerTable.RowStatusCol
			// supplies the only length limit in this class.
			set { SetField(C_ROWSTATUS, value, IvTrustedIssuerTable.RowStatusCol.MaximumLength); }
		}		
		#endregion

		#region #.        Static Members
		/// <summary>
		/// Names used as column keys; each must equal the DataRow column name, and OrganizationID
		/// and IvIssuerID carry the same names as the columns in Organization and IvStateMapping.
		/// </summary>
		public static readonly string C_IVTRUSTEDISSUERID = "IvTrustedIssuerID";
		public static readonly string C_ORGANIZATIONID = "OrganizationID";
		public static readonly string C_IVISSUERID = "IvIssuerID";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
		#endregion

		#region #.        ToString()
		/// <summary>
		/// Produces "IvTrustedIssuer Row | IvTrustedIssuerID=... | OrganizationID=... |
		/// IvIssuerID=... | ..." in declaration order, with dates formatted by the current culture.
		/// </summary>
		public override string ToString()
		{
			StringBuilder s = new StringBuilder();
			s.Append("IvTrustedIssuer Row");
			s.Append(" | " + C_IVTRUSTEDISSUERID + "=");
			s.Append(IvTrustedIssuerID);
			s.Append(" | " + C_ORGANIZATIONID + "=");
			s.Append(OrganizationID);
			s.Append(" | " + C_IVISSUERID + "=");
			s.Append(IvIssuerID);
			s.Append(" | " + C_ROWID + "=");
			s.Append(RowID);
			s.Append(" | " + C_ROWCREATED + "=");
			s.Append(RowCreated);
			s.Append(" | " + C_ROWVERSION + "=");
			s.Append(RowVersion);
			s.Append(" | " + C_ROWSTATUS + "=");
			s.Append(RowStatus);
			return s.ToString();
		}
		#endregion
	}
}
