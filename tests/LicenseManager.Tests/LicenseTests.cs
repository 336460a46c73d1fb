using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Xunit;

namespace LicenseManager.Tests;

public class LicenseTests
{
    // The token is three base64url segments; header and payload carry the claims as written.
    [Fact]
    public void CreateEs256_writes_claims_into_a_three_segment_token()
    {
        var issued = DateTimeOffset.FromUnixTimeSeconds(1_700_000_000);
        var claims = new LicenseClaims
        {
            LicenseId = "lic-1",
            ProductId = "prod",
            Subject = "user",
            Issuer = "issuer",
            Audiences = new[] { "app-a", "app-b" },
            IssuedAtUtc = issued,
            NotBeforeUtc = issued,
            ExpiresAtUtc = issued.AddDays(30),
            Features = new[] { "export" },
        };
        using var key = ECDsa.Create(ECCurve.NamedCurves.nistP256);

        var parts = LicenseToken.CreateEs256(claims, key, keyId: "k1").Split('.');

        Assert.Equal(3, parts.Length);
        using var header = JsonDocument.Parse(Keys.Decode(parts[0]));
        Assert.Equal("ES256", header.RootElement.GetProperty("alg").GetString());
        Assert.Equal("LICENSE", header.RootElement.GetProperty("typ").GetString());
        Assert.Equal("k1", header.RootElement.GetProperty("kid").GetString());
        using var payload = JsonDocument.Parse(Keys.Decode(parts[1]));
        var p = payload.RootElement;
        Assert.Equal("lic-1", p.GetProperty("lic").GetString());
        Assert.Equal("prod", p.GetProperty("prd").GetString());
        Assert.Equal("user", p.GetProperty("sub").GetString());
        Assert.Equal("issuer", p.GetProperty("iss").GetString());
        Assert.Equal(new[] { "app-a", "app-b" }, p.GetProperty("aud").EnumerateArray().Select(e => e.GetString()));
        Assert.Equal(issued.ToUnixTimeSeconds(), p.GetProperty("iat").GetInt64());
        Assert.Equal(issued.ToUnixTimeSeconds(), p.GetProperty("nbf").GetInt64());
        Assert.Equal(claims.ExpiresAtUtc.ToUnixTimeSeconds(), p.GetProperty("exp").GetInt64());
        Assert.Equal(new[] { "export" }, p.GetProperty("feat").EnumerateArray().Select(e => e.GetString()));
        Assert.Equal(64, Keys.Decode(parts[2]).Length);
    }

    // A well-formed token signed with another key is refused on its signature.
    [Fact]
    public async Task ValidateLicenseTokenAsync_refuses_token_signed_with_another_key()
    {
        using var manager = Keys.Manager();

        var result = await manager.ValidateLicenseTokenAsync(Keys.SignedToken());

        Assert.False(result.IsValid);
        Assert.Equal(LicenseValidationFailure.InvalidSignature, result.Failure);
        Assert.Null(result.Claims);
    }

    // The stand-in licence server refuses every request.
    [Fact]
    public async Task ValidateLicenseAsync_refuses_when_server_answers_with_failed_status()
    {
        using var server = new LoopbackServer("HTTP/1.1 403 Forbidden\r\nContent-Length: 0");
        using var http = LoopbackServer.Client();
        using var manager = Keys.Manager(requireHttps: false, http: http);

        var result = await manager.ValidateLicenseAsync(server.Uri);

        Assert.Equal(LicenseValidationFailure.DownloadFailed, result.Failure);
        Assert.Contains("403", result.ErrorMessage);
    }

    // The cached token is validated in full and refused on its signature.
    [Fact]
    public async Task ValidateCachedLicenseAsync_refuses_cached_token_signed_with_another_key()
    {
        var dir = Directory.CreateTempSubdirectory("license-tests-");
        try
        {
            var path = Path.Combine(dir.FullName, "license.token");
            await File.WriteAllTextAsync(path, Keys.SignedToken() + "\n");
            using var manager = Keys.Manager(cachePath: path);

            var result = await manager.ValidateCachedLicenseAsync();

            Assert.Equal(LicenseValidationFailure.InvalidSignature, result.Failure);
        }
        finally
        {
            dir.Delete(recursive: true);
        }
    }

    [Theory]
    [InlineData("")]                               // empty
    [InlineData("e30.e30")]                        // no signature segment
    [InlineData(".e30.c2ln")]                      // empty header
    [InlineData("e30..c2ln")]                      // empty payload
    [InlineData("e30.e30.")]                       // empty signature
    [InlineData("e3$.e30.c2ln")]                   // header is not base64url
    [InlineData("eyJ0eXAiOiJKV1QifQ.e30.c2ln")]    // header {"typ":"JWT"} has no alg
    [InlineData("eyJhbGciOiJFUzI1NiJ9.e30.c2l$")]  // header {"alg":"ES256"}, signature not base64url
    public async Task Malformed_token_is_refused_as_invalid_format(string token)
    {
        using var manager = Keys.Manager();

        var result = await manager.ValidateLicenseTokenAsync(token);

        Assert.Equal(LicenseValidationFailure.InvalidFormat, result.Failure);
    }

