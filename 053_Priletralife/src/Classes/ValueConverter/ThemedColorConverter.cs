/*
 * Turns a color given as a string, a Color or a SolidColorBrush into its variant for the dark or
 * light theme. Depending on the target type it returns a Color, a string or a new SolidColorBrush.
 * One shared instance is used, and the static Convert(Brush) shortcut goes through it, asking for
 * a SolidColorBrush.
 */
using Raldero.Components.Converters;
using Raldero.Components.Media;

using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Priletra.life.Classes.ValueConverter {
    [ValueConversion(typeof(object), typeof(Brush))]
    public class ThemedColorConverter : IValueConverter {
        static ThemedColorConverter _Instance;

        private ThemedColorConverter() { }

        public static ThemedColorConverter Instance => _Instance ??= new ThemedColorConverter();

        public static Brush Convert(Brush OriginBrush)
            => (Brush)Instance.Convert(OriginBrush, typeof(SolidColorBrush), null, null);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            Color color = value switch {
                string => (Color)ColorStringToColorConverter.Instance.Convert(value, null, null, null),
                Color c => c,
                SolidColorBrush brush => brush.Color,
                _ => Colors.Transparent
            };
            // Unknown input types map to Transparent, and an input that is really transparent is
            // handled the same way: both return null.
            if (color == Colors.Transparent) {
                return null;
            }
            // The parameter "Dark" or "Light" forces a theme; any other value follows
            // App.IsInDarkTheme().
            bool dark = parameter switch {
                "Dark" => true,
                "Light" => false,
                _ => App.IsInDarkTheme()
            };
            Color themed = ColorHelper.GetThemedColor(color, dark);
            if (targetType == typeof(Color)) {
                return themed;
            }
            if (targetType == typeof(string)) {
                return themed.ToString();
            }
            return new SolidColorBrush(themed);
        }

        /// <summary>
        /// ConvertBack does not undo the theming; it runs the same forward conversion again.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => this.Convert(value, targetType, parameter, culture);
    }
}
