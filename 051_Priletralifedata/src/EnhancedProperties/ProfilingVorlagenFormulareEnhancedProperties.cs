/*
 * Adds just one optional Bemerkungen text to the base model.
 */
namespace Priletra.life.data.EnhancedProperties;

public class ProfilingVorlagenFormulareEnhancedProperties : EnhancedPropertiesBase
{
    public string? Bemerkungen { get; set; }
}
