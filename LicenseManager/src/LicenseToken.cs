/*
 * Builds a signed license token in compact JWS form: a base64url JSON header, a base64url JSON
 * payload and a base64url ECDSA signature, joined by dots. Claims map to short JSON names,
 * optional claims are left out when blank or null, and times are written as Unix seconds.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace LicenseManager;

public static class LicenseToken
{
    private static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web)
    {
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
    };

    public static string CreateEs256(
        LicenseClaims claims,
        ECDsa privateKey,
        string? keyId = null,
        string type = "LICENSE")
    {
        if (claims is null)
        {
            throw new ArgumentNullException(nameof(claims));
        }

        if (privateKey is null)
        {
            throw new ArgumentNullException(nameof(privateKey));
        }

        // LicenseId is the only claim checked here; "lic" and "exp" are always present in the
        // payload.
        if (string.IsNullOrWhiteSpace(claims.LicenseId))
        {
            throw new ArgumentException("LicenseId must be set.", nameof(claims));
        }

        // header
        var header = new Dictionary<string, object?>
        {
            ["alg"] = "ES256",
            ["typ"] = type
        };
        // "kid" is added only for a non-blank key id, so the header otherwise holds just "alg" and
        // "typ".
        if (!string.IsNullOrWhiteSpace(keyId))
        {
            header["kid"] = keyId;
        }

        // payload
        var payload = new Dictionary<string, object?>
        {
            ["lic"] = claims.LicenseId,
            ["exp"] = claims.ExpiresAtUtc.ToUnixTimeSeconds()
        };
        if (!string.IsNullOrWhiteSpace(claims.ProductId)) payload["prd"] = claims.ProductId;
        if (!string.IsNullOrWhiteSpace(claims.Subject)) payload["sub"] = claims.Subject;
        if (!string.IsNullOrWhiteSpace(claims.Issuer)) payload["iss"] = claims.Issuer;
        // A single audience is written as a plain string and several as a JSON array; with none,
        // "aud" is omitted.
        if (claims.Audiences.Count == 1)
        {
            payload["aud"] = claims.Audiences[0];
        }
        else if (claims.Audiences.Count > 1)
        {
            payload["aud"] = claims.Audiences;
        }
        if (claims.IssuedAtUtc is not null) payload["iat"] = claims.IssuedAtUtc.Value.ToUnixTimeSeconds();
        if (claims.NotBeforeUtc is not null) payload["nbf"] = claims.NotBeforeUtc.Value.ToUnixTimeSeconds();
        if (claims.Features.Count > 0) payload["feat"] = claims.Features;

        // Dictionary keys are serialized as given, because the Web defaults rename properties but
        // not dictionary keys, so the short claim names stay unchanged.
        var encodedHeader = Base64Url.Encode(JsonSerializer.SerializeToUtf8Bytes(header, JsonOptions));
        var encodedPayload = Base64Url.Encode(JsonSerializer.SerializeToUtf8Bytes(payload, JsonOptions));
        var signingInput = encodedHeader + "." + encodedPayload;
        // The signature covers the ASCII bytes of "header.payload" and uses the fixed-width r||s
        // encoding expected for ES256 rather than DER.
        var signature = privateKey.SignData(
            System.Text.Encoding.ASCII.GetBytes(signingInput),
            HashAlgorithmName.SHA256,
            DSASignatureFormat.IeeeP1363FixedFieldConcatenation);

        return signingInput + "." + Base64Url.Encode(signature);
    }
}
