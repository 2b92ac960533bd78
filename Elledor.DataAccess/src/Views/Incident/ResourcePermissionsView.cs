/*
 * Asks the stored procedure usp_query_ResourcePermissions which item operations a user may perform
 * on a set of resources, and exposes each returned row as a ResourcePermissionsViewRow. Fill packs
 * the resource IDs into one comma-separated string parameter. Callers reach the rows through a
 * bounds-checked indexer or a read-only IList wrapper.
 */
using Elledor.DataAccess.Common;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

namespace Elledor.DataAccess.Views.Incident
{
    #region View
    public class ResourcePermissionsView : View
    {
        #region TypedReadOnlyTableWrapper
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<ResourcePermissionsViewRow>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table) { }

            public override ResourcePermissionsViewRow this[int index] 
            {
                // Builds a row over the view's own DataTable, and the setter refuses assignment
                // through NotSupported.
                get { return new ResourcePermissionsViewRow(this.Table, this.Table.DataTable.Rows[index]); }
                set { NotSupported(); }
            } 
        }
        #endregion

        #region Fill[ItemOp]
        /// <summary>
        /// Retrieve a list of item operations that a user is allowed to perform on given resources.
        /// </summary>
        public void Fill(int userid, IEnumerable<int> traxIDs)
        {
            // Recycle runs before the parameters are built, so each call starts from the view's
            // reset state.
            Recycle();
            var traxIDsStr = new StringBuilder();
            // Negative IDs are skipped and the rest are joined with commas. For example, [3, -1,
            // 8] becomes "3,8". A null sequence gives an empty string.
            if (traxIDs != null) { foreach (var traxID in traxIDs) { if (traxID >= 0) { if (traxIDsStr.Length > 0) traxIDsStr.Append(","); traxIDsStr.Append(traxID); } } }
            var parms = new List<SqlParameter>();
            if (traxIDsStr.Length > 0) parms.Add(new SqlParameter("@TraxIDs", traxIDsStr.ToString()));
            else parms.Add(new SqlParameter("@TraxIDs", System.DBNull.Value));
            parms.Add(new SqlParameter("@UserID", userid));
            // The list is turned into an array because FillByStoredProcedure takes SqlParameter[].
            base.FillByStoredProcedure("usp_query_ResourcePermissions", parms.ToArray());
        }
        #endregion

        #region Rows
        public IList<ResourcePermissionsViewRow> Rows { get { return new TypedReadOnlyTableWrapper(this); } }
        public ResourcePermissionsViewRow this[int index]
        {
            // Any index outside 0..Count-1 throws ArgumentOutOfRangeException.
            get { if ((0 <= index) && (index < this.DataTable.Rows.Count)) return (new ResourcePermissionsViewRow(this, this.DataTable.Rows[index])); else throw new ArgumentOutOfRangeException(); }
        }
        #endregion

        #region Constructors
        public ResourcePermissionsView() : base("Incident", "ResourcePermissionsView") { }
        #endregion
    }
    #endregion

    #region ViewRow
    /// <summary>
    /// Typed accessor over one permission row, with column names fixed by the C_ constants.
    /// </summary>
    public class ResourcePermissionsViewRow : Row
    {
        #region Field Names
        public static readonly string C_TraxID = "TraxID";
        public static readonly string C_Description = "Description";
        public static readonly string C_ItemUpdate = "ItemUpdate";
        public static readonly string C_ItemDelete = "ItemDelete";
        public static readonly string C_ItemPrint = "ItemPrint";
        public static readonly string C_TypeCode = "TypeCode";
        public static readonly string C_HasQuals = "HasQuals";
        public static readonly string C_HasAddr = "HasAddr";
        public static readonly string C_HasContact = "HasContact";
        public static readonly string C_HasCost = "HasCost";
        #endregion

        public int TraxID { get { return GetField(C_TraxID, int.MinValue); } }
        public string Description { get { return GetField(C_Description, string.Empty); } }
        public int TypeCode { get { return GetField(C_TypeCode, int.MinValue); } }
        /// <summary>
        /// The three operation flags pass false to GetField as their fallback value.
        /// </summary>
        public bool ItemUpdate { get { return GetField(C_ItemUpdate, false); } }
        public bool ItemDelete { get { return GetField(C_ItemDelete, false); } }
        public bool ItemPrint { get { return GetField(C_ItemPrint, false); } }
        /// <summary>
        /// The Has columns are read as ints with int.MinValue as the fallback, unlike the boolean
        /// operation flags above.
        /// </summary>
        public int HasQuals { get { return GetField(C_HasQuals, int.MinValue); } }
        public int HasAddr { get { return GetField(C_HasAddr, int.MinValue); } }
        public int HasContact { get { return GetField(C_HasContact, int.MinValue); } }
        public int HasCost { get { return GetField(C_HasCost, int.MinValue); } }
        
        #region Public Functions
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("ResourcePermissionsViewRow Row");
            sb.Append(" | " + C_TraxID + "="); sb.Append(TraxID);
            sb.Append(" | " + C_Description + "="); sb.Append(Description);
            sb.Append(" | " + C_TypeCode + "="); sb.Append(TypeCode);
            sb.Append(" | " + C_ItemUpdate + "="); sb.Append(ItemUpdate);
            sb.Append(" | " + C_ItemDelete + "="); sb.Append(ItemDelete);
            sb.Append(" | " + C_ItemPrint + "="); sb.Append(ItemPrint);
            sb.Append(" | " + C_HasQuals + "="); sb.Append(HasQuals);
            sb.Append(" | " + C_HasAddr + "="); sb.Append(HasAddr);
            sb.Append(" | " + C_HasContact + "="); sb.Append(HasContact);
            sb.Append(" | " + C_HasCost + "="); sb.Append(HasCost);
            return sb.ToString();
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The parameterless constructor passes nothing to the base, so no table or DataRow is
        /// attached.
        /// </summary>
        public ResourcePermissionsViewRow() { }
        public ResourcePermissionsViewRow(Table view, DataRow row) : base(view, row) { }
        #endregion
    }
    #endregion
}
