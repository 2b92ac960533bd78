/*
 * Extends IViewBase with one Fill method taking filter and sort arrays.
 */
namespace Elledor.DataAccess.Interface
{
    public interface IView : IViewBase
    {
        void Fill(IFilterData[] filters, ISort[] sort);
    }
}
