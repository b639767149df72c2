/*
 * Renders the time-of-day part of a ZeitraumType as text using the culture's short time pattern t,
 * with an ab or bis prefix when one end is open. ConvertBack passes the value back unchanged.
 */
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace Priletra.life.ValueConverter {
    [ValueConversion(typeof(ZeitraumType), typeof(IEnumerable<string>))]
    public class ZeitraumToTimeSpanStringConverter : IValueConverter {
        private static ZeitraumToTimeSpanStringConverter _Instance;
        private ZeitraumToTimeSpanStringConverter() { }
        public static ZeitraumToTimeSpanStringConverter Instance {
            get {
                if (_Instance == null) {
                    _Instance = new ZeitraumToTimeSpanStringConverter();
                }
                return _Instance;
            }
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if (value != null && value is ZeitraumType) {
                var von = ((ZeitraumType)value).Von;
                var bis = ((ZeitraumType)value).Bis;
                // There are four cases: both ends missing gives an empty string, only Von gives ab
                // and the start, only Bis gives bis and the end, and both give start - end. A null
                // or non-ZeitraumType value also gives an empty string.
                if (!von.HasValue && !bis.HasValue) {
                    return string.Empty;
                } else if (von.HasValue && !bis.HasValue) {
                    return "ab " + $"{von.Value:t}";
                } else if (!von.HasValue && bis.HasValue) {
                    return "bis " + $"{bis.Value:t}";
                } else {
                    return $"{von.Value:t}" + " - " + $"{bis.Value:t}";
                }
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            return value;
        }
    }
}
