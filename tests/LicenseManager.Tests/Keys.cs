using System.Security.Cryptography;
using System.Text;

namespace LicenseManager.Tests;

/// <summary>
/// Tokens are signed with one fresh key; managers get only the public half of another fresh key
/// whose private half is thrown away unused, so no manager here trusts any token.
/// </summary>
internal static class Keys
{
    public static string UntrustedPublicKeyPem()
    {
        using var key = ECDsa.Create(ECCurve.NamedCurves.nistP256);
        return key.ExportSubjectPublicKeyInfoPem();
    }

    public static string SignedToken()
    {
        using var signingKey = ECDsa.Create(ECCurve.NamedCurves.nistP256);
        return LicenseToken.CreateEs256(
            new LicenseClaims { LicenseId = "lic-1", ExpiresAtUtc = DateTimeOffset.UtcNow.AddDays(1) },
            signingKey);
    }

    public static LicenseManager Manager(
        string? cachePath = null, bool requireHttps = true, int maxTokenSizeBytes = 16 * 1024, HttpClient? http = null) =>
        new(new LicenseManagerOptions
        {
            PublicKeyPem = UntrustedPublicKeyPem(),
            CacheFilePath = cachePath,
            RequireHttps = requireHttps,
            MaxTokenSizeBytes = maxTokenSizeBytes,
        }, http);

    public static string Encode(byte[] bytes) =>
        Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');

    public static string Encode(string text) => Encode(Encoding.UTF8.GetBytes(text));

    public static byte[] Decode(string segment)
    {
        var s = segment.Replace('-', '+').Replace('_', '/');
        return Convert.FromBase64String(s.PadRight(s.Length + (4 - s.Length % 4) % 4, '='));
    }
}
