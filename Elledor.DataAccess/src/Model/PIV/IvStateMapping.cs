/*
 * Wraps one DataRow of the IvStateMapping table as a typed object. The constructor hands the table
 * and row to the Row base class, and each property reads or writes one column through the base
 * GetField and SetField helpers, keyed by the C_ name constants. Text setters pass the maximum
 * length declared on IvStateMappingTable, and ToString joins every column into one line.
 */
namespace Elledor.DataAccess.Model.PIV
{
	using System;
	using System.Data;
	using System.Text;
	using Elledor.DataAccess.Common;
	
	public class IvStateMapping : Elledor.DataAccess.Common.Row
	{		

		#region Constructors

		/// <summary>
		/// The row and its owning table go to the Row base class; this class keeps no instance
		/// fields, so every property below reads and writes that row directly.
		/// </summary>
		public IvStateMapping(Table table, DataRow row) : base(table, row) { }

		#endregion

		#region #.        Column Properties

		public int IvStateMappingID
		{
			// int.MinValue is given to GetField as its default and the same value is given to
			// SetField; keep the two equal if either changes, as the other int columns do.
			get { return GetField(C_IVSTATEMAPPINGID, int.MinValue); }
			set { SetField(C_IVSTATEMAPPINGID, value, int.MinValue); }
		}

		public int IvIssuerID
		{
			get { return GetField(C_IVISSUERID, int.MinValue); }
			set { SetField(C_IVISSUERID, value, int.MinValue); }
		}

		public string ResourceStatus
		{
			get { return GetField(C_RESOURCESTATUS, string.Empty); }
			// The length limit is read from IvStateMappingTable.ResourceStatusCol on each set, so
			// the column definition on the table class decides it, not a number in this file.
			set { SetField(C_RESOURCESTATUS, value, IvStateMappingTable.ResourceStatusCol.MaximumLength); }
		}

		public string CredentialState
		{
			get { return GetField(C_CREDENTIALSTATE, string.Empty); }
			set { SetField(C_CREDENTIALSTATE, value, IvStateMappingTable.CredentialStateCol.MaximumLength); }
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
			set { SetField(C_ROWSTATUS, value, IvStateMappingTable.RowStatusCol.MaximumLength); }
		}		
		#endregion

		#region #.        Static Members
		/// <summary>
		/// Column names used as keys by the properties and by ToString; each must match the column
		/// name in the underlying DataRow.
		/// </summary>
		public static readonly string C_IVSTATEMAPPINGID = "IvStateMappingID";
		public static readonly string C_IVISSUERID = "IvIssuerID";
		public static readonly string C_RESOURCESTATUS = "ResourceStatus";
		public static readonly string C_CREDENTIALSTATE = "CredentialState";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
		#endregion

		#region #.        ToString()
		/// <summary>
		/// Builds one line such as "IvStateMapping Row | IvStateMappingID=3 | IvIssuerID=7 |
		/// ResourceStatus=..." with columns in declaration order; the Guid and dates are appended
		/// through their own ToString, so the date text follows the current culture.
		/// </summary>
		public override string ToString()
		{
			StringBuilder s = new StringBuilder();
			s.Append("IvStateMapping Row");
			s.Append(" | " + C_IVSTATEMAPPINGID + "=");
			s.Append(IvStateMappingID);
			s.Append(" | " + C_IVISSUERID + "=");
			s.Append(IvIssuerID);
			s.Append(" | " + C_RESOURCESTATUS + "=");
			s.Append(ResourceStatus);
			s.Append(" | " + C_CREDENTIALSTATE + "=");
			s.Append(CredentialState);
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
