using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Dashboard
{
    /// <summary>
    /// The airport table, keyed by airport code (case-insensitive).
    /// </summary>
    public static class ProfileStore
    {
        private const double EarthRadiusKm = 6371.0;

        public static IDictionary<string, CodeEntry> Entries { get; private set; } = new Dictionary<string, CodeEntry>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Loads the airport table (a JSON array of CodeEntry) from the path; a later row with the
        /// same code replaces an earlier one.
        /// </summary>
        public static void LoadAirports(string path)
        {
            var entries = new Dictionary<string, CodeEntry>(StringComparer.OrdinalIgnoreCase);
            foreach (CodeEntry entry in JsonSerializer.Deserialize<List<CodeEntry>>(File.ReadAllText(path)))
            {
                entries[entry.Code] = entry;
            }
            Entries = entries;
        }

        /// <summary>
        /// The airport with the code, or null when the code is blank or unknown.
        /// </summary>
        public static CodeEntry FindByCode(string code)
        {
            if (string.IsNullOrWhiteSpace(code))
            {
                return null;
            }
            return Entries.TryGetValue(code.Trim(), out CodeEntry entry) ? entry : null;
        }

        /// <summary>
        /// Great-circle distance in km between two airports (haversine on a 6371 km sphere).
        /// </summary>
        public static double GetDistance(CodeEntry a, CodeEntry b)
        {
            double lat1 = a.Latitude * Math.PI / 180.0;
            double lat2 = b.Latitude * Math.PI / 180.0;
            double dLat = lat2 - lat1;
            double dLon = (b.Longitude - a.Longitude) * Math.PI / 180.0;
            double h = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return 2 * EarthRadiusKm * Math.Asin(Math.Min(1.0, Math.Sqrt(h)));
        }
    }
}
