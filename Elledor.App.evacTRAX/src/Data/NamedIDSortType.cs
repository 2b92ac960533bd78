/*
 * Four sort modes named ordinal, name, code and undefined.
 */
namespace Elledor.App.evacTRAX.Data
{
    public enum NamedIDSortType
    {
        Ordinal,
        Name,
        Code,
        Undefined
    }
}
