/*
 * Ribbon category subtype with no members of its own. Its constructors forward to RibbonCategory,
 * so it gets the same default icon, copied group list and IsDefault handling.
 */
using System.Collections.Generic;

namespace Raldero.Components.Ribbon.Customization
{
    public class CustomPageRibbonCategory : RibbonCategory
    {
        public CustomPageRibbonCategory()
        {
        }

        public CustomPageRibbonCategory(string Caption, IEnumerable<RibbonGroup> Groups)
            : base(Caption, Groups)
        {
        }

        public CustomPageRibbonCategory(string Caption, bool IsDefault, IEnumerable<RibbonGroup> Groups)
            : base(Caption, IsDefault, Groups)
        {
        }
    }
}
