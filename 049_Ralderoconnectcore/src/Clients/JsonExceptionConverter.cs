using System;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// Writes exceptions one way only, for logging or reports; reading them back is refused.
    /// </summary>
    internal class JsonExceptionConverter : JsonConverter<Exception>
    {
        public override Exception Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            throw new NotSupportedException("Deserializing exceptions is not supported.");
        }
        public override void Write(Utf8JsonWriter writer, Exception value, JsonSerializerOptions options)
        {
            writer.WriteStartObject();

            // TargetSite is left out, and InnerException is written apart at the end so it appears
            // once and is also passed through this converter.
            var properties = value.GetType().GetProperties()
                .Where(p => p.Name != nameof(Exception.TargetSite) && p.Name != nameof(Exception.InnerException))
                .Select(p => new { Name = p.Name, Value = p.GetValue(value) });

            // Follows the caller's null-skipping option, so with WhenWritingNull, null properties
            // such as HelpLink are left out.
            if (options.DefaultIgnoreCondition == JsonIgnoreCondition.WhenWritingNull)
                properties = properties.Where(p => p.Value != null);

            foreach (var entry in properties)
            {
                writer.WritePropertyName(entry.Name);
                // Each value goes back through the serializer, so nested exceptions inside Data or
                // other properties also use this converter.
                JsonSerializer.Serialize(writer, entry.Value, options);
            }

            if (value.InnerException != null)
            {
                writer.WritePropertyName(nameof(Exception.InnerException));
                JsonSerializer.Serialize(writer, value.InnerException, options);
            }

            writer.WriteEndObject();
        }
    }
}
