/*
 * Tells whether the bound string ends with the string given as the converter parameter, for
 * one-way bindings.
 */
using System.Globalization;
using System.Windows.Data;

namespace Raldero.Components.Converters
{
    [ValueConversion(typeof(string), typeof(bool))]
    public class StringEndsWithConverter : IValueConverter
    {
        public static StringEndsWithConverter _Instance;
        public static StringEndsWithConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new StringEndsWithConverter();
                }
                return _Instance;
            }
        }

        private StringEndsWithConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both sides must be strings, so null, DBNull or other types give false. The
            // comparison is the culture-sensitive default of EndsWith: "report.pdf" with ".pdf"
            // gives true, and an empty parameter always matches.
            return value != null && value != DBNull.Value
                                 && parameter != null && parameter != DBNull.Value
                                 && value is string && parameter is string
                                 && System.Convert.ToString(value).EndsWith(System.Convert.ToString(parameter));
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
