/*
 * Runs an organization search through the usp_query_OrganizationSearch stored procedure and
 * exposes the results as typed TraxOrganizationSearchViewRow objects. The constructor stores the
 * search text and registers each column's label, source mapping, default visibility and filter,
 * and PostConstructor runs last. Each Fill calls Recycle, then loads DataTable from the procedure
 * with that text and the caller's user ID. Rows and the indexer wrap the loaded DataRows on
 * demand, and OverrideFilter turns organization key or name filters that include children into
 * child-organization filter strings.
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
	public class TraxOrganizationSearchViewList : IViewBaseClass, IViewList
	{
		private string _txtsearch = "";
		
		/// <summary>
		/// Builds a new read-only wrapper on each access, so it always reads the table as left by
		/// the latest fill.
		/// </summary>
		public IList<TraxOrganizationSearchViewRow> Rows
		{
			get { return new TypedReadOnlyTableWrapper(this);	}
		}
		
		#region Row Dereference
		/// <summary>
		/// Throws ArgumentOutOfRangeException for any index outside 0 to Count-1. Each call wraps
		/// the DataRow in a fresh row object.
		/// </summary>
		public TraxOrganizationSearchViewRow this[int index]
		{
			get { if (0 <= index && index < DataTable.Rows.Count) return new  TraxOrganizationSearchViewRow(this, DataTable.Rows[index]); 
				  else throw new System.ArgumentOutOfRangeException(); }
		}
		#endregion
		
		#region constructors
		/// <summary>
		/// The chained constructor finishes all registration before AllowCreate is assigned.
		/// </summary>
		public TraxOrganizationSearchViewList(string txtSearch, bool allowCreate)
			: this(txtSearch)
		{
			base.AllowCreate = allowCreate;
		}
		
		public TraxOrganizationSearchViewList(string txtSearch) : base("Incident", "TraxOrganizationSearchViewList", TraxOrganizationSearchViewRow.C_OrganizationPK, "TraxOrganizationSearchViewRow")
		{			
			IdentityColumn = 	TraxOrganizationSearchViewRow.C_PK ;			
			_txtsearch = txtSearch;			
			// Display labels keyed by row column name.
			TableFields = new Dictionary<string,string>();
			TableFields.Add( TraxOrganizationSearchViewRow.C_PK , "PK") ;
			TableFields.Add( TraxOrganizationSearchViewRow.C_SCORE , "Score") ;
			TableFields.Add( TraxOrganizationSearchViewRow.C_OrganizationPK , "Organization PK") ;
			TableFields.Add( TraxOrganizationSearchViewRow.C_OrganizationName , "Organization Name") ;
			TableFields.Add( TraxOrganizationSearchViewRow.C_OrganizationIdentityCode , "Organization Identity Code") ;
			TableFields.Add( TraxOrganizationSearchViewRow.C_ORGANIZATIONTYPECODE , "Organization Type Code") ;
			TableFields.Add( TraxOrganizationSearchViewRow.C_ORGANIZATIONTYPE , "Organization Type") ;
			TableFields.Add( TraxOrganizationSearchViewRow.C_ORGANIZATIONSTATECODE , "Organization State Code") ;
			TableFields.Add( TraxOrganizationSearchViewRow.C_StateTerritory , "Organization State") ;
			
			// Name, identity code, type and state make up the default column set.
			DefaultColumns.Add( TraxOrganizationSearchViewRow.C_OrganizationName );
			DefaultColumns.Add( TraxOrganizationSearchViewRow.C_OrganizationIdentityCode );
			DefaultColumns.Add( TraxOrganizationSearchViewRow.C_ORGANIZATIONTYPE );
			DefaultColumns.Add( TraxOrganizationSearchViewRow.C_StateTerritory );

			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.TraxIDCol, TraxOrganizationSearchViewRow.C_PK  );
			// Score has no source table or column.
			TableFieldNamesAdd(null, null, TraxOrganizationSearchViewRow.C_SCORE  );
			// OrganizationPK is mapped to the same TraxOrganization ID column as PK.
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.TraxIDCol, TraxOrganizationSearchViewRow.C_OrganizationPK  );
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.NameCol, TraxOrganizationSearchViewRow.C_OrganizationName  );
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.IdentityCodeCol, TraxOrganizationSearchViewRow.C_OrganizationIdentityCode  );
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.TypeCodeCol, TraxOrganizationSearchViewRow.C_ORGANIZATIONTYPECODE  );
			// Both OrganizationType and StateTerritory map to the Reference table's description
			// column, while their code columns come from TraxOrganization.
			TableFieldNamesAdd("Reference", ReferenceTable.DescriptionCol, TraxOrganizationSearchViewRow.C_ORGANIZATIONTYPE  );
			TableFieldNamesAdd("TraxOrganization", TraxOrganizationTable.StateTerritoryCodeCol, TraxOrganizationSearchViewRow.C_ORGANIZATIONSTATECODE  );
			TableFieldNamesAdd("Reference", ReferenceTable.DescriptionCol, TraxOrganizationSearchViewRow.C_StateTerritory  );


			  // Key and score columns get number filters and text columns get like/in filters. The
			  // extra true on the OrganizationPK and OrganizationName filters marks the two fields
			  // that OverrideFilter handles when children are included.
			  AddFilterNumber(TraxOrganizationSearchViewRow.C_PK, "0") ;
			  AddFilterNumber(TraxResourceSearchViewRow.C_SCORE, null) ;
			  AddFilterNumber(TraxOrganizationSearchViewRow.C_OrganizationPK, "", true) ;
			  AddFilterLikeIn(TraxOrganizationSearchViewRow.C_OrganizationName, "", true) ;
			  AddFilterLikeIn(TraxOrganizationSearchViewRow.C_OrganizationIdentityCode, "") ;
			  AddFilterLikeIn(TraxOrganizationSearchViewRow.C_ORGANIZATIONTYPECODE, "") ;
			  AddFilterLikeIn(TraxOrganizationSearchViewRow.C_ORGANIZATIONTYPE, "") ;
			  AddFilterLikeIn(TraxOrganizationSearchViewRow.C_ORGANIZATIONSTATECODE, "") ;
			  AddFilterLikeIn(TraxOrganizationSearchViewRow.C_StateTerritory, "") ;
		
			 // Called after every label, mapping and filter above is in place.
			 PostConstructor();
		}		
		#endregion
		
		/// <summary>
		/// After Recycle, fills DataTable from the stored procedure. The only values sent are the
		/// constructor's search text and this user ID.
		/// </summary>
		public override void Fill(IFilterData[] filters,	ISort[] sort, int UserID, IEnumerable<string> columns = null)
		{
			Recycle();
			
			
			SqlParameter[] parameters = new SqlParameter[] { 
			new SqlParameter("@String",_txtsearch ), new SqlParameter("@UserID",UserID ) };			
			FillByStoredProcedure("usp_query_OrganizationSearch", parameters);
		}
		
		/// <summary>
		/// Repeats the Recycle and stored-procedure fill, then collects the first column of each
		/// result row as a string, in the order returned. The list is empty when the search finds
		/// nothing.
		/// </summary>
		public List<string> Fill(string field, int userID, string startsWith)
		{
			List<string> returnList = new List<string>();
			Recycle();
			SqlParameter[] parameters = new SqlParameter[] { 
			new SqlParameter("@String", _txtsearch),  new SqlParameter("@UserID", userID) };
			FillByStoredProcedure("usp_query_OrganizationSearch", parameters);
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
		/// Every field gets null.
		/// </summary>
		protected override string CustomSelection(	string field)
		{
			return null;		
		}
		
		/// <summary>
		/// Always null.
		/// </summary>
		protected override string BuildFromSelectionString()
		{
			return null;
		}
		
		/// <summary>
		/// Produces a filter string only when the filter is non-null, has IncludeChildren set, and
		/// its field is OrganizationPK or OrganizationName; every other case returns null. The
		/// organization view's PK column is used for a key filter and its Name column for a name
		/// filter. Both cases pass this view's OrganizationPK column as the second argument.
		/// </summary>
		protected override string OverrideFilter(IFilterData f, int parmfiltercount)
		{ 
			string rstring = null;
			if (f != null) 
			{ 
				if (f.IncludeChildren) 
				{
					if ( f.Field == TraxOrganizationSearchViewRow.C_OrganizationPK ) 
					{
						rstring = BuildOrgChildrenFilterString(TraxOrganizationViewList2Row.C_PK, TraxOrganizationSearchViewRow.C_OrganizationPK, f, parmfiltercount);
					}
					else
					if ( f.Field == TraxOrganizationSearchViewRow.C_OrganizationName ) 
					{
						rstring = BuildOrgChildrenFilterString(TraxOrganizationViewList2Row.C_Name, TraxOrganizationSearchViewRow.C_OrganizationPK, f, parmfiltercount);
					}
				}
			}		
			return rstring;
		}

		/// <summary>
		/// Typed list returned by Rows. It leaves range checking to DataTable.Rows instead of
		/// checking the index itself, and its setter calls NotSupported.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxOrganizationSearchViewRow>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table)
			{}
			
			#region Row Dereference
			public override TraxOrganizationSearchViewRow this[int index]
			{
				get { return new TraxOrganizationSearchViewRow(Table, Table.DataTable.Rows[index]); }
				set { NotSupported(); }
			}
			#endregion
		}

	}

}
