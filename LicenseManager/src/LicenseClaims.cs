namespace LicenseManager;

/// <summary>
/// The claims carried by a license token; set once at creation. Audiences and Features are empty,
/// never null, when the token has none.
/// </summary>
public sealed class LicenseClaims
{
    public string LicenseId { get; init; } = string.Empty;

    public string? ProductId { get; init; }

    public string? Subject { get; init; }

    public string? Issuer { get; init; }

    public IReadOnlyList<string> Audiences { get; init; } = Array.Empty<string>();

    public DateTimeOffset? IssuedAtUtc { get; init; }

    public DateTimeOffset? NotBeforeUtc { get; init; }

    public DateTimeOffset ExpiresAtUtc { get; init; }

    public IReadOnlyList<string> Features { get; init; } = Array.Empty<string>();
}
