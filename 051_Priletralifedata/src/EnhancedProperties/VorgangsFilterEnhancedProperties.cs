/*
 * Filter extension properties with one flag, which defaults to false.
 */
namespace Priletra.life.data.EnhancedProperties;

public class VorgangsFilterEnhancedProperties : EnhancedPropertiesBase
{
    public bool ShowAllProcesses { get; set; } = false;
}
