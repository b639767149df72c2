/*
 * Bottom-bar menu item with a checked flag; the IsChecked value is kept in the base class's
 * property store, and BottomBarRadioItem extends this item with a group name.
 */
using Raldero.Components.HamburgerMenu.Models;
namespace Raldero.Components.HamburgerMenu
{
    public class BottomBarCheckableItem : GlyphItemModelBase, IHamburgerMenuBottomBarItem
    {
        public bool IsChecked
        {
            get { return GetProperty(() => IsChecked); }
            set { SetProperty(() => IsChecked, value); }
        }
    }
}
