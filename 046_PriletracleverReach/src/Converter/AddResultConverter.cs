/*
 * Deserializes a Group.AddResult that the JSON gives either as an object with a status and an
 * optional id or as a bare status string; only reading is supported, and writing throws
 * NotSupportedException.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Priletra.cleverReach.Model;

namespace Priletra.cleverReach.Converter
{
    public class AddResultConverter : JsonConverter<Group.AddResult>
    {
        public override Group.AddResult? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.StartObject) {
                // Reads the whole object into a JsonElement, which moves the reader past it;
                // GetProperty throws if status is absent.
                var obj = JsonSerializer.Deserialize<JsonElement>(ref reader, options);
                // The id becomes an int from a number or a numeric string ("42" gives 42); a
                // non-numeric string, another value kind or a missing id gives null.
                return new Group.AddResult {
                    Status = obj.GetProperty("status").GetString()!,
                    ID = obj.TryGetProperty("id", out var idProp) switch {
                        true when (idProp.ValueKind == JsonValueKind.String && int.TryParse(idProp.GetString(), out int parsedId)) => parsedId,
                        true when (idProp.ValueKind == JsonValueKind.String) => null,
                        true when (idProp.ValueKind == JsonValueKind.Number) => idProp.GetInt32(),
                        _ => null,
                    }
                };
            }
            else if (reader.TokenType == JsonTokenType.String) {
                return new Group.AddResult { Status = reader.GetString()! };
            }

            // Any other token, such as a number or an array, is rejected here.
            throw new JsonException("Unexpected token when parsing AddResult");
        }

        public override void Write(Utf8JsonWriter writer, Group.AddResult value, JsonSerializerOptions options)
        {
            throw new NotSupportedException();
        }
    }
}
