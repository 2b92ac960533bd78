/*
 * Loads user permission rows from the table named by TableName, selecting the keys of
 * UserPermissionsTable.ColumnsDict in their enumeration order. Fill reads every row unchanged.
 * FillByUserAccountPermission narrows the rows to one user and type code with AccountRelationship
 * 0, groups them, and merges the five Item flags so that a flag is true when any grouped row
 * grants it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    public class UserPermissionsView : View
    {
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<UserPermissions>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }

            public override UserPermissions this[int index]
            {
                get { return new UserPermissions(Table, Table.DataTable.Rows[index]); }
                set { NotSupported(); }
            }
        }

        /// <summary>
        /// This property is a collection of typed rows suitable for data-binding.
        /// </summary>
        public IList<UserPermissions> Rows
        {
            get { return new UserPermissionsView.TypedReadOnlyTableWrapper(this); }
        }
        /// <summary>
        /// This property is an indexer into a collection of typed rows.
        /// </summary>
        public UserPermissions this[int index]
        {
            get { if (0 <= index && index < DataTable.Rows.Count) return new UserPermissions(this, DataTable.Rows[index]); else throw new ArgumentOutOfRangeException(); }
        }

        public UserPermissionsView() : base("Incident", "UserPermissions") { }

        public void Fill()
        {
            StringBuilder listOfColumns = new StringBuilder();
            // Commas are added only between names, so the list has no leading or trailing comma.
            foreach (String field in UserPermissionsTable.ColumnsDict.Keys)
            {
                if (listOfColumns.Length > 0)
                {
                    listOfColumns.Append(", ");
                }

                listOfColumns.Append(String.Format("{0}", field));
            }

            SelectCommandText = "SELECT " + listOfColumns.ToString() +
                String.Format(" FROM [{0}]", TableName);

            base.Fill();
        }
        public void FillByUserAccountPermission(int UserID, int Permission)
        {
            StringBuilder listOfColumns = new StringBuilder();
            foreach (String field in UserPermissionsTable.ColumnsDict.Keys)
            {
                if (listOfColumns.Length > 0)
                {
                    listOfColumns.Append(", ");
                }

                // PermissionOrgId and SecurityGroupID become the constant 0, so they need no
                // grouping. The Item bits are cast to int for MAX, which SQL Server does not
                // accept on bit columns, then cast back to bit, giving 1 if any grouped row has 1.
                switch (field) {

                    //TraxOrgId as PermissionOrgId as a C# View does not hold the SecurityGroupId because of Pivot Table
                    //We created this field to keep the Primary Key relationship intact for the GUI side.
                    case "PermissionOrgId":
                        listOfColumns.Append(String.Format("0 as {0}", field));
                        break;
                    case "SecurityGroupID":
                        listOfColumns.Append(String.Format("0 as {0}", field));
                        break;
                    //Any Bit Fields we need to display so it's not all Gibberish.
                    case "ItemCreate":
                    case "ItemRead":
                    case "ItemUpdate":
                    case "ItemDelete":
                    case "ItemPrint":
                        listOfColumns.Append(String.Format("CAST(MAX(CAST({0} AS INT)) AS BIT) as {0}", field));
                        break;
                    // Every other column from ColumnsDict is selected unchanged and so must appear
                    // in the group by list below, or the query fails.
                    default:
                        listOfColumns.Append(String.Format("{0}", field));
                        break;
                }
            }

            SelectCommandText = "SELECT " + listOfColumns.ToString() +
                String.Format(" FROM [{0}]", TableName);

            // Because RowID is grouped along with UserID, OrgTraxID, AccountRelationship and
            // TypeCode, flags merge only among rows that share all five values.
            SelectWhereText = String.Format(" Where UserID = {0} and TypeCode = {1} and AccountRelationship = 0 group by "
                                            + " UserID, OrgTraxID, RowID, AccountRelationship, TypeCode", UserID, Permission);

            base.Fill();
        }
    }
}
