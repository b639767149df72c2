/*
 * Formats the clock times of a ZeitraumType as HH.mm - HH.mm Uhr, with 24-hour hours and literal
 * dots.
 */
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Priletra.life.ValueConverter {
    [ValueConversion(typeof(ZeitraumType), typeof(string))]
    public class ZeitraumToTimeStringConverter : IValueConverter {
        private static ZeitraumToTimeStringConverter _Instance;
        private ZeitraumToTimeStringConverter() { }
        public static ZeitraumToTimeStringConverter Instance {
            get {
                if (_Instance == null) {
                    _Instance = new ZeitraumToTimeStringConverter();
                }
                return _Instance;
            }
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            string Result = null;
            // Null or any other type gives null. Without Von the text starts with " - ", and
            // without Bis it ends after the dash with no Uhr added, so 8:30 to 17:00 gives 08.30 -
            // 17.00 Uhr while an open end gives 08.30 - .
            if (value != null && value is ZeitraumType) {
                ZeitraumType Zeitraum = (ZeitraumType)value;
                if (Zeitraum.Von.HasValue) {
                    Result = Zeitraum.Von.Value.ToString("HH.mm") + " - ";
                } else {
                    Result = " - ";
                }
                if (Zeitraum.Bis.HasValue) {
                    Result += Zeitraum.Bis.Value.ToString("HH.mm") + " Uhr";
                }
            }
            return Result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return Binding.DoNothing;
        }
    }
}
