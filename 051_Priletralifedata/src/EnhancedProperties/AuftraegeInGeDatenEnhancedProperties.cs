/*
 * Holds one nullable KontoId, which is null when the stored JSON lacks it.
 */
namespace Priletra.life.data.EnhancedProperties;

public class AuftraegeInGeDatenEnhancedProperties : EnhancedPropertiesBase
{
    public int? KontoId { get; set; }
}