    [Fact]
    public async Task Token_over_the_size_limit_is_refused_as_invalid_format()
    {
        var token = Keys.SignedToken();
        using var manager = Keys.Manager(maxTokenSizeBytes: token.Length - 1);

        var result = await manager.ValidateLicenseTokenAsync(token);

        Assert.Equal(LicenseValidationFailure.InvalidFormat, result.Failure);
    }

    [Fact]
    public async Task Algorithm_other_than_ES256_is_refused()
    {
        var parts = Keys.SignedToken().Split('.');
        var token = $"{Keys.Encode("{\"alg\":\"HS256\"}")}.{parts[1]}.{parts[2]}";
        using var manager = Keys.Manager();

        var result = await manager.ValidateLicenseTokenAsync(token);

        Assert.Equal(LicenseValidationFailure.UnsupportedAlgorithm, result.Failure);
    }

    [Fact]
    public async Task Signature_of_wrong_length_is_refused()
    {
        var parts = Keys.SignedToken().Split('.');
        var token = $"{parts[0]}.{parts[1]}.{Keys.Encode(Keys.Decode(parts[2])[..63])}";
        using var manager = Keys.Manager();

        var result = await manager.ValidateLicenseTokenAsync(token);

        Assert.Equal(LicenseValidationFailure.InvalidSignature, result.Failure);
    }

    [Fact]
    public async Task Plain_http_address_is_refused_while_https_is_required()
    {
        using var manager = Keys.Manager();

        var result = await manager.ValidateLicenseAsync(new Uri("http://127.0.0.1:9/license"));

        Assert.Equal(LicenseValidationFailure.InsecureTransport, result.Failure);
    }

    // Content-Length announces the size; a chunked body is only counted while it streams.
    [Theory]
    [InlineData("Content-Length: 17", "xxxxxxxxxxxxxxxxx")]
    [InlineData("Transfer-Encoding: chunked", "11\r\nxxxxxxxxxxxxxxxxx\r\n0\r\n\r\n")]
    public async Task Body_over_the_size_limit_is_refused(string header, string body)
    {
        using var server = new LoopbackServer("HTTP/1.1 200 OK\r\n" + header, Encoding.ASCII.GetBytes(body));
        using var http = LoopbackServer.Client();
        using var manager = Keys.Manager(requireHttps: false, maxTokenSizeBytes: 16, http: http);

        var result = await manager.ValidateLicenseAsync(server.Uri);

        Assert.Equal(LicenseValidationFailure.DownloadFailed, result.Failure);
        Assert.Contains("larger than", result.ErrorMessage);
    }

    [Fact]
    public async Task Cache_without_a_path_is_disabled()
    {
        using var manager = Keys.Manager(cachePath: null);

        var result = await manager.ValidateCachedLicenseAsync();

        Assert.Equal(LicenseValidationFailure.CacheDisabled, result.Failure);
    }

    // The file, or its directory, is missing; a directory in the file's place cannot be read.
    [Theory]
    [InlineData("license.token", LicenseValidationFailure.CacheMissing)]
    [InlineData("no-such-dir/license.token", LicenseValidationFailure.CacheMissing)]
    [InlineData("", LicenseValidationFailure.CacheReadFailed)]
    public async Task Cache_file_that_cannot_be_read_is_refused(string relativePath, LicenseValidationFailure expected)
    {
        var dir = Directory.CreateTempSubdirectory("license-tests-");
        try
        {
            using var manager = Keys.Manager(cachePath: Path.Combine(dir.FullName, relativePath));

            var result = await manager.ValidateCachedLicenseAsync();

            Assert.Equal(expected, result.Failure);
        }
        finally
        {
            dir.Delete(recursive: true);
        }
    }

    [Theory]
    [InlineData("null options")]
    [InlineData("null TimeProvider")]
    [InlineData("negative ClockSkew")]
    [InlineData("zero MaxTokenSizeBytes")]
    [InlineData("zero HttpTimeout")]
    [InlineData("blank PublicKeyPem")]
    [InlineData("invalid PublicKeyPem")]
    public void Constructor_rejects_invalid_options(string invalid)
    {
        var pem = Keys.UntrustedPublicKeyPem();
        LicenseManagerOptions? options = invalid switch
        {
            "null options" => null,
            "null TimeProvider" => new() { PublicKeyPem = pem, TimeProvider = null! },
            "negative ClockSkew" => new() { PublicKeyPem = pem, ClockSkew = TimeSpan.FromSeconds(-1) },
            "zero MaxTokenSizeBytes" => new() { PublicKeyPem = pem, MaxTokenSizeBytes = 0 },
            "zero HttpTimeout" => new() { PublicKeyPem = pem, HttpTimeout = TimeSpan.Zero },
            "blank PublicKeyPem" => new() { PublicKeyPem = " " },
            _ => new() { PublicKeyPem = "-----BEGIN PUBLIC KEY-----\nAAAA\n-----END PUBLIC KEY-----" },
        };

        var ex = Assert.ThrowsAny<ArgumentException>(() => new LicenseManager(options!));

        Assert.Equal("options", ex.ParamName);
    }
}
