/*
 * Base that PropertyManager requires of every model; originalJsonText keeps the loaded JSON out of
 * serialization as the merge base.
 */
using System.Text.Json.Serialization;

namespace Priletra.life.data.EnhancedProperties;

public abstract class EnhancedPropertiesBase
{
    public int RespectUnknownValues = 1;

    [JsonIgnore] public string? originalJsonText { get; set; }
}
