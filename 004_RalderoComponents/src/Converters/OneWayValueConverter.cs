/*
 * Adapts a delegate that takes the value and the converter parameter into a one-way
 * IValueConverter; the target type and culture are not passed to it.
 */
using System.Globalization;
using System.Windows.Data;

namespace Raldero.Components.Converters
{
    public class OneWayValueConverter : IValueConverter
    {
        private readonly Func<object, object, object> Converter;

        public OneWayValueConverter(Func<object, object, object> ConvertFunction)
        {
            Converter = ConvertFunction;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Converter.Invoke(value, parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back always yields null.
            return null;
        }
    }
}
