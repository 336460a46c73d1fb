using System;
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Dashboard
{
    /// <summary>
    /// Saves the wallet as JSON in the program's folder and reads it back. Shared objects (an
    /// offer held by several aircraft, the aircraft a run refers to) stay shared after loading.
    /// </summary>
    public static class StateFile
    {
        private static readonly string StatePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "state.json");

        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            ReferenceHandler = ReferenceHandler.Preserve,
            Converters = { new BigIntegerConverter() }
        };

        public static void SaveState(Wallet wallet)
        {
            File.WriteAllText(StatePath, JsonSerializer.Serialize(wallet, Options));
        }

        public static Wallet LoadState()
        {
            Wallet wallet = JsonSerializer.Deserialize<Wallet>(File.ReadAllText(StatePath), Options);
            // The serializer builds a plain dictionary; access keys ignore case (see Wallet).
            wallet.Access = new Dictionary<string, Wallet.AccessLevel>(wallet.Access, StringComparer.OrdinalIgnoreCase);
            return wallet;
        }

        public static void DeleteStateFiles()
        {
            File.Delete(StatePath);
        }

        /// <summary>
        /// BigInteger as a decimal string, so values beyond a JSON number's precision survive.
        /// </summary>
        private sealed class BigIntegerConverter : JsonConverter<BigInteger>
        {
            public override BigInteger Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            {
                return BigInteger.Parse(reader.GetString(), System.Globalization.CultureInfo.InvariantCulture);
            }

            public override void Write(Utf8JsonWriter writer, BigInteger value, JsonSerializerOptions options)
            {
                writer.WriteStringValue(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
        }
    }
}
