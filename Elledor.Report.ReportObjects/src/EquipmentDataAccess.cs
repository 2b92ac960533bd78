/*
 * Fetches equipment report data from stored procedures into the public DataTable field, with one
 * method per report variant, and each replaces the field with a new table. Every method builds a
 * comma-separated text list from the equipment keys and opens a connection from ConnectionFactory.
 * Optional filters are added as nullable parameters that carry DBNull when the caller passes a
 * sentinel or nothing, and a SqlDataAdapter fills the table. FillEquipment and FillEquipmentNIMS
 * rethrow errors, while the year, service-date and qualification-expiry methods show the exception
 * text in a message box and return normally. All of them return the connection to the factory in
 * finally.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using Elledor.DataAccess.Common;

namespace Elledor.Report.ReportObjects
{
	/// <summary>
	/// Summary description for EquipmentDataAccess.
	/// </summary>
	public class EquipmentDataAccess
	{
		public EquipmentDataAccess()
		{
		}

		//Data Fields
		public DataTable	DataTable;
		public void FillEquipment( int[] keys )
		{
			StringBuilder keyValues = new StringBuilder();
			for( int i = 0; i < keys.Length; i++ )
			{
				if( i > 0 ) keyValues.Append( "," );
				keyValues.Append( keys[i] );
			}			
			ConnectionFactory connectionFactory = null;
			SqlConnection connection = null;
			try 
			{
				connectionFactory = new ConnectionFactory( "Incident" );
				connection = (SqlConnection) connectionFactory.Open();

				SqlCommand command = new SqlCommand( "usp_rpt_Equipment", connection );
				command.CommandType = CommandType.StoredProcedure;
				
				command.Parameters.Add( new SqlParameter( "@Equipment", SqlDbType.Text ) );
				command.Parameters[ "@Equipment" ].Value = keyValues.ToString();

				SqlDataAdapter da = new SqlDataAdapter();
				da.SelectCommand = command;

				this.DataTable = new DataTable();
				da.Fill( this.DataTable );
			}
			catch 
			{
				throw;
			}
			finally 
			{
				if( connectionFactory != null && connection != null ) 
				{
					connectionFactory.ReturnConnection( connection );
				}
			}
		}

		public void FillEquipmentNIMS( int[] keys, string[] inNimsTypes )
		{
			StringBuilder keyValues = new StringBuilder();
			for( int i = 0; i < keys.Length; i++ )
			{
				if( i > 0 ) keyValues.Append( "," );
				keyValues.Append( keys[i] );
			}

			StringBuilder cNIMS = new StringBuilder();
			// The null check sits in the loop condition, so a null array skips the loop instead of
			// throwing. The strings are joined as given, so {"A","B"} becomes "A,B".
			for( int i = 0; inNimsTypes != null && i < inNimsTypes.Length; i++ )
			{
				if( i > 0 ) cNIMS.Append( "," );
				cNIMS.Append( inNimsTypes[ i ] );
			}

			ConnectionFactory connectionFactory = null;
			SqlConnection connection = null;
			try 
			{
				connectionFactory = new ConnectionFactory( "Incident" );
				connection = (SqlConnection) connectionFactory.Open();

				SqlCommand command = new SqlCommand( "usp_rpt_Equipment_NIMS", connection );
				command.CommandType = CommandType.StoredProcedure;
				
				command.Parameters.Add( new SqlParameter( "@Equipment", SqlDbType.Text ) );
				command.Parameters[ "@Equipment" ].Value = keyValues.ToString();

				// No SqlDbType is set, so ADO.NET infers the type from the value assigned below.
				// The value can be set after Add because the command only runs inside Fill.
				SqlParameter parm = new SqlParameter();
				parm.ParameterName = "@NIMS";
				parm.IsNullable = true;
				command.Parameters.Add( parm );
				// This tests the joined length, not the array. So {""} yields an empty builder and
				// sends DBNull, while {"",""} yields "," and is sent as text.
				if( cNIMS.Length > 0 ) parm.Value = cNIMS.ToString();
				else parm.Value =  DBNull.Value;

				SqlDataAdapter da = new SqlDataAdapter();
				da.SelectCommand = command;

				this.DataTable = new DataTable();
				da.Fill( this.DataTable );
			}
			catch 
			{
				throw;
			}
			finally 
			{
				if( connectionFactory != null && connection != null ) 
				{
					connectionFactory.ReturnConnection( connection );
				}
			}			
		}

		/// <summary>
		/// Int32.MinValue marks an open end, and that bound goes as DBNull. Any other value,
		/// including 0 or a negative year, is sent unchanged.
		/// </summary>
		public void FillEquipmentMfgYear( int[] keys, int inMfgYearFrom, int inMfgYearTo )
		{
			StringBuilder keyValues = new StringBuilder();			
			for( int i = 0; i < keys.Length; i++ )
			{
				if( i > 0 ) keyValues.Append( "," );
				keyValues.Append( keys[i] );
			}
			
			ConnectionFactory connectionFactory = null;
			SqlConnection connection = null;
			try 
			{
				connectionFactory = new ConnectionFactory( "Incident" );
				connection = (SqlConnection) connectionFactory.Open();

				SqlCommand command = new SqlCommand( "usp_rpt_Equipment_Mfg_Year", connection );
				command.CommandType = CommandType.StoredProcedure;

				command.Parameters.Add( new SqlParameter( "@Equipment", SqlDbType.Text ) );
				command.Parameters[ "@Equipment" ].Value = keyValues.ToString();

				SqlParameter parmFrom = new SqlParameter();
				parmFrom.ParameterName = "@MfgYearFrom";
				parmFrom.IsNullable = true;
				command.Parameters.Add( parmFrom );

				SqlParameter parmTo = new SqlParameter();
				parmTo.ParameterName = "@MfgYearTo";
				parmTo.IsNullable = true;
				command.Parameters.Add( parmTo );

				// The From and To sentinels are checked separately, so one bound can be open while
				// the other is set.
				if( inMfgYearFrom == Int32.MinValue ) parmFrom.Value = DBNull.Value;
				else parmFrom.Value = inMfgYearFrom;

				if( inMfgYearTo == Int32.MinValue ) parmTo.Value = DBNull.Value;
				else parmTo.Value = inMfgYearTo;

				SqlDataAdapter da = new SqlDataAdapter();
				da.SelectCommand = command;

				this.DataTable = new DataTable();
				da.Fill( this.DataTable );
			}
			catch(Exception ex)
			{
				// The exception is not rethrown, and after the message box the method returns
				// normally. DataTable then holds the earlier table if the failure came before the
				// assignment above, or otherwise the new one. MessageBox.Show is modal, so the
				// connection is returned in finally only after the user closes the box.
				MessageBox.Show ( ex.ToString(), "Manufacturer Year Error");                
			}
			finally 
			{
				if( connectionFactory != null && connection != null ) 
				{
					connectionFactory.ReturnConnection( connection );
				}
			}
		}

		/// <summary>
		/// DateTime.MinValue for either date sends DBNull for that bound. Other dates are passed
		/// through with no ordering check between From and To.
		/// </summary>
		public void FillEquipmentServiceDate( int[] keys, DateTime inServiceDateFrom, DateTime inServiceDateTo )
		{
			StringBuilder keyValues = new StringBuilder();			
			for( int i = 0; i < keys.Length; i++ )
			{
				if( i > 0 ) keyValues.Append( "," );
				keyValues.Append( keys[i] );
			}			
			ConnectionFactory connectionFactory = null;
			SqlConnection connection = null;
			try 
			{
				connectionFactory = new ConnectionFactory( "Incident" );
				connection = (SqlConnection) connectionFactory.Open();

				SqlCommand command = new SqlCommand( "usp_rpt_Equipment_Service_Date", connection );
				command.CommandType = CommandType.StoredProcedure;
				
				command.Parameters.Add( new SqlParameter( "@Equipment", SqlDbType.Text ) );
				command.Parameters[ "@Equipment" ].Value = keyValues.ToString();

				SqlParameter parmFrom = new SqlParameter();
				parmFrom.ParameterName = "@ServiceDateFrom";
				parmFrom.IsNullable = true;
				command.Parameters.Add( parmFrom );

				SqlParameter parmTo = new SqlParameter();
				parmTo.ParameterName = "@ServiceDateTo";
				parmTo.IsNullable = true;
				command.Parameters.Add( parmTo );

				if( inServiceDateFrom != DateTime.MinValue ) parmFrom.Value = inServiceDateFrom;
				else parmFrom.Value = DBNull.Value;

				if( inServiceDateTo != DateTime.MinValue ) parmTo.Value = inServiceDateTo;
				else parmTo.Value = DBNull.Value;

				SqlDataAdapter da = new SqlDataAdapter();
				da.SelectCommand = command;

				this.DataTable = new DataTable();
				da.Fill( this.DataTable );
			}
			catch(Exception ex)
			{
				// As in the manufacturer-year method, the error is only displayed and the caller
				// sees a normal return.
				MessageBox.Show ( ex.ToString(), "Service Date Error");                
			}
			finally 
			{
				if( connectionFactory != null && connection != null ) 
				{
					connectionFactory.ReturnConnection( connection );
				}
			}
		}

		public void FillEquipmentQualExpire( int[] keys, DateTime inQualExpireFrom, DateTime inQualExpireTo )
		{
			StringBuilder keyValues = new StringBuilder();
			for( int i = 0; i < keys.Length; i++ )
			{
				if( i > 0 ) keyValues.Append( "," );
				keyValues.Append( keys[i] );
			}			
			ConnectionFactory connectionFactory = null;
			SqlConnection connection = null;
			try 
			{
				connectionFactory = new ConnectionFactory( "Incident" );
				connection = (SqlConnection) connectionFactory.Open();

				SqlCommand command = new SqlCommand( "usp_rpt_Equipment_Qual_Expire", connection );
				command.CommandType = CommandType.StoredProcedure;
				
				command.Parameters.Add( new SqlParameter( "@Equipment", SqlDbType.Text ) );
				command.Parameters[ "@Equipment" ].Value = keyValues.ToString();

				SqlParameter parmFrom = new SqlParameter();
				parmFrom.ParameterName = "@ExpireFrom";
				parmFrom.IsNullable = true;
				command.Parameters.Add( parmFrom );

				SqlParameter parmTo = new SqlParameter();
				parmTo.ParameterName = "@ExpireTo";
				parmTo.IsNullable = true;
				command.Parameters.Add( parmTo );

				if( inQualExpireFrom != DateTime.MinValue ) 
                    parmFrom.Value = inQualExpireFrom;
				else parmFrom.Value = DBNull.Value;

				if( inQualExpireTo != DateTime.MinValue ) 
                    parmTo.Value = inQualExpireTo;
				else parmTo.Value = DBNull.Value;

				SqlDataAdapter da = new SqlDataAdapter();
				da.SelectCommand = command;

				this.DataTable = new DataTable();
				da.Fill( this.DataTable );
			}
			catch(Exception ex)
			{
				// The failure is reported only through this modal box, and the connection is
				// returned in finally once the box closes.
				MessageBox.Show ( ex.ToString(), "Qualification Expire Error");                
			}
			finally 
			{
				// connection is null whenever the factory constructor or Open threw, and in that
				// case nothing is returned.
				if(connectionFactory != null && connection != null) 
				{
					connectionFactory.ReturnConnection( connection );
				}
			}
		}
	}
}
