using System.Text.Json;
using System.Text.Json.Serialization;

namespace Priletra.life;

/// <summary>
/// Detached copies and JSON text of data objects (entities, extended properties), made with
/// System.Text.Json on the object's runtime type. Navigation cycles are cut, so a copied entity
/// keeps its own values and the loaded children below it.
/// </summary>
internal static class JsonCopyExtensions
{
    private static readonly JsonSerializerOptions Options = new() { ReferenceHandler = ReferenceHandler.IgnoreCycles };

    public static T DeepClone<T>(this T Value) =>
        Value is null ? Value : (T)JsonSerializer.Deserialize(Value.AsJsonString(), Value.GetType(), Options)!;

    public static string AsJsonString(this object Value) => JsonSerializer.Serialize(Value, Value.GetType(), Options);
}
