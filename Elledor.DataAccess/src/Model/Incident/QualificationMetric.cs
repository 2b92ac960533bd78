/*
 * Maps the QualificationMetric database table onto an ADO.NET DataTable and gives typed access to
 * its rows. QualificationMetricTable sets up the DataTable schema, the column metadata and the SQL
 * command texts when it is constructed. Its Fill methods set a WHERE/ORDER BY fragment and call
 * the base Fill, while its Select methods search only rows already held in memory.
 * QualificationMetric wraps one DataRow, holds no values of its own, and reads and writes every
 * column through the base GetField/SetField helpers. Indexers and lookups create these wrappers on
 * demand, and overrides of the base parameter hooks supply the insert, update and delete
 * parameters.
 */
namespace Elledor.DataAccess.Model.Incident
{
   using System;
   using System.Collections.Generic;
   using System.Text;
   using System.Data;
   using System.Data.Common;
   using System.Data.SqlClient;
   using System.Data.SqlTypes;
   using Elledor.DataAccess.Common;

   /// <summary>
   /// Typed row wrapper for QualificationMetric.  
   /// </summary>
   public class QualificationMetric : Row
   {
		/// <summary>
		/// Enumeration of QualificationMetricType values.
		/// </summary>
		public enum Enum_MetricTypes
		{
			/// <summary>Issue Date</summary>
			IssueDate						= 0
			/// <summary>Expiration Date</summary>
			, ExpirationDate				= 1
			/// <summary>Certification Number</summary>
			, CertificationNumber			= 2
		}

		#region Name/Column Reference
		/// <summary>
		/// These names serve at once as DataTable column names, ColumnsDict keys, SQL column names
		/// and, with an "@" prefix, command parameter names. Renaming one therefore has to match
		/// the database column and every command text in QualificationMetricTable.
		/// </summary>
		public static readonly string C_QUALIFICATIONMETRICID				= "QualificationMetricID";
		public static readonly string C_QUALIFICATIONDEFINITIONID			= "QualificationDefinitionID";
		public static readonly string C_TYPECODE							= "TypeCode";
		public static readonly string C_METRICTEXT							= "MetricText";
		public static readonly string C_ORDERINDEX							= "OrderIndex";
		public static readonly string C_VALUETYPECODE						= "ValueTypeCode";
		public static readonly string C_REQUIRED							= "Required";
		public static readonly string C_EDITABLE							= "Editable";
		public static readonly string C_MAXLENGTH							= "MaxLength";
		public static readonly string C_DEFAULTVALUE						= "DefaultValue";
		public static readonly string C_VALUEMINIMUM						= "ValueMinimum";
		public static readonly string C_VALUEMINIMUMEQUATION				= "ValueMinimumEquation";
		public static readonly string C_VALUEMAXIMUM						= "ValueMaximum";
		public static readonly string C_VALUEMAXIMUMEQUATION				= "ValueMaximumEquation";
		public static readonly string C_ROWID								= "RowID";
		public static readonly string C_ROWCREATED							= "RowCreated";
		public static readonly string C_ROWVERSION							= "RowVersion";
		public static readonly string C_ROWSTATUS							= "RowStatus";
		#endregion

		/// <summary>
		/// Constructor that takes the parent table and the underlying row.
		/// </summary>
		/// <param name="table">Parent table.</param>
		/// <param name="row">Underlying row.</param>
		public QualificationMetric(Table table, DataRow row) : base(table, row)
		{
			// A DataRow fresh from DataTable.NewRow holds DBNull in every column that has no
			// DataColumn default, so the two flags start as false rather than null. This runs each
			// time a wrapper is built, including the throwaway wrappers made by the indexers, and
			// it writes to the shared row whenever it finds a null.
			if(Convert.IsDBNull(row["Required"])) row["Required"] = false;
			if(Convert.IsDBNull(row["Editable"])) row["Editable"] = false;
		}

		#region Column Wrappers
		/// <summary>
		/// QualificationMetricID column wrapper.
		/// </summary>
		public int QualificationMetricID
		{
			get
			{
				// Int32.MinValue is passed as the companion value for this int column in both the
				// getter and the setter. The same pairing is used by every int wrapper below, so
				// callers should compare against it rather than against 0.
				return GetField<int>(C_QUALIFICATIONMETRICID, Int32.MinValue);
			}
			set
			{
				SetField<int>(C_QUALIFICATIONMETRICID, value, Int32.MinValue);
			}
		}

		/// <summary>
		/// QualificationDefinitionID column wrapper.
		/// </summary>
		public int QualificationDefinitionID
		{
			get
			{
				return GetField<int>(C_QUALIFICATIONDEFINITIONID, Int32.MinValue);
			}
			set
			{
				SetField<int>(C_QUALIFICATIONDEFINITIONID, value, Int32.MinValue);
			}
		}

