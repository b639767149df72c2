/*
 * Turns color strings into WPF Colors and Colors back into strings, and maps any input it cannot
 * read to Transparent.
 */
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Raldero.Components.Media;

namespace Raldero.Components.Converters
{
    [ValueConversion(typeof(string), typeof(Color))]
    public class ColorStringToColorConverter : IValueConverter
    {
        private ColorStringToColorConverter()
        {
        }

        private static ColorStringToColorConverter _Instance;

        public static ColorStringToColorConverter Instance =>
            _Instance ?? (_Instance = new ColorStringToColorConverter());

        public Color Convert(string value)
        {
            Color cTemp;

            try
            {
                // ColorHelper does the parsing. A thrown exception and a default Color result are
                // both treated as failure and reported as Transparent.
                cTemp = ColorHelper.ConvertFromString(value);
            }
            catch (Exception)
            {
                cTemp = new Color();
            }

            if (cTemp == new Color())
            {
                return Colors.Transparent;
            }

            return cTemp;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, DBNull and values whose ToString is empty go straight to Transparent; anything
            // else is parsed through its ToString text.
            if (value != null && value != DBNull.Value && value.ToString() != String.Empty)
            {
                return Convert(value.ToString());
            }

            return Colors.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A null or non-Color value makes this unboxing cast throw, and the catch turns
                // that into an empty string.
                Color color = (Color) value;

                return color.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
