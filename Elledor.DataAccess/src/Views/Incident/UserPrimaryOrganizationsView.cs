/*
 * Reads each user's ID and primary organization, either for all users or for a given set of IDs,
 * and indexes the rows by user ID. Both fill methods select the same two columns from the
 * bracketed table name, and FillByUserIDs adds an IN filter. FillDictionaryByUserIDs chooses the
 * fill method by whether an ID array was given, and FillDictionary is its all-users form.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Interface;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
    #region UserPrimaryOrganizationsView
    public class UserPrimaryOrganizationsView : View
    {
        #region Constructors

        public UserPrimaryOrganizationsView()
            : base("Incident", "User")
        {
        }

        #endregion Constructors

        #region View Interface

        public IList<UserPrimaryOrganizationsViewRow> Rows
        {
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        public UserPrimaryOrganizationsViewRow this[int index]
        {
            get
            {
                if ((0 <= index) && (index < DataTable.Rows.Count))
                    return new UserPrimaryOrganizationsViewRow(this, DataTable.Rows[index]);
                else
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion

        #region fill calls
        public void Fill()
        {
            StringBuilder strSelect = new StringBuilder();
            strSelect.Append(string.Format("SELECT {0}, {1}", User.C_USERID, User.C_PRIMARYORG));
            strSelect.Append(" FROM ");
            // The brackets let the table name User be used as an identifier, because USER is a
            // reserved word in SQL Server.
            strSelect.Append("[" + TableName + "]");

            SelectCommandText = strSelect.ToString();
            base.Fill();
        }
        public void FillByUserIDs(int[] UserIDs)
        {
            StringBuilder strSelect = new StringBuilder();
            strSelect.Append(string.Format("SELECT {0}, {1}", User.C_USERID, User.C_PRIMARYORG));
            strSelect.Append(" FROM ");
            strSelect.Append("[" + TableName + "]");

            SelectCommandText = strSelect.ToString();
            // A null array, or one for which ItemsToSQLInString returns an empty string, sets no
            // WHERE here.
            if (UserIDs != null)
            {
                string strIn = DataUtility.ItemsToSQLInString<int>(User.C_USERID, UserIDs);
                if (!string.IsNullOrEmpty(strIn))
                {
                    SelectWhereText = " WHERE " + strIn;
                }

            }
            base.Fill();

        }
        #endregion
        #region Helpers
        public Dictionary<int, UserPrimaryOrganizationsViewRow> FillDictionary()
        {
            return FillDictionaryByUserIDs(null);
        }
        public Dictionary<int, UserPrimaryOrganizationsViewRow> FillDictionaryByUserIDs(int[] UserIDs)
        {
            Dictionary<int, UserPrimaryOrganizationsViewRow> retVal = new Dictionary<int, UserPrimaryOrganizationsViewRow>();
            // null means all users; any array, even an empty one, goes through FillByUserIDs.
            if (UserIDs == null)
            {
                Fill();
            }
            else
            {
                FillByUserIDs(UserIDs);
            }

            foreach (var r in Rows)
            {
                // Add throws ArgumentException if the same UserID appears in two rows.
                retVal.Add(r.UserID, r);
            }

            return retVal;
        }
        #endregion

        #region Table Wrapper
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<UserPrimaryOrganizationsViewRow>
        {
            public TypedReadOnlyTableWrapper(Table table)
                : base(table)
            {
            }

            public override UserPrimaryOrganizationsViewRow this[int index]
            {
                get { return new UserPrimaryOrganizationsViewRow(Table, Table.DataTable.Rows[index]); }
                set { NotSupported(); }
            }
        }
        #endregion Table Wrapper
    }

    #region Row Wrapper
    public class UserPrimaryOrganizationsViewRow : Row
    {
        #region Column Names
        public static readonly string C_USERID = "UserID";
        public static readonly string C_PRIMARYORG = "PrimaryOrg";
        #endregion Column Names

        #region Constructors
        public UserPrimaryOrganizationsViewRow(Table view, DataRow row)
            : base(view, row)
        {

        }
        #endregion Constructors

        #region Model
        /// <summary>
        /// Both columns are read with int.MinValue as the fallback passed to GetField.
        /// </summary>
        public int UserID { get { return GetField<int>(C_USERID, int.MinValue); } }
        public int PrimaryOrg { get { return GetField<int>(C_PRIMARYORG, int.MinValue); } }
        #endregion Model
        #region overrides
        /// <summary>
        /// Provides an augmented override of ToString.
        /// </summary>
        /// <returns>A string representation of the object</returns>
        public override string ToString()
        {
            StringBuilder b = new StringBuilder();
            b.Append("UserPrimaryOrganizationsView Row");
            b.Append(" | " + C_USERID + "=");
            b.Append(UserID);
            b.Append(" | " + C_PRIMARYORG + "=");
            b.Append(PrimaryOrg);
            return b.ToString();
        }
        #endregion
    }
    #endregion Row Wrapper
    #endregion
}
