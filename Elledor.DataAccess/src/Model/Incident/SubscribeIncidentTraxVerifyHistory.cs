/*
 * Typed row wrapper for SubscribeIncidentTraxVerifyHistory, laid out like the medical-history row:
 * column-name constants, one property per column through GetField and SetField, and a ToString
 * dump. Each instance reads and writes the DataRow it was built with, and the owning Table is
 * handed to the base Row.
 */
#pragma warning disable 1591

namespace Elledor.DataAccess.Model.Incident
{
	using System;
	using System.Data;
	using System.Data.Common;
	using System.Text;
	using Elledor.DataAccess.Common;
	
	
	public class SubscribeIncidentTraxVerifyHistory : Row
	{		
		/// <summary>
		/// These names must match the DataTable column names, because every property looks its
		/// field up by these strings.
		/// </summary>
		public static readonly string C_SUBSCRIBEINCIDENTTRAXVERIFYHISTORYID = "SubscribeIncidentTraxVerifyHistoryID";		
		public static readonly string C_SUBSCRIBETRAXID = "SubscribeTraxID";		
		public static readonly string C_INCIDENTTRAXVERIFYHISTORYID = "IncidentTraxVerifyHistoryID";		
		public static readonly string C_SYNCDATE = "SyncDate";		
		public static readonly string C_ROWID = "RowID";		
		public static readonly string C_ROWCREATED = "RowCreated";		
		public static readonly string C_ROWVERSION = "RowVersion";		
		public static readonly string C_ROWSTATUS = "RowStatus";		

		public SubscribeIncidentTraxVerifyHistory( Table table, DataRow row )
			: base( table, row )
		{
		}
		
		public int SubscribeIncidentTraxVerifyHistoryID
		{
			// GetField and SetField get the same int.MinValue here, as in the other int and
			// DateTime properties.
			get { return GetField<int>( C_SUBSCRIBEINCIDENTTRAXVERIFYHISTORYID, int.MinValue); }
			set { SetField<int>( C_SUBSCRIBEINCIDENTTRAXVERIFYHISTORYID, value, int.MinValue ); }
		}
		
		public int SubscribeTraxID
		{
			get { return GetField<int>( C_SUBSCRIBETRAXID, int.MinValue); }
			set { SetField<int>( C_SUBSCRIBETRAXID, value, int.MinValue ); }
		}
		
		public int IncidentTraxVerifyHistoryID
		{
			get { return GetField<int>( C_INCIDENTTRAXVERIFYHISTORYID, int.MinValue); }
			set { SetField<int>( C_INCIDENTTRAXVERIFYHISTORYID, value, int.MinValue ); }
		}
		
		public System.DateTime SyncDate
		{
			get { return GetField<System.DateTime>( C_SYNCDATE, System.DateTime.MinValue); }
			set { SetField<System.DateTime>( C_SYNCDATE, value, System.DateTime.MinValue ); }
		}
		
		public override Guid RowID
		{
			get { return GetField<Guid>( C_ROWID, Guid.Empty); }
			// This setter passes no third argument to SetField, unlike the others.
			set { SetField<Guid>( C_ROWID, value ); }
		}
		
		public override DateTime RowCreated
		{
			get { return GetField<DateTime>( C_ROWCREATED, DateTime.MinValue); }
			set { SetField<DateTime>( C_ROWCREATED, value, DateTime.MinValue ); }
		}
		
		public override DateTime RowVersion
		{
			get { return GetField<DateTime>( C_ROWVERSION, DateTime.MinValue); }
			set { SetField<DateTime>( C_ROWVERSION, value, DateTime.MinValue ); }
		}
		
		public override string RowStatus
		{
			get { return GetField<string>( C_ROWSTATUS, string.Empty); }
			// Reads the length limit from SubscribeIncidentTraxVerifyHistoryTable.RowStatusCol, so
			// that column's metadata must be set up before this setter runs.
			set { SetField( C_ROWSTATUS, value, SubscribeIncidentTraxVerifyHistoryTable.RowStatusCol.MaximumLength ); }
		}		

		/// <summary>
		/// Builds "SubscribeIncidentTraxVerifyHistory Row | SubscribeIncidentTraxVerifyHistoryID=…"
		/// and so on, with each value read through its property getter.
		/// </summary>
		public override string ToString()
		{
			StringBuilder printValue = new StringBuilder();
			printValue.Append( "SubscribeIncidentTraxVerifyHistory Row" );
			printValue.Append( " | " + C_SUBSCRIBEINCIDENTTRAXVERIFYHISTORYID + "=" );
			printValue.Append( SubscribeIncidentTraxVerifyHistoryID );
			printValue.Append( " | " + C_SUBSCRIBETRAXID + "=" );
			printValue.Append( SubscribeTraxID );
			printValue.Append( " | " + C_INCIDENTTRAXVERIFYHISTORYID + "=" );
			printValue.Append( IncidentTraxVerifyHistoryID );
			printValue.Append( " | " + C_SYNCDATE + "=" );
			printValue.Append( SyncDate );
			printValue.Append( " | " + C_ROWID + "=" );
			printValue.Append( RowID );
			printValue.Append( " | " + C_ROWCREATED + "=" );
			printValue.Append( RowCreated );
			printValue.Append( " | " + C_ROWVERSION + "=" );
			printValue.Append( RowVersion );
			printValue.Append( " | " + C_ROWSTATUS + "=" );
			printValue.Append( RowStatus );
			return printValue.ToString();
		}
	}
}
#pragma warning restore 1591
