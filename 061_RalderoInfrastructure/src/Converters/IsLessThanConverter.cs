using System;
using System.Windows.Data;
using Raldero.Infrastructure.Extensions;

namespace Raldero.Infrastructure.Converters
{
    [ValueConversion(typeof (double), typeof (bool))]
    public class IsLessThanConverter : IValueConverter
    {
        #region Ctor

        private IsLessThanConverter() {}

        #endregion

        #region Static Properties

        private static IsLessThanConverter _Instance;

        public static IsLessThanConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new IsLessThanConverter();
                }
                return _Instance;
            }
        }

        #endregion

        #region IValueConverter
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // When either side is not numeric the result is false rather than an error. For
            // example, value 3 with parameter 5 gives true, while equal values give false.
            if (value.IsNumeric()&& parameter.IsNumeric())
            {
                return (value.ToDouble()) < (parameter.ToDouble());
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
