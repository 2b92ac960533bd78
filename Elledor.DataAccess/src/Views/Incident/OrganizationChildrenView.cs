/*
 * Loads organization rows for a user and an optional set of TraxIDs through one stored procedure,
 * and exposes each row as a TraxID with four permission flags. Fill calls Recycle, joins the
 * non-negative IDs into a comma-separated @TraxIDs string or sends DBNull when none remain, adds
 * @UserID and runs the procedure. The read-only Rows wrapper and the indexer then create
 * OrganizationChildrenViewRow objects over the loaded DataTable.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Elledor.DataAccess;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Views.Incident
{
    public class OrganizationChildrenView : View
    {
        /// <summary>
        /// Builds a new read-only wrapper over the current DataTable on each access.
        /// </summary>
        public IList<OrganizationChildrenViewRow> Rows
        {
            get
            {
                return new TypedReadOnlyTableWrapper(this);
            }
        }

        /// <summary>
        /// Any index outside 0 to Count-1 throws ArgumentOutOfRangeException.
        /// </summary>
        public OrganizationChildrenViewRow this[int index]
        {
            get
            {
                if (0 <= index && index < DataTable.Rows.Count)
                    return new OrganizationChildrenViewRow(this, DataTable.Rows[index]);
                throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        ///Creates and initializes all needed objects for an instance of the OrganizationChildrenView
        /// </summary>
        public OrganizationChildrenView()
            : base("Incident", "OrganizationChildrenView")
        {
        }

        /// <summary>
        ///Fills the OrganizationChildrenView view by calling the "usp_query_OrganizationChildren" stored procedure. 
        /// </summary>
        public void Fill(int userid, IEnumerable<int> traxIDs)
        {
            Recycle();
            StringBuilder sb = new StringBuilder();
            // Negative IDs are skipped: {3, -2, 8} gives "3,8", while null, empty or all-negative
            // input sends DBNull.
            if (traxIDs != null)
            {
                foreach (int id in traxIDs)
                {
                    if (id >= 0)
                    {
                        if (sb.Length > 0)
                            sb.Append(",");
                        sb.Append(id);
                    }
                }
            }

            List<SqlParameter> param = new List<SqlParameter>();

            //pass traxids if necessary
            if (sb.Length > 0)
            {
                param.Add(new SqlParameter("@TraxIDs", sb.ToString()));
            }
            else
            {
                param.Add(new SqlParameter("@TraxIDs", DBNull.Value));
            }

            // @UserID is added after @TraxIDs in every case.
            param.Add(new SqlParameter("@UserID", userid));

            FillByStoredProcedure("usp_query_OrganizationChildren", param.ToArray());
        }


        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<OrganizationChildrenViewRow>
        {
            public TypedReadOnlyTableWrapper(Table table)
                : base(table)
            {
            }

            /// <summary>
            /// Reads DataTable.Rows[index] without a range check of its own; assignment is rejected
            /// through NotSupported.
            /// </summary>
            public override OrganizationChildrenViewRow this[int index]
            {
                get
                {
                    return new OrganizationChildrenViewRow(Table, Table.DataTable.Rows[index]);
                }
                set
                {
                    NotSupported();
                }
            }
        }
    }

}

namespace Elledor.DataAccess.Views.Incident
{
	using System;
	using System.Data;
	using System.Text;
	using Elledor.DataAccess.Model.Incident;

	using Elledor.DataAccess.Common;

    /// <summary>
    /// Each Item property turns an integer column into a bool.
    /// </summary>
    public class OrganizationChildrenViewRow : Row
	{
		#region Column name constants
        public static readonly string C_TraxID = "TraxID";
        public static readonly string C_ItemCreate = "ItemCreate";
        public static readonly string C_ItemUpdate = "ItemUpdate";
        public static readonly string C_ItemDelete = "ItemDelete";
        public static readonly string C_ItemPrint = "ItemPrint";
		#endregion

        #region constructors
		public OrganizationChildrenViewRow()
        {
		}

        public OrganizationChildrenViewRow(Table view, DataRow row) : base(view, row)
        {
		}
        #endregion

        #region columns
        public int TraxID
		{
            get { return GetField<Int32>(C_TraxID, Int32.MinValue); }
		}

        public bool ItemCreate
        {
            // True only when the stored integer is exactly 1; a missing value falls back to 0, and
            // a value such as 2 also reads as false.
            get { return GetField<int>(C_ItemCreate, 0) == 1; }
        }

        public bool ItemUpdate
        {
            get { return GetField<int>(C_ItemUpdate, 0) == 1; }
        }

        public bool ItemDelete
        {
            get { return GetField<int>(C_ItemDelete, 0) == 1; }
        }

        public bool ItemPrint
        {
            get { return GetField<int>(C_ItemPrint, 0) == 1; }
        }
		#endregion

		#region operator overrides

		/// <summary>
		/// Writes the TraxID and the four flags as name=value pairs separated by pipes.
		/// </summary>
		public override string ToString()
        {
            StringBuilder ret = new StringBuilder();
            ret.Append("OrganizationChildrenViewRow Row");
			ret.Append(" | " + C_TraxID + "=");
			ret.Append(TraxID);
			ret.Append(" | " + C_ItemCreate + "=");
			ret.Append(ItemCreate);
			ret.Append(" | " + C_ItemUpdate + "=");
			ret.Append(ItemUpdate);
			ret.Append(" | " + C_ItemDelete + "=");
			ret.Append(ItemDelete);
			ret.Append(" | " + C_ItemPrint + "=");
			ret.Append(ItemPrint);
            return ret.ToString();
        }
        #endregion
    }

}
