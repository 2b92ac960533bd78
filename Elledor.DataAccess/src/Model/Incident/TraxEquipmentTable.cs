using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Xml.Serialization;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Views.Incident;

namespace Elledor.DataAccess.Model.Incident
{
	/// <summary>
	/// Summary description for TraxEquipment.
	/// </summary>
	public partial class TraxEquipmentTable : Table
	{
		/// <summary>
		/// Loads equipment on the incident, or on any incident whose incidentlink parent is it,
		/// that holds every one of the given qualification codes, and then writes each item's
		/// latest assignment into the Assignment column. The select and where texts are built
		/// separately. The incident id is appended as an int, and each qualification code goes
		/// through DataUtility.SqlString.
		/// </summary>
		public void FillWithIncidentEquipmentByQualification( ICollection<string> qualCodes, int incidentID )
		{
			StringBuilder selectQuery = new StringBuilder();
			// The literal '' as Assignment gives the result an empty string column for the loop at
			// the end to write into. Equipment with no match in IncidentAssignmentLatest keeps the
			// empty string.
			selectQuery.Append("Select distinct TraxEquipment.TraxID, TraxEquipment.Description, TraxEquipment.IdentityCode, TraxOrganization.StateTerritoryCode, TraxOrganization.TypeCode, TraxOrganization.IdentityCode as OrgIdentityCode, TraxOrganization.Name, '' as Assignment ");
			selectQuery.Append("FROM TraxEquipment ");
			selectQuery.Append("INNER JOIN TraxOrganization ");
			selectQuery.Append("ON TraxEquipment.OrgTraxID = TraxOrganization.TraxID ");
			selectQuery.Append("INNER JOIN IncidentTrax ");
			selectQuery.Append("ON TraxEquipment.TraxID = IncidentTrax.TraxID ");
			this.SelectCommandText = selectQuery.ToString();
			StringBuilder whereQuery = new StringBuilder(" WHERE ");
			// The subquery covers the incident itself plus its linked child incidents. For
			// incidentID 7 the list is 7 together with every incidentid whose parentincidentid is
			// 7, so equipment on a child incident shows up under the parent.
			whereQuery.Append("IncidentTrax.IncidentID in (select ");
			whereQuery.Append(incidentID);
			whereQuery.Append("union select incidentid from incidentlink where parentincidentid = ");
			whereQuery.Append(incidentID);
			whereQuery.Append(")");
			whereQuery.Append(" AND ");
			whereQuery.Append("TraxEquipment.TraxID IN (SELECT TraxID FROM TraxQualification ");
			whereQuery.Append("WHERE IdentityCode IN(");
			// i counts from 1 so that a comma follows every code except the last. For codes A, B
			// and C the list becomes the three SqlString-quoted values separated by ", ".
			int i = 1;
			foreach ( string qualCode in qualCodes )
			{
				whereQuery.Append( DataUtility.SqlString(qualCode) );
				if ( i < qualCodes.Count ) whereQuery.Append(", ");
				i++;
			}
			// The count(*) equal to the number of codes keeps only TraxIDs that matched every
			// code. With three codes, equipment holding two of them has count 2 and is dropped.
			// This depends on each TraxID and code pair appearing once in TraxQualification and on
			// qualCodes holding no repeats. A repeated code raises the required count above what
			// any TraxID can reach, so nothing would match.
			whereQuery.Append(") group by traxid having count(*) = "+qualCodes.Count+")");
			whereQuery.Append(" ORDER BY TraxEquipment.Description ");
			this.SelectWhereText = whereQuery.ToString();
			Fill();

			// Loads the latest assignments for the same incident id. Only columns are used by
			// position below: column 0 is matched against TraxID and column 1 holds the assignment
			// text.
			IncidentAssignmentLatest iAssign = new IncidentAssignmentLatest();
			iAssign.Fill( incidentID );

			// Rows.Find needs a primary key and throws without one. Setting PrimaryKey on column 0
			// also throws if that column holds duplicate values.
			iAssign.DataTable.PrimaryKey =
				new DataColumn[] { iAssign.DataTable.Columns[0] };

			foreach(DataRow equipRow in this.DataTable.Rows )
			{
				// TraxID must be non-null for the int cast. The assignment is cast with (string),
				// so a DBNull in column 1 would throw rather than leave the empty default.
				DataRow result = iAssign.DataTable.Rows.Find( (int)equipRow["TraxID"] );
				if ( result != null )
					equipRow["Assignment"] = (string)result[1];
			}
		}

		/// <summary>
		/// Fills the table with equipment belonging to the specified organization.
		/// </summary>
		/// <param name="orgTraxID">The trax identifier for the organization.</param>
		public void FillByOrgTraxID( int orgTraxID )
		{
			Clear( false );

			// AddSelectParameter supplies the value when Fill runs, and AppendClause writes only
			// the parameter's comparison into the WHERE text.
			Parameter param = new Parameter( OrgTraxIDCol, orgTraxID );
			AddSelectParameter(param);
			this.SelectWhereText = new StringBuilder( " WHERE ", 32 ).AppendClause(param).ToString();

			Fill();
		}

