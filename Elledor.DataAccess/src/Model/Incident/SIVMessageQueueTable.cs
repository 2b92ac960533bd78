/*
 * Maps the SIVMessageQueue table onto an in-memory DataTable, keeping its seven columns in one
 * sequence across the select list, ColumnIndex, the DataColumns and the parameter lists. The
 * static constructor registers each Column in ColumnsDict. The instance constructor passes those
 * definitions and the four SQL texts to the Table base and builds matching DataColumns. Fill
 * methods set a select parameter and SelectWhereText before calling Fill. AddUpdate chains
 * FillByStream with either AddNewRow or a wrapper over the first fetched row, then calls Update to
 * write the status. Row wrappers are built fresh on every index access rather than stored.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Xml.Serialization;

using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	/// <summary>
	/// Represents the SIVMessageQueue table in the Incident database on SERVER.
	/// </summary>
	public partial class SIVMessageQueueTable : Table
	{
		#region Private Constants

		private static readonly string _model = "Incident";
		private static readonly string _tableName = "SIVMessageQueue";
        /// <summary>
        /// The identity column is left out of the insert text and insert parameters, and it is the
        /// only key used by the update and delete texts.
        /// </summary>
        private static readonly string _identityColumn = SIVMessageQueue.C_SIVMESSAGEQUEUEID;
        private static readonly string[] _primaryKeyColumns = new string[] { SIVMessageQueue.C_SIVMESSAGEQUEUEID };

		/// <summary>
		/// The select list order matches ColumnIndex and the DataColumns added in the constructor.
		/// A new column has to be added in all three places, and also in the insert and update
		/// texts and their parameter lists.
		/// </summary>
		private static readonly string _selectCommandText =
		@"SELECT SIVMessageQueueID, Stream, Status, RowID, RowCreated, RowVersion, RowStatus FROM SIVMessageQueue";
		private static readonly string _insertCommandText =
		@"INSERT INTO SIVMessageQueue(Stream, Status, RowID, RowCreated, RowVersion, RowStatus) VALUES (@Stream, @Status, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		private static readonly string _updateCommandText =
		@"UPDATE SIVMessageQueue SET Stream = @Stream, Status = @Status, RowID = @RowID, RowCreated = @RowCreated, "
		+	 @"RowVersion = @RowVersion, RowStatus = @RowStatus WHERE SIVMessageQueueID = @SIVMessageQueueID"
		;
		private static readonly string _deleteCommandText = @"DELETE FROM SIVMessageQueue WHERE SIVMessageQueueID = @SIVMessageQueueID";
		#endregion

		#region Public Columns

        /// <summary>
        /// Each Column pairs a column name with a type name and an @-prefixed parameter name. The
        /// parameter name must match the placeholder used in the command texts above.
        /// </summary>
        internal static readonly Column SIVMessageQueueIDCol = new Column(SIVMessageQueue.C_SIVMESSAGEQUEUEID, "Int32", "@" + SIVMessageQueue.C_SIVMESSAGEQUEUEID, false, 0, false); 
		internal static readonly Column StreamCol = new Column(SIVMessageQueue.C_STREAM, "String", "@" + SIVMessageQueue.C_STREAM, false, -1, false); 
		internal static readonly Column StatusCol = new Column(SIVMessageQueue.C_STATUS, "String", "@" + SIVMessageQueue.C_STATUS, false, 50, false); 
		internal static readonly Column RowIDCol = new Column(SIVMessageQueue.C_ROWID, "Guid", "@" + SIVMessageQueue.C_ROWID, true, 0, false); 
		internal static readonly Column RowCreatedCol = new Column(SIVMessageQueue.C_ROWCREATED, "DateTime", "@" + SIVMessageQueue.C_ROWCREATED, true, 0, false); 
		internal static readonly Column RowVersionCol = new Column(SIVMessageQueue.C_ROWVERSION, "DateTime", "@" + SIVMessageQueue.C_ROWVERSION, true, 0, false); 
		internal static readonly Column RowStatusCol = new Column(SIVMessageQueue.C_ROWSTATUS, "String", "@" + SIVMessageQueue.C_ROWSTATUS, false, 1, false); 
		/// <summary>
		/// Filled by the static constructor, which runs after every static field initializer, so
		/// the Column fields are already set when they are stored here. Every instance shares it
		/// through the Columns property.
		/// </summary>
		internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>(); 

		public enum ColumnIndex { 
			SIVMessageQueueID, 
			Stream, 
			Status, 
			RowID, 
			RowCreated, 
			RowVersion, 
			RowStatus 
		} 

		static SIVMessageQueueTable()
		{
			ColumnsDict[SIVMessageQueue.C_SIVMESSAGEQUEUEID] = SIVMessageQueueIDCol;
			ColumnsDict[SIVMessageQueue.C_STREAM] = StreamCol;
			ColumnsDict[SIVMessageQueue.C_STATUS] = StatusCol;
			ColumnsDict[SIVMessageQueue.C_ROWID] = RowIDCol;
			ColumnsDict[SIVMessageQueue.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[SIVMessageQueue.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[SIVMessageQueue.C_ROWSTATUS] = RowStatusCol;
		}

		/// <summary>
		/// Returns the registered Column for a name, or the type's default when the name is not a
		/// key, because the TryGetValue result is ignored. Lookup is case-sensitive, since the
		/// dictionary uses the default string comparer.
		/// </summary>
		public static Column GetColumn(string name)
		{
			Column retVal ;
			ColumnsDict.TryGetValue(name, out retVal) ;
			return retVal ;
		}

		#endregion

		#region Public Fill and other Methods

        /// <summary>
        /// Filters on Stream through a bound parameter, so the stream value is not spliced into the
        /// SQL text.
        /// </summary>
        public void FillByStream(string stream)
        {
            Clear();
            Parameter stmParm = new Parameter(StreamCol, stream);
            AddSelectParameter(stmParm);
            SelectWhereText = string.Format(" WHERE {0}", stmParm.Clause); 
            Fill(); ;
        }

        /// <summary>
        /// Returns a row only when exactly one row comes back. Zero rows, meaning no such ID, gives
        /// null. The row is read through Rows[0] after the fill.
        /// </summary>
        public SIVMessageQueue GetByPK(int sivMessageQueueID)
        {
            SIVMessageQueue row = null;
            Clear();
            var stmPk = new Parameter(SIVMessageQueueIDCol, sivMessageQueueID);
            AddSelectParameter(stmPk);
            SelectWhereText = string.Format(" WHERE {0}", stmPk.Clause);
            base.Fill();
            if(this.DataTable.Rows.Count == 1)
                row = this.Rows[0];

            return row;
        }

        /// <summary>
        /// SelectWhereText holds only an ORDER BY here, so no WHERE text is set and fetched rows
        /// come back with the oldest RowCreated first.
        /// </summary>
        public void FillByCreateDate()
        {
            Clear();
            SelectWhereText = string.Format(" ORDER BY {0} ASC", SIVMessageQueue.C_ROWCREATED).ToString();
            Fill(); ;
        }

        /// <summary>
        /// Works as insert-or-update by stream. FillByStream, which calls Clear itself, loads the
        /// matching rows. With none, a new row is added and given the stream; otherwise the first
        /// matching row is wrapped. In both cases Status is set and one Update call writes it. For
        /// example, AddUpdate("s1", "Done") with no match inserts a row with Stream s1 and Status
        /// Done. If two rows match, only the first is changed.
        /// </summary>
        public SIVMessageQueue AddUpdate(string stream, string status)
        {
            Clear();
            FillByStream(stream);
            SIVMessageQueue r = null;
            if (this.DataTable.Rows.Count <= 0)
            {
                r = this.AddNewRow();
                r.Stream = stream;
            }
            else
            {
                r = new SIVMessageQueue(this, this.DataTable.Rows[0]);
            }
            r.Status = status;
            Update();
            return r;
        }

		#endregion

	}

    public partial class SIVMessageQueueTable : Table
    {                
        /// <summary>
        /// Constructor
        /// </summary>        
        public SIVMessageQueueTable() : base(_model, _tableName)
		{
			this.IdentityColumn = _identityColumn;
			this.PrimaryKeyColumns = _primaryKeyColumns;
			this.Columns = SIVMessageQueueTable.ColumnsDict;
			this.SelectCommandText = _selectCommandText;
			this.InsertCommandText = _insertCommandText;
			this.UpdateCommandText = _updateCommandText;
			this.DeleteCommandText = _deleteCommandText;
			// DataColumns are added in ColumnIndex order, so an enum value cast to int indexes the
			// matching DataColumn.
			_table.Columns.Add(new DataColumn(SIVMessageQueue.C_SIVMESSAGEQUEUEID, typeof(System.Int32)));
			_table.Columns.Add(new DataColumn(SIVMessageQueue.C_STREAM, typeof(System.String)));
			_table.Columns.Add(new DataColumn(SIVMessageQueue.C_STATUS, typeof(System.String)));
			_table.Columns.Add(new DataColumn(SIVMessageQueue.C_ROWID, typeof(System.Guid)));
			
			{
				//The Timezone is forced to be UTC on the fetch operation...
				var rwCDC = new DataColumn(SIVMessageQueue.C_ROWCREATED, typeof(System.DateTime));
				rwCDC.DateTimeMode = DataSetDateTime.Utc ;
				_table.Columns.Add(rwCDC);					
			}
			
			{
				//The Timezone is forced to be UTC on the fetch operation...
				var vsnCDC = new DataColumn(SIVMessageQueue.C_ROWVERSION, typeof(System.DateTime));
				vsnCDC.DateTimeMode = DataSetDateTime.Utc ;
				_table.Columns.Add(vsnCDC);					
			}
			
			_table.Columns.Add(new DataColumn(SIVMessageQueue.C_ROWSTATUS, typeof(System.String)));
		}

        /// <summary>
        /// Returns new row for this table.
        /// </summary>
        public SIVMessageQueue NewRow()
        {
            // Creates a DataRow with this table's schema but does not add it to the table;
            // AddNewRow does that.
            var idr = _table.NewRow();
            return new SIVMessageQueue(this, idr);
        }

        /// <summary>
        /// Constructs and adds new row.
        /// </summary>
        public SIVMessageQueue AddNewRow()
        {
            var strow = NewRow();
            this.Add(strow);
            return strow;
        }

        /// <summary>
        /// By opening SIVMessageQueue indexer a new instance of the entity is constructed over the current row.
        /// </summary>
        public SIVMessageQueue this[int idx]
        {
            // A new wrapper is built on every access, so two reads of the same index give
            // different objects over one DataRow. An index outside the row count throws from
            // DataRowCollection.
            get
            {
                var idr = this.DataTable.Rows[idx];
                var strow = new SIVMessageQueue(this, idr);
                return strow;
            }
        }

        /// <summary>
        /// Returns SIVMessageQueue with given SIVMessageQueueID.
        /// </summary>
        public SIVMessageQueue SelectByPk(int SIVMessageQueueID)
		{
            SIVMessageQueue strow = null;
			// Searches only the rows already loaded in memory, not the database. Zero or several
			// matches give null.
			var rs = DataTable.Select(String.Format("SIVMessageQueueID = '{0}'", SIVMessageQueueID));
			if (rs != null && rs.Length == 1) strow = new SIVMessageQueue(this, rs[0]);
			return strow;
		}

        /// <summary>
        /// Parameters follow the placeholder order of the insert text and leave out
        /// SIVMessageQueueID, which the database assigns.
        /// </summary>
        protected override void AddInsertParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
        {
            this.AddParameter(command, SIVMessageQueueTable.StreamCol);
            this.AddParameter(command, SIVMessageQueueTable.StatusCol);
            this.AddParameter(command, SIVMessageQueueTable.RowIDCol);
            this.AddParameter(command, SIVMessageQueueTable.RowCreatedCol);
            this.AddParameter(command, SIVMessageQueueTable.RowVersionCol);
            this.AddParameter(command, SIVMessageQueueTable.RowStatusCol);
        }

        protected override void AddUpdateParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
        {
            this.AddParameter(command, SIVMessageQueueTable.StreamCol);
            this.AddParameter(command, SIVMessageQueueTable.StatusCol);
            this.AddParameter(command, SIVMessageQueueTable.RowIDCol);
            this.AddParameter(command, SIVMessageQueueTable.RowCreatedCol);
            this.AddParameter(command, SIVMessageQueueTable.RowVersionCol);
            this.AddParameter(command, SIVMessageQueueTable.RowStatusCol);
            // The key is added last because the update text uses it only in its WHERE clause.
            this.AddParameter(command, SIVMessageQueueTable.SIVMessageQueueIDCol);
        }

        protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
        {
            this.AddParameter(command, SIVMessageQueueTable.SIVMessageQueueIDCol);
        }

    #region Typed accessor for Row in a Collection
        
        /// <summary>
        /// Each read returns a new read-only wrapper, and setting an element through it calls
        /// NotSupported.
        /// </summary>
        public IList<SIVMessageQueue> Rows
        {
            get { return new TypedReadOnlyTableWrapper(this); }
        }
        
        private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<SIVMessageQueue>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table) { }
			
			public override SIVMessageQueue this[int index]
			{
				get 
                {
                    var idr = this.Table.DataTable.Rows[index];
                    var strow = new SIVMessageQueue(this.Table, idr);
                    return strow; ; 
                }
				set { NotSupported(); }
			}

		}
    #endregion

        /// <summary>
        /// Fills the table with the SIVMessageQueue of given SIVMessageQueueID.
        /// </summary>
        public void FillByPk(int SIVMessageQueueID)
        {
            // This does not call Clear before adding its parameter, unlike GetByPK, so whatever
            // earlier fills left behind is the caller's concern.
            var clmSIVMESSAGEQUEUEID = new Parameter(SIVMessageQueueTable.SIVMessageQueueIDCol, SIVMessageQueueID);
            AddSelectParameter(clmSIVMESSAGEQUEUEID);
            SelectWhereText = " WHERE " + clmSIVMESSAGEQUEUEID.Clause;
            Fill();
        }


    }
    
}
