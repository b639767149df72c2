/*
 * Content-based menu entry that runs a command: it passes its content to the base constructor and
 * adds an optional right-hand content slot plus Command and CommandParameter, all held in the base
 * class's property store.
 */
using Raldero.Components.HamburgerMenu.Models;
using System.Windows.Input;

namespace Raldero.Components.HamburgerMenu
{
    public class CommandItem : ContentItemModelWithBase, IHamburgerMenuItem
    {
        /// <summary>
        /// Extra content shown beside the main content; it stays null unless assigned.
        /// </summary>
        public object RightContent
        {
            get { return GetProperty(() => RightContent); }
            set { SetProperty(() => RightContent, value); }
        }

        public ICommand Command
        {
            get { return GetProperty(() => Command); }
            set { SetProperty(() => Command, value); }
        }

        public object CommandParameter
        {
            get { return GetProperty(() => CommandParameter); }
            set { SetProperty(() => CommandParameter, value); }
        }

        public CommandItem(object content)
            : base(content)
        {
        }
    }
}
