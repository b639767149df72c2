/*
 * Produces a lightened or darkened SolidColorBrush from a color given as a string, a Color or a
 * SolidColorBrush, and the binding parameter sets how far the color moves. Convert collects the
 * input color, reads the factor, then hands both to ChangeColorBrightness. Any input it cannot
 * turn into a non-transparent color ends up as a black brush.
 */
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Raldero.Components.Media;

namespace Raldero.Components.Converters
{
    [ValueConversion(typeof(object), typeof(Brush))]
    public class BrightnessConverter : IValueConverter
    {
        /// <summary>
        /// The constructor is private, so Instance, created on first access, is the only way to
        /// obtain this converter.
        /// </summary>
        private BrightnessConverter() { }

        private static BrightnessConverter _Instance;
        public static BrightnessConverter Instance => _Instance ?? (_Instance = new BrightnessConverter());

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Color inputColor = Colors.Transparent;

            var factor = 0.5f;

            switch (value)
            {
                case string strFrom:
                    // Parsing goes through ColorStringToColorConverter, which returns Transparent
                    // for strings it cannot read, so those strings also end in the black brush
                    // below.
                    inputColor = (Color) ColorStringToColorConverter.Instance.Convert(value, null, null, null);
                    break;
                case Color colFrom:
                    inputColor = colFrom;
                    break;
                default:
                    if (value is SolidColorBrush brush)
                    {
                        inputColor = brush.Color;
                    }

                    break;
            }

            switch (parameter)
            {
                case string str:
                    // The English number format is used so that a XAML parameter such as "0.3"
                    // reads as three tenths whatever the UI culture is.
                    factor = float.Parse(str, CultureInfo.GetCultureInfo("en").NumberFormat);
                    break;
                case float:
                case double:
                case decimal:
                case int:
                    factor = System.Convert.ToSingle(parameter);
                    break;
            }

            // Transparent here means there was no usable input, for instance a value of an
            // unsupported type, and it goes straight to the black brush.
            if (inputColor != Colors.Transparent)
            {
                var brightnessfactor = parameter is null ? 0.5f : factor;

                Color changedColor;
                try
                {
                    changedColor = ChangeColorBrightness(inputColor, brightnessfactor);
                }
                catch (Exception)
                {
                    changedColor = Colors.Black;
                }

                if (changedColor != default)
                {
                    return new SolidColorBrush(changedColor);
                }
            }

            return new SolidColorBrush(Colors.Black);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(value, targetType, parameter, culture);
        }

        /// <summary>
        /// Changes the brightness of the color. -1 &lt; Brightness &lt; 0 for darken. 0 &lt; Brightness &lt; 1 for Brighten
        /// </summary>
        public static Color ChangeColorBrightness(Color baseColor, double brightness)
        {
            // Clamps the factor to -1..1. Negative values scale each channel toward 0, positive
            // ones move it toward 255, and alpha is kept. With 0.5, a channel of 100 becomes 100 +
            // 155 * 0.5 = 177.5, which is truncated to 177; with -0.5 it becomes 50.
            brightness = Math.Min(1d, Math.Max(-1d, brightness));

            Func<byte, byte> fooBar = (colVal =>
            {
                return brightness <= 0d
                    ? ((byte) ((double) colVal * (1 + brightness)))
                    : ((byte) (colVal + ((255 - colVal) * brightness)));
            });

            var output = Color.FromArgb(
                baseColor.A,
                fooBar(baseColor.R),
                fooBar(baseColor.G),
                fooBar(baseColor.B));

            return output;
        }
    }
}
