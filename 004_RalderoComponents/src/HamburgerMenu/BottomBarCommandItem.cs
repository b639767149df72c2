/*
 * Bottom-bar menu item that carries a command and its parameter for whatever view invokes it; both
 * values live in the base class's property store and are read back through GetProperty.
 */
using Raldero.Components.HamburgerMenu.Models;
using System.Windows.Input;

namespace Raldero.Components.HamburgerMenu
{
    public class BottomBarCommandItem : GlyphItemModelBase, IHamburgerMenuBottomBarItem
    {
        public ICommand Command
        {
            get { return GetProperty(() => Command); }
            set { SetProperty(() => Command, value); }
        }

        /// <summary>
        /// Stays null unless set; it is held separately from Command, and nothing here passes it to
        /// Command.
        /// </summary>
        public object CommandParameter
        {
            get { return GetProperty(() => CommandParameter); }
            set { SetProperty(() => CommandParameter, value); }
        }
    }
}
