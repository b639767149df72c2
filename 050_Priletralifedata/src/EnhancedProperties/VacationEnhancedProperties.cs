/*
 * Adds one optional free-text Notes field to EnhancedPropertiesBase.
 */
namespace Priletra.life.data.EnhancedProperties;

public class VacationEnhancedProperties : EnhancedPropertiesBase
{
    public string? Notes { get; set; }
}
