/*
 * Loads the distinct UserIDs that hold the security group described as 'Admin' on the organization
 * that has no parent, with IncludeChildren set. Fill sets the whole query text and runs the base
 * fill. Rows and the indexer then wrap each loaded row as a UserSecurityTopLevelUsersRow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Views.Incident {
    /// <summary>
    /// This is the representation of the UserSecurityTopLevelUsers within the database. OldStyle
    /// </summary>
    public class UserSecurityTopLevelUsers : Elledor.DataAccess.Common.View {

        public UserSecurityTopLevelUsers(): base("Incident", "UserSecurity") {
        }

        /// <summary>
        /// This provides a 'typed' list of view (UserSecurityTopLevelUsersRow)
        /// </summary>
        public IList<UserSecurityTopLevelUsersRow> Rows {
            get { return new TypedReadOnlyTableWrapper(this); }
        }


        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<UserSecurityTopLevelUsersRow>
        {
            public TypedReadOnlyTableWrapper(Table table) : base (table) { }
            public override UserSecurityTopLevelUsersRow this[int index] { 
                get {return new UserSecurityTopLevelUsersRow(Table, Table.DataTable.Rows[index]); }
                set { NotSupported(); }
            }
        }

        public UserSecurityTopLevelUsersRow this[int index]
        {
            get
            {
                // Out-of-range indexes throw ArgumentOutOfRangeException here, rather than failing
                // inside the row collection.
                if ((0 <= index) && (index < DataTable.Rows.Count))
                    return new UserSecurityTopLevelUsersRow(this, DataTable.Rows[index]);
                else
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// This uses the SelectCommandText, FromSelection, SelectWhereText and sets the parameters
        /// </summary>
        public void Fill() {
            Recycle();          
            // Both subqueries are compared with "=", so more than one 'Admin' group or more than
            // one parentless organization makes the database reject the query.
            SelectCommandText = "select distinct UserID from UserSecurity where SecurityGroupID =";
            SelectCommandText += " (select SecurityGroupID from SecurityGroup where [Description] = 'Admin')";
            SelectCommandText += " and OrgTraxID = (select TraxID from traxorganization where ParentOrgtraxID is null)";
            SelectCommandText += " and IncludeChildren = 1";
            base.Fill();
        }
    }
      
}
