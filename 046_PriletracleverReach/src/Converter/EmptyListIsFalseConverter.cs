/*
 * Reads an array property that the JSON may send as a boolean instead of a list, turning true or
 * false into an empty array; writing serializes normally.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Priletra.cleverReach.Converter;

class EmptyListIsFalseConverter<T> : JsonConverter<T[]>
{

    public override T[]? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {

        if ((reader.TokenType == JsonTokenType.False) ||
            (reader.TokenType == JsonTokenType.True))
        {
            return Array.Empty<T>(); //list must be initialized
        }
        // Any other token is read as an ordinary array, using default options.
        return JsonSerializer.Deserialize<T[]>(ref reader);
    }
    public override void Write(Utf8JsonWriter writer, T[]? value, JsonSerializerOptions options)
    {
        JsonSerializer.Serialize(writer, value, options);
    }
}
