/*
 * A host supplies a hamburger menu through two Initialize methods that return item lists. It
 * exposes the items as an observable collection, the bottom-bar items read-only, and the selection
 * as an untyped object.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Raldero.Components.HamburgerMenu
{
    public interface ISupportsHamburgerMenu
    {
        ObservableCollection<IHamburgerMenuItem> HamburgerMenuItems { get; }

        ReadOnlyCollection<IHamburgerMenuBottomBarItem> HamburgerMenuBottomBarItems { get; }

        object HamburgerMenuSelectedItem { get; set; }

        IList<IHamburgerMenuItem> InitializeMenuItems();

        IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems();
    }
}
