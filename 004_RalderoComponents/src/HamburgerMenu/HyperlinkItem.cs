/*
 * Menu entry that shows a header text linked to a Uri; both values are set in the constructor and
 * stored in the base class's property store.
 */
using Raldero.Components.HamburgerMenu.Models;
using System;

namespace Raldero.Components.HamburgerMenu
{
    public class HyperlinkItem : ItemModelBase, IHamburgerMenuItem
    {
        public Uri Link
        {
            get { return GetProperty(() => Link); }
            set { SetProperty(() => Link, value); }
        }

        public string LinkHeader
        {
            get { return GetProperty(() => LinkHeader); }
            set { SetProperty(() => LinkHeader, value); }
        }

        /// <summary>
        /// Header and link are stored as given; null values are not rejected here.
        /// </summary>
        public HyperlinkItem(string header, Uri link)
        {
            LinkHeader = header;
            Link = link;
        }
    }
}
