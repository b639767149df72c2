/*
 * Combines two bound values into a contract key and splits a contract back into that key: Convert
 * puts the first two values into an object array, so it needs at least two bindings, and
 * ConvertBack returns VertragsNr and Version of a Verträge in that same order.
 */
using System;
using System.Windows.Data;

namespace Priletra.life.ValueConverter {
    public class VertragMultiIDConverter : IMultiValueConverter {
        private static VertragMultiIDConverter _Instance;
        private VertragMultiIDConverter() { }
        public static VertragMultiIDConverter Instance {
            get {
                if (_Instance == null) {
                    _Instance = new VertragMultiIDConverter();
                }
                return _Instance;
            }
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            return new object[] { values[0], values[1] };
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            var Vertrag = (Priletra.life.data.EntityClasses.Verträge)value;
            return new object[] { Vertrag.VertragsNr, Vertrag.Version };
        }
    }
}
