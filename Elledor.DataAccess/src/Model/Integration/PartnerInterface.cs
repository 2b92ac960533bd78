/*
 * A typed wrapper around one DataRow of the PartnerInterface table, tying a Name to an
 * InterfaceMapID and an OrganizationID plus the Row* bookkeeping columns. Each property reads or
 * writes its column by name through the inherited GetField and SetField. String setters take their
 * length cap from PartnerInterfaceTable, and integer and date properties use a MinValue sentinel.
 * ToString renders all columns on one line.
 */
namespace Elledor.DataAccess.Model.Integration
{
	using System;
	using System.Data;
	using System.Text;
	using Elledor.DataAccess.Common;


	/// <summary>
	/// PartnerInterface
	/// </summary>
	public class PartnerInterface : Row
	{
		public static readonly string C_PARTNERINTERFACEID = "PartnerInterfaceID";
		public static readonly string C_NAME = "Name";
		public static readonly string C_INTERFACEMAPID = "InterfaceMapID";
		public static readonly string C_ORGANIZATIONID = "OrganizationID";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";


		/// <summary>
		/// Sets no defaults; what the DataRow holds is what the properties return.
		/// </summary>
		public PartnerInterface(Table table, DataRow row)
			:base(table, row)
		{

		}


		public int PartnerInterfaceID
		{
			get { return GetField(C_PARTNERINTERFACEID, int.MinValue); }
			set { SetField(C_PARTNERINTERFACEID, value, int.MinValue); }
		}

		public string Name
		{
			get { return GetField(C_NAME, string.Empty); }
			// The cap comes from PartnerInterfaceTable.NameCol, so Name's limit is defined there
			// rather than here.
			set { SetField(C_NAME, value, PartnerInterfaceTable.NameCol.MaximumLength); }
		}

		public int InterfaceMapID
		{
			get { return GetField(C_INTERFACEMAPID, int.MinValue); }
			// Both foreign-key properties pass int.MinValue to GetField and SetField, so a missing
			// link reads back as int.MinValue rather than 0.
			set { SetField(C_INTERFACEMAPID, value, int.MinValue); }
		}

		public int OrganizationID
		{
			get { return GetField(C_ORGANIZATIONID, int.MinValue); }
			set { SetField(C_ORGANIZATIONID, value, int.MinValue); }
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
			set { SetField(C_ROWSTATUS, value, PartnerInterfaceTable.RowStatusCol.MaximumLength); }
		}


		/// <summary>
		/// Fields appear in declaration order, e.g. "PartnerInterface Row | PartnerInterfaceID=3 |
		/// Name=... | InterfaceMapID=...", with the Row* columns at the end.
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("PartnerInterface Row");
			builder.Append(" | PartnerInterfaceID="); builder.Append(PartnerInterfaceID);
			builder.Append(" | Name="); builder.Append(Name);
			builder.Append(" | InterfaceMapID="); builder.Append(InterfaceMapID);
			builder.Append(" | OrganizationID="); builder.Append(OrganizationID);
			builder.Append(" | RowID="); builder.Append(RowID);
			builder.Append(" | RowCreated="); builder.Append(RowCreated);
			builder.Append(" | RowVersion="); builder.Append(RowVersion);
			builder.Append(" | RowStatus="); builder.Append(RowStatus);
			return builder.ToString();
		}

	}
}
