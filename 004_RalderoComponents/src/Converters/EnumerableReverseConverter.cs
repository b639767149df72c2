/*
 * Reverses any enumerable for display by copying it into a Stack<object>, which enumerates from
 * the last item pushed to the first.
 */
using System.Collections;
using System.Globalization;
using System.Windows.Data;

namespace Raldero.Components.Converters
{
    [ValueConversion(typeof(IEnumerable<>), typeof(IEnumerable<>))]
    public class EnumerableReverseConverter : IValueConverter
    {
        private EnumerableReverseConverter()
        {
        }

        private static EnumerableReverseConverter _Instance;

        public static EnumerableReverseConverter Instance =>
            _Instance ?? (_Instance = new EnumerableReverseConverter());


        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var tempValue = value as IEnumerable;
            // For example, [1, 2, 3] enumerates as 3, 2, 1. A string has its characters reversed,
            // and null or non-enumerable values pass through unchanged.
            return tempValue != null ? new Stack<object>(tempValue.Cast<object>()) : value;
        }

        public IEnumerable Convert(IEnumerable value)
        {
            return (IEnumerable) Convert(value, null, null, null);
        }

        /// <summary>
        /// Reversing a second time restores the original order.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(value, targetType, parameter, culture);
        }
    }
}
