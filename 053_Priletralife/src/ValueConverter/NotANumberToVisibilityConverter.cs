/*
 * Shows an element only when the bound value is not a usable number. NaN doubles and floats, null
 * and every other type give Visible. Any other double or float, and an int, long, short, byte,
 * uint, ulong, ushort, decimal or char, gives Collapsed.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(double), typeof(Visibility))]
    public class NotANumberToVisibilityConverter : IValueConverter
    {
        public static readonly NotANumberToVisibilityConverter Instance = new NotANumberToVisibilityConverter();

        private NotANumberToVisibilityConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A nullable that has a value boxes as its underlying type, so the plain type test
            // already catches it. A null value fails every test and ends as Visible.
            if (value is double || (value is double? && value != null))
            {
                return double.IsNaN((double)value) ? Visibility.Visible : Visibility.Collapsed;
            }
            if (value is float || (value is float? && value != null))
            {
                return float.IsNaN((float)value) ? Visibility.Visible : Visibility.Collapsed;
            }
            // Types not listed here, such as sbyte or a string of digits, reach the final Visible.
            if (value is int || (value is int? && value != null) || value is long || (value is long? && value != null) || value is short || (value is short? && value != null) || value is byte || (value is byte? && value != null) || value is decimal || (value is decimal? && value != null) || value is uint || (value is uint? && value != null) || value is ulong || (value is ulong? && value != null) || value is ushort || (value is ushort? && value != null) || value is char || (value is char? && value != null))
            {
                return Visibility.Collapsed;
            }

            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
