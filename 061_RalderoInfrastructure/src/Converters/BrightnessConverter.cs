/*
 * Produces a brush whose color is the input color lightened or darkened by a factor taken from the
 * converter parameter. The input may be a color string, a Color or a SolidColorBrush. The
 * parameter may be a string, parsed with the English number format, or a numeric value, and it
 * defaults to 0.5. ChangeColorBrightness does the per-channel arithmetic, and an exception there
 * or a transparent input yields a black brush.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Raldero.Infrastructure.Converters
{
    [ValueConversion(typeof(object), typeof(Brush))]
    public class BrightnessConverter : IValueConverter
    {
        #region Ctor

        private BrightnessConverter() { }

        #endregion

        #region Static Properties

        private static BrightnessConverter _Instance;
        public static BrightnessConverter Instance
        {
            get { return _Instance ?? (_Instance = new BrightnessConverter()); }
        }

        #endregion

        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var color = System.Windows.Media.Colors.Transparent;
            var brightness = 0.5f;

            // The string converter returns a boxed Color for every input, with Transparent when
            // parsing fails, so the unboxing cast does not fail on bad text.
            if (value is string)
            {
                // convert to color
                color = (Color)ColorStringToColorConverter.Instance.Convert(value, null, null, null);
            }
            else if (value is Color)
            {
                var temp = (Color)value;
                color = temp;
            }
            else
            {
                var temp = value as SolidColorBrush;
                if (temp != null)
                {
                    color = temp.Color;
                }
            }

            string strParam = parameter as string;
            if (strParam != null)
            {
                // The fixed "en" number format makes "0.3" parse the same under every UI culture;
                // a non-numeric string throws FormatException out of Convert.
                brightness = float.Parse(strParam, System.Globalization.CultureInfo.GetCultureInfo("en").NumberFormat);
            }
            else if (parameter is float || parameter is double || parameter is decimal || parameter is int)
            {
                brightness = System.Convert.ToSingle(parameter);
            }

            if (color != Colors.Transparent)
            {
                // Both branches give 0.5 when no usable parameter was supplied, because brightness
                // starts at 0.5 and only a string or numeric parameter changes it.
                var b = parameter != null ? brightness : 0.5f;
                Color c;
                try
                {
                    c = ChangeColorBrightness(color, b);
                }
                catch (Exception)
                {
                    c = Colors.Black;
                }

                // A result whose alpha and channels are all zero is not returned as is; it ends in
                // the opaque black brush below.
                if (c != new Color())
                {
                    return new SolidColorBrush(c);
                }
            }

            return new SolidColorBrush(Colors.Black);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Convert(value, targetType, parameter, culture);
        }

        #endregion

        #region Helper

        /// <summary>
        /// Positive brightness moves each RGB channel toward 255 by that fraction, negative
        /// brightness scales it toward 0, and alpha is kept. For example, channel 100 with 0.5
        /// becomes 100 + 155 × 0.5 = 177.5, truncated to 177, and with -0.5 it becomes 50.
        /// </summary>
        public static Color ChangeColorBrightness(Color baseColor, double brightness)
        {
            // Clamping to [-1, 1] keeps every channel within 0 to 255 before the byte casts; 1
            // turns all channels to 255 and -1 turns them to 0.
            brightness = Math.Min(1, Math.Max(-1, brightness));

            Func<byte, byte> f = brightness <= 0 ? (byte col) => (byte)(col * (1 + brightness)) : (Func<byte, byte>)((byte col) => (byte)(col + (255 - col) * brightness));

            return Color.FromArgb(baseColor.A, f((byte)baseColor.R), f((byte)baseColor.G), f((byte)baseColor.B));
        }

        #endregion
    }
}
