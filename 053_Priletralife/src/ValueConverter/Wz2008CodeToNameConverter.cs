/*
 * Shows the Langtitel of the Wirtschaftszweige entry keyed by the bound code string. The mapping
 * is one-way, and ConvertBack throws NotSupportedException.
 */
using Priletra.life.Enumerations;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Priletra.life.ValueConverter {
    [ValueConversion(typeof(string), typeof(string))]
    public class Wz2008CodeToNameConverter : IValueConverter {
        private static Wz2008CodeToNameConverter _Instance;
        private Wz2008CodeToNameConverter() { }

        public static Wz2008CodeToNameConverter Instance {
            get {
                if (_Instance == null) {
                    _Instance = new Wz2008CodeToNameConverter();
                }
                return _Instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if (value != null || value is string) {
                // Any non-null value is turned into a string with ToString before the lookup, so a
                // non-string code is looked up by its text, while null returns null.
                return Priletra.life.Enumerations.Listings.Wirtschaftszweige[value.ToString()].Langtitel;
            } else {
                return null;
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException("Cannot convert back from Name to CodeNo. Name isnot unique.");
        }
    }
}
