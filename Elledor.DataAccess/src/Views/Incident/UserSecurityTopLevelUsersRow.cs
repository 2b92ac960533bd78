/*
 * Wraps one row of UserSecurityTopLevelUsers and exposes its single UserID column, read under the
 * key User.C_USERID. ToString prints only that value.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident {
    /// <summary>
    /// Row in view UserSecurityTopLevelUsers
    /// </summary>
    public class UserSecurityTopLevelUsersRow: Row {

        public UserSecurityTopLevelUsersRow(Table view, DataRow row): base(view, row) {
        }

        /// <summary>
        /// UserID for Row in view UserSecurity
        /// </summary>
        public Int32 UserID {
            // Passes int.MinValue to GetField as the default.
            get { return GetField<Int32>(C_USERID, int.MinValue); }
        }

        //Field names
        public static readonly string C_USERID = User.C_USERID;


        public override string ToString() {
            StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("UserSecurityTopLevelUsers Row");
            sb.Append(" | " + UserSecurityTopLevelUsersRow.C_USERID + "=");
            sb.Append(UserID);
            return sb.ToString();
        }
    }
      
}
