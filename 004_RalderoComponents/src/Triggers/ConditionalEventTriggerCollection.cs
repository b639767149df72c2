/*
 * A plain list of ConditionalEventTrigger items with no added members.
 */
using System.Collections.Generic;

namespace Raldero.Components.Triggers {
    public class ConditionalEventTriggerCollection : List<ConditionalEventTrigger> {
    }
}
