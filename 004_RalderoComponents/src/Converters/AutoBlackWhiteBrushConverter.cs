/*
 * Picks a black or white brush that contrasts with an input colour, for use in WPF bindings. The
 * input may be a colour string, a Color or a SolidColorBrush. Strings are parsed through
 * ColorStringToColorConverter.Instance. A relative luminance above 0.5 gives black, anything else
 * gives white.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

using Raldero.Infrastructure.Core;
using Raldero.Components.Media;

namespace Raldero.Components.Converters
{
    [ValueConversion(typeof(object), typeof(System.Windows.Media.Brush))]
    public class AutoBlackWhiteBrushConverter : System.Windows.Data.IValueConverter
    {
        private static AutoBlackWhiteBrushConverter _Instance;

        private AutoBlackWhiteBrushConverter() : base()
        {
        }

        /// <summary>
        /// Gibt die einzige Instanz des Konverters wieder.
        /// </summary>
        public static AutoBlackWhiteBrushConverter Instance => _Instance ?? (_Instance = new AutoBlackWhiteBrushConverter());

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Color color = Colors.Transparent;

            if (value is string strValue)
            {
                var result = ColorStringToColorConverter.Instance.Convert(strValue, null, null, null);

                if (result is Color valColor2)
                {
                    color = valColor2;
                }
            }
            else if (value is Color valColor)
            {
                color = valColor;
            }
            else if (value is SolidColorBrush valBrush)
            {
                color = valBrush.Color;
            }

            // Transparent doubles as the "nothing recognised" marker, so an unknown input type, an
            // unparsable string and a genuinely transparent colour all fall through to the black
            // brush.
            if (color != Colors.Transparent)
            {
                var contrast = color.GetRelativeLuminance() > 0.5 ? Colors.Black : Colors.White;

                if (contrast != default(Color))
                {
                    return new SolidColorBrush(contrast);
                }
            }
            return new SolidColorBrush(Colors.Black);
        }

        /// <summary>
        /// Runs the same forward conversion, so it returns a brush rather than the original value.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => Convert(value, targetType, parameter, culture);
    }
}
