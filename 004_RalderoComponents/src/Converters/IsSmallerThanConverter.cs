using System.Globalization;
using System.Windows.Data;

namespace Raldero.Components.Converters
{
    /// <summary>
    /// The creatable form of <see cref="IsLessThanConverter"/> that IconHelper's triggers use:
    /// true when the value is numerically below the parameter.
    /// </summary>
    [ValueConversion(typeof(double), typeof(bool))]
    public class IsSmallerThanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            IsLessThanConverter.Instance.Convert(value, targetType, parameter, culture);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
