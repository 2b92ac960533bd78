/*
 * Possible outcomes of a PIN check, including Locked; the default is NotChecked.
 */
namespace Elledor.PIV
{
    public enum PinResult
    {
        NotChecked = 0,
        InProgress,
        Valid,
        Invalid,
        Disabled,
        Locked,
        Error
    }
}
