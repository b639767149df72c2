using System.Globalization;
using System.Windows.Data;
using Raldero.Infrastructure.Extensions;

namespace Raldero.Components.Converters
{
    [ValueConversion(typeof(double), typeof(bool))]
    public class IsLessThanConverter : IValueConverter
    {
        private IsLessThanConverter()
        {
        }

        private static IsLessThanConverter _Instance;

        public static IsLessThanConverter Instance => _Instance ?? (_Instance = new IsLessThanConverter());

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // If either side is not numeric the result is false. Value 3 with parameter 5 gives
            // true; 5 with 5 gives false.
            return value.IsNumeric() && parameter.IsNumeric()
                ? value.ToDouble() < parameter.ToDouble()
                : false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
