/*
 * Runs an assignment search through the usp_query_AssignmentSearch stored procedure and exposes
 * the results as typed TraxAssignmentSearchViewRow objects. The constructor stores the search text
 * and registers each column with the base view: its display label, its source table and column,
 * the default column set and one filter per column. It then calls PostConstructor. Fill calls
 * Recycle, then loads DataTable from the procedure using the stored text and the caller's user ID.
 * The indexer and Rows wrap DataRows on demand, and OverrideFilter supplies child-organization
 * filters for the two organization columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using Elledor.DataAccess.Interface;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.SysFramework.IO;

namespace Elledor.DataAccess.Views.Incident
{
	public class TraxAssignmentSearchViewList : IViewBaseClass, IViewList
	{
		private string _txtsearch = "";
		
		/// <summary>
		/// Each access returns a new read-only wrapper over the current DataTable, so it reflects
		/// the most recent fill.
		/// </summary>
		public IList<TraxAssignmentSearchViewRow> Rows
		{
			get { return new TypedReadOnlyTableWrapper(this);	}
		}
		
		#region Row Dereference
		/// <summary>
		/// Accepts indexes from 0 to Count-1 of the current DataTable and throws
		/// ArgumentOutOfRangeException for any other value. Each call builds a new row object over
		/// the same DataRow.
		/// </summary>
		public TraxAssignmentSearchViewRow this[int index]
		{
			get { if (0 <= index && index < DataTable.Rows.Count) return new  TraxAssignmentSearchViewRow(this, DataTable.Rows[index]); 
				  else throw new System.ArgumentOutOfRangeException(); }
		}
		#endregion
		
		#region constructors
		/// <summary>
		/// Chains to the main constructor first, so AllowCreate is set only after every column and
		/// filter has been registered.
		/// </summary>
		public TraxAssignmentSearchViewList(string txtSearch, bool allowCreate)
			: this(txtSearch)
		{
			base.AllowCreate = allowCreate;
		}
		
		public TraxAssignmentSearchViewList(string txtSearch) : base("Incident", "TraxAssignmentSearchViewList", TraxAssignmentSearchViewRow.C_OrganizationPK, "TraxAssignmentSearchViewRow")
		{			
			IdentityColumn = 	TraxAssignmentSearchViewRow.C_PK ;			
			_txtsearch = txtSearch;			
			// Maps each row column name to its display label; IdentityCode is shown as "ID".
			TableFields = new Dictionary<string,string>();
			TableFields.Add( TraxAssignmentSearchViewRow.C_PK , "PK") ;
			TableFields.Add( TraxAssignmentSearchViewRow.C_SCORE , "Score") ;
			TableFields.Add( TraxAssignmentSearchViewRow.C_Description , "Description") ;
			TableFields.Add( TraxAssignmentSearchViewRow.C_Level , "Level") ;
			TableFields.Add( TraxAssignmentSearchViewRow.C_IdentityCode , "ID") ;
			TableFields.Add( TraxAssignmentSearchViewRow.C_OrganizationPK , "Organization PK") ;
			TableFields.Add( TraxAssignmentSearchViewRow.C_OrganizationName , "Organization Name") ;
			TableFields.Add( TraxAssignmentSearchViewRow.C_OrganizationIdentityCode , "Organization Identity Code") ;
			TableFields.Add( TraxAssignmentSearchViewRow.C_ORGANIZATIONTYPECODE , "Organization Type Code") ;
			TableFields.Add( TraxAssignmentSearchViewRow.C_ORGANIZATIONSTATECODE , "Organization State Code") ;
			// These four columns make up the default column set.
			DefaultColumns.Add( TraxAssignmentSearchViewRow.C_Description );
			DefaultColumns.Add( TraxAssignmentSearchViewRow.C_Level );
			DefaultColumns.Add( TraxAssignmentSearchViewRow.C_IdentityCode );
			DefaultColumns.Add( TraxAssignmentSearchViewRow.C_OrganizationName );

			TableFieldNamesAdd("TraxAssignment", TraxAssignmentTable.TraxIDCol, TraxAssignmentSearchViewRow.C_PK  );
			// Score is registered with no source table or column.
			TableFieldNamesAdd(null, null, TraxAssignmentSearchViewRow.C_SCORE  );
			TableFieldNamesAdd("TraxAssignment", TraxAssignmentTable.DescriptionCol, TraxAssignmentSearchViewRow.C_Description  );
			// Level comes from the Reference table's description column rather than from
			// TraxAssignment.
			TableFieldNamesAdd("Reference", ReferenceTable.DescriptionCol, TraxAssignmentSearchViewRow.C_Level  );
			TableFieldNamesAdd("TraxAssignment", TraxAssignmentTable.IdentityCodeCol, TraxAssignmentSearchViewRow.C_IdentityCode  );
			TableFieldNamesAdd("TraxAssignment", TraxAssignmentTable.OrgTraxIDCol, TraxAssignmentSearchViewRow.C_OrganizationPK  );
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.NameCol, TraxAssignmentSearchViewRow.C_OrganizationName  );
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.IdentityCodeCol, TraxAssignmentSearchViewRow.C_OrganizationIdentityCode  );
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.TypeCodeCol, TraxAssignmentSearchViewRow.C_ORGANIZATIONTYPECODE  );
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.StateTerritoryCodeCol, TraxAssignmentSearchViewRow.C_ORGANIZATIONSTATECODE  );


			  // Each column gets a filter: number filters for the keys and score, like/in filters
			  // for text. The organization PK and name filters take an extra true argument. These
			  // are the two fields OverrideFilter handles when a filter asks to include children.
			  AddFilterNumber(TraxAssignmentSearchViewRow.C_PK, "0") ;
			  AddFilterNumber(TraxResourceSearchViewRow.C_SCORE, null) ;
			  AddFilterLikeIn(TraxAssignmentSearchViewRow.C_Description, "") ;
			  AddFilterLikeIn(TraxAssignmentSearchViewRow.C_Level, "") ;
			  AddFilterLikeIn(TraxAssignmentSearchViewRow.C_IdentityCode, "") ;
			  AddFilterNumber(TraxAssignmentSearchViewRow.C_OrganizationPK, "", true) ;
			  AddFilterLikeIn(TraxAssignmentSearchViewRow.C_OrganizationName, "", true) ;
			  AddFilterLikeIn(TraxAssignmentSearchViewRow.C_OrganizationIdentityCode, "") ;
			  AddFilterLikeIn(TraxAssignmentSearchViewRow.C_ORGANIZATIONTYPECODE, "") ;
			  AddFilterLikeIn(TraxAssignmentSearchViewRow.C_ORGANIZATIONSTATECODE, "") ;
		
			 // Runs only after every label, mapping and filter above has been registered.
			 PostConstructor();
		}		
		#endregion
		
		/// <summary>
		/// Calls Recycle first. The stored procedure then receives just two values, the search text
		/// stored by the constructor and this user ID, and its result set fills DataTable.
		/// </summary>
		public override void Fill(IFilterData[] filters,	ISort[] sort, int UserID, IEnumerable<string> columns = null)
		{
			Recycle();
			
			
			SqlParameter[] parameters = new SqlParameter[] { 
			new SqlParameter("@String",_txtsearch ), new SqlParameter("@UserID",UserID ) };			
			FillByStoredProcedure("usp_query_AssignmentSearch", parameters);
		}
		
		/// <summary>
		/// Runs the same Recycle and stored-procedure fill as the other overload. It then returns
		/// the first column of each result row, read as a string, in result order. When the search
		/// returns no rows, the list is empty.
		/// </summary>
		public List<string> Fill(string field, int userID, string startsWith)
		{
			List<string> returnList = new List<string>();
			Recycle();
			SqlParameter[] parameters = new SqlParameter[] { 
			new SqlParameter("@String", _txtsearch),  new SqlParameter("@UserID", userID) };
			FillByStoredProcedure("usp_query_AssignmentSearch", parameters);
			if (DataTable.Rows.Count > 0)
			{
				foreach( DataRow row in DataTable.Rows)
				{
					returnList.Add(DataUtility.ReadString(row[0]));
				}
			}
			return returnList;
		}		

		/// <summary>
		/// Returns null for every field.
		/// </summary>
		protected override string CustomSelection(	string field)
		{
			return null;		
		}
		
		/// <summary>
		/// Returns null, so this view builds no FROM text of its own.
		/// </summary>
		protected override string BuildFromSelectionString()
		{
			return null;
		}
		
		/// <summary>
		/// Returns null unless the filter is non-null, has IncludeChildren set, and targets
		/// OrganizationPK or OrganizationName. An OrganizationPK filter matches on the organization
		/// view's PK column, and an OrganizationName filter on its Name column. Both cases pass
		/// this view's OrganizationPK as the second argument, so a name filter is still tied to the
		/// key column.
		/// </summary>
		protected override string OverrideFilter(IFilterData f, int parmfiltercount)
		{ 
			string rstring = null;
			if (f != null) 
			{ 
				if (f.IncludeChildren) 
				{
					if ( f.Field == TraxAssignmentSearchViewRow.C_OrganizationPK ) 
					{
						rstring = BuildOrgChildrenFilterString(TraxOrganizationViewList2Row.C_PK, TraxAssignmentSearchViewRow.C_OrganizationPK, f, parmfiltercount);
					}
					else
					if ( f.Field == TraxAssignmentSearchViewRow.C_OrganizationName ) 
					{
						rstring = BuildOrgChildrenFilterString(TraxOrganizationViewList2Row.C_Name, TraxAssignmentSearchViewRow.C_OrganizationPK, f, parmfiltercount);
					}
				}
			}		
			return rstring;
		}

		/// <summary>
		/// Typed list that Rows hands out. Unlike the outer indexer, it does no range check of its
		/// own and relies on DataTable.Rows for that; its setter calls NotSupported.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxAssignmentSearchViewRow>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table)
			{}
			
			#region Row Dereference
			public override TraxAssignmentSearchViewRow this[int index]
			{
				get { return new TraxAssignmentSearchViewRow(Table, Table.DataTable.Rows[index]); }
				set { NotSupported(); }
			}
			#endregion
		}

	}

}
