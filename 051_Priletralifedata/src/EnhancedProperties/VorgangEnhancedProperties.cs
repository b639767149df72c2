/*
 * Entity extension properties carrying an optional customer reference string.
 */
namespace Priletra.life.data.EnhancedProperties;

public class VorgangEnhancedProperties : EnhancedPropertiesBase
{
    public string? Kundenreferenz { get; set; }
}
