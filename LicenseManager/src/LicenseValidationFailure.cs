/*
 * Lists the reasons a license check can fail, with None as the zero value, which is also the
 * enum's default.
 */
namespace LicenseManager;

public enum LicenseValidationFailure
{
    None = 0,

    InvalidFormat,
    UnsupportedAlgorithm,
    InvalidSignature,

    NotYetValid,
    Expired,

    IssuerMismatch,
    AudienceMismatch,
    ProductMismatch,

    ClientMismatch,

    InsecureTransport,
    DownloadFailed,
    CacheDisabled,
    CacheMissing,
    CacheReadFailed,
}
