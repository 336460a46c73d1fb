/*
 * Validates signed license tokens taken from a URL, from a local cache file or straight from the
 * caller, using an ECDSA public key loaded once from the options. Each entry point first checks
 * the entry-assembly binding and then passes the token text to LicenseTokenValidator.Validate with
 * the key and options. The URL path also enforces HTTPS when required, downloads with a byte cap
 * and writes valid tokens to the cache. Expected problems come back as failed results carrying a
 * LicenseValidationFailure, while cancellation is rethrown. The instance owns the key and, when it
 * created it, the HttpClient; Dispose releases both.
 */
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;

namespace LicenseManager;

public sealed class LicenseManager : IDisposable
{
    private readonly LicenseManagerOptions _options;
    private readonly HttpClient _httpClient;
    private readonly bool _ownsHttpClient;
    private readonly ECDsa _publicKey;

    public LicenseManager(LicenseManagerOptions options, HttpClient? httpClient = null)
    {
        // Options are checked up front so the later paths can rely on a positive size cap and
        // timeout and a non-negative clock skew.
        _options = options ?? throw new ArgumentNullException(nameof(options));

        if (_options.TimeProvider is null)
        {
            throw new ArgumentException("TimeProvider must be set.", nameof(options));
        }

        if (_options.ClockSkew < TimeSpan.Zero)
        {
            throw new ArgumentException("ClockSkew cannot be negative.", nameof(options));
        }

        if (_options.MaxTokenSizeBytes <= 0)
        {
            throw new ArgumentException("MaxTokenSizeBytes must be greater than zero.", nameof(options));
        }

        if (_options.HttpTimeout <= TimeSpan.Zero)
        {
            throw new ArgumentException("HttpTimeout must be greater than zero.", nameof(options));
        }

        if (string.IsNullOrWhiteSpace(_options.PublicKeyPem))
        {
            throw new ArgumentException("PublicKeyPem must be set to a PEM-encoded ECDSA public key.", nameof(options));
        }

        _publicKey = ECDsa.Create();
        try
        {
            _publicKey.ImportFromPem(_options.PublicKeyPem);
        }
        catch (Exception ex)
        {
            // The key is disposed before throwing because the constructor fails and Dispose will
            // never run for this instance.
            _publicKey.Dispose();
            throw new ArgumentException("PublicKeyPem is not a valid PEM-encoded ECDSA public key.", nameof(options), ex);
        }

        // HttpTimeout applies only to a client created here; a caller-supplied client keeps its
        // own timeout and is not disposed by this class.
        if (httpClient is null)
        {
            _httpClient = new HttpClient
            {
                Timeout = _options.HttpTimeout
            };
            _ownsHttpClient = true;
        }
        else
        {
            _httpClient = httpClient;
            _ownsHttpClient = false;
        }
    }

