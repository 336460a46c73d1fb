/*
 * Reads and writes the license token as text at a given path. Both methods reject a blank path,
 * and the reader trims whitespace so a written token reads back unchanged.
 */
namespace LicenseManager;

internal static class LicenseCache
{
    public static async Task<string> ReadAsync(string path, CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            throw new ArgumentException("Cache path must be set.", nameof(path));
        }

        var content = await File.ReadAllTextAsync(path, cancellationToken).ConfigureAwait(false);
        return content.Trim();
    }

    public static async Task WriteAsync(string path, string token, CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            throw new ArgumentException("Cache path must be set.", nameof(path));
        }

        if (string.IsNullOrWhiteSpace(token))
        {
            throw new ArgumentException("Token must be set.", nameof(token));
        }

        var directory = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(directory))
        {
            Directory.CreateDirectory(directory);
        }

        // The token is written to a uniquely named sibling file first and then moved over the
        // target, so a write interrupted before the move leaves the previously cached token in
        // place.
        var tempPath = $"{path}.{Guid.NewGuid():N}.tmp";

        await File.WriteAllTextAsync(tempPath, token, System.Text.Encoding.UTF8, cancellationToken).ConfigureAwait(false);
        File.Move(tempPath, path, overwrite: true);
    }
}
