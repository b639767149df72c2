/*
 * Turns colour text into a solid brush for WPF bindings, and a brush or colour back into text.
 * Convert parses the text through ColorHelper.ConvertFromString. Null, DBNull, empty text, a parse
 * failure and a result equal to default(Color) all give a transparent brush instead of an
 * exception. One shared instance is reached through Instance, because the constructor is private.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(string), typeof(Brush))]
    public class ColorStringToBrushConverter : IValueConverter
    {
        /// <summary>
        /// Stays null until Instance is first read, and that first read creates the converter.
        /// </summary>
        private static ColorStringToBrushConverter? _Instance;

        private ColorStringToBrushConverter()
        {

        }
        public static ColorStringToBrushConverter Instance
        {
            get
            {
                return _Instance ?? (_Instance = new ColorStringToBrushConverter());
            }
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any object whose string form is not empty is tried, so a Color or another non-string
            // value is parsed from its ToString text.
            if (value != null && value != DBNull.Value && (value is string && !string.IsNullOrEmpty((string) value) || !string.IsNullOrEmpty(value.ToString())))
            {
                Color color;
                string valueEx = (value as string) ?? value.ToString();
                try
                {
                    color = Raldero.Components.Media.ColorHelper.ConvertFromString(valueEx);
                }
                catch (Exception ex)
                {
                    color = new Color();
                }
                // default(Color) also serves as the failure marker set in the catch block.
                if (color != new Color())
                {
                    return new SolidColorBrush(color);
                }
            }
            return new SolidColorBrush(Colors.Transparent);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // A SolidColorBrush or a Color gives the colour's string form and null gives null.
                // Any other type makes the cast throw, which gives an empty string.
                if (value is SolidColorBrush brush)
                {
                    return brush.Color.ToString();
                }
                return ((Color?) value)?.ToString();
            }
            catch (Exception exp)
            {
                return string.Empty;
            }

        }
    }
}
