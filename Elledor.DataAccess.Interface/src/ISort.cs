namespace Elledor.DataAccess.Interface
{
    /// <summary>
    /// ISort Masks the System.Data.Sorting interface.
    /// </summary>
    public interface ISort
    {
        /// <summary>
        /// Descending sort when true, Ascending sort when false.
        /// </summary>
        bool DescendingOrder { get; set; }
        /// <summary>
        /// Backend data column/field to base the sort on.
        /// </summary>
        string Field { get; set; }
    }
}
