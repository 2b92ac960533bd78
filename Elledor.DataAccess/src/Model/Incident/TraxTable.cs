/*
 * Holds the column metadata and SQL for the Trax table, and loads, saves and expands its rows. A
 * static constructor builds the column definitions, the name-to-column map and four command texts
 * once. Each instance copies these into the base Table and adds matching DataColumns to its own
 * DataTable, so ColumnIndex, the SELECT list and the DataColumn order line up. Rows are handed out
 * as Trax wrappers built on each access. FillRowExtension and the FillByLk methods use
 * ReferenceTraxTypeID to pick a detail table keyed by the same TraxID, then either copy its row
 * into an output DataSet or resolve a key for it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
    public class TraxTable : Table
    {
        #region Static Fields

        /// <summary>
        /// Model and table names that every instance hands to the base constructor.
        /// </summary>
        private static readonly string _model;
        private static readonly string _tableName;
        /// <summary>
        /// TraxID is the identity column, so the INSERT text and AddInsertParameters leave it out.
        /// </summary>
        private static readonly string _identityColumn;
        private static readonly string[] _primaryKeyColumns;

        /// <summary>
        /// Column definitions shared by all instances. The third argument is the SQL parameter name
        /// and must match the @ names in the command texts. The fifth is a length: 1024 for
        /// DecodeData, 15 for DecodeType, 10 for Type, 1 for Category, Kind and RowStatus, and 0
        /// for the non-string columns.
        /// </summary>
        internal static readonly Column TraxIDCol;
        internal static readonly Column DecodeTypeCol;
        internal static readonly Column DecodeDataCol;
        internal static readonly Column ReferenceTraxTypeIDCol;
        internal static readonly Column IsMachineReadCol;
        internal static readonly Column CategoryCol;
        internal static readonly Column KindCol;
        internal static readonly Column TypeCol;
        internal static readonly Column RowIDCol;
        internal static readonly Column RowCreatedCol;
        internal static readonly Column RowVersionCol;
        internal static readonly Column RowStatusCol;

        internal static readonly IDictionary<string, Column> ColumnsDict;

        private static readonly string _selectCommandText;
        private static readonly string _insertCommandText;
        private static readonly string _updateCommandText;
        private static readonly string _deleteCommandText;

        #endregion

        #region Constructor

        /// <summary>
        /// Runs once, before the class is first used, and assigns every readonly static. The SELECT
        /// list follows ColumnIndex order. TraxID is absent from INSERT and appears in UPDATE only
        /// in the WHERE clause, so an update never rewrites the key.
        /// </summary>
        static TraxTable()
        {
            _model = "Incident";
            _tableName = "Trax";
            _identityColumn = Trax.C_TRAXID;
            _primaryKeyColumns = new string[] {Trax.C_TRAXID};

            /* Columns */

            TraxIDCol = new Column(
                Trax.C_TRAXID, 
		        typeof(int).Name, 
                "@" + Trax.C_TRAXID, 
                false, 
                0,
                false
            );
            DecodeTypeCol = new Column(
                Trax.C_DECODETYPE, 
		        typeof(string).Name, 
                "@" + Trax.C_DECODETYPE, 
                true, 
                15,
                true
            );
            DecodeDataCol = new Column(
                Trax.C_DECODEDATA, 
		        typeof(string).Name, 
                "@" + Trax.C_DECODEDATA, 
                true, 
                1024,
                true
            );
            ReferenceTraxTypeIDCol = new Column(
                Trax.C_REFERENCETRAXTYPEID, 
		        typeof(int).Name, 
                "@" + Trax.C_REFERENCETRAXTYPEID, 
                false, 
                0,
                true
            );
            IsMachineReadCol = new Column(
                Trax.C_ISMACHINEREAD, 
		        typeof(bool).Name, 
                "@" + Trax.C_ISMACHINEREAD, 
                false, 
                0,
                true
            );
            CategoryCol = new Column(
                Trax.C_CATEGORY, 
		        typeof(string).Name, 
                "@" + Trax.C_CATEGORY, 
                true, 
                1,
                true
            );
            KindCol = new Column(
                Trax.C_KIND, 
		        typeof(string).Name, 
                "@" + Trax.C_KIND, 
                true, 
                1,
                true
            );
            TypeCol = new Column(
                Trax.C_TYPE, 
		        typeof(string).Name, 
                "@" + Trax.C_TYPE, 
                true, 
                10,
                true
            );

            /* RowMetaData Columns */

            RowIDCol = new Column(
                Trax.C_ROWID,  
                typeof(Guid).Name,  
                "@" + Trax.C_ROWID, 
                false,  
                0,  
                false
            );            
            RowCreatedCol = new Column(
                Trax.C_ROWCREATED,  
                typeof(DateTime).Name,  
                "@" + Trax.C_ROWCREATED, 
                false,  
                0,  
                true
            );            
            RowVersionCol = new Column(
                Trax.C_ROWVERSION,  
                typeof(DateTime).Name,  
                "@" + Trax.C_ROWVERSION, 
                false,  
                0,  
                true
            );            
            RowStatusCol = new Column(
                Trax.C_ROWSTATUS, 
                typeof(string).Name, 
                "@" + Trax.C_ROWSTATUS, 
                false, 
                1, 
                false
            );

            /* Columns Hashtable */

            ColumnsDict = new Dictionary<string, Column>();
		    // Keys are the Trax column-name constants; GetColumn and the base Table's Columns both
		    // read this one shared dictionary.
		    ColumnsDict[Trax.C_TRAXID] = TraxIDCol;
		    ColumnsDict[Trax.C_DECODETYPE] = DecodeTypeCol;
		    ColumnsDict[Trax.C_DECODEDATA] = DecodeDataCol;
		    ColumnsDict[Trax.C_REFERENCETRAXTYPEID] = ReferenceTraxTypeIDCol;
		    ColumnsDict[Trax.C_ISMACHINEREAD] = IsMachineReadCol;
		    ColumnsDict[Trax.C_CATEGORY] = CategoryCol;
		    ColumnsDict[Trax.C_KIND] = KindCol;
		    ColumnsDict[Trax.C_TYPE] = TypeCol;
		    ColumnsDict[Trax.C_ROWID] = RowIDCol;
		    ColumnsDict[Trax.C_ROWCREATED] = RowCreatedCol;
		    ColumnsDict[Trax.C_ROWVERSION] = RowVersionCol;
		    ColumnsDict[Trax.C_ROWSTATUS] = RowStatusCol;
        
            /* Select Statement */
    	
		    _selectCommandText = @"SELECT TraxID, DecodeType, DecodeData, ReferenceTraxTypeID, IsMachineRead, Category, Kind, Type, RowID, RowCreated, RowVersion, RowStatus FROM Trax";
    
            /* Insert Statement */
            
            _insertCommandText = @"INSERT INTO Trax(DecodeType, DecodeData, ReferenceTraxTypeID, IsMachineRead, Category, Kind, Type, RowID, RowCreated, RowVersion, RowStatus) VALUES (@DecodeType, @DecodeData, @ReferenceTraxTypeID, @IsMachineRead, @Category, @Kind, @Type, @RowID, @RowCreated, @RowVersion, @RowStatus)";

            /* Update Statement */
    
            _updateCommandText = @"UPDATE Trax SET DecodeType = @DecodeType, DecodeData = @DecodeData, ReferenceTraxTypeID = @ReferenceTraxTypeID, IsMachineRead = @IsMachineRead, Category = @Category, Kind = @Kind, Type = @Type, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE TraxID = @TraxID";
    
            /* Delete Statement */
    
            _deleteCommandText = @"DELETE FROM Trax WHERE TraxID = @TraxID";
        }
                        
        #endregion

        #region Singleton Access
        /// <summary>
        /// Returns null for a name not in ColumnsDict, since TryGetValue leaves the out value at
        /// its default. Matching is case-sensitive because the dictionary uses the default string
        /// comparer.
        /// </summary>
        public static Column GetColumn(string name)        {
            Column result;
            ColumnsDict.TryGetValue(name, out result);
            return result;
        }
        #endregion

        #region Enumerators
        /// <summary>
        /// Ordinals follow the order in which the instance constructor adds DataColumns, so
        /// RowStatus (11) is the twelfth column.
        /// </summary>
        public enum ColumnIndex
		{
			TraxID = 0,
			DecodeType = 1,
			DecodeData = 2,
			ReferenceTraxTypeID = 3,
			IsMachineRead = 4,
			Category = 5,
			Kind = 6,
			Type = 7,
			RowID = 8,
			RowCreated = 9,
			RowVersion = 10,
			RowStatus = 11
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Each instance gets its own DataTable schema but shares the static metadata and SQL.
        /// SelectCommandText can later be replaced on a single instance, as FillByOrg does.
        /// </summary>
        public TraxTable()
            : base(_model, _tableName)
        {
            IdentityColumn = _identityColumn;
            PrimaryKeyColumns = _primaryKeyColumns;
            Columns = ColumnsDict;
            
            SelectCommandText = _selectCommandText;
            InsertCommandText = _insertCommandText;
            UpdateCommandText = _updateCommandText;
            DeleteCommandText = _deleteCommandText;
            
            /* Columns */

		    _table.Columns.Add(new DataColumn(Trax.C_TRAXID, typeof(int)));
		    _table.Columns.Add(new DataColumn(Trax.C_DECODETYPE, typeof(string)));
		    _table.Columns.Add(new DataColumn(Trax.C_DECODEDATA, typeof(string)));
		    _table.Columns.Add(new DataColumn(Trax.C_REFERENCETRAXTYPEID, typeof(int)));
		    _table.Columns.Add(new DataColumn(Trax.C_ISMACHINEREAD, typeof(bool)));
		    _table.Columns.Add(new DataColumn(Trax.C_CATEGORY, typeof(string)));
		    _table.Columns.Add(new DataColumn(Trax.C_KIND, typeof(string)));
		    _table.Columns.Add(new DataColumn(Trax.C_TYPE, typeof(string)));
		    _table.Columns.Add(new DataColumn(Trax.C_ROWID, typeof(Guid)));
            // UTC mode makes the DataTable store and serialize these timestamps as UTC.
            _table.Columns.Add(new DataColumn(Trax.C_ROWCREATED, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
            _table.Columns.Add(new DataColumn(Trax.C_ROWVERSION, typeof(DateTime)) { DateTimeMode = DataSetDateTime.Utc });
		    _table.Columns.Add(new DataColumn(Trax.C_ROWSTATUS, typeof(string)));
        }

        #endregion
               
        #region Accessors
        /// <summary>
        /// The DataRow is created but not added to the table; AddNewRow does both.
        /// </summary>
        public Trax NewRow()
        {
            DataRow newRow = _table.NewRow();
            return new Trax(this, newRow);
        }

        public Trax AddNewRow()
        {
            Trax retRow = NewRow();
            Add(retRow);
            return retRow;
        }

        /// <summary>
        /// Builds a new wrapper on each access; an index outside the row count throws from
        /// DataRowCollection.
        /// </summary>
        public Trax this[int idx]
        {
            get 
            {
                DataRow row = DataTable.Rows[idx];                
                Trax retRow = new Trax(this, row);
                return retRow;
            }
        }

        /// <summary>
        /// Searches only rows already loaded in the DataTable, not the database. For TraxID 42 the
        /// filter is "TraxID = '42'". Returns null when no row, or more than one row, matches.
        /// </summary>
        public Trax SelectByPk(int TraxID)
        {
            Trax retRow = null;
            DataRow[] rows = DataTable.Select(string.Format("TraxID = '{0}'", TraxID));  
            if (rows != null && rows.Length == 1)
                retRow = new Trax(this, rows[0]);
            return retRow;   
        }
                       
        /// <summary>
        /// Binds every column named in the INSERT text; TraxID is excluded.
        /// </summary>
        protected override void AddInsertParameters(DbCommand command, DbConnection conn)
        {
		    AddParameter(command, DecodeTypeCol);
		    AddParameter(command, DecodeDataCol);
		    AddParameter(command, ReferenceTraxTypeIDCol);
		    AddParameter(command, IsMachineReadCol);
		    AddParameter(command, CategoryCol);
		    AddParameter(command, KindCol);
		    AddParameter(command, TypeCol);
		    AddParameter(command, RowIDCol);
		    AddParameter(command, RowCreatedCol);
		    AddParameter(command, RowVersionCol);
		    AddParameter(command, RowStatusCol);
        }

        protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
        {
		    AddParameter(command, DecodeTypeCol);
		    AddParameter(command, DecodeDataCol);
		    AddParameter(command, ReferenceTraxTypeIDCol);
		    AddParameter(command, IsMachineReadCol);
		    AddParameter(command, CategoryCol);
		    AddParameter(command, KindCol);
		    AddParameter(command, TypeCol);
		    AddParameter(command, RowIDCol);
		    AddParameter(command, RowCreatedCol);
		    AddParameter(command, RowVersionCol);
		    AddParameter(command, RowStatusCol);
		    AddParameter(command, TraxIDCol);
        }

        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
		    AddParameter(command, TraxIDCol);
        }        
        #endregion

        #region Foreign Relations

        /// <summary>
        /// No relations are declared for this table. The foreign and child arrays are empty, a new
        /// one per call, and the parent is null.
        /// </summary>
        public override Relation[] ForeignRelations
        {
            get
            {
                Relation[] retRelations = new Relation[] 
            {
            };
            return retRelations;
            }
        }

        #endregion
        
        #region Parent Relations

        public override Relation ParentRelation
        {
            get
            {
               return null;
            }
        }

        #endregion

        #region Child Relations

        public override Relation[] ChildRelations
        {
            get
            {
                Relation[] retRelations = new Relation[]
                {
                };             
                return retRelations;
            }
        }

        #endregion

        #region Public List Implementation

        /// <summary>
        /// Each read returns a new read-only view over this table; assigning through its indexer
        /// calls NotSupported.
        /// </summary>
        public IList<Trax> Rows {
            get
            {
                return new TypedReadOnlyTableWrapper(this);
            }
        }

        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<Trax>
        {
            public TypedReadOnlyTableWrapper(Table table)
                : base(table)
            {
            }

            public override Trax this[int index]
            {
                get
                {
                    return new Trax(Table, Table.DataTable.Rows[index]);
                }
                set
                {
                    NotSupported();
                }
            }
        }

        #endregion

		#region Convenience Methods
		public Trax GetNewTrax(TraxType refType, string decodeData, bool isMachineRead)
		{
			// The enum value becomes ReferenceTraxTypeID and its name becomes DecodeType, so
			// TraxType.Vehicle gives DecodeType "Vehicle".
			return GetNewTrax((int)refType, refType.ToString(), decodeData, isMachineRead);
		}

		public Trax GetNewTrax(int refType, string decodeType, string decodeData, bool isMachineRead)
		{
			// The row is added to the table before its fields are set. Update is then called on
			// the table, so the returned row has already been through Update.
			Trax trx = AddNewRow();
			trx.DecodeType = decodeType;
			trx.ReferenceTraxTypeID = refType;
			trx.IsMachineRead = isMachineRead;
			// Null or empty decodeData leaves DecodeData unset; any other value is stored in the
			// hex form produced by DataUtility.ConvertToHex.
			if (!string.IsNullOrEmpty(decodeData))
				trx.DecodeData = DataUtility.ConvertToHex(decodeData);
			Update();
			return trx;
		}
		#endregion

		#region Keyed Table Methods
		/// <summary>
		/// An empty array does nothing. One id calls the single-key overload, which is the better
		/// overload match for a plain int. Several ids clear the table first and build the WHERE
		/// clause from TraxIDCol.Name followed by DataUtility.ArrayToSQLInString's output.
		/// </summary>
		public void FillByPk(params int[] TraxIDs)
        {
            if (TraxIDs.Length > 0)
            {
                if (TraxIDs.Length == 1)
                    FillByPk(TraxIDs[0]);
                else
                {
                    this.Clear();
                    SelectWhereText = String.Format(" WHERE {0} {1}", TraxIDCol.Name, DataUtility.ArrayToSQLInString(TraxIDs));
                    Fill();
                }
            }
        }

        /// <summary>
        /// Binds TraxID as a select parameter and takes the WHERE text from its Clause. There is no
        /// Clear call here, unlike the multi-id path, so newly loaded rows sit next to earlier
        /// ones.
        /// </summary>
        public void FillByPk(int TraxID)
        {
            Parameter traxIDParam = new Parameter(TraxIDCol, TraxID);
            AddSelectParameter(traxIDParam);
            SelectWhereText = " WHERE " + traxIDParam.Clause;
            Fill();
        }

		public Trax FillByPk(int traxID, bool clearTable)
		{
            Clear(clearTable);
			// Row count taken before the fill; if the fill adds rows, the first new one sits at
			// this index. Example: with 3 rows loaded and one fetched, this[3] is returned. If
			// nothing is fetched, the method returns null.
			int lastIndex = DataTable.Rows.Count;
			FillByPk(traxID);
            if (lastIndex < DataTable.Rows.Count)
            {
                return this[lastIndex];
            }
            return null;
		}

		#endregion

		#region Stored Procedure Mapping
		#endregion
        
        #region RowExtension
        /// <summary>
        /// Expands one Trax row into its type-specific detail row. ReferenceTraxTypeID picks the
        /// detail table: Responder and Victim share the person table, and Equipment and Vehicle
        /// share the equipment table. The detail row is looked up by the same TraxID. If exactly
        /// one row is found, it is imported into the DataSet table of the same name, and then that
        /// table's children and relations are filled. A type value that matches no case leaves the
        /// set unchanged.
        /// </summary>
        override public void FillRowExtension(DataSet set, DataRow outRow)
        {
            Table tbl = null;
            // Both casts throw if the column holds DBNull.
            int traxID = (int)outRow[Trax.C_TRAXID];

            switch ((int)outRow[Trax.C_REFERENCETRAXTYPEID])
            {
                case (int)TraxType.Responder:
                case (int)TraxType.Victim:
                    tbl = new TraxPersonTable { Transaction = Transaction };
					((TraxPersonTable)tbl).KeyDict = this.KeyDict;
                    // When DataRowInSet reports this TraxID already present for that table name,
                    // no query or import happens.
                    if (!DataRowInSet(tbl.TableName, traxID))
                    {
                        ((TraxPersonTable)tbl).FillByPk(traxID);
                        if (tbl.DataTable.Rows.Count == 1)
                        {
                            DataRow inRow = tbl.DataTable.Rows[0];
                            DataTable outSetTable = set.Tables[tbl.TableName];
                            if (outSetTable == null)
                            {
                                // Clone copies only the schema, so the set gets an empty table
                                // with the detail columns before the first ImportRow.
                                outSetTable = tbl.DataTable.Clone();
                                set.Tables.Add(outSetTable);
                            }
                            // ImportRow copies the row into the set's table; children and
                            // relations are then filled starting from the same source row.
                            outSetTable.ImportRow(inRow);
                            tbl.FillChildrenRow(set, inRow);
                            tbl.FillRelationsRow(set, inRow);
                        }
                    }                        
                    break;
                case (int)TraxType.Equipment:
                case (int)TraxType.Vehicle:
                    tbl = new TraxEquipmentTable{ Transaction = Transaction };
					((TraxEquipmentTable)tbl).KeyDict = this.KeyDict;
                    if (!DataRowInSet(tbl.TableName, traxID))
                    {
                        ((TraxEquipmentTable)tbl).FillByPk(traxID);
                        if (tbl.DataTable.Rows.Count == 1)
                        {
                            DataRow inRow = tbl.DataTable.Rows[0];
                            DataTable outSetTable = set.Tables[tbl.TableName];
                            if (outSetTable == null)
                            {
                                outSetTable = tbl.DataTable.Clone();
                                set.Tables.Add(outSetTable);
                            }
                            outSetTable.ImportRow(inRow);
                            tbl.FillChildrenRow(set, inRow);
                            tbl.FillRelationsRow(set, inRow);
                        }
                    }
                    break;
                case (int)TraxType.Team:
                    tbl = new TraxTeamTable { Transaction = Transaction };
                    // Same steps as the person and equipment cases, but here KeyDict is assigned
                    // after FillByPk rather than before it.
                    if (!DataRowInSet(tbl.TableName, traxID))
                    {
                        ((TraxTeamTable)tbl).FillByPk(traxID);
						((TraxTeamTable)tbl).KeyDict = this.KeyDict;
                        if (tbl.DataTable.Rows.Count == 1)
                        {
                            DataRow inRow = tbl.DataTable.Rows[0];
                            DataTable outSetTable = set.Tables[tbl.TableName];
                            if (outSetTable == null)
                            {
                                outSetTable = tbl.DataTable.Clone();
                                set.Tables.Add(outSetTable);
                            }
                            outSetTable.ImportRow(inRow);
                            tbl.FillChildrenRow(set, inRow);
                            tbl.FillRelationsRow(set, inRow);
                        }
                    }
                    break;
                case (int)TraxType.Card:
                    tbl = new TraxCardTable { Transaction = Transaction };
                    if (!DataRowInSet(tbl.TableName, traxID))
                    {
                        ((TraxCardTable)tbl).FillByPk(traxID);
						((TraxCardTable)tbl).KeyDict = this.KeyDict;
                        if (tbl.DataTable.Rows.Count == 1)
                        {
                            DataRow inRow = tbl.DataTable.Rows[0];
                            DataTable outSetTable = set.Tables[tbl.TableName];
                            if (outSetTable == null)
                            {
                                outSetTable = tbl.DataTable.Clone();
                                set.Tables.Add(outSetTable);
                            }
                            outSetTable.ImportRow(inRow);
                            tbl.FillChildrenRow(set, inRow);
                            tbl.FillRelationsRow(set, inRow);
                        }
                    }
                    break;
                case (int)TraxType.Assignment:
                    tbl = new TraxAssignmentTable { Transaction = Transaction };
                    if (!DataRowInSet(tbl.TableName, traxID))
                    {
                        ((TraxAssignmentTable)tbl).FillByPk(traxID);
						((TraxAssignmentTable)tbl).KeyDict = this.KeyDict;
                        if (tbl.DataTable.Rows.Count == 1)
                        {
                            DataRow inRow = tbl.DataTable.Rows[0];
                            DataTable outSetTable = set.Tables[tbl.TableName];
                            if (outSetTable == null)
                            {
                                outSetTable = tbl.DataTable.Clone();
                                set.Tables.Add(outSetTable);
                            }
                            outSetTable.ImportRow(inRow);
                            tbl.FillChildrenRow(set, inRow);
                            tbl.FillRelationsRow(set, inRow);
                        }
                    }
                    break;
            }                
        }

		#endregion

		#region FillByLk
		/// <summary>
		/// Resolves the key of the detail row of type T that matches inRow's TraxID. inSet must
		/// contain a table named after T that holds that TraxID; otherwise an exception is thrown.
		/// GetDataRowSyncPk is asked first. Only when it returns int.MinValue is T filled by
		/// FillByLkInternal from the dataset row, and the loaded row's TraxID is used if exactly
		/// one row came back. Returns int.MinValue when neither step yields a key.
		/// </summary>
		private int LookupSyncPk<T>(DataRow inRow, DataSet inSet) where T : Table, new()
		{
			T tbl = new T { Transaction = Transaction };
			// T shares this table's KeyDict before FillByLkInternal runs.
			tbl.KeyDict = KeyDict;

			DataTable tbl1 = inSet.Tables[tbl.TableName];
			if (tbl1 == null)
				throw new Exception(string.Format("Table '{0}' not found in data set.", tbl.TableName));

			int tid = (int)inRow[Trax.C_TRAXID];
			// Only the first match is used later; TraxID 7 gives the filter "TraxID = '7'".
			DataRow[] rows = tbl1.Select(string.Format("TraxID = '{0}'", tid));
			if (rows.Length == 0)
				throw new Exception(string.Format("TraxID '{1}' not found in table '{0}'.", tbl1.TableName, tid));

			int pk = GetDataRowSyncPk(tbl.TableName, tid);
			if (pk == int.MinValue)
			{
				tbl.FillByLkInternal(rows[0]);
				if (tbl.DataTable.Rows.Count == 1)
					pk = (int)tbl.DataTable.Rows[0][Trax.C_TRAXID];
			}
			return pk;
		}

		/// <summary>
		/// Chooses the detail table from ReferenceTraxTypeID, grouped the same way as
		/// FillRowExtension; any other type value returns int.MinValue.
		/// </summary>
		public int GetSyncPk(DataRow inRow, DataSet inSet)
		{
			int pk = int.MinValue;
			int refType = (int)inRow[Trax.C_REFERENCETRAXTYPEID];
			switch ((TraxType)refType)
			{
				case TraxType.Responder:
				case TraxType.Victim:
					pk = LookupSyncPk<TraxPersonTable>(inRow, inSet);
					break;
				case TraxType.Equipment:
				case TraxType.Vehicle:
					pk = LookupSyncPk<TraxEquipmentTable>(inRow, inSet);
					break;
				case TraxType.Team:
					pk = LookupSyncPk<TraxTeamTable>(inRow, inSet);
					break;
				case TraxType.Assignment:
					pk = LookupSyncPk<TraxAssignmentTable>(inRow, inSet);
					break;
				case TraxType.Card:
					pk = LookupSyncPk<TraxCardTable>(inRow, inSet);
					break;
			}
			return pk;
		}
		/// <summary>
		/// Loads into this table the Trax row whose key GetSyncPk resolved, passing on whatever
		/// value GetSyncPk returned.
		/// </summary>
		internal override void FillByLkExtension(DataSet inSet, DataRow inRow)
		{
			int pk = GetSyncPk(inRow, inSet);
            FillByPk(pk);
		}
		#endregion

		#region FillByOrg
		/// <summary>
		/// Loads Trax rows joined to TraxOrganization where the organization's TraxID or its
		/// ParentOrgTraxID equals orgTraxID, which gives that organization and its direct children.
		/// The DataTable and select parameters are cleared first. Both parameters use the "org"
		/// alias and the same value. SelectCommandText is replaced and not restored, so later fills
		/// on this instance reuse this query.
		/// </summary>
		public void FillByOrg(int orgTraxID)
		{
			this.DataTable.Clear();
			this.ClearSelectParameters();

			Parameter traxIDParam = new Parameter(TraxOrganizationTable.TraxIDCol, orgTraxID, Parameter.Operator.EQ, "org");
			Parameter parentIDParam = new Parameter(TraxOrganizationTable.ParentOrgTraxIDCol, orgTraxID, Parameter.Operator.EQ, "org");

			AddSelectParameter(traxIDParam);
			AddSelectParameter(parentIDParam);

			StringBuilder sb = new StringBuilder();
			sb.Append("select t.* from Trax t ");
			sb.Append("inner join TraxOrganization org on t.traxid = org.traxid ");
			sb.Append("WHERE ");
			sb.Append(traxIDParam.Clause);
			sb.Append(" OR ");
			sb.Append(parentIDParam.Clause);
			this.SelectCommandText = sb.ToString();

			this.Fill();
		}

		#endregion

		#region FillAssignmentByExternalIncident
		/// <summary>
		/// Loads distinct Trax rows that IncidentAssignment links, through assignmentTraxid, to
		/// incidents with IsExternal = 1 and an OrgTraxID equal to orgTraxID. The table is not
		/// cleared first. The previous SelectCommandText is restored after Fill so later fills use
		/// the earlier query.
		/// </summary>
		public void FillAssignmentByExternalIncident(int orgTraxID)
		{
			string oldSelectText = SelectCommandText;
			Parameter orgTraxIDParam = new Parameter(IncidentTable.OrgTraxIDCol, orgTraxID, Parameter.Operator.EQ, "i");
			AddSelectParameter(orgTraxIDParam);
			StringBuilder sb = new StringBuilder();
			sb.Append("select distinct a.* from Trax a ");
			sb.Append("inner join IncidentAssignment ia on a.traxid = ia.assignmentTraxid ");
			sb.Append("inner join Incident i on ia.incidentid = i.incidentid and i.IsExternal = 1 ");
			sb.Append("where ");
			sb.Append(orgTraxIDParam.Clause);
			this.SelectCommandText = sb.ToString();
			Fill();
			SelectCommandText = oldSelectText;
		}

		#endregion
	}
}
