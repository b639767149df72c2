/*
 * Bridges TimeSpan and DateTime values for bindings through one shared instance: a time span
 * becomes a DateTime on a fixed date, and only the hour, minute and second parts are carried back.
 */
using Raldero.Infrastructure.Extensions;
using System;
using System.Windows;
using System.Windows.Data;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(TimeSpan), typeof(DateTime))]
    public class TimeSpanToDateTimeConverter : IValueConverter
    {
        private TimeSpanToDateTimeConverter()
        {
        }

        public static readonly TimeSpanToDateTimeConverter Instance = new TimeSpanToDateTimeConverter();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            var time = (TimeSpan)value;
            // Days and milliseconds are dropped, so 1.02:30:15.5 becomes 02:30:15 on the fixed
            // date.
            return new DateTime(2000, 1, 1, time.Hours, time.Minutes, time.Seconds);
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            var time = (DateTime)value;
            // The date part of the incoming value is ignored.
            return new TimeSpan(time.Hour, time.Minute, time.Second);
        }
    }    
}
