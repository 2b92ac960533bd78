/*
 * Declares a SQL Server flavour of the shared connection factory.
 */
namespace Elledor.DataAccess.EventHandlers
{
	using System.Data.SqlClient;
    using Elledor.DataAccess.Interface;
	public class SqlConnectionFactory : BaseConnectionFactory<SqlConnection>
	{
        
	}
}