		/// <summary>
		/// Fills the table with equipment that matches the identity code of the equipment
		/// and the unique id of the owning organization.
		/// </summary>
		/// <param name="organizaitonStateCode">The organizaiton.</param>
		/// <param name="organizationIdentityCode">The organization identity code.</param>
		/// <param name="organizationTypeCode">The organization type code.</param>
		/// <param name="identityCode">The identity code.</param>
		public void FillByUniqueID( string organizaitonStateCode, string organizationIdentityCode, string organizationTypeCode, string identityCode )
		{
			// The organization lookup runs in this table's Transaction. GetByUniqueID takes the
			// identity code first and the state code second, which is not the order this method
			// receives them in.
			TraxOrganizationTable orgTable = new TraxOrganizationTable() { Transaction = Transaction };
			TraxOrganization org = orgTable.GetByUniqueID( organizationIdentityCode, organizaitonStateCode, organizationTypeCode );
			// When no organization matches, the method neither fills nor clears, so any rows
			// already loaded stay in the table.
			if ( org != null )
			{
				Parameter identityCodeParam = new Parameter( IdentityCodeCol, identityCode );
				Parameter orgTraxIDParam = new Parameter( OrgTraxIDCol, org.TraxID );
				AddSelectParameter(identityCodeParam);
				AddSelectParameter(orgTraxIDParam);
				// Both clauses are joined with AND, so a row must match the identity code and
				// belong to the organization found above.
				this.SelectWhereText = new StringBuilder( " WHERE ", 32 ).AppendClause(identityCodeParam).Append(" AND ").AppendClause(orgTraxIDParam).ToString();

				Fill();
			}
		}

		/// <summary>
		/// Overload keyed directly by the owner's TraxID. It fills through the logical key and
		/// returns the first row, or null when nothing matched.
		/// </summary>
		public TraxEquipment FillByUniqueID( int orgTraxID, string identityCode )
		{
			Clear( false );
			FillByLk( identityCode, orgTraxID );
			return DataTable.Rows.Count > 0 ? this[0] : null;
		}

		/// <summary>
		/// Select the trax equipment row matching the unique id for the row.
		/// </summary>
		/// <param name="orgTraxID"></param>
		/// <param name="identityCode"></param>
		/// <returns></returns>
		public TraxEquipment SelectByUniqueID( int orgTraxID, string identityCode )
		{
			TraxEquipment result = null;
			// Searches only rows already in memory through DataTable.Select, without a database
			// call. The identity code is quoted by SqlString so it reads as a string literal in
			// the filter expression. For owner 12 it filters OrgTraxID = 12 AND IdentityCode = the
			// quoted code.
			DataRow[] rows = this.DataTable.Select( String.Format( "{0} = {1} AND {2} = {3}", TraxEquipment.C_ORGTRAXID, orgTraxID, TraxEquipment.C_IDENTITYCODE, DataUtility.SqlString(identityCode) ) );
			// Null comes back both when nothing matches and when several rows match; only a single
			// match yields an instance.
			if ( rows != null && rows.Length == 1 )
				result = new TraxEquipment( this, rows[0] );
			return result;
		}

		/// <summary>
		/// Adds equipment not current present in the database or updates the description
		/// and qualifications of existing equipment.
		/// </summary>
		/// <param name="orgTraxID">The trax id of the owning organization.</param>
		/// <param name="identityCode">The identity code of the equipment.</param>
		/// <param name="description">A description of the equipment.</param>
		/// <param name="quals">A collection of qualfiications that can perform the task.</param>
		/// <returns>
		/// A TraxEquipment instance of the equipment.
		/// </returns>
		public TraxEquipment AddUpdateTraxEquipment(
			string barcodeData,
			int orgTraxID, 
			string identityCode, 
			string make, 
			string model, 
			string description,
			int mfgDate, 
			string type, 
			DateTime inServiceDate, 
			IEnumerable<string> quals,
			bool isMachineRead )
		{
			// Looks the equipment up by its logical key, the identity code within the owning
			// organization. If a row comes back, the first one is used.
			Clear();
			FillByLk( identityCode, orgTraxID );
			TraxEquipment result;
			if ( DataTable.Rows.Count > 0 )
			{
				// Each field below is compared with the incoming value, and IsUpdated is set only
				// on a difference, so an unchanged row is not written back.
				result = this[0]; 

				if ( ! result.Description.DBEquals( description ) )
				{
					result.Description = description;
					result.IsUpdated = true;
				}

				if ( !result.IdentityCode.DBEquals(identityCode) )
				{
					result.IdentityCode = identityCode;
					result.IsUpdated = true;
				}

				if ( result.InServiceDate != inServiceDate )
				{
					result.InServiceDate = inServiceDate;
					result.IsUpdated = true;
				}

				if ( result.MfgDate != mfgDate )
				{
					result.MfgDate = mfgDate;
					result.IsUpdated = true;
				}

				if ( ! result.MfgMake.DBEquals(make) )
				{
					result.MfgMake = make;
					result.IsUpdated = true;
				}

				if ( ! result.Model.DBEquals(model) )
				{
					result.Model = model;
					result.IsUpdated = true;
				}

				if ( ! result.Type.DBEquals(type) )
				{
					result.Type = type;
					result.IsUpdated = true;
				}
			}
			else
			{
				// New equipment takes its TraxID from a fresh Trax record of type Equipment,
				// created in the same transaction. barcodeData and isMachineRead are used only on
				// this path.
				result = AddNewRow();
				result.Description = description;
				result.IdentityCode = identityCode;
				result.InServiceDate = inServiceDate;
				result.IsNew = true;
				result.IsUpdated = true;
				result.MfgDate = mfgDate;
				result.MfgMake = make;
				result.Model = model;
				result.OrgTraxID = orgTraxID;
				result.Type = type;
				result.TraxID = new TraxTable() { Transaction = this.Transaction }.GetNewTrax( TraxType.Equipment, barcodeData, isMachineRead ).TraxID;
			}

			// Update runs for new rows and changed rows only. The qualification step below runs
			// either way.
			if ( result.IsUpdated )
				Update();

			// Qualifications are resolved after the equipment row is written, keyed by
			// result.TraxID. A null quals skips the step entirely, while an empty sequence is
			// still passed on.
			if ( quals != null )
				new TraxQualificationTable(){ Transaction = this.Transaction }.ResolveTraxQualifications( result.TraxID, quals );

			return result;
		}

