/*
 * Declares a subclass of EnhancedPropertiesBase that adds no members of its own.
 */
using Ql;

using Priletra.life.data.EnhancedProperties;

namespace Priletra.life.Managers.IngeManager
{
    public class InGeEnhancedProperties : EnhancedPropertiesBase
    {
    }
}
