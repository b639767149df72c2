/*
 * Extra properties carrying an optional course type, unset by default.
 */
using Priletra.life.data.EnhancedProperties;
using Priletra.openQcat.Enumerations;

namespace Priletra.life;

public class OrderKursnetProperties : EnhancedPropertiesBase
{
    public Kurstypen? Kurstyp { get; set; }
}