        /// <summary>
        /// Fills the TraxEquipment table with rows using a sql 'IN' condition
        /// to query on the primary key field.
        /// </summary>
        /// <param name="TraxIDs">And array of integers to compare that field against.</param>
		public void FillByPk(int[] TraxIDs )
		{
			// An empty array skips the query and leaves the table as it is. Otherwise the ids
			// become an IN list built by ArrayToSQLInString and placed after the TraxID column
			// name.
			if ( TraxIDs.Length > 0 )
			{
				this.SelectWhereText = String.Format(" WHERE {0} {1}", TraxEquipment.C_TRAXID, DataUtility.ArrayToSQLInString<int>(TraxIDs ));
				Fill();
			}
		}

        /// <summary>
        /// Fills a TraxEquipment instance with a single row of data from the database
        /// or returns a TraxEquipment instance if one exists already.
        /// </summary>
        /// <param name="traxID"></param>
        /// <returns></returns>
		public TraxEquipment FillByPk( int traxID, bool clearTable )
        {
            // Records the row count before filling so that the returned row is the first one this
            // fill added. Example: with 4 rows present and one found, the count becomes 5 and
            // this[4] is returned. If nothing is found the count stays 4 and the result is null.
            Clear(clearTable);
            int oldCount = this.DataTable.Rows.Count;
			FillByPk(traxID);
            return DataTable.Rows.Count > oldCount ? this[oldCount] : null;
        }

		/// <summary>
		/// Works in two steps. TraxIDsByIncidentView yields the equipment Trax ids for the
		/// incident, and those ids are then loaded by primary key. With no ids, FillByPk is never
		/// called and the table keeps its current rows.
		/// </summary>
		public void FillByIncident( int incidentID )
		{
			// Get all Trax for the Incident
			var tbl = new TraxIDsByIncidentView();
			tbl.Transaction = Transaction;
			tbl.Fill(incidentID, Enum_ReferenceTraxType.Equipment);
			if(tbl.DataTable.Rows.Count > 0)
			{
				var traxIDs = new List<int>();
				foreach (DataRow row in tbl.DataTable.Rows)
					traxIDs.Add(DataUtility.ReadInt32(row[Trax.C_TRAXID]));

				if(traxIDs.Count>0) FillByPk(traxIDs.ToArray());
			}
		}
		/// <summary>
		/// Performs the same two steps as FillByIncident, with the same view and the same trax
		/// type.
		/// </summary>
		public void FillEquipmentByIncident( int incidentID )
		{
			// Get all Trax for the Incident
			var tbl = new TraxIDsByIncidentView();
			tbl.Transaction = Transaction;
			tbl.Fill(incidentID, Enum_ReferenceTraxType.Equipment);
			if(tbl.DataTable.Rows.Count > 0)
			{
				var traxIDs = new List<int>();
				foreach (DataRow row in tbl.DataTable.Rows)
					traxIDs.Add(DataUtility.ReadInt32(row[Trax.C_TRAXID]));

				if(traxIDs.Count>0) FillByPk(traxIDs.ToArray());
			}
		}

        /// <summary>
        /// Replaces the whole select command, not just the where text, with a join to IncidentTrax
        /// that adds its IncidentTraxID column to the result. The result is then limited to the one
        /// given IncidentTrax id.
        /// </summary>
        public void FillWithIncidentEquipment(int incidentTraxID)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT TraxEquipment.TraxID, TraxEquipment.IdentityCode, TraxEquipment.MfgMake, ");
            query.Append("TraxEquipment.Model, TraxEquipment.Description, TraxEquipment.MfgDate, ");
            query.Append("TraxEquipment.Type, TraxEquipment.InServiceDate, TraxEquipment.OrgTraxID, TraxEquipment.RowID, TraxEquipment.RowCreated, ");
            query.Append("TraxEquipment.RowVersion, TraxEquipment.RowStatus, IncidentTrax.IncidentTraxID ");
            query.Append("FROM TraxEquipment ");
            query.Append("INNER JOIN IncidentTrax ");
            query.Append("ON TraxEquipment.TraxID = IncidentTrax.TraxID");

