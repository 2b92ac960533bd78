/*
 * Loads each TraxOrganization's ID, parent ID and name, and turns the rows into a tree keyed by
 * ID. Fill sets a plain SELECT over the three columns and runs it. FillDictionary calls Fill, then
 * walks the rows twice: first it creates a record per organization, then it adds each
 * organization's ID to its parent's child list. TraxOrganizationParentsViewRow gives typed access
 * to the three columns, and TraxOrganizationParentsViewRecord is the dictionary value.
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
    #region TraxOrganizationParentsView
    public class TraxOrganizationParentsView : View
    {
        #region Constructors

        public TraxOrganizationParentsView()
            : base("Incident", "TraxOrganization")
        {
        }

        #endregion Constructors

        #region View Interface

        public IList<TraxOrganizationParentsViewRow> Rows
        {
            get { return new TypedReadOnlyTableWrapper(this); }
        }

        public TraxOrganizationParentsViewRow this[int index]
        {
            get
            {
                if ((0 <= index) && (index < DataTable.Rows.Count))
                    return new TraxOrganizationParentsViewRow(this, DataTable.Rows[index]);
                else
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion

        #region fill calls
        /// <summary>
        /// No WHERE is set, so every organization row is read.
        /// </summary>
        public void Fill()
        {
            StringBuilder strSelect = new StringBuilder();
            strSelect.Append(string.Format("SELECT {0}, {1}, {2}", 
                TraxOrganization.C_TRAXID,
                TraxOrganization.C_PARENTORGTRAXID,
                TraxOrganization.C_NAME));
            strSelect.Append(" FROM ");
            strSelect.Append(TableName);

            SelectCommandText = strSelect.ToString();
            base.Fill();
        }
        #endregion
        #region Helper 
        /// <summary>
        /// Keyed by TraxID; a duplicate TraxID makes Dictionary.Add throw ArgumentException.
        /// </summary>
        public Dictionary<int, TraxOrganizationParentsViewRecord> FillDictionary()
        {
            Dictionary<int, TraxOrganizationParentsViewRecord> retVal = new Dictionary<int, TraxOrganizationParentsViewRecord>();
            
            Fill();
            foreach (TraxOrganizationParentsViewRow r in Rows)
            {
                var row = r;
                retVal.Add(row.TraxID, new TraxOrganizationParentsViewRecord {  ParentOrgTraxID = row.ParentOrgTraxID, Name = row.Name});
            }

            // The second pass runs only after every record exists, so a child is linked whether
            // its parent row comes before or after it. A parent ID of zero or less marks a root. A
            // positive parent ID that is not among the rows makes the indexer throw
            // KeyNotFoundException.
            foreach (TraxOrganizationParentsViewRow r in Rows)
            {
                var row = r;
                if (row.ParentOrgTraxID > 0)
                {
                    // ChildOrgTraxIDs stays null for organizations with no children and is created
                    // on the first child. Example: row 1 with parent 0, and rows 2 and 3 with
                    // parent 1, give record 1 the list [2, 3] and leave records 2 and 3 with a
                    // null list.
                    if (retVal[row.ParentOrgTraxID].ChildOrgTraxIDs == null) retVal[row.ParentOrgTraxID].ChildOrgTraxIDs = new List<int>();
                    retVal[row.ParentOrgTraxID].ChildOrgTraxIDs.Add(row.TraxID);
 
                }
            }
            return retVal;
        }
        #endregion

        #region Table Wrapper
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxOrganizationParentsViewRow>
        {
            public TypedReadOnlyTableWrapper(Table table)
                : base(table)
            {
            }

            public override TraxOrganizationParentsViewRow this[int index]
            {
                get { return new TraxOrganizationParentsViewRow(Table, Table.DataTable.Rows[index]); }
                set { NotSupported(); }
            }
        }
        #endregion Table Wrapper
    }

    #region Row Wrapper

    /// <summary>
    /// Holds public fields only; ChildOrgTraxIDs is null until a child is added.
    /// </summary>
    public class TraxOrganizationParentsViewRecord
    {
        public int ParentOrgTraxID;
        public string Name;
        public List<int> ChildOrgTraxIDs;
    }
    public class TraxOrganizationParentsViewRow : Row
    {
        #region Column Names
        public static readonly string C_TRAXID = "TraxID";
        public static readonly string C_PARENTORGTRAXID = "ParentOrgTraxID";
        public static readonly string C_NAME = "Name";
        #endregion Column Names

        #region Constructors
        public TraxOrganizationParentsViewRow(Table view, DataRow row)
            : base(view, row)
        {

        }
        #endregion Constructors

        #region Model
        public int TraxID { get { return GetField<int>(C_TRAXID, int.MinValue); } }
        public int ParentOrgTraxID { get { return GetField<int>(C_PARENTORGTRAXID, int.MinValue); } }
        public string Name { get { return GetField<string>(C_NAME, string.Empty); } }
        #endregion Model

        #region overrides
        /// <summary>
        /// Provides an augmented override of ToString.
        /// </summary>
        /// <returns>A string representation of the object</returns>
        public override string ToString()
        {
            // Each column is written as name=value after a pipe, for example
            // "TraxOrganizationParentsView Row | TraxID=5 | ParentOrgTraxID=1 | Name=North".
            StringBuilder b = new StringBuilder();
            b.Append("TraxOrganizationParentsView Row");
            b.Append(" | " + C_TRAXID + "=");
            b.Append(TraxID);
            b.Append(" | " + C_PARENTORGTRAXID + "=");
            b.Append(ParentOrgTraxID);
            b.Append(" | " + C_NAME + "=");
            b.Append(Name);
            return b.ToString();
        }
        #endregion
    }
    #endregion Row Wrapper

    #endregion
}
