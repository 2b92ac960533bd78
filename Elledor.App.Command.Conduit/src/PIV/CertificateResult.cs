/*
 * Possible outcomes of a certificate check. NotChecked is zero, so an unset field of this type
 * reads as NotChecked.
 */
namespace Elledor.PIV
{
    public enum CertificateResult
    {
        NotChecked = 0,
        InProgress,
        Valid,
        Invalid,
        NotTrusted,
        Revoked,
        Expired,
        CardExpired,
        NoCertificate,
        UnknownCertificate,
        Error,
        TwicHotlisted,
        KeyNotVerified,
        Disabled,
    }
}
