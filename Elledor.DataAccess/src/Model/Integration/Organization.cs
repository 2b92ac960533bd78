/*
 * A typed wrapper around one DataRow of the Organization table: codes, a name, the Row*
 * bookkeeping columns, an integer Privilege, an IsObsolete flag and a Timezone. Properties read
 * and write by column name through the inherited GetField and SetField. String setters pass
 * MaximumLength from the matching OrganizationTable column, and the numeric and date ones pass a
 * MinValue sentinel. The constructor replaces a null IsObsolete with false before any property is
 * read. ToString lists every column in declaration order.
 */
namespace Elledor.DataAccess.Model.Integration
{
	using System;
	using System.Data;
	using System.Text;
	using Elledor.DataAccess.Common;


	/// <summary>
	/// Organization
	/// </summary>
	public class Organization : Row
	{
		public static readonly string C_ORGANIZATIONID = "OrganizationID";
		public static readonly string C_STATETERRITORYCODE = "StateTerritoryCode";
		public static readonly string C_TYPECODE = "TypeCode";
		public static readonly string C_IDENTITYCODE = "IdentityCode";
		public static readonly string C_NAME = "Name";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
		public static readonly string C_PRIVILEGE = "Privilege";
		public static readonly string C_ISOBSOLETE = "IsObsolete";
		public static readonly string C_TIMEZONE = "Timezone";


		/// <summary>
		/// Runs after the base constructor and edits the wrapped DataRow directly.
		/// </summary>
		public Organization(Table table, DataRow row)
			:base(table, row)
		{

			// Indexing by name throws if the row's table has no IsObsolete column. For a loaded
			// row that has not changed since its last AcceptChanges, this replacement is a real
			// edit, so ADO.NET marks that row Modified just because it was wrapped. Detached rows
			// from NewRow stay detached.
			if (Convert.IsDBNull(row[C_ISOBSOLETE])) row[C_ISOBSOLETE] = false;
		}


		public int OrganizationID
		{
			// int.MinValue is the sentinel shared by getter and setter, so an OrganizationID of 0
			// is kept as a real value.
			get { return GetField(C_ORGANIZATIONID, int.MinValue); }
			set { SetField(C_ORGANIZATIONID, value, int.MinValue); }
		}

		public string StateTerritoryCode
		{
			get { return GetField(C_STATETERRITORYCODE, string.Empty); }
			// Each string setter caps by its own OrganizationTable column, so StateTerritoryCode,
			// TypeCode, IdentityCode, Name, RowStatus and Timezone can have different limits.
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
			get { return GetField(C_ROWID, Guid.Empty); }
			set { SetField(C_ROWID, value); }
		}

		public override DateTime RowCreated
		{
			get { return GetField(C_ROWCREATED, DateTime.MinValue); }
			set { SetField(C_ROWCREATED, value, DateTime.MinValue); }
		}

		public override DateTime RowVersion
		{
			get { return GetField(C_ROWVERSION, DateTime.MinValue); }
			set { SetField(C_ROWVERSION, value, DateTime.MinValue); }
		}

		public override string RowStatus
		{
			get { return GetField(C_ROWSTATUS, string.Empty); }
			set { SetField(C_ROWSTATUS, value, OrganizationTable.RowStatusCol.MaximumLength); }
		}

		public int Privilege
		{
			// Privilege follows the ID pattern: int.MinValue marks the sentinel, while 0 and
			// negative values above it are ordinary values.
			get { return GetField(C_PRIVILEGE, int.MinValue); }
			set { SetField(C_PRIVILEGE, value, int.MinValue); }
		}

		public bool IsObsolete
		{
			// The false fallback agrees with the constructor's default, so a row wrapped here
			// reads false whether the column held null or false.
			get { return GetField(C_ISOBSOLETE, false); }
			// No sentinel is passed, so both true and false are written as given.
			set { SetField(C_ISOBSOLETE, value); }
		}

		public string Timezone
		{
			get { return GetField(C_TIMEZONE, string.Empty); }
			set { SetField(C_TIMEZONE, value, OrganizationTable.TimezoneCol.MaximumLength); }
		}


		/// <summary>
		/// IsObsolete prints as True or False, and unset numeric and date columns print their
		/// MinValue sentinels.
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("Organization Row");
			builder.Append(" | OrganizationID="); builder.Append(OrganizationID);
			builder.Append(" | StateTerritoryCode="); builder.Append(StateTerritoryCode);
			builder.Append(" | TypeCode="); builder.Append(TypeCode);
			builder.Append(" | IdentityCode="); builder.Append(IdentityCode);
			builder.Append(" | Name="); builder.Append(Name);
			builder.Append(" | RowID="); builder.Append(RowID);
			builder.Append(" | RowCreated="); builder.Append(RowCreated);
			builder.Append(" | RowVersion="); builder.Append(RowVersion);
			builder.Append(" | RowStatus="); builder.Append(RowStatus);
			builder.Append(" | Privilege="); builder.Append(Privilege);
			builder.Append(" | IsObsolete="); builder.Append(IsObsolete);
			builder.Append(" | Timezone="); builder.Append(Timezone);
			return builder.ToString();
		}

	}
}
