/*
 * Provides a qualification-definition search whose rows come from the stored procedure
 * usp_query_QualificationSearch, called with the search text fixed at construction and the
 * caller's user ID. The constructor registers display labels, default columns, table-to-column
 * mappings and filters, then calls PostConstructor. Both Fill overloads run the same procedure
 * with the same two parameters; the second also returns the first column of each result row as
 * strings. OverrideFilter swaps organization filters for child-inclusive ones, and
 * QualificationDefinitionSearchViewRow exposes each result column with a fallback value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Interface;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.Views.Incident
{
	/// <summary>
	/// An instance of this type is a read-only typed list of rows.
	/// </summary>
	public class QualificationDefinitionSearchViewList : IViewBaseClass, IViewList, IViewBase, ITable
	{
        /// <summary>
        /// Presents the view's DataTable as a read-only list. Each index read builds a fresh row
        /// object over the DataRow at that position, and assignment goes to NotSupported.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : Elledor.DataAccess.Common.ReadOnlyTableWrapper<QualificationDefinitionSearchViewRow>
		{
			public TypedReadOnlyTableWrapper(Elledor.DataAccess.Common.Table table) : base(table) { }
			public override QualificationDefinitionSearchViewRow this[int index]
			{
				// No range check here, so an out-of-range index fails in the DataRowCollection
				// indexer rather than with ArgumentOutOfRangeException from the list's own
				// indexer.
				get { return new QualificationDefinitionSearchViewRow(Table, Table.DataTable.Rows[index]); }
				set { NotSupported(); }
			}
		}

        string _txtsearch;

		/// <summary>
		/// This property is a collection of typed rows suitable for data-binding.
		/// </summary>
		public IList<QualificationDefinitionSearchViewRow> Rows
		{
            // Returns a new wrapper on each get; its indexer reads Table.DataTable.Rows at the
            // time of access.
            get { return new QualificationDefinitionSearchViewList.TypedReadOnlyTableWrapper(this); }
		}
		/// <summary>
		/// This property is an indexer into a collection of typed rows.
		/// </summary>
        public QualificationDefinitionSearchViewRow this[int index]
		{
            // Checks the range itself, so index -1 or Rows.Count throws
            // ArgumentOutOfRangeException. Like Rows, each call builds a new row object.
            get { if (0 <= index && index < DataTable.Rows.Count) return new QualificationDefinitionSearchViewRow(this, DataTable.Rows[index]); else throw new ArgumentOutOfRangeException(); }
		}

        /// <summary>
        /// Runs the one-argument constructor in full, including PostConstructor, before assigning
        /// AllowCreate, so this value replaces whatever that path set.
        /// </summary>
        public QualificationDefinitionSearchViewList(string txtSearch, bool allowCreate) : this(txtSearch) { 
            this.AllowCreate = allowCreate;
        }
        /// <summary>
        /// OrganizationPK is passed to the base constructor, while PK becomes the identity column
        /// just below.
        /// </summary>
        public QualificationDefinitionSearchViewList(string txtSearch) : base("Incident", "QualificationDefinitionSearchViewList", QualificationDefinitionSearchViewRow.C_OrganizationPK, "QualificationDefinitionSearchViewRow")
		{
            this.IdentityColumn = QualificationDefinitionSearchViewRow.C_PK;

            // Needed for Custom Stored Procedures created for Reports
            this._txtsearch = txtSearch;
			// OrderBy Dictionary
			TableFields = new Dictionary<string, string>();
            // TableFields maps each row column name to a readable label, for example IdentityCode
            // to "ID".
            TableFields.Add(QualificationDefinitionSearchViewRow.C_PK, "PK");
            TableFields.Add(QualificationDefinitionSearchViewRow.C_SCORE, "Score");
            TableFields.Add(QualificationDefinitionSearchViewRow.C_Description, "Description");
            TableFields.Add(QualificationDefinitionSearchViewRow.C_IdentityCode, "ID");
            TableFields.Add(QualificationDefinitionSearchViewRow.C_OrganizationPK, "Organization PK");
            TableFields.Add(QualificationDefinitionSearchViewRow.C_OrganizationName, "Organization Name");
            TableFields.Add(QualificationDefinitionSearchViewRow.C_OrganizationIdentityCode, "Organization Identity Code");
            TableFields.Add(QualificationDefinitionSearchViewRow.C_ORGANIZATIONTYPECODE, "Organization Type Code");
            TableFields.Add(QualificationDefinitionSearchViewRow.C_ORGANIZATIONSTATECODE, "Organization State Code");

			//Default Columns
			this.DefaultColumns.Add(QualificationDefinitionSearchViewRow.C_Description);
            this.DefaultColumns.Add(QualificationDefinitionSearchViewRow.C_IdentityCode);
            this.DefaultColumns.Add(QualificationDefinitionSearchViewRow.C_OrganizationName);

            /* Table Field Names **/
            TableFieldNamesAdd("QualificationDefinition", QualificationDefinitionTable.QualificationDefinitionIDCol, QualificationDefinitionSearchViewRow.C_PK);
            // Score is registered with no source table or field, only its result column name. The
            // other entries tie a result column to a QualificationDefinition or TraxOrganization
            // column.
            TableFieldNamesAdd(null, null, QualificationDefinitionSearchViewRow.C_SCORE);
            TableFieldNamesAdd("QualificationDefinition", QualificationDefinitionTable.DescriptionCol, QualificationDefinitionSearchViewRow.C_Description);
            TableFieldNamesAdd("QualificationDefinition", QualificationDefinitionTable.CodeCol, QualificationDefinitionSearchViewRow.C_IdentityCode);
            TableFieldNamesAdd("QualificationDefinition", QualificationDefinitionTable.DefiningOrganizationIDCol, QualificationDefinitionSearchViewRow.C_OrganizationPK);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.NameCol, QualificationDefinitionSearchViewRow.C_OrganizationName);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.IdentityCodeCol, QualificationDefinitionSearchViewRow.C_OrganizationIdentityCode);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.TypeCodeCol, QualificationDefinitionSearchViewRow.C_ORGANIZATIONTYPECODE);
            TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.StateTerritoryCodeCol, QualificationDefinitionSearchViewRow.C_ORGANIZATIONSTATECODE);

			/* Filters **/
			AddFilterNumber(QualificationDefinitionSearchViewRow.C_PK, "0");
            AddFilterNumber(TraxResourceSearchViewRow.C_SCORE, null);
            AddFilterLikeIn(QualificationDefinitionSearchViewRow.C_Description, "");
            AddFilterLikeIn(QualificationDefinitionSearchViewRow.C_IdentityCode, "");
            // OrganizationPK and OrganizationName take an extra true argument. They are also the
            // two fields that OverrideFilter rewrites when IncludeChildren is set.
            AddFilterNumber(QualificationDefinitionSearchViewRow.C_OrganizationPK, "", true);
            AddFilterLikeIn(QualificationDefinitionSearchViewRow.C_OrganizationName, "", true);
            AddFilterLikeIn(QualificationDefinitionSearchViewRow.C_OrganizationIdentityCode, "");
            AddFilterLikeIn(QualificationDefinitionSearchViewRow.C_ORGANIZATIONTYPECODE, "");
            AddFilterLikeIn(QualificationDefinitionSearchViewRow.C_ORGANIZATIONSTATECODE, "");

			// Runs after every label, column, mapping and filter has been registered.
			PostConstructor();
		}

		public override void Fill(IFilterData[] filters, ISort[] sort, int UserID, IEnumerable<string> columns = null)
		{
			Recycle();
			SqlParameter[] parms = new SqlParameter[2]{
			new SqlParameter("@String", _txtsearch),
			new SqlParameter("@UserID", UserID)
			};
			FillByStoredProcedure("usp_query_QualificationSearch", parms);
		}
        /// <summary>
        /// Fills from the same procedure, then copies column 0 of every result row into a list in
        /// result order, converting each value with DataUtility.ReadString. With no rows the list
        /// is empty.
        /// </summary>
        public List<string> Fill(string field, int userID, string startsWith)
        {
            List<string> l = new List<string>();


            Recycle();
            SqlParameter[] parms = new SqlParameter[2]{
			new SqlParameter("@String", _txtsearch),
			new SqlParameter("@UserID", userID)
			};
            FillByStoredProcedure("usp_query_QualificationSearch", parms);

            if (DataTable.Rows.Count > 0)
            {
                foreach (DataRow row in DataTable.Rows)
                {
                    l.Add(DataUtility.ReadString(row[0]));
                }
            }

            return l;
        }
        #region Override Filters
        /// <summary>
        /// Both selection hooks return null for every input; this view's rows come from the stored
        /// procedure in the Fill overloads.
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
        /// Returns null unless the filter is non-null, has IncludeChildren set and targets
        /// OrganizationPK or OrganizationName. An OrganizationPK filter is built against
        /// TraxOrganizationViewList2Row.C_PK and a name filter against its C_Name. Both are applied
        /// to this view's OrganizationPK column with the given parameter count.
        /// </summary>
        protected override string OverrideFilter(IFilterData f, int parmfiltercount)
        {
            string filter = null;

            if (f != null)
            {
                if (f.IncludeChildren)
                {
                    if (f.Field == QualificationDefinitionSearchViewRow.C_OrganizationPK)
                    {
                        filter = BuildOrgChildrenFilterString(TraxOrganizationViewList2Row.C_PK, QualificationDefinitionSearchViewRow.C_OrganizationPK, f, parmfiltercount);
                    }
                    else if (f.Field == QualificationDefinitionSearchViewRow.C_OrganizationName)
                    {
                        filter = BuildOrgChildrenFilterString(TraxOrganizationViewList2Row.C_Name, QualificationDefinitionSearchViewRow.C_OrganizationPK, f, parmfiltercount);
                    }
                }
            }
            return filter;
        }
        #endregion

    }
	/// <summary>
	/// An instance of this type holds information for a row in a <see cref="QualificationDefinitionSearchViewList"/>.
	/// </summary>
	public class QualificationDefinitionSearchViewRow : Elledor.DataAccess.Common.Row
	{
		//Columns		
		public static readonly string C_PK = "PK";
		public static readonly string C_SCORE = "Score";
        public static readonly string C_Description = "Description";
        public static readonly string C_IdentityCode = "IdentityCode";
        public static readonly string C_OrganizationPK = "OrganizationPK";
        public static readonly string C_OrganizationName = "OrganizationName";
        public static readonly string C_OrganizationIdentityCode = "OrganizationIdentityCode";
        public static readonly string C_ORGANIZATIONTYPECODE = "OrganizationTypeCode";
        public static readonly string C_ORGANIZATIONSTATECODE = "OrganizationStateCode";

        /// <summary>
        /// Every int column here passes int.MinValue to GetField as its fallback, and every string
        /// column passes an empty string.
        /// </summary>
        public int PK
		{
			get
			{
				return this.GetField<int>(C_PK, int.MinValue);
			}
		}

		public int Score
		{
			get
			{
				return this.GetField<int>(C_SCORE, int.MinValue);
			}
		}

        public string Description
        {
            get
            {
                return this.GetField<string>(C_Description, string.Empty);
            }
        }

        public string IdentityCode
        {
            get
            {
                return this.GetField<string>(C_IdentityCode, string.Empty);
            }
        }

        public int OrganizationPK
        {
            get
            {
                return this.GetField<int>(C_OrganizationPK, int.MinValue);
            }
        }

        public string OrganizationName
        {
            get
            {
                return this.GetField<string>(C_OrganizationName, string.Empty);
            }
        }

        public string OrganizationIdentityCode
        {
            get
            {
                return this.GetField<string>(C_OrganizationIdentityCode, string.Empty);
            }
        }

        public string OrganizationTypeCode
        {
            get
            {
                return this.GetField<string>(C_ORGANIZATIONTYPECODE, string.Empty);
            }
        }

        public string OrganizationStateCode
        {
            get
            {
                return this.GetField<string>(C_ORGANIZATIONSTATECODE, string.Empty);
            }
        }


		/// <summary>
		/// Binds to the owning list and one of its DataRows; both the wrapper and the indexer call
		/// this on each access.
		/// </summary>
		public QualificationDefinitionSearchViewRow(Elledor.DataAccess.Common.Table view, DataRow row) : base(view, row) { }
		/// <summary>
		/// Labels the text "QualificationDefinitionSearchViewPaged Row" and includes only PK,
		/// Score, Description, IdentityCode, OrganizationPK and OrganizationName. The
		/// organization's identity, type and state codes are left out.
		/// </summary>
		public override string ToString()
        {
            StringBuilder s = new StringBuilder();

			s.Append("QualificationDefinitionSearchViewPaged Row");
			s.Append(" | " + C_PK + "=");
			s.Append(this.PK);
			s.Append(" | " + C_SCORE + "=");
			s.Append(this.Score);
            s.Append(" | " + C_Description + "=");
            s.Append(this.Description);
            s.Append(" | " + C_IdentityCode + "=");
            s.Append(this.IdentityCode);
            s.Append(" | " + C_OrganizationPK + "=");
            s.Append(this.OrganizationPK);
            s.Append(" | " + C_OrganizationName + "=");
            s.Append(this.OrganizationName);
            return s.ToString();
		}
	}
}