            // The parameter is built with an explicit type and name because IncidentTraxID is not
            // one of this table's columns. Its Clause supplies the comparison text.
            Parameter param = new Parameter(IncidentTrax.C_INCIDENTTRAXID, Parameter.DataType.Int32, incidentTraxID, "@IncidentTraxID");
            AddSelectParameter(param);
            query.Append(" WHERE ");
            query.Append(param.Clause);
            
            SelectCommandText = query.ToString();
            Fill();
        }

		public void FillSorted(string sortColumn, bool isAscendingOrder)
		{
			// sortColumn is matched case-insensitively against the known column names, and the
			// stored key is used, so only a real column name reaches the ORDER BY. An unknown or
			// null name falls back to TraxID. For example, "description" with true orders by the
			// Description key ascending.
			string orderColumn = TraxEquipment.C_TRAXID;
			foreach (string name in ColumnsDict.Keys)
				if (String.Equals(name, sortColumn, StringComparison.OrdinalIgnoreCase)) orderColumn = name;
			// The text goes into SelectWhereText, so it follows the base select with no WHERE and
			// replaces any earlier where text.
			SelectWhereText = new StringBuilder(48).Append(" order by ").Append(orderColumn).Append(' ').Append(isAscendingOrder ? "asc" : "desc").ToString();
			Fill();
		}

        /// <summary>
        /// Static counterpart of AddUpdateTraxEquipment that works on the TraxEquipmentTable taken
        /// from the TableCache instead of on this instance. It throws when the identity code
        /// matches more than one row, whereas AddUpdateTraxEquipment takes the first. It never
        /// resolves qualifications.
        /// </summary>
        public static TraxEquipment GetOrCreateEquipment(int organizationTraxID, string identityCode, string description, string make, string model, string type, int? dateOfManufacture, DateTime? dateInService, bool isMachineRead, string sourceData, TableCache tc)
        {
            if (tc == null) throw new ArgumentNullException("tc");

            var table = tc.GetTable<TraxEquipmentTable>(true);

            table.FillByLk(identityCode, organizationTraxID);

            int rowCount = table.DataTable.Rows.Count;
            if (rowCount > 1)
            {
                throw new ArgumentException(String.Format("The identity code '{0}' is not unique within the organization.",
                    identityCode));
            }

            TraxEquipment equiment;
            Trax newTrax;

            if (rowCount == 1)
            {
                equiment = table[0];
                // The identity code is not compared because the row was found by it. Every other
                // field sets IsUpdated only when it differs.
                if (!equiment.Description.DBEquals(description))
                {
                    equiment.Description = description;
                    equiment.IsUpdated = true;
                }

                // A null dateInService is written as DateTime.MinValue. A null dateOfManufacture
                // below is written as Int32.MinValue in the same way.
                if (equiment.InServiceDate != dateInService)
                {
                    equiment.InServiceDate = dateInService.HasValue ? dateInService.Value : DateTime.MinValue;
                    equiment.IsUpdated = true;
                }

                if (equiment.MfgDate != dateOfManufacture)
                {
                    equiment.MfgDate = dateOfManufacture.HasValue ? dateOfManufacture.Value : Int32.MinValue;
                    equiment.IsUpdated = true;
                }

                if (!equiment.MfgMake.DBEquals(make))
                {
                    equiment.MfgMake = make;
                    equiment.IsUpdated = true;
                }

                if (!equiment.Model.DBEquals(model))
                {
                    equiment.Model = model;
                    equiment.IsUpdated = true;
                }

                if (!equiment.Type.DBEquals(type))
                {
                    equiment.Type = type;
                    equiment.IsUpdated = true;
                }
            }
            else
            {
                // The Trax id is allocated from the cache's TraxTable before the row is added.
                // Dates are set only when supplied, so a null one leaves the new row's column as
                // DBNull.
                newTrax = tc.GetTable<TraxTable>(false).GetNewTrax(TraxType.Equipment, sourceData, isMachineRead);

                equiment = table.AddNewRow();
                equiment.Description = description;
                equiment.IdentityCode = identityCode;
                equiment.IsNew = true;
                equiment.IsUpdated = true;
                equiment.MfgMake = make;
                equiment.Model = model;
                equiment.OrgTraxID = organizationTraxID;
                equiment.TraxID = newTrax.TraxID;
                equiment.Type = type;

                if (dateInService.HasValue)
                    equiment.InServiceDate = dateInService.Value;
                if (dateOfManufacture.HasValue)
                    equiment.MfgDate = dateOfManufacture.Value;
            }

            // Update is called on the cached table that holds the row, not on this instance.
            if (equiment.IsUpdated)
                table.Update();

            return equiment;
        }
		
