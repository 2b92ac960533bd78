/*
 * Loads every active user together with each organization where one of the user's security groups
 * grants update on issuer items, and exposes each result row as a typed read-only object. Fill
 * builds the whole SELECT itself, sets it as the command text and then calls the base View's Fill.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class UserAdminsView : View
    {
        public UserAdminsView() : base("Incident", "User") { }
        public IList<UserAdminsViewRow> Rows
        {
            get { return new TypedReadOnlyTableWrapper(this); }
        }
        public UserAdminsViewRow this[int index]
        {
            get
            {
                if (0 <= index && index < DataTable.Rows.Count)
                    return new UserAdminsViewRow(this, DataTable.Rows[index]);
                else
                    throw new ArgumentOutOfRangeException();
            }
        }
        public void Fill()
        {
			Recycle();

			StringBuilder buff = new StringBuilder();
			// The selected column names become the DataTable's column names. UserAdminsViewRow
			// reads them through the same User and UserSecurity constants.
			buff.Append("SELECT [User]." + User.C_USERID);
			buff.Append(", [User]." + User.C_PRIMARYORG);
			buff.Append(", [UserSecurity]." + UserSecurity.C_ORGTRAXID);
			buff.Append(" FROM ");
			// User is bracketed because it is a reserved word in T-SQL.
			buff.Append("[" + TableName + "]");
            // Plain inner joins with no DISTINCT: a user gets one row per matching security item,
            // so the same user and organization pair can repeat.
            buff.Append(" inner join [UserSecurity] on [UserSecurity].UserID = [User].UserID");
            buff.Append(" inner join [SecurityItem] on [SecurityItem].SecurityGroup = [UserSecurity].SecurityGroupID");
            // Returns only active users whose security group has ItemUpdate = 1 on the Issuer item
            // type.
            buff.Append(" where [User].Inactive = 0");
            buff.Append(" and [SecurityItem].TypeCode = " + ((int)FederalItemTypes.Issuer).ToString());
            buff.Append(" and [SecurityItem].ItemUpdate = 1");

            SelectCommandText = buff.ToString();

			base.Fill();
        }

        /// <summary>
        /// Typed list used by Rows. Writes through its indexer are rejected.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<UserAdminsViewRow>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }
            public override UserAdminsViewRow this[int index]
            {
                get { return new UserAdminsViewRow(Table, Table.DataTable.Rows[index]); }
                set { NotSupported(); }
            }
        }
    }
		public class UserAdminsViewRow : Elledor.DataAccess.Common.Row
		{
			/// <summary>
			/// These constants reuse the model constants so they match the column names that Fill
			/// projects.
			/// </summary>
			public static readonly string C_USERID = User.C_USERID;
			public static readonly string C_PRIMARYORG = User.C_PRIMARYORG;
			public static readonly string C_ORGTRAXID = UserSecurity.C_ORGTRAXID;

			public UserAdminsViewRow(Table view, DataRow row) : base(view, row) { }
			//field access
			public int UserID { get { return GetField<int>(C_USERID, int.MinValue); } }
			public int PrimaryOrg { get { return GetField<int>(C_PRIMARYORG, int.MinValue); } }
			public int OrgTraxID { get { return GetField<int>(C_ORGTRAXID, int.MinValue); } }
			//ToString
			public override string ToString() {
				StringBuilder buffer = new StringBuilder();
				buffer.Append("UserAdminsView Row");
				buffer.Append(" | " + UserAdminsViewRow.C_USERID + "="); buffer.Append(this.UserID.ToString());
				buffer.Append(" | " + UserAdminsViewRow.C_PRIMARYORG + "="); buffer.Append(this.PrimaryOrg.ToString());
				buffer.Append(" | " + UserAdminsViewRow.C_ORGTRAXID + "="); buffer.Append(this.OrgTraxID.ToString());
				return buffer.ToString();
			}
		}
}
