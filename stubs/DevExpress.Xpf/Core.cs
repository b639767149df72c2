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

namespace DevExpress.Xpf.Core
{
    /// <summary>
    /// Markup extension and converter in one: true gives Visible, false Collapsed; Invert swaps them.
    /// </summary>
    public class BooleanToVisibilityConverterExtension : System.Windows.Markup.MarkupExtension, System.Windows.Data.IValueConverter
    {
        public bool Invert { get; set; }

        public override object ProvideValue(System.IServiceProvider serviceProvider) => this;

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => (value is true) != Invert ? Visibility.Visible : Visibility.Collapsed;

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => (value is Visibility.Visible) != Invert;
    }
}
