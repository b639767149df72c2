/*
 * Formats a ZeitraumType as a date range in the form dd.MM.yyyy - dd.MM.yyyy for one-way display.
 */
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Priletra.life.ValueConverter {
    [ValueConversion(typeof(ZeitraumType), typeof(string))]
    public class ZeitraumToStringConverter : IValueConverter {
        private static ZeitraumToStringConverter _Instance;
        private ZeitraumToStringConverter() { }
        public static ZeitraumToStringConverter Instance {
            get {
                if (_Instance == null) {
                    _Instance = new ZeitraumToStringConverter();
                }
                return _Instance;
            }
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            string Result = null;
            // Null or any other type yields null. A missing Von leaves only " - " before the end
            // date, and a missing Bis leaves the text ending in " - ", so an empty range shows
            // just " - ".
            if (value != null && value is ZeitraumType) {
                ZeitraumType Zeitraum = (ZeitraumType)value;
                if (Zeitraum.Von.HasValue) {
                    // In this custom format the dots are literal, so the output uses dots whatever
                    // the culture.
                    Result = Zeitraum.Von.Value.ToString("dd.MM.yyyy") + " - ";
                }
                else {
                    Result = " - ";
                }
                if (Zeitraum.Bis.HasValue) {
                    Result += Zeitraum.Bis.Value.ToString("dd.MM.yyyy");
                }
            }
            return Result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return Binding.DoNothing;
        }
    }
}
