/*
 * Multi-binding converter that shows a boolean feature value as "Ja" or "Nein", but only while the
 * first bound value is blank.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Priletra.life.Classes.ValueConverter {
    public class BoolMerkmalTextConverter : IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            bool? value = null;
            // values[1] may be a bool or a string that parses as a bool; anything else leaves
            // value null and yields null.
            if (values[1] is string && bool.TryParse(values[1]?.ToString(), out bool parsed)) {
                value = parsed;
            }
            else if (values[1] is bool) {
                value = System.Convert.ToBoolean(values[1]);
            }
            // Example: {"x", true} returns null, while {"", "True"} returns "Ja".
            if (!string.IsNullOrWhiteSpace(values[0]?.ToString()) || !value.HasValue) {
                return null;
            }
            return value.Value ? "Ja" : "Nein";
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
            => throw new NotSupportedException();
    }
}
