/*
 * Holds the outcome of a license check: a failure code, where None means valid, plus the claims on
 * success or an optional message on failure, built through the two factory methods.
 */
namespace LicenseManager;

public sealed record LicenseValidationResult
{
    public required LicenseValidationFailure Failure { get; init; }
    public string? ErrorMessage { get; init; }
    public LicenseClaims? Claims { get; init; }

    /// <summary>
    /// Validity is decided only by Failure; Claims and ErrorMessage are not checked.
    /// </summary>
    public bool IsValid => Failure == LicenseValidationFailure.None;

    public static LicenseValidationResult Success(LicenseClaims claims) => new()
    {
        Failure = LicenseValidationFailure.None,
        Claims = claims,
    };

    public static LicenseValidationResult Fail(LicenseValidationFailure failure, string? errorMessage = null) => new()
    {
        Failure = failure,
        ErrorMessage = errorMessage,
    };
}
