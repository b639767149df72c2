/*
 * Bottom-bar menu item that describes a navigation destination by name, by Type and with an
 * optional parameter, all kept in the base class's property store for the view to read.
 */
using Raldero.Components.HamburgerMenu.Models;
using System;

namespace Raldero.Components.HamburgerMenu
{
    public class BottomBarNavigationItem : GlyphItemModelBase, IHamburgerMenuBottomBarItem
    {
        /// <summary>
        /// NavigationTargetName and NavigationTarget are independent; nothing here keeps them in
        /// step or picks one over the other.
        /// </summary>
        public string NavigationTargetName
        {
            get { return GetProperty(() => NavigationTargetName); }
            set { SetProperty(() => NavigationTargetName, value); }
        }

        public Type NavigationTarget
        {
            get { return GetProperty(() => NavigationTarget); }
            set { SetProperty(() => NavigationTarget, value); }
        }

        public object NavigationParameter
        {
            get { return GetProperty(() => NavigationParameter); }
            set { SetProperty(() => NavigationParameter, value); }
        }
    }
}
