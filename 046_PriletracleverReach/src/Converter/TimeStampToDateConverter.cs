using System.Text.Json;
using System.Text.Json.Serialization;

namespace Priletra.cleverReach.Converter;

/// <summary>
/// Converts a unix timestamp to a date and back. The service sends the seconds as a number or as
/// text; a nullable date property reads JSON null as null.
/// </summary>
internal class TimeStampToDateConverter : JsonConverter<DateTime>
{
    public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var seconds = reader.TokenType == JsonTokenType.String ? long.Parse(reader.GetString()!) : reader.GetInt64();
        return Extensions.ToDateFromEpochSeconds(seconds);
    }

    public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
    {
        writer.WriteNumberValue(value.ToEpochSeconds());
    }
}
