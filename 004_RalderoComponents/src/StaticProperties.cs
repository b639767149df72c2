/*
 * Registers default style keys for a fixed set of DevExpress controls and holds a process-wide
 * three-state dark-theme flag. Setting the flag to a new value raises ThemeChanged.
 */
using System;
using DevExpress.Xpf.Controls;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.WindowsUI;
using Priletra.common;

namespace Raldero.Components;
public static class StaticProperties
{
    static bool? isDarkTheme;

    public static void InitDefaultKeys()
    {
        DefaultStyleKeyRegistrator.Register(typeof(ImageEdit));
        DefaultStyleKeyRegistrator.Register(typeof(DateRangeControl));
        DefaultStyleKeyRegistrator.Register(typeof(CameraControl));
        DefaultStyleKeyRegistrator.Register(typeof(DevExpress.Xpf.WindowsUI.HamburgerMenu));
        DefaultStyleKeyRegistrator.Register(typeof(NavigationFrame));
        // custom
        DefaultStyleKeyRegistrator.Register(typeof(DevExpress.Xpf.Core.FilteringUI.FilterEditorControl));
        DefaultStyleKeyRegistrator.Register(typeof(BreadcrumbControl));
    }

    public static bool? IsDarkTheme
    {
        get { return isDarkTheme; }
        set
        {
            // Assigning the current value again raises no event.
            if (value == isDarkTheme) return;
            isDarkTheme = value; 
            // The event is static, so the sender is always null.
            ThemeChanged?.Invoke(null, new EventArgs());
        }
    }

    /// <summary>
    /// Lifted negation keeps null as null, so an unset theme is neither dark nor light.
    /// </summary>
    public static bool? IsLightTheme => !IsDarkTheme;

    public static event EventHandler ThemeChanged;
}
