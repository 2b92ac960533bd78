/*
 * Declares an OLE DB flavour of the shared connection factory.
 */
namespace Elledor.DataAccess.EventHandlers
{
	using System.Data.OleDb;
    using Elledor.DataAccess.Interface;
	public class OleConnectionFactory : BaseConnectionFactory<OleDbConnection>
	{
        
	}
}
