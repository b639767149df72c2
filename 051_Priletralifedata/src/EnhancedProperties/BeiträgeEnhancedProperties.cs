/*
 * ConditionGroupIds is null on a new instance (null! initializer) until the stored JSON fills it.
 */
using System.Collections.Generic;

namespace Priletra.life.data.EnhancedProperties;

public class BeiträgeEnhancedProperties : EnhancedPropertiesBase
{
    public IEnumerable<int> ConditionGroupIds { get; set; } = null!;
}
