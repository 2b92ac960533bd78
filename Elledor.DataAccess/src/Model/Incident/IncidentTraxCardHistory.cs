/*
 * Maps the IncidentTraxCardHistory database table onto an in-memory DataTable. The row class
 * exposes each column as a typed property over one DataRow. The table class holds the column
 * definitions, the SQL text for select, insert, update and delete, and the order in which
 * parameters are bound for each. A static constructor fills one shared name-to-column dictionary
 * that every table instance gets as its column set. The Fill methods bind a single WHERE parameter
 * before calling the inherited Fill, while SelectByPk and SelectByLk only search rows already
 * loaded, and two relations link each row to its IncidentTrax and IncidentDevice rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using Elledor.DataAccess;
using Elledor.DataAccess.Common;

namespace Elledor.DataAccess.Model.Incident
{
	#region Table Item
	
	/// <summary>
	/// Typed view of one DataRow of the IncidentTraxCardHistory table; every property reads and
	/// writes the underlying row through the inherited GetField and SetField by column name.
	/// </summary>
	public class IncidentTraxCardHistory : Row
	{
		/// <summary>
		/// The table is passed along with the row so the base class can reach the owning table's
		/// metadata.
		/// </summary>
		public IncidentTraxCardHistory( Table table, DataRow row ) : base( table, row ) {}

		/// <summary>
		/// Each column name constant is used as the DataColumn name, as the Columns dictionary key
		/// and, with a leading "@", as the SQL parameter name. The SQL strings in the table class
		/// spell these names out literally, so a rename has to be made in both places.
		/// </summary>
		public static readonly string C_INCIDENTTRAXCARDHISTORYID = "IncidentTraxCardHistoryID";
		public static readonly string C_ACTIVITYDATE = "ActivityDate";
		public static readonly string C_CERTIFICATERESULT = "CertificateResult";
		public static readonly string C_PINRESULT = "PinResult";
		public static readonly string C_FACIALIMAGERESULT = "FacialImageResult";
		public static readonly string C_FINGERPRINTRESULT = "FingerprintResult";
		public static readonly string C_FINGERPRINTSCORE = "FingerprintScore";
		public static readonly string C_FINGERPRINTTHRESHOLD = "FingerprintThreshold";
		public static readonly string C_FINGERPRINTATTEMPTS = "FingerprintAttempts";
		public static readonly string C_CARDRESULT = "CardResult";
		public static readonly string C_CARDREASON = "CardReason";
		public static readonly string C_VALIDATIONMETHOD = "ValidationMethod";
		public static readonly string C_INCIDENTTRAXID = "IncidentTraxID";
		public static readonly string C_INCIDENTDEVICEID = "IncidentDeviceID";
		public static readonly string C_ROWID = "RowID";
		public static readonly string C_ROWCREATED = "RowCreated";
		public static readonly string C_ROWVERSION = "RowVersion";
		public static readonly string C_ROWSTATUS = "RowStatus";

		/// <summary>
		/// Integer columns pass int.MinValue to both GetField and SetField as the default argument;
		/// keep the getter and setter values matched when changing a default.
		/// </summary>
		public int IncidentTraxCardHistoryID { get { return GetField<int>(C_INCIDENTTRAXCARDHISTORYID, int.MinValue); } set { SetField<int>(C_INCIDENTTRAXCARDHISTORYID, value, int.MinValue); } }

		public DateTime ActivityDate { get { return GetField<DateTime>(C_ACTIVITYDATE, DateTime.MinValue); } set { SetField<DateTime>(C_ACTIVITYDATE, value, DateTime.MinValue); } }

		public int CertificateResult { get { return GetField<int>(C_CERTIFICATERESULT, int.MinValue); } set { SetField<int>(C_CERTIFICATERESULT, value, int.MinValue); } }

		public int PinResult { get { return GetField<int>(C_PINRESULT, int.MinValue); } set { SetField<int>(C_PINRESULT, value, int.MinValue); } }

		public int FacialImageResult { get { return GetField<int>(C_FACIALIMAGERESULT, int.MinValue); } set { SetField<int>(C_FACIALIMAGERESULT, value, int.MinValue); } }

		public int FingerprintResult { get { return GetField<int>(C_FINGERPRINTRESULT, int.MinValue); } set { SetField<int>(C_FINGERPRINTRESULT, value, int.MinValue); } }

		public int FingerprintScore { get { return GetField<int>(C_FINGERPRINTSCORE, int.MinValue); } set { SetField<int>(C_FINGERPRINTSCORE, value, int.MinValue); } }

		public int FingerprintThreshold { get { return GetField<int>(C_FINGERPRINTTHRESHOLD, int.MinValue); } set { SetField<int>(C_FINGERPRINTTHRESHOLD, value, int.MinValue); } }

		public int FingerprintAttempts { get { return GetField<int>(C_FINGERPRINTATTEMPTS, int.MinValue); } set { SetField<int>(C_FINGERPRINTATTEMPTS, value, int.MinValue); } }

		public int CardResult { get { return GetField<int>(C_CARDRESULT, int.MinValue); } set { SetField<int>(C_CARDRESULT, value, int.MinValue); } }

		/// <summary>
		/// String setters pass the column's MaximumLength from the table class rather than a
		/// default value, so the length limit comes from the column definition.
		/// </summary>
		public string CardReason { get { return GetField<string>(C_CARDREASON, string.Empty); } set { SetField(C_CARDREASON, value, IncidentTraxCardHistoryTable.CardReasonCol.MaximumLength); } }

		public int ValidationMethod { get { return GetField<int>(C_VALIDATIONMETHOD, int.MinValue); } set { SetField<int>(C_VALIDATIONMETHOD, value, int.MinValue); } }

		public int IncidentTraxID { get { return GetField<int>(C_INCIDENTTRAXID, int.MinValue); } set { SetField<int>(C_INCIDENTTRAXID, value, int.MinValue); } }

		public int IncidentDeviceID { get { return GetField<int>(C_INCIDENTDEVICEID, int.MinValue); } set { SetField<int>(C_INCIDENTDEVICEID, value, int.MinValue); } }

		/// <summary>
		/// Unlike the other columns, the RowID setter passes no default value to SetField.
		/// </summary>
		public override Guid RowID { get { return GetField<Guid>(C_ROWID, Guid.Empty); } set { SetField<Guid>(C_ROWID, value); } }

		public override DateTime RowCreated { get { return GetField<DateTime>(C_ROWCREATED, DateTime.MinValue); } set { SetField<DateTime>(C_ROWCREATED, value, DateTime.MinValue); } }

		public override DateTime RowVersion { get { return GetField<DateTime>(C_ROWVERSION, DateTime.MinValue); } set { SetField<DateTime>(C_ROWVERSION, value, DateTime.MinValue); } }

		public override string RowStatus { get { return GetField<string>(C_ROWSTATUS, string.Empty); } set { SetField(C_ROWSTATUS, value, IncidentTraxCardHistoryTable.RowStatusCol.MaximumLength); } }

		/// <summary>
		/// Builds a single-line dump of every column in declaration order, for example
		/// "IncidentTraxCardHistory Row | IncidentTraxCardHistoryID=7 | ActivityDate=..."; DateTime
		/// values are formatted with the current culture by StringBuilder.Append.
		/// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append( "IncidentTraxCardHistory Row" );	
			sb.Append( " | " + C_INCIDENTTRAXCARDHISTORYID + "=" );
			sb.Append( IncidentTraxCardHistoryID );
			sb.Append( " | " + C_ACTIVITYDATE + "=" );
			sb.Append( ActivityDate );
			sb.Append( " | " + C_CERTIFICATERESULT + "=" );
			sb.Append( CertificateResult );
			sb.Append( " | " + C_PINRESULT + "=" );
			sb.Append( PinResult );
			sb.Append( " | " + C_FACIALIMAGERESULT + "=" );
			sb.Append( FacialImageResult );
			sb.Append( " | " + C_FINGERPRINTRESULT + "=" );
			sb.Append( FingerprintResult );
			sb.Append( " | " + C_FINGERPRINTSCORE + "=" );
			sb.Append( FingerprintScore );
			sb.Append( " | " + C_FINGERPRINTTHRESHOLD + "=" );
			sb.Append( FingerprintThreshold );
			sb.Append( " | " + C_FINGERPRINTATTEMPTS + "=" );
			sb.Append( FingerprintAttempts );
			sb.Append( " | " + C_CARDRESULT + "=" );
			sb.Append( CardResult );
			sb.Append( " | " + C_CARDREASON + "=" );
			sb.Append( CardReason );
			sb.Append( " | " + C_VALIDATIONMETHOD + "=" );
			sb.Append( ValidationMethod );
			sb.Append( " | " + C_INCIDENTTRAXID + "=" );
			sb.Append( IncidentTraxID );
			sb.Append( " | " + C_INCIDENTDEVICEID + "=" );
			sb.Append( IncidentDeviceID );
			sb.Append( " | " + C_ROWID + "=" );
			sb.Append( RowID );
			sb.Append( " | " + C_ROWCREATED + "=" );
			sb.Append( RowCreated );
			sb.Append( " | " + C_ROWVERSION + "=" );
			sb.Append( RowVersion );
			sb.Append( " | " + C_ROWSTATUS + "=" );
			sb.Append( RowStatus );
			return sb.ToString();
		}
	}

	#endregion

	#region Table

	/// <summary>
	/// Table definition for IncidentTraxCardHistory: the static members describe the schema and SQL
	/// once, and each instance wraps its own DataTable built from that schema.
	/// </summary>
	public class IncidentTraxCardHistoryTable : Table
	{
		/// <summary>
		/// The members follow the same order as the SELECT list and the DataColumns added in the
		/// constructor, so a column added or moved must be placed consistently in all three.
		/// </summary>
		public enum ColumnIndex {IncidentTraxCardHistoryID, ActivityDate, CertificateResult, PinResult, FacialImageResult, FingerprintResult, FingerprintScore, FingerprintThreshold, FingerprintAttempts, CardResult, CardReason, ValidationMethod, IncidentTraxID, IncidentDeviceID, RowID, RowCreated, RowVersion, RowStatus};

		static readonly string _model = "Incident";
		static readonly string _tableName = "IncidentTraxCardHistory";
		/// <summary>
		/// The identity column is also the only primary key column, and it is left out of the
		/// INSERT text and parameters.
		/// </summary>
		static readonly string _identityColumn = IncidentTraxCardHistory.C_INCIDENTTRAXCARDHISTORYID;
		static readonly string[] _primaryKeyColumns = new string[] { IncidentTraxCardHistory.C_INCIDENTTRAXCARDHISTORYID };

		/// <summary>
		/// Column metadata for each field: the name, the type name, the SQL parameter name built
		/// from "@" plus the column name, and further flags and a size. CardReason carries 50,
		/// RowStatus carries 1, and the others carry 0.
		/// </summary>
		internal static readonly Column IncidentTraxCardHistoryIDCol = new Column(IncidentTraxCardHistory.C_INCIDENTTRAXCARDHISTORYID, "Int32", "@" + IncidentTraxCardHistory.C_INCIDENTTRAXCARDHISTORYID, false, 0, false);
		internal static readonly Column ActivityDateCol = new Column(IncidentTraxCardHistory.C_ACTIVITYDATE, "DateTime", "@" + IncidentTraxCardHistory.C_ACTIVITYDATE, false, 0, true);
		internal static readonly Column CertificateResultCol = new Column(IncidentTraxCardHistory.C_CERTIFICATERESULT, "Int32", "@" + IncidentTraxCardHistory.C_CERTIFICATERESULT, true, 0, true);
		internal static readonly Column PinResultCol = new Column(IncidentTraxCardHistory.C_PINRESULT, "Int32", "@" + IncidentTraxCardHistory.C_PINRESULT, true, 0, true);
		internal static readonly Column FacialImageResultCol = new Column(IncidentTraxCardHistory.C_FACIALIMAGERESULT, "Int32", "@" + IncidentTraxCardHistory.C_FACIALIMAGERESULT, true, 0, true);
		internal static readonly Column FingerprintResultCol = new Column(IncidentTraxCardHistory.C_FINGERPRINTRESULT, "Int32", "@" + IncidentTraxCardHistory.C_FINGERPRINTRESULT, true, 0, true);
		internal static readonly Column FingerprintScoreCol = new Column(IncidentTraxCardHistory.C_FINGERPRINTSCORE, "Int32", "@" + IncidentTraxCardHistory.C_FINGERPRINTSCORE, true, 0, true);
		internal static readonly Column FingerprintThresholdCol = new Column(IncidentTraxCardHistory.C_FINGERPRINTTHRESHOLD, "Int32", "@" + IncidentTraxCardHistory.C_FINGERPRINTTHRESHOLD, true, 0, true);
		internal static readonly Column FingerprintAttemptsCol = new Column(IncidentTraxCardHistory.C_FINGERPRINTATTEMPTS, "Int32", "@" + IncidentTraxCardHistory.C_FINGERPRINTATTEMPTS, true, 0, true);
		internal static readonly Column CardResultCol = new Column(IncidentTraxCardHistory.C_CARDRESULT, "Int32", "@" + IncidentTraxCardHistory.C_CARDRESULT, true, 0, true);
		internal static readonly Column CardReasonCol = new Column(IncidentTraxCardHistory.C_CARDREASON, "String", "@" + IncidentTraxCardHistory.C_CARDREASON, true, 50, true);
		internal static readonly Column ValidationMethodCol = new Column(IncidentTraxCardHistory.C_VALIDATIONMETHOD, "Int32", "@" + IncidentTraxCardHistory.C_VALIDATIONMETHOD, true, 0, true);
		internal static readonly Column IncidentTraxIDCol = new Column(IncidentTraxCardHistory.C_INCIDENTTRAXID, "Int32", "@" + IncidentTraxCardHistory.C_INCIDENTTRAXID, true, 0, false);
		internal static readonly Column IncidentDeviceIDCol = new Column(IncidentTraxCardHistory.C_INCIDENTDEVICEID, "Int32", "@" + IncidentTraxCardHistory.C_INCIDENTDEVICEID, true, 0, false);
		internal static readonly Column RowIDCol = new Column(IncidentTraxCardHistory.C_ROWID, "Guid", "@" + IncidentTraxCardHistory.C_ROWID, false, 0, true);
		internal static readonly Column RowCreatedCol = new Column(IncidentTraxCardHistory.C_ROWCREATED, "DateTime", "@" + IncidentTraxCardHistory.C_ROWCREATED, false, 0, true);
		internal static readonly Column RowVersionCol = new Column(IncidentTraxCardHistory.C_ROWVERSION, "DateTime", "@" + IncidentTraxCardHistory.C_ROWVERSION, false, 0, true);
		internal static readonly Column RowStatusCol = new Column(IncidentTraxCardHistory.C_ROWSTATUS, "String", "@" + IncidentTraxCardHistory.C_ROWSTATUS, false, 1, false);

		/// <summary>
		/// Filled by the static constructor. C# runs the static field initializers above in textual
		/// order before that constructor, so every Col field is already set when it is stored here.
		/// </summary>
		internal static readonly IDictionary<string, Column> ColumnsDict = new Dictionary<string, Column>();

		/// <summary>
		/// SELECT without a WHERE clause; the Fill methods supply one through SelectWhereText.
		/// </summary>
		private static readonly string _selectCommandText = "SELECT IncidentTraxCardHistoryID, ActivityDate, CertificateResult, PinResult, FacialImageResult, FingerprintResult, FingerprintScore, FingerprintThreshold, FingerprintAttempts, CardResult, CardReason, ValidationMethod, IncidentTraxID, IncidentDeviceID, RowID, RowCreated, RowVersion, RowStatus FROM IncidentTraxCardHistory";
		/// <summary>
		/// Lists every column except IncidentTraxCardHistoryID, leaving the identity value to the
		/// database; the placeholders appear in the same order AddInsertParameters adds them.
		/// </summary>
		private static readonly string _insertCommandText = "INSERT INTO IncidentTraxCardHistory(ActivityDate, CertificateResult, PinResult, FacialImageResult, FingerprintResult, FingerprintScore, FingerprintThreshold, FingerprintAttempts, CardResult, CardReason, ValidationMethod, IncidentTraxID, IncidentDeviceID, RowID, RowCreated, RowVersion, RowStatus) VALUES (@ActivityDate, @CertificateResult, @PinResult, @FacialImageResult, @FingerprintResult, @FingerprintScore, @FingerprintThreshold, @FingerprintAttempts, @CardResult, @CardReason, @ValidationMethod, @IncidentTraxID, @IncidentDeviceID, @RowID, @RowCreated, @RowVersion, @RowStatus)";
		/// <summary>
		/// Sets every non-key column, including RowID, and matches the row by
		/// IncidentTraxCardHistoryID, whose parameter comes last in both the text and
		/// AddUpdateParameters.
		/// </summary>
		private static readonly string _updateCommandText = "UPDATE IncidentTraxCardHistory SET ActivityDate = @ActivityDate, CertificateResult = @CertificateResult, PinResult = @PinResult, FacialImageResult = @FacialImageResult, FingerprintResult = @FingerprintResult, FingerprintScore = @FingerprintScore, FingerprintThreshold = @FingerprintThreshold, FingerprintAttempts = @FingerprintAttempts, CardResult = @CardResult, CardReason = @CardReason, ValidationMethod = @ValidationMethod, IncidentTraxID = @IncidentTraxID, IncidentDeviceID = @IncidentDeviceID, RowID = @RowID, RowCreated = @RowCreated, RowVersion = @RowVersion, RowStatus = @RowStatus WHERE IncidentTraxCardHistoryID = @IncidentTraxCardHistoryID";
		private static readonly string _deleteCommandText = "DELETE FROM IncidentTraxCardHistory WHERE IncidentTraxCardHistoryID = @IncidentTraxCardHistoryID";

		/// <summary>
		/// Registers each Col field under its column name, giving GetColumn and every instance's
		/// Columns property a single name-to-column lookup.
		/// </summary>
		static IncidentTraxCardHistoryTable()
		{
			ColumnsDict[IncidentTraxCardHistory.C_INCIDENTTRAXCARDHISTORYID] = IncidentTraxCardHistoryIDCol;
			ColumnsDict[IncidentTraxCardHistory.C_ACTIVITYDATE] = ActivityDateCol;
			ColumnsDict[IncidentTraxCardHistory.C_CERTIFICATERESULT] = CertificateResultCol;
			ColumnsDict[IncidentTraxCardHistory.C_PINRESULT] = PinResultCol;
			ColumnsDict[IncidentTraxCardHistory.C_FACIALIMAGERESULT] = FacialImageResultCol;
			ColumnsDict[IncidentTraxCardHistory.C_FINGERPRINTRESULT] = FingerprintResultCol;
			ColumnsDict[IncidentTraxCardHistory.C_FINGERPRINTSCORE] = FingerprintScoreCol;
			ColumnsDict[IncidentTraxCardHistory.C_FINGERPRINTTHRESHOLD] = FingerprintThresholdCol;
			ColumnsDict[IncidentTraxCardHistory.C_FINGERPRINTATTEMPTS] = FingerprintAttemptsCol;
			ColumnsDict[IncidentTraxCardHistory.C_CARDRESULT] = CardResultCol;
			ColumnsDict[IncidentTraxCardHistory.C_CARDREASON] = CardReasonCol;
			ColumnsDict[IncidentTraxCardHistory.C_VALIDATIONMETHOD] = ValidationMethodCol;
			ColumnsDict[IncidentTraxCardHistory.C_INCIDENTTRAXID] = IncidentTraxIDCol;
			ColumnsDict[IncidentTraxCardHistory.C_INCIDENTDEVICEID] = IncidentDeviceIDCol;
			ColumnsDict[IncidentTraxCardHistory.C_ROWID] = RowIDCol;
			ColumnsDict[IncidentTraxCardHistory.C_ROWCREATED] = RowCreatedCol;
			ColumnsDict[IncidentTraxCardHistory.C_ROWVERSION] = RowVersionCol;
			ColumnsDict[IncidentTraxCardHistory.C_ROWSTATUS] = RowStatusCol;
		}

		/// <summary>
		/// TryGetValue leaves c at its default when the name is not a key, so an unknown name
		/// yields that default instead of throwing. The match is case-sensitive because the
		/// dictionary uses the default string comparer.
		/// </summary>
		public static Column GetColumn(string name)
		{
			Column c;
			ColumnsDict.TryGetValue(name, out c);
			return c;
		}

		/// <summary>
		/// Passes the one static ColumnsDict and the shared SQL strings to every instance, then
		/// gives this instance's DataTable one DataColumn per field in ColumnIndex order.
		/// </summary>
		public IncidentTraxCardHistoryTable() : base( _model, _tableName )
		{
			IdentityColumn = _identityColumn;
			PrimaryKeyColumns = _primaryKeyColumns;
			Columns = ColumnsDict;
			SelectCommandText = _selectCommandText;
			InsertCommandText = _insertCommandText;
			UpdateCommandText = _updateCommandText;
			DeleteCommandText = _deleteCommandText;

			_table.Columns.Add( new DataColumn( IncidentTraxCardHistory.C_INCIDENTTRAXCARDHISTORYID, typeof(int) ) );
			// The DateTime columns are set to DataSetDateTime.Utc, so the DataTable stores and
			// serializes these values as UTC.
			_table.Columns.Add( new DataColumn( IncidentTraxCardHistory.C_ACTIVITYDATE, typeof(DateTime) ){ DateTimeMode = DataSetDateTime.Utc } );
			_table.Columns.Add( new DataColumn( IncidentTraxCardHistory.C_CERTIFICATERESULT, typeof(int) ) );
			_table.Columns.Add( new DataColumn( IncidentTraxCardHistory.C_PINRESULT, typeof(int) ) );
			_table.Columns.Add( new DataColumn( IncidentTraxCardHistory.C_FACIALIMAGERESULT, typeof(int) ) );
			_table.Columns.Add( new DataColumn( IncidentTraxCardHistory.C_FINGERPRINTRESULT, typeof(int) ) );
			_table.Columns.Add( new DataColumn( IncidentTraxCardHistory.C_FINGERPRINTSCORE, typeof(int) ) );
			_table.Columns.Add( new DataColumn( IncidentTraxCardHistory.C_FINGERPRINTTHRESHOLD, typeof(int) ) );
			_table.Columns.Add( new DataColumn( IncidentTraxCardHistory.C_FINGERPRINTATTEMPTS, typeof(int) ) );
			_table.Columns.Add( new DataColumn( IncidentTraxCardHistory.C_CARDRESULT, typeof(int) ) );
			_table.Columns.Add( new DataColumn( IncidentTraxCardHistory.C_CARDREASON, typeof(string) ) );
			_table.Columns.Add( new DataColumn( IncidentTraxCardHistory.C_VALIDATIONMETHOD, typeof(int) ) );
			_table.Columns.Add( new DataColumn( IncidentTraxCardHistory.C_INCIDENTTRAXID, typeof(int) ) );
			_table.Columns.Add( new DataColumn( IncidentTraxCardHistory.C_INCIDENTDEVICEID, typeof(int) ) );
			_table.Columns.Add( new DataColumn( IncidentTraxCardHistory.C_ROWID, typeof(Guid) ) );
			_table.Columns.Add( new DataColumn( IncidentTraxCardHistory.C_ROWCREATED, typeof(DateTime) ){ DateTimeMode = DataSetDateTime.Utc } );
			_table.Columns.Add( new DataColumn( IncidentTraxCardHistory.C_ROWVERSION, typeof(DateTime) ){ DateTimeMode = DataSetDateTime.Utc } );
			_table.Columns.Add( new DataColumn( IncidentTraxCardHistory.C_ROWSTATUS, typeof(string) ) );
		}

		/// <summary>
		/// DataTable.NewRow creates a row with this table's schema that is not yet in the Rows
		/// collection; callers must add it, for example through AddNewRow, before it is part of the
		/// table.
		/// </summary>
		public IncidentTraxCardHistory NewRow()
		{
			DataRow dr = _table.NewRow();
			return new IncidentTraxCardHistory( this, dr );
		}
		
		/// <summary>
		/// Creates the typed row and hands it to the inherited Add in one step, returning the same
		/// wrapper so the caller can set its fields.
		/// </summary>
		public IncidentTraxCardHistory AddNewRow()
		{
			IncidentTraxCardHistory ncd = NewRow();
			Add( ncd );
			return ncd;
		}

		/// <summary>
		/// Builds a new wrapper on every access from the DataRow at that position; an index outside
		/// the Rows collection throws from DataRowCollection.
		/// </summary>
		public IncidentTraxCardHistory this[ int idx ]
		{
			get
			{
				DataRow dr = DataTable.Rows[ idx ];
				IncidentTraxCardHistory ncd = new IncidentTraxCardHistory( this, dr );
				return ncd;
			}
		}
		
		/// <summary>
		/// Searches only the rows already loaded in the DataTable, not the database. It returns
		/// null when no row matches or when more than one does.
		/// </summary>
		public IncidentTraxCardHistory SelectByPk(int IncidentTraxCardHistoryID)
		{
			IncidentTraxCardHistory ncd = null;
			// With IncidentTraxCardHistoryID 42 the filter becomes "IncidentTraxCardHistoryID =
			// '42'", and the DataTable expression engine converts the quoted text to match the
			// Int32 column.
			DataRow[] drs = DataTable.Select( string.Format( "IncidentTraxCardHistoryID = '{0}'" , IncidentTraxCardHistoryID ) );
			if (( drs != null ) && ( drs.Length == 1 )) ncd = new IncidentTraxCardHistory( this, drs[0] );
			return ncd;
		}

		/// <summary>
		/// Parameters are added in the same order as the placeholders in the INSERT text, which
		/// matters for providers that bind by position rather than by name; the identity column is
		/// not bound.
		/// </summary>
		protected override void AddInsertParameters( System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn )
		{
			AddParameter( command, ActivityDateCol );
			AddParameter( command, CertificateResultCol );
			AddParameter( command, PinResultCol );
			AddParameter( command, FacialImageResultCol );
			AddParameter( command, FingerprintResultCol );
			AddParameter( command, FingerprintScoreCol );
			AddParameter( command, FingerprintThresholdCol );
			AddParameter( command, FingerprintAttemptsCol );
			AddParameter( command, CardResultCol );
			AddParameter( command, CardReasonCol );
			AddParameter( command, ValidationMethodCol );
			AddParameter( command, IncidentTraxIDCol );
			AddParameter( command, IncidentDeviceIDCol );
			AddParameter( command, RowIDCol );
			AddParameter( command, RowCreatedCol );
			AddParameter( command, RowVersionCol );
			AddParameter( command, RowStatusCol );
		}
        
		/// <summary>
		/// Binds the SET columns in the order they appear in the UPDATE text, then the key for the
		/// WHERE clause.
		/// </summary>
		protected override void AddUpdateParameters( System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn )
		{
			AddParameter( command, ActivityDateCol );
			AddParameter( command, CertificateResultCol );
			AddParameter( command, PinResultCol );
			AddParameter( command, FacialImageResultCol );
			AddParameter( command, FingerprintResultCol );
			AddParameter( command, FingerprintScoreCol );
			AddParameter( command, FingerprintThresholdCol );
			AddParameter( command, FingerprintAttemptsCol );
			AddParameter( command, CardResultCol );
			AddParameter( command, CardReasonCol );
			AddParameter( command, ValidationMethodCol );
			AddParameter( command, IncidentTraxIDCol );
			AddParameter( command, IncidentDeviceIDCol );
			AddParameter( command, RowIDCol );
			AddParameter( command, RowCreatedCol );
			AddParameter( command, RowVersionCol );
			AddParameter( command, RowStatusCol );
			// Added last because @IncidentTraxCardHistoryID is the last placeholder in the UPDATE
			// text.
			AddParameter( command, IncidentTraxCardHistoryIDCol );
		}

		/// <summary>
		/// The DELETE text has only the key placeholder, so it is the only parameter bound.
		/// </summary>
		protected override void AddDeleteParameters( System.Data.Common.DbCommand command, System.Data.Common.DbConnection conn )
		{
			AddParameter( command, IncidentTraxCardHistoryIDCol );
		}

		#region TypedReadOnlyTableWrapper
		/// <summary>
		/// Read-only list adapter that wraps each DataRow as a typed row on request.
		/// </summary>
		private sealed class TypedReadOnlyTableWrapper : ReadOnlyTableWrapper<IncidentTraxCardHistory>
		{
			public TypedReadOnlyTableWrapper(Table table) : base(table) {}

			public override IncidentTraxCardHistory this[int index]
			{
				get { return new IncidentTraxCardHistory( Table, Table.DataTable.Rows[index] ); }
				// Assigning through the list is routed to the inherited NotSupported.
				set { NotSupported(); }
			}
		}
		#endregion


		#region Typed Methods
		/// <summary>
		/// Returns a new read-only wrapper on each call; the wrapper reads through to the DataTable
		/// rows when indexed.
		/// </summary>
		public System.Collections.Generic.IList<IncidentTraxCardHistory> Rows { get { return new TypedReadOnlyTableWrapper(this); } }
		/// <summary>
		/// Adds the key parameter and sets SelectWhereText from that parameter's clause before
		/// calling Fill, so the inherited select uses the filter.
		/// </summary>
		public void FillByPk(int IncidentTraxCardHistoryID) 
		{
			Parameter p = new Parameter( IncidentTraxCardHistoryIDCol, IncidentTraxCardHistoryID );
			AddSelectParameter( p );
			SelectWhereText = " WHERE " + p.Clause;
			Fill();
		}
		#endregion

		#region Foreign Relations		
		/// <summary>
		/// Builds a new array with new parent table instances on each get. Each relation pairs a
		/// foreign key column here (IncidentTraxID or IncidentDeviceID) with the matching key
		/// column of the parent table, as a to-one foreign relation.
		/// </summary>
		public override Relation[] ForeignRelations
		{
			get
			{
				return new Relation[]
				{
					new Relation( "FR_IncidentTraxCardHistory.IncidentTraxID.IncidentTrax", new IncidentTraxTable(), "IncidentTrax", IncidentTrax.C_INCIDENTTRAXID, TableName, IncidentTraxCardHistory.C_INCIDENTTRAXID, "ToOne", "Foreign" ),
					new Relation( "FR_IncidentTraxCardHistory.IncidentDeviceID.IncidentDevice", new IncidentDeviceTable(), "IncidentDevice", IncidentDevice.C_INCIDENTDEVICEID, TableName, IncidentTraxCardHistory.C_INCIDENTDEVICEID, "ToOne", "Foreign" )
				};
			}
		}
		#endregion

		#region Parent Relations		
		/// <summary>
		/// No parent relation is defined for this table.
		/// </summary>
		public override Relation ParentRelation
		{
			get { return null; }
		}
		#endregion

		#region Child Relations
		/// <summary>
		/// Returns an empty array rather than null, so callers can iterate the child relations
		/// without a null check.
		/// </summary>
		public override Relation[] ChildRelations
		{
			get { return new Relation[]{}; }
		}
		#endregion
		
		#region RowID FillByLk
		/// <summary>
		/// Loads the row or rows whose RowID equals the given Guid, using the same
		/// parameter-then-WHERE-then-Fill order as FillByPk.
		/// </summary>
		public void FillByLk(System.Guid RowID)
		{
			// Removes earlier select parameters first, so only the RowID condition is bound when
			// Fill runs.
			ClearSelectParameters();
			Parameter p = new Parameter( RowIDCol, RowID );
			AddSelectParameter( p );
			SelectWhereText = " WHERE " + p.Clause;
			Fill();
		}
		
		/// <summary>
		/// Uses the RowID of a row from another DataTable to load the matching row into this table.
		/// </summary>
		public override void FillByLk(DataRow inRow)
		{
			// A row without a RowID gives nothing to search for, so no query is issued; a non-null
			// value is cast to Guid and would throw InvalidCastException if the column held
			// another type.
			if ( inRow[IncidentTraxCardHistory.C_ROWID] == System.Convert.DBNull ) return;
			FillByLk((System.Guid)inRow[IncidentTraxCardHistory.C_ROWID]);
		}

		/// <summary>
		/// Looks up the loaded row whose RowID equals inRow's RowID. It returns the raw DataRow, or
		/// null unless exactly one row matches.
		/// </summary>
		public override DataRow SelectByLk(DataRow inRow)
		{
			DataRow dr = null;
			// The RowID value is formatted into a quoted string, and the DataTable expression
			// engine compares it against the Guid column.
			DataRow[] drs = DataTable.Select( string.Format( "RowID = '{0}'" , inRow[IncidentTraxCardHistory.C_ROWID] ) );
			if (( drs != null ) && ( drs.Length == 1 )) dr = drs[0];
			return dr;
		}
        #endregion
        
	}

	#endregion
}
