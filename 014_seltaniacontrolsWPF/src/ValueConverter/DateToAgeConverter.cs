/*
 * Provides a one-way binding converter that turns a DateTime into an age through the ToAge
 * extension, called with null as its argument. Any other input, null included, becomes a null
 * int?, and ConvertBack always throws NotSupportedException.
 */
using System;
using System.Windows.Data;
using Raldero.Infrastructure.Extensions;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(DateTime), typeof(int?))]
    public class DateToAgeConverter : IValueConverter
    {

        private DateToAgeConverter()
        {

        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value is DateTime val ? val.ToAge(null) : (int?)null;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public static readonly DateToAgeConverter Instance = new DateToAgeConverter();
    }
}
