/*
 * Checks that the process's entry assembly is signed with an expected public key token by
 * comparing lowercase hex strings; a blank expectation turns the check off.
 */
using System.Reflection;

namespace LicenseManager;

internal static class ClientBinding
{
    public static bool MatchesExpectedEntryAssemblyPublicKeyToken(string? expectedHexToken)
    {
        if (string.IsNullOrWhiteSpace(expectedHexToken))
        {
            return true;
        }

        // A null entry assembly, or an unsigned one with an empty token, fails the check rather
        // than passing it.
        var entryAssembly = Assembly.GetEntryAssembly();
        if (entryAssembly is null)
        {
            return false;
        }

        var publicKeyToken = entryAssembly.GetName().GetPublicKeyToken();
        if (publicKeyToken is null || publicKeyToken.Length == 0)
        {
            return false;
        }

        // The expected value is only trimmed and lowercased, so it must be the bare hex digits
        // with no separators.
        return string.Equals(
            ConvertToLowerHex(publicKeyToken),
            expectedHexToken.Trim().ToLowerInvariant(),
            StringComparison.Ordinal);
    }

    private static string ConvertToLowerHex(byte[] bytes)
    {
        var chars = new char[bytes.Length * 2];
        var index = 0;

        foreach (var value in bytes)
        {
            // The high nibble comes first, so 0xB7 becomes "b7".
            chars[index++] = GetHexChar(value >> 4);
            chars[index++] = GetHexChar(value & 0x0F);
        }

        return new string(chars);
    }

    private static char GetHexChar(int value)
    {
        return (char)(value < 10
            ? '0' + value
            : 'a' + (value - 10));
    }
}
