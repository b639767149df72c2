/*
 * Shows an element only when the first of two bound values is greater than the second, through one
 * shared instance.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
	public class GreaterThanToVisibilityConverter : IMultiValueConverter
	{
		public static readonly GreaterThanToVisibilityConverter Instance = new GreaterThanToVisibilityConverter();
		private GreaterThanToVisibilityConverter() { }

		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Example: 5 and 3 give Visible, while 3 and 3 give Collapsed. A missing, null or
			// non-IComparable value gives null.
			if (values != null && values.Length == 2 && values[0] != null && values[1] != null && values[0] is IComparable && values[1] is IComparable)
				return ((IComparable)values[0]).CompareTo(values[1]) > 0 ? Visibility.Visible : Visibility.Collapsed;

			return null;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}
	}
}