		/// <summary>
		/// TypeCode column wrapper.
		/// </summary>
		public int TypeCode
		{
			get
			{
				return GetField<int>(C_TYPECODE, Int32.MinValue);
			}
			set
			{
				SetField<int>(C_TYPECODE, value, Int32.MinValue);
			}
		}

		/// <summary>
		/// MetricText column wrapper.
		/// </summary>
		public string MetricText
		{
			get
			{
				// String columns pass String.Empty here, so a caller reading MetricText gets a
				// string and not null back from this wrapper.
				return GetField(C_METRICTEXT, String.Empty);
			}
			set
			{
				// The setter passes MaximumLength from the static column metadata in
				// QualificationMetricTable. For the text columns that Column object was built with
				// 25, and for RowStatus with 1.
				SetField(C_METRICTEXT, value, QualificationMetricTable.MetricTextCol.MaximumLength);
			}
		}

		/// <summary>
		/// OrderIndex column wrapper.
		/// </summary>
		public int OrderIndex
		{
			get
			{
				return GetField<int>(C_ORDERINDEX, Int32.MinValue);
			}
			set
			{
				SetField<int>(C_ORDERINDEX, value, Int32.MinValue);
			}
		}

		/// <summary>
		/// ValueTypeCode column wrapper.
		/// </summary>
		public int ValueTypeCode
		{
			get
			{
				return GetField<int>(C_VALUETYPECODE, Int32.MinValue);
			}
			set
			{
				SetField<int>(C_VALUETYPECODE, value, Int32.MinValue);
			}
		}

		/// <summary>
		/// Required column wrapper.
		/// </summary>
		public bool Required
		{
			get
			{
				// The bool setters pass no companion value, unlike the int and DateTime setters.
				// The row constructor has already replaced a null flag with false before this
				// getter can run.
				return GetField<bool>(C_REQUIRED, false);
			}
			set
			{
				SetField<bool>(C_REQUIRED, value);
			}
		}

		/// <summary>
		/// Editable column wrapper.
		/// </summary>
		public bool Editable
		{
			get
			{
				return GetField<bool>(C_EDITABLE, false);
			}
			set
			{
				SetField<bool>(C_EDITABLE, value);
			}
		}

		/// <summary>
		/// MaxLength column wrapper.
		/// </summary>
		public int MaxLength
		{
			get
			{
				return GetField<int>(C_MAXLENGTH, Int32.MinValue);
			}
			set
			{
				SetField<int>(C_MAXLENGTH, value, Int32.MinValue);
			}
		}

		/// <summary>
		/// DefaultValue column wrapper.
		/// </summary>
		public string DefaultValue
		{
			get
			{
				return GetField(C_DEFAULTVALUE, String.Empty);
			}
			set
			{
				SetField(C_DEFAULTVALUE, value, QualificationMetricTable.DefaultValueCol.MaximumLength);
			}
		}

		/// <summary>
		/// ValueMinimum column wrapper.
		/// </summary>
		public string ValueMinimum
		{
			get
			{
				return GetField(C_VALUEMINIMUM, String.Empty);
			}
			set
			{
				SetField(C_VALUEMINIMUM, value, QualificationMetricTable.ValueMinimumCol.MaximumLength);
			}
		}

		/// <summary>
		/// ValueMinimumEquation column wrapper.
		/// </summary>
		public string ValueMinimumEquation
		{
			get
			{
				return GetField(C_VALUEMINIMUMEQUATION, String.Empty);
			}
			set
			{
				SetField(C_VALUEMINIMUMEQUATION, value, QualificationMetricTable.ValueMinimumEquationCol.MaximumLength);
			}
		}

		/// <summary>
		/// ValueMaximum column wrapper.
		/// </summary>
		public string ValueMaximum
		{
			get
			{
				return GetField(C_VALUEMAXIMUM, String.Empty);
			}
			set
			{
				SetField(C_VALUEMAXIMUM, value, QualificationMetricTable.ValueMaximumCol.MaximumLength);
			}
		}

		/// <summary>
		/// ValueMaximumEquation column wrapper.
		/// </summary>
		public string ValueMaximumEquation
		{
			get
			{
				return GetField(C_VALUEMAXIMUMEQUATION, String.Empty);
			}
			set
			{
				SetField(C_VALUEMAXIMUMEQUATION, value, QualificationMetricTable.ValueMaximumEquationCol.MaximumLength);
			}
		}

