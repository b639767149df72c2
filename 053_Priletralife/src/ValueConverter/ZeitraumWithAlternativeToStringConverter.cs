/*
 * Builds one date range from several bound ZeitraumType values, taking each end from the first
 * value that has it. An end taken from a value after the first ZeitraumType is printed in
 * parentheses as the alternative. ConvertBack returns null.
 */
using System;
using System.Windows.Data;

namespace Priletra.life.ValueConverter {
    [ValueConversion(typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType), typeof(string))]
    public class ZeitraumWithAlternativeToStringConverter : IMultiValueConverter {
        private static ZeitraumWithAlternativeToStringConverter _Instance;
        private ZeitraumWithAlternativeToStringConverter() { }
        public static ZeitraumWithAlternativeToStringConverter Instance {
            get {
                if (_Instance == null) {
                    _Instance = new ZeitraumWithAlternativeToStringConverter();
                }
                return _Instance;
            }
        }
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if (values != null) {
                string von = null;
                string bis = null;
                bool ausgeben = true; // erstes Zeitraum wird alleine gedruckt, Zweites Zeitraum als Alternativ in Klammern
                // Values of other types are skipped without clearing ausgeben. For example, a
                // first value with only Von and a second with Von and Bis give first Von - (second
                // Bis). The loop stops once both ends are found, so later values are ignored.
                foreach (var value in values) {
                    if (value is Priletra.life.data.ValueTypeClasses.ZeitraumType) {
                        var Zeitraum = (Priletra.life.data.ValueTypeClasses.ZeitraumType)value;
                        if (von == null) {
                            if (Zeitraum.Von.HasValue) {
                                von = ausgeben ? Zeitraum.Von.Value.ToString("dd.MM.yyyy") + " - " : Zeitraum.Von.Value.ToString("(dd.MM.yyyy)") + " - ";
                            }
                        }
                        if (bis == null) {
                            if (Zeitraum.Bis.HasValue) {
                                bis = ausgeben ? Zeitraum.Bis.Value.ToString("dd.MM.yyyy") : Zeitraum.Bis.Value.ToString("(dd.MM.yyyy)");
                            }
                        }
                        if (von != null && bis != null) break;
                        ausgeben = false;
                    }
                }
                // With no start at all only " - " is printed, and with no end the text ends after
                // the dash. A null array also gives " - ".
                if (von == null) von = " - ";
                if (bis == null) bis = "";
                return von + bis;
            }
            return " - ";
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            return null;
        }
    }
}
