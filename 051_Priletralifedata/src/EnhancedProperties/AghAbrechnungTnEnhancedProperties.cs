



/*
 * Adds no members to EnhancedPropertiesBase; the public parameterless constructor does no work.
 */
namespace Priletra.life.data.EnhancedProperties
{
    public class AghAbrechnungTnEnhancedProperties : EnhancedPropertiesBase
    {
        public AghAbrechnungTnEnhancedProperties()
        {

        }
    }
}
