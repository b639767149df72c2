/*
 * Turns a JSON object whose property names are unix epoch seconds into a dictionary keyed by
 * DateTime with values deserialized as T, and writes such a dictionary back with epoch-second
 * names, using Extensions for both date conversions.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.Text.Json;

namespace Priletra.cleverReach.Converter;

/// <summary>
/// Converts a unix timestamp to serializable representation of dates and vice versa
/// </summary>
internal class TimeStampArrayToDateDictConverter<T> : JsonConverter<Dictionary<DateTime, T>>
{
    public override Dictionary<DateTime, T> Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var dict = new Dictionary<DateTime, T>();

        // Any token other than an object start gives an empty dictionary.
        if (reader.TokenType == JsonTokenType.StartObject)
        {
            reader.Read(); // skips the start of the object, e.g. { "1761037740": ...

            // the complete value item
            while (reader.TokenType != JsonTokenType.EndObject)
            {
                var key = reader.GetString();
                if (key is null) throw new Exception("Unerwarteter Null-Wert");
                // long.Parse throws on a non-numeric name such as "abc", which aborts the read.
                var dt = Extensions.ToDateFromEpochSeconds(long.Parse(key));
                reader.Read();
                var val = JsonSerializer.Deserialize<T>(ref reader);
                // Moves past the value onto the next property name or the closing brace that the
                // loop checks.
                reader.Read();

                // Add throws if two names map to the same DateTime.
                dict.Add(dt, val!);
            }
        }

        return dict!;
    }

    public override void Write(Utf8JsonWriter writer, Dictionary<DateTime, T> value, JsonSerializerOptions options)
    {
        if (value is not null)
        {
            var mutableDates = value;
            writer.WriteStartObject();
            foreach (var kv in mutableDates)
            {
                writer.WritePropertyName(kv.Key.ToEpochSeconds().ToString());
                // The options passed in are not handed on, so values use default serializer
                // settings.
                JsonSerializer.Serialize(writer, kv.Value);
            }
            writer.WriteEndObject();
        }
    }

}
