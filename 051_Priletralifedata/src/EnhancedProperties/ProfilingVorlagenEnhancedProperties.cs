/*
 * Empty subclass; only base members, with unknown stored keys kept by merging.
 */
namespace Priletra.life.data.EnhancedProperties;

public class ProfilingVorlagenEnhancedProperties : EnhancedPropertiesBase
{
}
