/*
 * Extracts a display name from session text made of parts separated by the character 0x1E. It
 * falls back to the first part when the second part is empty.
 */
using Priletra.life.data.EntityClasses;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(Sessions), typeof(string))]
    public class SessionNameConverter : IValueConverter
    {
        private static SessionNameConverter _Instance;

        private SessionNameConverter() { }

        public static SessionNameConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new SessionNameConverter();
                }

                return _Instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return "-/-";

            // The value must be a string with at least one 0x1E, otherwise the cast or index 1
            // throws.
            string s = ((string)value).Split(new char[] { '\x1E' }, StringSplitOptions.None)[1];

            // The first character of the second part is dropped. "A", 0x1E, "xB" gives "B", while
            // "A" followed only by 0x1E gives "A".
            if (s.Length > 0)
                return s.Substring(1);
            else
                return ((string)value).Split(new char[] { '\x1E' }, StringSplitOptions.None)[0];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Windows.Data.Binding.DoNothing;
        }
    }
}