		/// <summary>
		/// RowID column wrapper.
		/// </summary>
		public override Guid RowID
		{
			get
			{
				// Guid.Empty is the companion value for reads, and the setter passes none, so
				// writing Guid.Empty stores that value like any other.
				return GetField<Guid>(C_ROWID, Guid.Empty);
			}
			set
			{
				SetField<Guid>(C_ROWID, value);
			}
		}

		/// <summary>
		/// RowCreated column wrapper.
		/// </summary>
		public override DateTime RowCreated
		{
			get
			{
				// DateTime.MinValue is paired with both reads and writes of RowCreated. The
				// DataColumn is in UTC mode, so values read back carry DateTimeKind.Utc.
				return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue);
			}
			set
			{
				SetField<DateTime>(C_ROWCREATED, value, DateTime.MinValue);
			}
		}

		/// <summary>
		/// RowVersion column wrapper.
		/// </summary>
		public override DateTime RowVersion
		{
			get
			{
				return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue);
			}
			set
			{
				SetField<DateTime>(C_ROWVERSION, value, DateTime.MinValue);
			}
		}

		/// <summary>
		/// RowStatus column wrapper.
		/// </summary>
		public override string RowStatus
		{
			get
			{
				return GetField(C_ROWSTATUS, String.Empty);
			}
			set
			{
				// RowStatus was defined with length 1 and is the only string column whose metadata
				// passes false as the fourth Column argument.
				SetField(C_ROWSTATUS, value, QualificationMetricTable.RowStatusCol.MaximumLength);
			}
		}

		#endregion Column Wrappers

		/// <summary>
		/// Return a string representation of the row.
		/// </summary>
		/// <returns>String representation of the row.</returns>
		public override string ToString()
		{
			// Builds one line of the form "QualificationMetric Row | QualificationMetricID=<value>
			// | QualificationDefinitionID=<value> | ..." covering all 18 columns in ColumnIndex
			// order. Each value comes through its property getter, so a column is shown as the
			// getter returns it and not as the raw DataRow content.
			StringBuilder builder = new StringBuilder();
			builder.Append("QualificationMetric Row");
			builder.Append(" | " + C_QUALIFICATIONMETRICID + "=");
			builder.Append(QualificationMetricID);
			builder.Append(" | " + C_QUALIFICATIONDEFINITIONID + "=");
			builder.Append(QualificationDefinitionID);
			builder.Append(" | " + C_TYPECODE + "=");
			builder.Append(TypeCode);
			builder.Append(" | " + C_METRICTEXT + "=");
			builder.Append(MetricText);
			builder.Append(" | " + C_ORDERINDEX + "=");
			builder.Append(OrderIndex);
			builder.Append(" | " + C_VALUETYPECODE + "=");
			builder.Append(ValueTypeCode);
			builder.Append(" | " + C_REQUIRED + "=");
			builder.Append(Required);
			builder.Append(" | " + C_EDITABLE + "=");
			builder.Append(Editable);
			builder.Append(" | " + C_MAXLENGTH + "=");
			builder.Append(MaxLength);
			builder.Append(" | " + C_DEFAULTVALUE + "=");
			builder.Append(DefaultValue);
			builder.Append(" | " + C_VALUEMINIMUM + "=");
			builder.Append(ValueMinimum);
			builder.Append(" | " + C_VALUEMINIMUMEQUATION + "=");
			builder.Append(ValueMinimumEquation);
			builder.Append(" | " + C_VALUEMAXIMUM + "=");
			builder.Append(ValueMaximum);
			builder.Append(" | " + C_VALUEMAXIMUMEQUATION + "=");
			builder.Append(ValueMaximumEquation);
			builder.Append(" | " + C_ROWID + "=");
			builder.Append(RowID);
			builder.Append(" | " + C_ROWCREATED + "=");
			builder.Append(RowCreated);
			builder.Append(" | " + C_ROWVERSION + "=");
			builder.Append(RowVersion);
			builder.Append(" | " + C_ROWSTATUS + "=");
			builder.Append(RowStatus);
			return builder.ToString();
		}
	}

   /// <summary>
   /// Typed table wrapper for the QualificationMetric table.  
   /// </summary>
   public class QualificationMetricTable : Table
   {
		/// <summary>
		/// Enumeration that lists each of the columns for the table.
		/// </summary>
		public enum ColumnIndex
		{
			/// <summary>QualificationMetricID</summary>
			QualificationMetricID
			/// <summary>QualificationDefinitionID</summary>
			, QualificationDefinitionID
			/// <summary>TypeCode</summary>
			, TypeCode
			/// <summary>MetricText</summary>
			, MetricText
			/// <summary>OrderIndex</summary>
			, OrderIndex
			/// <summary>ValueTypeCode</summary>
			, ValueTypeCode
			/// <summary>Required</summary>
			, Required
			/// <summary>Editable</summary>
			, Editable
			/// <summary>MaxLength</summary>
			, MaxLength
			/// <summary>DefaultValue</summary>
			, DefaultValue
			/// <summary>ValueMinimum</summary>
			, ValueMinimum
			/// <summary>ValueMinimumEquation</summary>
			, ValueMinimumEquation
			/// <summary>ValueMaximum</summary>
			, ValueMaximum
			/// <summary>ValueMaximumEquation</summary>
			, ValueMaximumEquation
			/// <summary>RowID</summary>
			, RowID
			/// <summary>RowCreated</summary>
			, RowCreated
			/// <summary>RowVersion</summary>
			, RowVersion
			/// <summary>RowStatus</summary>
			, RowStatus
		}

		/// <summary>
		/// _model and _tableName are handed to the base Table constructor. _identityColumn and
		/// _primaryKeyColumns are copied onto the instance in the table constructor.
		/// </summary>
		private static readonly string _model						= "Incident";
		private static readonly string _tableName					= "QualificationMetric";
		private static readonly string _identityColumn				= QualificationMetric.C_QUALIFICATIONMETRICID;
		private static readonly string[] _primaryKeyColumns			= { QualificationMetric.C_QUALIFICATIONMETRICID };
		/// <summary>
		/// The six arguments are the column name, a type name, the parameter name, a flag, a length
		/// and a second flag. The first flag is true for MaxLength through RowVersion and false for
		/// the rest. The length is 25 for the text columns, 1 for RowStatus and 0 for every other
		/// column.
		/// </summary>
		internal static readonly Column QualificationMetricIDCol	= new Column(QualificationMetric.C_QUALIFICATIONMETRICID, "Int32", "@" + QualificationMetric.C_QUALIFICATIONMETRICID, false, 0, false);
		internal static readonly Column QualificationDefinitionIDCol = new Column(QualificationMetric.C_QUALIFICATIONDEFINITIONID, "Int32", "@" + QualificationMetric.C_QUALIFICATIONDEFINITIONID, false, 0, false);
		internal static readonly Column TypeCodeCol					= new Column(QualificationMetric.C_TYPECODE, "Int32", "@" + QualificationMetric.C_TYPECODE, false, 0, false);
		internal static readonly Column MetricTextCol				= new Column(QualificationMetric.C_METRICTEXT, "String", "@" + QualificationMetric.C_METRICTEXT, false, 25, false);
		internal static readonly Column OrderIndexCol				= new Column(QualificationMetric.C_ORDERINDEX, "Int32", "@" + QualificationMetric.C_ORDERINDEX, false, 0, false);
		internal static readonly Column ValueTypeCodeCol			= new Column(QualificationMetric.C_VALUETYPECODE, "Int32", "@" + QualificationMetric.C_VALUETYPECODE, false, 0, false);
		internal static readonly Column RequiredCol					= new Column(QualificationMetric.C_REQUIRED, "Boolean", "@" + QualificationMetric.C_REQUIRED, false, 0, false);
		internal static readonly Column EditableCol					= new Column(QualificationMetric.C_EDITABLE, "Boolean", "@" + QualificationMetric.C_EDITABLE, false, 0, false);
		internal static readonly Column MaxLengthCol				= new Column(QualificationMetric.C_MAXLENGTH, "Int32", "@" + QualificationMetric.C_MAXLENGTH, true, 0, false);
		internal static readonly Column DefaultValueCol				= new Column(QualificationMetric.C_DEFAULTVALUE, "String", "@" + QualificationMetric.C_DEFAULTVALUE, true, 25, false);
		internal static readonly Column ValueMinimumCol				= new Column(QualificationMetric.C_VALUEMINIMUM, "String", "@" + QualificationMetric.C_VALUEMINIMUM, true, 25, false);
		internal static readonly Column ValueMinimumEquationCol		= new Column(QualificationMetric.C_VALUEMINIMUMEQUATION, "String", "@" + QualificationMetric.C_VALUEMINIMUMEQUATION, true, 25, false);
		internal static readonly Column ValueMaximumCol				= new Column(QualificationMetric.C_VALUEMAXIMUM, "String", "@" + QualificationMetric.C_VALUEMAXIMUM, true, 25, false);
		internal static readonly Column ValueMaximumEquationCol		= new Column(QualificationMetric.C_VALUEMAXIMUMEQUATION, "String", "@" + QualificationMetric.C_VALUEMAXIMUMEQUATION, true, 25, false);
		internal static readonly Column RowIDCol					= new Column(QualificationMetric.C_ROWID, "Guid", "@" + QualificationMetric.C_ROWID, true, 0, false);
		internal static readonly Column RowCreatedCol				= new Column(QualificationMetric.C_ROWCREATED, "DateTime", "@" + QualificationMetric.C_ROWCREATED, true, 0, false);
		internal static readonly Column RowVersionCol				= new Column(QualificationMetric.C_ROWVERSION, "DateTime", "@" + QualificationMetric.C_ROWVERSION, true, 0, false);
		internal static readonly Column RowStatusCol				= new Column(QualificationMetric.C_ROWSTATUS, "String", "@" + QualificationMetric.C_ROWSTATUS, false, 1, false);
		/// <summary>
		/// One dictionary is shared by every QualificationMetricTable instance, because the table
		/// constructor assigns this same object to Columns. It is filled in the static constructor,
		/// which runs after the Column fields above have been initialised by their field
		/// initialisers.
		/// </summary>
		internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

		/// <summary>
		/// Selects all 18 columns in ColumnIndex order, with no WHERE clause of its own. The Fill
		/// methods below narrow the query only through SelectWhereText.
		/// </summary>
		private static readonly string _selectCommandText =
"SELECT " +
"QualificationMetricID, QualificationDefinitionID, TypeCode, MetricText, " +
"OrderIndex, ValueTypeCode, Required, Editable, MaxLength, DefaultValue, " +
"ValueMinimum, ValueMinimumEquation, ValueMaximum, ValueMaximumEquation, " +
"RowID, RowCreated, RowVersion, RowStatus " +
"FROM QualificationMetric";

		/// <summary>
		/// QualificationMetricID is left out of the column list and the VALUES list, matching its
		/// role as _identityColumn. AddInsertParameters likewise adds no parameter for it.
		/// </summary>
		private static readonly string _insertCommandText =
"INSERT INTO QualificationMetric(" +
"QualificationDefinitionID, TypeCode, MetricText, " +
"OrderIndex, ValueTypeCode, Required, Editable, " +
"MaxLength, DefaultValue, ValueMinimum, ValueMinimumEquation, " +
"ValueMaximum, ValueMaximumEquation, RowID, RowCreated, " +
"RowVersion, RowStatus" +
") VALUES (" +
"@QualificationDefinitionID, @TypeCode, @MetricText, @OrderIndex, " +
"@ValueTypeCode, @Required, @Editable, @MaxLength, @DefaultValue, " +
"@ValueMinimum, @ValueMinimumEquation, @ValueMaximum, " +
"@ValueMaximumEquation, @RowID, @RowCreated, @RowVersion, @RowStatus" +
")";

		/// <summary>
		/// Every column except the key is overwritten, including RowID and RowCreated.
		/// QualificationMetricID appears only in the WHERE clause, so its parameter is added last
		/// in AddUpdateParameters, in the same place it takes in this text.
		/// </summary>
		private static readonly string _updateCommandText =
"UPDATE QualificationMetric SET QualificationDefinitionID = @QualificationDefinitionID, TypeCode = @TypeCode, MetricText = @MetricText, OrderIndex = @OrderIndex, ValueTypeCode = @ValueTypeCode, Required = @Required, Editable = @Editable, MaxLength = @MaxLength, DefaultValue = @DefaultValue, ValueMinimum = @ValueMinimum, ValueMinimumEquation = @ValueMinimumEquation, ValueMaximum = @ValueMaximum, ValueMaximumEquation = @ValueMaximumEquation, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE QualificationMetricID = @QualificationMetricID";

		private static readonly string _deleteCommandText =
"DELETE FROM QualificationMetric WHERE QualificationMetricID = @QualificationMetricID";

		/// <summary>
		/// Fill a range of rows.
		/// </summary>
		/// <param name="QualificationMetricIDs">Values for QualificationMetricID.</param>
		public void FillByPk(int[] QualificationMetricIDs)
		{
			// Clear runs before the length check, so an empty array leaves the table empty without
			// querying the database. A null array throws when Length is read.
			Clear();
			if(QualificationMetricIDs.Length > 0)
			{
				// The IN-list fragment is built by DataUtility and placed directly into
				// SelectWhereText. If DataUtility returns null or an empty string, Fill is skipped
				// and the table stays cleared.
				string sql = DataUtility.ArrayToSQLInString<int>(QualificationMetric.C_QUALIFICATIONMETRICID, QualificationMetricIDs);
				if(!String.IsNullOrEmpty(sql))
				{
					// For example, IDs {3, 9} give " WHERE <fragment> ORDER BY
					// QualificationMetricID", so the rows load in ascending key order.
					SelectWhereText = String.Format(" WHERE {0} ORDER BY {1}", sql, QualificationMetric.C_QUALIFICATIONMETRICID);
					Fill();
				}
			}
		}

		/// <summary>
		/// Fill by QualificationDefinitionID.
		/// </summary>
		public void FillByQualificationDefinitionID(int qualificationDefinitionID)
		{
			// Columns is ColumnsDict, so this lookup yields QualificationDefinitionIDCol. Unlike
			// the array overloads, the value is sent as a select parameter and is not formatted
			// into the SQL text.
			Clear();
			Parameter param = new Parameter(Columns[QualificationMetric.C_QUALIFICATIONDEFINITIONID], qualificationDefinitionID);
			AddSelectParameter(param);
			// param.Clause supplies the condition, and sorting by OrderIndex returns the metrics
			// of one definition in their configured order.
			SelectWhereText = String.Format(" WHERE {0} ORDER BY {1}", param.Clause, QualificationMetric.C_ORDERINDEX);
			Fill();
		}

		/// <summary>
		/// Fill by QualificationDefinitionIDs.
		/// </summary>
		public void FillByQualificationDefinitionID(int[] qualificationDefinitionIDs)
		{
			Clear();
			if(qualificationDefinitionIDs.Length > 0)
			{
				// This follows the same clear, check and skip path as FillByPk(int[]): an empty
				// array or an empty fragment leaves the table cleared without a query.
				string sql = DataUtility.ArrayToSQLInString<int>(QualificationMetric.C_QUALIFICATIONDEFINITIONID, qualificationDefinitionIDs);
				if(!String.IsNullOrEmpty(sql))
				{
					// The rows are sorted first by QualificationDefinitionID and then by
					// OrderIndex. The metrics of each definition therefore arrive together and in
					// order, which is the same order SelectByQualificationDefinitionID gives for a
					// single definition.
					SelectWhereText = String.Format(" WHERE {0} ORDER BY {1}, {2}", sql, QualificationMetric.C_QUALIFICATIONDEFINITIONID, QualificationMetric.C_ORDERINDEX);
					Fill();
				}
			}
		}

		/// <summary>
		/// Select records from the table by a foreign key value.
		/// Does not query the database.
		/// </summary>
		public List<QualificationMetric> SelectByQualificationDefinitionID(int qualificationDefinitionID)
		{
			List<QualificationMetric> rows = new List<QualificationMetric>();
			DataRow[] foundRows;
			// DataTable.Select takes a filter expression and a sort string. For ID 7 the filter is
			// "QualificationDefinitionID = 7" and the sort is "OrderIndex", so matching rows come
			// back in ascending OrderIndex. Only rows already loaded into this table are searched.
			foundRows = DataTable.Select(String.Format("{0} = {1}", QualificationMetric.C_QUALIFICATIONDEFINITIONID, qualificationDefinitionID), QualificationMetric.C_ORDERINDEX);
			if(foundRows != null)
			{
				foreach(DataRow row in foundRows)
				{
					// Each match gets a new wrapper, and its constructor may write false into a
					// null Required or Editable column of that row.
					rows.Add(new QualificationMetric(this, row));
				}
			}
			return rows;
		}

		/// <summary>
		/// Static constructor.
		/// </summary>
		static QualificationMetricTable()
		{
			// The keys are the C_ constants, so lookups through Columns or GetColumn are
			// case-sensitive and must use those exact names.
			ColumnsDict[QualificationMetric.C_QUALIFICATIONMETRICID] = QualificationMetricIDCol;
			ColumnsDict[QualificationMetric.C_QUALIFICATIONDEFINITIONID] = QualificationDefinitionIDCol;
			ColumnsDict[QualificationMetric.C_TYPECODE] = TypeCodeCol;
			ColumnsDict[QualificationMetric.C_METRICTEXT] = MetricTextCol;
			ColumnsDict[QualificationMetric.C_ORDERINDEX] = OrderIndexCol;
			ColumnsDict[QualificationMetric.C_VALUETYPECODE] = ValueTypeCodeCol;
			ColumnsDict[QualificationMetric.C_REQUIRED] = RequiredCol;
			ColumnsDict[QualificationMetric.C_EDITABLE] = EditableCol;
			ColumnsDict[QualificationMetric.C_MAXLENGTH] = MaxLengthCol;
			ColumnsDict[QualificationMetric.C_DEFAULTVALUE] = DefaultValueCol;
			ColumnsDict[QualificationMetric.C_VALUEMINIMUM] = ValueMinimumCol;
			ColumnsDict[QualificationMetric.C_VALUEMINIMUMEQUATION] = ValueMinimumEquationCol;
			ColumnsDict[QualificationMetric.C_VALUEMAXIMUM] = ValueMaximumCol;
			ColumnsDict[QualificationMetric.C_VALUEMAXIMUMEQUATION] = ValueMaximumEquationCol;
			ColumnsDict[QualificationMetric.C_ROWID] = RowIDCol;
			ColumnsDict[QualificationMetric.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[QualificationMetric.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[QualificationMetric.C_ROWSTATUS] = RowStatusCol;
		}

		/// <summary>
		/// Find a column by name.
		/// Returns null if not found.
		/// </summary>
		public static Column GetColumn(string name)
		{
			// TryGetValue leaves column null when the name is absent, which is the value returned
			// on a miss. A null name throws from the dictionary instead.
			Column column;
			ColumnsDict.TryGetValue(name, out column);
			return column;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public QualificationMetricTable() : base(_model, _tableName)
		{
			// The base-class properties are set before the DataColumns are added. The command
			// texts and column metadata are the shared static values, so every instance issues
			// identical SQL.
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
			Columns = ColumnsDict;
			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;
			// The columns are added in the same order as the ColumnIndex enum, whose implicit
			// values run from 0 to 17. A ColumnIndex value therefore equals that column's ordinal
			// in this DataTable, and the order has to be kept in step if columns are added or
			// moved.
			_table.Columns.Add(new DataColumn(QualificationMetric.C_QUALIFICATIONMETRICID, typeof(int)));
			_table.Columns.Add(new DataColumn(QualificationMetric.C_QUALIFICATIONDEFINITIONID, typeof(int)));
			_table.Columns.Add(new DataColumn(QualificationMetric.C_TYPECODE, typeof(int)));
			_table.Columns.Add(new DataColumn(QualificationMetric.C_METRICTEXT, typeof(string)));
			_table.Columns.Add(new DataColumn(QualificationMetric.C_ORDERINDEX, typeof(int)));
			_table.Columns.Add(new DataColumn(QualificationMetric.C_VALUETYPECODE, typeof(int)));
			_table.Columns.Add(new DataColumn(QualificationMetric.C_REQUIRED, typeof(bool)));
			_table.Columns.Add(new DataColumn(QualificationMetric.C_EDITABLE, typeof(bool)));
			_table.Columns.Add(new DataColumn(QualificationMetric.C_MAXLENGTH, typeof(int)));
			_table.Columns.Add(new DataColumn(QualificationMetric.C_DEFAULTVALUE, typeof(string)));
			_table.Columns.Add(new DataColumn(QualificationMetric.C_VALUEMINIMUM, typeof(string)));
			_table.Columns.Add(new DataColumn(QualificationMetric.C_VALUEMINIMUMEQUATION, typeof(string)));
			_table.Columns.Add(new DataColumn(QualificationMetric.C_VALUEMAXIMUM, typeof(string)));
			_table.Columns.Add(new DataColumn(QualificationMetric.C_VALUEMAXIMUMEQUATION, typeof(string)));
			_table.Columns.Add(new DataColumn(QualificationMetric.C_ROWID, typeof(Guid)));
			// In UTC mode the DataColumn stores DateTime values as UTC, and values read back are
			// marked DateTimeKind.Utc. Only RowCreated and RowVersion are set up this way.
			_table.Columns.Add(new DataColumn(QualificationMetric.C_ROWCREATED, typeof(DateTime)){DateTimeMode = DataSetDateTime.Utc});
			_table.Columns.Add(new DataColumn(QualificationMetric.C_ROWVERSION, typeof(DateTime)){DateTimeMode = DataSetDateTime.Utc});
			_table.Columns.Add(new DataColumn(QualificationMetric.C_ROWSTATUS, typeof(string)));
		}

		/// <summary>
		/// Create a new row.
		/// </summary>
		public QualificationMetric NewRow()
		{
			DataRow row;
			// The DataRow is created with this table's schema but is not yet in its Rows
			// collection. It becomes part of the table only when passed to Add, as AddNewRow does.
			row = _table.NewRow();
			return new QualificationMetric(this, row);
		}

		/// <summary>
		/// Add a new row to the table and return that row.
		/// </summary>
		public QualificationMetric AddNewRow()
		{
			// The wrapper constructor has already set Required and Editable to false before the
			// row is handed to the base Add.
			QualificationMetric row = NewRow();
			Add(row);
			return row;
		}

		/// <summary>
		/// Direct access to the row list.
		/// </summary>
		public IList<QualificationMetric> Rows
		{
			get
			{
				// A new wrapper object is returned on every access. It exposes the rows as a
				// read-only list view over this table rather than a copy.
				return new TypedReadOnlyTableWrapper(this);
			}
		}

		/// <summary>
		/// ReadOnlyTableWrapper for QualificationMetric.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<QualificationMetric>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table)
			{
			}

			public override QualificationMetric this[int index]
			{
				get
				{
					// Every read builds a new QualificationMetric around the live DataRow. Two
					// reads of the same index therefore give distinct objects that share one row,
					// and reference comparison between them is false.
					return new QualificationMetric(Table, Table.DataTable.Rows[index]);
				}
				set
				{
					// Replacing a row through this list is rejected. Rows are added through Add or
					// AddNewRow instead.
					NotSupported();
				}
			}
		}

		/// <summary>
		/// Indexer.  Enables the object to return individual rows.
		/// </summary>
		public QualificationMetric this[int idx]
		{
			get
			{
				// An index outside 0 to Rows.Count - 1 makes DataRowCollection throw
				// IndexOutOfRangeException. As with the Rows view, each call returns a fresh
				// wrapper over the same DataRow.
				DataRow row = DataTable.Rows[idx];
				QualificationMetric rowWrap = new QualificationMetric(this, row);
				return rowWrap;
			}
		}

		/// <summary>
		/// Select by the primary key value(s).
		/// </summary>
		public QualificationMetric SelectByPk(int QualificationMetricID)
		{
			QualificationMetric row = null;
			// The key is formatted inside quotes, giving for example "QualificationMetricID =
			// '5'", and DataTable.Select converts the quoted text to the int column type for
			// comparison. Only rows already loaded are searched.
			DataRow[] rows = DataTable.Select(String.Format("QualificationMetricID = '{0}'", QualificationMetricID));
			// A wrapper is returned only when exactly one row matches. Zero matches, or more than
			// one, return null.
			if(rows != null && rows.Length == 1)
				row = new QualificationMetric(this, rows[0]);
			return row;
		}

		/// <summary>
		/// Add the parameters to the insert command.
		/// </summary>
		protected override void AddInsertParameters(DbCommand command, DbConnection conn)
		{
			// These calls follow the column order of _insertCommandText, and the identity column
			// is left out here just as it is in the INSERT.
			AddParameter(command, QualificationDefinitionIDCol);
			AddParameter(command, TypeCodeCol);
			AddParameter(command, MetricTextCol);
			AddParameter(command, OrderIndexCol);
			AddParameter(command, ValueTypeCodeCol);
			AddParameter(command, RequiredCol);
			AddParameter(command, EditableCol);
			AddParameter(command, MaxLengthCol);
			AddParameter(command, DefaultValueCol);
			AddParameter(command, ValueMinimumCol);
			AddParameter(command, ValueMinimumEquationCol);
			AddParameter(command, ValueMaximumCol);
			AddParameter(command, ValueMaximumEquationCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
		}

		/// <summary>
		/// Add the parameters to the update command.
		/// </summary>
		protected override void AddUpdateParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, QualificationDefinitionIDCol);
			AddParameter(command, TypeCodeCol);
			AddParameter(command, MetricTextCol);
			AddParameter(command, OrderIndexCol);
			AddParameter(command, ValueTypeCodeCol);
			AddParameter(command, RequiredCol);
			AddParameter(command, EditableCol);
			AddParameter(command, MaxLengthCol);
			AddParameter(command, DefaultValueCol);
			AddParameter(command, ValueMinimumCol);
			AddParameter(command, ValueMinimumEquationCol);
			AddParameter(command, ValueMaximumCol);
			AddParameter(command, ValueMaximumEquationCol);
			AddParameter(command, RowIDCol);
			AddParameter(command, RowCreatedCol);
			AddParameter(command, RowVersionCol);
			AddParameter(command, RowStatusCol);
			// The key parameter comes last, after all the SET values, matching where
			// @QualificationMetricID appears in _updateCommandText.
			AddParameter(command, QualificationMetricIDCol);
		}

		/// <summary>
		/// Add the parameters to the delete command.
		/// </summary>
		protected override void AddDeleteParameters(DbCommand command, DbConnection conn)
		{
			AddParameter(command, QualificationMetricIDCol);
		}

		/// <summary>
		/// Select one row by the primary key.
		/// </summary>
		public void FillByPk(int QualificationMetricID)
		{
			// This overload uses a select parameter for the key, as
			// FillByQualificationDefinitionID(int) does.
			Parameter param = new Parameter(QualificationMetricIDCol, QualificationMetricID);
			AddSelectParameter(param);
			// Unlike the array overload, this method does not call Clear first and adds no ORDER
			// BY. Whether rows loaded earlier are kept depends on the base Fill.
			SelectWhereText = " WHERE " + param.Clause;
			Fill();
		}
	}
}