    public async Task<LicenseValidationResult> ValidateLicenseAsync(
        Uri licenseUri,
        CancellationToken cancellationToken = default)
    {
        if (licenseUri is null)
        {
            throw new ArgumentNullException(nameof(licenseUri));
        }

        // The binding check runs before any network access, so a mismatched host never downloads a
        // token.
        if (!ClientBinding.MatchesExpectedEntryAssemblyPublicKeyToken(_options.ExpectedEntryAssemblyPublicKeyToken))
        {
            return LicenseValidationResult.Fail(LicenseValidationFailure.ClientMismatch);
        }

        if (_options.RequireHttps && !Uri.UriSchemeHttps.Equals(licenseUri.Scheme, StringComparison.OrdinalIgnoreCase))
        {
            return LicenseValidationResult.Fail(LicenseValidationFailure.InsecureTransport);
        }

        string token;
        try
        {
            token = await DownloadTokenAsync(licenseUri, cancellationToken).ConfigureAwait(false);
        }
        catch (OperationCanceledException)
        {
            // Cancellation is propagated instead of being reported as DownloadFailed. Any other
            // error, including a bad status code or an exceeded size limit, becomes a
            // DownloadFailed result carrying the exception message.
            throw;
        }
        catch (Exception ex)
        {
            return LicenseValidationResult.Fail(LicenseValidationFailure.DownloadFailed, ex.Message);
        }

        var validation = ValidateLicenseToken(token);

        // Only tokens that pass validation are written, so this method never replaces the cache
        // with a rejected token.
        if (validation.IsValid && _options.CacheFilePath is not null)
        {
            // Best-effort persistence: a cache-write failure must not fail a valid license.
            try
            {
                await LicenseCache.WriteAsync(_options.CacheFilePath, token, cancellationToken).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch
            {
            }
        }

        return validation;
    }

    public async Task<LicenseValidationResult> ValidateCachedLicenseAsync(CancellationToken cancellationToken = default)
    {
        // A null CacheFilePath disables caching both for reading here and for writing in
        // ValidateLicenseAsync.
        if (_options.CacheFilePath is null)
        {
            return LicenseValidationResult.Fail(LicenseValidationFailure.CacheDisabled);
        }

        if (!ClientBinding.MatchesExpectedEntryAssemblyPublicKeyToken(_options.ExpectedEntryAssemblyPublicKeyToken))
        {
            return LicenseValidationResult.Fail(LicenseValidationFailure.ClientMismatch);
        }

        string token;
        try
        {
            token = await LicenseCache.ReadAsync(_options.CacheFilePath, cancellationToken).ConfigureAwait(false);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (DirectoryNotFoundException)
        {
            return LicenseValidationResult.Fail(LicenseValidationFailure.CacheMissing);
        }
        catch (FileNotFoundException)
        {
            return LicenseValidationResult.Fail(LicenseValidationFailure.CacheMissing);
        }
        catch (Exception ex)
        {
            return LicenseValidationResult.Fail(LicenseValidationFailure.CacheReadFailed, ex.Message);
        }

        return ValidateLicenseToken(token);
    }

    public ValueTask<LicenseValidationResult> ValidateLicenseTokenAsync(
        string token,
        CancellationToken cancellationToken = default)
    {
        // The work completes synchronously and the result is wrapped in a completed ValueTask;
        // cancellation is checked once, before validation.
        cancellationToken.ThrowIfCancellationRequested();

        if (!ClientBinding.MatchesExpectedEntryAssemblyPublicKeyToken(_options.ExpectedEntryAssemblyPublicKeyToken))
        {
            return ValueTask.FromResult(LicenseValidationResult.Fail(LicenseValidationFailure.ClientMismatch));
        }

        return ValueTask.FromResult(ValidateLicenseToken(token));
    }

    private LicenseValidationResult ValidateLicenseToken(string token)
    {
        return LicenseTokenValidator.Validate(token, _publicKey, _options);
    }

    private async Task<string> DownloadTokenAsync(Uri licenseUri, CancellationToken cancellationToken)
    {
        using var request = new HttpRequestMessage(HttpMethod.Get, licenseUri);

        // ResponseHeadersRead returns as soon as the headers arrive, so the body can be streamed
        // and cut off at the size limit instead of being buffered whole.
        using var response = await _httpClient
            .SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken)
            .ConfigureAwait(false);

        if (!response.IsSuccessStatusCode)
        {
            throw new HttpRequestException($"Unexpected status code: {(int)response.StatusCode} {response.ReasonPhrase}.");
        }

        // Content-Length allows an early rejection, but it may be absent, so the counting loop
        // below enforces the limit as well.
        if (response.Content.Headers.ContentLength is { } contentLength
            && contentLength > _options.MaxTokenSizeBytes)
        {
            throw new InvalidDataException($"License token is larger than the configured limit ({_options.MaxTokenSizeBytes} bytes).");
        }

        await using var stream = await response.Content.ReadAsStreamAsync(cancellationToken).ConfigureAwait(false);

        var buffer = new byte[8192];
        var total = 0;
        using var ms = new MemoryStream();
        while (true)
        {
            var read = await stream.ReadAsync(buffer.AsMemory(0, buffer.Length), cancellationToken).ConfigureAwait(false);
            if (read == 0)
            {
                break;
            }

            total += read;
            // With the default 16384-byte limit, a 16384-byte body passes, while a 16385-byte body
            // throws once the extra byte is counted and before it is copied.
            if (total > _options.MaxTokenSizeBytes)
            {
                throw new InvalidDataException($"License token is larger than the configured limit ({_options.MaxTokenSizeBytes} bytes).");
            }

            await ms.WriteAsync(buffer.AsMemory(0, read), cancellationToken).ConfigureAwait(false);
        }

        // Decoding waits until all bytes have arrived, so a multi-byte UTF-8 character split
        // across reads still decodes correctly; whitespace is trimmed just as the cache reader
        // does.
        return Encoding.UTF8.GetString(ms.ToArray()).Trim();
    }

    public void Dispose()
    {
        _publicKey.Dispose();

        if (_ownsHttpClient)
        {
            _httpClient.Dispose();
        }
    }
}
