/*
 * Maps an int to true when it is non-zero, e.g. 3 or -1 give true and 0 gives false, and maps a
 * bool back to 1 or 0.
 */
namespace seltania.controlsWPF.ValueConverter
{
	using System;
	using System.Windows.Data;

	[ValueConversion(typeof(int), typeof(bool))]
	public class IntToBooleanConverter : IValueConverter
	{
		public static IntToBooleanConverter Instance = new IntToBooleanConverter();

		private IntToBooleanConverter() { }

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {

			// Only a boxed int qualifies; a long, a short or a numeric string gives null.
			if (value is int i) {
				return i != 0;
			}

			return null;
		}

		public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			if (value == null) { return null; }

			// The direct cast means a non-bool value throws InvalidCastException.
			return ((bool)value == true) ? 1 : 0;
		}
	}
}
