/*
 * Tells whether the bound number is at least the converter parameter. The parameter is converted
 * to decimal, float, double, int or long to match the value, any other value type is compared as
 * decimal, and a null value gives false. ConvertBack gives null.
 */
using System;
using System.Windows.Data;


namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(long), typeof(bool))]
    public class GreaterThanEqualConverter : IValueConverter
    {
        public static readonly GreaterThanEqualConverter Instance = new GreaterThanEqualConverter();

        private GreaterThanEqualConverter() { }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Equality counts here: with the int value 5 and parameter "5", ToInt32 gives 5 and 5
            // >= 5 is true, while the strict comparison would give false.
            return value switch
            {
                decimal d => d >= System.Convert.ToDecimal(parameter),
                float f => f >= System.Convert.ToSingle(parameter),
                double d1 => d1 >= System.Convert.ToDouble(parameter),
                int i => i >= System.Convert.ToInt32(parameter),
                long l => l >= System.Convert.ToInt64(parameter),
                null => false,
                _ => System.Convert.ToDecimal(value) >= System.Convert.ToDecimal(parameter),
            };
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            return null;
        }
    }
}