		public void FillByIncidentAssignment(int incidentId, int assignmentTraxId)
		{
			// Replaces the select command with a three-table join and formats both ids straight
			// into the text; {0} is incidentId and {1} is assignmentTraxId. It returns
			// TraxEquipment columns for equipment linked to the incident through an
			// IncidentAssignment with the given assignment Trax id.
			SelectCommandText = string.Format(
@"select e.* from TraxEquipment e
             inner join IncidentTrax it on e.TraxID = it.TraxID
             inner join IncidentAssignment ia on it.IncidentAssignmentID = ia.IncidentAssignmentID
             where ia.AssignmentTraxID = {1} and it.IncidentId = {0}",
			incidentId, assignmentTraxId);
			Fill();
		}
	}

}

#region GENERATED CODE:  DO NOT MODIFY

namespace Elledor.DataAccess.Model.Incident
{
	public partial class TraxEquipmentTable
	{
		#region Constant Declartion

		#region Private Constant Declarations
	
		private static readonly string _model = "Incident";
		private static readonly string _tableName = "TraxEquipment";
		private static readonly string _identityColumn = "";
		/// <summary>
		/// TraxID alone is the key, and it is also the only column in the WHERE of the update and
		/// delete texts.
		/// </summary>
		private static readonly string[] _primaryKeyColumns = { TraxEquipment.C_TRAXID };

		/// <summary>
		/// Each Column pairs a column name with its type name and the @-prefixed parameter name
		/// that the insert, update and delete texts refer to.
		/// </summary>
		internal static readonly Column TraxIDCol = new Column( TraxEquipment.C_TRAXID, "Int32", "@"+TraxEquipment.C_TRAXID, false, 0, false);
		internal static readonly Column IdentityCodeCol = new Column( TraxEquipment.C_IDENTITYCODE, "String", "@"+TraxEquipment.C_IDENTITYCODE, false, 15, true);
		internal static readonly Column MfgMakeCol = new Column( TraxEquipment.C_MFGMAKE, "String", "@"+TraxEquipment.C_MFGMAKE, true, 25, true);
		internal static readonly Column ModelCol = new Column( TraxEquipment.C_MODEL, "String", "@"+TraxEquipment.C_MODEL, true, 25, true);
		internal static readonly Column DescriptionCol = new Column( TraxEquipment.C_DESCRIPTION, "String", "@"+TraxEquipment.C_DESCRIPTION, false, 25, true);
		internal static readonly Column MfgDateCol = new Column( TraxEquipment.C_MFGDATE, "Int32", "@"+TraxEquipment.C_MFGDATE, true, 0, true);
		internal static readonly Column TypeCol = new Column( TraxEquipment.C_TYPE, "String", "@"+TraxEquipment.C_TYPE, true, 15, true);
		internal static readonly Column InServiceDateCol = new Column( TraxEquipment.C_INSERVICEDATE, "DateTime", "@"+TraxEquipment.C_INSERVICEDATE, true, 0, true);
		internal static readonly Column OrgTraxIDCol = new Column( TraxEquipment.C_ORGTRAXID, "Int32", "@"+TraxEquipment.C_ORGTRAXID, true, 0, false);
		internal static readonly Column RowIDCol = new Column( TraxEquipment.C_ROWID, "Guid", "@"+TraxEquipment.C_ROWID, false, 0, false);
		internal static readonly Column RowCreatedCol = new Column( TraxEquipment.C_ROWCREATED, "DateTime", "@"+TraxEquipment.C_ROWCREATED, false, 0, true);
		internal static readonly Column RowVersionCol = new Column( TraxEquipment.C_ROWVERSION, "DateTime", "@"+TraxEquipment.C_ROWVERSION, false, 0, true);
		internal static readonly Column RowStatusCol = new Column( TraxEquipment.C_ROWSTATUS, "String", "@"+TraxEquipment.C_ROWSTATUS, false, 1, false);

		/// <summary>
		/// Shared by all instances, filled by the static constructor and handed to the base as
		/// Columns. It uses the default case-sensitive comparer, which is why FillSorted loops over
		/// the keys instead of indexing.
		/// </summary>
		internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

