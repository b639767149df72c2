/*
 * Two switches, IsSbbEnabled and IsSufEnabled, both false unless the stored JSON sets them.
 */
namespace Priletra.life.data.EnhancedProperties;

public class ProduktEnhancedProperties : EnhancedPropertiesBase
{
    public bool IsSbbEnabled { get; set; }
    public bool IsSufEnabled { get; set; }
}
