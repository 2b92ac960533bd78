/*
 * Declares one call that returns a DataTable for the given field names.
 */
using System.Data;

namespace Elledor.DataAccess.Interface
{
    public interface IGetDataIntPre
    {
        DataTable GetDataIntPre(string[] tableFields);
    }
}
