/*
 * Loads company report data from stored procedures into the public DataTable field, and each Fill
 * method replaces that field with a new table. Every method joins the integer keys into one
 * comma-separated text parameter and opens a connection through ConnectionFactory. A
 * SqlDataAdapter then runs the procedure, and the connection goes back to the factory in finally.
 * Errors reach the caller only after the connection has been returned. Callers read DataTable
 * after a Fill call, and it holds only the latest call's result.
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
	/// Summary description for CompanyDataAccess.
	/// </summary>
	public class CompanyDataAccess
	{
		//Data Fields
		public DataTable	DataTable;

		/// <summary>
		/// keys must not be null, because keys.Length is read before the try block, so a null array
		/// throws NullReferenceException before any connection is opened.
		/// </summary>
		public void FillCompany( int[] keys )
		{
			StringBuilder keyValues = new StringBuilder();
			for( int i = 0; i < keys.Length; i++ )
			{
				// Commas go only between values, so {3, 17, 42} becomes "3,17,42", and an empty
				// array sends an empty string rather than DBNull.
				if( i > 0 ) keyValues.Append( "," );
				keyValues.Append( keys[i] );
			}
			ConnectionFactory connectionFactory = null;
			SqlConnection connection = null;
			try 
			{
				connectionFactory = new ConnectionFactory( "Incident" );
				// If Open throws, connection stays null and the finally block hands nothing back
				// to the factory.
				connection = (SqlConnection) connectionFactory.Open();

				SqlCommand command = new SqlCommand( "usp_rpt_Company", connection );
				command.CommandType = CommandType.StoredProcedure;

				command.Parameters.Add( new SqlParameter( "@Company", SqlDbType.Text ) );
				command.Parameters[ "@Company" ].Value = keyValues.ToString();

				SqlDataAdapter da = new SqlDataAdapter();
				da.SelectCommand = command;

				// The new table is assigned before Fill runs, so if Fill throws, the field already
				// points to this new table rather than to the previous result.
				this.DataTable = new DataTable();
				da.Fill( this.DataTable );
			}
			catch 
			{
				// The exception is rethrown unchanged, and the finally block still returns the
				// connection before it reaches the caller.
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
		/// DateTime.MinValue in either bound means that side is open and is sent as DBNull. Any
		/// other date is sent as given, with no check that From precedes To.
		/// </summary>
		public void FillQualExpire( int[] keys, DateTime inQualExpireFrom, DateTime inQualExpireTo )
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

				SqlCommand command = new SqlCommand( "usp_rpt_Company_Qual_Expire", connection );
				command.CommandType = CommandType.StoredProcedure;
				
				command.Parameters.Add( new SqlParameter( "@Company", SqlDbType.Text ) );
				command.Parameters[ "@Company" ].Value = keyValues.ToString();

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

		public void FillCompanyMembers( int[] keys )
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

				SqlCommand command = new SqlCommand( "usp_rpt_CompanyMembers", connection );
				command.CommandType = CommandType.StoredProcedure;

				command.Parameters.Add( new SqlParameter( "@Company", SqlDbType.Text ) );
				command.Parameters[ "@Company" ].Value = keyValues.ToString();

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
	}
}
