/*
 * Wraps one DataRow as a typed Row whose properties each map to one column named by a C_ constant,
 * through the base GetField and SetField. The constructor only passes the table and row to the
 * base Row. Integer columns pass Int32.MinValue on both read and write. The DateTime columns pass
 * DateTime.MinValue on both read and write. Description and RowStatus writes carry the column
 * length from SecurityGroupTable. ToString reads every property back to build a one-line dump.
 */
using System;
using System.Data;
using System.Text;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	public class SecurityGroup : Row
	{
		//---------------------------------------------
		// Constructor.
		//---------------------------------------------
		public SecurityGroup(Elledor.DataAccess.Common.Table table, DataRow row)
			: base(table, row )
		{
		}

		//---------------------------------------------
		// ColumnNames
		//---------------------------------------------
		public static readonly string C_SECURITYGROUPID = "SecurityGroupID";
		/// <summary>
		/// These names are the lookup keys the properties and ToString use on the row, so they must
		/// match the DataTable's columns.
		/// </summary>
		public static readonly string C_DESCRIPTION = "Description";
		public static readonly string C_ORGTRAXID = "OrgTraxID";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";
		//---------------------------------------------
		// ColumnValue (Properties)
		//---------------------------------------------                
		public int SecurityGroupID
		{
			get { return GetField<int>(C_SECURITYGROUPID, Int32.MinValue);}
			set { SetField<int>(C_SECURITYGROUPID, value, Int32.MinValue);}
		}
		public string Description
		{
			get { return GetField<string>(C_DESCRIPTION, string.Empty);}
			// Description is written with the limit from SecurityGroupTable.DescriptionCol, so a
			// schema change there changes what this setter accepts.
			set { SetField(C_DESCRIPTION, value, SecurityGroupTable.DescriptionCol.MaximumLength);}
		}
		public int OrgTraxID
		{
			get { return GetField<int>(C_ORGTRAXID, Int32.MinValue);}
			// OrgTraxID is an int column that passes Int32.MinValue to both GetField and SetField,
			// like the key column above.
			set { SetField<int>(C_ORGTRAXID, value, Int32.MinValue);}
		}
		public override Guid RowID {
			get { return GetField<Guid>(C_ROWID, Guid.Empty);}
			set { SetField<Guid>(C_ROWID, value);}
		}
		public override DateTime RowCreated {
			get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue);}
			set { SetField<DateTime>(C_ROWCREATED, value, DateTime.MinValue);}
		}
		public override DateTime RowVersion {
			get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue);}
			set { SetField<DateTime>(C_ROWVERSION, value, DateTime.MinValue);}
		}
		public override string RowStatus {
			get { return GetField<string>(C_ROWSTATUS, string.Empty);}
			set { SetField(C_ROWSTATUS, value, SecurityGroupTable.RowStatusCol.MaximumLength);}
		}

		//----------------------------------------------
		//	ToString
		//----------------------------------------------
		public override string ToString()
		{
			// Gives a line such as 'SecurityGroup Row | SecurityGroupID=2 | Description=… |
			// OrgTraxID=…', then the row-tracking columns. The DateTime values use the current
			// culture's format.
			var sb = new StringBuilder();
			sb.Append("SecurityGroup Row");
			sb.Append(" | " + C_SECURITYGROUPID+ "=");
			sb.Append(SecurityGroupID);
			sb.Append(" | " + C_DESCRIPTION+ "=");
			sb.Append(Description);
			sb.Append(" | " + C_ORGTRAXID+ "=");
			sb.Append(OrgTraxID);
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
	}
}
