/*
 * Holds one optional ServerInfo string, null when the stored JSON omits it.
 */
namespace Priletra.life.data.EnhancedProperties;

public class ResourceEnhancedProperties: EnhancedPropertiesBase
{
    public string? ServerInfo { get; set; }
}
