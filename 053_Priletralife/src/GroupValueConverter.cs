/*
 * Converts bound values to dates for grouping. Convert parses the value's string form with
 * DateTime.TryParse, ignoring the culture argument, and returns the DateTime, or null for a null
 * or unparsable value. One instance is shared through the lazily created Instance property.
 */
using System;
using System.Windows.Data;


namespace Priletra.life
{
    [ValueConversionAttribute(typeof(String), typeof(DateTime))]
    public class GroupValueConverter : IValueConverter
    {

        static GroupValueConverter _Instance;
        GroupValueConverter() { }

        public static GroupValueConverter Instance
        {
            get
            {
                // The private constructor means this is the only place an instance is created, on
                // first access.
                if (_Instance == null)
                    _Instance = new GroupValueConverter();

                return _Instance;
            }
        }

        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            DateTime date;

            return DateTime.TryParse(value?.ToString(), out date) ? date : null;
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // Formats with the current culture; a null or non-DateTime value throws on the cast.
            return ((DateTime)value).ToString();
        }

    }
}
