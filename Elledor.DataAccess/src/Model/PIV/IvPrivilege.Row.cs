/*
 * Wraps one DataRow of an IvPrivilegeTable in typed properties: the privilege key, OID, Name and
 * Description, plus RowID, RowCreated, RowVersion and RowStatus. Each property goes through the
 * base Row's GetField and SetField under a C_ constant. IvPrivilegeTable uses the same constants
 * for its DataColumns, Column metadata and SQL parameters. Every string setter passes the
 * MaximumLength of its IvPrivilegeTable Column, so the lengths set in that table's static
 * constructor are what reach SetField.
 */
#region Using Directives

using System;
using System.Data;
using System.Text;

#endregion


namespace Elledor.DataAccess.Model.PIV
{

	public class IvPrivilege : Elledor.DataAccess.Common.Row
	{

		#region Constructors

		public IvPrivilege(Elledor.DataAccess.Common.Table table, DataRow row)
			: base(table, row)
		{
		}

		#endregion

		#region Fields

		/// <summary>
		/// These names must match the columns in IvPrivilegeTable's SQL texts and DataColumns.
		/// </summary>
		public static readonly string C_IVPRIVILEGEID = "IvPrivilegeID";
		public static readonly string C_OID = "OID";
		public static readonly string C_NAME = "Name";
		public static readonly string C_DESCRIPTION = "Description";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";

		#endregion

		#region Properties

		public int IvPrivilegeID
		{
			get { return GetField(C_IVPRIVILEGEID, int.MinValue); }
			set { SetField(C_IVPRIVILEGEID, value, int.MinValue); }
		}

		public string OID
		{
			get { return GetField(C_OID, string.Empty); }
			// IvPrivilegeTable builds OIDCol with length 100, so 100 is passed here. Name is also
			// 100, Description is 200 and RowStatus is 1.
			set { SetField(C_OID, value, IvPrivilegeTable.OIDCol.MaximumLength); }
		}

		public string Name
		{
			get { return GetField(C_NAME, string.Empty); }
			set { SetField(C_NAME, value, IvPrivilegeTable.NameCol.MaximumLength); }
		}

		public string Description
		{
			get { return GetField(C_DESCRIPTION, string.Empty); }
			set { SetField(C_DESCRIPTION, value, IvPrivilegeTable.DescriptionCol.MaximumLength); }
		}

		public override Guid RowID
		{
			get { return GetField(C_ROWID, Guid.Empty); }
			// RowID is the only setter that passes no third argument. The key and DateTime setters
			// pass int.MinValue or DateTime.MinValue.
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
			set { SetField(C_ROWSTATUS, value, IvPrivilegeTable.RowStatusCol.MaximumLength); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Produces one line in declaration order, e.g. "IvPrivilege Row | IvPrivilegeID=3 |
		/// OID=... | RowStatus=A". Every value is read through its property.
		/// </summary>
		public override String ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("IvPrivilege Row");

			sb.Append(" | " + C_IVPRIVILEGEID + "=");
			sb.Append(IvPrivilegeID);
			sb.Append(" | " + C_OID + "=");
			sb.Append(OID);
			sb.Append(" | " + C_NAME + "=");
			sb.Append(Name);
			sb.Append(" | " + C_DESCRIPTION + "=");
			sb.Append(Description);
			sb.Append(" | " + C_ROWID + "=");
			sb.Append(RowID);
			sb.Append(" | " + C_ROWCREATED + "=");
			sb.Append(RowCreated);
			sb.Append(" | " + C_ROWVERSION + "=");
			sb.Append(RowVersion);
			sb.Append(" | " + C_ROWSTATUS + "=");
			sb.Append(RowStatus);

			return sb.ToString();
		}

		#endregion

	}

}
