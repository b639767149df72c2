/*
 * Extra properties holding two flags, both false unless set.
 */
using Priletra.life.data.EnhancedProperties;

namespace Priletra.life;

public class ProduktProperties : EnhancedPropertiesBase
{
    public bool IsSbbEnabled { get; set; }
    public bool IsSufEnabled { get; set; }
}
