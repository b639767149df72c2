/*
 * Holds one flag, IsInLuvSichtbar, which stays false unless the stored JSON sets it.
 */
namespace Priletra.life.data.EnhancedProperties;

public class LehrpläneInhalteEnhancedProperties : EnhancedPropertiesBase
{
    public bool IsInLuvSichtbar { get; set; }
}
