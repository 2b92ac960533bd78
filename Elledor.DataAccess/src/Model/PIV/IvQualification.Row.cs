/*
 * Wraps one DataRow of an IvQualificationTable in typed properties: the qualification key, Code,
 * OrganizationID and IvPrivilegeID, plus RowID, RowCreated, RowVersion and RowStatus. Each
 * property goes through the base Row's GetField and SetField under a C_ name constant. The Code
 * and RowStatus setters pass their IvQualificationTable Column's MaximumLength. The three int
 * properties pass int.MinValue to both GetField and SetField.
 */
#region Using Directives

using System;
using System.Data;
using System.Text;

#endregion


namespace Elledor.DataAccess.Model.PIV
{

	public class IvQualification : Elledor.DataAccess.Common.Row
	{

		#region Constructors

		public IvQualification(Elledor.DataAccess.Common.Table table, DataRow row)
			: base(table, row)
		{
		}

		#endregion

		#region Fields

		public static readonly string C_IVQUALIFICATIONID = "IvQualificationID";
		public static readonly string C_CODE = "Code";
		public static readonly string C_ORGANIZATIONID = "OrganizationID";
		/// <summary>
		/// This is the same column name as IvPrivilege.C_IVPRIVILEGEID, so a qualification row
		/// holds a value under the name of IvPrivilege's key column.
		/// </summary>
		public static readonly string C_IVPRIVILEGEID = "IvPrivilegeID";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";

		#endregion

		#region Properties

		public int IvQualificationID
		{
			get { return GetField(C_IVQUALIFICATIONID, int.MinValue); }
			set { SetField(C_IVQUALIFICATIONID, value, int.MinValue); }
		}

		public string Code
		{
			get { return GetField(C_CODE, string.Empty); }
			// The length limit comes from IvQualificationTable.CodeCol, so changing that Column
			// changes the value SetField receives here.
			set { SetField(C_CODE, value, IvQualificationTable.CodeCol.MaximumLength); }
		}

		public int OrganizationID
		{
			get { return GetField(C_ORGANIZATIONID, int.MinValue); }
			set { SetField(C_ORGANIZATIONID, value, int.MinValue); }
		}

		public int IvPrivilegeID
		{
			get { return GetField(C_IVPRIVILEGEID, int.MinValue); }
			// Like the other int properties, this passes int.MinValue both as the GetField
			// fallback and to SetField.
			set { SetField(C_IVPRIVILEGEID, value, int.MinValue); }
		}

		public override Guid RowID
		{
			get { return GetField(C_ROWID, Guid.Empty); }
			// RowID is the only setter that passes no third argument.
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
			set { SetField(C_ROWSTATUS, value, IvQualificationTable.RowStatusCol.MaximumLength); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Produces one line in declaration order, e.g. "IvQualification Row | IvQualificationID=5
		/// | Code=... | RowStatus=A". The int fields are printed as numbers through their
		/// properties.
		/// </summary>
		public override String ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("IvQualification Row");

			sb.Append(" | " + C_IVQUALIFICATIONID + "=");
			sb.Append(IvQualificationID);
			sb.Append(" | " + C_CODE + "=");
			sb.Append(Code);
			sb.Append(" | " + C_ORGANIZATIONID + "=");
			sb.Append(OrganizationID);
			sb.Append(" | " + C_IVPRIVILEGEID + "=");
			sb.Append(IvPrivilegeID);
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
