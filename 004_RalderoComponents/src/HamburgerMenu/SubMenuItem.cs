/*
 * Content-based menu entry that groups SubMenuNavigationItem children, starting with an empty
 * list, plus a flag that marks whether the sub-menu is selected on its own.
 */
using Raldero.Components.HamburgerMenu.Models;
using System.Collections.Generic;

namespace Raldero.Components.HamburgerMenu
{
    public class SubMenuItem : ContentItemModelWithBase, IHamburgerMenuItem
    {
        public bool IsStandaloneSelection
        {
            get { return GetProperty(() => IsStandaloneSelection); }
            set { SetProperty(() => IsStandaloneSelection, value); }
        }

        /// <summary>
        /// A plain auto-property: replacing the list or changing its contents raises no change
        /// notification, unlike IsStandaloneSelection.
        /// </summary>
        public List<SubMenuNavigationItem> Items
        {
            get;
            set;
        }

        public SubMenuItem(object content)
            : base(content)
        {
            this.Items = new List<SubMenuNavigationItem>();
        }
    }
}
