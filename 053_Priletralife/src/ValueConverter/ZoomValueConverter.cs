using System;
using System.Globalization;
using System.Windows.Data;

namespace Priletra.life.ValueConverter {
    /// <summary>
    /// Berechnet den Zoomfaktor anhand des Wertes, so dass sich Schriften und Controls vergrö0ern oder verkleinern.
    /// Bei 0 bleibt der Faktor 1, je 10 Schritte nach oben oder unten verdoppelt bzw. halbiert er sich.
    /// Wird "Invert" als Parameter übergeben, wird der Kehrwert geliefert.
    /// </summary>
    [ValueConversion(typeof(double), typeof(double))]
    public class ZoomValueConverter : IValueConverter {
        private static ZoomValueConverter _Instance;
        private ZoomValueConverter() { }

        public static ZoomValueConverter Instance {
            get {
                if (_Instance == null) {
                    _Instance = new ZoomValueConverter();
                }
                return _Instance;
            }
        }

        /// <summary>
        /// 2^(value/10): 0 gives 1, 10 gives 2, -10 gives 0.5, 5 gives about 1.41.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            double result = 1;
            if (value != null) {
                // The value must be a boxed double; an int throws on unboxing.
                double d = (double)value;
                result = Math.Pow(2, d / 10.0);
                // "Invert" is matched ignoring case and returns 1/result, e.g. 10 gives 0.5, to
                // undo the zoom on a child element.
                if (parameter != null && parameter.ToString().ToUpper() == "INVERT") {
                    //invertiertes binding. um das verhältnis herzustellen wird 1 durch $result" gerechnet
                    return 1 / result;
                }
                return result;
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            return Binding.DoNothing;
        }
    }
}
