/*
 * Holds one optional TemplateName string, null unless the stored JSON sets it.
 */
namespace Priletra.life.data.EnhancedProperties;

public class RechnungenEnhancedProperties : EnhancedPropertiesBase
{
    public string? TemplateName { get; set; }
}
