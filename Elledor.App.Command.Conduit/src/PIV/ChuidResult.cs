/*
 * Possible outcomes of a CHUID check; its zero and default value is NotChecked.
 */
namespace Elledor.PIV
{
    public enum ChuidResult
    {
        NotChecked = 0,
        InProgress,
        Verified,
        NotVerified,
        Invalid,
        InvalidAgency,
        Expired,
        Error
    }
}
