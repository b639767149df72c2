/*
 * Takes a single Color from a Brush and wraps a Color back into a SolidColorBrush. The typed
 * Convert and ConvertBack overloads call the IValueConverter methods with null type, parameter and
 * culture. Code and bindings therefore share one mapping through the shared Instance.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(Brush), typeof(Color))]
    public class BrushToColorConverter : IValueConverter
    {
        #region Singleton
        private BrushToColorConverter() { }

        private static BrushToColorConverter _Instance;

        /// <summary>
        /// Achtung: Nur für XAML clients dann aber ohne <x:prog/>
        /// </summary>
        public static BrushToColorConverter Instance => _Instance ?? (_Instance = new BrushToColorConverter());
        #endregion

        public Color Convert(Brush Value) => (Color)Convert(Value, null, null, null);
        public SolidColorBrush ConvertBack(Color Value) => (SolidColorBrush)ConvertBack(Value, null, null, null);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var brush = value as Brush;
            if (brush != null)
            {
                // A gradient brush is reduced to the colour of its first stop in collection order,
                // and First throws InvalidOperationException when the gradient has no stops. Other
                // brush kinds fall through to Transparent, and so does null.
                switch (brush)
                {
                    case SolidColorBrush solid:
                        return solid.Color;
                    case LinearGradientBrush linear:
                        return linear.GradientStops.First().Color;
                    case RadialGradientBrush radial:
                        return radial.GradientStops.First().Color;
                }
            }

            return Colors.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Color c)
            {
                // Any Color gives a new brush. Input that is not a Color gives null, which makes
                // the typed ConvertBack cast return null.
                return new SolidColorBrush(c);
            }

            return null;
        }
    }
}
