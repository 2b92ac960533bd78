/*
 * Wraps one DataRow from a security group list view as a read-only typed row, with no state of its
 * own beyond what the base Row holds. Each property looks up its column through the static name
 * constants and the inherited GetField, passing a default value for that column. ToString builds a
 * short summary from three of these properties.
 */
using System;
using System.Data;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Views.Incident
{
	public class SecurityGroupViewList2Row : Row
	{
		/// <summary>
		/// Passes the view and row straight to the base class. Every property getter reads through
		/// that base state.
		/// </summary>
		public SecurityGroupViewList2Row(Table view, DataRow row)
			: base(view, row)
		{
		}

		// Column Names

		public static readonly string C_PK = "PK";
		public static readonly string C_OrganizationPK = "OrganizationPK";
		public static readonly string C_OrganizationName = "OrganizationName";
		public static readonly string C_Description = "Description";
		public static readonly string C_AccountName = "AccountName";
		public static readonly string C_AccountRelationship = "AccountRelationship";
		public static readonly string C_AllowUpdate = "AllowUpdate";
		public static readonly string C_AllowDelete = "AllowDelete";

		public static readonly string C_RowID = "RowID";
		public static readonly string C_RowCreated = "RowCreated";
		public static readonly string C_RowVersion = "RowVersion";
		public static readonly string C_RowStatus = "RowStatus";
		public static readonly string C_UserRole = "UserRole";

		// Properties

		public Int32 PK
		{
			// The default passed here is Int32.MinValue rather than 0. OrganizationPK and UserRole
			// use the same default.
			get { return GetField<Int32>(C_PK, Int32.MinValue); }
		}
		public Int32 OrganizationPK
		{
			get { return GetField<Int32>(C_OrganizationPK, Int32.MinValue); }
		}
		public String OrganizationName
		{
			get { return GetField<String>(C_OrganizationName, string.Empty); }
		}
		public Int32 UserRole
		{
			get { return GetField<Int32>(C_UserRole, Int32.MinValue); }
		}
		public String Description
		{
			get { return GetField<String>(C_Description, string.Empty); }
		}
		public String AccountName
		{
			get { return GetField<String>(C_AccountName, string.Empty); }
		}
		public String AccountRelationship
		{
			get { return GetField<String>(C_AccountRelationship, string.Empty); }
		}
		public Boolean AllowUpdate
		{
			// The flag is read as an integer, and only exactly 1 gives true. A stored 2, or the
			// default 0, gives false.
			get { return GetField<Int32>(C_AllowUpdate, 0) == 1; }
		}
		public Boolean AllowDelete
		{
			get { return GetField<Int32>(C_AllowDelete, 0) == 1; }
		}
		// Methods

		public override String ToString()
		{
			System.Text.StringBuilder buf = new System.Text.StringBuilder();
			// Example output: "SecurityGroupViewList2Row Row | PK=5 | AccountName=x |
			// AccountRelationship=y". Other columns are left out.
			buf.Append("SecurityGroupViewList2Row Row");
			buf.Append(" | " + SecurityGroupViewList2Row.C_PK + "=");
			buf.Append(PK);
			buf.Append(" | " + SecurityGroupViewList2Row.C_AccountName + "=");
			buf.Append(AccountName);
			buf.Append(" | " + SecurityGroupViewList2Row.C_AccountRelationship + "=");
			buf.Append(AccountRelationship);
			return buf.ToString();
		}
	}
}
