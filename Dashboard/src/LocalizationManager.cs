using System;
using System.Collections.Generic;
using System.IO;

namespace Dashboard
{
    /// <summary>
    /// Screen texts by key from the plain language file beside the program, and the font families
    /// the screens use.
    /// </summary>
    public static class LocalizationManager
    {
        private const string LanguageFile = "language.txt";

        private static Dictionary<string, string> texts;

        /// <summary>
        /// The text for the key, or the key itself when the file has no such line.
        /// </summary>
        public static string T(string key)
        {
            if (texts == null)
            {
                texts = Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LanguageFile));
            }

            return key != null && texts.TryGetValue(key, out var text) ? text : key;
        }

        public static string GetCurrentFont()
        {
            return "Segoe UI";
        }

        public static string GetBoldFont()
        {
            return "Segoe UI Semibold";
        }

        /// <summary>
        /// Reads "key=value" lines; the value is kept exactly as written after the first '='.
        /// Blank lines, comment lines and a missing file give no entries.
        /// </summary>
        private static Dictionary<string, string> Load(string path)
        {
            var result = new Dictionary<string, string>(StringComparer.Ordinal);
            if (!File.Exists(path))
            {
                return result;
            }

            foreach (var raw in File.ReadAllLines(path))
            {
                var line = raw.TrimEnd('\r');
                var separator = line.IndexOf('=');
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#") || separator <= 0)
                {
                    continue;
                }

                result[line.Substring(0, separator).Trim()] = line.Substring(separator + 1);
            }

            return result;
        }
    }
}
