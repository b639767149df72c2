/*
 * Extra properties holding an optional set of condition group ids.
 */
using System.Collections.Generic;
using Priletra.life.data.EnhancedProperties;

namespace Priletra.life;

public class BeiträgeProperties : EnhancedPropertiesBase
{
    public IEnumerable<int>? ConditionGroupIds { get; set; }
}
