/*
 * Holds PreviousAssignmentId, a plain int that reads as 0 when unset.
 */
namespace Priletra.life.data.EnhancedProperties;

public class RessourcenZuweisungEnhancedProperties : EnhancedPropertiesBase
{
    public int PreviousAssignmentId { get; set; }
}
