using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	/// <summary>
	/// Represents the typed table TraxCredentialQualMetric.
	/// </summary>
	public class TraxCredentialQualMetricTable : Table
	{
		private static readonly string _model;
	
		private static readonly string _tableName;
		private static readonly string _identityColumn;
		private static readonly string[] _primaryKeyColumns;
		internal static readonly Column TraxCredentialQualMetricIDCol;
		internal static readonly Column TraxCredentialQualIDCol;
		internal static readonly Column QualificationMetricIDCol;
		internal static readonly Column ValueCol;
		internal static readonly Column RowIDCol;
		internal static readonly Column RowCreatedCol;
		internal static readonly Column RowVersionCol;
		internal static readonly Column RowStatusCol;

		internal static readonly IDictionary<string, Column> ColumnsDict;
	
		private static readonly string _selectCommandText;
		private static readonly string _insertCommandText;
		private static readonly string _updateCommandText;
		private static readonly string _deleteCommandText;

		/// <summary>
		/// Fills the typed table TraxCredentialQualMetric in buffer by given QualificationMetricID
		/// </summary>
		public void FillByQualificationMetricID(Int32 qualificationMetricID)
		{
			// The single-ID overload wraps the ID in a one-element array, so both overloads build
			// the same IN clause.
			FillByQualificationMetricID(new int[] { qualificationMetricID });
		}
		
		/// <summary>
		/// Loads metric rows whose QualificationMetricID is in the array. A null array throws when
		/// Length is read.
		/// </summary>
		public void FillByQualificationMetricID(Int32[] qualificationMetricIDs)
		{
			// The buffer is cleared even when no query follows. With an empty array the table ends
			// up empty.
			Clear();
			if (qualificationMetricIDs.Length > 0)
			{
				var clause = DataUtility.ArrayToSQLInString(TraxCredentialQualMetric.C_QUALIFICATIONMETRICID, qualificationMetricIDs);
				if (!String.IsNullOrEmpty(clause))
				{
					// The clause text is built by DataUtility.ArrayToSQLInString and not bound as
					// a parameter.
					SelectWhereText = " WHERE " + clause;
					Fill();
				}
			}
		}

		/// <summary>
		/// Loads every metric row for the given credential qualifications. Empty input leaves the
		/// buffer cleared without querying.
		/// </summary>
		public void FillByTraxCredentialQualID(Int32[] traxCredentialQualIDs)
		{
			Clear();
			if (traxCredentialQualIDs.Length > 0)
			{
				var clause = DataUtility.ArrayToSQLInString(TraxCredentialQualMetric.C_TRAXCREDENTIALQUALID, traxCredentialQualIDs);
				if (!String.IsNullOrEmpty(clause))
				{
					SelectWhereText = " WHERE " + clause;
					Fill();
				}
			}
		}

		/// <summary>
		/// Array form of FillByPk. Unlike the single-key overload, it clears the buffer first and
		/// does nothing for an empty array.
		/// </summary>
		public void FillByPk(Int32[] TraxCredentialQualMetricIDs)
		{
			Clear();
			if (TraxCredentialQualMetricIDs.Length > 0)
			{
				var clause = DataUtility.ArrayToSQLInString(TraxCredentialQualMetric.C_TRAXCREDENTIALQUALMETRICID, TraxCredentialQualMetricIDs);
				if (!String.IsNullOrEmpty(clause))
				{
					SelectWhereText = " WHERE " + clause;
					Fill();
				}
			}
		}


		/// <summary>
		/// Searches only the buffered rows and returns every match. The result is an empty list,
		/// never null, when nothing matches.
		/// </summary>
		public List<TraxCredentialQualMetric> SelectByTraxCredentialQualID(int traxCredentialQualID)
		{
			var results = new List<TraxCredentialQualMetric>();
			// The integer ID is formatted unquoted into the DataTable filter expression.
			var rows = DataTable.Select(String.Format("{0} = {1}", TraxCredentialQualMetric.C_TRAXCREDENTIALQUALID, traxCredentialQualID));
			if (rows != null)
				foreach (var row in rows)
					results.Add(new TraxCredentialQualMetric(this, row));
			return results;
		}
		
		


		#region TraxCredentialQualMetricTable Static Constructor
		static TraxCredentialQualMetricTable()
		{
			_model = "Incident";
			_tableName = "TraxCredentialQualMetric";
			// TraxCredentialQualMetricID is the identity column and the only primary key column.
			// It is absent from the INSERT list and used only in UPDATE and DELETE WHERE clauses.
			_identityColumn = TraxCredentialQualMetric.C_TRAXCREDENTIALQUALMETRICID;
			_primaryKeyColumns = new string[] { TraxCredentialQualMetric.C_TRAXCREDENTIALQUALMETRICID };
			
			TraxCredentialQualMetricIDCol = new Column(TraxCredentialQualMetric.C_TRAXCREDENTIALQUALMETRICID, "Int32", "@" + TraxCredentialQualMetric.C_TRAXCREDENTIALQUALMETRICID, false, 0, false);
			TraxCredentialQualIDCol = new Column(TraxCredentialQualMetric.C_TRAXCREDENTIALQUALID, "Int32", "@" + TraxCredentialQualMetric.C_TRAXCREDENTIALQUALID, false, 0, false);
			QualificationMetricIDCol = new Column(TraxCredentialQualMetric.C_QUALIFICATIONMETRICID, "Int32", "@" + TraxCredentialQualMetric.C_QUALIFICATIONMETRICID, false, 0, false);
			// Value is nullable with a maximum length of 25; the row's Value setter reads this
			// length back from ValueCol.
			ValueCol = new Column(TraxCredentialQualMetric.C_VALUE, "String", "@" + TraxCredentialQualMetric.C_VALUE, true, 25, false);
			RowIDCol = new Column(TraxCredentialQualMetric.C_ROWID, "Guid", "@" + TraxCredentialQualMetric.C_ROWID, true, 0, false);
			RowCreatedCol = new Column(TraxCredentialQualMetric.C_ROWCREATED, "DateTime", "@" + TraxCredentialQualMetric.C_ROWCREATED, true, 0, false);
			RowVersionCol = new Column(TraxCredentialQualMetric.C_ROWVERSION, "DateTime", "@" + TraxCredentialQualMetric.C_ROWVERSION, true, 0, false);
			// RowStatus is non-nullable and one character long, as in the qualification table.
			RowStatusCol = new Column(TraxCredentialQualMetric.C_ROWSTATUS, "String", "@" + TraxCredentialQualMetric.C_ROWSTATUS, false, 1, false);

			ColumnsDict = new Dictionary<string, Column>();
			// The select list order matches the DataColumn order in the instance constructor and
			// the ColumnId values 0 to 7.
			_selectCommandText = @"SELECT TraxCredentialQualMetricID, TraxCredentialQualID, QualificationMetricID, Value, RowID, RowCreated, RowVersion, RowStatus FROM TraxCredentialQualMetric";
			_insertCommandText = @"INSERT INTO TraxCredentialQualMetric(TraxCredentialQualID, QualificationMetricID, Value, RowID, RowCreated, RowVersion, RowStatus) VALUES (@TraxCredentialQualID, @QualificationMetricID, @Value, @RowID, @RowCreated, @RowVersion, @RowStatus)";
			_updateCommandText = @"UPDATE TraxCredentialQualMetric SET TraxCredentialQualID = @TraxCredentialQualID, QualificationMetricID = @QualificationMetricID, Value = @Value, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE TraxCredentialQualMetricID = @TraxCredentialQualMetricID";
			_deleteCommandText = @"DELETE FROM TraxCredentialQualMetric WHERE TraxCredentialQualMetricID = @TraxCredentialQualMetricID";
			
			ColumnsDict[TraxCredentialQualMetric.C_TRAXCREDENTIALQUALMETRICID] =
				TraxCredentialQualMetricIDCol;
			ColumnsDict[TraxCredentialQualMetric.C_TRAXCREDENTIALQUALID] =
				TraxCredentialQualIDCol;
			ColumnsDict[TraxCredentialQualMetric.C_QUALIFICATIONMETRICID] =
				QualificationMetricIDCol;
			ColumnsDict[TraxCredentialQualMetric.C_VALUE] =
				ValueCol;
			ColumnsDict[TraxCredentialQualMetric.C_ROWID] =
				RowIDCol;
			ColumnsDict[TraxCredentialQualMetric.C_ROWCREATED] =
				RowCreatedCol;
			ColumnsDict[TraxCredentialQualMetric.C_ROWVERSION] =
				RowVersionCol;
			ColumnsDict[TraxCredentialQualMetric.C_ROWSTATUS] =
				RowStatusCol;
		}
		
		public static Column GetColumn(string name)
		{
			Column column;
			// An unknown column name yields null.
			ColumnsDict.TryGetValue(name, out column);
			return column;
		}
		#endregion
		
		#region Column Enum
		/// <summary>
		/// This enum can be used as an alternative to the name property of columns. 
		/// It can help avoiding spelling mistakes in the name, 
		/// especially if you are using an Intellisense enabled text editor like Visual Studio.
		/// </summary>
		public enum ColumnId
		{
			/// <summary>
			/// Identifier for the TraxCredentialQualMetricID column of Int32 type. Allows null values: false.
			/// </summary>
			TraxCredentialQualMetricID = 0,
			/// <summary>
			/// Identifier for the TraxCredentialQualID column of Int32 type. Allows null values: false.
			/// </summary>
			TraxCredentialQualID = 1,
			/// <summary>
			/// Identifier for the QualificationMetricID column of Int32 type. Allows null values: false.
			/// </summary>
			QualificationMetricID = 2,
			/// <summary>
			/// Identifier for the Value column of String type. Allows null values: true. Maximum length: 25.
			/// </summary>
			Value = 3,
			/// <summary>
			/// Identifier for the RowID column of Guid type. Allows null values: true.
			/// </summary>
			RowID = 4,
			/// <summary>
			/// Identifier for the RowCreated column of DateTime type. Allows null values: true.
			/// </summary>
			RowCreated = 5,
			/// <summary>
			/// Identifier for the RowVersion column of DateTime type. Allows null values: true.
			/// </summary>
			RowVersion = 6,
			/// <summary>
			/// Identifier for the RowStatus column of String type. Allows null values: false. Maximum length: 1.
			/// </summary>
			RowStatus = 7,
		}
		#endregion

		#region TraxCredentialQualMetricTable Constructor
		public TraxCredentialQualMetricTable() : base(_model, _tableName)
		{
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
			Columns = ColumnsDict;
			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;
			
			_table.Columns.Add(new DataColumn(TraxCredentialQualMetric.C_TRAXCREDENTIALQUALMETRICID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(TraxCredentialQualMetric.C_TRAXCREDENTIALQUALID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(TraxCredentialQualMetric.C_QUALIFICATIONMETRICID, typeof(Int32)));
			_table.Columns.Add(new DataColumn(TraxCredentialQualMetric.C_VALUE, typeof(String)));
			_table.Columns.Add(new DataColumn(TraxCredentialQualMetric.C_ROWID, typeof(Guid)));
			// RowCreated and RowVersion use UTC DateTimeMode, so assigned local times are
			// converted.
			_table.Columns.Add(new DataColumn(TraxCredentialQualMetric.C_ROWCREATED, typeof(DateTime)){ DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(TraxCredentialQualMetric.C_ROWVERSION, typeof(DateTime)){ DateTimeMode = DataSetDateTime.Utc });
			_table.Columns.Add(new DataColumn(TraxCredentialQualMetric.C_ROWSTATUS, typeof(String)));
		}
		#endregion
		
		#region NewRow, AddNewRow
		/// <summary>
		/// Creates and returns a new blank row. The row hasn't been added to the table yet. Use this method if you need to customize the row before adding it.
		/// </summary>
		public TraxCredentialQualMetric NewRow()
		{
			// The new DataRow is detached until Add is called.
			var row = _table.NewRow();
			return new TraxCredentialQualMetric(this, row);
		}

		/// <summary>
		/// Creates and returns a new blank row which has already been added to the table.
		/// </summary>
		public TraxCredentialQualMetric AddNewRow()
		{
			var row = NewRow();
			Add(row);
			return row;
		}
		#endregion
		
		#region this[int idx]
		public TraxCredentialQualMetric this[int idx]
		{
			get
			{
				var row = DataTable.Rows[idx];
				var typed = new TraxCredentialQualMetric(this, row);
				return typed;
			}
		}
		
		/// <summary>
		/// Allows to find an item in the table using the primary key.
		/// </summary>
		public TraxCredentialQualMetric SelectByPk(Int32 TraxCredentialQualMetricID)
		{
			TraxCredentialQualMetric row = null;
			// The quoted key is converted to Int32 by the DataTable for the comparison. The method
			// returns null unless exactly one buffered row matches.
			var rows = DataTable.Select(String.Format("TraxCredentialQualMetricID = '{0}'", TraxCredentialQualMetricID));
			if (rows != null && rows.Length == 1)
				row = new TraxCredentialQualMetric(this, rows[0]);
			return row;
		}
		#endregion
		
		#region AddParameters
		
		#region AddInsertParameters
		protected override void AddInsertParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			// The identity key is omitted here, matching the INSERT column list.
			AddParameter(command, TraxCredentialQualIDCol);
			AddParameter(command, QualificationMetricIDCol);
			AddParameter(command, ValueCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}
		#endregion

		#region AddUpdateParameters
		protected override void AddUpdateParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			AddParameter(command, TraxCredentialQualIDCol);
			AddParameter(command, QualificationMetricIDCol);
			AddParameter(command, ValueCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			// The key comes last, matching the trailing WHERE parameter of the UPDATE text. Keep
			// this order in step with the command text.
			AddParameter(command, TraxCredentialQualMetricIDCol);
		}
		#endregion

		#region AddDeleteParameters
		protected override void AddDeleteParameters(System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn)
		{
			AddParameter(command, TraxCredentialQualMetricIDCol);
		}
		#endregion

		#endregion
		
		#region Rows

		/// <summary>
		/// Rows provides a convenient, typed way to read the contents of the table as they are contained in the buffer.
		/// </summary>
		public IList<TraxCredentialQualMetric> Rows
		{
			// A fresh wrapper is created on each access; its indexer setter is not supported.
			get { return new TypedReadOnlyTableWrapper(this); }
		}

		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<TraxCredentialQualMetric>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table) { }

			public override TraxCredentialQualMetric this[int index]
			{
				get
				{
					return new TraxCredentialQualMetric(Table, Table.DataTable.Rows[index]);
				}
				set
				{
					NotSupported();
				}
			}
		}
		#endregion	

		#region FillByPk, FillBy functions

		/// <summary>
		/// This overload does not clear the buffer before filling, unlike the array overload.
		/// </summary>
		public void FillByPk(Int32 TraxCredentialQualMetricID)
		{
  			var p = new Parameter(TraxCredentialQualMetricIDCol, TraxCredentialQualMetricID);
  			AddSelectParameter(p);
  			SelectWhereText = " WHERE " + p.Clause;
  			Fill();
		}
		
		#endregion

	}
}
