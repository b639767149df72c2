/*
 * Stores a ContingentState and an IsDelta flag, both at type defaults when missing.
 */
using Raldero.Types.Enums;

namespace Priletra.life.data.EnhancedProperties;

public class KontingentEnhancedProperties : EnhancedPropertiesBase
{
    public ContingentState State { get; set; }
    public bool IsDelta { get; set; }
}
