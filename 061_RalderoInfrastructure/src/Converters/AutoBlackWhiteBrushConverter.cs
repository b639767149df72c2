/*
 * Picks a black or white brush that contrasts with an input color, which may be a color string, a
 * Color or a SolidColorBrush. Strings are parsed through the shared ColorStringToColorConverter
 * instance. The relative luminance from ColorHelper then decides between black and white. Input
 * that is not recognised or is transparent falls back to a black brush.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using Raldero.Infrastructure.Media;

namespace Raldero.Infrastructure.Converters
{
    [ValueConversion(typeof(object), typeof(Brush))]
    public class AutoBlackWhiteBrushConverter : IValueConverter
    {
        #region Ctor

        /// <summary>
        /// Private, so the converter is only reachable through Instance.
        /// </summary>
        private AutoBlackWhiteBrushConverter() { }

        #endregion

        #region Static Properties

        private static AutoBlackWhiteBrushConverter _Instance;
        public static AutoBlackWhiteBrushConverter Instance
        {
            get { return _Instance ?? (_Instance = new AutoBlackWhiteBrushConverter()); }
        }

        #endregion

        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var color = Colors.Transparent;
            var strValue = value as string;
            if (strValue != null)
            {
                // The object overload returns Colors.Transparent for empty text and a boxed Color
                // otherwise, so the is-Color check keeps Transparent for anything it cannot read.
                var tempcolor = ColorStringToColorConverter.Instance.Convert(strValue, null, null, null);
                if (tempcolor is Color)
                {
                    var temp = (Color)tempcolor;
                    color = temp;
                }
            }
            else
            {
                if (value is Color)
                {
                    color = (Color)value;
                }
                else
                {
                    var temp = value as SolidColorBrush;
                    if (temp != null)
                    {
                        color = temp.Color;
                    }
                }
            }

            // Transparent doubles as the marker for no usable color, so an input that really is
            // Colors.Transparent also ends in the black fallback brush.
            if (color != Colors.Transparent)
            {
                // A luminance above 0.5 counts as a light color and gets black text; exactly 0.5
                // or below gets white.
                var c = (ColorHelper.GetRelativeLuminance(color) > 0.5) ? Colors.Black : Colors.White;

                if (c != new Color())
                {
                    return new SolidColorBrush(c);
                }
            }

            return new SolidColorBrush(Colors.Black);
        }

        /// <summary>
        /// Runs the forward conversion on the incoming target value, so the result is again a
        /// contrasting brush rather than the source color.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Convert(value, targetType, parameter, culture);
        }

        #endregion
    }
}
