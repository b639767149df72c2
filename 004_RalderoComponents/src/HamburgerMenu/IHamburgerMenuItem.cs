/*
 * Hamburger menu entries expose a settable WPF Visibility.
 */
using DevExpress.Mvvm;
using System.Windows;

namespace Raldero.Components.HamburgerMenu
{
    public interface IHamburgerMenuItem
    {
        Visibility Visibility { get; set; }
    }
}
