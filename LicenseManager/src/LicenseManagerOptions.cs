/*
 * Configuration for LicenseManager with defaults for every value except the PEM public key. The
 * manager's constructor rejects a null TimeProvider, a negative ClockSkew, a non-positive size
 * limit or timeout, and a blank or unparsable key.
 */
using System.Security.Cryptography;

namespace LicenseManager;

public sealed class LicenseManagerOptions
{
    public TimeProvider TimeProvider { get; init; } = TimeProvider.System;

    public required string PublicKeyPem { get; init; }

    public string? ExpectedIssuer { get; init; }

    public string? ExpectedAudience { get; init; }

    public string? ExpectedProductId { get; init; }

    public string? ExpectedEntryAssemblyPublicKeyToken { get; init; }

    public TimeSpan ClockSkew { get; init; } = TimeSpan.FromMinutes(5);

    public bool RequireHttps { get; init; } = true;

    public int MaxTokenSizeBytes { get; init; } = 16 * 1024;

    public TimeSpan HttpTimeout { get; init; } = TimeSpan.FromSeconds(10);

    /// <summary>
    /// Defaults to LicenseManager/license.token under the local application data folder; setting it
    /// to null turns caching off.
    /// </summary>
    public string? CacheFilePath { get; init; } = GetDefaultCachePath();

    public static string GetDefaultCachePath()
    {
        var root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        return Path.Combine(root, "LicenseManager", "license.token");
    }
}
