/*
 * Menu entry with no content or properties of its own, used as a separator line between items.
 */
using Raldero.Components.HamburgerMenu.Models;

namespace Raldero.Components.HamburgerMenu
{
    public class SeparatorItem : ItemModelBase, IHamburgerMenuItem
    {
        public SeparatorItem()
        {
        }
    }
}
