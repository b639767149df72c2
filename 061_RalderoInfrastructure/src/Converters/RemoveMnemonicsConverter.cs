/*
 * Strips access-key underscores from text, so a label such as "_File" displays as "File".
 */
using System;
using System.Windows.Data;

namespace Raldero.Infrastructure.Converters
{
    [ValueConversion(typeof(string), typeof(string))]
    public class RemoveMnemonicsConverter : IValueConverter
    {
        private static RemoveMnemonicsConverter _Instance;

        public RemoveMnemonicsConverter()
        {

        }

        public static RemoveMnemonicsConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new RemoveMnemonicsConverter();
                }
                return _Instance;
            }
        }

        public bool Invert { get; set; }

        public bool UseHiddenInstedOfCollapsed { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null is passed through unchanged rather than turned into an empty string.
            if (value == null)
            {
                return value;
            }

            // Every underscore is removed, doubled ones included, so "Save__As" becomes "SaveAs";
            // a non-string value comes back as its ToString text.
            return value.ToString().Replace("_", "");
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("NullToVisibilityConverter does not support ConvertBack.");
        }
    }
}
