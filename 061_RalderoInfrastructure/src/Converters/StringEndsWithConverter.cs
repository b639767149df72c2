/*
 * Reports whether the bound string ends with the string given as the converter parameter.
 */
using System;
using System.Windows.Data;

namespace Raldero.Infrastructure.Converters
{
    [ValueConversion(typeof (string), typeof (bool))]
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

        private StringEndsWithConverter(){}

        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Both sides must be actual strings, so any other type, null or DBNull gives false.
            // The check is a culture-sensitive, case-sensitive EndsWith, so "Report.pdf" with
            // ".pdf" gives true and with ".PDF" gives false.
            return value != null && value != DBNull.Value && parameter != null && parameter != DBNull.Value && value is string && parameter is string && System.Convert.ToString(value).EndsWith(System.Convert.ToString(parameter));
        }

        public object ConvertBack(object value, Type targetTypes, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
