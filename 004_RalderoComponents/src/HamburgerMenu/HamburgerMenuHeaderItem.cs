/*
 * WPF control that can sit in a DevExpress hamburger menu as a header: it implements the
 * DevExpress item interface by returning itself as the visual, always places itself at the top and
 * shows in compact mode by default.
 */
using DevExpress.Xpf.WindowsUI;
using Raldero.Components.HamburgerMenu.Models;
using System.Windows;
using System.Windows.Controls;


namespace Raldero.Components.HamburgerMenu
{

    public class HamburgerMenuHeaderItem : ContentControl, DevExpress.Xpf.WindowsUI.IHamburgerMenuItem
    {
        public HamburgerMenuHeaderItem()
        {
            // Set in the constructor so the header stays visible when the menu collapses to
            // compact mode unless a caller changes it afterwards.
            CompactModeVisibility = HamburgerItemCompactModeVisibility.Visible;
        }

        public HamburgerItemCompactModeVisibility CompactModeVisibility { get; set; }

        public UIElement Visual
        {
            // The control itself is the element the menu displays, so no separate visual is
            // created.
            get { return this; }
        }

        public static readonly DependencyProperty CaptionProperty =
           DependencyProperty.Register(
               nameof(Caption),
               typeof(string),
               typeof(HamburgerMenuHeaderItem),
               new PropertyMetadata(null));


        public string Caption
        {
            get => (string)GetValue(CaptionProperty);
            set => SetValue(CaptionProperty, value);
        }

        /// <summary>
        /// Fixed to Top; this property has no setter, so the placement cannot be changed.
        /// </summary>
        public HamburgerMenuItemPlacement Placement => HamburgerMenuItemPlacement.Top;
    }
}
