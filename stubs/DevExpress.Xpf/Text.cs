// Stand-in for DevExpress WPF (not served here): theme and compatibility settings, splash screen and bar
// manager members that the parts use (Priletra.text, Priletra.life). Plain: values are kept.
using System.Collections.ObjectModel;

namespace DevExpress.Xpf.Core
{
    public class ObservableCollectionCore<T> : ObservableCollection<T>
    {
    }

    public static class DXSplashScreen
    {
        public static int UIThreadDelay { get; set; }
        public static bool IsActive { get; private set; }
        /// <summary>
        /// Close here only sets IsActive to false, and nothing in this class ever sets it to true,
        /// so IsActive stays false; in DevExpress, DXSplashScreen shows a splash screen window,
        /// IsActive is true while it is open, and Close closes that window.
        /// </summary>
        public static void Close() { IsActive = false; }
    }

    public static class CompatibilitySettings
    {
        public static bool UseLightweightThemes { get; set; }
        public static CompatibilityMode CompatibilityMode { get; set; }
        public static bool AllowThemePreload { get; set; }
        public static bool UseLightweightBarItems { get; set; }
        public static bool UseLegacySchedulerCellDecoration { get; set; }
        public static bool UseLightweightTemplatesInStandardButtons { get; set; }
        public static bool UseLegacyFilterEditor { get; set; }
        public static bool UseLegacyFilterPanel { get; set; }
        public static bool AllowRecyclingRibbonItems { get; set; }
        public static bool UseThemedMessageBoxInServices { get; set; }
        public static bool UseThemedWaitIndicatorInSplashScreen { get; set; }
        public static bool UseThemedWindowInServices { get; set; }
    }

    public enum CompatibilityMode { Default, LegacyEditors }

    public static class ApplicationThemeHelper
    {
        /// <summary>
        /// Setting the name here only stores a new LightweightTheme of that name as
        /// LightweightThemeManager.CurrentTheme (null clears it), and nothing is restyled; in
        /// DevExpress, setting ApplicationThemeName applies that theme to the application's
        /// windows.
        /// </summary>
        public static string ApplicationThemeName
        {
            get => LightweightThemeManager.CurrentTheme?.Name;
            set => LightweightThemeManager.CurrentTheme = value == null ? null : new LightweightTheme(value);
        }
    }

    public class LightweightTheme
    {
        public LightweightTheme(string name) { Name = name; }
        public string Name { get; }

        public static LightweightTheme Office2019System { get; } = new LightweightTheme("Office2019System");
        public static LightweightTheme Office2019Colorful { get; } = new LightweightTheme("Office2019Colorful");
        public static LightweightTheme Office2019Black { get; } = new LightweightTheme("Office2019Black");
    }

    public static partial class LightweightThemeManager
    {
        public static LightweightTheme CurrentTheme { get; set; }
    }
}

namespace DevExpress.Xpf.Core
{
    /// <summary>The icon in a themed window's title bar.</summary>
    public class ThemedWindowIcon : System.Windows.Controls.Control
    {
    }
}

namespace DevExpress.Xpf.Bars
{
    using System.Windows;

    public interface IPopupControl
    {
        void ShowPopup(UIElement control);
        void ClosePopup();
        bool IsPopupOpen { get; }
        UIElement PlacementTarget { get; set; }
    }

    public partial class BarPopupBase : IPopupControl
    {
        public void ShowPopup(UIElement control)
        {
            PlacementTarget = control;
            IsOpen = true;
        }
        public void ClosePopup() { IsOpen = false; }
        public bool IsPopupOpen => IsOpen;
    }

    public partial class PopupControlContainer
    {
        public UIElement PlacementTarget { get; set; }
        public System.Windows.Controls.Primitives.PlacementMode Placement { get; set; }
        public bool IsPopupOpen { get; private set; }
        public event System.ComponentModel.CancelEventHandler Opening;
        public void ClosePopup() { IsPopupOpen = false; }
    }

    /// <summary>Holds the bars of a window and the content they belong to.</summary>
    public class BarManager : System.Windows.Controls.Decorator
    {
        public static bool CheckBarItemNames { get; set; } = true;
        public bool AllowUIAutomationSupport { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<Bar> Bars { get; } = new System.Collections.ObjectModel.ObservableCollection<Bar>();

        public static readonly DependencyProperty DXContextMenuProperty =
            DependencyProperty.RegisterAttached("DXContextMenu", typeof(IPopupControl), typeof(BarManager));

        public static IPopupControl GetDXContextMenu(UIElement element) => (IPopupControl)element.GetValue(DXContextMenuProperty);
        public static void SetDXContextMenu(UIElement element, IPopupControl value) => element.SetValue(DXContextMenuProperty, value);
    }
}
