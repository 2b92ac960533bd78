/*
 * Loads the qualification tree report into the public DataTable field through one stored procedure
 * that takes three nullable filter parameters. FillQualifications sends all three filters as
 * DBNull. FillQualificationsNims sets only the NIMS filter, from a comma-joined list. Each call
 * replaces DataTable with a new table and returns the connection to ConnectionFactory in finally.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;

using Elledor.DataAccess.Common;

namespace Elledor.Report.ReportObjects
{
	/// <summary>
	/// Summary description for QualificationDataAccess.
	/// </summary>
	public class QualificationDataAccess
	{
		//Construction
		public QualificationDataAccess()
		{
		}

		//Data Fields
		public DataTable	DataTable;

		public void FillQualifications()
		{
			ConnectionFactory connectionFactory = null;
			SqlConnection connection = null;
			try 
			{
				connectionFactory = new ConnectionFactory( "Incident" );
				connection = (SqlConnection) connectionFactory.Open();

				SqlCommand command = new SqlCommand( "usp_rpt_QualificationTree", connection );
				command.CommandType = CommandType.StoredProcedure;

				// The (name, value) constructor gives each parameter DBNull directly, so no type
				// or IsNullable setting is made here.
				command.Parameters.Add( new SqlParameter( "@EFS", DBNull.Value ) );
				command.Parameters.Add( new SqlParameter( "@NIMS", DBNull.Value ) );
				command.Parameters.Add( new SqlParameter( "@KIND", DBNull.Value ) );

				SqlDataAdapter da = new SqlDataAdapter();
				da.SelectCommand = command;

				this.DataTable = new DataTable();
				da.Fill( this.DataTable );
			}
			catch(Exception ex)
			{
				// Errors are shown in a modal message box and not rethrown, whereas
				// FillQualificationsNims rethrows.
				MessageBox.Show ( ex.ToString(), "Qualifications Error");                
			}
			finally 
			{
				if(connectionFactory != null && connection != null) 
				{
					connectionFactory.ReturnConnection( connection );
				}
			}
		}
		public void FillQualificationsNims( string[] inNimsTypes )
		{
			// parameter 
			StringBuilder nims = new StringBuilder();
			for( int i = 0; inNimsTypes != null && i < inNimsTypes.Length; i++ )
			{
				if( i > 0 ) nims.Append( "," );
				nims.Append( inNimsTypes[ i ] );
			}		

			ConnectionFactory connectionFactory = null;
			SqlConnection connection = null;
			try 
			{
				connectionFactory = new ConnectionFactory( "Incident" );
				connection = (SqlConnection) connectionFactory.Open();

				SqlCommand command = new SqlCommand( "usp_rpt_QualificationTree", connection );
				command.CommandType = CommandType.StoredProcedure;

				SqlParameter parm = new SqlParameter();
				parm.ParameterName = "@EFS";
				parm.IsNullable = true;
				parm.Value =  DBNull.Value; 
				command.Parameters.Add( parm );

				// The parm variable is reused, but each assignment creates a new object, so the
				// @EFS parameter already added to the command keeps its own name and value.
				parm = new SqlParameter();
				parm.ParameterName = "@NIMS";
				parm.IsNullable = true;
				command.Parameters.Add( parm );

				if( nims.Length > 0 ) parm.Value = nims.ToString();
				else parm.Value =  DBNull.Value;

				parm = new SqlParameter();
				parm.ParameterName = "@KIND";
				parm.IsNullable = true;
				parm.Value =  DBNull.Value; 
				command.Parameters.Add( parm );

				SqlDataAdapter da = new SqlDataAdapter();
				da.SelectCommand = command;

				this.DataTable = new DataTable();
				da.Fill( this.DataTable );
			}
			catch 
			{
				// The exception is rethrown unchanged after the finally block returns the
				// connection.
				throw;
			}
			finally 
			{
				if(connectionFactory != null && connection != null) 
				{
					connectionFactory.ReturnConnection( connection );
				}
			}
		}
	}
}