		/// <summary>
		/// Lists the thirteen columns in the same order as ColumnIndex and as the DataColumns added
		/// in the constructor. Fill methods append their where text after this select.
		/// </summary>
		private static readonly string _selectCommandText = "SELECT "+TraxEquipment.C_TRAXID+", "+TraxEquipment.C_IDENTITYCODE+", "+TraxEquipment.C_MFGMAKE+", "+TraxEquipment.C_MODEL+", "+TraxEquipment.C_DESCRIPTION+", "+TraxEquipment.C_MFGDATE+", "+TraxEquipment.C_TYPE+", "+TraxEquipment.C_INSERVICEDATE+", "+TraxEquipment.C_ORGTRAXID+", "+TraxEquipment.C_ROWID+", "+TraxEquipment.C_ROWCREATED+", "+TraxEquipment.C_ROWVERSION+", "+TraxEquipment.C_ROWSTATUS+" FROM TraxEquipment";
		private static readonly string _insertCommandText = "INSERT INTO TraxEquipment("+TraxEquipment.C_TRAXID+", "+TraxEquipment.C_IDENTITYCODE+", "+TraxEquipment.C_MFGMAKE+", "+TraxEquipment.C_MODEL+", "+TraxEquipment.C_DESCRIPTION+", "+TraxEquipment.C_MFGDATE+", "+TraxEquipment.C_TYPE+", "+TraxEquipment.C_INSERVICEDATE+", "+TraxEquipment.C_ORGTRAXID+", "+TraxEquipment.C_ROWID+", "+TraxEquipment.C_ROWCREATED+", "+TraxEquipment.C_ROWVERSION+", "+TraxEquipment.C_ROWSTATUS+") VALUES (@"+TraxEquipment.C_TRAXID+", @"+TraxEquipment.C_IDENTITYCODE+", @"+TraxEquipment.C_MFGMAKE+", @"+TraxEquipment.C_MODEL+", @"+TraxEquipment.C_DESCRIPTION+", @"+TraxEquipment.C_MFGDATE+", @"+TraxEquipment.C_TYPE+", @"+TraxEquipment.C_INSERVICEDATE+", @"+TraxEquipment.C_ORGTRAXID+", @"+TraxEquipment.C_ROWID+", @"+TraxEquipment.C_ROWCREATED+", @"+TraxEquipment.C_ROWVERSION+", @"+TraxEquipment.C_ROWSTATUS+")";
		/// <summary>
		/// Every column except TraxID is set, and the row is found by TraxID, so an update never
		/// changes TraxID.
		/// </summary>
		private static readonly string _updateCommandText = "UPDATE TraxEquipment SET "+TraxEquipment.C_IDENTITYCODE+" = @"+TraxEquipment.C_IDENTITYCODE+", "+TraxEquipment.C_MFGMAKE+" = @"+TraxEquipment.C_MFGMAKE+", "+TraxEquipment.C_MODEL+" = @"+TraxEquipment.C_MODEL+", "+TraxEquipment.C_DESCRIPTION+" = @"+TraxEquipment.C_DESCRIPTION+", "+TraxEquipment.C_MFGDATE+" = @"+TraxEquipment.C_MFGDATE+", "+TraxEquipment.C_TYPE+" = @"+TraxEquipment.C_TYPE+", "+TraxEquipment.C_INSERVICEDATE+" = @"+TraxEquipment.C_INSERVICEDATE+", "+TraxEquipment.C_ORGTRAXID+" = @"+TraxEquipment.C_ORGTRAXID+", "+TraxEquipment.C_ROWID+" = @"+TraxEquipment.C_ROWID+", "+TraxEquipment.C_ROWCREATED+" = @"+TraxEquipment.C_ROWCREATED+", "+TraxEquipment.C_ROWVERSION+" = @"+TraxEquipment.C_ROWVERSION+", "+TraxEquipment.C_ROWSTATUS+" = @"+TraxEquipment.C_ROWSTATUS+" WHERE "+TraxEquipment.C_TRAXID+" = @"+TraxEquipment.C_TRAXID+"";
		private static readonly string _deleteCommandText = "DELETE FROM TraxEquipment WHERE "+TraxEquipment.C_TRAXID+" = @"+TraxEquipment.C_TRAXID+"";		
		#endregion

		/// <summary>
		/// The values 0 to 12 line up with the order of the DataColumns added in the instance
		/// constructor.
		/// </summary>
		public enum ColumnIndex
		{
			//WARNING: This emum has columns added and removed based on the DDL of this 
			//table. Do not add or remove items from this enumeration
			TraxID,
			IdentityCode,
			MfgMake,
			Model,
			Description,
			MfgDate,
			Type,
			InServiceDate,
			OrgTraxID,
			RowID,
			RowCreated,
			RowVersion,
			RowStatus,
		}

		#endregion

		#region Collection Class

		/// <summary>
		/// Returns null for an unknown name instead of throwing, because TryGetValue leaves the out
		/// value at its default. The lookup is case-sensitive.
		/// </summary>
		public static Column GetColumn(string name)
		{
			Column result;
			ColumnsDict.TryGetValue(name, out result);
			return result;
		}

		#region Constructor

