/*
 * Checks a compact, dot-separated ES256 license token against a public key and a set of options,
 * and returns either the parsed claims or the first failure reason found. Validate trims the token
 * and limits its size, splits it with TryGetSegments, reads the header algorithm, and verifies the
 * 64-byte signature over the header-dot-payload text. Only after that does it decode the payload
 * claims. The claims are then checked in turn against not-before and expiry times widened by the
 * clock skew, and against the optional expected issuer, product and audience. The JSON helpers
 * turn missing or wrongly typed optional fields into null or empty lists, but a missing license id
 * or expiry makes the payload invalid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace LicenseManager;

/// <summary>
/// Holds no fields, so each call depends only on its arguments.
/// </summary>
internal static class LicenseTokenValidator
{
    /// <summary>
    /// Checks run in a fixed order and the first failing one decides the result, so a token that is
    /// both badly signed and expired reports InvalidSignature. Null arguments throw, while token
    /// problems come back as a failed result.
    /// </summary>
    public static LicenseValidationResult Validate(string token, ECDsa publicKey, LicenseManagerOptions options)
    {
        if (token is null) throw new ArgumentNullException(nameof(token));
        if (publicKey is null) throw new ArgumentNullException(nameof(publicKey));
        if (options is null) throw new ArgumentNullException(nameof(options));

        // Surrounding whitespace is dropped before the empty check, so a token made only of spaces
        // fails as InvalidFormat.
        token = token.Trim();
        if (token.Length == 0)
        {
            return LicenseValidationResult.Fail(LicenseValidationFailure.InvalidFormat);
        }

        // A limit of zero or less turns the size check off, and the limit counts UTF-8 bytes
        // rather than characters.
        if (options.MaxTokenSizeBytes > 0)
        {
            var byteCount = Encoding.UTF8.GetByteCount(token);
            if (byteCount > options.MaxTokenSizeBytes)
            {
                return LicenseValidationResult.Fail(LicenseValidationFailure.InvalidFormat);
            }
        }

        if (!TryGetSegments(token, out var headerSegment, out var payloadSegment, out var signatureSegment, out var signingInput))
        {
            return LicenseValidationResult.Fail(LicenseValidationFailure.InvalidFormat);
        }

        if (!TryParseHeader(headerSegment, out var header))
        {
            return LicenseValidationResult.Fail(LicenseValidationFailure.InvalidFormat);
        }

        // The comparison is ordinal, so "es256" fails as UnsupportedAlgorithm; the parsed kid and
        // typ values are not consulted here.
        if (!string.Equals(header.Algorithm, "ES256", StringComparison.Ordinal))
        {
            return LicenseValidationResult.Fail(LicenseValidationFailure.UnsupportedAlgorithm);
        }

        if (!Base64Url.TryDecode(signatureSegment, out var signature))
        {
            return LicenseValidationResult.Fail(LicenseValidationFailure.InvalidFormat);
        }

        // ES256 signature is 64 bytes (r||s) in IEEE P1363 fixed-field concatenation.
        if (signature.Length != 64)
        {
            return LicenseValidationResult.Fail(LicenseValidationFailure.InvalidSignature);
        }

        // The signed bytes are the header and payload text up to, but not including, the second
        // dot. They are taken straight from the token rather than rebuilt from parsed JSON.
        var signingInputBytes = new byte[signingInput.Length];
        Encoding.ASCII.GetBytes(signingInput, signingInputBytes);

        var ok = publicKey.VerifyData(
            signingInputBytes,
            signature,
            HashAlgorithmName.SHA256,
            DSASignatureFormat.IeeeP1363FixedFieldConcatenation);

        if (!ok)
        {
            return LicenseValidationResult.Fail(LicenseValidationFailure.InvalidSignature);
        }

        // The payload is decoded only after the signature verifies, so claim errors are reported
        // only for correctly signed tokens.
        if (!TryParseClaims(payloadSegment, out var claims, out var failure))
        {
            return LicenseValidationResult.Fail(failure);
        }

        // The current time comes from the options' TimeProvider rather than the system clock
        // directly.
        var now = options.TimeProvider.GetUtcNow();
        var skew = options.ClockSkew;

        // Example: now 10:00, skew 5 minutes, nbf 10:03 gives 10:05, which is not earlier than
        // 10:03, so the token is accepted. A token without nbf skips this check.
        if (claims.NotBeforeUtc is { } nbf)
        {
            if (now + skew < nbf)
            {
                return LicenseValidationResult.Fail(LicenseValidationFailure.NotYetValid);
            }
        }

        // Example: exp 09:57, now 10:00, skew 5 minutes gives 09:55, which is not later than
        // 09:57, so the token is still valid.
        if (now - skew > claims.ExpiresAtUtc)
        {
            return LicenseValidationResult.Fail(LicenseValidationFailure.Expired);
        }

        // Each expected value that is null skips its check; once one is set, a token lacking that
        // claim fails, because its null never equals a non-null string.
        if (options.ExpectedIssuer is not null)
        {
            if (!string.Equals(claims.Issuer, options.ExpectedIssuer, StringComparison.Ordinal))
            {
                return LicenseValidationResult.Fail(LicenseValidationFailure.IssuerMismatch);
            }
        }

        if (options.ExpectedProductId is not null)
        {
            if (!string.Equals(claims.ProductId, options.ExpectedProductId, StringComparison.Ordinal))
            {
                return LicenseValidationResult.Fail(LicenseValidationFailure.ProductMismatch);
            }
        }

        if (options.ExpectedAudience is not null)
        {
            // At least one of the token's audiences must match exactly; an empty audience list
            // always fails here.
            var audOk = claims.Audiences.Any(aud => string.Equals(aud, options.ExpectedAudience, StringComparison.Ordinal));
            if (!audOk)
            {
                return LicenseValidationResult.Fail(LicenseValidationFailure.AudienceMismatch);
            }
        }

        return LicenseValidationResult.Success(claims);
    }

    /// <summary>
    /// Example: "a.b.c" gives header "a", payload "b", signature "c" and signing input "a.b". The
    /// tokens "abc", ".b.c", "a..c", "a.bc" and "a.b." are all rejected.
    /// </summary>
    private static bool TryGetSegments(
        string token,
        out string headerSegment,
        out string payloadSegment,
        out string signatureSegment,
        out ReadOnlySpan<char> signingInput)
    {
        headerSegment = string.Empty;
        payloadSegment = string.Empty;
        signatureSegment = string.Empty;
        signingInput = default;

        var firstDot = token.IndexOf('.');
        if (firstDot <= 0)
        {
            return false;
        }

        var secondDot = token.IndexOf('.', firstDot + 1);
        if (secondDot <= firstDot + 1)
        {
            return false;
        }

        // A second dot as the last character would leave an empty signature segment.
        if (secondDot >= token.Length - 1)
        {
            return false;
        }

        headerSegment = token[..firstDot];
        payloadSegment = token[(firstDot + 1)..secondDot];
        signatureSegment = token[(secondDot + 1)..];
        // The signing input is a span over the trimmed token, not a copy.
        signingInput = token.AsSpan(0, secondDot);

        return true;
    }

    /// <summary>
    /// The header must decode to a JSON object with a non-empty string alg. A kid or typ that is
    /// not a string is treated as absent rather than as an error.
    /// </summary>
    private static bool TryParseHeader(string headerSegment, out LicenseTokenHeader header)
    {
        header = default;
        if (!Base64Url.TryDecode(headerSegment, out var json))
        {
            return false;
        }

        // Malformed JSON raises JsonException, which is caught here and turned into false.
        try
        {
            using var doc = JsonDocument.Parse(json);
            var root = doc.RootElement;
            if (root.ValueKind != JsonValueKind.Object)
            {
                return false;
            }

            if (!root.TryGetProperty("alg", out var algElement) || algElement.ValueKind != JsonValueKind.String)
            {
                return false;
            }

            var alg = algElement.GetString();
            if (string.IsNullOrEmpty(alg))
            {
                return false;
            }

            string? kid = null;
            if (root.TryGetProperty("kid", out var kidElement) && kidElement.ValueKind == JsonValueKind.String)
            {
                kid = kidElement.GetString();
            }

            string? typ = null;
            if (root.TryGetProperty("typ", out var typElement) && typElement.ValueKind == JsonValueKind.String)
            {
                typ = typElement.GetString();
            }

            header = new LicenseTokenHeader(alg!, kid, typ);
            return true;
        }
        catch (JsonException)
        {
            return false;
        }
    }

    /// <summary>
    /// Every failure path shown leaves failure as InvalidFormat.
    /// </summary>
    private static bool TryParseClaims(string payloadSegment, out LicenseClaims? claims, out LicenseValidationFailure failure)
    {
        claims = null;
        failure = LicenseValidationFailure.InvalidFormat;

        if (!Base64Url.TryDecode(payloadSegment, out var json))
        {
            return false;
        }

        try
        {
            using var doc = JsonDocument.Parse(json);
            var root = doc.RootElement;

            if (root.ValueKind != JsonValueKind.Object)
            {
                return false;
            }

            // Only lic and exp are required: lic must be a non-blank string and exp an integer
            // count of seconds.
            if (!TryGetRequiredString(root, "lic", out var licenseId))
            {
                return false;
            }

            if (!TryGetRequiredUnixTimeSeconds(root, "exp", out var expiresAtUtc))
            {
                return false;
            }

            var productId = TryGetString(root, "prd");
            var subject = TryGetString(root, "sub");
            var issuer = TryGetString(root, "iss");
            var audiences = TryGetAudience(root);

            var issuedAtUtc = TryGetUnixTimeSeconds(root, "iat");
            var nbf = TryGetUnixTimeSeconds(root, "nbf");

            var features = TryGetStringArray(root, "feat");

            claims = new LicenseClaims
            {
                LicenseId = licenseId!,
                ProductId = productId,
                Subject = subject,
                Issuer = issuer,
                Audiences = audiences,
                IssuedAtUtc = issuedAtUtc,
                NotBeforeUtc = nbf,
                ExpiresAtUtc = expiresAtUtc,
                Features = features,
            };

            return true;
        }
        catch (JsonException)
        {
            return false;
        }
        catch (ArgumentOutOfRangeException)
        {
            return false;
        }
    }

    private static string? TryGetString(JsonElement obj, string name)
    {
        if (!obj.TryGetProperty(name, out var el) || el.ValueKind != JsonValueKind.String)
        {
            return null;
        }

        return el.GetString();
    }

    /// <summary>
    /// Whitespace-only text counts as missing, so the out value is either empty or non-blank.
    /// </summary>
    private static bool TryGetRequiredString(JsonElement obj, string name, out string value)
    {
        value = string.Empty;
        var s = TryGetString(obj, name);
        if (string.IsNullOrWhiteSpace(s))
        {
            return false;
        }

        value = s;
        return true;
    }

    /// <summary>
    /// A fractional value such as 1.5, or a number beyond Int64, returns null just like an absent
    /// property. Out-of-range integers throw in FromUnixTimeSeconds.
    /// </summary>
    private static DateTimeOffset? TryGetUnixTimeSeconds(JsonElement obj, string name)
    {
        if (!obj.TryGetProperty(name, out var el) || el.ValueKind != JsonValueKind.Number)
        {
            return null;
        }

        if (!el.TryGetInt64(out var seconds))
        {
            return null;
        }

        return DateTimeOffset.FromUnixTimeSeconds(seconds);
    }

    private static bool TryGetRequiredUnixTimeSeconds(JsonElement obj, string name, out DateTimeOffset value)
    {
        value = default;
        var v = TryGetUnixTimeSeconds(obj, name);
        if (v is null)
        {
            return false;
        }

        value = v.Value;
        return true;
    }

    /// <summary>
    /// aud may be a single string or an array. Non-string and blank entries are skipped, and any
    /// other kind of value yields an empty list.
    /// </summary>
    private static IReadOnlyList<string> TryGetAudience(JsonElement obj)
    {
        if (!obj.TryGetProperty("aud", out var el))
        {
            return Array.Empty<string>();
        }

        if (el.ValueKind == JsonValueKind.String)
        {
            var s = el.GetString();
            return string.IsNullOrWhiteSpace(s) ? Array.Empty<string>() : new[] { s! };
        }

        if (el.ValueKind == JsonValueKind.Array)
        {
            var list = new List<string>();
            foreach (var item in el.EnumerateArray())
            {
                if (item.ValueKind == JsonValueKind.String)
                {
                    var s = item.GetString();
                    if (!string.IsNullOrWhiteSpace(s))
                    {
                        list.Add(s!);
                    }
                }
            }

            return list.ToArray();
        }

        return Array.Empty<string>();
    }

    /// <summary>
    /// Non-string and blank entries are dropped, duplicates are kept, and a missing or non-array
    /// value gives an empty list.
    /// </summary>
    private static IReadOnlyList<string> TryGetStringArray(JsonElement obj, string name)
    {
        if (!obj.TryGetProperty(name, out var el) || el.ValueKind != JsonValueKind.Array)
        {
            return Array.Empty<string>();
        }

        var list = new List<string>();
        foreach (var item in el.EnumerateArray())
        {
            if (item.ValueKind == JsonValueKind.String)
            {
                var s = item.GetString();
                if (!string.IsNullOrWhiteSpace(s))
                {
                    list.Add(s!);
                }
            }
        }

        return list.ToArray();
    }

    /// <summary>
    /// Carries the parsed header values; only Algorithm is checked by Validate.
    /// </summary>
    private readonly record struct LicenseTokenHeader(string Algorithm, string? KeyId, string? Type);
}
