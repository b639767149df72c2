// Stand-in for DevExpress WPF 23.2, namespace DevExpress.Xpf.Core (not served here). Plain,
// compile-only: controls derive from the WPF class they stand for and keep the values set on them.
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Core
{
    public enum BadgeKind { None, Information, Success, Warning, Error, New, Custom }

    public static partial class ThemeManager
    {
        public static readonly DependencyProperty ThemeNameProperty =
            DependencyProperty.RegisterAttached("ThemeName", typeof(string), typeof(ThemeManager),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static string GetThemeName(DependencyObject obj) => (string)obj.GetValue(ThemeNameProperty);
        public static void SetThemeName(DependencyObject obj, string value) => obj.SetValue(ThemeNameProperty, value);

        public static string ApplicationThemeName { get; set; }
    }
}
