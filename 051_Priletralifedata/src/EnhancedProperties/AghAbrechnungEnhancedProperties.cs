

/*
 * Adds a billing profile and an integer count to EnhancedPropertiesBase; the static import lets
 * types nested in AuftraegeEnhancedProperties be named unqualified.
 */
using static Priletra.life.data.EnhancedProperties.AuftraegeEnhancedProperties;

namespace Priletra.life.data.EnhancedProperties
{
    public class AghAbrechnungEnhancedProperties : EnhancedPropertiesBase
    {
        public AghBillingProfile Profile { get; set; }
        public int AutoEntriesCount { get; set; }
    }
}
