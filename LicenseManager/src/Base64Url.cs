/*
 * Converts between bytes and the URL-safe Base64 alphabet, where '-' and '_' replace '+' and '/'
 * and trailing '=' padding is dropped. TryDecode restores the standard alphabet and padding before
 * decoding, and Encode reverses those steps.
 */
using System.Text;

namespace LicenseManager;

internal static class Base64Url
{
    public static bool TryDecode(string base64Url, out byte[] bytes)
    {
        bytes = Array.Empty<byte>();

        if (string.IsNullOrWhiteSpace(base64Url))
        {
            return false;
        }

        var base64 = base64Url.Replace('-', '+').Replace('_', '/');
        // Padding is rebuilt from the length: "AQ" (2 chars) becomes "AQ==" and decodes to one
        // byte. A remainder of 1 can never come from whole bytes, so it is rejected.
        switch (base64.Length % 4)
        {
            case 2:
                base64 += "==";
                break;
            case 3:
                base64 += "=";
                break;
            case 0:
                break;
            default:
                return false;
        }

        try
        {
            bytes = Convert.FromBase64String(base64);
            return true;
        }
        catch (FormatException)
        {
            return false;
        }
    }

    public static string Encode(ReadOnlySpan<byte> bytes)
    {
        return Convert.ToBase64String(bytes, Base64FormattingOptions.None)
            .TrimEnd('=')
            .Replace('+', '-')
            .Replace('/', '_');
    }

    public static string EncodeUtf8(string value)
    {
        return Encode(Encoding.UTF8.GetBytes(value));
    }
}
