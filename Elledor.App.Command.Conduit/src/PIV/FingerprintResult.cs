/*
 * Possible outcomes of a fingerprint check, including Timeout; the default is NotChecked.
 */
namespace Elledor.PIV
{
    public enum FingerprintResult
    {
        NotChecked = 0,
        InProgress,
        Valid,
        Invalid,
        Disabled,
        Error,
        Timeout
    }
}
