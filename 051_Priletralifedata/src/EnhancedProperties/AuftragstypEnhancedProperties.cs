/*
 * Carries one optional Zusatzinfo string, null unless the stored JSON sets it.
 */
namespace Priletra.life.data.EnhancedProperties;

public class AuftragstypEnhancedProperties : EnhancedPropertiesBase
{
    public string? Zusatzinfo { get; set; }
}
