// Stand-in for DevExpress WPF (not served here): members used by Priletra.text. Plain: values are kept.
using System.Collections.ObjectModel;

namespace DevExpress.Xpf.Core
{
    public class ObservableCollectionCore<T> : ObservableCollection<T>
    {
    }

    public static class DXSplashScreen
    {
        public static bool IsActive { get; private set; }
        public static void Close() { IsActive = false; }
    }

    public static class CompatibilitySettings
    {
        public static bool UseLightweightThemes { get; set; }
    }

    public static class ApplicationThemeHelper
    {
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
    }

    public partial class BarPopupBase : IPopupControl
    {
        public void ShowPopup(UIElement control)
        {
            PlacementTarget = control;
            IsOpen = true;
        }
    }

    public static class BarManager
    {
        public static readonly DependencyProperty DXContextMenuProperty =
            DependencyProperty.RegisterAttached("DXContextMenu", typeof(IPopupControl), typeof(BarManager));

        public static IPopupControl GetDXContextMenu(UIElement element) => (IPopupControl)element.GetValue(DXContextMenuProperty);
        public static void SetDXContextMenu(UIElement element, IPopupControl value) => element.SetValue(DXContextMenuProperty, value);
    }
}
