/*
 * Read-only description of a table; TableEventHandler requires one when it is constructed.
 */
namespace Elledor.DataAccess.Interface
{
    public interface ITable
    {
        string IdentityColumn { get; }
        bool IsReplicate { get; }
        System.Data.Common.DbTransaction Transaction { get; }
        string TableName { get; }
    }
}