		/// <summary>
		/// The static field initializers run before this body, so every Column instance exists when
		/// it is placed in the dictionary.
		/// </summary>
		static TraxEquipmentTable()
		{
			ColumnsDict[TraxEquipment.C_TRAXID] = TraxIDCol;
			ColumnsDict[TraxEquipment.C_IDENTITYCODE] = IdentityCodeCol;
			ColumnsDict[TraxEquipment.C_MFGMAKE] = MfgMakeCol;
			ColumnsDict[TraxEquipment.C_MODEL] = ModelCol;
			ColumnsDict[TraxEquipment.C_DESCRIPTION] = DescriptionCol;
			ColumnsDict[TraxEquipment.C_MFGDATE] = MfgDateCol;
			ColumnsDict[TraxEquipment.C_TYPE] = TypeCol;
			ColumnsDict[TraxEquipment.C_INSERVICEDATE] = InServiceDateCol;
			ColumnsDict[TraxEquipment.C_ORGTRAXID] = OrgTraxIDCol;
			ColumnsDict[TraxEquipment.C_ROWID] = RowIDCol;
			ColumnsDict[TraxEquipment.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[TraxEquipment.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[TraxEquipment.C_ROWSTATUS] = RowStatusCol;
		}

		/// <summary>
		/// Instantiates a new, empty instance of the TraxEquipment class.
		/// </summary>
		public TraxEquipmentTable()
			: base(_model, _tableName)
		{
			// Wires the static command texts and the column map into the base, then builds the
			// DataTable columns in select order. The three DateTime columns use
			// DataSetDateTime.Utc, so their values are held as UTC.
			base.IdentityColumn = _identityColumn;
			base.PrimaryKeyColumns = _primaryKeyColumns;
			base.Columns = ColumnsDict;
			base.SelectCommandText = _selectCommandText;
			base.InsertCommandText = _insertCommandText;
			base.UpdateCommandText = _updateCommandText;
			base.DeleteCommandText = _deleteCommandText;
			
			_table.Columns.Add(new DataColumn(TraxEquipment.C_TRAXID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(TraxEquipment.C_IDENTITYCODE, typeof(String)));
			_table.Columns.Add(new DataColumn(TraxEquipment.C_MFGMAKE, typeof(String)));
			_table.Columns.Add(new DataColumn(TraxEquipment.C_MODEL, typeof(String)));
			_table.Columns.Add(new DataColumn(TraxEquipment.C_DESCRIPTION, typeof(String)));
			_table.Columns.Add(new DataColumn(TraxEquipment.C_MFGDATE, typeof(Int32)));
			_table.Columns.Add(new DataColumn(TraxEquipment.C_TYPE, typeof(String)));
			_table.Columns.Add(new DataColumn(TraxEquipment.C_INSERVICEDATE, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(TraxEquipment.C_ORGTRAXID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(TraxEquipment.C_ROWID, typeof(Guid)));
			_table.Columns.Add(new DataColumn(TraxEquipment.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(TraxEquipment.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(TraxEquipment.C_ROWSTATUS, typeof(String)));
		}

		/// <summary>
		/// Creates a new TraxEquipment row in the table.
		/// </summary>
		/// <returns>A new TraxEquipment row.</returns>
		public TraxEquipment NewRow()
		{
			// The DataRow is created detached and is not part of the table until it is added,
			// which AddNewRow does.
			DataRow row = _table.NewRow();
			TraxEquipment result = new TraxEquipment(this, row);
			return result;
		}

		/// <summary>
		/// Creates a new TraxEquipment row in the table and adds it to the TraxEquipment collection.
		/// </summary>
		/// <returns>A new TraxEquipment row.</returns>
		public TraxEquipment AddNewRow()
		{
			TraxEquipment result = this.NewRow();
			Add(result);
			return result;
		}

		/// <summary>
		/// Gets the TraxEquipment row at the specified index.
		/// </summary>
		/// <value>TraxEquipment row at the specified index</value>
		public TraxEquipment this[int idx]
		{
			get
			{
				// Each access builds a new wrapper over the same DataRow. An index outside the
				// rows throws IndexOutOfRangeException.
				DataRow row = DataTable.Rows[idx];
				TraxEquipment result = new TraxEquipment( this, row );
				return result;
			}
		}

		public TraxEquipment SelectByPk( int TraxID )
		{
			TraxEquipment result = null;
			// Filters in memory with the id written as a quoted literal in the expression. It
			// returns null unless exactly one row matches.
			DataRow[] rows = this.DataTable.Select( String.Format( "TraxID = '{0}'", TraxID ) );
			if ( rows != null && rows.Length == 1 )
				result = new TraxEquipment( this, rows[0] );
			return result;
		}

		/// <summary>
		/// Parameters are added in the order of the placeholders in the insert text, which matters
		/// for providers that bind by position.
		/// </summary>
		protected override void AddInsertParameters( DbCommand command, DbConnection conn)
		{
			AddParameter( command, TraxIDCol );
			AddParameter( command, IdentityCodeCol );
			AddParameter( command, MfgMakeCol );
			AddParameter( command, ModelCol );
			AddParameter( command, DescriptionCol );
			AddParameter( command, MfgDateCol );
			AddParameter( command, TypeCol );
			AddParameter( command, InServiceDateCol );
			AddParameter( command, OrgTraxIDCol );
			AddParameter( command, RowIDCol );
			AddParameter( command, RowCreatedCol );
			AddParameter( command, RowVersionCol );
			AddParameter( command, RowStatusCol );
		}

		protected override void AddUpdateParameters( DbCommand command, DbConnection conn)
		{
			// TraxID comes last here to match where its placeholder sits in the WHERE of the
			// update text.
			AddParameter( command, IdentityCodeCol );
			AddParameter( command, MfgMakeCol );
			AddParameter( command, ModelCol );
			AddParameter( command, DescriptionCol );
			AddParameter( command, MfgDateCol );
			AddParameter( command, TypeCol );
			AddParameter( command, InServiceDateCol );
			AddParameter( command, OrgTraxIDCol );
			AddParameter( command, RowIDCol );
			AddParameter( command, RowCreatedCol );
			AddParameter( command, RowVersionCol );
			AddParameter( command, RowStatusCol );
			AddParameter( command, TraxIDCol );
		}

		protected override void AddDeleteParameters( DbCommand command, DbConnection conn)
		{
			AddParameter( command, TraxIDCol );
		}

        /// <summary>
        /// Read-only list view whose indexer wraps the current DataRow at that index on every read;
        /// the setter calls NotSupported.
        /// </summary>
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxEquipment>
        {
            public TypedReadOnlyTableWrapper(Table table) : base(table)
            {
            }

            public override TraxEquipment this[int index]
            {
                get
                {
                    return new TraxEquipment(Table, Table.DataTable.Rows[index]);
                }
                set
                {
                    NotSupported();
                }
            }
        }

        public IList<TraxEquipment> Rows
        {
            get
            {
                // A new wrapper is made on each get. It reads the live DataTable, so it reflects
                // later fills rather than a snapshot.
                return new TypedReadOnlyTableWrapper(this);
            }
        }

        #endregion

        #endregion

        #region Fill Methods

        /// <summary>
        /// Filters the base select by TraxID through a parameter. FillByPk(int, bool) builds on
        /// this.
        /// </summary>
        public void FillByPk(int TraxID)
        {
        	Parameter param = new Parameter(TraxIDCol, TraxID);
        	AddSelectParameter(param);
        
            this.SelectWhereText = " WHERE " + param.Clause;

            Fill();
        }


        #endregion
        #region Relation Methods

        public override Relation[] ForeignRelations
        {
			get
			{
				// A new array and a new TraxOrganizationTable are created on every get. The
				// relation links OrgTraxID to TraxOrganization's TraxID, to-one.
				return new Relation[] {
				new Relation( "FR_TraxEquipment.OrgTraxID.TraxOrganization", new TraxOrganizationTable(), "TraxOrganization", TraxOrganization.C_TRAXID, TableName, TraxEquipment.C_ORGTRAXID, "ToOne", "Foreign" )
	 };
			}
        }

        public override Relation ParentRelation
        {
			get
			{
				// Each equipment row shares its TraxID with one Trax row.
				Relation result = new Relation( "PR_TraxEquipment.TraxID.Trax", new TraxTable(), "Trax", Trax.C_TRAXID, TableName, TraxEquipment.C_TRAXID, "ToOne", "Parent" );
				return result;
			}
        }

        public override Relation[] ChildRelations
        {
            get 
            { 
                // TraxQualification rows refer to equipment by TraxID, many per item. This is the
                // same table AddUpdateTraxEquipment passes qualifications to.
                return new Relation[] { 
                    new Relation ("CR_TraxEquipment.TraxID.TraxQualification", new TraxQualificationTable(), TableName, TraxEquipment.C_TRAXID, "TraxQualification", TraxQualification.C_TRAXID, "ToMany", "Child")
                }; 
            }
        }

		public override Relation LogicalKeyRelation
		{
			get
			{
				// Same link as the foreign relation, which scopes the identity code used by
				// FillByLk and SelectByLk.
				Relation result = new Relation( "LFR_TraxEquipment.OrgTraxID.TraxOrganization", new TraxOrganizationTable(), "TraxOrganization", TraxOrganization.C_TRAXID, TableName, TraxEquipment.C_ORGTRAXID, "ToOne", "Foreign" );
				return result;
			}
		}

		public void FillByLk(String IdentityCode, int OrgTraxID)
        {
			// Parameters left over from earlier fills are cleared first. The organization
			// parameter is registered only when OrgTraxID is not Int32.MinValue.
			ClearSelectParameters();			
			Parameter param = new Parameter(IdentityCodeCol, IdentityCode);
			AddSelectParameter( param );

			Parameter orgParam = new Parameter( OrgTraxIDCol, OrgTraxID );
			if ( OrgTraxID != Int32.MinValue )
				AddSelectParameter( orgParam ); 

			SelectWhereText = " WHERE " + param.Clause + " AND " + orgParam.Clause;

            Fill();
        }

		public override void FillByLk( DataRow inRow, object fkValue )
		{
			// Returns without filling when the incoming identity code is DBNull or fkValue is
			// null. Otherwise fkValue must be a boxed int, or the cast throws.
			if ( inRow[TraxEquipment.C_IDENTITYCODE] == DBNull.Value || fkValue == null )
				return;

			FillByLk((string)inRow[TraxEquipment.C_IDENTITYCODE], (int)fkValue);
		}

		public override DataRow SelectByLk( DataRow inRow )
		{
			DataRow result = null;
			DataRow[] rows = null;

			// Uses IS NULL when the incoming row has no organization, because formatting DBNull
			// yields an empty string and would leave the comparison with no right-hand value. Null
			// comes back unless exactly one row matches.
			if ( inRow[TraxEquipment.C_ORGTRAXID] == DBNull.Value )
				rows = this.DataTable.Select( String.Format( "IdentityCode = {0} AND OrgTraxID IS NULL", DataUtility.SqlString( (string)inRow[TraxEquipment.C_IDENTITYCODE], false ) ) );
			else 
				rows = this.DataTable.Select( String.Format( "IdentityCode = {0} AND OrgTraxID = {1}", DataUtility.SqlString( (string)inRow[TraxEquipment.C_IDENTITYCODE], false ), inRow[TraxEquipment.C_ORGTRAXID] ) );
			if ( rows != null && rows.Length == 1 )
				result = rows[0];
			return result;
		}
		#endregion
	}
}

#endregion
