/*
 * Wraps one DataRow of the Organization table as a typed object. The constructor gives the table
 * and row to the Row base class, and each property moves a single column through GetField and
 * SetField using the C_ name constants. The four text setters pass the maximum length held on the
 * matching OrganizationTable column object. ToString prints all nine columns on one line.
 */
namespace Elledor.DataAccess.Model.PIV
{
	using System;
	using System.Data;
	using System.Text;
	using Elledor.DataAccess.Common;
	
	public class Organization : Elledor.DataAccess.Common.Row
	{		

		#region Constructors

		/// <summary>
		/// No fields are kept here; the Row base class holds the table and row that every property
		/// uses.
		/// </summary>
		public Organization(Table table, DataRow row) : base(table, row) { }

		#endregion

		#region #.        Column Properties

		public int OrganizationID
		{
			// int.MinValue is the default given to GetField and the same value goes to SetField;
			// the other int columns in these row classes use the same pair.
			get { return GetField(C_ORGANIZATIONID, int.MinValue); }
			set { SetField(C_ORGANIZATIONID, value, int.MinValue); }
		}

		public string StateTerritoryCode
		{
			get { return GetField(C_STATETERRITORYCODE, string.Empty); }
			// The limit comes from OrganizationTable.StateTerritoryCodeCol at each set; TypeCode,
			// IdentityCode and Name follow the same pattern with their own column objects.
			set { SetField(C_STATETERRITORYCODE, value, OrganizationTable.StateTerritoryCodeCol.MaximumLength); }
		}

		public string TypeCode
		{
			get { return GetField(C_TYPECODE, string.Empty); }
			set { SetField(C_TYPECODE, value, OrganizationTable.TypeCodeCol.MaximumLength); }
		}

		public string IdentityCode
		{
			get { return GetField(C_IDENTITYCODE, string.Empty); }
			set { SetField(C_IDENTITYCODE, value, OrganizationTable.IdentityCodeCol.MaximumLength); }
		}

		public string Name
		{
			get { return GetField(C_NAME, string.Empty); }
			set { SetField(C_NAME, value, OrganizationTable.NameCol.MaximumLength); }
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
			// The getter uses String.Empty as its default and the setter takes its limit from
			// OrganizationTable.RowStatusCol, the same shape as the other text columns.
			get { return GetField(C_ROWSTATUS, String.Empty); }			// Column allows nulls.
			set { SetField(C_ROWSTATUS, value, OrganizationTable.RowStatusCol.MaximumLength); }
		}		
		#endregion

		#region #.        Static Members
		/// <summary>
		/// Column-name keys for every property and for ToString; each must match the DataRow column
		/// name exactly.
		/// </summary>
		public static readonly string C_ORGANIZATIONID = "OrganizationID";
		public static readonly string C_STATETERRITORYCODE = "StateTerritoryCode";
		public static readonly string C_TYPECODE = "TypeCode";
		public static readonly string C_IDENTITYCODE = "IdentityCode";
		public static readonly string C_NAME = "Name";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
		#endregion

		#region #.        ToString()
		/// <summary>
		/// Produces "Organization Row | OrganizationID=... | StateTerritoryCode=... | TypeCode=...
		/// | IdentityCode=... | Name=... | ..." in declaration order; dates are formatted by the
		/// current culture.
		/// </summary>
		public override string ToString()
		{
			StringBuilder s = new StringBuilder();
			s.Append("Organization Row");
			s.Append(" | " + C_ORGANIZATIONID + "=");
			s.Append(OrganizationID);
			s.Append(" | " + C_STATETERRITORYCODE + "=");
			s.Append(StateTerritoryCode);
			s.Append(" | " + C_TYPECODE + "=");
			s.Append(TypeCode);
			s.Append(" | " + C_IDENTITYCODE + "=");
			s.Append(IdentityCode);
			s.Append(" | " + C_NAME + "=");
			s.Append(Name);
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
