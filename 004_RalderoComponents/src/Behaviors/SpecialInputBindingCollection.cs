/*
 * A plain list of SpecialKeyBinding entries, used as the type of FocusBehavior's SpecialKeys
 * property.
 */
using System.Collections.Generic;


namespace Raldero.Components.Behaviors
{
    public class SpecialInputBindingCollection : List<SpecialKeyBinding>
    {
        public SpecialInputBindingCollection(int capacity) : base(capacity) { }

        public SpecialInputBindingCollection() { }

        public SpecialInputBindingCollection(IEnumerable<SpecialKeyBinding> collection) : base(collection) { }
    }
}
