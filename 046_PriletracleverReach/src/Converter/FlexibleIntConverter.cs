/*
 * Reads a JSON value as a nullable int, taking either a number token or a string that parses as an
 * integer, and gives null otherwise; writing emits a number or null.
 */
using System;
using System.Text.Json.Serialization;
using System.Text.Json;

namespace Priletra.cleverReach.Converter;

public class FlexibleIntConverter : JsonConverter<int?>
{
    /// <summary>
    /// Diese Funktion wandelt den Text aus CleverReach entweder in int oder null, da CR oft "" liefert.
    /// </summary>
    public override int? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        switch (reader.TokenType)
        {
            case JsonTokenType.String:
                string? str = reader.GetString();
                // Example: "42" gives 42, while "" fails TryParse and falls through to null.
                if (int.TryParse(str, out int x)) return x;
                break;
            case JsonTokenType.Number:
                // A number outside int range or with a fraction, such as 3.5, also ends up null.
                if (reader.TryGetInt32(out int o)) return o;
                break;
        }
        return null;
    }

    public override void Write(Utf8JsonWriter writer, int? value, JsonSerializerOptions options)
    {
        if (value != null) writer.WriteNumberValue(value.Value);
        else writer.WriteNullValue();
    }
}
