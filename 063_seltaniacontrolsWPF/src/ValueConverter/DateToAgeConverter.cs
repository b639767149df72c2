/*
 * Turns a DateTime into the result of the ToAge extension for display. ConvertBack throws
 * NotSupportedException, so only one-way bindings can use it.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Raldero.Infrastructure.Extensions;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(DateTime), typeof(int?))]
    public class DateToAgeConverter : IValueConverter
    {
        private DateToAgeConverter() { }

        public static readonly DateToAgeConverter Instance = new DateToAgeConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not a DateTime, including null, becomes null, so ToAge is called
            // only on real dates.
            var date = (value is DateTime valueDate) ? valueDate : (DateTime?)null;

            return date?.ToAge();
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
