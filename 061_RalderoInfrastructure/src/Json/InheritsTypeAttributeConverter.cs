using System;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Raldero.Infrastructure.Json
{
    /// <summary>
    /// JSON converter for an abstract base class whose values are instances of derived classes.
    /// Each value is written as the object of its own type plus a "$type" member with the derived
    /// class name; reading takes "$type" to pick the derived class among the non-abstract types
    /// that inherit TBase in its assembly.
    /// </summary>
    public class InheritsTypeAttributeConverter<TBase> : JsonConverter<TBase> where TBase : class
    {
        private const string TypeMember = "$type";

        public override bool CanConvert(Type typeToConvert) => typeToConvert == typeof(TBase);

        public override TBase Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.Null)
            {
                return null;
            }
            using var document = JsonDocument.ParseValue(ref reader);
            if (!document.RootElement.TryGetProperty(TypeMember, out var typeName) || typeName.ValueKind != JsonValueKind.String)
            {
                throw new JsonException($"{typeof(TBase).Name}: member {TypeMember} missing");
            }
            var name = typeName.GetString();
            var type = typeof(TBase).Assembly.GetTypes()
                .FirstOrDefault(t => !t.IsAbstract && typeof(TBase).IsAssignableFrom(t) && t.Name == name)
                ?? throw new JsonException($"{typeof(TBase).Name}: unknown type {name}");
            return (TBase)document.RootElement.Deserialize(type, options);
        }

        public override void Write(Utf8JsonWriter writer, TBase value, JsonSerializerOptions options)
        {
            using var document = JsonSerializer.SerializeToDocument(value, value.GetType(), options);
            writer.WriteStartObject();
            writer.WriteString(TypeMember, value.GetType().Name);
            foreach (var property in document.RootElement.EnumerateObject())
            {
                property.WriteTo(writer);
            }
            writer.WriteEndObject();
        }
    }
}
