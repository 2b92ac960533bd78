/*
 * Maps the SubscribeTrax table onto an in-memory DataTable. Each row ties an incident device to
 * either a trax or a trax link and carries a SyncDate. Fill methods set select parameters and
 * SelectWhereText and then call Fill. AddSubscription combines FillByUniqueID with AddNewRow or
 * the row just fetched, and writes SyncDate through Update. UpdateDeviceSubscriptions reads
 * SubscribeTraxDeviceView and inserts its rows inside one transaction on a separate table
 * instance. FillByCorrelation turns source rows into local keys through GetDataRowSyncPk before
 * filtering on them. The static Column definitions, SQL texts and DataColumn order all follow
 * ColumnIndex.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;

using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model;
using Elledor.DataAccess.ViewExtension.Incident;

namespace Elledor.DataAccess.Model.Incident
{
	/// <summary>
	/// Represents the SubscribeTrax table in the Incident database on SERVER.
	/// </summary>
	public class SubscribeTraxTable : Table
	{
        /// <summary>
        /// A single ID goes to the parameterized overload. For any other count, including a call
        /// with no arguments, DataUtility.ArrayToSQLInString turns the IDs into SQL text. That text
        /// is placed right after the column name with no operator in between, so it has to carry
        /// the comparison itself. A null array throws NullReferenceException at the Length check.
        /// </summary>
        public void FillByDevice(params int[] incidentDeviceIDs)
        {
            if (1 == incidentDeviceIDs.Length)
            {
                FillByDevice(incidentDeviceIDs[0]);
                return;
            }
            ClearSelectParameters();
            SelectWhereText = string.Format(" WHERE {0} {1}", IncidentDeviceIDCol.Name, DataUtility.ArrayToSQLInString(incidentDeviceIDs));
            Fill();
            return;
        }

        public void FillByDevice(int incidentDeviceID)
        {
            // Only select parameters are cleared here, not the table, unlike FillByTraxID.
            ClearSelectParameters();
            var idpm = new Parameter(IncidentDeviceIDCol, incidentDeviceID);
            AddSelectParameter(idpm);
            SelectWhereText = string.Format(" WHERE {0}", idpm.Clause);
            Fill();
            return;
        }

        /// <summary>
        /// isLink picks the key column that id is matched against: TraxLinkID when true, TraxID
        /// when false. For example, (5, 9, true) filters on IncidentDeviceID 5 and TraxLinkID 9.
        /// </summary>
        public void FillByUniqueID(int incidentDeviceID, int id, bool isLink)
        {
            //Clear all the where parameters
            ClearSelectParameters();

            var clmDeviceID = new Parameter(IncidentDeviceIDCol, incidentDeviceID);
            var clmID = new Parameter((isLink ? TraxLinkIDCol : TraxIDCol), id);
            AddSelectParameter(clmDeviceID);
            AddSelectParameter(clmID);
            string c = clmDeviceID.Clause, t = clmID.Clause;
            // The capacity adds 12 for the length of " where " (7) plus " and " (5), so the
            // builder never has to grow.
            SelectWhereText = new StringBuilder(" where ", c.Length + t.Length + 12).Append(c).Append(" and ").Append(t).ToString();
            Fill();
        }

        public void FillByTraxID(int traxID)
        {
            // Clears the table before filtering, while FillByDevice and FillByUniqueID clear only
            // the select parameters.
            Clear();
            Parameter clmTraxID = new Parameter(TraxIDCol, traxID);
            AddSelectParameter(clmTraxID);
            SelectWhereText = string.Format(" WHERE {0}", clmTraxID.Clause);
            Fill();
        }

        /// <summary>
        /// Gets or creates a subscription keyed on the device plus a trax or a link. The row count
        /// is taken before FillByUniqueID, and any rows beyond it are treated as the fetched match.
        /// If the count is unchanged, a new row gets the device and the ID in the column isLink
        /// chooses; otherwise the row at the old count is used. For example, with 3 rows loaded and
        /// one match found, the count becomes 4 and this[3] is returned.
        /// </summary>
        public SubscribeTrax AddSubscription(int incidentDeviceID, int id, bool isLink, DateTime rowVersion )
        {
            int orgCnt = DataTable.Rows.Count;
            FillByUniqueID(incidentDeviceID, id, isLink);
            SubscribeTrax r;
            if ( DataTable.Rows.Count == orgCnt )
            {
                r = AddNewRow();	//No existing...
                r.IncidentDeviceID = incidentDeviceID;
                if (isLink)
                    r.TraxLinkID = id;
                else r.TraxID = id;
            }
            else
            {
                r = this[orgCnt];
            }
            //Update the SyncDate, which should be same as modified date of the link...
            if (r.SyncDate != rowVersion)
            {
                r.SyncDate = rowVersion;
                Update();
            }

            return r;
        }

        public int[] GetSubscribeTraxIDs()
        {
            // Holds one entry per loaded row, in DataTable order.
            int[] ret = new int[Rows.Count];
            for (int i = 0; i < ret.Length; i++)
                ret[i] = (int)this[i].SubscribeTraxID;
            return ret;
        }

        /// <summary>
        /// Inserts one SubscribeTrax row for every SubscribeTraxDeviceView row for the device and
        /// returns the view's row count. The work goes through a new table instance bound to its
        /// own transaction, so this instance's rows are untouched and either all the inserts commit
        /// or none do. Existing SubscribeTrax rows are not looked up, so every view row becomes an
        /// insert.
        /// </summary>
        public int UpdateDeviceSubscriptions(int incidentDeviceID)
        {
            //-- Step 1: Fill the Subscription View for This device
            var sview = new SubscribeTraxDeviceView();
            sview.FillView(incidentDeviceID);           

            //-- Step 2: Add the subscriptions to Database Table
            var cf = new ConnectionFactory(_model);
            // The connection comes from ConnectionFactory for the Incident model and is handed
            // back in the finally block whatever the outcome.
            var conn = cf.Open();

            var tr = conn.BeginTransaction();
            var tbl = new SubscribeTraxTable();
            tbl.Transaction = tr;
            try
            {
                SubscribeTrax r = null;

                foreach (DataRow row in sview.DataTable.Rows)
                {
                    // These are direct casts: a DBNull or non-int value in either column throws
                    // InvalidCastException, which rolls back the whole batch.
                    int incDevid = (int)row["IncidentDeviceID"];
                    int traxID = (int)row["TraxID"];                    

                    r = tbl.AddNewRow();
                    r.IncidentDeviceID = incDevid;
                    r.TraxID = traxID;
                    // The clock is read once per row, in UTC, to match the column's UTC
                    // DateTimeMode.
                    r.SyncDate = DateTime.UtcNow;
                }

                // One Update writes all the added rows inside the transaction before the commit.
                tbl.Update();
                tr.Commit();
            }
            catch
            {
                // A failure in the loop or in Update rolls back and rethrows the original
                // exception.
                tr.Rollback();
                throw;
            }
            finally
            {
                tr.Dispose();
                tr = null;
                cf.ReturnConnection(conn);
            }
            // The count comes from the view and equals the number of rows inserted once the commit
            // has succeeded.
            return sview.DataTable.Rows.Count;

        } //End UpdateDeviceSubscriptions

        #region Generated Code (Updated to handle Non Common Data Rows

        /// <summary>
        /// correlateRows holds a device row at index 0 and a trax row at 1 or a link row at 2. Both
        /// arrays need at least three elements, or IndexOutOfRangeException is thrown. A missing
        /// device row, or a missing trax and link row together, throws. Each source key is mapped
        /// to this database's key by GetDataRowSyncPk using the related table's name. The results
        /// are written back into ids for the caller and then filter the table.
        /// </summary>
        public override void FillByCorrelation(DataRow[] correlateRows, DataSet inSet, ref int?[] ids)
        {
            if (correlateRows[0] == null || (correlateRows[1] == null && correlateRows[2] == null) )
                throw new Exception("FillByCorrelation Error - Attempt to Correllate null Row!");

            IncidentDeviceTable devTable = new IncidentDeviceTable();
            TraxTable traxTable = new TraxTable();
            TraxLinkTable linkTable = new TraxLinkTable();

            //Incident Device Get the Sync From data Row...
            int devID = (int)correlateRows[0][IncidentDevice.C_INCIDENTDEVICEID];
            // The mapped key is wrapped in a new Nullable, so ids[0] has a value after this line.
            ids[0] = new Nullable<int>(GetDataRowSyncPk(devTable.TableName, devID));

            // When both a trax row and a link row are given, only the trax is mapped.
            if (correlateRows[1] != null)
            {
                int traxID = (int)correlateRows[1][Trax.C_TRAXID];
                ids[1] = new Nullable<int>(GetDataRowSyncPk(traxTable.TableName, traxID));
            }
            else if (correlateRows[2] != null)
            {
                int linkID = (int)correlateRows[2][TraxLink.C_TRAXLINKID];
                ids[2] = new Nullable<int>(GetDataRowSyncPk(linkTable.TableName, linkID));
            }

            if ( !ids[0].HasValue || (!ids[1].HasValue && !ids[2].HasValue ))
                throw new Exception("FillByCorrelation Error - Attempt to Correllate Rows - Not Found!");

            // Clear runs after the lookups, so the table is emptied only once the keys are known.
            Clear();
            Parameter incDevIDParm = new Parameter(IncidentDeviceIDCol, ids[0].Value);
            AddSelectParameter(incDevIDParm);

            // ids[1] is checked first, so a trax key takes precedence over a link key.
            if (ids[1].HasValue) //Attachment Trax
            {
                Parameter traxIDParm = new Parameter(TraxIDCol, ids[1].Value);
                AddSelectParameter(traxIDParm);
                SelectWhereText = " WHERE " + traxIDParm.Clause + " AND " + incDevIDParm.Clause;
            }
            else if ( ids[2].HasValue ) //Attachment Link
            {
                Parameter linkIDParm = new Parameter(TraxLinkIDCol, ids[2].Value);
                AddSelectParameter(linkIDParm);
                SelectWhereText = " WHERE " + linkIDParm.Clause + " AND " + incDevIDParm.Clause;
            }
            Fill();
        }

        /// <summary>
        /// Values follow the select list and DataColumn order, so a member cast to int indexes its
        /// DataColumn.
        /// </summary>
        public enum ColumnIndex
        {
            SubscribeTraxID,
            IncidentDeviceID,
            TraxID,
            TraxLinkID,
            SyncDate,
            RowID,
            RowCreated,
            RowVersion,
            RowStatus
        }

        /// <summary>
        /// Represents the SubscribeTrax table in the Incident database.
        /// </summary>
        private static readonly string _model = "Incident";
        private static readonly string _tableName = "SubscribeTrax";
        /// <summary>
        /// The identity column is left out of the insert text and parameters and is the only key
        /// for update and delete.
        /// </summary>
        private static readonly string _identityColumn = SubscribeTrax.C_SUBSCRIBETRAXID;
        private static readonly string[] _primaryKeyColumns = new string[] { SubscribeTrax.C_SUBSCRIBETRAXID };

        #region Public Columns
        /// <summary>
        /// Each parameter name must match a placeholder in the insert and update texts below.
        /// </summary>
        internal static readonly Column SubscribeTraxIDCol = new Column(SubscribeTrax.C_SUBSCRIBETRAXID, "Int32", "@" + SubscribeTrax.C_SUBSCRIBETRAXID, false, 0, false);
        internal static readonly Column IncidentDeviceIDCol = new Column(SubscribeTrax.C_INCIDENTDEVICEID, "Int32", "@" + SubscribeTrax.C_INCIDENTDEVICEID, false, 0, false);
        internal static readonly Column TraxIDCol = new Column(SubscribeTrax.C_TRAXID, "Int32", "@" + SubscribeTrax.C_TRAXID, true, 0, false); 
        internal static readonly Column TraxLinkIDCol = new Column(SubscribeTrax.C_TRAXLINKID, "Int32", "@" + SubscribeTrax.C_TRAXLINKID, true, 0, false);
        internal static readonly Column SyncDateCol = new Column(SubscribeTrax.C_SYNCDATE, "DateTime", "@" + SubscribeTrax.C_SYNCDATE,false,0,true);
        internal static readonly Column RowIDCol = new Column(SubscribeTrax.C_ROWID, "Guid", "@" + SubscribeTrax.C_ROWID, false, 0, false);
        internal static readonly Column RowCreatedCol = new Column(SubscribeTrax.C_ROWCREATED, "DateTime", "@" + SubscribeTrax.C_ROWCREATED,false,0,true);
        internal static readonly Column RowVersionCol = new Column(SubscribeTrax.C_ROWVERSION, "DateTime", "@" + SubscribeTrax.C_ROWVERSION, false, 0, true);
        internal static readonly Column RowStatusCol = new Column(SubscribeTrax.C_ROWSTATUS, "String", "@" + SubscribeTrax.C_ROWSTATUS, false, 1, false);
        /// <summary>
        /// Filled in the static constructor, after every static field initializer has run.
        /// </summary>
        internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

        static SubscribeTraxTable()
        {
            ColumnsDict[SubscribeTrax.C_SUBSCRIBETRAXID] = SubscribeTraxIDCol;
            ColumnsDict[SubscribeTrax.C_INCIDENTDEVICEID] = IncidentDeviceIDCol;
            ColumnsDict[SubscribeTrax.C_TRAXID] = TraxIDCol;
            ColumnsDict[SubscribeTrax.C_TRAXLINKID] = TraxLinkIDCol;
            ColumnsDict[SubscribeTrax.C_SYNCDATE] = SyncDateCol;
            ColumnsDict[SubscribeTrax.C_ROWID] = RowIDCol;
            ColumnsDict[SubscribeTrax.C_ROWCREATED] = RowCreatedCol;
            ColumnsDict[SubscribeTrax.C_ROWVERSION] = RowVersionCol;
            ColumnsDict[SubscribeTrax.C_ROWSTATUS] = RowStatusCol;
        }

        /// <summary>
        /// Returns the default for an unregistered name instead of throwing, because the
        /// TryGetValue result is ignored.
        /// </summary>
        public static Column GetColumn(string name)
        {
            Column retVal;
            ColumnsDict.TryGetValue(name, out retVal);
            return retVal;
        }
        #endregion

        /// <summary>
        /// Each read builds a new array, with new table instances, for the three to-one relations
        /// from IncidentDeviceID, TraxID and TraxLinkID.
        /// </summary>
        public override Relation[] ForeignRelations
        {
            get
            {
                return new Relation[]
                {
                    new Relation("FR_SubscribeTrax.IncidentDeviceID.IncidentDevice",
                        new IncidentDeviceTable(), "IncidentDevice", IncidentDevice.C_INCIDENTDEVICEID, this.TableName, SubscribeTrax.C_INCIDENTDEVICEID, "ToOne", "Correlation")
                    ,
                    new Relation("FR_SubscribeTrax.TraxID.Trax",
                        new TraxTable(), "Trax", Trax.C_TRAXID, this.TableName, SubscribeTrax.C_TRAXID, "ToOne", "Correlation")
                    ,
                    new Relation("FR_SubscribeTrax.TraxLinkID.TraxLink",
                        new TraxLinkTable(), "TraxLink", TraxLink.C_TRAXLINKID, this.TableName, SubscribeTrax.C_TRAXLINKID, "ToOne", "Correlation")
                };
            }
        }

        /// <summary>
        /// No parent relation and no child relations are declared, so only the foreign relations
        /// above link this table to others.
        /// </summary>
        public override Relation ParentRelation
        {
            get { return null; }
        }

        public override Relation[] ChildRelations
        {
            get
            {
                return new Relation[]
                {
                };
            }
        }

        /// <summary>
        /// The select list order matches ColumnIndex and the constructor's DataColumns. The insert
        /// text omits SubscribeTraxID, which update and delete use only as the WHERE key.
        /// </summary>
        private static readonly string _selectCommandText =
		@"SELECT SubscribeTraxID, IncidentDeviceID, TraxID, TraxLinkID, SyncDate, RowID, RowCreated, RowVersion, RowStatus FROM SubscribeTrax";
		private static readonly string _insertCommandText =
		@"INSERT INTO SubscribeTrax(IncidentDeviceID, TraxID, TraxLinkID, SyncDate, RowID, RowCreated, RowVersion, RowStatus) VALUES (@IncidentDeviceID, @TraxID, @TraxLinkID, @SyncDate, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		private static readonly string _updateCommandText =
		@"UPDATE SubscribeTrax SET IncidentDeviceID = @IncidentDeviceID, TraxID = @TraxID, TraxLinkID = @TraxLinkID, SyncDate = @SyncDate, RowID = @RowID, RowCreated = @RowCreated, "
		+	 @"RowVersion = @RowVersion, RowStatus = @RowStatus WHERE SubscribeTraxID = @SubscribeTraxID"
		;
		private static readonly string _deleteCommandText = @"DELETE FROM SubscribeTrax WHERE SubscribeTraxID = @SubscribeTraxID";

		/// <summary>
		/// Constructor
		/// </summary>        
        public SubscribeTraxTable() : base(_model, _tableName)
		{
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
			Columns = ColumnsDict;
			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;
			// Columns are added in ColumnIndex order.
			_table.Columns.Add(new DataColumn(SubscribeTrax.C_SUBSCRIBETRAXID, typeof(System.Int32)));
			_table.Columns.Add(new DataColumn(SubscribeTrax.C_INCIDENTDEVICEID, typeof(System.Int32)));
			_table.Columns.Add(new DataColumn(SubscribeTrax.C_TRAXID, typeof(System.Int32)));
			_table.Columns.Add(new DataColumn(SubscribeTrax.C_TRAXLINKID, typeof(System.Int32)));
			{
				//The Timezone is forced to be UTC on the fetch operation...
				var snDC = new DataColumn(SubscribeTrax.C_SYNCDATE, typeof(System.DateTime));
				snDC.DateTimeMode = DataSetDateTime.Utc ;
				_table.Columns.Add(snDC);					
			}
			_table.Columns.Add(new DataColumn(SubscribeTrax.C_ROWID, typeof(System.Guid)));
			
			{
				//The Timezone is forced to be UTC on the fetch operation...
				var rwCDC = new DataColumn(SubscribeTrax.C_ROWCREATED, typeof(System.DateTime));
				rwCDC.DateTimeMode = DataSetDateTime.Utc ;
				_table.Columns.Add(rwCDC);					
			}
			
			{
				//The Timezone is forced to be UTC on the fetch operation...
				var vsnCDC = new DataColumn(SubscribeTrax.C_ROWVERSION, typeof(System.DateTime));
				vsnCDC.DateTimeMode = DataSetDateTime.Utc ;
				_table.Columns.Add(vsnCDC);					
			}
			
			_table.Columns.Add(new DataColumn(SubscribeTrax.C_ROWSTATUS, typeof(System.String)));
		}

		/// <summary>
		/// Returns new row for this table.
		/// </summary>
		public SubscribeTrax NewRow()
		{
			// The new DataRow is detached; only AddNewRow adds it to the table.
			var idr = _table.NewRow();
			return new SubscribeTrax(this, idr) ;
		} 

		/// <summary>
		/// Constructs and adds new row.
		/// </summary>
		public SubscribeTrax AddNewRow()
		{
			var strow = NewRow() ;
			this.Add(strow) ;
			return strow ;
		}

        /// <summary>
        /// By opening SubscribeTrax indexer a new instance of the entity is constructed over the current row.
        /// </summary>
		public SubscribeTrax this[int idx]
		{
			get 
			{
				// Builds a fresh wrapper per access over the DataRow at that position.
				// AddSubscription reads the fetched row this way.
				var idr = this.DataTable.Rows[idx];
				var strow = new SubscribeTrax(this, idr) ;
				return strow ;
			}
		}

		/// <summary>
		/// Returns SubscribeTrax with given SubscribeTraxID.
		/// </summary>
		public SubscribeTrax SelectByPk(int SubscribeTraxID)
		{
            SubscribeTrax strow = null;
			// Looks only at rows already loaded, and gives null when none or more than one match.
			var rs = DataTable.Select(String.Format("SubscribeTraxID = '{0}'", SubscribeTraxID)) ;
			if ( rs != null && rs.Length == 1 ) strow = new SubscribeTrax(this, rs[0]);
			return strow ;
		}

        /// <summary>
        /// Follows the insert text's placeholder order, without the identity column.
        /// </summary>
        protected override void AddInsertParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
        {
            this.AddParameter(command, SubscribeTraxTable.IncidentDeviceIDCol);
            this.AddParameter(command, SubscribeTraxTable.TraxIDCol);
            this.AddParameter(command, SubscribeTraxTable.TraxLinkIDCol);
            this.AddParameter(command, SubscribeTraxTable.SyncDateCol);
            this.AddParameter(command, SubscribeTraxTable.RowIDCol);
            this.AddParameter(command, SubscribeTraxTable.RowCreatedCol);
            this.AddParameter(command, SubscribeTraxTable.RowVersionCol);
            this.AddParameter(command, SubscribeTraxTable.RowStatusCol);
        }

        protected override void AddUpdateParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
        {
            this.AddParameter(command, SubscribeTraxTable.IncidentDeviceIDCol);
            this.AddParameter(command, SubscribeTraxTable.TraxIDCol);
            this.AddParameter(command, SubscribeTraxTable.TraxLinkIDCol);
            this.AddParameter(command, SubscribeTraxTable.SyncDateCol);
            this.AddParameter(command, SubscribeTraxTable.RowIDCol);
            this.AddParameter(command, SubscribeTraxTable.RowCreatedCol);
            this.AddParameter(command, SubscribeTraxTable.RowVersionCol);
            this.AddParameter(command, SubscribeTraxTable.RowStatusCol);
            // The key goes last because the update text uses it only in its WHERE clause.
            this.AddParameter(command, SubscribeTraxTable.SubscribeTraxIDCol);
        }

        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            this.AddParameter(command, SubscribeTraxTable.SubscribeTraxIDCol);
        }

		#region Typed accessor for Row in a Collection
        
        /// <summary>
        /// Each read returns a new read-only wrapper whose setter calls NotSupported.
        /// GetSubscribeTraxIDs sizes its array from this wrapper's Count.
        /// </summary>
        public IList<SubscribeTrax> Rows
        {
            get { return new TypedReadOnlyTableWrapper(this); }
        }
        
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<SubscribeTrax>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table) { }
			
			public override SubscribeTrax this[int index]
			{
				get 
                {
                    var idr = this.Table.DataTable.Rows[index];
                    var strow = new SubscribeTrax(this.Table, idr);
                    return strow; 
                }
				set { NotSupported(); }
			}

		}
        #endregion

        /// <summary>
        /// Fills the table with the SubscribeTrax of given SubscribeTraxID.
        /// </summary>
        public void FillByPk(int SubscribeTraxID)
        {
            // Neither Clear nor ClearSelectParameters runs before this parameter is added, unlike
            // the other fill methods here.
            var clmSubscribeTraxID = new Parameter(SubscribeTraxTable.SubscribeTraxIDCol, SubscribeTraxID);
            AddSelectParameter(clmSubscribeTraxID);
            SelectWhereText = " WHERE " + clmSubscribeTraxID.Clause;
            Fill();
        }

        #endregion
	} // End TABLE Class
}
