using System;
using System.IO;
using System.Text.Json;

namespace Payloads
{
    /// <summary>
    /// The program's settings, read once from settings.json in the program folder; a missing file
    /// leaves every switch off.
    /// </summary>
    public static class ApiClient
    {
        public static ClientSettings Settings { get; } = Load();

        private static ClientSettings Load()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.json");
            if (!File.Exists(path))
            {
                return new ClientSettings();
            }
            return JsonSerializer.Deserialize<ClientSettings>(File.ReadAllText(path)) ?? new ClientSettings();
        }

        public sealed class ClientSettings
        {
            /// <summary>
            /// FileLogger.Log writes only while this is on.
            /// </summary>
            public bool EnableLogs { get; set; }

            /// <summary>
            /// Adds the per-flight settlement detail to the log.
            /// </summary>
            public bool DebugLogging { get; set; }
        }
    }
}
