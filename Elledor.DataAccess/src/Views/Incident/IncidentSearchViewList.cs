/*
 * Runs a stored-procedure incident search for one search text and exposes the results as typed
 * rows. The constructor keeps the text and registers each result column: its caption, its source
 * table alias and column, and a starting filter. It then marks seven columns as defaults and calls
 * PostConstructor last. Both Fill overloads call Recycle and run usp_query_IncidentSearch with the
 * stored text and AccessToken; the second also returns the first column of every row as strings.
 * The indexer and Rows wrap DataTable rows in IncidentSearchViewListRow on demand, which reads
 * each column by its constant name.
 */
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Interface;
using Elledor.DataAccess.Model.Incident;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Elledor.DataAccess.Views.Incident
{
    /// <summary>
    /// The search text is fixed when an instance is built, because only the constructor assigns it,
    /// so a different search needs a new instance.
    /// </summary>
    public class IncidentSearchViewList : IViewBaseClass, IViewList
    {
        private string _txtsearch;
        /// <summary>
        /// Each get builds a new wrapper around this view. The wrapper's indexer reads
        /// Table.DataTable at access time, so it reflects whatever the latest Fill loaded.
        /// </summary>
        public IList<IncidentSearchViewListRow> Rows
        {
            get
            {
                return new TypedReadOnlyTableWrapper(this);
            }
        }
        public IncidentSearchViewListRow this[int index]
        {
            get
            {
                // Valid indexes run from 0 to Rows.Count - 1. With 3 rows, index 3 or -1 throws
                // ArgumentOutOfRangeException. Each call wraps the DataRow in a new row object, so
                // two reads of one index give distinct objects over the same DataRow.
                if ((0 <= index) && (index < DataTable.Rows.Count))
                    return new IncidentSearchViewListRow(this, DataTable.Rows[index]);
                else
                    throw new System.ArgumentOutOfRangeException();
            }
        }
        /// <summary>
        /// txtSearch is stored unchanged; it is first used when a Fill overload runs. The base
        /// constructor receives C_OrganizationPK, while PK is set as the identity column below.
        /// </summary>
        public IncidentSearchViewList(string txtSearch)
            : base("Incident", "IncidentSearchViewList", IncidentSearchViewListRow.C_OrganizationPK, "IncidentSearchViewListRow")
        {
            IdentityColumn = IncidentSearchViewListRow.C_PK;

            _txtsearch = txtSearch;

            // Maps each column constant to its caption. Dictionary.Add throws ArgumentException on
            // a repeated key, so each constant may be added only once and the constants must stay
            // distinct.
            TableFields = new System.Collections.Generic.Dictionary<string, string>();
            TableFields.Add(IncidentSearchViewListRow.C_PK, "PK");
            TableFields.Add(IncidentSearchViewListRow.C_SCORE, "Score");
            TableFields.Add(IncidentSearchViewListRow.C_OrganizationPK, "Organization PK");
            TableFields.Add(IncidentSearchViewListRow.C_TYPE, "IncidentType");
            TableFields.Add(IncidentSearchViewListRow.C_NAME, "Name");
            TableFields.Add(IncidentSearchViewListRow.C_RUNNUMBER, "RunNumber");
            TableFields.Add(IncidentSearchViewListRow.C_OrganizationName, "Organization Name");
            TableFields.Add(IncidentSearchViewListRow.C_L_TYPE, "Location Type");
            TableFields.Add(IncidentSearchViewListRow.C_L_NAME, "Location Name");
            TableFields.Add(IncidentSearchViewListRow.C_L_ADDRESSLINE1, "Location AddressLine1");
            TableFields.Add(IncidentSearchViewListRow.C_L_ADDRESSLINE2, "Location AddressLine2");
            TableFields.Add(IncidentSearchViewListRow.C_L_CITY, "Location City");
            TableFields.Add(IncidentSearchViewListRow.C_L_STATETERRITORYCODE, "Location StateTerritoryCode");
            TableFields.Add(IncidentSearchViewListRow.C_L_STATETERRITORY, "Location StateTerritory Name");
            TableFields.Add(IncidentSearchViewListRow.C_L_POSTALCODE, "Location PostalCode");
            TableFields.Add(IncidentSearchViewListRow.C_AccountName, "Account Name");
            TableFields.Add(IncidentSearchViewListRow.C_AccountRelationship, "Account Relationship");

            // Default columns
            DefaultColumns.Add(IncidentSearchViewListRow.C_NAME);
            DefaultColumns.Add(IncidentSearchViewListRow.C_RUNNUMBER);
            DefaultColumns.Add(IncidentSearchViewListRow.C_TYPE);
            DefaultColumns.Add(IncidentSearchViewListRow.C_OrganizationName);
            DefaultColumns.Add(IncidentSearchViewListRow.C_L_TYPE);
            DefaultColumns.Add(IncidentSearchViewListRow.C_L_NAME);
            // The last of seven default columns. PK, Score, OrganizationPK, both address lines,
            // city, state code, state name, postal code and AccountRelationship are registered but
            // not shown by default.
            DefaultColumns.Add(IncidentSearchViewListRow.C_AccountName);

            // Table field name
            TableFieldNamesAdd("Incident", IncidentTable.IncidentIDCol, IncidentSearchViewListRow.C_PK);
            // Score has no source table or column, so both alias and column are passed as null.
            // The other sixteen entries each pair a table alias with a column constant.
            TableFieldNamesAdd(null, null, IncidentSearchViewListRow.C_SCORE);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.TraxIDCol, IncidentSearchViewListRow.C_OrganizationPK);
            // The aliases rit, rlt, rls and o each pair with ReferenceTable.DescriptionCol. They
            // serve incident type, location type, state or territory name and account
            // relationship.
            TableFieldNamesAdd("rit", ReferenceTable.DescriptionCol, IncidentSearchViewListRow.C_TYPE);
            TableFieldNamesAdd("Incident", IncidentTable.NameCol, IncidentSearchViewListRow.C_NAME);
            TableFieldNamesAdd("Incident", IncidentTable.RunNumberCol, IncidentSearchViewListRow.C_RUNNUMBER);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.NameCol, IncidentSearchViewListRow.C_OrganizationName);
            TableFieldNamesAdd("rlt", ReferenceTable.DescriptionCol, IncidentSearchViewListRow.C_L_TYPE);
            TableFieldNamesAdd("l", LocationTable.NameCol, IncidentSearchViewListRow.C_L_NAME);
            TableFieldNamesAdd("l", LocationTable.AddressLine1Col, IncidentSearchViewListRow.C_L_ADDRESSLINE1);
            TableFieldNamesAdd("l", LocationTable.AddressLine2Col, IncidentSearchViewListRow.C_L_ADDRESSLINE2);
            TableFieldNamesAdd("l", LocationTable.CityCol, IncidentSearchViewListRow.C_L_CITY);
            TableFieldNamesAdd("l", LocationTable.StateTerritoryCodeCol, IncidentSearchViewListRow.C_L_STATETERRITORYCODE);
            TableFieldNamesAdd("rls", ReferenceTable.DescriptionCol, IncidentSearchViewListRow.C_L_STATETERRITORY);
            TableFieldNamesAdd("l", LocationTable.PostalCodeCol, IncidentSearchViewListRow.C_L_POSTALCODE);
            TableFieldNamesAdd("o", AccountTable.NameCol, IncidentSearchViewListRow.C_AccountName);
            // Shares alias o with AccountName but takes its column constant from ReferenceTable
            // rather than AccountTable.
            TableFieldNamesAdd("o", ReferenceTable.DescriptionCol, IncidentSearchViewListRow.C_AccountRelationship);

            // Default filters
            AddFilterNumber(IncidentSearchViewListRow.C_PK, "0");
            // PK and OrganizationPK start from "0" and Score from null. The cast makes the null
            // argument bind to the string overload used by the other two calls.
            AddFilterNumber(IncidentSearchViewListRow.C_SCORE, (string)null);
            AddFilterNumber(IncidentSearchViewListRow.C_OrganizationPK, "0");
            // Each of the fourteen text columns gets a like-in filter with the same empty starting
            // value.
            AddFilterLikeIn(IncidentSearchViewListRow.C_TYPE, "");
            AddFilterLikeIn(IncidentSearchViewListRow.C_NAME, "");
            AddFilterLikeIn(IncidentSearchViewListRow.C_RUNNUMBER, "");
            AddFilterLikeIn(IncidentSearchViewListRow.C_OrganizationName, "");
            AddFilterLikeIn(IncidentSearchViewListRow.C_L_TYPE, "");
            AddFilterLikeIn(IncidentSearchViewListRow.C_L_NAME, "");
            AddFilterLikeIn(IncidentSearchViewListRow.C_L_ADDRESSLINE1, "");
            AddFilterLikeIn(IncidentSearchViewListRow.C_L_ADDRESSLINE2, "");
            AddFilterLikeIn(IncidentSearchViewListRow.C_L_CITY, "");
            AddFilterLikeIn(IncidentSearchViewListRow.C_L_STATETERRITORYCODE, "");
            AddFilterLikeIn(IncidentSearchViewListRow.C_L_STATETERRITORY, "");
            AddFilterLikeIn(IncidentSearchViewListRow.C_L_POSTALCODE, "");
            AddFilterLikeIn(IncidentSearchViewListRow.C_AccountName, "");
            AddFilterLikeIn(IncidentSearchViewListRow.C_AccountRelationship, "");
            // Runs only after every caption, default column, table field and filter has been
            // registered.
            PostConstructor();
        }
        /// <summary>
        /// Calls Recycle before loading. The procedure's parameters come only from _txtsearch and
        /// AccessToken.
        /// </summary>
        public override void Fill(IFilterData[] filters, ISort[] sort, int UserID, IEnumerable<string> columns = null)
        {
            Recycle();
            // Fresh SqlParameter objects are built on every call, because one SqlParameter cannot
            // belong to two command parameter collections at once.
            SqlParameter[] SqlParameters = { new SqlParameter("@String", _txtsearch), new SqlParameter("@accessToken", AccessToken) };
            FillByStoredProcedure("usp_query_IncidentSearch", SqlParameters);
        }
        /// <summary>
        /// Repeats the other overload's load, then returns one string per result row via
        /// DataUtility.ReadString. With no rows, the list comes back empty.
        /// </summary>
        public System.Collections.Generic.List<string> Fill(string field, int userID, string startsWith)
        {
            var tempSet = new System.Collections.Generic.List<string>();
            Recycle();
            SqlParameter[] SqlParameters = { new SqlParameter("@String", _txtsearch), new SqlParameter("@accessToken", AccessToken) };
            FillByStoredProcedure("usp_query_IncidentSearch", SqlParameters);
            if (DataTable.Rows.Count > 0)
            {
                foreach (DataRow row in DataTable.Rows)
                {
                    // Column 0 is whichever column the procedure returns first, so reordering its
                    // result set changes what this list holds.
                    tempSet.Add(Common.DataUtility.ReadString(row[0]));
                }
            }
            return tempSet;
        }
        /// <summary>
        /// Both overrides return null. Rows in this view are loaded by FillByStoredProcedure in the
        /// two Fill methods.
        /// </summary>
        protected override string CustomSelection(string field)
        {
            return null;
        }
        protected override string BuildFromSelectionString()
        {
            return null;
        }
        /// <summary>
        /// The read-only list handed out by Rows. Reading an item wraps the DataRow at that index
        /// in a new row, and writing one calls NotSupported.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IncidentSearchViewListRow>
        {
            public TypedReadOnlyTableWrapper(Table table)
                : base(table)
            {
            }
            public override IncidentSearchViewListRow this[int index]
            {
                // No bounds check here. An index outside 0 to Count - 1 fails in the
                // DataRowCollection indexer with IndexOutOfRangeException.
                get { return new IncidentSearchViewListRow(Table, Table.DataTable.Rows[index]); }
                set { NotSupported(); }
            }
        }
    }
    /// <summary>
    /// Typed read access to one search result row. Integer properties pass int.MinValue and string
    /// properties pass string.Empty as the default to GetField.
    /// </summary>
    public class IncidentSearchViewListRow : Elledor.DataAccess.Common.Row
    {
        /// <summary>
        /// These strings must equal the column names in the procedure's result, because each getter
        /// looks up its column by this string. The view also uses them as keys for captions, table
        /// fields and filters.
        /// </summary>
        public static readonly string C_PK = "PK";
        public static readonly string C_SCORE = "Score";
        public static readonly string C_OrganizationPK = "OrganizationPK";
        public static readonly string C_TYPE = "IncidentType";
        public static readonly string C_NAME = "Name";
        public static readonly string C_RUNNUMBER = "RunNumber";
        public static readonly string C_OrganizationName = "OrganizationName";
        public static readonly string C_L_TYPE = "LocationType";
        public static readonly string C_L_NAME = "LocationName";
        public static readonly string C_L_ADDRESSLINE1 = "LocationAddressLine1";
        public static readonly string C_L_ADDRESSLINE2 = "LocationAddressLine2";
        public static readonly string C_L_CITY = "LocationCity";
        public static readonly string C_L_STATETERRITORYCODE = "LocationStateTerritoryCode";
        public static readonly string C_L_STATETERRITORY = "LocationStateTerritoryName";
        public static readonly string C_L_POSTALCODE = "LocationPostalCode";
        public static readonly string C_AccountName = "AccountName";
        public static readonly string C_AccountRelationship = "AccountRelationship";

        public IncidentSearchViewListRow(Elledor.DataAccess.Common.Table view, DataRow row) : base(view, row) { }
        public int PK
        {
            get { return GetField<int>(C_PK, int.MinValue); }
        }
        public int Score
        {
            get { return GetField<int>(C_SCORE, int.MinValue); }
        }
        public int OrganizationPK
        {
            get { return GetField<int>(C_OrganizationPK, int.MinValue); }
        }
        public string IncidentType
        {
            get { return GetField<string>(C_TYPE, string.Empty); }
        }
        public string Name
        {
            get { return GetField<string>(C_NAME, string.Empty); }
        }
        public string RunNumber
        {
            get { return GetField<string>(C_RUNNUMBER, string.Empty); }
        }
        public string OrganizationName
        {
            get { return GetField<string>(C_OrganizationName, string.Empty); }
        }
        public string LocationType
        {
            get { return GetField<string>(C_L_TYPE, string.Empty); }
        }
        public string LocationName
        {
            get { return GetField<string>(C_L_NAME, string.Empty); }
        }
        public string LocationAddressLine1
        {
            get { return GetField<string>(C_L_ADDRESSLINE1, string.Empty); }
        }
        public string LocationAddressLine2
        {
            get { return GetField<string>(C_L_ADDRESSLINE2, string.Empty); }
        }
        public string LocationCity
        {
            get { return GetField<string>(C_L_CITY, string.Empty); }
        }
        public string LocationStateTerritoryCode
        {
            get { return GetField<string>(C_L_STATETERRITORYCODE, string.Empty); }
        }
        public string LocationStateTerritoryName
        {
            get { return GetField<string>(C_L_STATETERRITORY, string.Empty); }
        }
        public string LocationPostalCode
        {
            get { return GetField<string>(C_L_POSTALCODE, string.Empty); }
        }
        public string AccountName
        {
            get { return GetField<string>(C_AccountName, string.Empty); }
        }
        public string AccountRelationship
        {
            get { return GetField<string>(C_AccountRelationship, string.Empty); }
        }
        public override string ToString()
        {
            // Lists only PK, Score, AccountName and AccountRelationship, each preceded by " | ".
            return "TraxOrganizationSearchViewPaged Row | PK=" + PK + " | Score=" + Score + " | AccountName=" + AccountName + " | AccountRelationship=" + AccountRelationship;
        }
    }
}
