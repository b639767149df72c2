/*
 * Subtracts the numeric converter parameter from a bound double and clamps the result at zero. A
 * null parameter returns the value untouched.
 */
using System;
using System.Windows.Data;

namespace Raldero.Infrastructure.Converters
{
    [ValueConversion(typeof(double), typeof(double))]
    public class SubstractValueConverter : IValueConverter
    {
        private static SubstractValueConverter _Instance;

        public SubstractValueConverter()
        {

        }

        public static SubstractValueConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new SubstractValueConverter();
                }
                return _Instance;
            }
        }

        public bool Invert { get; set; }

        public bool UseHiddenInstedOfCollapsed { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (parameter == null)
            {
                return value;
            }

            double substractor;
            // The parameter's ToString text is parsed with the current culture, so "10" works
            // anywhere, but "2.5" depends on the culture's decimal separator; text that does not
            // parse throws.
            if (!double.TryParse((parameter.ToString()), out substractor))
            {
                throw new ArgumentException("Parameter is not a number.");
            }

            if (double.IsNaN(substractor))
            {
                throw new ArgumentException("Parameter is not a number.");
            }

            if (value == null)
            {
                return null;
            }

            // The value is unboxed as double, so a bound int or other non-double type throws
            // InvalidCastException, and NaN is returned unchanged.
            if (double.IsNaN((double)value))
            {
                return double.NaN;
            }

            // For example, value 100 with parameter 30 gives 70, and value 20 with parameter 30
            // gives 0 instead of -10.
            return Math.Max(0, ((double)value) - substractor);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("NullToVisibilityConverter does not support ConvertBack.");
        }
    }
}
