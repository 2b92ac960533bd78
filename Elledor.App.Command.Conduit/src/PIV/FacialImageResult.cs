/*
 * Possible outcomes of a facial image check; its zero and default value is NotChecked.
 */
namespace Elledor.PIV
{
    public enum FacialImageResult
    {
        NotChecked = 0,
        InProgress,
        Success,
        Fail,
        Disabled
    }
}
